/*
 * Serializable bundle of per-trace change records plus a directory path for export.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    [DataContract]
    public class TraceModifiedInfoContext
    {
        public TraceModifiedInfoContext()
        {
            // Starts with an empty list rather than null, so records can be added right away.
            TraceModifiedInfoCollection = new List<TraceModifiedInfo>();
        }

        /// <summary>
        /// Order places the records first and the path second when serialized.
        /// </summary>
        [DataMember(Order = 1)]
        public List<TraceModifiedInfo> TraceModifiedInfoCollection { get; set; }

        [DataMember(Order = 2)]
        public string ExportDirectoryPath { get; set; }
    }
}
