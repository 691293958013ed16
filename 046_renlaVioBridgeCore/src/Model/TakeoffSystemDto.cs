/*
 * Bindable takeoff system entry: Id and Name raise change notifications, while IsActive (true by
 * default) and IsRegistered are plain flags.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class TakeoffSystemDto : ModelBase
    {
        public TakeoffSystemDto()
        {
            IsActive = true;
        }

        private string _id;
        public string Id 
        {
            get { return _id; }
            set 
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }
        private string _name;
        public string Name 
        {
            get { return _name; }
            set 
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public bool IsActive { get; set; }   

        public bool IsRegistered { get; set; }
    }
}
