/*
 * Holds the choice made in a small dialog between a replace option and an append option for
 * variable mappings. SelectReplaceOption and SelectAppendOption each set one flag and clear the
 * other, so the two are never both true, though both stay false until one of them is called.
 */
using System.ComponentModel.Composition;
using System.Windows;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    [Export(typeof(SelectVariableMappingTypeViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SelectVariableMappingTypeViewModel : ViewModelBase<ISelectVariableMappingTypeView>
    {
        private readonly IMessageService _messageService;
        private bool _replaceOptionSelected;
        private bool _appendOptionSelected;

        [ImportingConstructor]
        public SelectVariableMappingTypeViewModel(ISelectVariableMappingTypeView view) : base(view)
        {
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            // Cancelling starts allowed; code in this assembly can turn it off through the
            // internal setter.
            CanCancel = true;
        }

        public bool? DefaultOptionUpdatedAsAppend { get; set; }

        public bool ReplaceOptionSelected
        {
            get => _replaceOptionSelected;
            // The setters are private, and the Select methods write the fields directly.
            private set => _replaceOptionSelected = value;
        }

        public bool AppendOptionSelected
        {
            get => _appendOptionSelected;
            private set => _appendOptionSelected = value;
        }

        public bool CanCancel { get; internal set; }

        /// <summary>
        /// Only shows the warning and changes neither flag; when to show it is left to the caller.
        /// </summary>
        public void DisplayValidationError() =>
            _messageService.ShowWarning(this, "Please select one of the options and click OK to continue.", "Warning",
                false, "", MessageBoxButton.OK, false, true);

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
    }
}
