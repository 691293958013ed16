/*
 * Data holders for a top-level session and entity, plus a map from key to per-entity session
 * details.
 */
using System.Collections.Generic;

namespace Sage.JobCostIntegration
{
    public class IntacctSessionData
    {        
        public string TopSessionId { get; set; }
        public string TopEntityId { get; set; }
        /// <summary>
        /// Not created by the class, so it stays null until assigned.
        /// </summary>
        public Dictionary<string, IntacctEntitySessionData> SessionMap { get; set; }
    }

    public class IntacctEntitySessionData
    {
        public string EntityId { get; set; }
        public string Id { get; set; }
        public string Endpoint { get; set; }
        public string Timeout { get; set; }        
    }
}
