using System.IO;
using System.Data.SqlClient;
using Sage.Configuration;
namespace DorriVia.SqlClient
{
	/// <summary>
	/// Central point for reading values from the SQL Server information in the registry.
	/// </summary>
	internal static class SqlServerRegistryInfo
	{
		/// <summary>
		/// Instance subkeys from the registry are appended directly to this, so it must keep its
		/// trailing backslash.
		/// </summary>
		static string SqlServerBaseSubkey { get { return @"SOFTWARE\Microsoft\Microsoft SQL Server\"; } }
		static string SqlServerInstanceNameSubkey { get { return SqlServerBaseSubkey + @"Instance Names\SQL"; } }
		static string DefaultInstanceRegistryValue { get { return "MSSQLServer"; } }

		/// <summary>
		/// Gets the Data folder for the given instance name.
		/// </summary>
		/// <param name="instanceName">Name of the instance.  Null or empty will resolve to MSSQLSERVER.</param>
		/// <returns></returns>
		public static string GetDataFolder(string instanceName)
		{
			// A data folder the user set explicitly wins; the Setup SQLDataRoot value is only a
			// fallback when DefaultData is missing or empty.
			string dataFolder = GetUserDefinedDataFolder(instanceName);
			if (string.IsNullOrEmpty(dataFolder))
				dataFolder = GetDefaultDataFolder(instanceName);
			return dataFolder;
		}

		/// <summary>
		/// Indicates whether the instanceName is actually the default instance tied to the server.
		/// Checks for null and empty strings.
		/// </summary>
		/// <param name="instanceName">Name of the instance.</param>
		/// <returns></returns>
		static bool IsInstanceDefault(string instanceName)
		{
			// Only null or empty counts as default; passing "MSSQLSERVER" by name goes through the
			// named-instance path.
			return (string.IsNullOrEmpty(instanceName));
		}

		static string GetUserDefinedDataFolder(string instanceName)
		{
			return GetSqlServerValue(instanceName, "DefaultData");
		}

		/// <summary>
		/// Checks the SQLDataRoot value on the "Setup" key.
		/// </summary>
		/// <param name="instanceName">Name of the instance.</param>
		/// <returns></returns>
		static string GetDefaultDataFolder(string instanceName)
		{
			string path = GetSetupValue(instanceName, "SQLDataRoot");
			if (!string.IsNullOrEmpty(path))
				path = System.IO.Path.Combine(path, "Data");
			return path;
		}

		/// <summary>
		/// Checks the registry for the instance key path, and then returns the value with the given name
		/// located on the key off of the supplied sub key.  The instance default key path is used
		/// if instanceName is empty or null.  This method searches the default x64 and x86 (WOW32) keys.
		/// </summary>
		/// <param name="instanceName">Name of the instance.</param>
		/// <param name="valueName">Name of the value.</param>
		/// <returns>Null or empty string if the value cannot be found or has no data.  The string data if the value exists.</returns>
		static string GetSetupValue (string instanceName, string valueName)
		{
			// A null subkey means the instance was not found in any registry view, and the method
			// then returns empty rather than null.
			string subkey = GetInstanceNameRegistrySubkey(instanceName);
			if (!string.IsNullOrEmpty(subkey))
			{
				//The Setup key is on every instance name sub key
				subkey = subkey + @"\Setup";
				RegistryHelperEx helper = new RegistryHelperEx
				{
					KeyName = subkey,
					ValueName = valueName
				};
				// Views are tried in a fixed order: default, then WOW6432, then 64-bit; the first
				// non-empty value wins.
				string value = helper.GetValue();
				if (string.IsNullOrEmpty(value))
					value = helper.GetWOWValue();
				if (string.IsNullOrEmpty(value))
					value = helper.Get64Value();
				return value;
			}
			else
				return string.Empty;
		}

		/// <summary>
		/// Checks the SQL instance name key to see whether the given sub key is
		/// for the x64 or x86 instances.  Then the registry is checked for reading
		/// a value at the instance key path.
		/// </summary>
		/// <param name="instanceName">Name of the instance.</param>
		/// <returns>Null if the instance does not exist.  The subkey path to instance name value data
		/// minus the instance name value if the instance exists.</returns>
		static string GetInstanceNameRegistrySubkey(string instanceName)
		{
			// The default instance is looked up under its registry value name, since an empty
			// value name would not identify it.
			if (IsInstanceDefault(instanceName))
				instanceName = DefaultInstanceRegistryValue;

			// The path is built from the base key plus the instance value read below, e.g. base +
			// "MSSQL.1".
			string key = SqlServerBaseSubkey;
			RegistryHelperEx helper = new RegistryHelperEx
			{
				KeyName = SqlServerInstanceNameSubkey,
				ValueName = instanceName
			};
			//default x86 keys return just the instance name
			string path = helper.GetValue();
			//wow32: registry redirect for x32 instance
			if (string.IsNullOrEmpty(path))
			{
				path = helper.GetWOWValue();
				if(!string.IsNullOrEmpty(path))
				{
					// When the instance was only found under WOW redirection, the base key is
					// swapped for its Wow6432 form so later reads hit the same view.
					helper.KeyName = key;
					key = helper.Wow6432KeyName;
				}
			}
			//x64 keys return just the instance name
			if (string.IsNullOrEmpty(path))
				path = helper.Get64Value();
			if (!string.IsNullOrEmpty(path))
				return key + path;
			// Null, not empty, tells callers the instance is unknown; callers test with
			// IsNullOrEmpty, so both are treated alike.
			return null;
		}

		/// <summary>
		/// Checks the registry for the instance key path, and then returns the value with the given name
		/// located on the key off of the SQLSERVER sub key.  This method searches the default x64 and x86 (WOW32) keys.
		/// </summary>
		/// <param name="instanceName">Name of the instance.</param>
		/// <param name="valueName">Name of the value.</param>
		/// <returns>Null or empty string if the value cannot be found or has no data.  The string data if the value exists.</returns>
		static string GetSqlServerValue(string instanceName, string valueName)
		{
			string subkey = GetInstanceNameRegistrySubkey(instanceName);
			if (!string.IsNullOrEmpty(subkey))
			{
				//The MSSQLServer sub key is appended on every instance except the default server instance
				if (!IsInstanceDefault(instanceName))
					subkey = subkey + @"\MSSQLServer";
				RegistryHelperEx helper = new RegistryHelperEx
				{
					KeyName = subkey,
					ValueName = valueName
				};
				string value = helper.GetValue();
				if (string.IsNullOrEmpty(value))
					value = helper.GetWOWValue();
				if (string.IsNullOrEmpty(value))
					value = helper.Get64Value();
				return value;
			}
			else
				return string.Empty;
		}
	}
}
