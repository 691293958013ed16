/*
 * Holds the fields that make up one grid row, and creates the list on first read so Fields is
 * never returned as null.
 */
using System.Collections.ObjectModel;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class GridControlRecordEx : ModelBase
    {
        private ObservableCollection<GridControlFieldEx> _fields;
        public ObservableCollection<GridControlFieldEx> Fields
        {
            get
            {
                // Assigning null is allowed; the next read then builds a fresh empty collection
                // without raising a notification.
                if (_fields == null)
                    _fields = new ObservableCollection<GridControlFieldEx>();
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
