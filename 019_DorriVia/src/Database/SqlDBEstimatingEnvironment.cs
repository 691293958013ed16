using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using DorriVia.Resources;

namespace DorriVia.Database
{
    /// <summary>
    /// Provides information the Estimating SQL Environment.
    /// </summary>
    internal static class SqlDBEstimatingEnvironment
    {
        /// <summary>
        /// Gets the current AddressBook database version supported.
        /// </summary>
        public static DBVersion CurrentAddressBookDBSchemaVersion { get; } = SqlDBUpgrader.GetTargetVersion(EstimatingDBKind.AddressBook);

        /// <summary>
        /// Gets the current Estimate database version supported.
        /// </summary>
        public static DBVersion CurrentEstimateDBSchemaVersion { get; } = SqlDBUpgrader.GetTargetVersion(EstimatingDBKind.Estimate);

        /// <summary>
        /// Gets the current StandardDB database version supported.
        /// </summary>
        public static DBVersion CurrentStandardDBSchemaVersion { get; } = SqlDBUpgrader.GetTargetVersion(EstimatingDBKind.Standard);

        /// <summary>
        /// Gets the current ReportDesign database version supported.
        /// </summary>
        public static DBVersion CurrentReportDesignDBSchemaVersion { get; } = SqlDBUpgrader.GetTargetVersion(EstimatingDBKind.ReportDesign);

        /// <summary>
        /// Gets the current ExternalReport database version supported.
        /// </summary>
        public static DBVersion CurrentExternalReportDBSchemaVersion { get; } = SqlDBUpgrader.GetTargetVersion(EstimatingDBKind.ExternalReport);

        /// <summary>
        /// The minimum supported SQL server version code.
        /// </summary>
        public static readonly Version MinimumSqlServerVersion = new Version(10, 0, 2531, 0); // SQL 2008

        /// <summary>
        /// Checked with &gt;= in IsSqlServerCompatibilityLevelSupported, so this level and every
        /// higher one pass.
        /// </summary>
        public const int MinimumSqlServerCompatibilityLevel = 100;

        /// <summary>
        /// A new set is built on each read. Lookups ignore case.
        /// </summary>
        public static ISet<string> SupportedSqlServerCollationNames => new[] { "Latin1_General_CS_AS" }.ToHashSet(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// EditorBrowsable only hides the member from IntelliSense; it stays callable.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static DBVersion GetCurrentDBSchemaVersion(EstimatingDBKind databaseType)
        {
            // Every kind that SqlDBCreator can build has a case here. Any other value throws an
            // ArgumentException naming databaseType.
            switch (databaseType)
            {
                case EstimatingDBKind.AddressBook:
                    return CurrentAddressBookDBSchemaVersion;
                case EstimatingDBKind.Estimate:
                    return CurrentEstimateDBSchemaVersion;
                case EstimatingDBKind.Standard:
                    return CurrentStandardDBSchemaVersion;
                case EstimatingDBKind.ReportDesign:
                    return CurrentReportDesignDBSchemaVersion;
                case EstimatingDBKind.ExternalReport:
                    return CurrentExternalReportDBSchemaVersion;
                default:
                    {
                        string exceptionMessage = DatabaseStrings.UnknownDatabaseTypeExceptionMsg;
                        throw new ArgumentException(
                            string.Format(CultureInfo.CurrentCulture, exceptionMessage, databaseType), "databaseType");
                    }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool IsDBSchemaVersionSupported(EstimatingDBKind databaseType, DBVersion version)
        {
            // This compares with ==, not >=, so an older or a newer version than the current
            // target is not reported as supported.
            return GetCurrentDBSchemaVersion(databaseType) == version;
        }

        public static bool IsSqlServerCollationSupported(string collationName)
        {
            // A null or empty collation name is treated as supported.
            return string.IsNullOrEmpty(collationName) || SupportedSqlServerCollationNames.Contains(collationName);
        }

        /// <summary>
        /// Determines whether the given SQL Server version is supported.
        /// </summary>
        /// <param name="version">The SQL Server version.</param>
        /// <returns>True if this is a supported version, false otherwise.</returns>
        public static bool IsSqlServerVersionSupported(Version version)
        {
            // A Version built from three parts has Revision -1 and so compares below 10.0.2531.0.
            return version >= MinimumSqlServerVersion;
        }

        public static bool IsSqlServerCompatibilityLevelSupported(int compatibilityLevel)
        {
            return compatibilityLevel >= MinimumSqlServerCompatibilityLevel;
        }
    }
}
