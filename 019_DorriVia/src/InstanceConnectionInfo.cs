/*
 * Describes how to reach one SQL Server instance: its name, authentication mode, encryption,
 * timeouts and pooling. ConnectionString builds an ADO.NET connection string from these fields and
 * decrypts the stored password only for SQL logins. CreateOpenConnection opens a connection from
 * that string, and CreateCommand applies CommandTimeoutSeconds to each command. Equality and
 * hashing depend only on the instance name, compared through SqlServerInstanceInfo, so two infos
 * with different credentials or timeouts can still be equal.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;

using DorriVia.Data;
using DorriVia.Data.SqlClient;
using DorriVia.Licensing;
using Sage.Database.SqlClient;

namespace DorriVia
{
    /// <summary>
    /// Contains the connection information for an instance of SQL Server.
    /// </summary>
    public sealed class InstanceConnectionInfo : ConnectionInfo
    {
        /// <summary>
        /// Never null: the Name setter turns null into empty.
        /// </summary>
        private string name = string.Empty;

        public InstanceConnectionInfo()
        {
        }

        public InstanceConnectionInfo(string name)
        {
            Name = name;
        }

        /// <summary>The data source (server\instance); null is kept as empty.</summary>
        public string Name
        {
            get { return name; }
            // Trims trailing whitespace only, so "srv\inst  " becomes "srv\inst" while leading
            // spaces stay.
            set { name = (value ?? string.Empty).TrimEnd(); }
        }

        /// <summary>
        /// By default a new info uses Windows authentication, encrypts, trusts the server
        /// certificate and pools connections.
        /// </summary>
        public bool IntegratedSecurity { get; set; } = true;

        public string UserName { get; set; }

        /// <summary>The SQL login password, protected for the current user (DPAPI, base64).</summary>
        public string EncryptedPassword { get; set; }

        public bool Encrypt { get; set; } = true;

        public bool TrustServerCertificate { get; set; } = true;

        /// <summary>
        /// The initializers read the config settings when the object is built, so a later settings
        /// change does not affect existing infos.
        /// </summary>
        public int ConnectionTimeoutSeconds { get; set; } = SettingsDefaultConnectionTimeout;

        public int CommandTimeoutSeconds { get; set; } = SettingsDefaultCommandTimeout;

        public bool Pooling { get; set; } = true;

        /// <summary>The connection timeout from the .config file.</summary>
        public static int SettingsDefaultConnectionTimeout
        {
            get { return SqlDBSettings.Settings.SqlConnectionTimeout; }
        }

        /// <summary>The command timeout from the .config file.</summary>
        public static int SettingsDefaultCommandTimeout
        {
            get { return SqlDBSettings.Settings.SqlCommandTimeout; }
        }

        public override bool IsValid
        {
            // A whitespace-only name is already trimmed to empty by the setter, so "   " counts as
            // invalid.
            get { return !string.IsNullOrEmpty(Name); }
        }

        internal override string ConnectionString
        {
            get
            {
                var builder = new SqlConnectionStringBuilder
                {
                    DataSource = Name,
                    IntegratedSecurity = IntegratedSecurity,
                    Encrypt = Encrypt,
                    TrustServerCertificate = TrustServerCertificate,
                    ConnectTimeout = ConnectionTimeoutSeconds,
                    Pooling = Pooling
                };
                // The user and password are added only for SQL authentication; with integrated
                // security they are left out even when UserName is set.
                if (!IntegratedSecurity)
                {
                    builder.UserID = UserName ?? string.Empty;
                    // The password is decrypted each time the string is built and is never stored
                    // in clear on this object.
                    builder.Password = DecryptPassword(EncryptedPassword);
                }
                return builder.ConnectionString;
            }
        }

        /// <summary>
        /// Creates the instance connection info of the active estimating system.
        /// </summary>
        public static InstanceConnectionInfo FromSystemInfo(EstimatingSystemInfo systemInfo)
        {
            if (systemInfo == null) throw new ArgumentNullException(nameof(systemInfo));
            // Only the server instance is taken; EstimatesDatabase is not used here.
            return new InstanceConnectionInfo(systemInfo.ServerInstance);
        }

        /// <summary>
        /// Rewrites the name in its normal form (see <see cref="SqlServerInstanceInfo.Normalize(bool)"/>).
        /// </summary>
        public void Normalize(bool replaceLocalAliases)
        {
            Name = new SqlServerInstanceInfo(Name).Normalize(replaceLocalAliases);
        }

        public new InstanceConnectionInfo ShallowCopy()
        {
            return (InstanceConnectionInfo)MemberwiseClone();
        }

        public new InstanceConnectionInfo DeepCopy()
        {
            // Every field is a string, bool or int, so a memberwise clone already leaves the copy
            // independent of the original.
            return (InstanceConnectionInfo)MemberwiseClone();
        }

        internal override SqlCommand CreateCommand(SqlConnection connection)
        {
            SqlCommand command = connection.CreateCommand();
            command.CommandTimeout = CommandTimeoutSeconds;
            return command;
        }

        internal override SqlParameter CreateParameter()
        {
            return new SqlParameter();
        }

        internal override SqlConnection CreateOpenConnection()
        {
            var connection = new SqlConnection(ConnectionString);
            try
            {
                // If Open throws, the connection is disposed before the rethrow; on success the
                // caller owns the open connection and must dispose it.
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return connection;
        }

        internal override IServiceStrategyFactory CreateServiceStrategyFactory()
        {
            return new SqlServiceStrategyFactory();
        }

        protected override ConnectionInfo ShallowClone()
        {
            return ShallowCopy();
        }

        protected override ConnectionInfo DeepClone()
        {
            return DeepCopy();
        }

        /// <summary>
        /// Equal when both name the same server and instance (local aliases count as one).
        /// </summary>
        protected override bool EqualsInternal(object value)
        {
            if (ReferenceEquals(this, value))
                return true;
            if (!(value is InstanceConnectionInfo other))
                return false;
            // Only the name is compared, so credentials, timeouts and encryption settings do not
            // affect equality.
            return new SqlServerInstanceInfo(Name).Compare(other.Name);
        }

        protected override int GetHashCodeInternal()
        {
            // Hashes the name as Normalize(true) returns it, ignoring case, so names that differ
            // only in case hash alike.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(new SqlServerInstanceInfo(Name).Normalize(true));
        }

        private static string DecryptPassword(string encryptedPassword)
        {
            // A null or empty stored password yields an empty password rather than a decryption
            // call.
            if (string.IsNullOrEmpty(encryptedPassword))
                return string.Empty;
            // DPAPI CurrentUser scope means only the Windows user who protected the value can read
            // it; for anyone else Unprotect throws CryptographicException, and text that is not
            // base64 throws FormatException.
            byte[] clear = ProtectedData.Unprotect(Convert.FromBase64String(encryptedPassword), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(clear);
        }
    }

    /// <summary>
    /// A list of instance connection infos.
    /// </summary>
    public sealed class InstanceConnectionInfoCollection : Collection<InstanceConnectionInfo>
    {
    }
}
