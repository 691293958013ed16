namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// This class holds the command line arguments used for opening a Takeoff estimate in Sage editor
    /// </summary>
    public class OpenEstimateArgs
    {
        /// <summary>
        /// Gets or sets the path to exe.
        /// </summary>
        /// <value>
        /// The path to exe.
        /// </value>
        public string PathToExe { get; set; }

        /// <summary>
        /// Gets or sets the estimate id.
        /// </summary>
        /// <value>
        /// The estimate id.
        /// </value>
        public string EstimateId { get; set; }
    }
}
