/*
 * Holds a dialog's choice between replacing and appending an assembly mapping. Two select methods
 * set a pair of flags that stay mutually exclusive, and a warning asks the user to pick one before
 * continuing.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Services;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// NonShared gives each import a fresh instance, so selections from an earlier use never carry
    /// over.
    /// </summary>
    [Export(typeof(SelectAssemblyMappingTypeViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SelectAssemblyMappingTypeViewModel : ViewModelBase<ISelectAssemblyMappingTypeView>
    {
        private readonly IMessageService _messageService;
        /// <summary>
        /// Both flags start false, so neither option counts as chosen until a select method runs.
        /// </summary>
        private bool _replaceOptionSelected;
        private bool _appendOptionSelected;

        [ImportingConstructor]
        public SelectAssemblyMappingTypeViewModel(ISelectAssemblyMappingTypeView view) : base(view)
        {
            // The message service is read once here and reused for every warning.
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            CanCancel = true;
        }

        public bool? DefaultOptionUpdatedAsAppendAssembly { get; set; }

        public bool ReplaceOptionSelected
        {
            get => _replaceOptionSelected;
            private set => _replaceOptionSelected = value;
        }

        public bool AppendOptionSelected
        {
            get => _appendOptionSelected;
            private set => _appendOptionSelected = value;
        }

        /// <summary>
        /// Starts true from the constructor; only code in this assembly can change it.
        /// </summary>
        public bool CanCancel { get; internal set; }
        public void DisplayValidationError()
        {
            _messageService.ShowWarning(this, "Please select one of the options to map the assembly and click OK to continue.", "Warning", false, "", MessageBoxButton.OK, false, true);
        }

        public void SelectReplaceOption()
        {
            // Both flags are written so exactly one stays true afterwards.
            _replaceOptionSelected = true;
            _appendOptionSelected = false;
        }

        public void SelectAppendOption()
        {
            _replaceOptionSelected = false;
            _appendOptionSelected = true;
        }
    }
}
