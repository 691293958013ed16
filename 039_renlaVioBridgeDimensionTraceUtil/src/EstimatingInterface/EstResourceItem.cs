using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface
{
    /// <summary>
    /// Exposes Item properties and data structures needed by the Estimating dll.
    /// </summary>
    public class EstResourceItem
    {
        #region Constructors and Destructor
        /// <summary>
        /// Resource Item Constructor
        /// </summary>
        public EstResourceItem(string id)
        {
            // The variable list starts empty, so it is never null unless a caller sets it to null.
            // The setter accepts any ICollection implementation.
            Id = id;
            VariableDefinition = new Collection<EstResVariable>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets resource item Id.
        /// Maps to MaeComponent.MAE_ID.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// List of variables with restrictions, if any.
        /// </summary>
        public ICollection<EstResVariable> VariableDefinition { get; set; }
        #endregion
    }
}
