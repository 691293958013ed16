/*
 * Data contract that serializes the list first and the export path second. DataContractSerializer
 * does not run constructors, so a deserialized instance whose list element is absent has a null
 * list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace renlaVio.Bridge.Core.Model
{
    [DataContract]
    public class TraceModifiedInfoContext
    {
        public TraceModifiedInfoContext()
        {
            TraceModifiedInfoCollection = new List<TraceModifiedInfo>();
        }

        [DataMember(Order = 1)]
        public List<TraceModifiedInfo> TraceModifiedInfoCollection { get; set; }

        [DataMember(Order = 2)]
        public string ExportDirectoryPath { get; set; }
    }
}
