namespace DorriVia.Data.EntityValues
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Represents one row from the [dbo].[WbsDefinition] database table.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class WbsDefinitionValues
    {
        #region Table, Column, and SQL definitions.

        internal const string TableName = "WbsDefinition";
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_WbsDefinition_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_WbsDefinition_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";
        internal const int MaximumDescriptionLength = 20;
        internal const string WbsDefinitionIdColumnName = "WbsDefinitionId";
        internal const string WbsIndexColumnName = "WbsIndex";
        internal const string DescriptionColumnName = "Description";
        internal const string SizeColumnName = "Size";
        internal const string WbsTypeColumnName = "WbsType";
        internal const string UnitNameColumnName = "UnitName";
        internal const string EstimateIdColumnName = "EstimateId";

        // Select fields where EstimateId
        internal const string EstimateDBSelectEstimateIdStatement = @"
SELECT
    [WbsDefinitionId],
    [WbsIndex],
    [Description],
    [Size],
    [WbsType],
    [UnitName]
FROM
    [dbo].[WbsDefinition]
WHERE
    [EstimateId] = @EstimateId ";

        // Select fields where EstimateId, WbsDefinitionId
        internal const string EstimateDBSelectEstimateIdWbsDefinitionIdStatement = @"
SELECT
    [WbsDefinitionId],
    [WbsIndex],
    [Description],
    [Size],
    [WbsType],
    [UnitName]
FROM
    [dbo].[WbsDefinition]
WHERE
    [EstimateId] = @EstimateId
    AND [WbsDefinitionId] = @WbsDefinitionId ";

        // Select fields where EstimateId, WbsIndex
        internal const string EstimateDBSelectEstimateIdWbsIndexStatement = @"
SELECT
    [WbsDefinitionId],
    [WbsIndex],
    [Description],
    [Size],
    [WbsType],
    [UnitName]
FROM
    [dbo].[WbsDefinition]
WHERE
    [EstimateId] = @EstimateId
    AND [WbsIndex] = @WbsIndex ";

        internal const string EstimateDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[WbsDefinition] WHERE [EstimateId] = @EstimateId";

        internal const string StandardDBSelectStatement = @"
SELECT
    [WbsDefinitionId],
    [WbsIndex],
    [Description],
    [Size],
    [WbsType],
    [UnitName]
FROM
    [dbo].[WbsDefinition] ";

        internal const string StandardDBSelectWbsDefinitionIdStatement = @"
SELECT
    [WbsDefinitionId],
    [WbsIndex],
    [Description],
    [Size],
    [WbsType],
    [UnitName]
FROM
    [dbo].[WbsDefinition]
WHERE
    [WbsDefinitionId] = @WbsDefinitionId ";

        internal const string StandardDBSelectWbsIndexStatement = @"
SELECT
    [WbsDefinitionId],
    [WbsIndex],
    [Description],
    [Size],
    [WbsType],
    [UnitName]
FROM
    [dbo].[WbsDefinition]
WHERE
    [WbsIndex] = @WbsIndex ";

        internal const string StandardDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[WbsDefinition]";


        #endregion

        internal int Id;
        internal int WbsIndex = 0;
        internal string Description = string.Empty;
        internal int Size = 0;
        internal string WbsType = string.Empty;
        internal string UnitName = string.Empty;

        #region Estimate queries with EstimateId

        /// <summary>
        /// Read one row of data from the [dbo].[WbsDefinition] database table.
        /// </summary>
        internal static WbsDefinitionValues EstimateDBRead(IDataRecord reader)
        {
            WbsDefinitionValues entityValues = new WbsDefinitionValues();
            entityValues.Id = reader.GetInt32(0);
            entityValues.WbsIndex = reader.GetInt32(1);
            entityValues.Description = reader.GetString(2).TrimEnd();
            entityValues.Size = reader.GetInt32(3);
            entityValues.WbsType = reader.GetString(4).TrimEnd();
            if (!reader.IsDBNull(5))
            {
                entityValues.UnitName = reader.GetString(5).TrimEnd();
            }

            return entityValues;
        }

        #endregion

        #region Standard Methods

        /// <summary>
        /// Read one row of data from the [dbo].[WbsDefinition] database table.
        /// </summary>
        internal static WbsDefinitionValues StandardDBRead(IDataRecord reader)
        {
            WbsDefinitionValues entityValues = new WbsDefinitionValues();
            entityValues.Id = reader.GetInt32(0);
            entityValues.WbsIndex = reader.GetInt32(1);
            entityValues.Description = reader.GetString(2).TrimEnd();
            entityValues.Size = reader.GetInt32(3);
            entityValues.WbsType = reader.GetString(4).TrimEnd();
            if (!reader.IsDBNull(5))
            {
                entityValues.UnitName = reader.GetString(5).TrimEnd();
            }

            return entityValues;
        }

        #endregion

        #region Standard Methods with EstimateId

        /// <summary>
        /// Get the parameters for an Insert or Update command from the SHALLOW object value.
        /// </summary>
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(8);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(WbsDefinitionIdColumnName, this.Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(WbsIndexColumnName, this.WbsIndex));
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, this.Description, MaximumDescriptionLength));
            parameters.Add(ParameterHelper.CreateParameter(SizeColumnName, this.Size));
            parameters.Add(ParameterHelper.CreateParameter(WbsTypeColumnName, this.WbsType, 1));
            parameters.Add(ParameterHelper.CreateNullableParameter(UnitNameColumnName, this.UnitName, 8));

            return parameters;
        }

        #endregion

        #region Standard Methods

        /// <summary>
        /// Get the parameters for an Insert or Update command from the SHALLOW object value.
        /// </summary>
        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(8);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(WbsDefinitionIdColumnName, this.Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(WbsIndexColumnName, this.WbsIndex));
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, this.Description, MaximumDescriptionLength));
            parameters.Add(ParameterHelper.CreateParameter(SizeColumnName, this.Size));
            parameters.Add(ParameterHelper.CreateParameter(WbsTypeColumnName, this.WbsType, 1));
            parameters.Add(ParameterHelper.CreateNullableParameter(UnitNameColumnName, this.UnitName, 8));

            return parameters;
        }

        internal WbsDefinitionValues ShallowCopy()
        {
            return (WbsDefinitionValues)this.MemberwiseClone();
        }

        #endregion

        #region Bulk Update, Bulk Insert

        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(WbsDefinitionIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(WbsIndexColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(DescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength }
                , new DataColumn(SizeColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(WbsTypeColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 1 }
                , new DataColumn(UnitNameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 8 } };
        }

        internal static DataColumn[] MultiEstimateCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(EstimateIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(WbsDefinitionIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(WbsIndexColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(DescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength }
                , new DataColumn(SizeColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(WbsTypeColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 1 }
                , new DataColumn(UnitNameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 8 } };
        }

        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(WbsDefinitionIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(WbsIndexColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(DescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength }
                , new DataColumn(SizeColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(WbsTypeColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 1 }
                , new DataColumn(UnitNameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 8 } };
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(new object[]
            {
                rowId
                , this.Id
                ,  this.WbsIndex
                ,  this.Description
                ,  this.Size
                ,  this.WbsType
                ,  ParameterHelper.GetNullableRowParameter(this.UnitName)
            });
        }

        internal void MultiEstimateAddTableValuedParameterRow(int rowId, int estimateId, DataRowCollection rows)
        {
            rows.Add(new object[]
            {
                rowId
                , estimateId
                , this.Id
                ,  this.WbsIndex
                ,  this.Description
                ,  this.Size
                ,  this.WbsType
                ,  ParameterHelper.GetNullableRowParameter(this.UnitName)
            });
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(new object[]
            {
                rowId
                , this.Id
                ,  this.WbsIndex
                ,  this.Description
                ,  this.Size
                ,  this.WbsType
                ,  ParameterHelper.GetNullableRowParameter(this.UnitName)
            });
        }

        internal bool ValuesEqual(WbsDefinitionValues other)
        {
            return ReferenceEquals(this, other)
                || (other != null
                    && this.Id == other.Id
                    && this.WbsIndex == other.WbsIndex
                    && this.Description == other.Description
                    && this.Size == other.Size
                    && this.WbsType == other.WbsType
                    && this.UnitName == other.UnitName);
        }

        #endregion
    }
}
