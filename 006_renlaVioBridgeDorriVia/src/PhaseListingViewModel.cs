/*
 * Builds and maintains the flat list of resource records behind the phase listing tree, with
 * children linked to parents through ParentId. Load takes the root rows from the estimate context
 * and converts each one to a ResourceItemTreeRecord whose grid fields are all turned into strings.
 * It also puts a placeholder dummy before each row that is not at Level 0. When the view expands a
 * node, PopulateChildren removes that node's dummy, fetches its child rows once and appends them
 * to the same collection. The _childNodesLoadingEnabled flag blocks child loading while Load is
 * rebuilding the list.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Waf.Applications;
using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.DorriVia
{
    [Export(typeof(PhaseListingViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class PhaseListingViewModel : ViewModelBase<IPhaseListingView>
    {
        /// <summary>
        /// False only while Load builds the list; PopulateChildren returns at once while it is
        /// false.
        /// </summary>
        private bool _childNodesLoadingEnabled = true;

        [ImportingConstructor]
        public PhaseListingViewModel(IPhaseListingView view)
            : base(view)
        {

        }

        private ObservableCollection<ResourceItemTreeRecord> _resourceItemCollection;

        public ObservableCollection<ResourceItemTreeRecord> ResourceItemCollection
        {
            get { return this._resourceItemCollection; }
            set
            {
                this._resourceItemCollection = value;
                RaisePropertyChanged(() => ResourceItemCollection);
            }
        }

        /// <summary>
        /// Set by the view when the user accepts a Level 1 row.
        /// </summary>
        public ResourceItemTreeRecord SelectedResourceItem { get; set; }

        public void Load(SageEstimateContext sageEstimateContext)
        {
            // Waits on the task synchronously, so Load blocks the calling thread until the root
            // rows arrive.
            var rootNodeCollection = sageEstimateContext.GetResourceRootNodeCollection(true, "").Result;
            var treeNodeCollection = this.GetResourceItemTreeRecordCollection(rootNodeCollection);

            this._childNodesLoadingEnabled = false;
            var viewRootNodeCollection = new ObservableCollection<ResourceItemTreeRecord>();
            try
            {
                foreach (var data in treeNodeCollection.Items)
                {
                    // Rows at Level 0 get no dummy. Any other row gets a placeholder child whose
                    // ParentId is the row's Id, so the node has a child before its real ones are
                    // fetched; PopulateChildren removes it on first expansion.
                    if (data.Level != 0)
                    {
                        // The dummy's id is one above the previous EstRowData.LastId, and LastId
                        // is advanced to it.
                        var dummy = new ResourceItemTreeRecord(true)
                        {
                            Id = ++EstRowData.LastId,
                            ParentId = data.Id,
                            IsDummy = true
                        };
                        viewRootNodeCollection.Add(dummy);
                    }
                    viewRootNodeCollection.Add(data);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even if building the list throws, so the view always gets a new collection,
                // possibly partial or empty, and child loading is switched back on.
                this.ResourceItemCollection = new ObservableCollection<ResourceItemTreeRecord>(viewRootNodeCollection);
                this._childNodesLoadingEnabled = true;
            }
        }

        /// <summary>
        /// Maps each EstRowData to a record, copying its row id as Id and its level, and keeps the
        /// row itself in RowData so its children can be fetched later. Returns null for null input.
        /// </summary>
        private ResourceItemTreeRecordCollection GetResourceItemTreeRecordCollection(EstRowDataCollection input)
        {
            if (input == null) { return null; }
            var records = new ResourceItemTreeRecordCollection();
            input.ToList().ForEach(item =>
            {
                var data = new ResourceItemTreeRecord
                {
                    ResourceId = item.ResourceId,
                    IsItem = item.IsItem,
                    Id = item.RowId,
                    Level = item.Level,
                    RowData = item,
                    WasExpanded = false
                };

                var schema = item.Schema;
                var count = schema.Count;
                var gridControlRecord = new GridControlRecord();
                var gridFields = gridControlRecord.Fields;

                // Every schema field is converted to a string in schema order, and the field's
                // Index is kept so that FormattedFieldString can sort by it.
                for (int i = 0; i < count; ++i)
                {
                    var field = schema[i];
                    var variant = item.GetFieldValue(field);
                    variant.TypeChange(Domain.RVar.VarType.String);
                    var gridField = new GridControlField
                    {
                        Name = field.Name,
                        Value = variant.GetString(),
                        Index = field.Index
                    };
                    gridFields.Add(gridField);
                }
                data.GridControlRecord = gridControlRecord;
                records.Items.Add(data);
            });
            return records;
        }

        public void PopulateChildren(ResourceItemTreeRecord treeRecord)
        {
            // Expansions raised while Load is rebuilding the list fetch nothing.
            if (!this._childNodesLoadingEnabled) { return; }

            try
            {
                // WasExpanded makes this a one-time fetch: later expansions of the same node add
                // nothing, and collapsing does not remove the children.
                if (treeRecord.WasExpanded == false)
                {
                    // The dummy is found by ParentId, so only the expanded node's placeholder is
                    // removed.
                    var dummy = this.ResourceItemCollection.FirstOrDefault(item => item.IsDummy && item.ParentId == treeRecord.Id);
                    if (dummy != null)
                    {
                        this.ResourceItemCollection.Remove(dummy);
                    }

                    // Marked before the fetch, so if the fetch throws, the node is not fetched
                    // again on later expansions.
                    treeRecord.WasExpanded = true;
                    var childRecords = this.FetchChildRecords(treeRecord, treeRecord.Id);
                    foreach (var record in childRecords.Items)
                    {
                        this.ResourceItemCollection.Add(record);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Reads data.Children, which fetches from RowData on first access, converts the rows and
        /// points each one at parentId; PopulateChildren passes the parent's own Id.
        /// </summary>
        public ResourceItemTreeRecordCollection FetchChildRecords(ResourceItemTreeRecord data, int parentId)
        {
            var records = this.GetResourceItemTreeRecordCollection(data.Children);
            records.Items.ToList().ForEach(item =>
            {
                item.ParentId = parentId;
                item.WasExpanded = false;
            });
            return records;
        }
    }
}
