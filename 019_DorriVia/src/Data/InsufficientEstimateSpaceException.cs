/*
 * Reports that an estimate lacks space. It derives from plain Exception rather than DbException
 * and carries no extra state. Each constructor only forwards a message and an optional inner
 * exception, and the protected one lets the exception be deserialized.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Security.Permissions;
using DorriVia.Resources;
using SqlException = System.Data.SqlClient.SqlException;

namespace DorriVia.Data
{
    [Serializable]
    public class InsufficientEstimateSpaceException : Exception
    {
        public InsufficientEstimateSpaceException()
        { }

        public InsufficientEstimateSpaceException(string message)
            : this(message, null)
        { }

        public InsufficientEstimateSpaceException(string message, Exception innerException)
            : base(message, innerException)
        { }

        protected InsufficientEstimateSpaceException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
