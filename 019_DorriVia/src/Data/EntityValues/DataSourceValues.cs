using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
	/// <summary>
    /// Entity Values Generator: 1.0.0.0
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class DataSourceValues
	{
		internal const string TableName = "DataSource";
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_DataSource_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_DataSource_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";
		internal const int MaximumDBNameLength = 128;
		internal const string DataSourceIdColumnName = "DataSourceId";
		internal const string GlobalDataSourceIdColumnName = "GlobalDataSourceId";
		internal const string IsActiveColumnName = "IsActive";
		internal const string EstimateIdColumnName = "EstimateId";
		internal const string DBNameColumnName = "DBName";
		internal const string EstimateDBSelectEstimateIdStatement = @"
SELECT
    [DataSourceId],
    [GlobalDataSourceId],
    [IsActive],
    [DBName]
FROM
    [dbo].[DataSource]
WHERE
    [EstimateId] = @EstimateId ";
		internal const string EstimateDBSelectEstimateIdDataSourceIdStatement = @"
SELECT
    [DataSourceId],
    [GlobalDataSourceId],
    [IsActive],
    [DBName]
FROM
    [dbo].[DataSource]
WHERE
    [EstimateId] = @EstimateId
    AND [DataSourceId] = @DataSourceId ";
		internal const string EstimateDBSelectEstimateIdGlobalDataSourceIdStatement = @"
SELECT
    [DataSourceId],
    [GlobalDataSourceId],
    [IsActive],
    [DBName]
FROM
    [dbo].[DataSource]
WHERE
    [EstimateId] = @EstimateId
    AND [GlobalDataSourceId] = @GlobalDataSourceId ";
		internal const string EstimateDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[DataSource] WHERE [EstimateId] = @EstimateId";
		internal int Id;
		internal System.Guid GlobalDataSourceId;
		internal bool IsActive;
		internal string DBName = string.Empty;

		internal static DataSourceValues EstimateDBRead(IDataRecord reader)
		{
			return new DataSourceValues{
				Id = reader.GetInt32(0),
				GlobalDataSourceId = reader.GetGuid(1),
				IsActive = reader.GetBoolean(2),
				DBName = reader.GetString(3).TrimEnd()
			};
		}

		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			var parameters = new List<DbParameter>(6);
			if (!isInsert)
			{
				parameters.Add(ParameterHelper.CreateParameter(DataSourceIdColumnName, Id));
			}
			parameters.Add(ParameterHelper.CreateParameter(GlobalDataSourceIdColumnName, GlobalDataSourceId));
			parameters.Add(ParameterHelper.CreateParameter(IsActiveColumnName, IsActive));
			parameters.Add(ParameterHelper.CreateParameter(DBNameColumnName, DBName, MaximumDBNameLength));
			return parameters;
		}

		internal DataSourceValues ShallowCopy()
		{
			return (DataSourceValues)this.MemberwiseClone();
		}

		internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			return new[]{
				new DataColumn("RowId" ,typeof(int)) {AllowDBNull = false, MaxLength = -1},
				new DataColumn(DataSourceIdColumnName ,typeof(int)) {AllowDBNull = false, MaxLength = -1},
				new DataColumn(GlobalDataSourceIdColumnName ,typeof(Guid)) {AllowDBNull = false, MaxLength = -1},
				new DataColumn(IsActiveColumnName ,typeof(bool)) {AllowDBNull = false, MaxLength = -1},
				new DataColumn(DBNameColumnName ,typeof(string)) {AllowDBNull = false, MaxLength = MaximumDBNameLength}
			};
		}

		internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			object[] values = {
				rowId,
				this.Id,
				this.GlobalDataSourceId,
				this.IsActive,
				this.DBName
			};
			rows.Add(values);
		}

		internal bool ValuesEqual(DataSourceValues other)
		{
			return ReferenceEquals(this, other) ||
			(
				other != null &&
				this.Id == other.Id &&
				this.GlobalDataSourceId == other.GlobalDataSourceId &&
				this.IsActive == other.IsActive &&
				this.DBName == other.DBName
			);
		}
	}
}
