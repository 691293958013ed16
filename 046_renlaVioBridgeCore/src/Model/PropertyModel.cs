/*
 * Bindable name, value and index triple. Each setter stores the value and then calls
 * OnPropertyChanged with its own name, even when the new value equals the old one.
 */
namespace renlaVio.Bridge.Core.Model
{

     public class PropertyModel : ModelBase
    {
        private string _name;
        private string _value;
        private int _index;

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public int Index
        {
            get => _index;
            set
            {
                _index = value;
                OnPropertyChanged(nameof(Index));
            }
        }
    }
}
