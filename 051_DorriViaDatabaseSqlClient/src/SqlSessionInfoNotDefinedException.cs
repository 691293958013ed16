/*
 * Exception raised when SQL session information has not been defined, derived from DbException.
 * The parameterless constructor uses a resource string as its message instead of the base default.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using DorriVia.Database.Resources;

namespace DorriVia.Database.SqlClient
{
    [Serializable]
    public class SqlSessionInfoNotDefinedException : DbException
    {
        public SqlSessionInfoNotDefinedException() : this(Strings.SqlSessionInfoNotDefinedExceptionMsg)
        {
        }

        public SqlSessionInfoNotDefinedException(string message) : this(message, null)
        {
        }

        public SqlSessionInfoNotDefinedException(string message, Exception innerException) : base(message, innerException) { }

        protected SqlSessionInfoNotDefinedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
