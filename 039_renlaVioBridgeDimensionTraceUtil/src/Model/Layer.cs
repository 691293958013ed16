using renlaVio.Bridge.Core.Model;
using System.Collections.Generic;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    /// <summary>
    /// Layer class.
    /// </summary>
    public class Layer : ModelBase
    {
        #region Properties

        /// <summary>
        /// Plain layer record. ID and Desc raise change notifications and the extra properties do
        /// not.
        /// </summary>
        private string _desc;
        private int _iD;

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="Layer"/> class.
        /// </summary>
        public Layer()
        {
            // Starts empty, so extra properties can be added without a null check. The setter
            // still accepts null.
            AdditionalProperties = new Dictionary<string, string>();
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        public int ID
        {
            get { return _iD; }
            set { _iD = value; OnPropertyChanged("ID"); }
        }

        /// <summary>
        /// Gets or sets the representative description.
        /// </summary>
        public string Desc
        {
            get { return _desc; }
            set { _desc = value; OnPropertyChanged("Desc"); }
        }

        public Dictionary<string,string> AdditionalProperties { get; set; }
        #endregion
    }
}
