namespace Sage.Database
{
    using System;
    using Sage.Database.Resources;

    /// <summary>
    /// A class that holds high level information about the activity of a
    /// custom code plug-in execution.
    /// </summary>
    public class DataAccessSummary
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessSummary"/> class.
        /// </summary>
        public DataAccessSummary()
            : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessSummary"/> class.
        /// </summary>
        /// <param name="succeeded">if set to <c>true</c> [succeeded].</param>
        public DataAccessSummary(bool succeeded)
            : this(succeeded, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataAccessSummary"/> class.
        /// </summary>
        /// <param name="succeeded">if set to <c>true</c> [succeeded].</param>
        /// <param name="errorMessage">The Error message.</param>
        public DataAccessSummary(bool succeeded, string errorMessage)
        {
            // Defaults are set first so the constructor arguments override them. Refresh stays
            // true.
            Initialize();

            this.Succeeded = succeeded;
            this.ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Gets or sets the Error message.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Represents whether or not there was an <see cref="ErrorMessage"/>.
        /// </summary>
        public bool HasErrorMessage
        {
            get { return !string.IsNullOrEmpty(this.ErrorMessage); }
        }

        /// <summary>
        /// Represents whether or not the validation succeeds.
        /// </summary>
        public bool Succeeded { get; set; }

        /// <summary>
        /// Indicates if processing of the data was interrupted.
        /// </summary>
        public bool Refresh { get; set; }

        /// <summary>
        /// Indicates if the DataAccess sever was offline.
        /// </summary>
        public bool IsServerOffline { get; set; }

        /// <summary>
        /// Indicates whether there is a permission error.
        /// </summary>
        public bool? IsPermissionError { get; set; }

        /// <summary>
        /// Indicates whether there is a exception that indicates a unique index constraint violation.
        /// </summary>
        public bool? IsUniqueIndexConstraintViolation { get; set; }

        /// <summary>
        /// Copies the specified summary.
        /// </summary>
        /// <param name="summary">The data validation summary.</param>
        /// <exception cref="ArgumentNullException">
        ///   <para>Is thrown when <paramref name="summary"/> is <see langword="null" />.</para>
        /// </exception>
        public virtual void Copy(DataAccessSummary summary)
        {
            if (summary == null)
            {
                throw new ArgumentNullException("summary");
            }

            // Refresh is not copied and keeps this instance's value.
            this.ErrorMessage = summary.ErrorMessage;
            this.IsPermissionError = summary.IsPermissionError;
            this.IsServerOffline = summary.IsServerOffline;
            this.Succeeded = summary.Succeeded;
            this.IsUniqueIndexConstraintViolation = summary.IsUniqueIndexConstraintViolation;
        }

        /// <summary>
        /// Applies the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <exception cref="ArgumentNullException">
        ///   <para>Is thrown when <paramref name="exception"/> is <see langword="null" />.</para>
        /// </exception>
        public virtual void ApplyException(Exception exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            var sqlException = exception as System.Data.SqlClient.SqlException;

            // Only a SqlException sets the three flags. Any other exception leaves them at their
            // prior values but still replaces the message.
            if (sqlException != null)
            {
                this.IsServerOffline = Sage.Database.SqlClient.SqlExceptionHelper.IsServerOffline(sqlException);
                this.IsPermissionError = Sage.Database.SqlClient.SqlExceptionHelper.IsAnyPermissionError(sqlException);
                this.IsUniqueIndexConstraintViolation = Sage.Database.SqlClient.SqlExceptionHelper.IsUniqueIndexConstraintViolation(sqlException);
            }

            this.ErrorMessage = exception.Message;
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            this.Initialize();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected void Initialize()
        {
            // The nullable flags are reset to null, meaning not yet determined, rather than false.
            this.Succeeded = false;
            this.ErrorMessage = string.Empty;
            this.IsServerOffline = false;
            this.IsPermissionError = null;
            this.IsUniqueIndexConstraintViolation = null;
            this.Refresh = true;
        }
    }
}
