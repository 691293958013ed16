/*
 * Builds a lazily loaded tree of resource groups, phases and items for choosing an item at
 * takeoff, and can search it or preselect a default item. Initialize must run before the other
 * members, because they all read the estimate context it stores. Load fills ResourceItemCollection
 * with root nodes and adds a dummy placeholder under every node whose Level is not 0.
 * PopulateChildren later swaps that placeholder for the node's real children, and each child that
 * is not a leaf gets its own placeholder. FilterResource publishes matching rows to the context
 * and loads the children of matched roots that were not yet expanded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.DorriVia.SQL.Resources;
using DorriVia.Data;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Exported through MEF as a non-shared part, so each import gets a new instance with its own
    /// tree state.
    /// </summary>
    [Export(typeof(SelectItemAtTakeoffViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SelectItemAtTakeoffViewModel : ViewModelBase<ISelectItemAtTakeoffView>
    {
        /// <summary>
        /// Flat list of every tree node. Nodes are linked by Id and ParentId, and dummy
        /// placeholders sit in the same list as real nodes.
        /// </summary>
        private ObservableCollection<ResourceItemTreeRecord> _resourceItemCollection;
        private SageEstimateContext _sageEstimateContext;
        private EstimateAssemblySelectAtTakeoffDetailEntity _estAssemblySelectAtTakeoffDetail;
        private ResourceSearchViewModel _searchViewModel;
        private bool _isBusy;
        /// <summary>
        /// Gates PopulateChildren. Load clears it while the root collection is rebuilt and sets it
        /// again in its finally block.
        /// </summary>
        private bool _childNodesLoadingEnabled = true;

        [ImportingConstructor]
        public SelectItemAtTakeoffViewModel(ISelectItemAtTakeoffView view) : base(view)
        {
            _searchViewModel = new ResourceSearchViewModel();
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public ResourceSearchViewModel SearchViewModel
        {
            get =>  _searchViewModel;
            set
            {
                _searchViewModel = value;
                RaisePropertyChanged(() => SearchViewModel);
            }
        }

        public ObservableCollection<ResourceItemTreeRecord> ResourceItemCollection
        {
            get => _resourceItemCollection;
            set
            {
                _resourceItemCollection = value;
                RaisePropertyChanged(()=> ResourceItemCollection);
            }
        }

        /// <summary>
        /// Set by Load from the detail's default phase and item code. It is null when the lookup
        /// finds nothing, and keeps its old value when no default item code is set.
        /// </summary>
        public StandardDBItemEntity DefaultItem { get; set; }
        /// <summary>
        /// Set only by UpdateSelectedItem.
        /// </summary>
        public StandardDBItemEntity SelectedItem { get; set; }
 
        /// <summary>
        /// Converts estimate rows into tree records, one per row. Each record carries the row
        /// itself and a grid record holding one string field per schema field. Returns null for
        /// null input.
        /// </summary>
        private ResourceItemTreeRecordCollection GetResourceItemTreeRecordCollection(EstRowDataCollection input)
        {
            if (input == null)
            {
                return null;
            }

            var records = new ResourceItemTreeRecordCollection();
            input.ToList().ForEach(item =>
            {
                // Every record starts as not expanded, so PopulateChildren will load its children
                // on first use.
                var record = new ResourceItemTreeRecord(false) {ResourceId = item.ResourceId, IsItem = item.IsItem, Id = item.RowId, Level = item.Level, RowData = item, WasExpanded = false};
                
                var schema = item.Schema;
                var fieldCount = schema.Count;

                var dataRecord = new GridControlRecord();
                var fields = dataRecord.Fields;

                for (var i = 0; i < fieldCount; i++)
                {
                    var f = schema[i];
                    var v = item.GetFieldValue(f);
                    // Each value is converted to the String variant type, so that GetString gives
                    // display text for every grid column.
                    v.TypeChange(Domain.RVar.VarType.String);

                    var gridControlField = new GridControlField
                    {
                        Name = f.Name,
                        Value = v.GetString(),
                        Index = f.Index
                    };

                    fields.Add(gridControlField);
                }

                record.GridControlRecord = dataRecord;

                records.Items.Add(record);
            });

            return records;
        }

        /// <summary>
        /// Converts the row's Children into records that point at parentId. Unlike root records,
        /// these are not wrapped in placeholders here; PopulateChildren adds those.
        /// </summary>
        public ResourceItemTreeRecordCollection FetchChildRecords(ResourceItemTreeRecord data, int parentId)
        {
            var childNodes = GetResourceItemTreeRecordCollection(data.Children);
            
            childNodes.Items.ToList().ForEach(item =>
            {
                item.ParentId = parentId;
                item.WasExpanded = false;
            });

            return childNodes;
        }

        /// <summary>
        /// Returns false when validation fails or any step throws; the exception is logged. Returns
        /// true after the results are published. searchText is trimmed first, so leading and
        /// trailing spaces do not affect matching.
        /// </summary>
        public async Task<bool> FilterResource(string searchText)
        {
            // Validation is switched on only when a search is attempted. OnCloseSearch switches it
            // off again.
            SearchViewModel.IsValidationEnabled = true;
            if (!SearchViewModel.IsValid)
            {
                return false;
            }
            try
            {
                searchText = searchText.Trim();
                IsBusy = true;

                var result = GetSearchResults(searchText);

                // The search is activated before the result collection is assigned to it.
                _sageEstimateContext.ActivateResourceSearch();
                _sageEstimateContext.ResourceSearchResultCollection = result;

                // Matches are looked up only among records already in ResourceItemCollection. A
                // root record that is hit gets its children loaded, unless they were loaded
                // before.
                foreach (var item in result)
                {
                    
                    var resourceItemTreeRecord =
                        ResourceItemCollection.FirstOrDefault(a => a.ResourceId == item.ResourceId);
                    if (resourceItemTreeRecord != null && !resourceItemTreeRecord.WasExpanded)
                    {
                        PopulateChildren(resourceItemTreeRecord);
                    }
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
                // IsBusy is reset on every path, including the validation-free early exits inside
                // try and the error path.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Flattens matching standard items into rows at three levels: group (2), phase (1) and
        /// item (0). Each group and phase row appears once, ahead of its first item.
        /// </summary>
        private EstRowDataCollection GetSearchResults(string searchText)
        {
           
            // An item matches when searchText appears anywhere in its ItemCode or Description,
            // ignoring case. For example, "conc" matches "CONC-01" or "Ready-mix concrete".
            var items = _sageEstimateContext.StandardDBItemCollection
                .Where(a => a.ItemCode.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0 || (a.Description.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();

            var result = new EstRowDataCollection(0);
            var schema = EstimateExtensions.BuildItemResourceSchema("");
            
            var fldPhase = schema["Phase"];
            var fldDescription = schema["Description"];

            // These sets remember which group and phase rows were already emitted. For example,
            // two matches in group G and phase P produce G, P, item1, item2.
            var groups = new HashSet<string>();
            var phases = new HashSet<string>();

            foreach (var item in items)
            {
                // Rows for all three levels are built for every match. The group and phase rows
                // are added only if their key is new.
                var keyRowG =
                    new EstRowDataIGrp(_sageEstimateContext, schema)
                    {
                        GroupPhaseCode = item.GroupPhase?.PhaseCode, 
                        Level = 2,
                    };
               
                var keyRowP =
                    new EstRowDataIPhase(_sageEstimateContext, schema)
                    {
                        GroupPhaseCode = item.GroupPhase?.PhaseCode, 
                        PhaseCode = item.Phase?.PhaseCode, 
                        Level = 1,
                    };
                
                var rvPhase = new Domain.RVar();
                rvPhase.SetString(item.Phase?.PhaseCode); 
                keyRowP.SetFieldValue(fldPhase, rvPhase);

                rvPhase = new Domain.RVar();
                rvPhase.SetString(item.Phase?.Description); 
                keyRowP.SetFieldValue(fldDescription, rvPhase);

                var keyRowI =
                    new EstRowDataItem(_sageEstimateContext, schema)
                    {
                        GroupPhaseCode = item.GroupPhase?.PhaseCode,
                        PhaseCode = item.Phase?.PhaseCode, 
                        ItemCode = item.ItemCode, 
                        Level = 0,
                    };

                rvPhase = new Domain.RVar();
                rvPhase.SetString(item.ItemCode); 
                keyRowI.SetFieldValue(fldPhase, rvPhase);

                rvPhase = new Domain.RVar();
                rvPhase.SetString(item.Description);
                keyRowI.SetFieldValue(fldDescription, rvPhase);
                
                if (!groups.Contains(keyRowG.GroupPhaseCode))
                {
                    result.Add(keyRowG);
                    groups.Add(keyRowG.GroupPhaseCode);
                }

                // The phase key joins the group code and the phase code, so the same phase code
                // under two groups yields two phase rows.
                if (!phases.Contains(keyRowP.GroupPhaseCode + keyRowP.PhaseCode))
                {
                    result.Add(keyRowP);
                    phases.Add(keyRowP.GroupPhaseCode + keyRowP.PhaseCode);
                }

                result.Add(keyRowI);
            }

            return result;
        }

        internal void ClearSearch()
        {
            _sageEstimateContext.CloseResourceSearch();
        }

        /// <summary>
        /// Unlike ClearSearch, this also turns validation off and rebuilds the tree from the root
        /// nodes.
        /// </summary>
        internal void OnCloseSearch()
        {
            _searchViewModel.IsValidationEnabled = false;
            _sageEstimateContext.CloseResourceSearch();
            Load();
        }

        /// <summary>
        /// Stores the detail and the context and sets the view title from the detail's description.
        /// It must precede Load, FilterResource and UpdateSelectedItem.
        /// </summary>
        public void Initialize(EstimateAssemblySelectAtTakeoffDetailEntity estAssemblySelectAtTakeoffDetail, SageEstimateContext sageEstimateContext)
        {
            _estAssemblySelectAtTakeoffDetail = estAssemblySelectAtTakeoffDetail;
            ViewCore.UpdateTitle(_estAssemblySelectAtTakeoffDetail.SelectAtTakeoffDescription);
            _sageEstimateContext = sageEstimateContext;
        }

        public void Load()
        {
            var phaseCode = string.Empty;
            var itemCode = string.Empty;
            // The default phase is read only when a default item code is set. Preselection also
            // needs both codes to be non-empty.
            if (!string.IsNullOrEmpty(_estAssemblySelectAtTakeoffDetail.DefaultItemCode))
            {
                phaseCode = _estAssemblySelectAtTakeoffDetail.DefaultPhase.PhaseCode;
                itemCode = _estAssemblySelectAtTakeoffDetail.DefaultItemCode; 
            }

            // Blocks on the asynchronous root query until it completes.
            var result = _sageEstimateContext.GetResourceRootNodeCollection(true, "").Result;
            var root = GetResourceItemTreeRecordCollection(result);

            // Loading is turned off while the new root collection is assigned, so PopulateChildren
            // returns null and loads nothing during that time.
            _childNodesLoadingEnabled = false;

            var newCollection = new ObservableCollection<ResourceItemTreeRecord>();
            try
            {
                var nodes = root.Items;
                foreach (var node in nodes)
                {
                    // Nodes with Level 0 are items and have no children. Every other node gets a
                    // placeholder, so the view can offer to expand it before its children are
                    // loaded.
                    if (node.Level != 0)
                    {
                        // The placeholder Id comes from incrementing the shared EstRowData.LastId
                        // counter. ParentId ties it to the node, so PopulateChildren can find it
                        // and remove it.
                        var dummy = new ResourceItemTreeRecord(true)
                        {
                            Id = EstRowData.LastId += 1,
                            ParentId = node.Id,
                            IsDummy = true
                        };

                        newCollection.Add(dummy);
                    }

                    newCollection.Add(node);
                }

                ResourceItemCollection = new ObservableCollection<ResourceItemTreeRecord>(newCollection);

                // Loading is switched back on before preselection, because expanding the default
                // path relies on PopulateChildren.
                if (!string.IsNullOrEmpty(itemCode) && !string.IsNullOrEmpty(phaseCode))
                {
                    _childNodesLoadingEnabled = true;
                    var item = _sageEstimateContext.GetItem(phaseCode, itemCode);
                    DefaultItem = item;
                    if (item != null)
                    {
                        foreach (var grpNode in nodes)
                        {
                            // Walks down from the default item's group to its phase and then to
                            // the item. Each level is loaded, then expanded in the view, and the
                            // matching item node is selected. Only the first match at each level
                            // is followed.
                            if ((grpNode.RowData is EstRowDataIGrp iGrpGrp) && (iGrpGrp.GroupPhaseCode == item.GroupPhase.PhaseCode))
                            {
                                var phaseNode = PopulateChildren(grpNode);
                                ViewCore.ExpandTreeNode(grpNode.Id);

                                foreach (var pNode in phaseNode.Items)
                                {
                                    if (pNode.RowData is EstRowDataIPhase iPhase && iPhase.GroupPhaseCode == item.GroupPhase.PhaseCode && iPhase.PhaseCode == phaseCode)
                                    {
                                        var itemNode = PopulateChildren(pNode);
                                        ViewCore.ExpandTreeNode(pNode.Id);

                                        foreach (var pItemNode in itemNode.Items)
                                        {
                                            if (pItemNode.RowData is EstRowDataItem iItem && iItem.GroupPhaseCode == item.GroupPhase.PhaseCode && iItem.PhaseCode == phaseCode && iItem.ItemCode == itemCode)
                                            {
                                                ViewCore.SelectTreeNode(pItemNode.Id);
                                                break;
                                            }
                                        }

                                        break;
                                    }
                                }
                                
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Any error during load or preselection is swallowed here, and loading is always
                // re-enabled afterwards.
                _childNodesLoadingEnabled = true;
            }
        }

        /// <summary>
        /// Loads a node's children into ResourceItemCollection on its first expansion and returns
        /// them. Returns null when loading is disabled, when the node was already expanded, or when
        /// an error occurs.
        /// </summary>
        public ResourceItemTreeRecordCollection PopulateChildren(ResourceItemTreeRecord treeRecord)
        {
            ResourceItemTreeRecordCollection result = null;
            if (!_childNodesLoadingEnabled)
            {
                return null;
            }
            try
            {
                // WasExpanded is set before the fetch. A node whose fetch throws therefore keeps
                // no placeholder and is not retried.
                if (!treeRecord.WasExpanded)
                {
                    var dummy = ResourceItemCollection.FirstOrDefault(item => item.IsDummy && item.ParentId == treeRecord.Id);
                    if (dummy != null)
                    {
                        ResourceItemCollection.Remove(dummy);
                    }
                    treeRecord.WasExpanded = true;

                    result = FetchChildRecords(treeRecord, treeRecord.Id);
                    
                    foreach (var item in result.Items)
                    {
                        ResourceItemCollection.Add(item);

                        // Children that are not items get their own placeholder, so the next level
                        // also loads lazily.
                        if (item.Level != 0)
                        {
                            var childDummy = new ResourceItemTreeRecord(true)
                            {
                                Id = EstRowData.LastId += 1,
                                ParentId = item.Id,
                                IsDummy = true
                            };
                            ResourceItemCollection.Add(childDummy);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }


        /// <summary>
        /// ResourceId is split by Helper into a phase code and an item code, which are used to look
        /// up the item. SelectedItem becomes whatever GetItem returns for them.
        /// </summary>
        public void UpdateSelectedItem(ResourceItemTreeRecord item)
        {
            var phaseCode = Helper.GetPhase(item.ResourceId);
            var itemCode = Helper.GetItemCode(item.ResourceId);
            SelectedItem = _sageEstimateContext.GetItem(phaseCode, itemCode);
        }
    }
}
