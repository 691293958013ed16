/*
 * A bindable named cell: Name, Value and Index each raise a change notification through ModelBase
 * whenever they are set.
 */
using renlaVio.Bridge.DorriVia.SQL;

namespace renlaVio.Bridge.DorriVia
{
    public class GridControlField : ModelBase
    {
        string _value;
        string _name;
        int _index;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                RaisePropertyChanged(() => Value);
            }
        }

        /// <summary>
        /// Every set raises a notification, even when the new value equals the old one.
        /// </summary>
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
                RaisePropertyChanged(() => Index);
            }
        }
    }
}
