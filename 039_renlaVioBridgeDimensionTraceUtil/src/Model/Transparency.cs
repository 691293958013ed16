/*
 * Represents one transparency choice: an integer id plus its percentage held as a string, compared
 * by id alone.
 */
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class Transparency : ModelBase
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

        private string _percentage;

        public string Percentage
        {
            get { return _percentage; }
            set
            {
                _percentage = value;
                OnPropertyChanged("Percentage");
            }
        }

        /// <summary>
        /// Equality and the hash both use only Id, so Id 2 with a Percentage of "50" equals Id 2
        /// with "50%"; any other type uses base equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Transparency)
            {
                return ((Transparency)obj).Id == Id;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return Id;
        }
    }
}
