using System.Collections.Generic;
using System.ComponentModel;

namespace DorriVia.Models
{
	/// <summary>
	/// Represents a function response that returns a list of values.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ReturnList : ReturnBoolean
	{
		/// <summary>
		/// Creates a new <see cref="ReturnList"/>
		/// </summary>
		public ReturnList()
		{
		}

		/// <summary>
		/// Starts as an empty list, but the setter accepts null, so callers may still see a null
		/// Result after assignment.
		/// </summary>
		private IList<string> _result = new List<string>();
		/// <summary>
		/// Gets or sets the list of values returned by the function.
		/// </summary>
		public IList<string> Result
		{
			get { return _result; }
			set { _result = value; }
		}
	}
}
