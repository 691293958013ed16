/*
 * A DbException that can carry the DBInfo it concerns alongside its message.
 */
using System;
using System.Data.Common;

namespace DorriVia.Data {
    [Serializable()]
    public class DBNotSupportedException : DbException {
        public DBNotSupportedException() : base() {}
        public DBNotSupportedException(string message) : this(message, null) {}
        /// <summary>
        /// Chains to the message constructor and then to (message, null), so InnerException stays
        /// null.
        /// </summary>
        public DBNotSupportedException(DBInfo databaseInfo, string message) : this(message) {
            this.databaseInfo = databaseInfo;
        }

        public DBNotSupportedException(string message, Exception innerException) : base(message, innerException) {}
        protected DBNotSupportedException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

        public DBInfo DBInfo {get {return databaseInfo;}}
        /// <summary>
        /// Marked NonSerialized and not restored by the serialization constructor, so DBInfo reads
        /// null after a serialization round trip.
        /// </summary>
        [NonSerialized] private readonly DBInfo databaseInfo;
    }
}
