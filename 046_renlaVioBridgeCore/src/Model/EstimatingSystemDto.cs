/*
 * Bindable description of an estimating system: the id, name and full display name raise change
 * notifications, while the estimate context and IsActive are plain properties.
 */
using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.Core.Model
{
    public class EstimatingSystemDto : ModelBase
    {
        private string _id;
        private string _name;
        private string _fullDisplayName;

        public EstimatingSystemDto()
        {
            // New instances start active; because IsActive raises no notification, later changes
            // to it are not announced to bindings.
            IsActive = true;
        }

        public IEstimateContext EstimateContext { get; set; }

        public string Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public string FullDisplayName
        {
            get { return _fullDisplayName; }
            set
            {
                _fullDisplayName = value;
                OnPropertyChanged("FullDisplayName");
            }
        }

        public bool IsActive { get; set; }
    }
}
