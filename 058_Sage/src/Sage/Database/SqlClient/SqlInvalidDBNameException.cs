using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Sage.Database.SqlClient
{
    /// <summary>
    /// This represents an exception due to an invalid sql server name.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serializable]
    public class SqlInvalidDBNameException : Exception
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlInvalidDBNameException"/> class.
        /// </summary>
        public SqlInvalidDBNameException()
            : this(SqlDBNameError.NameNullOrEmpty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlInvalidDBNameException"/> class with a specified error message.
        /// </summary>
        /// <param name="message"></param>
        public SqlInvalidDBNameException(string message)
            : this(SqlDBNameError.NameNullOrEmpty, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlInvalidDBNameException"/> class with nested exception messages.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public SqlInvalidDBNameException(string message, Exception innerException)
            : this(SqlDBNameError.NameNullOrEmpty, message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlInvalidDBNameException"/> class with a specified error.
        /// </summary>
        /// <param name="error"></param>
        public SqlInvalidDBNameException(SqlDBNameError error)
            : this(error, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlInvalidDBNameException"/> class with a specified error and message.
        /// </summary>
        /// <param name="error"></param>
        /// <param name="message"></param>
        public SqlInvalidDBNameException(SqlDBNameError error, string message)
            : base(message)
        {
            // Error is get-only, so it is assigned exactly once, in these constructors or in the
            // serialization constructor.
            this.Error = error;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlInvalidDBNameException"/> class with a specified error, message and nested exception messages.
        /// </summary>
        /// <param name="error"></param>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public SqlInvalidDBNameException(SqlDBNameError error, string message, Exception innerException)
            : base(message, innerException)
        {
            // Keeps the inner exception chain while recording which name rule failed.
            this.Error = error;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlInvalidDBNameException"/> class with serialized object data about the exception being thrown.
        /// </summary>
        /// <param name="info">The data that is required to serialize or deserialize an object.</param>
        /// <param name="context">Describes the source and destination of a given serialized stream,
        /// and provides an additional caller-defined context.</param>
        protected SqlInvalidDBNameException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The value is read back as an Int32, matching what GetObjectData stores. Changing
            // SqlDBNameError's underlying type would break deserialization of previously
            // serialized instances.
            this.Error = (SqlDBNameError) info.GetInt32("Error");
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the current erros.
        /// </summary>
        public SqlDBNameError Error { get; }

        #endregion Properties

        #region Base Implementation

        /// <summary>
        /// When overridden in a derived class, sets the SerializationInfo with information about the exception.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info skips adding Error, but base.GetObjectData still receives the null.
            if (info != null)
            {
                info.AddValue("Error", this.Error);
            }

            // The base call writes the standard Exception fields. It must run so that the
            // serialization constructor's base(info, context) can restore them.
            base.GetObjectData(info, context);
        }

        #endregion Base Implementation
    }
}
