namespace DorriVia.JobCost
{
    /// <summary>
    /// Intacct data from entity set based on sign in
    /// </summary>
    public sealed class IntacctEntitySessionData
    {
        /// <summary>
        /// Passed in entityId
        /// </summary>
        public string EntityId { get; set; }

        /// <summary>
        /// Returned sessionId or UserId
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets specific intacct endpoint to be used instead of www
        /// </summary>
        public string Endpoint { get; set; }

        /// <summary>
        /// Gets or sets returned timeout.
        /// </summary>
        public string Timeout { get; set; }
    }
}
