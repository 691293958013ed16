/*
 * Backs the merge configuration window. Init loads the folder branches and a name-sorted list of
 * every estimate in the active estimate database, headed by one blank entry. GetDefaultConfig
 * builds the merge options from built-in defaults, each overridden by a saved user setting when
 * present. IsValid checks a proposed estimate name against the database, scoped to the selected
 * branch when that branch carries a branch entity. The window reports the user's picks back
 * through ProcessNewValue, OnMasterEstimateSelected and the selection properties. Init must run
 * before ProcessNewValue, which appends to the collection Init creates.
 */
namespace renlaVio.Bridge.DorriVia.SQL
{
    using System;
    using System.ComponentModel.Composition;
    using System.Collections.ObjectModel;
    using System.Waf.Applications;
    using System.Waf.Applications.Services;
    using System.Collections.Generic;
    using System.Linq;
    using global::DorriVia.Data;
    using System.Linq.Expressions;
    using renlaVio.Bridge.Infrastructure.Settings;
    using renlaVio.Bridge.EstimatingInterface;
    using CommonServiceLocator;
    using global::DorriVia;

    /// <summary>
    /// This is the View Model for the merge config
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(MergeConfigViewModel))]
    internal class MergeConfigViewModel : ViewModelBase<IMergeConfigView>
    {
        private IMessageService _messageService;
        private IBridgeSettings _bridgeSettings;
        private SageEstimateContext _sageEstimateContext;
        private ObservableCollection<EstimateInfo> _estimateBranchCollection;
        private EstimateInfo _selectedEstimateBranch;

        private InstanceConnectionInfo _connectionInfo;
        private ObservableCollection<EstimateInfo> _estimateCollection;

        [ImportingConstructor]
        public MergeConfigViewModel(IMergeConfigView view)
            : base(view)
        {
            // Both services come from the global locator. GetDefaultConfig reads the saved merge
            // options through _bridgeSettings.
            this._messageService = ServiceLocator.Current.GetInstance<IMessageService>();
            this._bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();
        }

        public ObservableCollection<EstimateInfo> EstimateBranchCollection
        {
            get
            {
                return this._estimateBranchCollection;
            }

            set
            {
                this._estimateBranchCollection = value;
                this.RaisePropertyChanged(() => this.EstimateBranchCollection);
            }
        }

        public ObservableCollection<EstimateInfo> EstimateCollection
        {
            get
            {
                return this._estimateCollection;
            }

            set
            {
                this._estimateCollection = value;
                this.RaisePropertyChanged(() => this.EstimateCollection);
            }
        }

        /// <summary>
        /// Returns false with a user-facing message for a null or empty name, or for a name already
        /// in use. Otherwise it returns true with an empty error. A whitespace-only name passes the
        /// first check, because IsNullOrEmpty does not trim.
        /// </summary>
        internal bool IsValid(string estimateName, out string error)
        {
            error = string.Empty;
            if (string.IsNullOrEmpty(estimateName))
            {
                error = "Please enter Estimate Name";
                return false;
            }

            bool alreadyExists = false;
            EstimateDBService dbService = new EstimateDBService(EstimateDBService.ReadActiveEstimateDB());
            // The branch-scoped check needs both a selected branch and its BranchEntity.
            // ProcessNewValue sets no BranchEntity on the entries it adds, so a typed-in branch
            // takes the whole-database check.
            if (this.SelectedEstimateBranch != null && this.SelectedEstimateBranch.BranchEntity != null)
            {
                alreadyExists = dbService.EstimateExists(estimateName, this.SelectedEstimateBranch.BranchEntity);
            }
            else
            {
                alreadyExists = dbService.EstimateExists(estimateName); // just check the entire database for name as we have no branch specified
            }

            if (alreadyExists)
            {
                error = string.Format("An estimate with the name '{0}' already exists in the branch", estimateName); 
                return false;
            }

            return true;
        }

        public EstimateInfo SelectedEstimateBranch
        {
            get
            {
                return this._selectedEstimateBranch;
            }

            set
            {
                this._selectedEstimateBranch = value;
                this.RaisePropertyChanged(() => this.SelectedEstimateBranch);
            }
        }

        /// <summary>
        /// Set only through OnMasterEstimateSelected and null until the window reports a pick.
        /// While it is null, the window's GetConfig sends an empty MasterEstimateId.
        /// </summary>
        public EstimateInfo SelectedMasterEstimate { get; private set; }

        internal void Init(SageEstimateContext sageEstimateContext, IEnumerable<string> estimateProjectIdCollection)
        {
            this._sageEstimateContext = sageEstimateContext;
            this._connectionInfo = InstanceService.ReadActiveInstance();
            this.EstimateBranchCollection = new ObservableCollection<EstimateInfo>();
            // Only folders become branch choices. The one preselected next is the first with
            // ParentId "-2", or null if there is none.
            this.EstimateBranchCollection = new ObservableCollection<EstimateInfo>(this._sageEstimateContext.GetEsimateBranchCollection().Where(a => a.IsFolder));
            this.SelectedEstimateBranch = this.EstimateBranchCollection.FirstOrDefault(a => a.ParentId == "-2");

            // Load estimate with ids
            EstimateDBService dbService = new EstimateDBService(EstimateDBService.ReadActiveEstimateDB());
            // Each DorriVia.Data.EstimateInfo is copied into this namespace's EstimateInfo. Its Id
            // is the connection info's Id turned into a string.
            IList<global::DorriVia.Data.EstimateInfo> estimateCollection = dbService.ReadEstimatesInfo();
            List<EstimateInfo> localCollection = new List<EstimateInfo>();
            // A null or empty result leaves the list empty, so the final collection holds only the
            // blank entry.
            if (estimateCollection != null && estimateCollection.Count != 0)
            {
                foreach (global::DorriVia.Data.EstimateInfo item in estimateCollection)
                {
                    localCollection.Add(new EstimateInfo() { Name = item.Name, ConnectionInfo = item.ConnectionInfo, Id = item.ConnectionInfo.Id.ToString() });
                }
            }

            // Sorting happens before the blank entry is inserted, so the blank stays first. For
            // example, names B and A become blank, A, B.
            localCollection = localCollection.OrderBy(a => a.Name).ToList();
            // If the user picks this entry, SelectedMasterEstimate.Id is empty, and GetConfig in
            // the window passes an empty MasterEstimateId.
            localCollection.Insert(0, new EstimateInfo() { Id = string.Empty, Name = string.Empty });
            this.EstimateCollection = new ObservableCollection<EstimateInfo>(localCollection);
        }

        /// <summary>
        /// Gets the default config.
        /// </summary>
        /// <returns></returns>
        public MergeConfig GetDefaultConfig()
        {
            MergeConfig config = new MergeConfig();
            config.ApplyFactors = true;
            config.ClearUnitIfBlank = true;
            config.ClearLumpsumQuantities = false;
            config.ClearQuantity = true;
            config.DeleteEstimateAfterMerge = false;

            // A saved value overrides its default only when it is non-empty. Convert.ToBoolean
            // accepts "true" or "false" in any case and throws FormatException for anything else.
            // Any exception skips all remaining keys, so earlier overrides stand and later options
            // keep their defaults. For example, if ClearUnitIfBlank holds "yes", a saved
            // ApplyFactors still applies, but ClearUnitIfBlank and the three options after it stay
            // at their defaults.
            try
            {
                string setingsValue = this._bridgeSettings.User.Get("Sage:ApplyFactors");
                if (!string.IsNullOrEmpty(setingsValue))
                {
                    config.ApplyFactors = Convert.ToBoolean(setingsValue);
                }

                setingsValue = this._bridgeSettings.User.Get("Sage:ClearUnitIfBlank");
                if (!string.IsNullOrEmpty(setingsValue))
                {
                    config.ClearUnitIfBlank = Convert.ToBoolean(setingsValue);
                }

                setingsValue = this._bridgeSettings.User.Get("Sage:ClearLumpsumQuantities");
                if (!string.IsNullOrEmpty(setingsValue))
                {
                    config.ClearLumpsumQuantities = Convert.ToBoolean(setingsValue);
                }

                setingsValue = this._bridgeSettings.User.Get("Sage:ClearQuantity");
                if (!string.IsNullOrEmpty(setingsValue))
                {
                    config.ClearQuantity = Convert.ToBoolean(setingsValue);
                }

                setingsValue = this._bridgeSettings.User.Get("Sage:DeleteEstimateAfterMerge");
                if (!string.IsNullOrEmpty(setingsValue))
                {
                    config.DeleteEstimateAfterMerge = Convert.ToBoolean(setingsValue);
                }
            }
            catch
            {
                // Just use the defaults, without app resources they will fail to return the saved state.
            }

            return config;
        }

        internal void ProcessNewValue(string displayText)
        {
            // Typed text becomes a new branch entry with only FullPath set, which is appended and
            // selected. Because it has no BranchEntity, IsValid checks the name against the whole
            // database.
            EstimateInfo estimateInfoNewItem = new EstimateInfo();
            estimateInfoNewItem.FullPath = displayText;
            this.EstimateBranchCollection.Add(estimateInfoNewItem);
            this.SelectedEstimateBranch = estimateInfoNewItem;
        }

        /// <summary>
        /// The window calls this only when its estimate lookup has a non-null selected item.
        /// </summary>
        internal void OnMasterEstimateSelected(EstimateInfo selectedItem)
        {
            this.SelectedMasterEstimate = selectedItem;
        }
    }
}
