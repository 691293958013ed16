/*
 * Exception for a database mutex that could not be acquired, which can also report who holds it
 * now: user, host, application and a row identifier. It derives from DbException, so handlers for
 * general database errors also catch it. Only the five-argument constructor fills the holder
 * properties.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;

namespace DorriVia.Database.SqlClient
{
    [Serializable]
    public class DBMutexNotAcquiredException : DbException
    {
        public DBMutexNotAcquiredException()
        {
        }

        public DBMutexNotAcquiredException(string message) : this(message, null)
        {
        }

        /// <summary>
        /// Passes the message on with no inner exception, then records the holder details. Every
        /// other constructor leaves these properties at their defaults.
        /// </summary>
        public DBMutexNotAcquiredException(string message, string currentHolderUserName, string currentHolderHostName, string currentHolderApplicationName, Guid currentHolderGlobalRowIdentifier)
            : this(message, null)
        {
            this.CurrentHolderUserName = currentHolderUserName;
            this.CurrentHolderHostName = currentHolderHostName;
            this.CurrentHolderApplicationName = currentHolderApplicationName;
            this.CurrentHolderGlobalRowIdentifier = currentHolderGlobalRowIdentifier;
        }

        public DBMutexNotAcquiredException(string message, Exception innerException) : base(message, innerException) { }

        protected DBMutexNotAcquiredException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public string CurrentHolderUserName { get; }
        public string CurrentHolderHostName { get; }
        public string CurrentHolderApplicationName { get; }
        public Guid CurrentHolderGlobalRowIdentifier { get; }
    }
}
