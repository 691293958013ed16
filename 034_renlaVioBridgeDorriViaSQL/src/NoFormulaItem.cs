namespace renlaVio.Bridge.DorriVia.SQL
{
    using global::DorriVia.Data;

    /// <summary>
    /// The no formula item.
    /// </summary>
    public class NoFormulaItem
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        public double Quantity { get; set; }
        #endregion

    }
}
