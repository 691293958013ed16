namespace DorriVia.JobCost
{
    using System.Collections.Generic;

    /// <summary>
    /// Intacct sessionId object. This handles whether or not user is using top level entity access.
    /// </summary>
    public sealed class IntacctSessionData
    {
        /// <summary>
        /// Gets or sets the top level sessionId.
        /// </summary>
        public string TopSessionId { get; set; }

        /// <summary>
        /// Gets or sets the top level entityId
        /// </summary>
        public string TopEntityId { get; set; }

        /// <summary>
        /// Keyed by entity; each value holds the session, endpoint and timeout for that entity.
        /// </summary>
        public Dictionary<string, IntacctEntitySessionData> SessionMap { get; set; }
    }
}
