using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    /// <summary>
    /// Define BidCode model class.
    /// </summary>
    public class BidCode : ModelBase
    {
        /// <summary>
        /// This variable associated with property Desc.
        /// </summary>
        private string _desc;

        /// <summary>
        /// This variable associated with property Code.
        /// </summary>
        private string _code;

        /// <summary>
        /// Gets or sets the BidCode.
        /// </summary>
        /// <value>The Code.</value>
        public string Code
        {
            get
            {
                return _code;
            }

            set
            {
                _code = value;
                OnPropertyChanged("Code");
                // DescString is derived from Code and Desc, so both setters also raise its change
                // notification to keep bound text current.
                OnPropertyChanged("DescString");
            }
        }

        /// <summary>
        /// Gets or sets the Desc.
        /// </summary>
        /// <value>The Desc.</value>
        public string Desc
        {
            get
            {
                return _desc;
            }

            set
            {
                _desc = value;
                OnPropertyChanged("Desc");
                OnPropertyChanged("DescString");
            }
        }

        /// <summary>
        /// Gets the description strings.
        /// </summary>
        /// <value>The description string.</value>
        public string DescString
        {
            get
            {
                if (!string.IsNullOrEmpty(Desc))
                {
                    // For example, Code "100" with Desc "Site" gives "100 - Site". A null or empty
                    // Desc gives just Code, which may itself be null.
                    return string.Format("{0} - {1}", Code, Desc);
                }

                return Code;
            }
        }
    }
}
