/*
 * Backs a dialog that browses a lazily loaded tree of estimating resources and adds a chosen
 * database item to the open assembly takeoff. Initialize must supply the shared estimate context
 * first. Load then fetches root rows, and PopulateItems turns them into one flat list of tree
 * records, putting a dummy record under each record above Level 0. PopulateChildren later swaps
 * that dummy for the real children when a record expands. FilterResource builds a group/phase/item
 * hierarchy from matching database items, hands it to the context as the search result set and
 * expands matching records already in the tree. UpdateSelectedItem maps a picked record back to a
 * database item.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Collections.ObjectModel;
using DorriVia.Data;
using System;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.DorriVia.SQL.Resources;
using renlaVio.Domain;
using renlaVio.Bridge.Infrastructure;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Each import gets a new instance, so the tree and search state of one dialog are not shared
    /// with the next.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(AddItemViewModel))]
    public class AddItemViewModel : ViewModelBase<IAddItemView>
    {
        /// <summary>
        /// Flat list where parent and child are linked by Id and ParentId; records with IsDummy
        /// stand in for children not yet loaded.
        /// </summary>
        private ObservableCollection<ResourceItemTreeRecord> _resourceItemCollection;
        /// <summary>
        /// Null until Initialize runs, so Load, the search methods and UpdateSelectedItem must only
        /// be called after it.
        /// </summary>
        private SageEstimateContext _sageEstimateContext;
        private ResourceSearchViewModel _searchViewModel;
        private bool _isBusy;
        /// <summary>
        /// Turned off while PopulateItems rebuilds the collection; PopulateChildren returns null
        /// without doing anything while it is off.
        /// </summary>
        private bool _childNodesLoadingEnabled = true;

        [ImportingConstructor]
        public AddItemViewModel(IAddItemView view)
            : base(view)
        {
            _searchViewModel = new ResourceSearchViewModel();
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public ResourceSearchViewModel SearchViewModel
        {
            get { return _searchViewModel; }
            set
            {
                _searchViewModel = value;
                RaisePropertyChanged(() => SearchViewModel);
            }
        }

        public ObservableCollection<ResourceItemTreeRecord> ResourceItemCollection
        {
            get { return _resourceItemCollection; }
            set
            {
                _resourceItemCollection = value;
                RaisePropertyChanged(() => ResourceItemCollection);
            }
        }

        public StandardDBItemEntity SelectedItem { get; private set; }

        /// <summary>
        /// Returns false without searching when validation fails, and also when any step throws,
        /// after logging the error. A null searchText fails at Trim inside the try and so also ends
        /// as a logged false. True means the context now holds the new result set.
        /// </summary>
        public async Task<bool> FilterResource(string searchText)
        {
            // Validation stays on from here until OnCloseSearch turns it off.
            SearchViewModel.IsValidationEnabled = true;
            if (!SearchViewModel.IsValid)
                return false;
            try
            {
                searchText = searchText.Trim();
                IsBusy = true;
                EstRowDataCollection resourceItems = GetSearchResults(searchText);
                // The context is switched into search mode before it receives the result rows;
                // ClearSearch and OnCloseSearch leave that mode again through CloseResourceSearch.
                _sageEstimateContext.ActivateResourceSearch();
                _sageEstimateContext.ResourceSearchResultCollection = resourceItems;

                // A result row whose ResourceId matches a record already in the collection gets
                // that record's children loaded, so the tree holds nodes below it; records already
                // expanded are skipped.
                foreach (var item in resourceItems)
                {
                    var node = ResourceItemCollection.FirstOrDefault(a => a.ResourceId == item.ResourceId);
                    if (node != null && !node.WasExpanded)
                        PopulateChildren(node);
                }
                return true;
            }
            catch (Exception ex)
            {
                _sageEstimateContext.Logger.LogError(ex);
                return false;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Picks database items whose ItemCode or Description contains the text, ignoring case. For
        /// each one it builds a group row (Level 2), a phase row (Level 1) and an item row (Level
        /// 0). Group and phase rows are only added the first time their key is seen. Example: items
        /// A1 and A2, both in group G and phase P, give the rows G, P, A1, A2.
        /// </summary>
        private EstRowDataCollection GetSearchResults(string searchText)
        {
            var phases = _sageEstimateContext.StandardDBItemCollection.Where(a => a.ItemCode.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0 || a.Description.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            EstRowDataCollection rowData = new EstRowDataCollection(0);
            var schema = EstimateExtensions.BuildItemResourceSchema("");
            var phaseFieldSchema = schema["Phase"];
            var descFieldSchema = schema["Description"];
            // keys holds group codes already added. treeKeys holds group code joined to phase
            // code, so the same phase code under two groups yields two phase rows.
            HashSet<string> keys = new HashSet<string>();
            HashSet<string> treeKeys = new HashSet<string>();
            foreach (var b in phases)
            {
                EstRowDataIGrp a = new EstRowDataIGrp(_sageEstimateContext, schema);
                a.GroupPhaseCode = b.GroupPhase?.PhaseCode;
                a.Level = 2;

                EstRowDataIPhase p = new EstRowDataIPhase(_sageEstimateContext, schema);
                p.GroupPhaseCode = b.GroupPhase?.PhaseCode;
                p.PhaseCode = b.Phase?.PhaseCode;
                p.Level = 1;
                var value = new RVar();
                value.SetString(b.Phase?.PhaseCode);
                // The phase row shows its phase code in the Phase column and the phase description
                // in the Description column.
                p.SetFieldValue(phaseFieldSchema, value);
                value = new RVar();
                value.SetString(b.Phase?.Description);
                p.SetFieldValue(descFieldSchema, value);

                EstRowDataItem item = new EstRowDataItem(_sageEstimateContext, schema);
                item.GroupPhaseCode = b.GroupPhase?.PhaseCode;
                item.PhaseCode = b.Phase?.PhaseCode;
                item.ItemCode = b.ItemCode;
                item.Level = 0;
                value = new RVar();
                value.SetString(b.ItemCode);
                // The item row also writes into the Phase column, so that column shows phase codes
                // on phase rows and item codes on item rows.
                item.SetFieldValue(phaseFieldSchema, value);
                value = new RVar();
                value.SetString(b.Description);
                item.SetFieldValue(descFieldSchema, value);

                if (!keys.Contains(a.GroupPhaseCode))
                {
                    rowData.Add(a);
                    keys.Add(a.GroupPhaseCode);
                }
                if (!treeKeys.Contains(p.GroupPhaseCode + p.PhaseCode))
                {
                    rowData.Add(p);
                    treeKeys.Add(p.GroupPhaseCode + p.PhaseCode);
                }
                rowData.Add(item);
            }
            return rowData;
        }
        /// <summary>
        /// Converts root rows to tree records and replaces ResourceItemCollection in one
        /// assignment, adding a dummy child for each record above Level 0 so that record can be
        /// expanded later. An exception inside the try is logged and leaves the previous collection
        /// in place.
        /// </summary>
        private void PopulateItems(EstRowDataCollection resourceItemTreeRecords)
        {
            ResourceItemTreeRecordCollection records;
            records = GetResourceItemTreeRecordCollection(resourceItemTreeRecords);
            _childNodesLoadingEnabled = false;
            ObservableCollection<ResourceItemTreeRecord> coll = new ObservableCollection<ResourceItemTreeRecord>();
            try
            {
                foreach (var item in records.Items)
                {
                    if (item.Level != 0)
                    {
                        var placeholder = new ResourceItemTreeRecord(true);
                        // The static EstRowData.LastId counter is incremented and the new value
                        // becomes the dummy's Id, e.g. 41 becomes 42.
                        placeholder.Id = EstRowData.LastId += 1;
                        placeholder.ParentId = item.Id;
                        placeholder.IsDummy = true;
                        coll.Add(placeholder);
                    }
                    coll.Add(item);
                }
                // Assigning a whole new collection raises one property change for the bound tree
                // instead of one notification per record.
                ResourceItemCollection = new ObservableCollection<ResourceItemTreeRecord>(coll);
            }
            catch (Exception ex)
            {
                _sageEstimateContext.Logger.LogError(ex);
            }
            finally
            {
                _childNodesLoadingEnabled = true;
            }
        }

        /// <summary>
        /// Returns null for null input. Otherwise it maps each row to a tree record that keeps the
        /// row in RowData and copies ResourceId, IsItem and Level, with RowId as its Id. New
        /// records start unexpanded.
        /// </summary>
        private ResourceItemTreeRecordCollection GetResourceItemTreeRecordCollection(EstRowDataCollection input)
        {
            if (input == null)
                return null;
            var records = new ResourceItemTreeRecordCollection();
            input.ToList().ForEach(item =>
            {
                var record = new ResourceItemTreeRecord(false);
                record.ResourceId = item.ResourceId;
                record.IsItem = item.IsItem;
                record.Id = item.RowId;
                record.Level = item.Level;
                record.RowData = item;
                record.WasExpanded = false;
                EstResSchema schema = item.Schema;
                int fieldCount = schema.Count;
                GridControlRecord field = new GridControlRecord();

                var fields = field.Fields;
                for (int i = 0; i < fieldCount; i++)
                {
                    EstResFieldSchema fieldSchema = schema[i];
                    RVar fieldValue = item.GetFieldValue(fieldSchema);
                    // Each field value is switched to the string type before GetString reads it,
                    // so every grid field holds text, with its name and index taken from the
                    // schema.
                    fieldValue.TypeChange(RVar.VarType.String);
                    GridControlField f = new GridControlField();
                    f.Name = fieldSchema.Name;
                    f.Value = fieldValue.GetString();
                    f.Index = fieldSchema.Index;
                    fields.Add(f);
                }
                record.GridControlRecord = field;
                records.Items.Add(record);
            });
            return records;
        }

        /// <summary>
        /// Builds records for data.Children and gives each the ParentId passed in, which
        /// PopulateChildren sets to the expanding record's Id; that ParentId is what ties a child
        /// to its parent in the flat collection.
        /// </summary>
        public ResourceItemTreeRecordCollection FetchChildRecords(ResourceItemTreeRecord data, int parentId)
        {
            var records = GetResourceItemTreeRecordCollection(data.Children);

            records.Items.ToList().ForEach(item =>
            {
                item.ParentId = parentId;
                item.WasExpanded = false;
            });
            return records;
        }

        public void Initialize(SageEstimateContext sageEstimateContext)
        {
            _sageEstimateContext = sageEstimateContext;
        }

        /// <summary>
        /// Blocks on the context's root-node task by reading Result, then rebuilds the whole tree;
        /// OnCloseSearch uses it to restore the unfiltered tree.
        /// </summary>
        public void Load()
        {
            var rowData = _sageEstimateContext.GetResourceRootNodeCollection(true, "").Result;
            PopulateItems(rowData);
        }

        /// <summary>
        /// Loads a record's children the first time it expands. It removes the record's dummy
        /// child, marks the record expanded, then appends each child, followed by a new dummy for
        /// any child above Level 0. Returns the child records, or null while PopulateItems is
        /// rebuilding or when the record was already expanded.
        /// </summary>
        public ResourceItemTreeRecordCollection PopulateChildren(ResourceItemTreeRecord treeRecord)
        {
            ResourceItemTreeRecordCollection records = null;
            if (!_childNodesLoadingEnabled)
                return null;
            try
            {
                if (!treeRecord.WasExpanded)
                {
                    var dummyNode = ResourceItemCollection.FirstOrDefault(item => item.IsDummy && item.ParentId == treeRecord.Id);
                    if (dummyNode != null)
                        ResourceItemCollection.Remove(dummyNode);
                    // Set before the children are added, so a repeated call for the same record
                    // skips it and adds no duplicate children.
                    treeRecord.WasExpanded = true;
                    //fetch and add child nodes to ResourceItemCollection
                    records = FetchChildRecords(treeRecord, treeRecord.Id);
                    foreach (var childRecord in records.Items)
                    {
                        ResourceItemCollection.Add(childRecord);
                        if (childRecord.Level != 0)//add dummy node to identify item has child records
                        {
                            var placeholder = new ResourceItemTreeRecord(true);
                            placeholder.Id = EstRowData.LastId += 1;
                            placeholder.ParentId = childRecord.Id;
                            placeholder.IsDummy = true;
                            ResourceItemCollection.Add(placeholder);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return records;
        }

        /// <summary>
        /// Helper splits the record's ResourceId into phase and item codes, and the context looks
        /// up the database item. IsAdded is only set here, and only to true.
        /// </summary>
        public void UpdateSelectedItem(ResourceItemTreeRecord item)
        {
            string phaseCode = Helper.GetPhase(item.ResourceId);
            string itemCode = Helper.GetItemCode(item.ResourceId);
            this.SelectedItem = _sageEstimateContext.GetItem(phaseCode, itemCode);
            // The picked database item joins the open assembly takeoff, as the one-time item
            // dialog's database items do.
            if (this.SelectedItem != null && _sageEstimateContext.AssemblyTakeoffSession != null)
            {
                _sageEstimateContext.AssemblyTakeoffSession.AddItem(this.SelectedItem);
                IsAdded = true;
            }
        }

        /// <summary>
        /// True once the dialog's selection has been added to the takeoff.
        /// </summary>
        public bool IsAdded { get; private set; }

        /// <summary>
        /// Only leaves search mode in the context; OnCloseSearch also turns validation off and
        /// reloads the root tree.
        /// </summary>
        internal void ClearSearch()
        {
            _sageEstimateContext.CloseResourceSearch();
        }

        internal void OnCloseSearch()
        {
            _searchViewModel.IsValidationEnabled = false;
            _sageEstimateContext.CloseResourceSearch();
            Load();
        }
    }
}
