/*
 * Builds the flat, parent-linked list of ResourceItemTreeRecord rows shown in the phase tree and
 * fills it in lazily. Load reads the root nodes from the estimate context and converts each one
 * into a record with string column values. It also inserts a dummy child record ahead of every
 * record whose level is not 0, so the tree shows an expander for it. On expansion,
 * PopulateChildren removes that node's dummy and appends records built from its Children. The
 * _childNodesLoadingEnabled flag blocks PopulateChildren while Load is building the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;

namespace renlaVio.Bridge.DorriVia.SQL
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(PhaseListingViewModel))]
    public class PhaseListingViewModel : ViewModelBase<IPhaseListingView>
    {
        #region FIELDS
        /// <summary>
        /// PopulateChildren returns at once while this is false.
        /// </summary>
        private bool _childNodesLoadingEnabled = true;
        private ObservableCollection<ResourceItemTreeRecord> _resourceItemCollection;
        #endregion

        #region CONSTRUCTORS

        [ImportingConstructor]
        public PhaseListingViewModel(IPhaseListingView view) : base(view)
        {
        }

        #endregion

        #region PROPERTIES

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

        public string SelectedGroupPhaseCode { get; internal set; }

        #endregion

        #region METHODS
        public void Load(SageEstimateContext sageEstimateContext)
        {
            // .Result blocks until the root-node task completes.
            var rootNodes = sageEstimateContext.GetResourceRootNodeCollection(true).Result;

            var treeRecords = GetResourceItemTreeRecordCollection(rootNodes);

            // Blocks PopulateChildren during the build; finally turns it back on.
            _childNodesLoadingEnabled = false;

            var newList = new ObservableCollection<ResourceItemTreeRecord>();

            try
            {
                foreach (var record in treeRecords.Items)
                {
                    if (record.Level != 0)
                    {
                        // The dummy's Id comes from incrementing the shared EstRowData.LastId; for
                        // example, 500 becomes 501 and the dummy gets 501. Its ParentId lets
                        // PopulateChildren find and remove it.
                        var dummyRecord = new ResourceItemTreeRecord(true)
                        {
                            Id = EstRowData.LastId += 1,
                            ParentId = record.Id,
                            IsDummy = true,
                            
                        };
                        newList.Add(dummyRecord);
                    }
                    newList.Add(record);
                } 
            }
            catch
            {
            }
            finally
            {
                ResourceItemCollection = new ObservableCollection<ResourceItemTreeRecord>(newList);
                _childNodesLoadingEnabled = true;
            }
        }

        /// <summary>
        /// Returns null for null input. Each row becomes a record keyed by its RowId with
        /// WasExpanded false. Every schema field's value is converted to a string and stored as a
        /// GridControlField with its name and index.
        /// </summary>
        private ResourceItemTreeRecordCollection GetResourceItemTreeRecordCollection(EstRowDataCollection input)
        {
            if (input == null)
                return null;

             

            ResourceItemTreeRecordCollection records = new ResourceItemTreeRecordCollection();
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
                var itemSchema = item.Schema;

                var colCount = itemSchema.Count;

                GridControlRecord gcr = new GridControlRecord();
                var gridControlColumns = gcr.Fields;

                for (int i = 0; i < colCount; i++)
                {
                    var schemaField = itemSchema[i];
                    var rvar = item.GetFieldValue(schemaField);
                    // Changes the value's type to string before GetString reads it.
                    rvar.TypeChange(RVar.VarType.String);

                    GridControlField fld = new GridControlField()
                    {
                        Name = schemaField.Name,
                        Value = rvar.GetString(),
                        Index = schemaField.Index,
                    };
                    gridControlColumns.Add(fld);

                }

                record.GridControlRecord = gcr;
                records.Items.Add(record);

            });
            return records;
        }

        /// <summary>
        /// Each record loads its children at most once. WasExpanded is set before the fetch, so a
        /// fetch that throws, which is silently ignored, is not retried on a later expansion.
        /// </summary>
        public void PopulateChildren(ResourceItemTreeRecord treeRecord)
        {
            if(_childNodesLoadingEnabled == false)
                return;

            try
            {
                if (!treeRecord.WasExpanded)
                {
                    // The dummy is found by its ParentId matching this record's Id.
                    var dummyTreeRecord = ResourceItemCollection.FirstOrDefault(item => item.IsDummy && (item.ParentId == treeRecord.Id));
                    if (dummyTreeRecord != null)
                    {
                        ResourceItemCollection.Remove(dummyTreeRecord);
                    }

                    treeRecord.WasExpanded = true;

                    var newTreeRecords = FetchChildRecords(treeRecord, treeRecord.Id).Items;
                    foreach (var record in newTreeRecords)
                    {
                        ResourceItemCollection.Add(record);
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Builds records from the node's Children and sets each one's ParentId to parentId, with
        /// WasExpanded false, so each child can get its own children later.
        /// </summary>
        public ResourceItemTreeRecordCollection FetchChildRecords(ResourceItemTreeRecord data, int parentId)
        {
            var childResourceItemTreeRecords = GetResourceItemTreeRecordCollection(data.Children);
            childResourceItemTreeRecords.Items.ToList().ForEach(item =>
            {
                item.ParentId = parentId;
                item.WasExpanded = false;
            });
            return childResourceItemTreeRecords;
        }



        #endregion
    }
}
