/*
 * Shows estimate resources as a tree of group phases, phases and items, loaded a level at a time,
 * so the user can pick a substitute item, and lets them filter it by text. Initialize must run
 * first: it splits the resource id into a default phase code and item code and stores the estimate
 * context that every other method uses. Load fetches the root rows, turns them into grid tree
 * records and puts a dummy child under each row whose Level is not 0 so that row can be expanded.
 * It then walks down to the default item and selects it. PopulateChildren swaps a row's dummy for
 * its real children the first time the row is expanded. FilterResource builds group, phase and
 * item rows from matching standard items, gives them to the context, and expands matching tree
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.DorriVia.SQL.Resources;
using renlaVio.Bridge.UILib;
using renlaVio.Domain;
using DorriVia.Data;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// NonShared creation gives every MEF import its own instance, so tree, search and default
    /// state are never shared between views.
    /// </summary>
    [Export(typeof(SubstituteItemViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SubstituteItemViewModel : ViewModelBase<ISubstituteItemView>
    {
        private bool _isBusy;
        private ObservableCollection<ResourceItemTreeRecord> _resourceItemCollection;
        private SageEstimateContext _sageEstimateContext;
        private ResourceSearchViewModel _searchViewModel;
        /// <summary>
        /// PopulateItems sets this to false while it rebuilds the root list, and PopulateChildren
        /// returns null while it is false; it starts true and is always set back to true in
        /// PopulateItems' finally block.
        /// </summary>
        private bool _childNodesLoadingEnabled = true;
        /// <summary>
        /// Set by Initialize; an empty phase code makes PopulateItems skip the default expansion,
        /// and an empty item code is filled in by PopulateItems with the last item of the default
        /// phase.
        /// </summary>
        private string _defaultPhasecode = string.Empty;
        private string _defaultItemCode = string.Empty;

        [ImportingConstructor]
        public SubstituteItemViewModel(ISubstituteItemView view)
            : base(view)
        {
            // Created here so SearchViewModel is non-null from construction, before any binding
            // reads it.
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

        #region UI Data Handling

        /// <summary>
        /// Maps each row to a tree record that keeps the row in RowData and gets a
        /// GridControlRecord with one string field per schema column, in schema order; a null input
        /// returns null rather than an empty collection.
        /// </summary>
        private ResourceItemTreeRecordCollection GetResourceItemTreeRecordCollection(EstRowDataCollection input)
        {
            if (input == null)
            {
                return null;
            }

            var result = new ResourceItemTreeRecordCollection();
            input.ToList().ForEach(item =>
                                   {
                                       var record = new ResourceItemTreeRecord(false)
                                                    {
                                                        ResourceId = item.ResourceId,
                                                        IsItem = item.IsItem,
                                                        Id = item.RowId,
                                                        Level = item.Level,
                                                        RowData = item,
                                                        WasExpanded = false
                                                    };
                                       var schema = item.Schema;
                                       var schemaCount = schema.Count;
                                       var gridControlRecord = new GridControlRecord();
                                       var fields = gridControlRecord.Fields;

                                       for (var i = 0; i < schemaCount; i++)
                                       {
                                           var field = schema[i];
                                           var val = item.GetFieldValue(field);
                                           // Converting to String before GetString makes every
                                           // grid column a text value, whatever the field's own
                                           // type.
                                           val.TypeChange(RVar.VarType.String);
                                           var fieldValue = new GridControlField
                                                            {
                                                                Name = field.Name,
                                                                Value = val.GetString(),
                                                                Index = field.Index
                                                            };
                                           fields.Add(fieldValue);
                                       }

                                       record.GridControlRecord = gridControlRecord;
                                       result.Items.Add(record);
                                   });
            return result;
        }

        //Applies the parent id to the items so that the grid can organize the records into a tree
        public ResourceItemTreeRecordCollection FetchChildRecords(ResourceItemTreeRecord data, int parentId)
        {
            // Resetting WasExpanded makes each child load its own children the first time it is
            // expanded.
            var collection = GetResourceItemTreeRecordCollection(data.Children);
            collection.Items.ToList().ForEach(item =>
                                              {
                                                  item.ParentId = parentId;
                                                  item.WasExpanded = false;
                                              });
            return collection;
        }



        /// <summary>
        /// Validation is switched on and checked before the try block, so an invalid search returns
        /// false without touching IsBusy or the context.
        /// </summary>
        public async Task<bool> FilterResource(string searchText)
        {
            SearchViewModel.IsValidationEnabled = true;
            if (!SearchViewModel.IsValid)
            {
                return false;
            }

            try
            {
                // A null searchText throws here; the catch below logs it and the method returns
                // false.
                searchText = searchText.Trim();
                IsBusy = true;
                var searchResults = GetSearchResults(searchText);
                // The results go to the context after it enters search mode, and
                // ResourceItemCollection itself is not replaced by them.
                _sageEstimateContext.ActivateResourceSearch();
                _sageEstimateContext.ResourceSearchResultCollection = searchResults;

                // Each result row whose ResourceId matches a loaded tree record that was never
                // expanded has that record's children loaded; matches that are not yet in the tree
                // are skipped.
                foreach (var item in searchResults)
                {
                    var treeRecord = ResourceItemCollection.FirstOrDefault(a => a.ResourceId == item.ResourceId);
                    if (treeRecord != null && !treeRecord.WasExpanded)
                    {
                        PopulateChildren(treeRecord);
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
                // Runs after both a successful search and a logged failure.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Keeps standard items whose code or description contains the text, ignoring case, and
        /// flattens them into group phase rows (Level 2), phase rows (Level 1) and item rows (Level
        /// 0). A group phase or phase row is added only before the first item that uses it.
        /// Example: items A and B in group G, phase P, then C in G, phase Q, give G, P, A, B, Q, C.
        /// </summary>
        private EstRowDataCollection GetSearchResults(string searchText)
        {
            var itemList =
                _sageEstimateContext.StandardDBItemCollection.Where(
                    a => a.ItemCode.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0
                         || a.Description.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0).ToList();

            var result = new EstRowDataCollection();
            var schema =
                EstimateExtensions.BuildItemResourceSchema("");

            // Phase rows and item rows share these two columns: a phase row writes its phase code
            // and description, and an item row writes its item code and description.
            var schemaPhase = schema["Phase"];
            var schemaDescription = schema["Description"];
            var groupPhaseIdString = new HashSet<string>();
            var phaseIdString = new HashSet<string>();

            foreach (var item in itemList)
            {
                // A group row is built for every item but kept only when its code is new, and it
                // gets no field values.
                var rowDataGroupPhase = new EstRowDataIGrp(_sageEstimateContext, schema)
                                        {
                                            GroupPhaseCode = item.GroupPhase?.PhaseCode,
                                            Level = 2
                                        };

                var rowDataPhase = new EstRowDataIPhase(_sageEstimateContext, schema)
                                   {
                                       GroupPhaseCode = item.GroupPhase?.PhaseCode,
                                       PhaseCode = item.Phase?.PhaseCode,
                                       Level = 1
                                   };

                var fieldValue = new RVar();
                fieldValue.SetString(item.Phase?.PhaseCode);
                rowDataPhase.SetFieldValue(schemaPhase, fieldValue); //Add Phase
                fieldValue = new RVar();
                fieldValue.SetString(item.Phase?.Description);
                rowDataPhase.SetFieldValue(schemaDescription, fieldValue); //Add Phase Description

                var rowData = new EstRowDataItem(_sageEstimateContext, schema)
                              {
                                  GroupPhaseCode = item.GroupPhase?.PhaseCode,
                                  PhaseCode = item.Phase?.PhaseCode,
                                  ItemCode = item.ItemCode,
                                  Level = 0
                              };

                fieldValue = new RVar();
                fieldValue.SetString(item.ItemCode);
                rowData.SetFieldValue(schemaPhase, fieldValue); //Add Item Code
                fieldValue = new RVar();
                fieldValue.SetString(item.Description);
                rowData.SetFieldValue(schemaDescription, fieldValue); // Add Item description


                // HashSet accepts null, so all items without a group phase share one group row
                // with a null code.
                if (!groupPhaseIdString.Contains(rowDataGroupPhase.GroupPhaseCode))
                {
                    result.Add(rowDataGroupPhase);
                    groupPhaseIdString.Add(rowDataGroupPhase.GroupPhaseCode);
                }

                // The key joins group code and phase code, and a null part joins as empty, so a
                // phase is counted once within each group.
                if (!phaseIdString.Contains(rowDataPhase.GroupPhaseCode + rowDataPhase.PhaseCode))
                {
                    result.Add(rowDataPhase);
                    phaseIdString.Add(rowDataPhase.GroupPhaseCode + rowDataPhase.PhaseCode);
                }

                result.Add(rowData);
            }

            return result;
        }

        /// <summary>
        /// Only leaves search mode; unlike OnCloseSearch it leaves validation on and does not
        /// reload the tree.
        /// </summary>
        internal void ClearSearch()
        {
            _sageEstimateContext.CloseResourceSearch();
        }

        /// <summary>
        /// Validation is turned off before closing, and Load then rebuilds the tree from fresh root
        /// records, so expansions made during the search are dropped.
        /// </summary>
        internal void OnCloseSearch()
        {
            _searchViewModel.IsValidationEnabled = false;
            _sageEstimateContext.CloseResourceSearch();
            Load();
        }

        #endregion UI Data Handling

        #region Properties

        /// <summary>
        /// DefaultItem is set by PopulateItems when the default item node is found; SelectedItem is
        /// set by UpdateSelectedItem.
        /// </summary>
        public StandardDBItemEntity DefaultItem { get; set; }

        public StandardDBItemEntity SelectedItem { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Must run before Load, FilterResource, PopulateItems or UpdateSelectedItem, because they
        /// all use the context stored here.
        /// </summary>
        public void Initialize(string resourceId, SageEstimateContext sageEstimateContext)
        {
            _defaultPhasecode = Helper.GetPhase(resourceId);
            _defaultItemCode = Helper.GetItemCode(resourceId);
            _sageEstimateContext = sageEstimateContext;
        }

        public void Load()
        {
            // .Result blocks the calling thread until the root rows have been fetched.
            var items = _sageEstimateContext.GetResourceRootNodeCollection(true, "").Result;
            PopulateItems(items);
        }

        private void PopulateItems(EstRowDataCollection resourceItemTreeRecords)
        {
            var record = GetResourceItemTreeRecordCollection(resourceItemTreeRecords);
            // Child loading stays off until the root list is built; it is turned back on just
            // before the default expansion, or in finally.
            _childNodesLoadingEnabled = false;
            var itemCollection = new ObservableCollection<ResourceItemTreeRecord>();
            try
            {
                var IListResourceItemTreeRecords = record.Items;
                foreach (var resourceItemTreeRecord in IListResourceItemTreeRecords)
                {
                    // Rows whose Level is not 0 get a dummy child, added just before them, so the
                    // tree shows an expander; its Id is the next value of the static
                    // EstRowData.LastId counter.
                    if (resourceItemTreeRecord.Level != 0)
                    {
                        var dummyNode = new ResourceItemTreeRecord(true)
                                        {
                                            Id = ++EstRowData.LastId,
                                            ParentId = resourceItemTreeRecord.Id,
                                            IsDummy = true
                                        };
                        itemCollection.Add(dummyNode);
                    }

                    itemCollection.Add(resourceItemTreeRecord);
                }

                // Assigned once, after the loop, so the view gets a single change notification for
                // the whole new root list.
                ResourceItemCollection = new ObservableCollection<ResourceItemTreeRecord>(itemCollection);

                // The default path runs only when a default phase code exists and its group phase
                // can be read; each level stops at its first match.
                if (!string.IsNullOrEmpty(_defaultPhasecode))
                {
                    _childNodesLoadingEnabled = true;
                    var gp = new PhaseService(_sageEstimateContext.EstimateConnectionInfo).ReadGroupPhase(_defaultPhasecode);

                    if (gp != null)
                    {
                        foreach (var resourceItemTreeRecord in IListResourceItemTreeRecords)
                        {
                            var rowGroupPhase = resourceItemTreeRecord.RowData as EstRowDataIGrp;
                            // Expands the matching group row, then the phase row whose group and
                            // phase codes both match, then selects the matching item row.
                            if (rowGroupPhase != null && rowGroupPhase.GroupPhaseCode == gp.PhaseCode)//Expand Group Phase
                            {
                                var childRecords = PopulateChildren(resourceItemTreeRecord);
                                ViewCore.ExpandTreeNode(resourceItemTreeRecord.Id);

                                foreach (var childResourceItemTreeRecord in childRecords.Items)
                                {
                                    var rowPhase = childResourceItemTreeRecord.RowData as EstRowDataIPhase;
                                    if (rowPhase != null && rowPhase.GroupPhaseCode == gp.PhaseCode && rowPhase.PhaseCode == _defaultPhasecode)//Expand phase
                                    {
                                        var itemRecords = PopulateChildren(childResourceItemTreeRecord);
                                        ViewCore.ExpandTreeNode(childResourceItemTreeRecord.Id);
                                        // With no default item code, the phase's last item becomes
                                        // the default: for a phase with items X, Y and Z, Z is
                                        // selected.
                                        if (string.IsNullOrEmpty(_defaultItemCode) && itemRecords.Items.Any())
                                        {
                                            var lastItem = itemRecords.Items.LastOrDefault()?.RowData as EstRowDataItem;
                                            _defaultItemCode = lastItem?.ItemCode;
                                        }

                                        foreach (var itemRecord in itemRecords.Items)
                                        {
                                            var rowItem = itemRecord.RowData as EstRowDataItem;
                                            if (rowItem != null && rowItem.GroupPhaseCode == gp.PhaseCode && rowItem.PhaseCode == _defaultPhasecode && rowItem.ItemCode == _defaultItemCode)//Expand item
                                            {
                                                // The full item is read from the context, becomes
                                                // DefaultItem, and its tree node is selected.
                                                var item = _sageEstimateContext.GetItem(_defaultPhasecode, _defaultItemCode);
                                                DefaultItem = item;
                                                ViewCore.SelectTreeNode(itemRecord.Id);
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
            catch (Exception exception)
            {
                // Errors are logged, not rethrown: a failure before the assignment above leaves
                // the old collection in place, and a later one leaves the new tree without a
                // default selection.
                _sageEstimateContext.Logger.LogError(exception);
            }
            finally
            {
                _childNodesLoadingEnabled = true;
            }
        }

        /// <summary>
        /// Returns null when child loading is off, when the record was already expanded, or when an
        /// exception is swallowed below; otherwise it returns the children it just added.
        /// </summary>
        public ResourceItemTreeRecordCollection PopulateChildren(ResourceItemTreeRecord treeRecord)
        {

            ResourceItemTreeRecordCollection newItems = null;
            if (!_childNodesLoadingEnabled)
            {
                return null;
            }

            try
            {
                // Marking the record expanded before the fetch makes repeat calls do nothing. Each
                // child is added after the record's own dummy is removed, and each child whose
                // Level is not 0 is followed by its own dummy child.
                if (!treeRecord.WasExpanded)
                {
                    var dummyNode = ResourceItemCollection.FirstOrDefault(item => item.IsDummy && item.ParentId == treeRecord.Id);
                    if (dummyNode != null)
                    {
                        ResourceItemCollection.Remove(dummyNode);
                    }

                    treeRecord.WasExpanded = true;

                    newItems = FetchChildRecords(treeRecord, treeRecord.Id);

                    foreach (var item in newItems.Items)
                    {
                        ResourceItemCollection.Add(item);

                        if (item.Level != 0)
                        {
                            var childDummyNode = new ResourceItemTreeRecord(true)
                            {
                                Id = ++EstRowData.LastId,
                                ParentId = item.Id,
                                IsDummy = true
                            };
                            ResourceItemCollection.Add(childDummyNode);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return newItems;
        }

        /// <summary>
        /// Splits the record's ResourceId into phase and item codes with Helper and loads that item
        /// from the context.
        /// </summary>
        public void UpdateSelectedItem(ResourceItemTreeRecord item)
        {
            var phaseCode = Helper.GetPhase(item.ResourceId);
            var itemCode = Helper.GetItemCode(item.ResourceId);
            SelectedItem = _sageEstimateContext.GetItem(phaseCode, itemCode);
        }
        #endregion Public Methods
    }
}
