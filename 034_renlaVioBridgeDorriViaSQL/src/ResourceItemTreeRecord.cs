/*
 * Models one node of a resource tree for display. Its text comes from the fields of an attached
 * GridControlRecord, and its children are loaded lazily from RowData. A dummy node, marked at
 * construction, yields empty text and no children. Id, ParentId, Level, IsItem and IsSelected
 * raise change notifications, while the other settable properties do not.
 * ResourceItemTreeRecordCollection holds a list of these nodes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.DorriVia.SQL
{
    public class ResourceItemTreeRecord : ModelBase
    {
        private int _id;
        private int _parentId;
        private bool _isItem;
        private int _level;
        private EstRowDataCollection _children;
        private bool _isSelected;

        public ResourceItemTreeRecord(bool isDummy=false)
        {
            IsDummy = isDummy;
        }

        public GridControlRecord GridControlRecord { get; set; }
        public string ResourceId { get; set; }

        public int Id
        {
            get { return _id; }
            set { _id = value;RaisePropertyChanged(() => Id); }
        }

        public int ParentId
        {
            get { return _parentId; }
            set { _parentId = value; RaisePropertyChanged(() => ParentId); }
        }

        /// <summary>
        /// Non-dummy nodes need GridControlRecord to be set. The value comes from the first field
        /// named Description, or is empty when there is no such field.
        /// </summary>
        public string Description
        {
            get
            {
                if (IsDummy)
                {
                    return string.Empty;
                }

                if (GridControlRecord.Fields == null || GridControlRecord.Fields.Count == 0)
                {
                    return string.Empty;
                }

                var attributue = GridControlRecord.Fields.FirstOrDefault(item => item.Name == "Description");
                return attributue != null ? attributue.Value : string.Empty;
            }
        }

        /// <summary>
        /// Joins the non-empty field values in Index order with single spaces. For example, fields
        /// at Index 2 'm', Index 1 'Concrete' and Index 3 '' give 'Concrete m'.
        /// </summary>
        public string FormattedFieldString
        {
            get
            {
                if (IsDummy)
                {
                    return string.Empty;
                }

                if (GridControlRecord.Fields == null || GridControlRecord.Fields.Count == 0)
                {
                    return string.Empty;
                }

                var orderedFields = GridControlRecord.Fields.OrderBy(item => item.Index);
                var stringBuilder = new StringBuilder();
                foreach (var field in orderedFields)
                {
                    if (!string.IsNullOrEmpty(field.Value))
                    {
                        stringBuilder.AppendFormat("{0} ", field.Value);
                    }
                }

                return stringBuilder.ToString().Trim();
            }
        }

        public EstRowData RowData { get; set; }

        public EstRowDataCollection Children
        {
            get
            {
                if (IsDummy)
                {
                    return null;
                }
                // Fetched from RowData on the first read and then cached. The setter replaces the
                // cache, and setting null makes the next read fetch again.
                return _children ?? (_children = RowData.Fetch());
            }
            set { _children = value; }
        }

        public int Level
        {
            get { return _level; }
            set { _level = value;RaisePropertyChanged(() => Level); }
        }

        public bool WasExpanded { get; set; }
        public bool IsDummy { get; set; }
        public bool IsItem
        {
            get { return _isItem; }
            set { _isItem = value;RaisePropertyChanged(()=>IsItem); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value;RaisePropertyChanged(()=>IsSelected);}
        }
    }

    public class ResourceItemTreeRecordCollection : ModelBase
    {
        public ResourceItemTreeRecordCollection()
        {
            Items = new Collection<ResourceItemTreeRecord>();
        }

        /// <summary>
        /// Created in the constructor and not replaceable from outside, so bindings keep the same
        /// collection instance.
        /// </summary>
        public Collection<ResourceItemTreeRecord> Items { get; private set; }
    }
}
