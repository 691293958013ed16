using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;

namespace DorriVia.Data.EntityValues
{
	#region RateTableColumnHeading DB Table
	/// <summary>
	/// Values are the supported data fields of the RateTableColumnHeading table.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class RateTableColumnHeadingValues
	{
		#region Constants and Read

		internal const string TableName = "RateTableColumnHeading";

		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_RateTableColumnHeading_BulkUpdate]";

		internal const string BulkInsertStoredProcedureName = "[dbo].[est_RateTableColumnHeading_BulkInsert]";

		internal const string BulkUpsertTableParameterName = "InputTable";

		internal const int MaximumHeadingLength = 20;

		internal const string RateTableColumnHeadingIdColumnName = "RateTableColumnHeadingId";
		
		internal const string RateTableIdColumnName = "RateTableId";
		
		internal const string DisplayPositionColumnName = "DisplayPosition";
		
		internal const string HeadingColumnName = "Heading";
		
		internal const string BenefitNumberColumnName = "BenefitNumber";
		
		internal const string IsPercentColumnName = "IsPercent";
		
		internal const string DefaultHeadingCategoryColumnName = "DefaultHeadingCategory";

		internal const string EstimateIdColumnName = "EstimateId";

		#endregion // Constants and Read

		#region Estimate database

		internal const string EstimateDBSelectEstimateIdStatement = @"
SELECT
    [RateTableColumnHeadingId],
    [RateTableId],
    [DisplayPosition],
    [Heading],
    [BenefitNumber],
    [IsPercent],
    [DefaultHeadingCategory]
FROM
    [dbo].[RateTableColumnHeading]
WHERE
    [EstimateId] = @EstimateId ";
		
		internal const string EstimateDBSelectEstimateIdRateTableColumnHeadingIdStatement = @"
SELECT
    [RateTableColumnHeadingId],
    [RateTableId],
    [DisplayPosition],
    [Heading],
    [BenefitNumber],
    [IsPercent],
    [DefaultHeadingCategory]
FROM
    [dbo].[RateTableColumnHeading]
WHERE
    [EstimateId] = @EstimateId
    AND [RateTableColumnHeadingId] = @RateTableColumnHeadingId ";
		
		internal const string EstimateDBSelectEstimateIdRateTableIdDisplayPositionDefaultHeadingCategoryStatement = @"
SELECT
    [RateTableColumnHeadingId],
    [RateTableId],
    [DisplayPosition],
    [Heading],
    [BenefitNumber],
    [IsPercent],
    [DefaultHeadingCategory]
FROM
    [dbo].[RateTableColumnHeading]
WHERE
    [EstimateId] = @EstimateId
    AND [RateTableId] = @RateTableId
    AND [DisplayPosition] = @DisplayPosition
    AND [DefaultHeadingCategory] = @DefaultHeadingCategory ";
		
		internal const string EstimateDBSelectEstimateIdRateTableIdStatement = @"
SELECT
    [RateTableColumnHeadingId],
    [RateTableId],
    [DisplayPosition],
    [Heading],
    [BenefitNumber],
    [IsPercent],
    [DefaultHeadingCategory]
FROM
    [dbo].[RateTableColumnHeading]
WHERE
    [EstimateId] = @EstimateId
    AND [RateTableId] = @RateTableId ";
		
		internal const string EstimateDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[RateTableColumnHeading] WHERE [EstimateId] = @EstimateId";

