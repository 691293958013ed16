/*
 * A bindable row holding an ordered collection of fields, created empty.
 */
using System.Collections.ObjectModel;
using renlaVio.Bridge.DorriVia.SQL;

namespace renlaVio.Bridge.DorriVia
{
    public class GridControlRecord : ModelBase
    {
        private ObservableCollection<GridControlField> _fields;

        public GridControlRecord()
        {
            Fields = new ObservableCollection<GridControlField>();
        }
        
        public ObservableCollection<GridControlField> Fields
        {
            get { return _fields; }
            // Replacing the collection raises Fields; adding or removing fields raises the
            // collection's own notifications instead.
            set
            {
                _fields = value;
                RaisePropertyChanged(() => Fields);
            }
        }
    }
}
