/*
 * Represents a selectable image entry with an integer id, a display name and an image source
 * string, and compares entries by id alone.
 */
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class ImageItem : ModelBase
    {
        private int _id;

        public int Id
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
        
        private string _imageSource;

        public string ImageSource
        {
            get { return _imageSource; }
            set
            {
                _imageSource = value;
                OnPropertyChanged("ImageSource");
            }
        }

        /// <summary>
        /// Two ImageItems with the same Id are equal even if Name or ImageSource differ, e.g. Id 3
        /// named A equals Id 3 named B; any other type falls back to base equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj is ImageItem)
            {
                return ((ImageItem)obj).Id == Id;
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Returns Id so that items Equals treats as equal also hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }
    }
}
