/*
 * Exception for a database that cannot be upgraded. It derives from DbException, so general
 * database error handlers catch it, and it carries only a message and an optional inner exception.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using DorriVia.Database.Resources;

namespace DorriVia.Database.SqlClient
{
    [Serializable]
    public class NonupgradableDBException : DbException
    {
        public NonupgradableDBException()
        {
        }

        public NonupgradableDBException(string message) : this(message, null)
        {
        }

        public NonupgradableDBException(string message, Exception innerException) : base(message, innerException) { }

        protected NonupgradableDBException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
