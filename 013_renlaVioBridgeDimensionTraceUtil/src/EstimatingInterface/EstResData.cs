namespace renlaVio.Bridge.DimensionTraceUtility.EstimatingInterface
{
    /// <summary>
    /// Base class for resource data. Every instance is bound to the schema passed at construction,
    /// and only this class can change it.
    /// </summary>
    public abstract class EstResData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EstResData"/> class using the specified data schema.
        /// </summary>
        /// <param name="schema">The data schema.</param>
        protected EstResData(EstResSchema schema)
        {
            this.Schema = schema;
        }

        /// <summary>
        /// Gets schema.
        /// </summary>
        public EstResSchema Schema { get; private set; }
    }
}
