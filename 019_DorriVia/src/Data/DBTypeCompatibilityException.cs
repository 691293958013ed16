/*
 * A DbException that can record an expected DBConnectionInfo type and the DBConnectionInfo
 * actually read, alongside its message.
 */
using System;
using System.Data.Common;

namespace DorriVia.Data {
    [Serializable()]
    public class DBTypeCompatibilityException : DbException {
        public DBTypeCompatibilityException() : base() {}
        public DBTypeCompatibilityException(string message) : this(message, null) {}
        /// <summary>
        /// Chains through the message constructor to (message, null), then stores both values;
        /// either may be null, since nothing checks them.
        /// </summary>
        public DBTypeCompatibilityException(
            Type expectedDBConnectionInfoType, 
            DBConnectionInfo readConnectionInfo,
            string message) : this(message)
        {
            this.expectedDBConnectionInfoType = expectedDBConnectionInfoType;
            this.readConnectionInfo = readConnectionInfo;
        }

        public DBTypeCompatibilityException(string message, Exception innerException)
            : base(message, innerException) {}

        protected DBTypeCompatibilityException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

        public Type ExpectedDBConnectionInfoType {get {return expectedDBConnectionInfoType;}}
        public DBConnectionInfo ReadConnectionInfo {get {return readConnectionInfo;}}
        /// <summary>
        /// Both fields are NonSerialized and the serialization constructor leaves them unset, so
        /// after deserialization both properties return null and only the message and inner
        /// exception carry over.
        /// </summary>
        [NonSerialized] private readonly Type expectedDBConnectionInfoType;
        [NonSerialized] private readonly DBConnectionInfo readConnectionInfo;
    }
}
