namespace Sage.Database.SqlClient
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>SqlSequentialGuidFailedException</summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SqlSequentialGuidFailedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlSequentialGuidFailedException"/> class.
        /// </summary>
        public SqlSequentialGuidFailedException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlSequentialGuidFailedException"/> class.
        /// </summary>
        /// <param name="message">SqlSequentialGuidFailedException message.</param>
        public SqlSequentialGuidFailedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlSequentialGuidFailedException"/> class.
        /// </summary>
        /// <param name="message">SqlSequentialGuidFailedException message.</param>
        /// <param name="innerException">The inner exception.</param>
        public SqlSequentialGuidFailedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlSequentialGuidFailedException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo.</param>
        /// <param name="context">The StreamingContext.</param>
        protected SqlSequentialGuidFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets the object data.
        /// </summary>
        /// <param name="info">The SerializationInfo.</param>
        /// <param name="context">The StreamingContext.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This only delegates to the base, and the type adds no fields of its own.
            base.GetObjectData(info, context);
        }
    }
}
