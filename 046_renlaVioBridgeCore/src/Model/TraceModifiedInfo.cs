/*
 * Serializable change record for one trace: the original and edited names of the trace and its
 * extension, flags marking which changed, and the current and old variable lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace renlaVio.Bridge.Core.Model
{
    [DataContract]
    public class TraceModifiedInfo
    {
        /// <summary>
        /// The original and Modifed names both start from the arguments and both lists start empty,
        /// so a fresh record describes no change until callers edit it.
        /// </summary>
        public TraceModifiedInfo(string traceName, string extensionName)
        {
            TraceName = traceName;
            ModifedTraceName = traceName;
            ModifedExtensionName = extensionName;
            ExtensionName = extensionName;
            ExtensionVariableCollection = new List<ModifiedExtensionVariable>();
            OldExtensionVariableCollection = new List<ModifiedExtensionVariable>();
        }

        /// <summary>
        /// Order values 1 to 9 fix the sequence of elements in the serialized form.
        /// </summary>
        [DataMember(Order = 1)]
        public string TraceName { get; set; }

        [DataMember(Order = 2)]
        public bool IsTraceNameModifed { get; set; }

        [DataMember(Order = 3)]
        public string ModifedTraceName { get; set; }

        [DataMember(Order = 4)]
        public string ExtensionName { get; set; }

        [DataMember(Order = 5)]
        public bool IsExtensionNameModifed { get; set; }

        [DataMember(Order = 6)]
        public string ModifedExtensionName { get; set; }

        [DataMember(Order = 7)]
        public List<ModifiedExtensionVariable> ExtensionVariableCollection { get; set; }

        [DataMember(Order = 8)]
        public List<ModifiedExtensionVariable> OldExtensionVariableCollection { get; set; }

        [DataMember(Order = 9)]
        public bool IsExtensionVariableModifed { get; set; }
    }
}
