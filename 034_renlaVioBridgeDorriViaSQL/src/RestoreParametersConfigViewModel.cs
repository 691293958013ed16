/*
 * View model for choosing the branch folder that restored estimates are filed under. Init loads
 * the folder entries from the estimate context, reads the active instance connection, and
 * preselects the entry whose ParentId is "-2". IsValid asks the context whether backup is
 * supported. If it is, IsValid writes the chosen branch into each backup config as a
 * SageSqlBackupConfig. EstimateExists applies one naming rule for a single backup and another for
 * several. Init must run first, because the other members read the context and configs it stores.
 */
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;
using DorriVia;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.DorriVia.SQL
{

    [Export(typeof(RestoreParametersConfigViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    internal class RestoreParametersConfigViewModel : ViewModelBase<IRestoreParamatersConfigView>
    {

        #region private members
        IMessageService _messageService;

        IBridgeSettings _bridgeSettings;
        SageEstimateContext _sageEstimateContext;
        private ObservableCollection<EstimateInfo> _estimateBranchCollection;
        private EstimateInfo _selectedEstimateBranch;
        InstanceConnectionInfo _connectionInfo;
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
        /// Branch fields are rewritten only when the context supports backup. Otherwise the configs
        /// keep their current values and false is returned.
        /// </summary>
        internal bool IsValid(out string error)
        {
            var result = _sageEstimateContext.CanSupportBackup(out error);
            if (result)
            {
                foreach(var estimate in _backupConfigCollection)
                {
                    // Each config's branch is cleared first, so an earlier choice does not linger.
                    // An id and name are written only when there is a selection, it has a
                    // BranchEntity, and its ParentId is not "-2". For example, keeping the
                    // preselected "-2" entry leaves both fields null in every config.
                    var parameters = estimate as SageSqlBackupConfig;
                    //clear branch values
                    parameters.BranchId = null;
                    parameters.BranchName = null;
                    if (SelectedEstimateBranch != null && parameters != null)
                    {
                        if (SelectedEstimateBranch.BranchEntity != null && SelectedEstimateBranch.ParentId != "-2")
                        {
                            parameters.BranchId = SelectedEstimateBranch.BranchEntity.Id.ToString();
                            parameters.BranchName = SelectedEstimateBranch.BranchEntity.Name;
                        }
                    }
                }
            }
            return result;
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
        /// <summary>
        /// With one backup the name is checked as given. With several, each is checked with a
        /// 1-based suffix, and the result is true if any suffixed name exists. For example,
        /// "Job" with 3 backups checks "Job1", "Job2" and "Job3", and returns true at the first
        /// one found.
        /// </summary>
        internal bool EstimateExists(string estimateName)
        {
            // If the collection is empty, control goes to the loop, which runs zero times and
            // returns false.
            if(_backupConfigCollection.Count() == 1)
            {
                return _sageEstimateContext.EstimateExists(estimateName);
            }
            else
            {
                for (int i = 1; i <= _backupConfigCollection.Count(); i++)
                {
                    if(_sageEstimateContext.EstimateExists(estimateName + i.ToString()))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Each import gets a new instance with its own view. Services are resolved from the
        /// locator.
        /// </summary>
        [ImportingConstructor]
        public RestoreParametersConfigViewModel(IRestoreParamatersConfigView view)
            : base(view)
        {
            _messageService = ServiceLocator.Current.GetInstance<IMessageService>();
            _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();
        }

        internal void Init(SageEstimateContext sageEstimateContext, IEnumerable<EstimateBackupConfig> backupConfigCollection)
        {
            _backupConfigCollection = backupConfigCollection;
            _sageEstimateContext = sageEstimateContext;
            // The connection read here is kept in _connectionInfo as it stands when Init runs.
            _connectionInfo = global::DorriVia.Data.InstanceService.ReadActiveInstance();
            EstimateBranchCollection = new ObservableCollection<EstimateInfo>();
            // Only folder entries are offered as branches. Assigning the property raises a change
            // notification so the view binds to the new collection.
            EstimateBranchCollection = new ObservableCollection<EstimateInfo>(_sageEstimateContext.GetEsimateBranchCollection().Where(a => a.IsFolder));
            // If no entry has ParentId "-2", FirstOrDefault leaves the selection null, and IsValid
            // then clears the branch fields in every config.
            SelectedEstimateBranch = EstimateBranchCollection.FirstOrDefault(a => a.ParentId == "-2");
        }

        /// <summary>
        /// Only FullPath is set on the new entry before it is appended and selected. The branch id
        /// and name that IsValid writes come from a BranchEntity, which this method does not
        /// assign.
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
