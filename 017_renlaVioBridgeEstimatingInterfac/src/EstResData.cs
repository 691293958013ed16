namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Estimating resource query interface passed to renlaVio3 applications
    /// </summary>
    public abstract class EstResData
    {
        #region Public Properties

        /// <summary>
        /// Gets schema
        /// </summary>
        public EstResSchema Schema { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Fetch method
        /// </summary>
        /// <returns></returns>
        public abstract EstRowDataCollection Fetch();

        #endregion

        #region Constructor

        /// <summary>
        /// conv constructor
        /// </summary>
        /// <param name="schema"></param>
        protected EstResData(EstResSchema schema)
        {
            // The schema is fixed for the life of the query, and the rows from Fetch are expected
            // to be built against it.
            Schema = schema;
        }

        #endregion
    }
}
