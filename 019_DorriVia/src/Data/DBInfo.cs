using DorriVia.Database;
using System;
using System.Globalization;
using DorriVia.Resources;


namespace DorriVia.Data
{
    /// <summary>
    /// Immutable class providing basic information about a Database that resides in a SQL Server instance.
    /// </summary>
    public sealed class DBInfo
    {

        /// <summary>
        /// Both backing fields start empty and their setters turn null into empty, so DBName and
        /// CollationName never return null.
        /// </summary>
        private string collationName = String.Empty;

        private string databaseName = String.Empty;

          /// <summary>
        /// Constructs a new DBInfo.
        /// </summary>
        public DBInfo()
        { }


        /// <summary>
        /// Gets the SQL Server instance associated with the database.
        /// </summary>
        public InstanceConnectionInfo InstanceConnectionInfo
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the name of the database.
        /// </summary>
        public string DBName
        {
            get
            {
                return this.databaseName;
            }

            internal set
            {
                // Null is stored as empty so the messages built in TryVerifySupported never format
                // a null database name.
                this.databaseName = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets the state of the database.
        /// </summary>
        public DBState DBState
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the name of the collation in use by the database.
        /// </summary>
        public string CollationName
        {
            get
            {
                return this.collationName;
            }

            internal set
            {
                this.collationName = value ?? string.Empty;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the collation in use by the database is one of the
        /// collations supported for Sage 300 Estimating. Otherwise, returns false.
        /// </summary>
        public bool IsCollationSupported
        {
            get
            {
                return SqlDBEstimatingEnvironment.IsSqlServerCollationSupported(this.CollationName);
            }
        }


        /// <summary>
        /// Gets the recovery model in use by the database.
        /// </summary>
        public DBRecoveryModel RecoveryModel
        {
            get;
            internal set;
        }


        /// <summary>
        /// Gets the <see cref="DBConnectionInfo"/> representing the database.
        /// </summary>
        public DBConnectionInfo ConnectionInfo
        {
            get;
            internal set;
        }


        /// <summary>
        /// Gets the version of the Estimating data contained in the database.
        /// </summary>
        public DBVersion EstimatingVersion
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating whether the version of the Estimating data contained in the
        /// database is one of the versions supported for Sage 300 Estimating. Otherwise, returns
        /// false.
        /// </summary>
        public bool IsEstimatingVersionSupported
        {
            get
            {
                // A database with no connection info is not treated as an Estimating database, and
                // a missing version cannot be compared. Both cases report unsupported instead of
                // throwing.
                if (this.ConnectionInfo == null || this.EstimatingVersion == null)
                {
                    return false;
                }

                // Only an exact match with the current schema version counts. Older and newer
                // versions are both rejected, and the current version is looked up again on every
                // read.
                DBVersion currentSchemaVersion = SqlDBEstimatingEnvironment.GetCurrentDBSchemaVersion(ConnectionInfoNavigator.GetDatabaseType(this.ConnectionInfo));

                return this.EstimatingVersion == currentSchemaVersion;
            }
        }


        /// <summary>
        /// Gets the compatibility level in use by the database.
        /// </summary>
        public int CompatibilityLevel
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating whether the compatibility level in use by the database is one
        /// of the compatibility levels supported for Sage 300 Estimating. Otherwise, returns
        /// false.
        /// </summary>
        public bool IsCompatibilityLevelSupported
        {
            get
            {
                return SqlDBEstimatingEnvironment.IsSqlServerCompatibilityLevelSupported(this.CompatibilityLevel);
            }
        }


        /// <summary>
        /// Gets a value indicating whether the database is invalid because it does not have an
        /// entry in master.sys.databases or it is offline.
        /// </summary>
        public bool Invalid
        {
            get;
            internal set;
        }


        /// <summary>
        /// Gets a value indicating whether the database is supported for Sage 300 Estimating. The
        /// database is considered supported if <b>all</b> of the following conditions are met:
        /// <ul>
        /// <li><see cref="ConnectionInfo"/> is not a null reference,
        /// <li><see cref="IsCollationSupported"/> is true,
        /// <li><see cref="IsEstimatingVersionSupported"/> is true,
        /// <li><see cref="IsCompatibilityLevelSupported"/> is true, and
        /// <li><see cref="Invalid"/> is false.
        /// </ul>
        /// </summary>
        public bool IsSupported
        {
            get
            {
                // The conditions short-circuit from left to right, so the schema-version lookup
                // runs only when ConnectionInfo is set and the collation is supported.
                return this.ConnectionInfo != null && this.IsCollationSupported && this.IsEstimatingVersionSupported && this.IsCompatibilityLevelSupported && !this.Invalid;
            }
        }


        /// <summary>
        /// Gets or sets a value that gives a more verbose explanation of why the database is invalid.
        /// <para>
        /// NOTE: This is used only in a local context when initializing a new instance of <see cref="DBInfo"/>.
        /// </para>
        /// <para>
        /// The value is used to emit a descriptive error message in the event that the caller attempts to
        /// create an estimating connection using this instance.
        /// </para>
        /// <para>
        /// This property is not officially part of the data contract.  It is only used locally.
        /// </para>
        /// </summary>
        internal DataReasonInvalid ReasonInvalid { get; set; }


        /// <summary>
        /// Ensures that the database is supported and the <see cref="ConnectionInfo"/> is of the
        /// specified type.
        /// </summary>
        /// <param name="expectedDBConnectionInfoType">
        /// The type that the database's <see cref="ConnectionInfo"/> should be. The type must be a
        /// class that is derived from <see cref="DBConnectionInfo"/>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="expectedDBConnectionInfoType"/> is a null reference.
        /// </exception>
        /// <exception cref="DBNotSupportedException">
        /// The database is not supported for whatever reason (identified in the exception
        /// message). All reasons will be identical to why <see cref="IsSupported"/> would be
        /// false.
        /// </exception>
        /// <exception cref="DBTypeCompatibilityException">
        /// The database's <see cref="ConnectionInfo"/> is not associated with the expected type.
        /// </exception>
        public void VerifySupported(Type expectedDBConnectionInfoType)
        {
            // Uses the same checks as TryVerifySupported, so both report the same reason. An empty
            // message means nothing is thrown.
            string message = this.TryVerifySupported(expectedDBConnectionInfoType);

            if (!string.IsNullOrEmpty(message))
            {
                // determine if we should throw the DBNot - or the DBTypeCompat - ...

                Type actualDBConnectionInfoType = this.ConnectionInfo?.GetType();

                // The type-compatibility exception takes priority whenever the types differ,
                // whatever reason the message gives. A null ConnectionInfo gives a null actual
                // type, which never equals the non-null expected type, so that case also ends
                // here.
                if (expectedDBConnectionInfoType != actualDBConnectionInfoType)
                {
                    // They don't match.

                    throw new DBTypeCompatibilityException(expectedDBConnectionInfoType, this.ConnectionInfo, message);
                }

                throw new DBNotSupportedException(this, message);
            }
        }


        /// <summary>
        /// Determine if the database is supported and the <see cref="ConnectionInfo"/> is of the
        /// specified type.
        /// </summary>
        /// <param name="expectedDBConnectionInfoType">
        /// The type that the database's <see cref="ConnectionInfo"/> should be. The type must be a
        /// class that is derived from <see cref="DBConnectionInfo"/>.
        /// </param>
        /// <returns>
        /// An empty string if the database is supported and of the expected type; otherwise, a
        /// message describing why it is not.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="expectedDBConnectionInfoType"/> is a null reference.
        /// </exception>
        public string TryVerifySupported(Type expectedDBConnectionInfoType)
        {
            // The argument is checked before any state, so a null type throws even for an invalid
            // database.
            if (expectedDBConnectionInfoType == null)
            {
                throw new ArgumentNullException("expectedDBConnectionInfoType");
            }

            // The checks run in a fixed order and only the first failure is reported: invalid, not
            // an Estimating database, schema version, collation, compatibility level, then
            // connection type.
            if (this.Invalid)
            {
                return string.Format(CultureInfo.CurrentCulture, Strings.DBInvalidExceptionMsg, this.DBName);
            }

            if (this.ConnectionInfo == null)
            {
                return string.Format(CultureInfo.CurrentCulture, Strings.DBNotEstimatingDBExceptionMsg, this.DBName);
            }

            Type actualDBConnectionInfoType;

            if (!this.IsEstimatingVersionSupported)
            {
                // The current version is fetched again here so it can fill the third placeholder
                // of the message.
                DBVersion currentSchemaVersion = SqlDBEstimatingEnvironment.GetCurrentDBSchemaVersion(ConnectionInfoNavigator.GetDatabaseType(this.ConnectionInfo));

                string messageFormat = this.EstimatingVersion < currentSchemaVersion ? Strings.DBVersionNotSupportedTooOldExceptionMsg : Strings.DBVersionNotSupportedTooNewExceptionMsg;

                return string.Format(CultureInfo.CurrentCulture, messageFormat, this.EstimatingVersion, this.DBName, currentSchemaVersion);
            }

            if (!this.IsCollationSupported)
            {
                return string.Format(CultureInfo.CurrentCulture, Strings.DBCollationNotSupportedExceptionMsg, this.CollationName, this.DBName);
            }

            if (!this.IsCompatibilityLevelSupported)
            {
                const int MinimumCompatibilityLevel = 100;

                return string.Format(CultureInfo.CurrentCulture, Strings.DBCompatibilityLevelExceptionMsg, this.CompatibilityLevel, this.DBName, MinimumCompatibilityLevel);
            }

            // The comparison needs the exact type, so a subclass of the expected type does not
            // match.
            actualDBConnectionInfoType = this.ConnectionInfo.GetType();

            if (expectedDBConnectionInfoType != actualDBConnectionInfoType)
            {
                string expectedDatabaseTypeName = GetHumanReadableDBTypeName(expectedDBConnectionInfoType);
                string actualDatabaseTypeName = GetHumanReadableDBTypeName(actualDBConnectionInfoType);

                return string.Format(CultureInfo.CurrentCulture, Strings.DBTypeCompatibilityExceptionMsg, this.ConnectionInfo.Name, expectedDatabaseTypeName, actualDatabaseTypeName);
            }

            // okay - no problems here - they match...

            return string.Empty;
        }


        /// <summary>
        /// Maps the three known connection-info types to display names by exact type. Any other
        /// type, including a subclass, gets the unknown name.
        /// </summary>
        private static string GetHumanReadableDBTypeName(Type connectionInfoType)
        {
            if (connectionInfoType == typeof(AddressBookDBConnectionInfo))
            {
                return Strings.DatabaseType_AddressBookDB;
            }

            if (connectionInfoType == typeof(StandardDBConnectionInfo))
            {
                return Strings.DatabaseType_StandardDB;
            }

            if (connectionInfoType == typeof(EstimateDBConnectionInfo))
            {
                return Strings.DatabaseType_EstimateDB;
            }

            return Strings.DatabaseType_Unknown;
        }

    }
}
