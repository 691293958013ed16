/*
 * Reads SQL scripts for creating databases, which are embedded as manifest resources in the
 * executing assembly, and returns them as text. Each public method passes a fixed file name to one
 * private reader. That reader builds the resource name, throws if the resource is missing, and
 * strips a fixed block before returning the script. The stripped block checks that the database is
 * online and drops any existing one.
 */
using System.Globalization;
using System.IO;
using System.Reflection;

namespace DorriVia.Database
{
    public static class CreateDatabaseSqlScripts
    {
        private const string AddressBookDBScriptFileName = "AddressBookDb.sql";
        private const string EstimateDBScriptFileName = "EstimateDb.sql";
        private const string StandardDBScriptFileName = "StandardDb.sql";
        private const string ReportDesignDBScriptFileName = "ReportDesignDb.sql";

        public static string ReadAddressBookDBScript()
        {
            return ReadCreateDBScript(AddressBookDBScriptFileName);
        }

        public static string ReadEstimateDBScript()
        {
            return ReadCreateDBScript(EstimateDBScriptFileName);
        }

        public static string ReadStandardDBScript()
        {
            return ReadCreateDBScript(StandardDBScriptFileName);
        }

        public static string ReadReportDesignDBScript()
        {
            return ReadCreateDBScript(ReportDesignDBScriptFileName);
        }

        private static string ReadCreateDBScript(string scriptFileName)
        {
            // The file name is appended to a fixed prefix, so "AddressBookDb.sql" gives
            // "DorriVia.Database.Resources.AddressBookDb.sql". This must match the embedded
            // resource's name exactly.
            string resourceName = $"DorriVia.Database.Resources.{scriptFileName}";

            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                // GetManifestResourceStream returns null when no resource has that name. A missing
                // script therefore surfaces here as an InvalidOperationException naming the
                // resource.
                if (stream == null)
                {
                    throw new System.InvalidOperationException(
                        string.Format(CultureInfo.CurrentCulture, Resources.Strings.ReadEmbeddedCreateDBScriptExceptionMsg, resourceName));
                }

                using (StreamReader reader = new StreamReader(stream))
                {
                    // Replace matches only this exact text, including its CRLF line endings and
                    // spacing. A script with LF endings or any change to the block comes back
                    // unaltered. When the match succeeds, the returned script no longer drops an
                    // existing database.
                    return reader.ReadToEnd().Replace(
                        "IF (DB_ID(N'$(DatabaseName)') IS NOT NULL\r\n" +
                        "    AND DATABASEPROPERTYEX(N'$(DatabaseName)','Status') <> N'ONLINE')\r\n" +
                        "BEGIN\r\n" +
                        "    RAISERROR(N'The state of the target database, %s, is not set to ONLINE. To deploy to this database, its state must be set to ONLINE.', 16, 127,N'$(DatabaseName)') WITH NOWAIT\r\n" +
                        "    RETURN\r\n" +
                        "END\r\n" +
                        "\r\n" +
                        "GO\r\n" +
                        "IF (DB_ID(N'$(DatabaseName)') IS NOT NULL) \r\n" +
                        "BEGIN\r\n" +
                        "    ALTER DATABASE [$(DatabaseName)]\r\n" +
                        "    SET SINGLE_USER WITH ROLLBACK IMMEDIATE;\r\n" +
                        "    DROP DATABASE [$(DatabaseName)];\r\n" +
                        "END", string.Empty);
                }
            }
        }
    }
}
