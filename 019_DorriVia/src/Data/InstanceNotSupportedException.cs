/*
 * Raised when a database instance fails the support checks. It derives from DbException and can
 * carry the InstanceInfo that was checked. That info is NonSerialized, so it is kept in memory
 * only and reads as null after serialization.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Security.Permissions;
using DorriVia.Resources;

namespace DorriVia.Data
{
    [Serializable]
    public class InstanceNotSupportedException : DbException
    {
        [NonSerialized]
        private readonly InstanceInfo instanceInfo;

        public InstanceNotSupportedException()
        { }

        public InstanceNotSupportedException(string message)
            : this(message, null)
        { }

        /// <summary>
        /// Chains through the message-only constructor, which supplies a null inner exception,
        /// before the instance info is stored.
        /// </summary>
        public InstanceNotSupportedException(InstanceInfo instanceInfo, string message)
            : this(message)
        {
            this.instanceInfo = instanceInfo;
        }

        public InstanceNotSupportedException(string message, Exception innerException)
            : base(message, innerException)
        { }

        protected InstanceNotSupportedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public InstanceInfo InstanceInfo => instanceInfo;
    }
}
