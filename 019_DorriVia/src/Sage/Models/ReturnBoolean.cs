using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace Sage.Models
{
	/// <summary>
	/// Base class for all other return model classes
	/// </summary>
	/// 
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ReturnBoolean
	{
		/// <summary>
		/// Both text fields start empty and their setters turn null into empty, so Message and
		/// DetailedMessage never return null.
		/// </summary>
		private String message = String.Empty;
		private String detailedMessage = String.Empty;
		
		public ReturnBoolean()
		{
			ReturnValue = true;
		}

		/// <summary>
		/// Only the parameterless constructor sets ReturnValue to true; every constructor taking a
		/// message leaves it false.
		/// </summary>
		public ReturnBoolean(String message)
		{
			Message = message;
		}
		public ReturnBoolean(String message, String detailedMessage)
		{
			Message = message;
			DetailedMessage = detailedMessage;

		}
		public ReturnBoolean(string message, string detailedMessage, Exception ex)
		{
			Message = message;
			DetailedMessage = detailedMessage;
			ReturnedException = ex;
		}

		// To comply with standard result class
		public Boolean ReturnValue
		{ get; set; }

		//...and the error, if there is one
		public String Message
		{
			get { return message; }
			set
			{
				// A null assignment is stored as an empty string.
				message = (value == null) ? String.Empty : value;
			}
		}

		//...and something more detailed if there is one
		public String DetailedMessage
		{
			get { return detailedMessage; }
			set
			{
				detailedMessage = (value == null) ? String.Empty : value;
			}
		}

		//...and if we return a message and an exception is returned
		public Exception ReturnedException { get; set; }

		public override string ToString()
		{
			// A null ReturnedException formats as empty text after "Exception:".
			return string.Format(CultureInfo.CurrentCulture, "Message:{0}\nDetail:{1}\nException:{2}", Message, DetailedMessage, ReturnedException);
		}


	}
}
