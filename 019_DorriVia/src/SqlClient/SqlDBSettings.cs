/*
 * Loads database timeout and script-block settings from an XML file in the SDK's app data folder,
 * falling back to fixed defaults. The static Settings property reads the file on first access and
 * caches the instance, and Refresh rereads the file and copies its four values into an existing
 * instance. Read does not return null: a missing file, a failed deserialization or a null result
 * all reach the finally block, which builds an instance from the Default properties. Exceptions
 * during a read are logged only the first time, through a shared static flag.
 */
using Sage.Configuration;
using DorriVia.Resources;
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace DorriVia.SqlClient
{
	/// <summary>
	/// Provides a Read() method for getting the settings used when accessing the SQL Server database via the SDK.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[XmlRoot]
	public sealed class SqlDBSettings
	{
		private static SqlDBSettings settings;
		/// <summary>
		/// Set after the first logged exception, so repeated failing reads from Settings or Refresh
		/// write to the event log at most once.
		/// </summary>
		private static bool exceptionLogged;

		#region Defaults

		/// <summary>
		/// Used when the file is missing or unreadable; for example, a missing file yields
		/// UploadTimeout 120, SqlCommandTimeout 300, SqlConnectionTimeout 60 and ScriptBlockLength
		/// 500.
		/// </summary>
		public static int DefaultUploadTimeout => 120;

		public static int DefaultSqlCommandTimeout => 300;

		public static int DefaultSqlConnectionTimeout => 60;

		public static int DefaultScriptBlockLength => 500;

		#endregion Defaults

		#region Settings

		/// <summary>
		/// Gets the SDK database settings.
		/// </summary>
		public static SqlDBSettings Settings
		{
			get
			{
				// Once cached, the instance is returned without taking the lock.
				if (settings == null)
				{
					lock (SyncRoot)
						settings = Read();
				}
				return settings;
			}
		}

		#region ScriptBlockLength

		/// <summary>
		/// Each setting maps to a same-named element; an element absent from an otherwise valid
		/// file deserializes as 0, because defaults are applied only when the whole object is null.
		/// </summary>
		[XmlElement]
		public int ScriptBlockLength { get; set; }

		#endregion ScriptBlockLength

		#region SqlConnectionTimeout

		[XmlElement]
		public int SqlConnectionTimeout { get; set; }

		#endregion SqlConnectionTimeout

		#region SqlCommandTimeout

		[XmlElement]
		public int SqlCommandTimeout { get; set; }

		#endregion SqlCommandTimeout

		#region UploadTimeout

		[XmlElement]
		public int UploadTimeout { get; set; }

		#endregion UploadTimeout

		/// <summary>
		/// Reloads and refreshes the SQL database settings from the file.
		/// </summary>
		public void Refresh()
		{
			// Values are copied into this instance rather than replacing it, so code holding the
			// cached Settings object sees the new values.
			SqlDBSettings refresh = Read();
			if (refresh == null)
				return;
			ScriptBlockLength = refresh.ScriptBlockLength;
			SqlCommandTimeout = refresh.SqlCommandTimeout;
			SqlConnectionTimeout = refresh.SqlConnectionTimeout;
			UploadTimeout = refresh.UploadTimeout;
		}

		#endregion Settings

		#region Read

		private static SqlDBSettings Read()
		{
			SqlDBSettings sdkSettings = null;
			string path = LibraryManager.LibraryAppDataFolderItem(LibraryName.Sdk, "SqlDBSettings.xml");
			try
			{
				if (File.Exists(path))
				{
					var serializer = new XmlSerializer(typeof(SqlDBSettings));
					using (var reader = new XmlTextReader(path))
						sdkSettings = (SqlDBSettings)serializer.Deserialize(reader);
				}
				else
					string.Format(CultureInfo.CurrentCulture, Strings.SdkSettingsFileNotFoundMsg, path);
			}
			catch (Exception exception)
			{
				// The exception is swallowed so callers still receive default settings.
				LogExceptionOnce(exception);
			}
			finally
			{
				if (sdkSettings == null)
				{
					sdkSettings = new SqlDBSettings
					{
						ScriptBlockLength = DefaultScriptBlockLength,
						SqlCommandTimeout = DefaultSqlCommandTimeout,
						SqlConnectionTimeout = DefaultSqlConnectionTimeout,
						UploadTimeout = DefaultUploadTimeout
					};
				}
			}
			return sdkSettings;
		}

		/// <summary>
		/// Logs the exception once.
		/// </summary>
		/// <param name="exception">The exception.</param>
		private static void LogExceptionOnce(Exception exception)
		{
			if (!exceptionLogged)
			{
				EventLogger.LogException("Database", exception);
				exceptionLogged = true;
			}
		}

		#endregion Read

		#region Thread Members

		private static readonly object SyncRoot = new object();

		#endregion Thread Members
	}
}
