/*
 * A grid row as an observable list of fields. The getter creates an empty list on first read or
 * after null is assigned, so it never returns null; only replacing the list raises a Fields
 * notification.
 */
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.Core.Model
{
    public class GridControlRecord : ModelBase
    {
        private ObservableCollection<GridControlField> _fields;
        public ObservableCollection<GridControlField> Fields
        {
            get
            {
                if (_fields == null)
                {
                    _fields = new ObservableCollection<GridControlField>();
                }
                return _fields;
            }
            set
            {
                _fields = value;
                OnPropertyChanged("Fields");
            }
        }
    }
}
