/*
 * One row of the resource tree, plus a plain wrapper around a list of such rows. Rows live in one
 * flat list and point to their parent through ParentId, and changes to Id, ParentId, Level, IsItem
 * and IsSelected raise PropertyChanged through ModelBase. A row's children are fetched from its
 * RowData on first request and cached, and its display text is joined from its grid fields. Dummy
 * rows carry no data: they return an empty display string and no children.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using renlaVio.Bridge.DorriVia.SQL;

namespace renlaVio.Bridge.DorriVia
{
    using System.Runtime.CompilerServices;
    using renlaVio.Bridge.EstimatingInterface;

    public class ResourceItemTreeRecord: ModelBase
    {        
        private int _id;
        private int _parentId;
        private bool _isItem;
        private int _level;
        private EstRowDataCollection _children;
        private bool _isSelected;

        /// <summary>
        /// isDummy marks a placeholder row that has no RowData or GridControlRecord.
        /// </summary>
        public ResourceItemTreeRecord(bool isDummy = false)
        {
            this.IsDummy = isDummy;
        }
       
        public GridControlRecord GridControlRecord { get; set; }
        public string ResourceId { get; set; }
        /// <summary>
        /// Value of RowData.RowId
        /// </summary>
        public int Id
        {
            get { return this._id; }
            set
            {
                this._id = value;
                this.RaisePropertyChanged(() => Id);
            }
        }

        /// <summary>
        /// Id of the parent tree record
        /// </summary>
        public int ParentId
        {
            get { return this._parentId; }
            set
            {
                this._parentId = value;
                this.RaisePropertyChanged(() => ParentId);
            }
        }

        /// <summary>
        /// Formatted Field string for the associated row
        /// </summary>
        public string FormattedFieldString
        {
            // Joins the non-empty field values in Index order with single spaces. Example: fields
            // with Index 2 "Each", 0 "Concrete" and 1 "" give "Concrete Each".
            get
            {
                if (this.IsDummy) { return string.Empty; }

                // A real row needs GridControlRecord set; only its Fields list may be null or
                // empty.
                if (this.GridControlRecord.Fields == null || this.GridControlRecord.Fields.Count == 0) { return string.Empty; }

                var orderedFields = this.GridControlRecord.Fields.OrderBy(item => item.Index);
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
                if (this.IsDummy)
                {
                    return null;
                }
                else
                {
                    // RowData.Fetch runs on the first read; later reads return the cached list
                    // until the setter replaces it.
                    return this._children ?? (this._children = this.RowData.Fetch());
                }
            }
            set
            {
                this._children = value;
            }
        }
        public int Level
        {
            get { return this._level; }
            set
            {
                this._level = value;
                this.RaisePropertyChanged(()=>Level);
            }
        }
        /// <summary>
        /// Set by PopulateChildren once the children have been added; it raises no property change.
        /// </summary>
        public bool WasExpanded { get; set; }
        public bool IsDummy { get; set; }
        public bool IsItem
        {
            get { return this._isItem; }
            set
            {
                this._isItem = value;
                this.RaisePropertyChanged(() => IsItem);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                this._isSelected = value;
                this.RaisePropertyChanged(() => IsSelected);
            }
        }       
    }

    /// <summary>
    /// Items is created empty in the constructor and its setter is private, so it is never null.
    /// </summary>
    public class ResourceItemTreeRecordCollection : ModelBase
    {
        public ResourceItemTreeRecordCollection()
        {
            Items = new Collection<ResourceItemTreeRecord>();
        }

        public Collection<ResourceItemTreeRecord> Items { get; private set; }
    }
}
