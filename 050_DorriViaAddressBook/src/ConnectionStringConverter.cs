/*
 * Builds an Entity Framework connection string for a SQL Server database described by a
 * DBConnectionInfo. EntityConnectionString first builds the SQL Server provider string, then wraps
 * it with the provider name and the model metadata paths. MetaDataInfo builds those paths from the
 * executing assembly's name on first use and keeps them in a static field for later calls.
 */
using System.Data.EntityClient;
using System.Data.SqlClient;

namespace DorriVia.AddressBook
	{
	using System;
	using System.Diagnostics;
	using System.Text;

	public static class ConnectionStringConverter
		{
		/// <summary>
		/// Holds the metadata string; null until MetaDataInfo is first read.
		/// </summary>
		private static string entityMetaDataValue; 

		#region properties

		/// <summary>
		/// Gets the path to metadata information.
		/// </summary>
		/// <value>The entity meta data.</value>
		private static string MetaDataInfo
			{
			get
				{
				if (entityMetaDataValue == null)
					{
					string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;

					StringBuilder buff = new StringBuilder();

					buff.AppendFormat(System.Globalization.CultureInfo.InvariantCulture,
						"res://{0}/Model.AddressBookEntityDataModel.csdl|",
						assemblyName);

					buff.AppendFormat(System.Globalization.CultureInfo.InvariantCulture,
						"res://{0}/Model.AddressBookEntityDataModel.ssdl|",
						assemblyName);

					// Pipes separate the three paths, so only this last one has no trailing pipe.
					buff.AppendFormat(System.Globalization.CultureInfo.InvariantCulture,
						"res://{0}/Model.AddressBookEntityDataModel.msl",
						assemblyName);

					entityMetaDataValue = buff.ToString();
					}

				return entityMetaDataValue;
				}
			}

		#endregion

		#region methods

		/// <summary>
		/// Get a formmatted entity server connection string
		/// </summary>
		/// <param name="connectionInfo">Server / database info</param>
		/// <returns>Server connection string</returns>
		public static string EntityConnectionString(DBConnectionInfo connectionInfo)
			{
			// Checked first because the builder below reads nested members of connectionInfo.
			if (connectionInfo == null)
				{
				throw new ArgumentNullException("connectionInfo");
				}

			// create sql server connection
			var sqlConnectBuilder = new SqlConnectionStringBuilder
			                        {
				                        DataSource = connectionInfo.InstanceConnectionInfo.Name,
				                        InitialCatalog = connectionInfo.Name,

				                        // for entity framework
				                        IntegratedSecurity = true,
				                        MultipleActiveResultSets = true,
				                        ConnectTimeout = Sage.Database.SqlClient.SqlDBSettings.Settings.SqlConnectionTimeout,
				                        ApplicationName = Process.GetCurrentProcess().ProcessName
			                        };

			// The provider string built above uses Windows authentication, enables multiple active
			// result sets, takes its timeout from shared settings and labels connections with the
			// current process name.
			string connection = sqlConnectBuilder.ToString();

			// create entity connection
			var entityConnectBuilder = new EntityConnectionStringBuilder
			                           {
				                           Provider = "System.Data.SqlClient",
				                           ProviderConnectionString = connection,
				                           Metadata = MetaDataInfo
			                           };

			return entityConnectBuilder.ToString();
			}

		#endregion
		}
	}
