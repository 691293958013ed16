namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Estimating dropdown item.
    /// </summary>
    [System.Serializable]
    public class EstDropDownItem
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>the id.</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }
    }
}
