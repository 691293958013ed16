/*
 * Backs the backup configuration view. Init takes the estimate context and reads the active
 * instance connection. It then fills the branch list with only the folder entries the context
 * returns and preselects one of them. ProcessNewValue turns text typed into the view into a new
 * branch entry, which it appends and selects. Replacing either the collection or the selection
 * raises a property-changed notification, so the bound view refreshes. Init must run before
 * ProcessNewValue, because the collection stays null until Init assigns it.
 */
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;
using DorriVia;
using DorriVia.Data;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// This is the View Model for the backup config
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(BackupConfigViewModel))]
    internal class BackupConfigViewModel : ViewModelBase<IBackupConfigView>
    {
        private IMessageService _messageService;
        private IBridgeSettings _bridgeSettings;
        private SageEstimateContext _sageEstimateContext;
        private ObservableCollection<EstimateInfo> _estimateBranchCollection;
        private EstimateInfo _selectedEstimateBranch;

        private InstanceConnectionInfo _connectionInfo;

        [ImportingConstructor]
        public BackupConfigViewModel(IBackupConfigView view)
            : base(view)
        {
            // Both services come from the global ServiceLocator, so the locator must be configured
            // before this view model is created. Only the view arrives through the importing
            // constructor.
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
                // The setter replaces the whole collection, so it raises a notification itself.
                // Items added later are reported by the ObservableCollection.
                this.RaisePropertyChanged(() => this.EstimateBranchCollection);
            }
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

        internal void Init(SageEstimateContext sageEstimateContext)
        {
            this._sageEstimateContext = sageEstimateContext;
            this._connectionInfo = InstanceService.ReadActiveInstance();
            this.EstimateBranchCollection = new ObservableCollection<EstimateInfo>();
            // Only folder entries are kept, so plain estimates never appear as branch choices.
            this.EstimateBranchCollection = new ObservableCollection<EstimateInfo>(this._sageEstimateContext.GetEsimateBranchCollection().Where(a => a.IsFolder));
            // FirstOrDefault leaves the selection null when no folder has ParentId "-2".
            this.SelectedEstimateBranch = this.EstimateBranchCollection.FirstOrDefault(a => a.ParentId == "-2");
        }

        internal void ProcessNewValue(string displayText)
        {
            EstimateInfo estimateInfoNewItem = new EstimateInfo();
            // FullPath is the only field this method sets on the new entry.
            estimateInfoNewItem.FullPath = displayText;
            this.EstimateBranchCollection.Add(estimateInfoNewItem);
            this.SelectedEstimateBranch = estimateInfoNewItem;
        }
    }
}
