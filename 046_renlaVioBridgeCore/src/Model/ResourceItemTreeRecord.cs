/*
 * One node of a lazily loaded resource tree. It wraps a grid record for its display text and an
 * EstRowData that supplies its children the first time Children is read. Id, ParentId, Level,
 * IsItem and IsSelected raise change notifications for bindings, while the rest are plain
 * properties. A dummy record shows no text and has no children. Reset drops the cached children so
 * the next read fetches them again.
 */
using System.ComponentModel;
using System.Linq;
using System.Text;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.Core.Model
{
    public class ResourceItemTreeRecord : ModelBase
    {
        private int _id;
        private int _parentId;
        private bool _isItem;
        private int _level;
        private EstRowDataCollection _children;
        private bool _isSelected;

        /// <summary>
        /// A dummy record never reads GridControlRecord or RowData in the text getters or in
        /// Children.
        /// </summary>
        public ResourceItemTreeRecord(bool isDummy = false)
        {
            IsDummy = isDummy;
        }
        public GridControlRecord GridControlRecord { get; set; }
        public string ResourceId { get; set; }
        
        public int Id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }
        public int ParentId
        {
            get
            {
                return _parentId;
            }

            set
            {
                _parentId = value;
                OnPropertyChanged("ParentId");
            }
        }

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
                
                // Fields are joined in Index order, skipping empty values, each followed by three
                // spaces, and Trim removes the trailing gap. For indexes 2 'Pump', 1 'P-10' and 3
                // '', the result is 'P-10   Pump'.
                var orderedFields = from item in GridControlRecord.Fields
                                 orderby item.Index
                                 select item;

                var sb = new StringBuilder();
                foreach (var item in orderedFields)
                {
                    if (!string.IsNullOrEmpty(item.Value))
                    {
                        sb.AppendFormat("{0}   ", item.Value);
                    }
                }
                
                return sb.ToString().Trim();
            }
        }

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

                // Uses the first field tagged Description; a record without one yields an empty
                // string.
                var field = GridControlRecord.Fields.FirstOrDefault(item => item.KnownFieldType == KnownFieldType.Description);

                if (field != null)
                {
                    return field.Value;
                }

                return string.Empty;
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
                // Fetches once and caches the collection in _children; later reads reuse it until
                // Reset runs or the setter replaces it.
                return _children ?? (_children = RowData.Fetch());
            }

            set
            {
                // Assigning raises no change notification.
                _children = value;
            }
        }
        public int Level
        {
            get
            {
                return _level;
            }

            set
            {
                _level = value;
                OnPropertyChanged("Level");
            }
        }

        public bool WasExpanded { get; set; }
        public bool IsDummy { get; set; }
        public ResourceType ResourceType { get; set; }
        public bool IsItem
        {
            get { return _isItem; }
            set
            {
                _isItem = value;
                OnPropertyChanged("IsItem");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        
        /// <summary>
        /// Clears the cached children and WasExpanded, so the next Children read calls
        /// RowData.Fetch again.
        /// </summary>
        public void Reset()
        {
            _children = null;
            WasExpanded = false;
        }
    }
}
