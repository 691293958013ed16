/*
 * A dialog view model that records whether the user picked the replace option or the append
 * option. The two select methods set the option flags as a mutually exclusive pair.
 * DisplayValidationError shows a warning asking for a choice. GetViewModelData packs the dialog
 * result and both flags for the caller.
 */
using System.ComponentModel.Composition;
using System.Windows;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Services;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.ViewModels
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(SelectVariableMappingTypeViewModel))]
    public class SelectVariableMappingTypeViewModel : ViewModelBase<ISelectVariableMappingTypeView>
    {
        #region Private data

        private readonly System.Waf.Applications.Services.IMessageService _messageService;

        /// <summary>
        /// Both flags start false and the select methods leave at most one of them true. Neither
        /// flag raises a change notification, so the view is not notified when they change.
        /// </summary>
        private bool _replaceOptionSelected;
        private bool _appendOptionSelected;

        #endregion

        #region Constructor

        [ImportingConstructor]
        public SelectVariableMappingTypeViewModel(ISelectVariableMappingTypeView view)
            : base(view)
        {
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            // Cancel is allowed by default; the internal setter lets other code in the same
            // assembly turn it off.
            CanCancel = true;
        }

        #endregion

        #region View properties

        public bool? DefaultOptionUpdatedAsAppend { get; set; }

        public bool ReplaceOptionSelected
        {
            get { return _replaceOptionSelected; }
            private set
            {
                _replaceOptionSelected = value;
            }
        }

        public bool AppendOptionSelected
        {
            get { return _appendOptionSelected; }
            private set
            {
                _appendOptionSelected = value;
            }
        }

        public bool CanCancel { get; internal set; }

        #endregion

        #region View actions

        public void DisplayValidationError()
        {
            _messageService.ShowWarning(this, "Please select one of the options and click OK to continue.", "Warning", false, "", MessageBoxButton.OK, false, true);
        }

        public void SelectReplaceOption()
        {
            _replaceOptionSelected = true; 
            _appendOptionSelected = false;
        }

        public void SelectAppendOption()
        {
            _replaceOptionSelected = false; 
            _appendOptionSelected = true;
        }

        /// <summary>
        /// The dialog's outcome for callers that read it generically: the first slot tells whether
        /// the mapping goes on (CreateNew, after OK) or keeps the existing value (Existing), then
        /// the replace and append choices.
        /// </summary>
        public object GetViewModelData()
        {
            // Any DialogResult other than true, including null, maps to Existing. For example, a
            // window closed without a result yields Existing together with the two flags.
            var choice = ViewCore.DialogResult == true ? ExistingVariableOrCreateNew.CreateNew : ExistingVariableOrCreateNew.Existing;
            return new object[] { choice, ReplaceOptionSelected, AppendOptionSelected };
        }

        #endregion
    }
}

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// The choice placed in the first slot of GetViewModelData's result.
    /// </summary>
    public enum ExistingVariableOrCreateNew
    {
        Existing,
        CreateNew
    }
}
