namespace renlaVio.Shared.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    ///     Contains information for CYTEREL query
    /// </summary>
    [Serializable]
    public class QueryInfo : ISerializable
    {
        private bool isUsed;
        private string projectId;
        private IList<string> tkoIds;
        private IList<string> tkoTypeIds;

        /// <summary>
        /// Starts with empty lists so the single-id constructors can Add to them. tkoTypeIds stays
        /// empty unless the list constructor is used.
        /// </summary>
        public QueryInfo()
        {
            tkoIds = new List<string>();
            tkoTypeIds = new List<string>();
        }

        /// <summary>
        /// With one id IsSingleItem is true and SingleModelItemId works. Single() throws when the
        /// list holds zero or several ids.
        /// </summary>
        public QueryInfo(string projectId, string objId)
            : this()
        {
            this.projectId = projectId;
            tkoIds.Add(objId);
        }

        public QueryInfo(string projectId, string objId, bool isUsed)
            : this()
        {
            this.isUsed = isUsed;
            this.projectId = projectId;
            tkoIds.Add(objId);
        }

        /// <summary>
        /// Does not chain to this(). Both lists are the caller's own instances, kept by reference
        /// and possibly null, and isUsed stays false.
        /// </summary>
        public QueryInfo(string projectId, IList<string> tkoTypeIds, IList<string> tkoIds)
        {
            this.projectId = projectId;
            this.tkoIds = tkoIds;
            this.tkoTypeIds = tkoTypeIds;
        }

        /// <summary>
        ///     Gets the first object in list
        /// </summary>
        public Guid SingleModelItemId => Guid.Parse(tkoIds.Single());

        /// <summary>
        ///     Gets whether the query contains only one embedded item
        /// </summary>
        public bool IsSingleItem => tkoIds.Count == 1;

        /// <summary>
        ///     Contains all object ids from query
        /// </summary>
        public IEnumerable<Guid> ModelItemIds
        {
            // Parsing is deferred. Each enumeration parses again, and a malformed id throws
            // FormatException only at that point.
            get { return tkoIds.Select(Guid.Parse); }
        }

        /// <summary>
        ///     Takeoff item types
        /// </summary>
        public IEnumerable<string> TakeoffTypes => tkoTypeIds;

        /// <summary>
        ///     Takeoff model id
        /// </summary>
        public string ProjectId => projectId;

        /// <summary>
        ///     Takeoff AssignmentCount property
        /// </summary>
        public bool IsUsed => isUsed;

        /// <summary>
        ///     Helper method for serialization
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Every payload must contain all four keys, since deserialization reads each one and
            // throws on a missing key.
            info.AddValue("projectId", projectId, typeof(string));
            info.AddValue("tkoIds", tkoIds, typeof(IList<string>));
            info.AddValue("tkoTypeIds", tkoTypeIds, typeof(IList<string>));
            info.AddValue("isUsed", isUsed, typeof(bool));
        }

        /// <summary>
        ///     Helper method for deserialization
        /// </summary>
        public QueryInfo(SerializationInfo info, StreamingContext context)
        {
            projectId = (string) info.GetValue("projectId", typeof(string));
            tkoIds = (IList<string>) info.GetValue("tkoIds", typeof(IList<string>));
            tkoTypeIds = (IList<string>) info.GetValue("tkoTypeIds", typeof(IList<string>));
            isUsed = (bool) info.GetValue("isUsed", typeof(bool));
        }
    }
}
