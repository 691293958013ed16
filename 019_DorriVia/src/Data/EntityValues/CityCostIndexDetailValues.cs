using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
	/// <summary>
	/// Used to read the values returned from the CityCostIndexDetail database table.
	/// Used to bulk insert or update values to the CityCostIndexDetail database table.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
	internal sealed class CityCostIndexDetailValues
	{
		/// <summary>
		/// The name of the database table these values relate to.
		/// </summary>
		internal const string TableName = "CityCostIndexDetail";

		/// <summary>
		/// The database stored procedure used to bulk update the database with these values.
		/// </summary>
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_CityCostIndexDetail_BulkUpdate]";

		/// <summary>
		/// The database stored procedure used to bulk insert the database with these values.
		/// </summary>
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_CityCostIndexDetail_BulkInsert]";

		/// <summary>
		/// The name of the temporary input table parameter used by the bulk update and insert database stored procedures.
		/// </summary>
		internal const string BulkUpsertTableParameterName = "InputTable";

		/// <summary>
		/// The name of the CityCostIndexDetailId database column.
		/// </summary>
		internal const string CityCostIndexDetailIdColumnName = "CityCostIndexDetailId";

		/// <summary>
		/// The name of the CityCostIndexId database column.
		/// </summary>
		internal const string CityCostIndexIdColumnName = "CityCostIndexId";

		/// <summary>
		/// The name of the StartPhaseCode database column.
		/// </summary>
		internal const string StartPhaseCodeColumnName = "StartPhaseCode";

		/// <summary>
		/// The name of the EndPhaseCode database column.
		/// </summary>
		internal const string EndPhaseCodeColumnName = "EndPhaseCode";

		/// <summary>
		/// The name of the MatFactor database column.
		/// </summary>
		internal const string MatFactorColumnName = "MatFactor";

		/// <summary>
		/// The name of the LabFactor database column.
		/// </summary>
		internal const string LabFactorColumnName = "LabFactor";

		/// <summary>
		/// The name of the SubFactor database column.
		/// </summary>
		internal const string SubFactorColumnName = "SubFactor";

		/// <summary>
		/// The name of the EqpFactor database column.
		/// </summary>
		internal const string EqpFactorColumnName = "EqpFactor";

		/// <summary>
		/// The name of the OthFactor database column.
		/// </summary>
		internal const string OthFactorColumnName = "OthFactor";

		/// <summary>
		/// The name of the EqpProductivityFactor database column.
		/// </summary>
		internal const string EqpProductivityFactorColumnName = "EqpProductivityFactor";

		/// <summary>
		/// The name of the LabProductivityFactor database column.
		/// </summary>
		internal const string LabProductivityFactorColumnName = "LabProductivityFactor";

		/// <summary>
		/// The name of the EstimateId database column.
		/// </summary>
		internal const string EstimateIdColumnName = "EstimateId";

		/// <summary>
		/// The database statement used to retrieve all records from the database using an estimate details connection.
		/// </summary>
		internal const string EstimateDBSelectEstimateIdStatement = @"
SELECT
    [CityCostIndexDetailId],
    [CityCostIndexId],
    [StartPhaseCode],
    [EndPhaseCode],
    [MatFactor],
    [LabFactor],
    [SubFactor],
    [EqpFactor],
    [OthFactor],
    [EqpProductivityFactor],
    [LabProductivityFactor]
FROM
    [dbo].[CityCostIndexDetail]
WHERE
    [EstimateId] = @EstimateId ";

		/// <summary>
		/// The database statement used to retrieve a record from the database using an estimate details connection and using primary key.
		/// </summary>
		internal const string EstimateDBSelectEstimateIdCityCostIndexDetailIdStatement = @"
SELECT
    [CityCostIndexDetailId],
    [CityCostIndexId],
    [StartPhaseCode],
    [EndPhaseCode],
    [MatFactor],
    [LabFactor],
    [SubFactor],
    [EqpFactor],
    [OthFactor],
    [EqpProductivityFactor],
    [LabProductivityFactor]
FROM
    [dbo].[CityCostIndexDetail]
WHERE
    [EstimateId] = @EstimateId
    AND [CityCostIndexDetailId] = @CityCostIndexDetailId ";

		/// <summary>
		/// The database statement used to retrieve a record from the database using an estimate details connection and using CityCostIndex foreign key.
		/// </summary>
		internal const string EstimateDBSelectEstimateIdCityCostIndexIdStatement = @"
SELECT
    [CityCostIndexDetailId],
    [CityCostIndexId],
    [StartPhaseCode],
    [EndPhaseCode],
    [MatFactor],
    [LabFactor],
    [SubFactor],
    [EqpFactor],
    [OthFactor],
    [EqpProductivityFactor],
    [LabProductivityFactor]
FROM
    [dbo].[CityCostIndexDetail]
