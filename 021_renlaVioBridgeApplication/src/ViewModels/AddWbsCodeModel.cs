/*
 * A view model for adding a WBS code that holds a Value and a Name string for its IAddWbsCodeView.
 * Each setter stores the new text and raises a change notice so bindings update. MEF gives every
 * import its own instance.
 */
namespace renlaVio.Bridge.Application.ViewModels
{
    using System.Linq.Expressions;
    using System.ComponentModel.Composition;
    using System.Waf.Applications;
    using renlaVio.Bridge.Application.Views;
    using CommonServiceLocator;

    [Export(typeof(AddWbsCodeModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AddWbsCodeModel: ViewModelBase<IAddWbsCodeView>
    {
        private string _value;
        private string _name;

        [ImportingConstructor]
        public AddWbsCodeModel(IAddWbsCodeView view) : base(view)
        {
        }

        /// <summary>
        /// Any assignment raises the notice, even one that repeats the current value.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                RaisePropertyChanged(() => Value);
            }
        }
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }
    }
}
