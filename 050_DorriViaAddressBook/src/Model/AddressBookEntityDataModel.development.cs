namespace DorriVia.AddressBook.Model
{
    using System;
    using System.Reflection;
    using System.Text;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Globalization;
    using Sage.Database.SqlClient;

    /// <summary>
    /// Used to Convert a Connection String into an Entity Connection String.
    /// </summary>
    public static class ConnectionStringConverter
    {
        private static string entityMetaDataValue;

        private static string MetaDataInfo
        {
            get
            {
                // The metadata is built once and reused. Every build gives the same string for the
                // same assembly.
                if (entityMetaDataValue == null)
                {
                    // The resource paths use this assembly's name, so the .csdl, .ssdl and .msl
                    // files must be embedded in this assembly under these names.
                    var assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                    var metaData = new StringBuilder();
                    metaData.AppendFormat(CultureInfo.InvariantCulture, "res://{0}/Model.AddressBookEntityDataModel.csdl|", assemblyName);
                    metaData.AppendFormat(CultureInfo.InvariantCulture, "res://{0}/Model.AddressBookEntityDataModel.ssdl|", assemblyName);
                    // The parts are separated by "|", and the last one has no trailing separator.
                    metaData.AppendFormat(CultureInfo.InvariantCulture, "res://{0}/Model.AddressBookEntityDataModel.msl", assemblyName);
                    entityMetaDataValue = metaData.ToString();
                }

                return entityMetaDataValue;
            }
        }

        /// <summary>
        /// Converts a normal connection string into an Entity Connection String.
        /// </summary>
        /// <param name="connectionInfo">Normal Connnection String</param>
        /// <returns>An entity connection string.</returns>
        public static string EntityConnectionString(DBConnectionInfo connectionInfo)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException(nameof(connectionInfo));
            }

            // Integrated security signs in with the current Windows account, so no user name or
            // password is placed in the string.
            var sqlConnectionString = new SqlConnectionStringBuilder()
            {
                DataSource = connectionInfo.InstanceConnectionInfo.Name,
                InitialCatalog = connectionInfo.Name,
                IntegratedSecurity = true,
                MultipleActiveResultSets = true,
		        ConnectTimeout = SqlDBSettings.Settings.SqlConnectionTimeout,
                ApplicationName = Process.GetCurrentProcess().ProcessName,
            }.ToString();

            // The provider name must match the SqlClient connection string given above.
            return new EntityConnectionStringBuilder()
            {
                Provider = "System.Data.SqlClient",
                ProviderConnectionString = sqlConnectionString,
                Metadata = MetaDataInfo,
            }.ToString();
        }
    }

    /// <summary>
    /// Factory for creating an <see cref="AddressBookEntities"/> class.
    /// </summary>
    public static class AddressBookEntityFactory
    {
        /// <summary>
        /// Create an instance of the address book entity classes based on the database connection given. This will generate an entity connection string.
        /// </summary>
        /// <param name="connectionInfo">The database's connection information.</param>
        /// <returns>An AddressBookEntities class that is based on the database's connection information.</returns>
        public static AddressBookEntities CreateContext(AddressBookDBConnectionInfo connectionInfo)
        {
            // The connection info is accepted here because AddressBookDBConnectionInfo is a
            // DBConnectionInfo. A null argument throws ArgumentNullException before any context is
            // created.
            return new AddressBookEntities(ConnectionStringConverter.EntityConnectionString(connectionInfo));
        }
    }
}
