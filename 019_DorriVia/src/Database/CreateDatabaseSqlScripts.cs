/*
 * Loads the SQL scripts that create the application's databases from resources embedded in the
 * running assembly, with one public reader per database kind. Each reader hands a script file name
 * to the shared private reader. That reader builds the resource name, reads the whole stream as
 * text, and replaces a fixed preamble block with an empty string before returning the script. The
 * estimate reader picks between two script files depending on the database version.
 */
using Sage;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using DorriVia.Resources;

namespace DorriVia.Database {
	internal static class CreateDatabaseSqlScripts {
		private const string AddressBookDBScriptFileName = "AddressBook.AddressBookDB.sql";
		private const string EstimateDBScriptFileName = "Estimate.EstimateDB.sql";
		private const string EstimateDB2ScriptFileName = "Estimate.EstimateDB2.sql";
		private const string StandardDBScriptFileName = "Standard.StandardDB.sql";
		private const string ReportDesignDBScriptFileName = "ReportDesign.ReportDesignDB.sql";
		private const string ExternalReportDBScriptFileName = "ExternalReport.ExternalReportDB.sql";

		public static string ReadAddressBookDBScript() {
			return ReadCreateDBScript(AddressBookDBScriptFileName);
		}

		public static string ReadEstimateDBScript(DBVersion databaseVersion) {
			// The version decides which of the two estimate scripts is read, as judged by
			// SqlDBCreator.UseSecondEstimateBaselineDB.
			return ReadCreateDBScript(SqlDBCreator.UseSecondEstimateBaselineDB(databaseVersion) ? EstimateDB2ScriptFileName : EstimateDBScriptFileName);
		}

		public static string ReadStandardDBScript() {
			return ReadCreateDBScript(StandardDBScriptFileName);
		}

		public static string ReadReportDesignDBScript() {
			return ReadCreateDBScript(ReportDesignDBScriptFileName);
		}

		public static string ReadExternalReportDBScript() {
			return ReadCreateDBScript(ExternalReportDBScriptFileName);
		}

		private static string ReadCreateDBScript(string scriptFileName) {
			// The resource name is the fixed prefix plus the file name, e.g.
			// "DorriVia.Database.Scripts.Standard.StandardDB.sql".
			string resourceName = "DorriVia.Database.Scripts." + scriptFileName;

			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName)) {
				// A resource missing from the assembly gives a null stream, which becomes an
				// InvalidOperationException naming the resource.
				if (stream == null) {
					throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, DatabaseStrings.ReadEmbeddedCreateDBScriptExceptionMsg, resourceName));
				}

				string sqlSetup = new StreamReader(stream).ReadToEnd();
				// The removed block would stop if the target database is not ONLINE, and would set
				// an existing database to single-user and drop it.
				sqlSetup = StringHelper.Replace(sqlSetup,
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

				return sqlSetup;
			}
		}
	}
}
