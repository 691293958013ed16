/*
 * Data-contract record naming an extension variable and carrying an integer Order value alongside
 * it.
 */
using System.Runtime.Serialization;

namespace renlaVio.Bridge.Core.Model
{
    [DataContract]
    public class ModifiedExtensionVariable
    {
        [DataMember(Order = 1)]
        public string VariableName { get; set; }

        [DataMember(Order = 2)]
        public int Order { get; set; }

    }
}
