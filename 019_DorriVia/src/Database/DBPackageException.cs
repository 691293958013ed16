namespace DorriVia.Database
{
	/// <summary>
	/// Represents an exception that is raised when a database package operation fails. 
	/// This class cannot be inherited.
	/// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public sealed class DBPackageException : System.Exception
	{
		#region Members
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the DBPackageException class.
		/// </summary>
		public DBPackageException() {}

		/// <summary>
		/// Initializes a new instance of the DBPackageException class with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public DBPackageException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the DBPackageException class with a specified error message and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">The exception that is the cause of the current exception, or a null reference (Nothing in Visual Basic) if no inner exception is specified.</param>
		public DBPackageException(string message, System.Exception innerException) : base(message, innerException) {}

		#endregion

		#region Properties
		#endregion

		#region Methods
		#endregion
	}
}
