using System.Security.Permissions;
using Microsoft.Win32;
using System.Xml.Serialization;

namespace Sage.Preferences
{
    /// <summary>
    /// Defines what view of the calculator is visible
    /// </summary>
	public enum CalculatorView
	{
		/// <summary>
		/// Scientific is listed first, so it has the value 0 and is the default of an unset field.
		/// </summary>
		Scientific,
		Standard
	};
}
