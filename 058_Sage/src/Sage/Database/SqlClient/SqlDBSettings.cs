using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Sage.Configuration;
using Sage.Database.Resources;
using Sage.Diagnostics;
using Sage.Platform.EventLogging;

namespace Sage.Database.SqlClient
{
    /// <summary>
    /// Sql DB Settings 
    /// </summary>
    [XmlRoot]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class SqlDBSettings
    {
        /// <summary>
        /// Gets the default upload timeout.
        /// </summary>
        /// <value>The default upload timeout.</value>
        public static int DefaultUploadTimeout
        {
            get { return 120; }
        }

        /// <summary>
        /// Gets the default SQL command timeout.
        /// </summary>
        /// <value>The default SQL command timeout.</value>
        public static int DefaultSqlCommandTimeout
        {
            get { return 300; }
        }

        /// <summary>
        /// Gets the default SQL connection timeout.
        /// </summary>
        /// <value>The default SQL connection timeout.</value>
        public static int DefaultSqlConnectionTimeout
        {
            get { return 60; }
        }

        /// <summary>
        /// Gets the default script block length.
        /// </summary>
        /// <value>The default script block length.</value>
        public static int DefaultScriptBlockLength
        {
            get { return 500; }
        }

        /// <summary>
        /// Gets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public static SqlDBSettings Settings
        {
            get
            {
                if (settings == null)
                {
                    // Read runs under the lock, and the result is assigned to the static field
                    // once it returns.
                    lock (SyncRoot)
                    {
                        settings = Read();
                    }
                }

                return settings;
            }
        }

        /// <summary>
        /// Gets or sets the length of the script block.
        /// </summary>
        /// <value>The length of the script block.</value>
        [XmlElement]
        public int ScriptBlockLength { get; set; }

        /// <summary>
        /// Gets or sets the SQL connection timeout.
        /// </summary>
        /// <value>The SQL connection timeout.</value>
        [XmlElement]
        public int SqlConnectionTimeout { get; set; }

        /// <summary>
        /// Gets or sets the SQL command timeout.
        /// </summary>
        /// <value>The SQL command timeout.</value>
        [XmlElement]
        public int SqlCommandTimeout { get; set; }

        /// <summary>
        /// Gets or sets the upload timeout.
        /// </summary>
        /// <value>The upload timeout.</value>
        [XmlElement]
        public int UploadTimeout { get; set; }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public void Refresh()
        {
            SqlDBSettings newSettings = Read();
            
            if (newSettings == null)
            {
                return;
            }

            this.ScriptBlockLength = newSettings.ScriptBlockLength;
            this.SqlCommandTimeout = newSettings.SqlCommandTimeout;
            this.SqlConnectionTimeout = newSettings.SqlConnectionTimeout;
            this.UploadTimeout = newSettings.UploadTimeout;
        }

        /// <summary>
        /// Reads this instance.
        /// </summary>
        /// <returns>SqlDBSettings object.</returns>
        private static SqlDBSettings Read()
        {
            SqlDBSettings settings = null;
            // The settings file is SqlDBSettings.xml in the Common library's app-data folder.
            string path = LibraryManager.LibraryAppDataFolderItem(LibraryName.Common, "SqlDBSettings.xml");

            try
            {
                if (File.Exists(path))
                {
                    var serializer = new XmlSerializer(typeof(SqlDBSettings));
                    using (var reader = new XmlTextReader(path))
                    {
                        // DTDs are prohibited and the resolver is null, so no external entities or
                        // DTDs are loaded.
                        reader.DtdProcessing = DtdProcessing.Prohibit;
                        reader.XmlResolver = null;
                        settings = (SqlDBSettings)serializer.Deserialize(reader);
                    }
                }
                else
                {
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Strings.SdkSettingsFileNotFoundMsg,
                        path);
                }
            }
            catch (Exception ex)
            {
                // Only the first exception in the process is logged, and later read failures are
                // silent.
                LogExceptionOnce(ex);
            }
            finally
            {
                // The finally block falls back to defaults when the file is missing or unreadable,
                // so Read always returns an instance. The defaults are 500 script length, 300 s
                // command, 60 s connection and 120 s upload.
                if (settings == null)
                {
                    //// If we've gotten to this point defaults must be used.
                    settings = new SqlDBSettings 
                                   {
                                       ScriptBlockLength = DefaultScriptBlockLength,
                                       SqlCommandTimeout = DefaultSqlCommandTimeout,
                                       SqlConnectionTimeout = DefaultSqlConnectionTimeout, 
                                       UploadTimeout = DefaultUploadTimeout
                                   };
                }
            }

            return settings;
        }

        /// <summary>
        /// Logs the exception once.
        /// </summary>
        /// <param name="exception">The exception.</param>
        private static void LogExceptionOnce(Exception exception)
        {
            // This flag is static, so it applies to the whole process.
            if (!exceptionLogged)
            {
                EventLogger.LogException("Database", exception);
                exceptionLogged = true;
            }
        }

        //// Private fields ////

        /// <summary>
        /// The SyncRoot
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// The settings
        /// </summary>
        private static SqlDBSettings settings;

        /// <summary>
        /// ExceptionLogged
        /// </summary>
        private static bool exceptionLogged;
    }
}
