using System.ComponentModel;

namespace DorriVia
{
	/// <summary>
	/// Internal type denoting serialized or .Net connection string.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum ConnectionStringType
	{
		/// <summary>
		/// .Net connection string.
		/// </summary>
		DotNetConnection = 1,

		/// <summary>
		/// Serialized connection string.
		/// </summary>
		Serialized = 0
	}
}
