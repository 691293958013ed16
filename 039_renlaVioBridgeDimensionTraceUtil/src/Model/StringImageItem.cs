/*
 * Represents an image entry keyed by a string id, with a name and image source that each raise a
 * change notification when set, plus a Tag string.
 */
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class StringImageItem : ModelBase
    {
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

        /// <summary>
        /// Auto-property: setting Tag raises no notification. Unlike ImageItem, this class does not
        /// override Equals.
        /// </summary>
        public string Tag { get; set; }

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
    }
}
