using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
	/// <summary>
	/// Used to read the values returned from the CityCostIndex database table.
	/// Used to bulk insert or update values to the CityCostIndex database table.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
	internal sealed class CityCostIndexValues
	{
		/// <summary>
		/// The name of the database table these values relate to.
		/// </summary>
		internal const string TableName = "CityCostIndex";

		/// <summary>
		/// The database stored procedure used to bulk update the database with these values.
		/// </summary>
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_CityCostIndex_BulkUpdate]";

		/// <summary>
		/// The database stored procedure used to bulk insert the database with these values.
		/// </summary>
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_CityCostIndex_BulkInsert]";

		/// <summary>
		/// The name of the temporary input table parameter used by the bulk update and insert database stored procedures.
		/// </summary>
		internal const string BulkUpsertTableParameterName = "InputTable";

		/// <summary>
		/// The maximum length for the City database column.
		/// </summary>
		internal const int MaximumCityLength = 60;

		/// <summary>
		/// The maximum length for the Description database column.
		/// </summary>
		internal const int MaximumDescriptionLength = 70;

		/// <summary>
		/// The name of the CityCostIndexId database column.
		/// </summary>
		internal const string CityCostIndexIdColumnName = "CityCostIndexId";

		/// <summary>
		/// The name of the Status database column.
		/// </summary>
		internal const string StatusColumnName = "Status";

		/// <summary>
		/// The name of the City database column.
		/// </summary>
		internal const string CityColumnName = "City";

		/// <summary>
		/// The name of the Note database column.
		/// </summary>
		internal const string NoteColumnName = "Note";

		/// <summary>
		/// The name of the Description database column.
		/// </summary>
		internal const string DescriptionColumnName = "Description";

		/// <summary>
		/// The name of the EstimateId database column.
		/// </summary>
		internal const string EstimateIdColumnName = "EstimateId";

		/// <summary>
		/// The database statement used to retrieve all records from the database using an estimate details connection.
		/// </summary>
		internal const string EstimateDBSelectEstimateIdStatement = @"
SELECT
    [CityCostIndexId],
    [Status],
    [City],
    [Note],
    [Description]
FROM
    [dbo].[CityCostIndex]
WHERE
    [EstimateId] = @EstimateId ";

		/// <summary>
		/// The database statement used to retrieve a record from the database using an estimate details connection and using primary key.
		/// </summary>
		internal const string EstimateDBSelectEstimateIdCityCostIndexIdStatement = @"
SELECT
    [CityCostIndexId],
    [Status],
    [City],
    [Note],
    [Description]
FROM
    [dbo].[CityCostIndex]
WHERE
    [EstimateId] = @EstimateId
    AND [CityCostIndexId] = @CityCostIndexId ";

		/// <summary>
		/// The database statement used to retrieve a record from the database using an estimate details connection and using alternate key.
		/// </summary>
		internal const string EstimateDBSelectEstimateIdCityStatement = @"
SELECT
    [CityCostIndexId],
    [Status],
    [City],
    [Note],
    [Description]
FROM
    [dbo].[CityCostIndex]
WHERE
    [EstimateId] = @EstimateId
    AND [City] = @City ";

		/// <summary>
		/// The database statement used to count the number of records in the database.
		/// </summary>
		internal const string EstimateDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[CityCostIndex] WHERE [EstimateId] = @EstimateId";

		/// <summary>
		/// The database statement used to retrieve all records from the database.
		/// </summary>
		internal const string StandardDBSelectStatement = @"
SELECT
    [CityCostIndexId],
    [Status],
    [City],
    [Note],
    [Description]
FROM
    [dbo].[CityCostIndex] ";

		/// <summary>
		/// The database statement used to retrieve a record from the database using primary key.
		/// </summary>
		internal const string StandardDBSelectCityCostIndexIdStatement = @"
SELECT
    [CityCostIndexId],
    [Status],
    [City],
    [Note],
    [Description]
