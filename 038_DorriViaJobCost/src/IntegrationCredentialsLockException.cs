namespace DorriVia.JobCost
{
    using System;

    /// <summary>
    /// Thrown when the integration-specific account has become locked out due to too many invalid attempts.
    /// </summary>
    public sealed class IntegrationCredentialsLockException : Exception
    {
        /// <summary>
        /// Refers to the <see cref="LogOnInfo"/> used when this exception was thrown.
        /// </summary>
        [NonSerialized]
        private LogOnInfo logOnInfo;

        #region Constructors.

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegrationCredentialsLockException"/> class.
        /// </summary>
        public IntegrationCredentialsLockException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegrationCredentialsLockException"/> class with a specified
        /// error message.
        /// </summary>
        public IntegrationCredentialsLockException(string message)
                : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegrationCredentialsLockException"/> class with a specified
        /// error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        public IntegrationCredentialsLockException(string message, Exception innerException)
                : base(message, innerException)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegrationCredentialsLockException"/> class with a specified
        /// <see cref="LogOnInfo"/> and error message.
        /// </summary>
        public IntegrationCredentialsLockException(LogOnInfo logOnInfo, string message)
                : base(message)
        {
            this.logOnInfo = logOnInfo;
        }

        #endregion Constructors.

        #region Properties.

        /// <summary>
        /// Gets the <see cref="LogOnInfo"/>, if any, that was known
        /// to have been used to instigate the throw of this authentication exception.
        /// </summary>
        public LogOnInfo LogOnInfo
        {
            get { return (this.logOnInfo); }
            // Only code in the same assembly can attach the log-on details after the exception has
            // been created.
            internal set { this.logOnInfo = value; }
        }

        #endregion Properties.
    }
}
