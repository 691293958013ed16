using System.Collections.ObjectModel;
using System.Linq;
using System.Waf.Applications;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;

namespace renlaVio.Bridge.DorriVia
{
    /// <summary>
    /// Backs SubstituteItemView: the resource tree and the item chosen in it. The PECom engine opens
    /// no substitute dialog (it does not override SubstituteItem).
    /// </summary>
    public class SubstituteItemViewModel : ViewModelBase<ISubstituteItemView>
    {
        public SubstituteItemViewModel(ISubstituteItemView view) : base(view)
        {
            ResourceItemCollection = new ObservableCollection<ResourceItemTreeRecord>();
        }

        public ObservableCollection<ResourceItemTreeRecord> ResourceItemCollection { get; }

        public ResourceItemTreeRecord SelectedResourceItem { get; set; }

        /// <summary>
        /// On first expansion the node's placeholder is replaced by its children, which take the
        /// node as parent.
        /// </summary>
        public void PopulateChildren(ResourceItemTreeRecord treeRecord)
        {
            if (treeRecord.WasExpanded)
            {
                return;
            }
            treeRecord.WasExpanded = true;
            var dummy = ResourceItemCollection.FirstOrDefault(item => item.IsDummy && item.ParentId == treeRecord.Id);
            if (dummy != null)
            {
                ResourceItemCollection.Remove(dummy);
            }
            foreach (var row in treeRecord.Children ?? new EstRowDataCollection())
            {
                var record = new ResourceItemTreeRecord { ResourceId = row.ResourceId, IsItem = row.IsItem, Id = row.RowId, ParentId = treeRecord.Id, Level = row.Level, RowData = row, GridControlRecord = new GridControlRecord() };
                foreach (var field in row.Schema)
                {
                    var value = row.GetFieldValue(field);
                    value.TypeChange(RVar.VarType.String);
                    record.GridControlRecord.Fields.Add(new GridControlField { Name = field.Name, Value = value.GetString(), Index = field.Index });
                }
                ResourceItemCollection.Add(record);
            }
        }
    }
}
