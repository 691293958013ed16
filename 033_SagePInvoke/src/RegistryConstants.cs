/*
 * Holds the Win32 predefined root registry key handle values as uint constants.
 */
namespace Sage.PInvoke
{
	public class RegistryConstants
	{
		#region predefined HKEYs
		public const uint HKEY_CLASSES_ROOT = 0x80000000;
		public const uint HKEY_CURRENT_USER = 0x80000001;
		public const uint HKEY_LOCAL_MACHINE = 0x80000002;
		public const uint HKEY_USERS = 0x80000003;
		#endregion
	}
}
