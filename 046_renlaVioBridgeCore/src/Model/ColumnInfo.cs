/*
 * Describes one grid column for binding: its field name, title, width, alignment, edit control,
 * read-only and drop rules, and takeoff-mapping display state. Most settable members call
 * OnPropertyChanged with the property name as a string literal, so renaming a property means
 * updating that string too. The auto-properties (KnownFieldType, AllowAutoPopulate, Type,
 * DisplayFormatString, Width, AllowTruncate, EditControl) raise nothing, so changing them after
 * binding is not announced. Drop-down columns collect their choices through
 * RegisterNewColumnDropDownItemCollectionValue.
 */
using System.Linq;
using renlaVio.Bridge.Common;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    public class ColumnInfo : ModelBase
    {
        public ItemVariableKnownFieldType KnownFieldType { get; set; }

        public bool AllowAutoPopulate { get; set; }
        public RVar.VarType Type { get; set; }

        public string DisplayFormatString { get; set; }

        public double Width { get; set; }

        public bool AllowTruncate { get; set; }

        private bool _isCalculated = false;

        private SortedObservableCollection<ComboboxItem> _columnDropDownItemCollection;
        public SortedObservableCollection<ComboboxItem> ColumnDropDownItemCollection
        {
            get
            {
                // The getter never returns null: a null field, whether never set or set to null,
                // is replaced by a fresh empty collection, and this lazy creation raises no
                // notification.
                if(_columnDropDownItemCollection == null)
                {
                    _columnDropDownItemCollection = new SortedObservableCollection<ComboboxItem>();
                }

                return _columnDropDownItemCollection;
            }
            set
            {
                _columnDropDownItemCollection = value;
                OnPropertyChanged("ColumnDropDownItemCollection");
            }
        }

        /// <summary>
        /// Selects the editor; only DropDownList makes RegisterNewColumnDropDownItemCollectionValue
        /// add anything.
        /// </summary>
        public ItemVariableFieldType EditControl { get; set; }

        private bool _isDropAllowed = false;

        private bool _allowOverride;

        private bool _isReadOnly;
        private int _index;
        private int _maxLength;

        private Justification _textAlignment;
        public int Index
        {
            get { return _index; }
            set
            {
                _index = value;
                OnPropertyChanged("Index");
            }
        }

        public int MaxLength
        {
            get { return _maxLength; }
            set
            {
                _maxLength = value;
                OnPropertyChanged("MaxLength");
            }
        }

        public Justification TextAlignment
        {
            get { return _textAlignment; }
            set
            {
                _textAlignment = value;
                OnPropertyChanged("TextAlignment");
            }
        }

        private string _fieldName;
        public string FieldName
        {
            get { return _fieldName; }
            set
            {
                _fieldName = value;
                OnPropertyChanged("FieldName");
            }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                OnPropertyChanged("IsReadOnly");
            }
        }

        public bool IsDropAllowed
        {
            get
            {
                return _isDropAllowed;
            }
            set
            {
                _isDropAllowed = value;
                OnPropertyChanged("IsDropAllowed");
            }
        }

        public bool AllowOverride
        {
            get { return _allowOverride; }
            set
            {
                _allowOverride = value;
                OnPropertyChanged("AllowOverride");
            }
        }

        public bool IsCalculated
        {
            get { return _isCalculated; }
            set
            {
                _isCalculated = value;
                OnPropertyChanged("IsCalculated");
            }
        }

        private bool _isMappedToTakeoffVariable;
        public bool IsMappedToTakeoffVariable
        {
            get
            {
                return _isMappedToTakeoffVariable;
            }
            set
            {
                _isMappedToTakeoffVariable = value;
                OnPropertyChanged("IsMappedToTakeoffVariable");
            }
        }

        private string _mapIndicationColor;
        public string MapIndicationColor
        {
            get
            {
                return _mapIndicationColor;
            }
            set
            {
                // Null or empty input is stored as Constants.TransparentColor, so after any
                // assignment the getter returns a non-empty value; before the first assignment it
                // is still null, because the constructor leaves it unset.
                _mapIndicationColor = string.IsNullOrEmpty(value)? Constants.TransparentColor : value;
                OnPropertyChanged("MapIndicationColor");
            }
        }

        private string _mappedToTakeoffVariableText;
        public string MappedToTakeoffVariableText
        {
            get
            {
                return _mappedToTakeoffVariableText;
            }
            set
            {
                _mappedToTakeoffVariableText = value;
                OnPropertyChanged("MappedToTakeoffVariableText");
            }
        }

        public ColumnInfo()
        {
            // The constructor goes through the setters, so each default raises a notification;
            // Index -1 and read-only true are the starting state until a caller configures the
            // column.
            Index = -1;
            MaxLength = 0;
            TextAlignment = Justification.Left;
            FieldName = string.Empty;
            Title = string.Empty;
            IsReadOnly = true; //Default Value
            IsMappedToTakeoffVariable = false;//Default value
        }

        /// <summary>
        /// Adds a choice once per Id: Register("A","Alpha") then Register("A","Beta") keeps Alpha,
        /// because a repeated Id is ignored even with a different name. The name fills both Name
        /// and Description, and Description is the field ComboboxItem.CompareTo orders by.
        /// </summary>
        public void RegisterNewColumnDropDownItemCollectionValue(string id, string name)
        {
            if (EditControl == ItemVariableFieldType.DropDownList)
            {
                if (ColumnDropDownItemCollection == null)
                {
                    ColumnDropDownItemCollection = new SortedObservableCollection<ComboboxItem>();
                }

                // The Id comparison is ordinal and case-sensitive, so "a" and "A" give two
                // entries.
                if (ColumnDropDownItemCollection.All(item => item.Id != id))
                {
                    ColumnDropDownItemCollection.Add(new ComboboxItem()
                    {
                        Id = id,
                        Name = name,
                        Description = name
                    });
                }
            }
        }

    }
}