WHERE
    [EstimateId] = @EstimateId
    AND [CityCostIndexId] = @CityCostIndexId ";

		/// <summary>
		/// The database statement used to count the number of records in the database.
		/// </summary>
		internal const string EstimateDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[CityCostIndexDetail] WHERE [EstimateId] = @EstimateId";

		/// <summary>
		/// The database statement used to retrieve all records from the database.
		/// </summary>
		internal const string StandardDBSelectStatement = @"
SELECT
    [CityCostIndexDetailId],
    [CityCostIndexId],
    [StartPhaseCode],
    [EndPhaseCode],
    [MatFactor],
    [LabFactor],
    [SubFactor],
    [EqpFactor],
    [OthFactor],
    [EqpProductivityFactor],
    [LabProductivityFactor]
FROM
    [dbo].[CityCostIndexDetail] ";

		/// <summary>
		/// The database statement used to retrieve a record from the database using primary key.
		/// </summary>
		internal const string StandardDBSelectCityCostIndexDetailIdStatement = @"
SELECT
    [CityCostIndexDetailId],
    [CityCostIndexId],
    [StartPhaseCode],
    [EndPhaseCode],
    [MatFactor],
    [LabFactor],
    [SubFactor],
    [EqpFactor],
    [OthFactor],
    [EqpProductivityFactor],
    [LabProductivityFactor]
FROM
    [dbo].[CityCostIndexDetail]
WHERE
    [CityCostIndexDetailId] = @CityCostIndexDetailId ";

		/// <summary>
		/// The database statement used to retrieve a record from the database using CityCostIndex foreign key.
		/// </summary>
		internal const string StandardDBSelectCityCostIndexIdStatement = @"
SELECT
    [CityCostIndexDetailId],
    [CityCostIndexId],
    [StartPhaseCode],
    [EndPhaseCode],
    [MatFactor],
    [LabFactor],
    [SubFactor],
    [EqpFactor],
    [OthFactor],
    [EqpProductivityFactor],
    [LabProductivityFactor]
FROM
    [dbo].[CityCostIndexDetail]
