/*
 * DataContract serialization maps the three project and system strings to the member names
 * tkoProjectId, tkoProjectName and tkoSystemId.
 */
using System.Runtime.Serialization;

namespace renlaVio.CYTEREL.Addin.Models
{
    [DataContract]
    public class SmbXmlFileData
    {
        [DataMember(Name = "tkoProjectId")]
        public string TkoProjectId { get; set; }

        [DataMember(Name = "tkoProjectName")]
        public string TkoProjectName { get; set; }

        [DataMember(Name = "tkoSystemId")]
        public string TkoSystemId { get; set; }
    }
}
