using System;
using System.ComponentModel;
using System.Globalization;

namespace DorriVia.Models
{
	/// <summary>
	/// Represents a function response with a boolean value.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ReturnBoolean
	{
		/// <summary>
		/// Creates a new <see cref="ReturnBoolean"/>
		/// </summary>
		public ReturnBoolean()
		{
			// Only the parameterless constructor reports success; every message constructor leaves
			// ReturnValue false, so a message implies failure unless set otherwise.
			ReturnValue = true;
		}

		/// <summary>
		/// Creates a new <see cref="ReturnBoolean"/> with a <see cref="Message"/>.
		/// </summary>
		public ReturnBoolean(string message)
		{
			Message = message;
		}

		/// <summary>
		/// Creates a new <see cref="ReturnBoolean"/> with a <see cref="Message"/> and <see cref="DetailedMessage"/>.
		/// </summary>
		public ReturnBoolean(string message, string detailedMessage)
		{
			Message = message;
			DetailedMessage = detailedMessage;
		}

		/// <summary>
		/// Creates a new <see cref="ReturnBoolean"/> with a <see cref="Message"/>, <see cref="DetailedMessage"/> and <see cref="ReturnedException"/>.
		/// </summary>
		public ReturnBoolean(string message, string detailedMessage, Exception ex)
		{
			Message = message;
			DetailedMessage = detailedMessage;
			ReturnedException = ex;
		}

		/// <summary>
		/// Gets or sets the boolean return value.
		/// </summary>
		public bool ReturnValue { get; set; }

		/// <summary>
		/// Backing fields start empty, and the setters map null to empty, so Message and
		/// DetailedMessage are never null.
		/// </summary>
		private string message = String.Empty;
		/// <summary>
		/// Gets or sets the message associated with the function response.
		/// </summary>
		public string Message
		{
			get { return message; }
			set { message = value ?? String.Empty; }
		}

		private string detailedMessage = String.Empty;
		/// <summary>
		/// Gets or sets the detailed message associated with the function response.
		/// </summary>
		public string DetailedMessage
		{
			get { return detailedMessage; }
			set { detailedMessage = value ?? String.Empty; }
		}

		/// <summary>
		/// Gets or sets the exception that occurred as a result of the function.
		/// </summary>
		public Exception ReturnedException { get; set; }

		/// <summary>
		/// Returns a string representation of the function return.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The exception is formatted through its own ToString, and a null exception prints as
			// an empty string.
			return string.Format(CultureInfo.CurrentCulture, "Message:{0}\nDetail:{1}\nException:{2}", Message, DetailedMessage, ReturnedException);
		}
	}
}
