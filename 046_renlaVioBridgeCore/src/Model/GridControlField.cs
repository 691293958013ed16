/*
 * One named cell of a grid record, with change-notifying Name, Value and Index and a known-field
 * type that starts as None and raises no notification.
 */
using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.Core.Model
{
    public class GridControlField : ModelBase
    {
        private string _value;
        private string _name;
        private int _index;

        public GridControlField()
        {
            KnownFieldType = KnownFieldType.None;
        }

        public KnownFieldType KnownFieldType { get; set; }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Values are kept as strings; the setter does no conversion or check.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        public int Index
        {
            get { return _index; }
            set
            {
                _index = value;
                OnPropertyChanged("Index");
            }
        }
    }
}
