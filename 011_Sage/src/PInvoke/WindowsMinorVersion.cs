namespace Sage.PInvoke
{
	/// <summary>
	/// This value is also known as FileMinorVersion or revisioninfo 
	/// </summary>
	public enum WindowsMinorVersion
	{
		/// <summary>
		/// The numbers follow the Windows minor version field, so 0 is shared by several releases
		/// and cannot tell them apart on its own.
		/// </summary>
		WindowsSeven_Vista_Server_2k_NT = 0,
		WindowsXP = 1,
		WindowsServer2003_x64 = 2,
	}
}
