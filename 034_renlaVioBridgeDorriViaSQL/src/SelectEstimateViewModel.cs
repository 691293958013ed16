/*
 * Backs the estimate dialog with a flat collection in which ParentId links each item to its
 * branch's Id. Initialize must supply the context before LoadEstimateCollection or ExpandNode
 * runs, because both read from it. Loading adds each branch plus one placeholder child, so the
 * tree shows an expander for every branch. On the first expansion, ExpandNode replaces that
 * placeholder with the branch's estimates. SelectedEstimatingInfo is written by the view's
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Waf.Applications;
using renlaVio.Bridge.Infrastructure;
namespace renlaVio.Bridge.DorriVia.SQL
{
    [System.ComponentModel.Composition.Export(typeof(SelectEstimateViewModel)),
     System.ComponentModel.Composition.PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    
    public class SelectEstimateViewModel : ViewModelBase<ISelectEstimateView>
    {
        #region fields
        /// <summary>
        /// This is null until Initialize is called.
        /// </summary>
        private SageEstimateContext _sageEstimateContext;

        private ObservableCollection<EstimateInfo> _estimateInfoCollection;
        #endregion

        #region constructor
        [System.ComponentModel.Composition.ImportingConstructor]
        public SelectEstimateViewModel(ISelectEstimateView view): base(view)        {         
        }
        #endregion

        #region methods
        public void LoadEstimateCollection()
        {
            // Collects placeholder ids so that a repeated id is logged and skipped instead of
            // added twice.
            HashSet<string> ids = new HashSet<string>();
            var branches = this._sageEstimateContext.GetEsimateBranchCollection();

            // Replaces any earlier collection. The view is told once, after the loop.
            _estimateInfoCollection = new ObservableCollection<EstimateInfo>();
            int id = 0;
            foreach (var branch in branches)
            {
                id++;
                // adding folder
                _estimateInfoCollection.Add(branch);

                // adding dummy child (needed for tree list to expand and then load children)
                var parentKey = branch.Id;
                var dummyEstimateInfo = new EstimateInfo();
                dummyEstimateInfo.IsDummy = true;
                dummyEstimateInfo.ParentId = parentKey;

                // A counter gives each branch a placeholder id. For example, the third branch gets
                // "id:3".
                dummyEstimateInfo.Id = string.Format("id:{0}", id);

                dummyEstimateInfo.IsFolder = false;
                // Skipping leaves that branch without a placeholder, although the branch itself
                // was already added above.
                if (ids.Contains(dummyEstimateInfo.Id))
                {
                    _sageEstimateContext.Logger.Log($"duplicate estimate found {dummyEstimateInfo.Id}");
                    continue;
                }
                ids.Add(dummyEstimateInfo.Id);
                _estimateInfoCollection.Add(dummyEstimateInfo);
            }
            // The backing field was assigned directly, so the change notification is raised by
            // hand here.
            RaisePropertyChanged(() => EstimateInfoCollection);
            ViewCore.ExpandRootNode();
        }

        public ObservableCollection<EstimateInfo> EstimateInfoCollection
        {
            get { return _estimateInfoCollection; }
            set
            {
                _estimateInfoCollection = value;
                RaisePropertyChanged(() => EstimateInfoCollection);
            }
        }

        /// <summary>
        /// A plain auto-property with no change notification. The view sets it; it is null when
        /// nothing valid is selected.
        /// </summary>
        public EstimateInfo SelectedEstimatingInfo { get; set; }

        #endregion

        #region methods
        public void Initialize(SageEstimateContext sageEstimateContext)
        {
            this._sageEstimateContext = sageEstimateContext;                
        }

        /// <summary>
        /// IsExpanded on the item marks a branch whose children are already loaded. Collapsing and
        /// expanding the branch again fetches nothing more.
        /// </summary>
        internal void ExpandNode(EstimateInfo parentNode)
        {
            if (parentNode.IsExpanded)
            {
                return;
            }
            // If no placeholder is found, dummyChild is null and Remove returns false without
            // changing the collection.
            var dummyChild = EstimateInfoCollection.FirstOrDefault(a => a.ParentId == parentNode.Id && a.IsDummy);
            // Estimates are fetched through the branch's BranchEntity, not its Id.
            var estimates = this._sageEstimateContext.GetEstimatesByBranch(parentNode.BranchEntity);
            EstimateInfoCollection.Remove(dummyChild);
            foreach (var estimatingInfo in estimates)
            {
                // The backing field is the same instance the property returns, so the view sees
                // each Add through the collection's own change events.
                _estimateInfoCollection.Add(estimatingInfo);
            }

            parentNode.IsExpanded = true;

            // Re-announces the same instance after the collection's own add and remove
            // notifications.
            RaisePropertyChanged(() => EstimateInfoCollection);
        }
        #endregion
    }
}
