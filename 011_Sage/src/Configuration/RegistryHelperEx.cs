/*
 * Reads one registry value as a string from one of three registry views, chosen by which getter
 * the caller uses. GetValue and GetWOWValue pass KeyName, or KeyName rewritten under Wow6432Node,
 * to RegistryHelper. Get64Value calls the Win32 API directly with the 64-bit view flag and
 * converts the raw bytes according to the value's type. Set KeyName, ValueName and, if needed,
 * Hive before calling any getter; on failure each getter returns an empty string.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Text;
using Sage.Diagnostics;
using Sage.PInvoke;

namespace Sage.Configuration
{
	public class RegistryHelperEx {

		private const uint HKEY_CLASSES_ROOT = 0x80000000u;
		private const uint HKEY_CURRENT_USER = 0x80000001u;
		private const uint HKEY_LOCAL_MACHINE = 0x80000002u;
		private const uint HKEY_USERS = 0x80000003u;

		private const int ERROR_SUCCESS = 0;
		private const int ERROR_FILE_NOT_FOUND = 2;
		private const int ERROR_MORE_DATA = 234;

		public string KeyName { get; set; }
		/// <summary>
		/// Drops the first nine characters of KeyName, so "SOFTWARE\Foo" becomes
		/// "SOFTWARE\Wow6432Node\Foo"; a shorter or null KeyName throws here, inside the caller's
		/// try.
		/// </summary>
		public string Wow6432KeyName {get {return @"SOFTWARE\Wow6432Node\" + KeyName.Substring(9); }}
		public string ValueName { get; set; }
        public RegistryHive Hive { get; set; } = RegistryHive.LocalMachine;

        public string GetValue() {
			try {
				RegistryHelper nativeMethods = new RegistryHelper(Hive, KeyName);
				return nativeMethods.GetKeyValue(ValueName);
			}
			catch {
				return string.Empty;
			}
		}

		public string GetWOWValue() {
			try {
				RegistryHelper nativeMethods = new RegistryHelper(Hive, Wow6432KeyName);
				return nativeMethods.GetKeyValue(ValueName);
			}
			catch {
				return string.Empty;
			}
		}

		public string Get64Value() {

			UIntPtr hKey = UIntPtr.Zero;
			try {

				// Any hive other than these four leaves the handle zero.
				UIntPtr hive = UIntPtr.Zero;
				if (Hive == RegistryHive.LocalMachine) {
					hive = new UIntPtr(HKEY_LOCAL_MACHINE);
				}
				else if (Hive == RegistryHive.CurrentUser) {
					hive = new UIntPtr(HKEY_CURRENT_USER);
				}
				else if (Hive == RegistryHive.ClassesRoot) {
					hive = new UIntPtr(HKEY_CLASSES_ROOT);
				}
				else if (Hive == RegistryHive.Users) {
					hive = new UIntPtr(HKEY_USERS);
				}
				Advapi32.RegOpenKeyEx(hive, KeyName, 0, RegistryKeyAccessRights.KEY_QUERY_VALUE | RegistryKeyAccessRights.KEY_WOW64_64KEY, out hKey);
				// The buffer starts at 65000 bytes and doubles on each ERROR_MORE_DATA (130000,
				// then 260000); capacity is reset to the buffer size before every retry and, on
				// success, holds the number of bytes written.
				int length = 65000;
				int capacity = length;
				byte[] buffer = new byte[length];
				int ret;
				int type;
				while (ErrorMoreData(ret = Advapi32.RegQueryValueEx(hKey, ValueName, 0, out type, buffer, ref capacity))) {
					length *= 2;
					capacity = length;
					buffer = new byte[length];
				}
				// Any status other than success, including a missing value, yields an empty
				// string.
				if (ret == ERROR_FILE_NOT_FOUND || ret != ERROR_SUCCESS) {
					return string.Empty;
				}

                string returnValue = string.Empty;
                switch ((RegistryKeyTypes)type) {
					case RegistryKeyTypes.REG_NONE:
						returnValue = Encoding.Unicode.GetString(buffer, 0, capacity).TrimEnd('\0');
						break;

					case RegistryKeyTypes.REG_DWORD:
						// Reads the first four bytes as a little-endian Int32.
						int ivalue = new BinaryReader(new MemoryStream(buffer)).ReadInt32();
						returnValue = ivalue.ToString();
						break;

					case RegistryKeyTypes.REG_SZ:
						returnValue = Encoding.Unicode.GetString(buffer, 0, capacity).TrimEnd('\0');
						break;

					case RegistryKeyTypes.REG_EXPAND_SZ:
						returnValue = Environment.ExpandEnvironmentVariables(Encoding.Unicode.GetString(buffer, 0, capacity).TrimEnd('\0'));
						break;

					case RegistryKeyTypes.REG_MULTI_SZ:
						var data = Encoding.Unicode.GetString(buffer, 0, capacity);
						// Joins the null-separated strings with spaces and stops at the first
						// empty string, so "a\0b\0\0" becomes "a b".
						int index = 0;
						while (true) {
							var ind = data.IndexOf('\0', index);
							if (ind < 0 || ind == index)
								break;
							if (!string.IsNullOrEmpty(returnValue))
								returnValue += " ";
							returnValue += data.Substring(index, ind - index);
							index = ind + 1;
						}
						break;

					default:
						// The catch below logs this and returns an empty string.
						throw new NotSupportedException(string.Format("The Registry key type '{0}' is not supported.", ((RegistryKeyTypes)type).ToString()));
				}
				return returnValue;

			}
			catch (Exception x) {
                ErrorTrace.WriteLine(null, x.Message);
				return string.Empty;
			}
			finally {
				// Runs on every exit path and closes the handle only if RegOpenKeyEx set one.
				if (hKey != UIntPtr.Zero) {
					Advapi32.RegCloseKey(hKey);
				}
			}
		}

		static private bool ErrorMoreData(int value) {
			return (value == ERROR_MORE_DATA);
		}
	}
}
