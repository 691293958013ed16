using System;
using System.ComponentModel;

namespace DorriVia.SqlClient
{
	/// <summary>
	/// A specific exception used when the creation of a sequential UUID from the Win32 UuidCreateSequential from the RPC4 library fails.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class SqlSequentialGuidFailedException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the SqlSequentialGuidFailedException class.
		/// </summary>
		public SqlSequentialGuidFailedException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the SqlSequentialGuidFailedException class with a specified error message.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		public SqlSequentialGuidFailedException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlSequentialGuidFailedException"/> class with a specified
		/// error message and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">
		/// The exception that is the cause of the current exception, or a null reference if no inner exception
		/// is specified.
		/// </param>
		public SqlSequentialGuidFailedException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