		internal static RateTableColumnHeadingValues EstimateDBRead(IDataRecord reader)
		{
			RateTableColumnHeadingValues values = new RateTableColumnHeadingValues();
			values.Id = reader.GetInt32(0);
			if (!reader.IsDBNull(1))
			{
				values.RateTableId = reader.GetInt32(1);
			}
			values.DisplayPosition = reader.GetInt32(2);
			values.Heading = reader.GetString(3).TrimEnd();
			values.BenefitNumber = reader.GetInt32(4);
			values.IsPercent = reader.GetBoolean(5);
			values.DefaultHeadingCategory = reader.GetInt32(6);
			return values;
		}

		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			List<DbParameter> parameters = new List<DbParameter>(9);
			if (!isInsert)
			{
				parameters.Add(ParameterHelper.CreateParameter(
					RateTableColumnHeadingValues.RateTableColumnHeadingIdColumnName, this.Id));
			}
			parameters.Add(ParameterHelper.CreateNullableParameter(
				RateTableColumnHeadingValues.RateTableIdColumnName, this.RateTableId));
			parameters.Add(ParameterHelper.CreateParameter(
				RateTableColumnHeadingValues.DisplayPositionColumnName, this.DisplayPosition));
			parameters.Add(ParameterHelper.CreateParameter(
				RateTableColumnHeadingValues.HeadingColumnName, this.Heading, MaximumHeadingLength));
			parameters.Add(ParameterHelper.CreateParameter(
				RateTableColumnHeadingValues.BenefitNumberColumnName, this.BenefitNumber));
			parameters.Add(ParameterHelper.CreateParameter(
				RateTableColumnHeadingValues.IsPercentColumnName, this.IsPercent));
			parameters.Add(ParameterHelper.CreateParameter(
				RateTableColumnHeadingValues.DefaultHeadingCategoryColumnName, this.DefaultHeadingCategory));
			return parameters;
		}

		internal RateTableColumnHeadingValues ShallowCopy()
		{
			return (RateTableColumnHeadingValues)this.MemberwiseClone();
		}

		internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			DataColumn[] columns = new DataColumn[] {
				new DataColumn("RowId", typeof(int), null)
				{
					AllowDBNull = false,
					MaxLength = -1
				}, new DataColumn(RateTableColumnHeadingValues.RateTableColumnHeadingIdColumnName, typeof(int), null)
				{
					AllowDBNull = false,
					MaxLength = -1
				}, new DataColumn(RateTableColumnHeadingValues.RateTableIdColumnName, typeof(int), null)
				{
					AllowDBNull = true,
					MaxLength = -1
				}, new DataColumn(RateTableColumnHeadingValues.DisplayPositionColumnName, typeof(int), null)
				{
					AllowDBNull = false,
					MaxLength = -1
				}, new DataColumn(RateTableColumnHeadingValues.HeadingColumnName, typeof(string), null)
				{
					AllowDBNull = false,
					MaxLength = MaximumHeadingLength
				}, new DataColumn(RateTableColumnHeadingValues.BenefitNumberColumnName, typeof(int), null)
				{
					AllowDBNull = false,
					MaxLength = -1
				}, new DataColumn(RateTableColumnHeadingValues.IsPercentColumnName, typeof(bool), null)
				{
					AllowDBNull = false,
					MaxLength = -1
				}, new DataColumn(RateTableColumnHeadingValues.DefaultHeadingCategoryColumnName, typeof(int), null)
				{
					AllowDBNull = false,
					MaxLength = -1
				}
			};
			return columns;
		}

		internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(new object[] { 
				rowId,
 Id,
 ParameterHelper.GetNullableRowParameter(RateTableId),
 DisplayPosition,
 Heading,
 BenefitNumber,
 IsPercent,
 DefaultHeadingCategory });
		}

		#endregion Estimate database



		#region Standard database

		#region Select

		internal const string StandardDBSelectStatement = @"
SELECT
    [RateTableColumnHeadingId],
    [RateTableId],
    [DisplayPosition],
    [Heading],
    [BenefitNumber],
    [IsPercent],
    [DefaultHeadingCategory]
FROM
    [dbo].[RateTableColumnHeading] ";
		
		internal const string StandardDBSelectRateTableColumnHeadingIdStatement = @"
SELECT
    [RateTableColumnHeadingId],
    [RateTableId],
    [DisplayPosition],
    [Heading],
    [BenefitNumber],
    [IsPercent],
    [DefaultHeadingCategory]
FROM
    [dbo].[RateTableColumnHeading]
WHERE
    [RateTableColumnHeadingId] = @RateTableColumnHeadingId ";
		
		internal const string StandardDBSelectRateTableIdDisplayPositionDefaultHeadingCategoryStatement = @"
SELECT
    [RateTableColumnHeadingId],
    [RateTableId],
    [DisplayPosition],
    [Heading],
    [BenefitNumber],
    [IsPercent],
    [DefaultHeadingCategory]
FROM
    [dbo].[RateTableColumnHeading]
WHERE
    [RateTableId] = @RateTableId
    AND [DisplayPosition] = @DisplayPosition
    AND [DefaultHeadingCategory] = @DefaultHeadingCategory ";
		
		internal const string StandardDBSelectRateTableIdStatement = @"
SELECT
    [RateTableColumnHeadingId],
    [RateTableId],
    [DisplayPosition],
    [Heading],
    [BenefitNumber],
    [IsPercent],
    [DefaultHeadingCategory]
FROM
    [dbo].[RateTableColumnHeading]
