using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Sage.Database.SqlClient;
using DorriVia.Database.SqlClient;

namespace DorriVia.Database.Catalog
{
	/// <summary>
	/// A simple class that holds values that represent a single DataBaseObject record.
	/// </summary>
	/// <seealso cref="SqlCatalogObjectDto" />
	internal sealed class SqlCatalogDBObjectDto : SqlCatalogObjectDto
	{
		#region Constants and Fields

		/// <summary>
		/// This is the actual Maximum Database Name Length.
		/// </summary>
		internal const int MaximumNameLength = 128;

		/// <summary>
		/// Gets or sets the instance of the DB. This will correspond to a SQL Server Instance Name.
		/// </summary>
		public string Instance = string.Empty;

		/// <summary>
		/// The date that DB was built.
		/// </summary>
		public DateTime BuildDate = DateTime.Now;

		/// <summary>
		/// The Database Name.
		/// </summary>
		public string DatabaseName = string.Empty;

		/// <summary>
		/// The Database Version.
		/// </summary>
		public DBVersion DatabaseVersion;

		/// <summary>
		/// The Database type.
		/// </summary>
		public SqlDBType DatabaseType = SqlDBType.Unknown;

		/// <summary>
		/// The last known path to the Takeoff Migration utility.
		/// </summary>
		public string FullPathPvMigration = string.Empty;

		/// <summary>
		/// Whether or not the database is active
		/// </summary>
		public bool IsActive;

		/// <summary>
		/// Whether or not the database is the default db.
		/// </summary>
		public bool IsDefault;

		/// <summary>
		/// Whether the data is secured or not.
		/// </summary>
		public bool IsSecured;

		/// <summary>
		/// The last user to update the Database.
		/// </summary>
		public string LastUser = string.Empty;

		/// <summary>
		/// The owner of the database.
		/// </summary>
		public Guid? Owner;

		/// <summary>
		/// The parent of the object.
		/// </summary>
		public Guid? ParentBranchId;

		/// <summary>
		/// The Id in the Branch database that this object corresponds to.
		/// </summary>
    public Guid? Branch_DatabaseId;

		#endregion

		#region Methods
    /// <summary>
     /// Reads a single database object record from the SQL data reader.
     /// </summary>
     /// <param name="instance">The database instance.</param>
     /// <param name="reader">The SQL data reader.</param>
     /// <param name="ordinalMap">The map of reader columns.</param>
     /// <returns>The database object record that was read.</returns>
     public static SqlCatalogDBObjectDto ReadObject(string instance, SqlDataReader reader, IDictionary<string, int> ordinalMap)
		{
			// Base catalog columns are read first, then the columns specific to database objects.
			// Name, Version, Type, IsActive and IsDefault are read without a null check, so a NULL
			// in any of them makes the reader throw.
			var userSetting = new SqlCatalogDBObjectDto();

			SqlCatalogObjectDto.CatalogObjectRead(reader, userSetting, ordinalMap);

			// Instance is not a column. It comes from the caller, so every record read through one
			// connection gets the same instance name.
			userSetting.Instance = instance;

			userSetting.DatabaseName = reader.GetString(ordinalMap["Name"]);

			userSetting.DatabaseVersion = new DBVersion(reader.GetString(ordinalMap["Version"]));

			userSetting.DatabaseType = (SqlDBType)reader.GetInt32(ordinalMap["Type"]);

			userSetting.IsActive = reader.GetBoolean(ordinalMap["IsActive"]);
			
			// When BuildDate is NULL, the field keeps its initial DateTime.Now, so a missing build
			// date shows as the time the record was read.
			if (!reader.IsDBNull(ordinalMap["BuildDate"]))
			{
				userSetting.BuildDate = reader.GetDateTime(ordinalMap["BuildDate"]);
			}

			if (!reader.IsDBNull(ordinalMap["FullPathPvMigration"]))
			{
				userSetting.FullPathPvMigration = reader.GetString(ordinalMap["FullPathPvMigration"]);
			}

			if (!reader.IsDBNull(ordinalMap["LastModifiedDate"]))
			{
				userSetting.LastModifiedDate = reader.GetDateTime(ordinalMap["LastModifiedDate"]);
			}

			if (!reader.IsDBNull(ordinalMap["LastUser"]))
			{
				userSetting.LastUser = reader.GetString(ordinalMap["LastUser"]);
			}

			userSetting.IsDefault = reader.GetBoolean(ordinalMap["IsDefault"]);

			// The ParentBranchId and Branch_DatabaseId lookups below reuse this variable.
			int ordinal;
			if (!reader.IsDBNull(ordinalMap["IsSecured"]))
			{
				var securedValue = reader.GetValue(ordinalMap["IsSecured"]);
				// The IsSecured column can arrive as an int or as a bool. Any int above zero
				// counts as secured; 0 or a negative value does not. Any other type leaves
				// IsSecured false.
				switch (securedValue)
				{
					case int i:
						userSetting.IsSecured = i > 0;
						break;
					case bool b:
						userSetting.IsSecured = b;
						break;
				}
			}

			if (!reader.IsDBNull(ordinalMap["Owner"]))
			{
				userSetting.Owner = reader.GetGuid(ordinalMap["Owner"]);
			}

			// ParentBranchId and Branch_DatabaseId are optional in the result set, so they are
			// looked up with TryGetValue. Every other column is indexed directly, and a missing
			// column name throws KeyNotFoundException.
			if (ordinalMap.TryGetValue("ParentBranchId", out ordinal) && !reader.IsDBNull(ordinal))
			{
				userSetting.ParentBranchId = reader.GetGuid(ordinal);
			}

			if (ordinalMap.TryGetValue("Branch_DatabaseId", out ordinal) && !reader.IsDBNull(ordinal))
			{
				userSetting.Branch_DatabaseId = reader.GetGuid(ordinal);
			}

		  return userSetting;
		}