FROM
    [dbo].[CityCostIndex]
WHERE
    [CityCostIndexId] = @CityCostIndexId ";

		/// <summary>
		/// The database statement used to retrieve a record from the database using alternate key.
		/// </summary>
		internal const string StandardDBSelectStatusCityStatement = @"
SELECT
    [CityCostIndexId],
    [Status],
    [City],
    [Note],
    [Description]
FROM
    [dbo].[CityCostIndex]
WHERE
    [Status] = @Status
    AND [City] = @City ";

		/// <summary>
		/// The database statement used to count the number of records in the database.
		/// </summary>
		internal const string StandardDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[CityCostIndex]";

		/// <summary>
		/// The value of the CityCostIndexId database column.
		/// </summary>
		internal int Id = default(int);

		/// <summary>
		/// The value of the Status database column.
		/// </summary>
		internal int Status = default(int);

		/// <summary>
		/// The value of the City database column.
		/// </summary>
		internal string City = string.Empty;

		/// <summary>
		/// The value of the Note database column.
		/// </summary>
		internal string Note = string.Empty;

		/// <summary>
		/// The value of the Description database column.
		/// </summary>
		internal string Description = string.Empty;

		/// <summary>
		/// Reads the current database row and returns all the column values from database into the returned values.
		/// Uses an estimate details connection.
		/// </summary>
		/// <param name="reader">The database reader to read the values from.</param>
		/// <returns>The values read from the database.</returns>
		internal static CityCostIndexValues EstimateDBRead(IDataRecord reader)
		{
			// Read by position in the order of the EstimateDB select statements: Id, Status, City,
			// Note, Description. All three strings are end-trimmed, so a stored City of "North  "
			// reads as "North".
			return new CityCostIndexValues
			{
				Id = reader.GetInt32(0),
				Status = reader.GetInt32(1),
				City = reader.GetString(2).TrimEnd(),
				Note = reader.GetString(3).TrimEnd(),
				Description = reader.GetString(4).TrimEnd()
			};
		}

		/// <summary>
		/// Reads the current database row and returns all the column values from database into the returned values.
		/// </summary>
		/// <param name="reader">The database reader to read the values from.</param>
		/// <returns>The values read from the database.</returns>
		internal static CityCostIndexValues StandardDBRead(IDataRecord reader)
		{
			// Same positional layout as EstimateDBRead. The Standard select statements return the
			// same five columns without EstimateId.
			return new CityCostIndexValues
			{
				Id = reader.GetInt32(0),
				Status = reader.GetInt32(1),
				City = reader.GetString(2).TrimEnd(),
				Note = reader.GetString(3).TrimEnd(),
				Description = reader.GetString(4).TrimEnd()
			};
		}

		/// <summary>
		/// Generates a database parameter collection to insert or update the values stored in this values to the database.
		/// Uses an estimate details connection.
		/// </summary>
		/// <param name="isInsert">
		/// True if insert parameters should be created and false if update parameters should be created.
		/// Insert parameters exclude the CityCostIndexId column while update parameters include it.
		/// </param>
		/// <returns>A collection of parameters initialized with the current values.</returns>
		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			// The capacity only presizes the list: an insert adds 4 parameters and an update adds
			// 5.
			List<DbParameter> parameters = new List<DbParameter>(7);

			// Only updates carry the CityCostIndexId key, placed first; inserts omit it.
			if (!isInsert)
			{
				parameters.Add(ParameterHelper.CreateParameter(CityCostIndexIdColumnName, Id));
			}

			parameters.Add(ParameterHelper.CreateParameter(StatusColumnName, Status));
			// MaximumCityLength (60) and MaximumDescriptionLength (70) are shared with the
			// table-valued parameter columns. Changing a constant changes both the parameter size
			// and the bulk row limit.
			parameters.Add(ParameterHelper.CreateParameter(CityColumnName, City, MaximumCityLength));
			// Note passes -1 where City and Description pass their maximum length, matching
			// MaxLength -1 on the Note table-valued parameter column.
			parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
			parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength));

			return parameters;
		}

		/// <summary>
		/// Generates a database parameter collection to insert or update the values stored in this values to the database.
		/// </summary>
		/// <param name="isInsert">
		/// True if insert parameters should be created and false if update parameters should be created.
		/// Insert parameters exclude the CityCostIndexId column while update parameters include it.
		/// </param>
		/// <returns>A collection of parameters initialized with the current values.</returns>
		internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
		{
			// Must build the same list as EstimateDBCreateInsertUpdateParameters, with the key
			// first and only for updates.
			List<DbParameter> parameters = new List<DbParameter>(7);

			if (!isInsert)
			{
				parameters.Add(ParameterHelper.CreateParameter(CityCostIndexIdColumnName, Id));
			}

			parameters.Add(ParameterHelper.CreateParameter(StatusColumnName, Status));
			parameters.Add(ParameterHelper.CreateParameter(CityColumnName, City, MaximumCityLength));
			parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
			parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength));

			return parameters;
		}

		/// <summary>
		/// Creates a new, light weight, children-only copy of these entity values.
		/// </summary>
		/// <returns>A shallow copy of these values.</returns>
		internal CityCostIndexValues ShallowCopy()
		{
			// All fields are ints or immutable strings, so the copy can be changed without
			// affecting the original.
			return (CityCostIndexValues)MemberwiseClone();
		}

		/// <summary>
		/// Generates a database parameter collection to upsert the values stored in this values to the database.
		/// Uses an estimate details connection.
		/// </summary>
		/// <returns>A collection of columns that represent this entity.</returns>
		internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			// Order defines the row layout filled by position in
			// EstimateDBAddTableValuedParameterRow. DataColumn rejects a City over 60 or a
			// Description over 70 characters as the row is added; Note has no limit.
			return new DataColumn[]
			{
				new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CityCostIndexIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(StatusColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CityColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumCityLength },
				new DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(DescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength }
			};
		}

		/// <summary>
		/// Generates a database parameter collection to upsert the values stored in this values to the database.
		/// </summary>
		/// <returns>A collection of columns that represent this entity.</returns>
		internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
		{
			// Same layout and limits as the EstimateDB columns;
			// StandardDBAddTableValuedParameterRow depends on this order.
			return new DataColumn[]
			{
				new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CityCostIndexIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(StatusColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CityColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumCityLength },
				new DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(DescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength }
			};
		}

		/// <summary>
		/// Adds a table valued parameter row to the data row collection from the entity values.
		/// Uses an estimate details connection.
		/// </summary>
		/// <param name="rowId">The row id of the new row.</param>
		/// <param name="rows">The collection to add the row value to.</param>
		internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			// Six positional values for six columns; Id is included even for bulk inserts.
			rows.Add(rowId, Id, Status, City, Note, Description);
		}

		/// <summary>
		/// Adds a table valued parameter row to the data row collection from the entity values.
		/// </summary>
		/// <param name="rowId">The row id of the new row.</param>
		/// <param name="rows">The collection to add the row value to.</param>
		internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(rowId, Id, Status, City, Note, Description);
		}

		/// <summary>
		/// Determines if the other object is equal to this object.
		/// </summary>
		/// <param name="other">The other object to compare with.</param>
		/// <returns>True if both objects have same values, otherwise false.</returns>
		internal bool ValuesEqual(CityCostIndexValues other)
		{
			// A null other gives false and the same instance gives true. String comparisons are
			// ordinal and case-sensitive, so "north" and "North" differ, as do text with and
			// without trailing spaces.
			return
				(ReferenceEquals(this, other)) ||
				(other != null &&
					Id == other.Id &&
					Status == other.Status &&
					City == other.City &&
					Note == other.Note &&
					Description == other.Description
				);
		}
	}
}
