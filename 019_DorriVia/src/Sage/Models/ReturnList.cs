using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Sage.Models
{
	/// <summary>
	/// Result class for returning list
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ReturnList : ReturnBoolean
	{
		// Return result as strings
		public IList<string> Result { get; set; } = new List<String>();
	}
}
