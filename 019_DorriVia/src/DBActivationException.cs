/*
 * Exception raised when a database cannot be activated, carrying a DBActivationError that gives
 * the reason; the message-only constructor uses DBActivationError.None.
 */
using System;
using System.Runtime.Serialization;

namespace DorriVia
{
    /// <summary>
    /// A database could not be activated; <see cref="Error"/> tells why.
    /// </summary>
    [Serializable]
    public class DBActivationException : Exception
    {
        public DBActivationException(string message)
            : this(DBActivationError.None, message, null)
        {
        }

        public DBActivationException(DBActivationError error, string message)
            : this(error, message, null)
        {
        }

        public DBActivationException(DBActivationError error, string message, Exception innerException)
            : base(message, innerException)
        {
            Error = error;
        }

        /// <summary>
        /// Restores only the base exception's data; Error is not read from info, so it keeps the
        /// enum's default value.
        /// </summary>
        protected DBActivationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public DBActivationError Error { get; }
    }
}
