namespace renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface
{
    /// <summary>
    /// Provides access to the resources associated with
    /// data and schema. This serves as the base class for the
    /// item and in-built resource versions.
    /// </summary>
    public abstract class EstResData
    {
        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the EstResData class.
        /// The constructor should only be used by derived confirmed code.
        /// </summary>
        /// <param name="schema">Schema for the resource.</param>
        protected EstResData(EstResSchema schema)
        {
            // Schema is assigned only here because its setter is private, so a derived instance
            // keeps the schema it was built with. A null schema is stored as given.
            Schema = schema;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets schema.
        /// </summary>
        public EstResSchema Schema { get; private set; }
        #endregion
    }
}
