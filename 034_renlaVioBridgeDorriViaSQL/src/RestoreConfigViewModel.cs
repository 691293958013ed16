/*
 * View model for the restore configuration window. MEF creates a new instance for each import, and
 * the constructor takes the message service and bridge settings from the service locator. Init
 * must run before anything else, because it stores the estimate context that CanSupportBackup and
 * EstimateExists forward to. Init also stores the backup configurations and passes only their file
 * names to the view. ProcessNewValue turns typed text into a branch entry and selects it.
 */
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.DorriVia.SQL
{
    [Export(typeof(RestoreConfigViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    internal class RestoreConfigViewModel : ViewModelBase<IRestoreConfigView>
    {

        #region private members
        /// <summary>
        /// The view is injected through MEF, but the services are resolved from the global locator
        /// at construction time.
        /// </summary>
        [ImportingConstructor]
        public RestoreConfigViewModel(IRestoreConfigView view)
            : base(view)
        {
            _messageService = ServiceLocator.Current.GetInstance<IMessageService>();
            _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();
        }
        IMessageService _messageService;

        IBridgeSettings _bridgeSettings;
        SageEstimateContext _sageEstimateContext;
        private ObservableCollection<EstimateInfo> _estimateBranchCollection;
        private EstimateInfo _selectedEstimateBranch;
        IEnumerable<EstimateBackupConfig> _backupConfigCollection;
        #endregion

        #region properties

        public ObservableCollection<EstimateInfo> EstimateBranchCollection
        {
            get
            {
                return _estimateBranchCollection;
            }
            set
            {
                _estimateBranchCollection = value;
                RaisePropertyChanged(() => EstimateBranchCollection);
            }
        }
        /// <summary>
        /// Only forwards to the context set in Init. When the result is false, the context supplies
        /// the error text.
        /// </summary>
        internal bool CanSupportBackup(out string error)
        {
            return _sageEstimateContext.CanSupportBackup(out error);
        }
        public EstimateInfo SelectedEstimateBranch
        {
            get
            {
                return _selectedEstimateBranch;
            }
            set
            {
                _selectedEstimateBranch = value;
                RaisePropertyChanged(() => SelectedEstimateBranch);
            }
        }
        internal bool EstimateExists(string estimateName)
        {
            return _sageEstimateContext.EstimateExists(estimateName);
        }
        #endregion

        /// <summary>
        /// The view receives only the FileName of each config. The view then removes duplicates and
        /// sorts them before display.
        /// </summary>
        internal void Init(SageEstimateContext sageEstimateContext, IEnumerable<EstimateBackupConfig> backupConfigCollection)
        {
            _backupConfigCollection = backupConfigCollection;
            _sageEstimateContext = sageEstimateContext;
            ViewCore.Init(_backupConfigCollection.Select(a => a.FileName));
        }

        /// <summary>
        /// Only FullPath is set on the new entry. It is appended and then selected, which raises
        /// the change notification for SelectedEstimateBranch. EstimateBranchCollection must
        /// already hold a collection, because this method does not create one.
        /// </summary>
        internal void ProcessNewValue(string displayText)
        {
            EstimateInfo estimateInfo = new EstimateInfo();
            estimateInfo.FullPath = displayText;
            EstimateBranchCollection.Add(estimateInfo);
            SelectedEstimateBranch = estimateInfo;
        }
    }
}
