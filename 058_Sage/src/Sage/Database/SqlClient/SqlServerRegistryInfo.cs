using System.ComponentModel;
using System.IO;
using Sage.Configuration;

namespace Sage.Database.SqlClient
{
	/// <summary>
	/// This static class contains methods used to obtain information from the Windows
	/// registry about the SQL Server installation, primarily file folder locations.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class SqlServerRegistryInfo
	{
		/// <summary>
		/// Gets the registry key that contains information about SQL Server.
		/// </summary>
		public static string SqlServerBaseSubkey
		{
			// The trailing backslash lets subkey names be appended by plain concatenation.
			get { return @"SOFTWARE\Microsoft\Microsoft SQL Server\"; }
		}

		/// <summary>
		/// Gets the registry key that contains the instance names for each SQL Server instance
		/// that is installed on the computer.
		/// </summary>
		public static string SqlServerInstanceNameSubkey
		{
			get { return SqlServerBaseSubkey + @"Instance Names\SQL"; }
		}

		/// <summary>
		/// Gets the value of the instance name for the default SQL Server instance.
		/// </summary>
		public static string DefaultInstanceRegistryValue
		{
			get { return "MSSQLServer"; }
		}

		/// <summary>
		/// Determines if the specified instance name is the default instance.
		/// </summary>
		/// <param name="instanceName">The instance name to check.</param>
		/// <returns>`True` if the instance name is the default instance, or `false` otherwise.</returns>
		public static bool IsInstanceDefault(string instanceName)
		{
			// Only null or empty counts as the default instance; passing "MSSQLServer" explicitly
			// is treated as a named instance.
			return string.IsNullOrEmpty(instanceName);
		}

		/// <summary>
		/// Gets a value indicating the folder where SQL Server databases are stored for the
		/// default instance of SQL Server.
		/// </summary>
		/// <param name="instanceName">The instance name to obtain the data folder for.</param>
		/// <returns>The SQL Server database folder, as a fully-qualified path string.</returns>
		public static string GetDataFolder(string instanceName)
		{
			// A non-empty DefaultData value wins; only when it is missing or empty does this fall
			// back to SQLDataRoot\Data.
			var folder = GetUserDefinedDataFolder(instanceName);
			if (string.IsNullOrEmpty(folder))
				folder = GetDefaultDataFolder(instanceName);

			return folder;
		}

		/// <summary>
		/// Gets a value indicating the folder where SQL Server databases are stored for the
		/// default instance of SQL Server.
		/// </summary>
		/// <returns>The SQL Server database folder, as a fully-qualified path string.</returns>
		public static string GetUserDefinedDataFolder(string instanceName)
		{
			return GetMSSQLServerValue(instanceName, "DefaultData");
		}

		/// <summary>
		/// Gets the default path string of the SQL database data folder specified in the Windows registry.
		/// This value may differ from the `SQLServer.SqlDatabaseDataFolder` property of the SQL Server
		/// management object.
		/// </summary>
		/// <param name="instanceName">The name of the SQL Server instance to retrieve the default data folder for.</param>
		/// <returns>The default location of SQL database data files.</returns>
		public static string GetDefaultDataFolder(string instanceName)
		{
			var folder = GetSetupValue(instanceName, "SQLDataRoot");
			// Path.Combine is skipped for an empty root, so a missing SQLDataRoot is returned
			// empty rather than as a bare relative "Data".
			if (!string.IsNullOrEmpty(folder))
				folder = Path.Combine(folder, "Data");

			return folder;
		}

		/// <summary>
		/// Gets a value indicating the folder where SQL Server database backups are
		/// stored for the default instance of SQL Server.
		/// </summary>
		/// <param name="instanceName">The instance name to obtain the backup folder for.</param>
		/// <returns>The SQL Server database backup folder, as a fully-qualified path string.</returns>
		public static string GetBackupFolder(string instanceName)
		{
			// Same precedence as GetDataFolder: BackupDirectory first, then SQLDataRoot\Backup.
			var folder = GetUserDefinedBackupFolder(instanceName);
			if (string.IsNullOrEmpty(folder))
				folder = GetDefaultBackupFolder(instanceName);

			return folder;
		}

		/// <summary>
		/// Gets a value indicating the folder where SQL Server database backups are
		/// stored for the SQL Server instance specified in this data model.
		/// </summary>
		/// <returns>The SQL Server database backup folder, as a fully-qualified path string.</returns>
		public static string GetUserDefinedBackupFolder(string instanceName)
		{
			return GetMSSQLServerValue(instanceName, "BackupDirectory");
		}

		/// <summary>
		/// Gets the default path string of the SQL database backup folder specified in the Windows registry.
		/// This value may differ from the `SQLServer.SqlDatabaseLogFolder` property of the SQL Server
		/// management object.
		/// </summary>
		/// <param name="instanceName">The name of the SQL Server instance to retrieve the default backup folder for.</param>
		/// <returns>Default location of SQL database backup files.</returns>
		public static string GetDefaultBackupFolder(string instanceName)
		{
			var folder = GetSetupValue(instanceName, "SQLDataRoot");
			// Same empty-root rule as GetDefaultDataFolder.
			if (!string.IsNullOrEmpty(folder))
				folder = Path.Combine(folder, "Backup");

			return folder;
		}

		/// <summary>
		/// Gets the SQL Server setup value from the Windows registry for the specified instance name and
		/// value name.
		/// </summary>
		/// <param name="instanceName">The SQL Server instance name to obtain the information for.</param>
		/// <param name="valueName">Name of the setup value to query from the Windows registry.</param>
		/// <returns>The value from the registry, or an empty string if the value could not be obtained.</returns>
		public static string GetSetupValue(string instanceName, string valueName)
		{
			// Get the registry key for the instance.
			var instanceSubkey = GetInstanceNameRegistrySubkey(instanceName);
			// An instance not found under Instance Names\SQL has no subkey, and the result is
			// string.Empty.
			if (!string.IsNullOrEmpty(instanceSubkey))
			{
				// Append the setup key to the instance subkey location.
				instanceSubkey = instanceSubkey + @"\Setup";

				// Read the value from the registry, first attempting a 32-bit read, then the 64-bit read.
				var helper = new RegistryHelperEx { KeyName = instanceSubkey, ValueName = valueName };
				// The first non-empty result of these three reads, in this order, is returned.
				var value = helper.GetValue();
				if (string.IsNullOrEmpty(value)) value = helper.GetWOWValue();
				if (string.IsNullOrEmpty(value)) value = helper.Get64Value();
				return value;
			}

			// If we get to this point, then return an empty string.
			return string.Empty;
		}

		/// <summary>
		/// Builds the registry key name for the specified instance name, including the
		/// instance name value appended to the registry key.  This method correctly
		/// handles default and named SQL Server instances.
		/// </summary>
		/// <param name="instanceName">The name of the SQL Server instance to build the key for.</param>
		/// <returns>The built registry key name.</returns>
		internal static string GetInstanceNameRegistrySubkey(string instanceName)
		{
			// Replace the instance name value with that used by the SQL Server installation
			// for the default instance.
			if (IsInstanceDefault(instanceName))
				instanceName = DefaultInstanceRegistryValue;

			// Keep a copy of the subkey location in case we need to switch for 32-bit machines.
			var instanceSubkey = SqlServerBaseSubkey;

			// Get the registry key and value to use to lookup the instance name value,
			var helper = new RegistryHelperEx { KeyName = SqlServerInstanceNameSubkey, ValueName = instanceName };

			// Attempt a read of the value using the 32-bit registry location; if the instance
			// base subkey is invalid then switch to the 64-bit read.
			var instanceSubkeyValue = helper.GetValue();
			// Instance Names\SQL maps each instance name to its key name (MSSQLServer for the
			// default instance); the base subkey plus that key name is returned. For example, a
			// value "INST1" gives "SOFTWARE\Microsoft\Microsoft SQL Server\INST1".
			if (string.IsNullOrEmpty(instanceSubkeyValue))
			{
				instanceSubkeyValue = helper.GetWOWValue();
				if (!string.IsNullOrEmpty(instanceSubkeyValue))
				{
					// When the WOW read supplied the value, the returned prefix switches to the
					// helper's Wow6432 form of the base subkey, so the path matches the key
					// location that held the value.
					helper.KeyName = instanceSubkey;
					instanceSubkey = helper.Wow6432KeyName;
				}
			}

			// If the value is still empty then read the value using the 64-bit registry
			// base subkey location.
			if (string.IsNullOrEmpty(instanceSubkeyValue))
				instanceSubkeyValue = helper.Get64Value();

			// If the value is non-empty, then combine the two name values, otherwise
			// return `NULL` (C#).
			if (!string.IsNullOrEmpty(instanceSubkeyValue))
				return instanceSubkey + instanceSubkeyValue;

			// This returns null rather than string.Empty; callers test the result with
			// IsNullOrEmpty.
			return null;
		}

		/// <summary>
		/// Gets the specified string value from the MSSQLServer subkey of the Windows registry for the
		/// SQL Server instance.
		/// </summary>
		/// <param name="instanceName">The instance name to obtain the value for.</param>
		/// <param name="valueName">The name of the value to obtain.</param>
		/// <returns>The value from the registry, or an empty string if the value could not be obtained.</returns>
		internal static string GetMSSQLServerValue(string instanceName, string valueName)
		{
			// Get the registry key for the instance.
			var instanceSubkey = GetInstanceNameRegistrySubkey(instanceName);
			// For the default instance, values are read from the instance key itself; for named
			// instances they are read from its MSSQLServer subkey.
			if (!string.IsNullOrEmpty(instanceSubkey))
			{
				// Append the MSSQLServer key to the instance subkey location if the instance name
				// is not the default instance.
				if (!IsInstanceDefault(instanceName))
					instanceSubkey = instanceSubkey + @"\MSSQLServer";

				// Read the value from the registry, first attempting a 32-bit read, then the 64-bit read.
				var helper = new RegistryHelperEx { KeyName = instanceSubkey, ValueName = valueName };
				// Same read order as GetSetupValue; the first non-empty result is returned.
				var value = helper.GetValue();
				if (string.IsNullOrEmpty(value)) value = helper.GetWOWValue();
				if (string.IsNullOrEmpty(value)) value = helper.Get64Value();
				return value;
			}

			// If we get to this point, then return an empty string.
			return string.Empty;
		}
	}
}
