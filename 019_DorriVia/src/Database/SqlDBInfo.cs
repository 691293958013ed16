/*
 * Describes one SQL Server database as the estimating code sees it: its name, state, collation,
 * connection string, kind, schema version and compatibility level. All setters are internal, so
 * these values are filled in elsewhere in the assembly. The computed "Is…Supported" properties
 * check each value against SqlDBEstimatingEnvironment, and IsSupported joins them into one answer.
 * VerifySupported runs the same checks in a fixed order and throws on the first failure. Only
 * after every check passes does it compare the database kind with the one the caller expects.
 */
using System.Data.SqlClient;
using System.Globalization;
using DorriVia.Data;
using Sage.Database.SqlClient;
using DorriVia.Resources;

namespace DorriVia.Database
{
    internal sealed class SqlDBInfo
    {
        public string DBName { get; internal set; }
        public int DBState { get; internal set; }
        public string CollationName
        {
            get { return collationName; }
            // A null collation is stored as an empty string, so the collation check and the error
            // message never receive null.
            internal set { collationName = value ?? string.Empty; }
        }
        public bool IsCollationSupported
        {
            get { return SqlDBEstimatingEnvironment.IsSqlServerCollationSupported(CollationName); }
        }
        public string ConnectionString { get; internal set; }
        public EstimatingDBKind DBType { get; internal set; }
        public DBVersion EstimatingVersion { get; internal set; }
        public bool IsEstimatingVersionSupported
        {
            get
            {
                // With no connection string or no recorded version, the answer is false and the
                // environment is never asked for the current schema version.
                if (string.IsNullOrEmpty(ConnectionString) || EstimatingVersion == null) { return false; }
                DBVersion version = SqlDBEstimatingEnvironment.GetCurrentDBSchemaVersion(DBType);
                // Only an exact match with the current schema version for this DBType passes, so
                // an older and a newer version both fail.
                return EstimatingVersion == version;
            }
        }
        public int CompatibilityLevel { get; internal set; }
        public bool IsCompatibilityLevelSupported { get { return SqlDBEstimatingEnvironment.IsSqlServerCompatibilityLevelSupported(CompatibilityLevel); } }
        
        public bool Invalid { get; internal set; }
        public bool IsSupported
        {
            // Every condition must hold, and the Invalid flag vetoes even a database that passes
            // all the other checks.
            get { return !string.IsNullOrEmpty(ConnectionString) && IsCollationSupported && IsEstimatingVersionSupported && IsCompatibilityLevelSupported && !Invalid; }
        }

        internal DataReasonInvalid ReasonInvalid { get; set; }
        internal SqlDBRecoveryModel RecoveryModel { get; set; }

        public static string GetHumanReadableDBTypeName(EstimatingDBKind databaseType)
        {
            if (databaseType == EstimatingDBKind.AddressBook)
            {
                return DatabaseStrings.DatabaseType_AddressBook;
            }
            else if (databaseType == EstimatingDBKind.Standard)
            {
                return DatabaseStrings.DatabaseType_Standard;
            }
            else if (databaseType == EstimatingDBKind.ReportDesign)
            {
                return DatabaseStrings.DatabaseType_ReportDesign;
            }
            else if (databaseType == EstimatingDBKind.ExternalReport)
            {
                return DatabaseStrings.DatabaseType_ExternalReport;
            }
            else if (databaseType == EstimatingDBKind.Estimate)
            {
                return DatabaseStrings.DatabaseType_Estimate;
            }
            else
            {
                // Any kind not listed above gets this fixed English phrase instead of a resource
                // string.
                return "database of an unknown type.";
            }
        }

        /// <summary>
        /// The checks run in this order: invalid, no connection string, version, collation, then
        /// compatibility level. Each failure throws SqlDBNotSupportedException with its own
        /// message. A kind mismatch is only tested once all of these pass, and it throws
        /// SqlDBTypeCompatibilityException instead.
        /// </summary>
        public void VerifySupported(EstimatingDBKind expectedDBType)
        {
            if (Invalid)
            {
                string msg = string.Format(CultureInfo.CurrentCulture, DatabaseStrings.DBInvalidExceptionMsg, DBName);
                throw new SqlDBNotSupportedException(this, msg);
            }
            else if (string.IsNullOrEmpty(ConnectionString))
            {
                string msg = string.Format(CultureInfo.CurrentCulture, DatabaseStrings.DBNotEstimatingDBExceptionMsg, DBName);
                throw new SqlDBNotSupportedException(this, msg);
            }
            else if (!IsEstimatingVersionSupported)
            {
                var supportedVersion = SqlDBEstimatingEnvironment.GetCurrentDBSchemaVersion(DBType);
                // The message depends on direction: if the stored version is greater than the
                // supported one, the "too new" text is used; otherwise the "too old" text is used.
                string fmt = (EstimatingVersion > supportedVersion) ? DatabaseStrings.DBVersionNotSupportedTooNewExceptionMsg : DatabaseStrings.DBVersionNotSupportedTooOldExceptionMsg;
                string msg = string.Format(CultureInfo.CurrentCulture, fmt, EstimatingVersion, DBName, supportedVersion);
                throw new SqlDBNotSupportedException(this, msg);
            }
            else if (!IsCollationSupported)
            {
                string msg = string.Format(CultureInfo.CurrentCulture, DatabaseStrings.DBCollationNotSupportedExceptionMsg, CollationName, DBName);
                throw new SqlDBNotSupportedException(this, msg);
            }
            else if (!IsCompatibilityLevelSupported)
            {
                string msg = string.Format(CultureInfo.CurrentCulture, DatabaseStrings.DBCompatibilityLevelExceptionMsg, CompatibilityLevel, DBName, 100);
                throw new SqlDBNotSupportedException(this, msg);
            }
            else
            {
                // The connection string is parsed only to take its InitialCatalog, which names the
                // database in the kind-mismatch message.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConnectionString);
                if (expectedDBType != DBType)
                {
                    string expectedDBTypeName = GetHumanReadableDBTypeName(expectedDBType);
                    string actualDBTypeName = GetHumanReadableDBTypeName(DBType);
                    string msg = string.Format(CultureInfo.CurrentCulture, DatabaseStrings.DBTypeCompatibilityExceptionMsg, builder.InitialCatalog, expectedDBTypeName, actualDBTypeName);
                    throw new SqlDBTypeCompatibilityException(expectedDBType, ConnectionString, msg);
                }
            }
        }

        /// <summary>
        /// Starts as empty so CollationName never returns null, even before the setter runs.
        /// </summary>
        private string collationName = string.Empty;
    }
}
