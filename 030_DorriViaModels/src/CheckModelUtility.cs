namespace DorriVia.Models
{
	using DorriVia.Takeoff;

	/// <summary>
	/// Utility class used to Check Models from managed code.
	/// </summary>
	public sealed class CheckModelUtility
	{
		/// <summary>
		/// Prevents a default instance of the CheckModelUtility class from being created.
		/// </summary>
		private CheckModelUtility()
		{ 
		}
	}
}
