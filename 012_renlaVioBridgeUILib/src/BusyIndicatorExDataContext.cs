/*
 * Binding source for BusyIndicatorEx's step list. Replacing the collection calls OnPropertyChanged
 * so bound views can rebind, while added items are announced by the ObservableCollection itself.
 */
using renlaVio.Bridge.Core.Model;
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.UILib
{
    public class BusyIndicatorExDataContext : ModelBase
    {
        private ObservableCollection<ProgressMessage> _progressMessageCollection;

        public ObservableCollection<ProgressMessage> ProgressMessageCollection
        {
            get => _progressMessageCollection;
            set
            {
                _progressMessageCollection = value;
                OnPropertyChanged("ProgressMessageCollection");
            }
        }
    }
}
