/*
 * Holds one named field of a grid record: a string value, its column position and a known-type
 * tag. Name, Value and Index each raise a change notification under their own property name when
 * assigned.
 */
using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class GridControlFieldEx : ModelBase
    {
        public GridControlFieldEx()
        {
            // New fields start as None until a caller assigns a known type.
            KnownFieldType = KnownFieldType.None;
        }

        /// <summary>
        /// Auto-property: unlike the others, assigning it raises no change notification.
        /// </summary>
        public KnownFieldType KnownFieldType { get; set; }

        private string _name;

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        private string _value;

        public string Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        private int _index;

        public int Index
        {
            get => _index;
            set
            {
                _index = value;
                OnPropertyChanged("Index");
            }
        }
    }
}
