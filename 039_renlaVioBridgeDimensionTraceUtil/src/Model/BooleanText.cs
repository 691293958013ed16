/*
 * Pairs a true or false value with display text, raising a change notification whenever either one
 * is set.
 */
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class BooleanText : ModelBase
    {
        private bool _id;
        public bool Id
        {
            get { return _id; }
            set { _id = value; OnPropertyChanged("Id"); }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("Name"); }
        }

        private string _imageSource;

        /// <summary>
        /// Equality and the hash code depend only on Id, so instances with the same flag but
        /// different names are equal; any other object falls back to base.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj is BooleanText)
            {
                return ((BooleanText)obj).Id == this.Id;
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

    }
}
