namespace Sage.Database
{
    using System;
    using System.Data.Common;
    using System.Runtime.Serialization;

    /// <summary>
    /// DBSpaceAllocationException
    /// This is thrown when a sql server space allocation error occurs.
    /// Specifically, when Sql Server error number 1105 occurs.
    /// </summary>
    [Serializable]
    public class DBSpaceAllocationException : DbException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DBSpaceAllocationException" /> class.
        /// </summary>
        public DBSpaceAllocationException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DBSpaceAllocationException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public DBSpaceAllocationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DBSpaceAllocationException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public DBSpaceAllocationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DBSpaceAllocationException" /> class.
        /// </summary>
        /// <param name="info">The SerializationInfo.</param>
        /// <param name="context">The streaming context.</param>
        protected DBSpaceAllocationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
