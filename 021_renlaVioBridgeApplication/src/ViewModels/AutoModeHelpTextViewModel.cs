/*
 * Exposes the auto-mode help text view to MEF, giving each import its own view model that simply
 * hands the injected view to the base class.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using renlaVio.Bridge.Application.Views;

namespace renlaVio.Bridge.Application.ViewModels
{
    [Export(typeof(AutoModeHelpTextViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AutoModeHelpTextViewModel : ViewModelBase<IAutoModeHelpTextView>
    {
        [ImportingConstructor]
        public AutoModeHelpTextViewModel(IAutoModeHelpTextView view)
            : base(view)
        {
        }
    }
}