WHERE
    [RateTableId] = @RateTableId ";
		
		internal const string StandardDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[RateTableColumnHeading]";

		internal static RateTableColumnHeadingValues StandardDBRead(IDataRecord reader)
		{
			RateTableColumnHeadingValues values = new RateTableColumnHeadingValues();
			values.Id = reader.GetInt32(0);
			if (!reader.IsDBNull(1))
			{
				values.RateTableId = reader.GetInt32(1);
			}
			values.DisplayPosition = reader.GetInt32(2);
			values.Heading = reader.GetString(3).TrimEnd();
			values.BenefitNumber = reader.GetInt32(4);
			values.IsPercent = reader.GetBoolean(5);
			values.DefaultHeadingCategory = reader.GetInt32(6);
			return values;
		}

		#endregion Select


		#region Insert, Update

		internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
		{
			List<DbParameter> parameters = new List<DbParameter>(9);
			if (!isInsert)
			{
				parameters.Add(ParameterHelper.CreateParameter(
					RateTableColumnHeadingValues.RateTableColumnHeadingIdColumnName, this.Id));
			}
			parameters.Add(ParameterHelper.CreateNullableParameter(
				RateTableColumnHeadingValues.RateTableIdColumnName, this.RateTableId));
			parameters.Add(ParameterHelper.CreateParameter(
				RateTableColumnHeadingValues.DisplayPositionColumnName, this.DisplayPosition));
			parameters.Add(ParameterHelper.CreateParameter(
				RateTableColumnHeadingValues.HeadingColumnName, this.Heading, MaximumHeadingLength));
			parameters.Add(ParameterHelper.CreateParameter(
				RateTableColumnHeadingValues.BenefitNumberColumnName, this.BenefitNumber));
			parameters.Add(ParameterHelper.CreateParameter(
				RateTableColumnHeadingValues.IsPercentColumnName, this.IsPercent));
			parameters.Add(ParameterHelper.CreateParameter(
				RateTableColumnHeadingValues.DefaultHeadingCategoryColumnName, this.DefaultHeadingCategory));
			return parameters;
		}
		#endregion Insert, Update

		#region Bulk Upsert


		internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
		{
			DataColumn[] columns = new DataColumn[] {
				new DataColumn("RowId", typeof(int), null)
				{
					AllowDBNull = false,
					MaxLength = -1
				}, new DataColumn(RateTableColumnHeadingValues.RateTableColumnHeadingIdColumnName, typeof(int), null)
				{
					AllowDBNull = false,
					MaxLength = -1
				}, new DataColumn(RateTableColumnHeadingValues.RateTableIdColumnName, typeof(int), null)
				{
					AllowDBNull = true,
					MaxLength = -1
				}, new DataColumn(RateTableColumnHeadingValues.DisplayPositionColumnName, typeof(int), null)
				{
					AllowDBNull = false,
					MaxLength = -1
				}, new DataColumn(RateTableColumnHeadingValues.HeadingColumnName, typeof(string), null)
				{
					AllowDBNull = false,
					MaxLength = MaximumHeadingLength
				}, new DataColumn(RateTableColumnHeadingValues.BenefitNumberColumnName, typeof(int), null)
				{
					AllowDBNull = false,
					MaxLength = -1
				}, new DataColumn(RateTableColumnHeadingValues.IsPercentColumnName, typeof(bool), null)
				{
					AllowDBNull = false,
					MaxLength = -1
				}, new DataColumn(RateTableColumnHeadingValues.DefaultHeadingCategoryColumnName, typeof(int), null)
				{
					AllowDBNull = false,
					MaxLength = -1
				}
			};
			return columns;
		}

		internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(new object[] { 
				rowId,
 Id,
 ParameterHelper.GetNullableRowParameter(RateTableId),
 DisplayPosition,
 Heading,
 BenefitNumber,
 IsPercent,
 DefaultHeadingCategory });
		}

		#endregion Bulk Upsert

		#endregion Standard database



		#region ValuesEqual

		internal bool ValuesEqual(RateTableColumnHeadingValues other)
		{
			if (this == other) return true;
			return other != null
				&& this.Id.Equals(other.Id)
				&& this.RateTableId.Equals(other.RateTableId)
				&& this.DisplayPosition.Equals(other.DisplayPosition)
				&& this.Heading == other.Heading
				&& this.BenefitNumber.Equals(other.BenefitNumber)
				&& this.IsPercent.Equals(other.IsPercent)
				&& this.DefaultHeadingCategory.Equals(other.DefaultHeadingCategory);
		}

		#endregion ValuesEqual
		internal int Id;
		internal int RateTableId;
		internal int DisplayPosition;
		internal string Heading = string.Empty;
		internal int BenefitNumber;
		internal bool IsPercent;
		internal int DefaultHeadingCategory;
	}
	#endregion RateTableColumnHeading DB Table
}