		/// <summary>
		/// Gets a list of parameters.
		/// </summary>
		/// <param name="catalogDBObject">The database object used to obtain the parameter values.</param>
		/// <returns>
		/// A list SQL Parameters.
		/// </returns>
		public static IEnumerable<SqlParameter> InsertUpdateParameters(SqlCatalogDBObject catalogDBObject)
		{
      // Parameter names must match the stored procedure's parameter names. Id, GlobalRowIdentifier
      // and RowVersion are nullable, so a record without them can still be sent. Version, type,
      // build date, security and last-user values are not among these parameters.
      return new SqlParameter[]
      {
				// General Parameters
        SqlServerCrudHelper.CreateNullableParameter("ID", catalogDBObject.Id),
        SqlServerCrudHelper.CreateNullableParameter("GlobalRowIdentifier", catalogDBObject.GlobalRowIdentifier),
        SqlServerCrudHelper.CreateNullableParameter("RowVersion", catalogDBObject.RowVersion),
				
        // Database Object Specific
				SqlServerCrudHelper.CreateParameter("Name", catalogDBObject.Name),
				SqlServerCrudHelper.CreateParameter("IsDefault", catalogDBObject.IsDefault),
				SqlServerCrudHelper.CreateParameter("IsActive", catalogDBObject.IsActive),

				// Security Parameters
				SqlServerCrudHelper.CreateNullableParameter("Owner", catalogDBObject.Owner),

        // Branching Parameters
        SqlServerCrudHelper.CreateNullableParameter("Branch_DatabaseId", catalogDBObject.BranchDatabaseId),
        SqlServerCrudHelper.CreateNullableParameter("ParentBranchId", catalogDBObject.ParentBranchId)
      };
		}

    /// <summary>
    /// Gets a list of parameters used to update the Branch_DatabaseId and ParentBranchId.
    /// </summary>
    /// <param name="catalogDBObject">The Database Object used to obtain the parameter values.</param>
    /// <returns>A list SQL Parameters.</returns>
    public static IEnumerable<SqlParameter> BranchDatabaseUpdateParameters(SqlCatalogDBObject catalogDBObject)
    {
      // DatabaseID is sent as a plain parameter because this update targets an existing record.
      // The two branch values may be null for an object with no branch placement.
      return new SqlParameter[]
      {
        SqlServerCrudHelper.CreateParameter("DatabaseID", catalogDBObject.Id),

        // Branching Parameters
        SqlServerCrudHelper.CreateNullableParameter("Branch_DatabaseId", catalogDBObject.BranchDatabaseId),
        SqlServerCrudHelper.CreateNullableParameter("ParentBranchId", catalogDBObject.ParentBranchId)
      };
    }

    #endregion
  }
}
