/*
 * Backs the dialog that asks whether an assembly mapping should replace or append. The view's
 * radio-button handlers call the two Select methods, its OK handler reads the resulting flags and
 * calls DisplayValidationError when neither is set, and its Loaded handler reads
 * DefaultOptionUpdatedAsAppendAssembly and CanCancel.
 */
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;

namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    /// <summary>
    /// NonShared creation gives each import a new instance, so each dialog starts with its own
    /// selection state.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(SelectAssemblyMappingTypeViewModel))]
    public class SelectAssemblyMappingTypeViewModel : ViewModelBase<ISelectAssemblyMappingTypeView>
    {
        private readonly IMessageService _messageService;

        #region Constructors

        [ImportingConstructor]
        public SelectAssemblyMappingTypeViewModel(ISelectAssemblyMappingTypeView view): base(view)
        {
            this._messageService = ServiceLocatorHelper.Instance.MessageService;
            this.CanCancel = true;
        }

        /// <summary>
        /// Null leaves both options unchecked when the dialog loads; true checks append and false
        /// checks replace.
        /// </summary>
        public bool? DefaultOptionUpdatedAsAppendAssembly { get; set; }
        public bool ReplaceOptionSelected { get; private set; }
        public bool AppendOptionSelected { get; private set; }
        public bool CanCancel { get; internal set; }

        #endregion

        public void DisplayValidationError()
        {
            _messageService.ShowWarning(this, "Please select one of the options to map the assembly and click OK to continue.", "Warning");
        }

        /// <summary>
        /// Each Select method clears the other flag, so at most one option is ever selected.
        /// </summary>
        public void SelectReplaceOption()
        {
            ReplaceOptionSelected = true;
            AppendOptionSelected = false;
        }

        public void SelectAppendOption()
        {
            ReplaceOptionSelected = false;
            AppendOptionSelected = true;
        }
    }
}
