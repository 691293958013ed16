namespace Sage.UserInteraction.TaskDialog
{
	/// <summary>
	/// Represents the set of icons that can be shown on a TaskDialog
	/// </summary>
	/// <remarks>
	/// These values can be added to the TaskDialogIcon enumeration
	/// to customize the footer icon. Do not use MessageBoxIcon values 
	/// because they are mutually exclusive. See MSDN for more information 
	/// </remarks>
	public enum TaskDialogIcon
	{
		/// <summary>
		/// The nonzero icon values are the stock task dialog icons, which are passed as resource
		/// identifiers instead of handles. For example, Warning is 65535, which is -1 cast to a
		/// 16-bit value.
		/// </summary>
		None = 0,
		Question = 1,
		Warning = 65535,
		Stop = 65534,
		Information = 65533,
		Shield = 65532,
		ShieldBlue = 65531,
		SecurityWarning = 65530,
		SecurityError = 65529,
		SecuritySuccess = 65528,
		ShieldGray = 65527
	};
}
