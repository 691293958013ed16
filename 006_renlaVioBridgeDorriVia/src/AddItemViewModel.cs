/*
 * Builds the flat list of tree records behind the add-item dialog and grows it as nodes are
 * expanded. Load fetches the estimate's root rows from the SageEstimateContext given to
 * Initialize. It turns each row into a ResourceItemTreeRecord that holds a string copy of every
 * schema field, then publishes the list through ResourceItemCollection. Each record with a nonzero
 * Level gets a placeholder child; when that record is expanded, PopulateChildren swaps the
 * placeholder for the real children returned by FetchChildRecords.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Waf.Applications;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;

namespace renlaVio.Bridge.DorriVia
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(AddItemViewModel))]
    public class AddItemViewModel : ViewModelBase<IAddItemView>
    {
        private ObservableCollection<ResourceItemTreeRecord> _resourceItemCollection;
        /// <summary>
        /// Set by Initialize and dereferenced by Load, so Initialize must run before Load.
        /// </summary>
        private SageEstimateContext _sageEstimateContext;
        /// <summary>
        /// While this is false, PopulateChildren returns at once; Load clears it while it rebuilds
        /// the list.
        /// </summary>
        private bool _childNodesLoadingEnabled = true;

        [ImportingConstructor]
        public AddItemViewModel(IAddItemView view)
            : base(view)
        {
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

        public ResourceItemTreeRecord SelectedResourceItem { get; set; }

        public void Load()
        {
            // Blocks until the asynchronous root-row query completes. This line is outside the
            // try, so its exceptions reach the caller and the current list is left unchanged.
            EstRowDataCollection collection = _sageEstimateContext.GetResourceRootNodeCollection(isItems: true).Result;
            ResourceItemTreeRecordCollection records = GetResourceItemTreeRecordCollection(collection);
            _childNodesLoadingEnabled = false;
            ObservableCollection<ResourceItemTreeRecord> newCollection = new ObservableCollection<ResourceItemTreeRecord>();
            try
            {
                foreach (ResourceItemTreeRecord rec in records.Items)
                {
                    // A nonzero Level marks a row that can hold children, so a placeholder child
                    // is inserted just before it. The placeholder's Id comes from the shared
                    // EstRowData.LastId counter; for example, with LastId at 500, rows A (Level 1)
                    // and B (Level 0) give [placeholder 501 with ParentId A, A, B].
                    if (rec.Level != 0)
                    {
                        ResourceItemTreeRecord newRec = new ResourceItemTreeRecord(true)
                        {
                            Id = ++EstRowData.LastId,
                            ParentId = rec.Id,
                            IsDummy = true
                        };
                        newCollection.Add(newRec);
                    }
                    newCollection.Add(rec);
                }
            }
            catch
            {
                //ignore
            }
            finally
            {
                // Runs even after a failure, so the rows added so far are still published. A null
                // root collection leaves records null, the loop throws, and an empty list is
                // published. Loading is re-enabled only after PropertyChanged has been raised for
                // the new list.
                ResourceItemCollection = new ObservableCollection<ResourceItemTreeRecord>(newCollection);
                _childNodesLoadingEnabled = true;
            }
        }

        /// <summary>
        /// Returns null for null input. Otherwise it returns one record per row, in input order,
        /// with Id taken from RowId and WasExpanded cleared.
        /// </summary>
        private ResourceItemTreeRecordCollection GetResourceItemTreeRecordCollection(EstRowDataCollection input)
        {
            if (input == null)
            {
                return null;
            }

            ResourceItemTreeRecordCollection records = new ResourceItemTreeRecordCollection();

            input.ToList().ForEach(
                item =>
                {
                    ResourceItemTreeRecord rec = new ResourceItemTreeRecord()
                    {
                        ResourceId = item.ResourceId,
                        IsItem = item.IsItem,
                        Id = item.RowId,
                        Level = item.Level,
                        RowData = item,
                        WasExpanded = false,
                    };
                    EstResSchema rowSchema = item.Schema;
                    int rowFieldCount = rowSchema.Count;
                    int fieldIndex;
                    GridControlRecord grd = new GridControlRecord();
                    var fields = grd.Fields;
                    for (fieldIndex = 0; (fieldIndex < rowFieldCount); fieldIndex++)
                    {
                        var fieldSchema = rowSchema[fieldIndex];
                        RVar tempRVar = item.GetFieldValue(fieldSchema);
                        // Each field value is changed to string type before GetString, so the grid
                        // receives one text field per schema entry, together with its schema name
                        // and index.
                        tempRVar.TypeChange(RVar.VarType.String);
                        GridControlField field = new GridControlField
                        {
                            Name = fieldSchema.Name,
                            Value = tempRVar.GetString(),
                            Index = fieldSchema.Index
                        };
                        fields.Add(field);
                    }
                    rec.GridControlRecord = grd;
                    records.Items.Add(rec);
                }
                );
            return records;
        }

        public void PopulateChildren(ResourceItemTreeRecord treeRecord)
        {
            if (!_childNodesLoadingEnabled)
            {
                return;
            }
            try
            {
                // Children are fetched only on the first expansion. WasExpanded is set before the
                // fetch, so collapsing and expanding again adds nothing.
                if (!treeRecord.WasExpanded)
                {
                    // The placeholder is found by its IsDummy flag and its ParentId, and is
                    // removed so it does not show beside the real children.
                    ResourceItemTreeRecord dummy = ResourceItemCollection
                            .FirstOrDefault(item => item.IsDummy && item.ParentId == treeRecord.Id);
                    if (dummy != null)
                    {
                        ResourceItemCollection.Remove(dummy);
                    }

                    treeRecord.WasExpanded = true;
                    ResourceItemTreeRecordCollection records = FetchChildRecords(treeRecord, treeRecord.Id);
                    foreach (var item in records.Items)
                    {
                        // Children are appended at the end of the flat list, and their ParentId
                        // ties them to the expanded record. Each nonzero-level child gets its own
                        // placeholder right after it.
                        ResourceItemCollection.Add(item);
                        if (item.Level != 0)
                        {
                            ResourceItemTreeRecord newRec = new ResourceItemTreeRecord(true) { Id = ++EstRowData.LastId, ParentId = item.Id, IsDummy = true };
                            ResourceItemCollection.Add(newRec);
                        }
                    }
                }
            }
            catch (Exception)
            {
            };
        }

        /// <summary>
        /// Converts the record's child rows and sets each one's ParentId to parentId. A null
        /// Children collection makes the Items access throw, and PopulateChildren swallows that
        /// exception.
        /// </summary>
        public ResourceItemTreeRecordCollection FetchChildRecords(ResourceItemTreeRecord data, int parentId)
        {
            ResourceItemTreeRecordCollection dataChildren = GetResourceItemTreeRecordCollection(data.Children);
            dataChildren.Items.ToList().ForEach(item =>
            {
                item.ParentId = parentId;
                item.WasExpanded = false;
            });
            return dataChildren;
        }

        public void Initialize(SageEstimateContext sageEstimateContext)
        {
            _sageEstimateContext = sageEstimateContext;
        }
    }
}
