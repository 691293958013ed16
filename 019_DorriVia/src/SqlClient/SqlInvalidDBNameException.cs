using System;
using System.ComponentModel;
using System.Data.SqlTypes;

namespace DorriVia.SqlClient
{
	/// <summary>
	/// Represents a different kind of problem encountered when attempting to
	/// create a database.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class SqlInvalidDBNameException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlInvalidDBNameException"/> class.
		/// </summary>
		public SqlInvalidDBNameException()
			: this(SqlDBNameError.NameNullOrEmpty)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlInvalidDBNameException"/> class with a specified
		/// error message.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		public SqlInvalidDBNameException(string message)
			: this(SqlDBNameError.NameNullOrEmpty, message)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlInvalidDBNameException"/> class with a specified
		/// error message and a reference to the inner exception that is the cause of
		/// this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">
		/// The exception that is the cause of the current exception, or a null reference if no inner exception
		/// is specified.
		/// </param>
		public SqlInvalidDBNameException(string message, Exception innerException)
			: this(SqlDBNameError.NameNullOrEmpty, message, innerException)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlInvalidDBNameException"/> class with a specified
		/// error number.
		/// </summary>
		/// <param name="error">The <see cref="SqlDBNameError"/> of the exception.</param>
		public SqlInvalidDBNameException(SqlDBNameError error)
			: this(error, null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlInvalidDBNameException"/> class with a specified
		/// error number.
		/// </summary>
		/// <param name="error">The <see cref="SqlDBNameError"/> of the exception.</param>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		public SqlInvalidDBNameException(SqlDBNameError error, string message)
			: base(message)
		{
			// Every constructor ends here or in the three-argument one, so Error is always
			// assigned. Overloads without an error argument pass SqlDBNameError.NameNullOrEmpty.
			// The parameterless one also passes a null message, which makes Exception supply its
			// default text.
			Error = error;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlInvalidDBNameException"/> class with a specified
		/// error number.
		/// </summary>
		/// <param name="error">The <see cref="SqlDBNameError"/> of the exception.</param>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">
		/// The exception that is the cause of the current exception, or a null reference if no inner exception
		/// is specified.
		/// </param>
		public SqlInvalidDBNameException(SqlDBNameError error, string message, Exception innerException)
			: base(message, innerException)
		{
			// Error has no setter, so it cannot change after construction. The inner exception is
			// kept alongside it.
			Error = error;
		}

		/// <summary>
		/// Gets the <see cref="SqlDBNameError"/> of this exception instance.
		/// </summary>
		public SqlDBNameError Error { get; }
	}
}
