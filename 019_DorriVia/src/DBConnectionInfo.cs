/*
 * Base class for connection infos that point at one database on a SQL Server instance. It reuses
 * the instance's connection string, command creation and parameter creation, changing only the
 * initial catalog to this database's name. It opens a SqlConnection with that string.
 * CreateFromKind maps each concrete EstimatingDBKind to its subclass. Two infos are equal when
 * their concrete type, database name (ignoring case) and instance all match.
 */
using System;
using System.Data.SqlClient;

using DorriVia.Data;
using DorriVia.Data.SqlClient;

namespace DorriVia
{
    /// <summary>
    /// The base class of the connection infos for one database on an instance of SQL Server.
    /// </summary>
    public abstract class DBConnectionInfo : ConnectionInfo
    {
        private string name = string.Empty;

        protected DBConnectionInfo()
        {
        }

        protected DBConnectionInfo(InstanceConnectionInfo instanceConnectionInfo)
            : this(instanceConnectionInfo, string.Empty)
        {
        }

        protected DBConnectionInfo(InstanceConnectionInfo instanceConnectionInfo, string databaseName)
        {
            InstanceConnectionInfo = instanceConnectionInfo;
            Name = databaseName;
        }

        /// <summary>The name of the database; null is kept as empty.</summary>
        public string Name
        {
            get { return name; }
            // Null becomes empty and trailing whitespace is trimmed, so "Bids  " is stored as
            // "Bids" and compares equal to it.
            set { name = (value ?? string.Empty).TrimEnd(); }
        }

        /// <summary>The instance the database is on.</summary>
        public InstanceConnectionInfo InstanceConnectionInfo { get; set; }

        public override bool IsValid
        {
            // A database info is usable only with a valid instance and a non-empty name; Validate
            // throws on exactly this test.
            get { return InstanceConnectionInfo != null && InstanceConnectionInfo.IsValid && !string.IsNullOrEmpty(Name); }
        }

        internal override string ConnectionString
        {
            get
            {
                // This dereferences InstanceConnectionInfo, so a null instance throws here; check
                // IsValid or call Validate first.
                var builder = new SqlConnectionStringBuilder(InstanceConnectionInfo.ConnectionString);
                builder.InitialCatalog = Name;
                return builder.ConnectionString;
            }
        }

        /// <summary>
        /// Throws when the connection info lacks what is needed to open a connection.
        /// </summary>
        internal void Validate()
        {
            if (!IsValid)
                throw new InvalidOperationException(DorriVia.Resources.Strings.ConnectionInfoNotValidExceptionMsg);
        }

        /// <summary>
        /// Creates the connection info of the given kind for a database on the instance.
        /// </summary>
        public static DBConnectionInfo CreateFromKind(InstanceConnectionInfo instanceConnectionInfo, EstimatingDBKind kind, string databaseName)
        {
            switch (kind)
            {
                case EstimatingDBKind.Estimate:
                    return new EstimateDBConnectionInfo(instanceConnectionInfo, databaseName);
                case EstimatingDBKind.Standard:
                    return new StandardDBConnectionInfo(instanceConnectionInfo, databaseName);
                case EstimatingDBKind.AddressBook:
                    return new AddressBookDBConnectionInfo(instanceConnectionInfo, databaseName);
                case EstimatingDBKind.ReportDesign:
                    return new ReportDesignDBConnectionInfo(instanceConnectionInfo, databaseName);
                case EstimatingDBKind.ExternalReport:
                    return new ExternalReportDBConnectionInfo(instanceConnectionInfo, databaseName);
                default:
                    // Undefined, and any value outside the five listed kinds, throws, so this
                    // reverses ConnectionInfoNavigator.GetDatabaseType only for the concrete
                    // kinds.
                    throw new ArgumentOutOfRangeException(nameof(kind), kind, null);
            }
        }

        internal override SqlCommand CreateCommand(SqlConnection connection)
        {
            return InstanceConnectionInfo.CreateCommand(connection);
        }

        internal override SqlParameter CreateParameter()
        {
            return InstanceConnectionInfo.CreateParameter();
        }

        internal override SqlConnection CreateOpenConnection()
        {
            // If Open fails, the connection is disposed before the exception is rethrown; on
            // success the caller owns the open connection and must dispose it.
            var connection = new SqlConnection(ConnectionString);
            try
            {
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

        /// <summary>
        /// Equal when of the same kind, with the same database name (ignoring case) on the same instance.
        /// </summary>
        protected override bool EqualsInternal(object value)
        {
            if (ReferenceEquals(this, value))
                return true;
            // Comparing GetType() instead of using "is" makes, for example, a Standard info and an
            // Estimate info with the same name and instance unequal.
            if (value == null || GetType() != value.GetType())
                return false;
            var other = (DBConnectionInfo)value;
            return string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase)
                && Equals(InstanceConnectionInfo, other.InstanceConnectionInfo);
        }

        protected override int GetHashCodeInternal()
        {
            // Uses the same case-insensitive comparer as EqualsInternal, so names that differ only
            // in case hash alike and stay consistent with equality.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Name) ^ (InstanceConnectionInfo?.GetHashCode() ?? 0);
        }
    }
}
