/*
 * Raised when an estimate cannot be found. It derives from DbException, so handlers that catch
 * database errors catch it too. The connection info it can carry is marked NonSerialized, so it
 * stays in memory only and is null after the exception is serialized and read back.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using DorriVia.Resources;

namespace DorriVia.Data
{
    [Serializable]
    public class EstimateNotFoundException : System.Data.Common.DbException
    {
        [NonSerialized]
        private readonly EstimateConnectionInfo connectionInfo;

        public EstimateNotFoundException()
        { }

        public EstimateNotFoundException(string message)
            : this(message, null)
        { }

        /// <summary>
        /// Chains through the message-only constructor, which passes a null inner exception, and
        /// then records the connection info.
        /// </summary>
        public EstimateNotFoundException(EstimateConnectionInfo connectionInfo, string message)
            : this(message)
        {
            this.connectionInfo = connectionInfo;
        }

        public EstimateNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        { }

        protected EstimateNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public EstimateConnectionInfo ConnectionInfo => connectionInfo;
    }
}
