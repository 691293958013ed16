using System;
using System.Data.Common;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace DorriVia.Database
{
	#region DbException SqlSessionInfoNotDefinedException

	/// <summary>
	/// The subroutine throws the exception when the session info
	/// variable is not defined in SQL server. This is typically
	/// because an attempt was made to update the database without
	/// using the appropriate subroutine.
	/// </summary>
	[Serializable()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class SqlSessionInfoNotDefinedException : DbException
	{
		#region Constructor

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public SqlSessionInfoNotDefinedException() : this(Resources.DatabaseStrings.SqlSessionInfoNotDefinedExceptionMsg)
		{
		}
		/// <summary>
		/// Allows user to specify the message.
		/// </summary>
		/// <param name="message"></param>
		public SqlSessionInfoNotDefinedException(string message) : this(message, null)
		{
		}
		/// <summary>
		/// Allows user to specify inner exception.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		public SqlSessionInfoNotDefinedException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Serialization Constructor.
		/// </summary>
		/// <remarks>Call base class constructor to deserialize.</remarks>
		protected SqlSessionInfoNotDefinedException(SerializationInfo info, StreamingContext context) :
	base(info, context)
		{
		}

		#endregion
	}
	#endregion // DbException SqlSessionInfoNotDefinedException
}
