using System.Collections.ObjectModel;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface
{
    /// <summary>
    /// Exposes assembly properties and data structures needed by the Estimating dll.
    /// </summary>
    public class EstResourceAssembly
    {
        #region Constructors and Destructor
        /// <summary>
        /// Constructor provides an Id and a Description.
        /// </summary>
        public EstResourceAssembly(string id, string description)
        {
            // VariableDefinition starts as an empty collection, so callers can add variables
            // straight away. It is null only if a caller sets it to null.
            Id = id;
            Description = description;
            VariableDefinition = new Collection<EstResVariable>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// List of variables required with restrictions, if any.
        /// </summary>
        public Collection<EstResVariable> VariableDefinition { get; set; }
        #endregion
    }
}
