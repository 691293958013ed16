namespace Sage.Database.SqlClient
{
    using System;
    using System.Data.SqlClient;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    /// <summary>
    /// SqlLocalException
    /// </summary>
    [Serializable]
    public class SqlLocalException : Exception
    {
        /// <summary>
        /// The source.
        /// </summary>
        private string source;

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLocalException"/> class.
        /// </summary>
        public SqlLocalException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLocalException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public SqlLocalException(string message)
            : base(message)
        {
            this.Message = message;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLocalException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public SqlLocalException(string message, Exception inner)
            : base(message, inner)
        {
            this.Message = message;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLocalException"/> class.
        /// </summary>
        /// <param name="sqlError">The sql error.</param>
        /// <exception cref="ArgumentNullException">
        ///   <para>Is thrown when <paramref name="sqlError"/> is <see langword="null" />.</para>
        /// </exception>
        public SqlLocalException(SqlError sqlError)
        {
            if (sqlError == null)
            {
                throw new ArgumentNullException("sqlError");
            }

            // Every SqlError field is copied so the exception carries the server error details
            // without holding the SqlError itself.
            this.Class = sqlError.Class;
            this.LineNumber = sqlError.LineNumber;
            // Message is a getter-only property, so it can be assigned only in a constructor.
            this.Message = sqlError.Message;
            this.Number = sqlError.Number;
            this.Procedure = sqlError.Procedure;
            this.Server = sqlError.Server;
            this.source = sqlError.Source;
            this.State = sqlError.State;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlLocalException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        /// <exception cref="ArgumentNullException">
        ///   <para>Is thrown when <paramref name="info"/> is <see langword="null" />.</para>
        /// </exception>
        protected SqlLocalException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // These keys must match the names written in GetObjectData.
            this.State = info.GetByte("State");
            this.Server = info.GetString("Server");
            this.Procedure = info.GetString("Procedure");
            this.Number = info.GetInt32("Number");
            this.LineNumber = info.GetInt32("LineNumber");
            this.Class = info.GetByte("Class");
        }

        /// <summary>
        /// Gets or sets the class.
        /// </summary>
        /// <value>
        /// The class.
        /// </value>
        public byte Class { get; set; }

        /// <summary>
        /// Gets or sets the line number.
        /// </summary>
        /// <value>
        /// The line number.
        /// </value>
        public int LineNumber { get; set; }

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        /// <value>
        /// The number.
        /// </value>
        public int Number { get; set; }

        /// <summary>
        /// Gets or sets the procedure.
        /// </summary>
        /// <value>
        /// The procedure.
        /// </value>
        public string Procedure { get; set; }

        /// <summary>
        /// Gets or sets the server.
        /// </summary>
        /// <value>
        /// The server.
        /// </value>
        public string Server { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public byte State { get; set; }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public override string Message { get; }

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>
        /// The source.
        /// </value>
        public override string Source
        {
            get
            {
                return this.source;
            }

            set
            {
                this.source = value;
            }
        }

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext" /> that contains contextual information about the source or destination.</param>
        /// <exception cref="ArgumentNullException">
        ///   <para>Is thrown when <paramref name="info"/> is <see langword="null" />.</para>
        /// </exception>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission. </exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.AddValue("State", this.State);
            info.AddValue("Server", this.Server);
            info.AddValue("Procedure", this.Procedure);
            info.AddValue("Number", this.Number);
            info.AddValue("LineNumber", this.LineNumber);
            info.AddValue("Class", this.Class);
            // The base call adds the standard exception fields after the custom ones.
            base.GetObjectData(info, context);
        }
    }
}
