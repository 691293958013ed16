/*
 * Holds an id, a description and a value; Value starts as an empty string, not null. Setting
 * Description raises a change notice through ModelBase, while setting Value or Id raises none.
 */
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class WbsDefault : ModelBase
    {
        public WbsDefault()
        {
            Value = string.Empty;
        }

        public string Id { get; set; }

        #region Description

        private string _description;

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        #endregion

        #region Value

        private string _value;

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        #endregion
    }
}
