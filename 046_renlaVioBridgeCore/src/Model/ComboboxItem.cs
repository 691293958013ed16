/*
 * Bindable choice for drop-down lists, with change-notifying Id, Name, two descriptions, a check
 * state and an image, ordered by Description.
 */
using System;
namespace renlaVio.Bridge.Core.Model
{
    public class ComboboxItem : ModelBase, IComparable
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

        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        private string _description2;
        public string Description2
        {
            get { return _description2; }
            set
            {
                _description2 = value;
                OnPropertyChanged("Description2");
            }
        }

        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        private Uri _imageUri;
        public Uri ImageUri
        {
            get { return _imageUri; }
            set
            {
                _imageUri = value;
                OnPropertyChanged("ImageUri");
            }
        }

        /// <summary>
        /// Ordering uses Description alone, compared ordinally and so case-sensitive by code point:
        /// "Zeta" sorts before "alpha", and a null Description sorts before any text. Id and Name
        /// play no part, so items with equal descriptions compare as 0. A null argument returns 1,
        /// placing this item after null; any argument that is not a ComboboxItem throws
        /// ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
                return 1;

            if (obj is ComboboxItem otherItem)
            {
                return string.Compare(Description, otherItem.Description, StringComparison.Ordinal);
            }
            throw new ArgumentException("Object is not a ComboboxItem");
        }
    }
}
