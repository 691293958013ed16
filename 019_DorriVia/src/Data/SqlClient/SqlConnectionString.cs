using Sage.Diagnostics;
using DorriVia.Database;
using DorriVia.Resources;
using Sage.Database.SqlClient;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;

namespace DorriVia.Data.SqlClient
{
    /// <summary>
    /// Represents a type-safe, connection SQL connection string builder.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class SqlConnectionString
    {
        #region fields

        const int DatabaseNameMaximumLength = 123;

        int? connectionTimeoutSeconds;
        int? commandTimeoutSeconds;
        string instanceName = string.Empty;
        string databaseName = string.Empty;
        string estimateName = string.Empty;

        #endregion

        #region constructors

        /// <summary>
        /// Constructs a connection string builder with no SQL connection string value.
        /// </summary>
        public SqlConnectionString()
        {
        }

        /// <summary>
        /// Constructs a connection string builder using the specified connection string and defines internal
        /// property values using values extracted from the connection string.
        /// </summary>
        /// <param name="connectionString">SQL connection string used by the SqlConnectionString builder to parse
        /// internal property values.</param>
        public SqlConnectionString(string connectionString)
        {
            // Parsing happens through SetConnectionString, so an empty or null string leaves every
            // property at its Clear default.
            SetConnectionString(connectionString);
        }

        /// <summary>
        /// Constructs a connection string builder using the specified ConnectionInfo instance and defines internal
        /// property values using values extracted from the instance.
        /// <para>The type of ConnectionInfo passed determines the resultant <see cref="DBType"/> connection string property. <see cref="ConnectionInfo"/></para>
        /// </summary>
        /// <param name="connectionInfo">ConnectionInfo instance with populated connection property values.</param>
        /// <exception cref="ArgumentNullException">The connectionInfo is null.</exception>
        public SqlConnectionString(ConnectionInfo connectionInfo)
        {
            if (connectionInfo == null) throw new ArgumentNullException(nameof(connectionInfo));

            // The checks below are separate ifs, not else-ifs. If one object matches more than one
            // type, a later block overwrites what an earlier one set, and the
            // InstanceConnectionInfo block runs last.
            EstimateConnectionInfo estimateConnection = connectionInfo as EstimateConnectionInfo;
            if (estimateConnection != null)
            {
                DBType = SqlDBType.Estimate;
                // Only the estimate case keeps a session lock, identity and name. Every other
                // branch resets them to Guid.Empty, 0 and empty.
                InstanceName = estimateConnection.DBConnectionInfo.InstanceConnectionInfo.Name;
                ConnectionTimeoutSeconds = estimateConnection.DBConnectionInfo.InstanceConnectionInfo.ConnectionTimeoutSeconds;
                CommandTimeoutSeconds = estimateConnection.DBConnectionInfo.InstanceConnectionInfo.CommandTimeoutSeconds;
                Pooling = estimateConnection.DBConnectionInfo.InstanceConnectionInfo.Pooling;
                DBName = estimateConnection.DBConnectionInfo.Name;
                EstimateSessionLockId = estimateConnection.SessionLockId;
                EstimateIdentity = estimateConnection.Identity;
                EstimateName = estimateConnection.Name;
            }
            EstimateDBConnectionInfo estimateDBConnection = connectionInfo as EstimateDBConnectionInfo;
            if (estimateDBConnection != null)
            {
                InstanceName = estimateDBConnection.InstanceConnectionInfo.Name;
                ConnectionTimeoutSeconds = estimateDBConnection.InstanceConnectionInfo.ConnectionTimeoutSeconds;
                CommandTimeoutSeconds = estimateDBConnection.InstanceConnectionInfo.CommandTimeoutSeconds;
                Pooling = estimateDBConnection.InstanceConnectionInfo.Pooling;
                DBType = SqlDBType.Estimate;
                DBName = estimateDBConnection.Name;
                EstimateSessionLockId = Guid.Empty;
                EstimateIdentity = 0;
                EstimateName = string.Empty;
            }
            StandardDBConnectionInfo standardDBConnection = connectionInfo as StandardDBConnectionInfo;
            if (standardDBConnection != null)
            {
                DBType = SqlDBType.Standard;
                InstanceName = standardDBConnection.InstanceConnectionInfo.Name;
                ConnectionTimeoutSeconds = standardDBConnection.InstanceConnectionInfo.ConnectionTimeoutSeconds;
                CommandTimeoutSeconds = standardDBConnection.InstanceConnectionInfo.CommandTimeoutSeconds;
                Pooling = standardDBConnection.InstanceConnectionInfo.Pooling;
                DBName = standardDBConnection.Name;
                EstimateSessionLockId = Guid.Empty;
                EstimateIdentity = 0;
                EstimateName = string.Empty;
            }
            ReportDesignDBConnectionInfo reportDesignDBConnection = connectionInfo as ReportDesignDBConnectionInfo;
            if (reportDesignDBConnection != null)
            {
                DBType = SqlDBType.ReportDesign;
                InstanceName = reportDesignDBConnection.InstanceConnectionInfo.Name;
                ConnectionTimeoutSeconds = reportDesignDBConnection.InstanceConnectionInfo.ConnectionTimeoutSeconds;
                CommandTimeoutSeconds = reportDesignDBConnection.InstanceConnectionInfo.CommandTimeoutSeconds;
                Pooling = reportDesignDBConnection.InstanceConnectionInfo.Pooling;
                DBName = reportDesignDBConnection.Name;
                EstimateSessionLockId = Guid.Empty;
                EstimateIdentity = 0;
                EstimateName = string.Empty;
            }
            AddressBookDBConnectionInfo addressBookDBConnection = connectionInfo as AddressBookDBConnectionInfo;
            if (addressBookDBConnection != null)
            {
                InstanceName = addressBookDBConnection.InstanceConnectionInfo.Name;
                ConnectionTimeoutSeconds = addressBookDBConnection.InstanceConnectionInfo.ConnectionTimeoutSeconds;
                CommandTimeoutSeconds = addressBookDBConnection.InstanceConnectionInfo.CommandTimeoutSeconds;
                Pooling = addressBookDBConnection.InstanceConnectionInfo.Pooling;
                DBType = SqlDBType.AddressBook;
                DBName = addressBookDBConnection.Name;
                EstimateSessionLockId = Guid.Empty;
                EstimateIdentity = 0;
                EstimateName = string.Empty;
            }
            InstanceConnectionInfo instanceConnection = connectionInfo as InstanceConnectionInfo;
            if (instanceConnection != null)
            {
                InstanceName = instanceConnection.Name;
                ConnectionTimeoutSeconds = instanceConnection.ConnectionTimeoutSeconds;
                CommandTimeoutSeconds = instanceConnection.CommandTimeoutSeconds;
                Pooling = instanceConnection.Pooling;
                // A bare instance has no database, so DBType and DBName are reset.
                // BuildConnectionInfo then returns an InstanceConnectionInfo again.
                DBType = SqlDBType.Undefined;
                DBName = string.Empty;
                EstimateSessionLockId = Guid.Empty;
                EstimateIdentity = 0;
                EstimateName = string.Empty;
            }
        }

        #endregion

        #region helpers

        /// <summary>
        /// Represents the default value obtained from the .config file for connection timeout.
        /// <para>Not the value of <see cref="ConnectionTimeoutSeconds"/>.</para>
        /// </summary>
        public static int SettingsDefaultConnectionTimeout
        {
            get { return SqlDBSettings.Settings.SqlConnectionTimeout; }
        }

        /// <summary>
        /// Represents the default value obtained from the .config file for command timeout.
        /// <para>Not the value of <see cref="CommandTimeoutSeconds"/>.</para>
        /// </summary>
        public static int SettingsDefaultCommandTimeout
        {
            get { return SqlDBSettings.Settings.SqlCommandTimeout; }
        }

        #endregion

        #region properties

        /// <summary>
        /// Represents the connection string property "Data Source".
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">The value assigned is longer than the maximum name length.</exception>
        public string InstanceName
        {
            get { return instanceName; }
            set
            {
                // The length check runs before trimming, so 123 characters of name plus trailing
                // spaces is rejected even though the stored value would fit.
                if (!string.IsNullOrEmpty(value) && value.Length > DatabaseNameMaximumLength)
                {
                    throw new ArgumentOutOfRangeException(string.Format(CultureInfo.CurrentCulture, Strings.ServerNameValidatorDatabaseTooLongMsg, value, DatabaseNameMaximumLength));
                }
                // Null is stored as empty, and trailing whitespace is dropped so that names
                // compare and serialize the same way.
                instanceName = (value ?? string.Empty).TrimEnd();
            }
        }

        /// <summary>
        /// Represents the SQL connection string property "Initial Catalog".
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">The value assigned is longer than the maximum name length.</exception>
        public string DBName
        {
            get { return databaseName; }
            set
            {
                if (!string.IsNullOrEmpty(value) && value.Length > DatabaseNameMaximumLength)
                {
                    throw new ArgumentOutOfRangeException(string.Format(CultureInfo.CurrentCulture, Strings.DBNameValidatorDatabaseTooLongMsg, value, DatabaseNameMaximumLength));
                }
                // This second check is made with the same maximum after the one above. A value
                // that reaches it is already 123 characters or fewer.
                ArgumentValidator.ValidateMaxStringLength(nameof(value), value, "SqlConnectionString", DatabaseNameMaximumLength);
                databaseName = (value ?? string.Empty).TrimEnd();
            }
        }

        /// <summary>
        /// Represents the SQL connection string property "EstimateSessionLockId". 
        /// </summary>
        public Guid EstimateSessionLockId { get; set; }

        /// <summary>
        /// Represents the SQL connection string property "EstimateId". 
        /// </summary>
        public int EstimateIdentity { get; set; }

        /// <summary>
        /// Represents the SQL connection string property "EstimateName". 
        /// </summary>
        public string EstimateName
        {
            get { return estimateName; }
            set { estimateName = (value ?? string.Empty).TrimEnd(); }
        }

        /// <summary>
        /// Represents the SQL connection string property "ConnectionTimeout". 
        /// </summary>
        public int ConnectionTimeoutSeconds
        {
            get
            {
                // The value is read from settings only once, on first use, and then cached. If the
                // settings change later, this instance does not pick up the change until Clear
                // resets the field to null.
                if (!this.connectionTimeoutSeconds.HasValue)
                {
                    // A value that was never set falls back to the .config default rather than 0.
                    this.connectionTimeoutSeconds = SettingsDefaultConnectionTimeout;
                }
                return this.connectionTimeoutSeconds.Value;
            }
            // Any int is accepted here, including zero or negative values. No range check is made.
            set { this.connectionTimeoutSeconds = value; }
        }

        /// <summary>
        /// Represents the SQL connection string property "CommandTimeout". 
        /// </summary>
        public int CommandTimeoutSeconds
        {
            get
            {
                if (!this.commandTimeoutSeconds.HasValue)
                {
                    this.commandTimeoutSeconds = SettingsDefaultCommandTimeout;
                }
                return this.commandTimeoutSeconds.Value;
            }
            set { this.commandTimeoutSeconds = value; }
        }

        /// <summary>
        /// Represents the SQL connection string property "DatabaseType". 
        /// </summary>
        public SqlDBType DBType { get; set; } = SqlDBType.Undefined;

        /// <summary>
        /// Represents the SQL connection string property "Pooling". 
        /// </summary>
        public bool Pooling { get; set; } = true;

        #endregion

        #region private properties

        static string ServerToken
        {
            get { return "Data Source"; }
        }
        static string EstimateSessionLockIdToken
        {
            get { return "EstimateSessionLockId"; }
        }

        static string EstimateIdentityToken
        {
            get { return "EstimateId"; }
        }

        static string EstimateNameToken
        {
            get { return "EstimateName"; }
        }

        static string DBNameToken
        {
            get { return "Initial Catalog"; }
        }

        static string SspiToken
        {
            get { return "Integrated Security"; }
        }

        static string DBTypeToken
        {
            get { return "DatabaseType"; }
        }

        static string ConnectionTimeoutToken
        {
            get { return "ConnectionTimeout"; }
        }

        static string CommandTimeoutToken
        {
            get { return "CommandTimeout"; }
        }

        static string PoolingToken
        {
            get { return "Pooling"; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Builds the serialized SQL connection string that includes all the tokens required by
        /// <see cref="SetConnectionString(string)"/>.
        /// </summary>
        public string GetSerializedConnectionString()
        {
            // A generic DbConnectionStringBuilder is used because it accepts the custom keys, such
            // as EstimateId and DatabaseType. SqlConnectionStringBuilder would reject those
            // unknown keywords.
            var builder = new DbConnectionStringBuilder();
            // Empty names are left out, so after SetConnectionString they parse back as empty.
            AddConnectionStringToken(builder, ServerToken, this.InstanceName);
            AddConnectionStringToken(builder, DBNameToken, this.DBName);
            // The Guid is written in its default "D" format, which the Guid(string) constructor in
            // SetConnectionString can read back.
            builder.Add(EstimateSessionLockIdToken, this.EstimateSessionLockId.ToString());
            builder.Add(EstimateIdentityToken, this.EstimateIdentity);
            AddConnectionStringToken(builder, EstimateNameToken, this.EstimateName);
            builder.Add(SspiToken, true);
            // DBType is stored as its integer value. For example, Estimate is written as 1 and
            // Undefined as -1.
            builder.Add(DBTypeToken, Convert.ToInt32(this.DBType, CultureInfo.InvariantCulture));
            // Reading these properties fills in the settings defaults, so the serialized string
            // always carries both timeouts.
            builder.Add(ConnectionTimeoutToken, this.ConnectionTimeoutSeconds);
            builder.Add(CommandTimeoutToken, this.CommandTimeoutSeconds);
            builder.Add(PoolingToken, this.Pooling);
            return builder.ConnectionString;
        }

        /// <summary>
        /// Builds the .NET SQL connection string.
        /// <para>May be empty if <see cref="InstanceName"/> or <see cref="DBName"/> is invalid.</para> 
        /// </summary>
        public string GetDotNetConnectionString()
        {
            // This string holds only standard SqlClient keys. The estimate fields, DBType and the
            // timeouts are left out of it.
            var builder = new SqlConnectionStringBuilder();
            try
            {
                builder.DataSource = this.InstanceName;
                // The current process name is sent as the application name for the connection.
                builder.ApplicationName = Process.GetCurrentProcess().ProcessName;
                // An empty DBName is not set, so the server's default database is used.
                if (!string.IsNullOrEmpty(this.DBName))
                {
                    builder.InitialCatalog = this.DBName;
                }
                builder.IntegratedSecurity = true;
                builder.Pooling = this.Pooling;

                return builder.ConnectionString;
            }
            catch (ArgumentException)
            {
                // Invalid values make the builder throw ArgumentException. In that case an empty
                // string is returned, and a connection built from it cannot open.
                return string.Empty;
            }
        }

        /// <summary>
        /// Sets the builder connection string and defines internal property values using values extracted from the connection string.
        /// <para>Reset the internal values if the connection string is empty.</para>
        /// </summary>
        public void SetConnectionString(string connectionString)
        {
            // Clear runs first so that any key missing from the new string returns to its default
            // instead of keeping an older value.
            Clear();
            if (string.IsNullOrEmpty(connectionString))
            {
                return;
            }
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object result;
            if (builder.TryGetValue(ServerToken, out result))
            {
                InstanceName = result.ToString();
            }
            if (builder.TryGetValue(DBNameToken, out result))
            {
                DBName = result.ToString();
            }

            if (builder.TryGetValue(EstimateSessionLockIdToken, out result))
            {
                // A malformed Guid here throws FormatException, and the properties already set
                // stay as parsed.
                this.EstimateSessionLockId = new Guid(result.ToString());
            }

            if (builder.TryGetValue(EstimateIdentityToken, out result))
            {
                this.EstimateIdentity = Convert.ToInt32(result, CultureInfo.InvariantCulture);
            }

            if (builder.TryGetValue(EstimateNameToken, out result))
            {
                this.EstimateName = result.ToString();
            }

            if (builder.TryGetValue(DBTypeToken, out result))
            {
                // The cast accepts integers that are not defined in SqlDBType. BuildConnectionInfo
                // treats such a value like Undefined.
                DBType = (SqlDBType)Convert.ToInt32(result, CultureInfo.InvariantCulture);
            }

            if (builder.TryGetValue(ConnectionTimeoutToken, out result))
            {
                // Bad numeric text throws. Convert.ToInt32 does not fall back to a default value.
                this.ConnectionTimeoutSeconds = Convert.ToInt32(result, CultureInfo.InvariantCulture);
            }

            if (builder.TryGetValue(CommandTimeoutToken, out result))
            {
                this.CommandTimeoutSeconds = Convert.ToInt32(result, CultureInfo.InvariantCulture);
            }

            if (builder.TryGetValue(PoolingToken, out result))
            {
                Pooling = Convert.ToBoolean(result, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Clears all internal properties back to their default values.
        /// </summary>
        public void Clear()
        {
            // The backing fields are written directly, which skips the length checks in the
            // setters. Setting the timeouts to null brings back the lazy settings defaults.
            this.instanceName = string.Empty;
            this.databaseName = string.Empty;
            this.EstimateSessionLockId = Guid.Empty;
            this.EstimateIdentity = 0;
            this.EstimateName = string.Empty;
            this.DBType = SqlDBType.Undefined;
            this.connectionTimeoutSeconds = null;
            this.commandTimeoutSeconds = null;
            Pooling = true;
        }

        /// <summary>
        /// Checks that both the instance name and the database name are defined.
        /// </summary>
        /// <returns><see langword="true"/> if both names are defined; otherwise <see langword="false"/>.</returns>
        public bool IsValid()
        {
            // Only emptiness is checked here. It does not check whether the server or database
            // exists.
            if (string.IsNullOrEmpty(this.instanceName))
            {
                return false;
            }
            return !string.IsNullOrEmpty(this.databaseName);
        }

        /// <summary>
        /// Builds an SqlConnection using the .NET connection string built from internal property values.
        /// </summary>
        /// <returns>An initialized SqlConnection instance.</returns>
        public IDbConnection BuildConnection()
        {
            // The connection is created but not opened, and the caller owns and disposes it. If
            // the string is empty, the failure appears when the connection is opened.
            return new SqlConnection(GetDotNetConnectionString());
        }

        /// <summary>
        /// Builds a ConnectionInfo instance using connection string values from internal property values.
        /// <para>The type of ConnectionInfo built is dependent upon the <see cref="DBType"/>.</para>
        /// </summary>
        /// <returns>A database connection information instance that derives from ConnectionInfo.</returns>
        public ConnectionInfo BuildConnectionInfo()
        {
            // The timeouts come from the properties, so if they were unset they take the settings
            // defaults.
            var instanceConnectionInfo = new InstanceConnectionInfo(this.instanceName)
            {
                ConnectionTimeoutSeconds = this.ConnectionTimeoutSeconds,
                CommandTimeoutSeconds = this.CommandTimeoutSeconds,
                Pooling = this.Pooling
            };
            if (DBType == SqlDBType.Estimate)
            {
                var estimateDBConnectionInfo = new EstimateDBConnectionInfo(instanceConnectionInfo, this.databaseName);
                // An estimate database with no positive identity is returned as a database-level
                // info. Only an identity of 1 or more gives an EstimateConnectionInfo.
                if (this.EstimateIdentity <= 0)
                {
                    return estimateDBConnectionInfo;
                }
                return new EstimateConnectionInfo(estimateDBConnectionInfo)
                {
                    Identity = this.EstimateIdentity,
                    Name = this.EstimateName,
                    SessionLockId = this.EstimateSessionLockId
                };
            }
            if (DBType == SqlDBType.Standard)
            {
                return new StandardDBConnectionInfo(instanceConnectionInfo, this.databaseName);
            }
            if (DBType == SqlDBType.ReportDesign)
            {
                return new ReportDesignDBConnectionInfo(instanceConnectionInfo, this.databaseName);
            }
            if (DBType == SqlDBType.AddressBook)
            {
                return new AddressBookDBConnectionInfo(instanceConnectionInfo, this.databaseName);
            }
            return instanceConnectionInfo;
        }

        /// <summary>
        /// Returns a description of the main connection property values.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "<SqlConnectionString> Server='{0}', Database='{1}', Identity='{2}', EstimateName='{3}', Pooling='{4}'", instanceName, databaseName, this.EstimateIdentity, this.EstimateName, Pooling);
        }

        #endregion

        #region Equality helpers

        /// <summary>
        /// Determines whether this instance is equal to the specified object reference.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // This reference check avoids building ConnectionInfo objects when the instance is
            // compared to itself.
            if (this == obj)
            {
                return true;
            }
            var connectionString = obj as SqlConnectionString;
            if (connectionString == null)
            {
                return false;
            }

            // Equality follows ConnectionInfo.Equals. Fields that BuildConnectionInfo drops, such
            // as the estimate fields when the identity is 0, do not affect the result.
            ConnectionInfo thisInfo = this.BuildConnectionInfo();
            ConnectionInfo otherInfo = connectionString.BuildConnectionInfo();
            return thisInfo.Equals(otherInfo);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash covers every serialized field, while Equals compares ConnectionInfo
            // objects, so the two can measure different fields.
            return this.GetSerializedConnectionString().GetHashCode();
        }

        #endregion

        #region private methods

        static void AddConnectionStringToken(DbConnectionStringBuilder builder, string tokenKeyword, string tokenValue)
        {
            // Empty or null values are skipped, so no key is written with a blank value.
            if (!string.IsNullOrEmpty(tokenValue))
            {
                builder.Add(tokenKeyword, tokenValue);
            }
        }
        #endregion
    }
}