WHERE
    [CityCostIndexId] = @CityCostIndexId ";

		/// <summary>
		/// The database statement used to count the number of records in the database.
		/// </summary>
		internal const string StandardDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[CityCostIndexDetail]";

		/// <summary>
		/// The value of the CityCostIndexDetailId database column.
		/// </summary>
		internal int Id = default(int);

		/// <summary>
		/// The value of the CityCostIndexId database column.
		/// </summary>
		internal int CityCostIndexId = default(int);

		/// <summary>
		/// The value of the StartPhaseCode database column.
		/// </summary>
		internal string StartPhaseCode = string.Empty;

		/// <summary>
		/// The value of the EndPhaseCode database column.
		/// </summary>
		internal string EndPhaseCode = string.Empty;

		/// <summary>
		/// The value of the MatFactor database column.
		/// </summary>
		internal double MatFactor = 1.0;

		/// <summary>
		/// The value of the LabFactor database column.
		/// </summary>
		internal double LabFactor = 1.0;

		/// <summary>
		/// The value of the SubFactor database column.
		/// </summary>
		internal double SubFactor = 1.0;

		/// <summary>
		/// The value of the EqpFactor database column.
		/// </summary>
		internal double EqpFactor = 1.0;

		/// <summary>
		/// The value of the OthFactor database column.
		/// </summary>
		internal double OthFactor = 1.0;

		/// <summary>
		/// The value of the EqpProductivityFactor database column.
		/// </summary>
		internal double EqpProductivityFactor = 1.0;

		/// <summary>
		/// The value of the LabProductivityFactor database column.
		/// </summary>
		internal double LabProductivityFactor = 1.0;

		/// <summary>
		/// Reads the current database row and returns all the column values from database into the returned values.
		/// Uses an estimate details connection.
		/// </summary>
		/// <param name="reader">The database reader to read the values from.</param>
		/// <returns>The values read from the database.</returns>
		internal static CityCostIndexDetailValues EstimateDBRead(IDataRecord reader)
		{
			// Columns are read by position, so this order must match the column list of the
			// EstimateDB select statements. Reordering either side silently swaps factor values or
			// makes a typed getter fail. TrimEnd drops trailing spaces, so a stored "0300   "
			// comes back as "0300", and ValuesEqual does not see padded and unpadded codes as
			// different.
			return new CityCostIndexDetailValues
			{
				Id = reader.GetInt32(0),
				CityCostIndexId = reader.GetInt32(1),
				StartPhaseCode = reader.GetString(2).TrimEnd(),
				EndPhaseCode = reader.GetString(3).TrimEnd(),
				MatFactor = reader.GetDouble(4),
				LabFactor = reader.GetDouble(5),
				SubFactor = reader.GetDouble(6),
				EqpFactor = reader.GetDouble(7),
				OthFactor = reader.GetDouble(8),
				EqpProductivityFactor = reader.GetDouble(9),
				LabProductivityFactor = reader.GetDouble(10)
			};
		}

		/// <summary>
		/// Reads the current database row and returns all the column values from database into the returned values.
		/// </summary>
		/// <param name="reader">The database reader to read the values from.</param>
		/// <returns>The values read from the database.</returns>
		internal static CityCostIndexDetailValues StandardDBRead(IDataRecord reader)
		{
			// Same positional layout as EstimateDBRead. The Standard select statements return the
			// same eleven columns in the same order, without EstimateId.
			return new CityCostIndexDetailValues
			{
				Id = reader.GetInt32(0),
				CityCostIndexId = reader.GetInt32(1),
				StartPhaseCode = reader.GetString(2).TrimEnd(),
				EndPhaseCode = reader.GetString(3).TrimEnd(),
				MatFactor = reader.GetDouble(4),
				LabFactor = reader.GetDouble(5),
				SubFactor = reader.GetDouble(6),
				EqpFactor = reader.GetDouble(7),
				OthFactor = reader.GetDouble(8),
				EqpProductivityFactor = reader.GetDouble(9),
				LabProductivityFactor = reader.GetDouble(10)
			};
		}

		/// <summary>
		/// Generates a database parameter collection to insert or update the values stored in this values to the database.
		/// Uses an estimate details connection.
		/// </summary>
		/// <param name="isInsert">
		/// True if insert parameters should be created and false if update parameters should be created.
		/// Insert parameters exclude the CityCostIndexDetailId column while update parameters include it.
		/// </param>
		/// <returns>A collection of parameters initialized with the current values.</returns>
		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			// The capacity only presizes the list: an insert adds 10 parameters and an update adds
			// 11.
			List<DbParameter> parameters = new List<DbParameter>(13);

			// Only updates carry the CityCostIndexDetailId key, and it goes first in the list.
			// Inserts leave it out entirely.
			if (!isInsert)
			{
				parameters.Add(ParameterHelper.CreateParameter(CityCostIndexDetailIdColumnName, Id));
			}

			parameters.Add(ParameterHelper.CreateParameter(CityCostIndexIdColumnName, CityCostIndexId));
			// The size 20 for both phase codes matches the MaxLength of the StartPhaseCode and
			// EndPhaseCode table-valued parameter columns, so change them together.
			parameters.Add(ParameterHelper.CreateParameter(StartPhaseCodeColumnName, StartPhaseCode, 20));
			parameters.Add(ParameterHelper.CreateParameter(EndPhaseCodeColumnName, EndPhaseCode, 20));
			parameters.Add(ParameterHelper.CreateParameter(MatFactorColumnName, MatFactor));
			parameters.Add(ParameterHelper.CreateParameter(LabFactorColumnName, LabFactor));
			parameters.Add(ParameterHelper.CreateParameter(SubFactorColumnName, SubFactor));
			parameters.Add(ParameterHelper.CreateParameter(EqpFactorColumnName, EqpFactor));
			parameters.Add(ParameterHelper.CreateParameter(OthFactorColumnName, OthFactor));
			parameters.Add(ParameterHelper.CreateParameter(EqpProductivityFactorColumnName, EqpProductivityFactor));
			parameters.Add(ParameterHelper.CreateParameter(LabProductivityFactorColumnName, LabProductivityFactor));

			return parameters;
		}

		/// <summary>
		/// Generates a database parameter collection to insert or update the values stored in this values to the database.
		/// </summary>
		/// <param name="isInsert">
		/// True if insert parameters should be created and false if update parameters should be created.
		/// Insert parameters exclude the CityCostIndexDetailId column while update parameters include it.
		/// </param>
		/// <returns>A collection of parameters initialized with the current values.</returns>
		internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
		{
			// Builds the same 10 or 11 parameters as EstimateDBCreateInsertUpdateParameters; keep
			// both lists identical when a column is added.
			List<DbParameter> parameters = new List<DbParameter>(13);

			if (!isInsert)
			{
				parameters.Add(ParameterHelper.CreateParameter(CityCostIndexDetailIdColumnName, Id));
			}

			parameters.Add(ParameterHelper.CreateParameter(CityCostIndexIdColumnName, CityCostIndexId));
			parameters.Add(ParameterHelper.CreateParameter(StartPhaseCodeColumnName, StartPhaseCode, 20));
			parameters.Add(ParameterHelper.CreateParameter(EndPhaseCodeColumnName, EndPhaseCode, 20));
			parameters.Add(ParameterHelper.CreateParameter(MatFactorColumnName, MatFactor));
			parameters.Add(ParameterHelper.CreateParameter(LabFactorColumnName, LabFactor));
			parameters.Add(ParameterHelper.CreateParameter(SubFactorColumnName, SubFactor));
			parameters.Add(ParameterHelper.CreateParameter(EqpFactorColumnName, EqpFactor));
			parameters.Add(ParameterHelper.CreateParameter(OthFactorColumnName, OthFactor));
			parameters.Add(ParameterHelper.CreateParameter(EqpProductivityFactorColumnName, EqpProductivityFactor));
			parameters.Add(ParameterHelper.CreateParameter(LabProductivityFactorColumnName, LabProductivityFactor));

			return parameters;
		}

		/// <summary>
		/// Creates a new, light weight, children-only copy of these entity values.
		/// </summary>
		/// <returns>A shallow copy of these values.</returns>
		internal CityCostIndexDetailValues ShallowCopy()
		{
			// Every field is an int, a double or an immutable string, so the shallow copy shares
			// nothing that can change under the original.
			return (CityCostIndexDetailValues)MemberwiseClone();
		}

		/// <summary>
		/// Generates a database parameter collection to upsert the values stored in this values to the database.
		/// Uses an estimate details connection.
		/// </summary>
		/// <returns>A collection of columns that represent this entity.</returns>
		internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			// Column order defines the row layout: EstimateDBAddTableValuedParameterRow supplies
			// values by position in exactly this order, starting with RowId. A phase code longer
			// than MaxLength 20 makes DataColumn reject the row as it is added, before anything
			// reaches the database.
			return new DataColumn[]
			{
				new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CityCostIndexDetailIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CityCostIndexIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(StartPhaseCodeColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 20 },
				new DataColumn(EndPhaseCodeColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 20 },
				new DataColumn(MatFactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(LabFactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(SubFactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(EqpFactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(OthFactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(EqpProductivityFactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(LabProductivityFactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 }
			};
		}

		/// <summary>
		/// Generates a database parameter collection to upsert the values stored in this values to the database.
		/// </summary>
		/// <returns>A collection of columns that represent this entity.</returns>
		internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
		{
			// Same layout as the EstimateDB columns; StandardDBAddTableValuedParameterRow depends
			// on this order.
			return new DataColumn[]
			{
				new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CityCostIndexDetailIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CityCostIndexIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(StartPhaseCodeColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 20 },
				new DataColumn(EndPhaseCodeColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 20 },
				new DataColumn(MatFactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(LabFactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(SubFactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(EqpFactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(OthFactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(EqpProductivityFactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(LabProductivityFactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 }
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
			// Unlike the insert parameters, the row always carries Id, so bulk insert rows still
			// hold a CityCostIndexDetailId value (0 unless it was set). rowId comes from the
			// caller and is not derived from Id.
			rows.Add(rowId, Id, CityCostIndexId, StartPhaseCode, EndPhaseCode, MatFactor, LabFactor, SubFactor, EqpFactor, OthFactor, EqpProductivityFactor, LabProductivityFactor);
		}

		/// <summary>
		/// Adds a table valued parameter row to the data row collection from the entity values.
		/// </summary>
		/// <param name="rowId">The row id of the new row.</param>
		/// <param name="rows">The collection to add the row value to.</param>
		internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			// Values are positional and must follow StandardDBCreateTableValuedParameterColumns:
			// 12 values for 12 columns.
			rows.Add(rowId, Id, CityCostIndexId, StartPhaseCode, EndPhaseCode, MatFactor, LabFactor, SubFactor, EqpFactor, OthFactor, EqpProductivityFactor, LabProductivityFactor);
		}

		/// <summary>
		/// Determines if the other object is equal to this object.
		/// </summary>
		/// <param name="other">The other object to compare with.</param>
		/// <returns>True if both objects have same values, otherwise false.</returns>
		internal bool ValuesEqual(CityCostIndexDetailValues other)
		{
			// A null other gives false, and the same instance gives true without comparing fields.
			// Strings compare ordinally and case-sensitively. The factors use double.Equals rather
			// than ==, so two NaN factors count as equal, while any rounding difference, such as
			// 0.1 + 0.2 against 0.3, counts as a change.
			return
				(ReferenceEquals(this, other)) ||
				(other != null &&
					Id == other.Id &&
					CityCostIndexId == other.CityCostIndexId &&
					StartPhaseCode == other.StartPhaseCode &&
					EndPhaseCode == other.EndPhaseCode &&
					MatFactor.Equals(other.MatFactor) &&
					LabFactor.Equals(other.LabFactor) &&
					SubFactor.Equals(other.SubFactor) &&
					EqpFactor.Equals(other.EqpFactor) &&
					OthFactor.Equals(other.OthFactor) &&
					EqpProductivityFactor.Equals(other.EqpProductivityFactor) &&
					LabProductivityFactor.Equals(other.LabProductivityFactor)
				);
		}
	}
}
