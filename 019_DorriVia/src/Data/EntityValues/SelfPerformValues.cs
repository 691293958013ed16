using System;
using System.CodeDom.Compiler;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
	[GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class SelfPerformValues
	{
		#region Table Names
		internal const string TableName = "SelfPerform";
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_SelfPerform_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_SelfPerform_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";
		#endregion
		#region Maximum Value Lengths
		internal const int MaximumSelfPerformCategoriesLength = 5;
		internal const int MaximumLabUnitLength = 4;
		internal const int MaximumLabCurrencyAbbrevLength = 3;
		internal const int MaximumLabCurrencyConvFactorLength = 10;
		internal const int MaximumMatUnitLength = 4;
		internal const int MaximumMatCurrencyAbbrevLength = 3;
		internal const int MaximumMatCurrencyConversionFactorLength = 10;
		internal const int MaximumSubUnitLength = 4;
		internal const int MaximumSubCurrencyAbbrevLength = 3;
		internal const int MaximumSubCurrencyConversionFactorLength = 10;
		internal const int MaximumEqpUnitLength = 4;
		internal const int MaximumEqpCurrencyAbbrevLength = 3;
		internal const int MaximumEqpCurrencyConversionFactorLength = 10;
		internal const int MaximumOthUnitLength = 4;
		internal const int MaximumOthCurrencyAbbrevLength = 3;
		internal const int MaximumOthCurrencyConversionFactorLength = 10;
		#endregion
		#region Column Names
		internal const string SelfPerformIdColumnName = "SelfPerformId";
		internal const string ItemIdColumnName = "ItemId";
		internal const string SelfPerformCategoriesColumnName = "SelfPerformCategories";
		internal const string LabProductivityColumnName = "LabProductivity";
		internal const string LabPriceColumnName = "LabPrice";
		internal const string LabAmountColumnName = "LabAmount";
		internal const string LabLumpColumnName = "LabLump";
		internal const string LabMultDivColumnName = "LabMultDiv";
		internal const string LabUnitColumnName = "LabUnit";
		internal const string LabCurrencyAbbrevColumnName = "LabCurrencyAbbrev";
		internal const string LabCurrencyConvFactorColumnName = "LabCurrencyConvFactor";
		internal const string LabCurrencyPriceColumnName = "LabCurrencyPrice";
		internal const string LabCurrencyAmountColumnName = "LabCurrencyAmount";
		internal const string IsLabForeignCurrencyControlColumnName = "IsLabForeignCurrencyControl";
		internal const string MatProductivityColumnName = "MatProductivity";
		internal const string MatPriceColumnName = "MatPrice";
		internal const string MatAmountColumnName = "MatAmount";
		internal const string MatLumpColumnName = "MatLump";
		internal const string MatMultDivColumnName = "MatMultDiv";
		internal const string MatUnitColumnName = "MatUnit";
		internal const string MatCurrencyAbbrevColumnName = "MatCurrencyAbbrev";
		internal const string MatCurrencyConversionFactorColumnName = "MatCurrencyConversionFactor";
		internal const string MatCurrencyPriceColumnName = "MatCurrencyPrice";
		internal const string MatCurrencyAmountColumnName = "MatCurrencyAmount";
		internal const string IsMatForeignCurrencyControlColumnName = "IsMatForeignCurrencyControl";
		internal const string SubProductivityColumnName = "SubProductivity";
		internal const string SubPriceColumnName = "SubPrice";
		internal const string SubAmountColumnName = "SubAmount";
		internal const string SubLumpColumnName = "SubLump";
		internal const string SubMultDivColumnName = "SubMultDiv";
		internal const string SubUnitColumnName = "SubUnit";
		internal const string SubCurrencyAbbrevColumnName = "SubCurrencyAbbrev";
		internal const string SubCurrencyConversionFactorColumnName = "SubCurrencyConversionFactor";
		internal const string SubCurrencyPriceColumnName = "SubCurrencyPrice";
		internal const string SubCurrencyAmountColumnName = "SubCurrencyAmount";
		internal const string IsSubForeignCurrencyControlColumnName = "IsSubForeignCurrencyControl";
		internal const string EqpProductivityColumnName = "EqpProductivity";
		internal const string EqpPriceColumnName = "EqpPrice";
		internal const string EqpAmountColumnName = "EqpAmount";
		internal const string EqpLumpColumnName = "EqpLump";
		internal const string EqpMultDivColumnName = "EqpMultDiv";
		internal const string EqpUnitColumnName = "EqpUnit";
		internal const string EqpCurrencyAbbrevColumnName = "EqpCurrencyAbbrev";
		internal const string EqpCurrencyConversionFactorColumnName = "EqpCurrencyConversionFactor";
		internal const string EqpCurrencyPriceColumnName = "EqpCurrencyPrice";
		internal const string EqpCurrencyAmountColumnName = "EqpCurrencyAmount";
		internal const string IsEqpForeignCurrencyControlColumnName = "IsEqpForeignCurrencyControl";
		internal const string OthProductivityColumnName = "OthProductivity";
		internal const string OthPriceColumnName = "OthPrice";
		internal const string OthAmountColumnName = "OthAmount";
		internal const string OthLumpColumnName = "OthLump";
		internal const string OthMultDivColumnName = "OthMultDiv";
		internal const string OthUnitColumnName = "OthUnit";
		internal const string OthCurrencyAbbrevColumnName = "OthCurrencyAbbrev";
		internal const string OthCurrencyConversionFactorColumnName = "OthCurrencyConversionFactor";
		internal const string OthCurrencyPriceColumnName = "OthCurrencyPrice";
		internal const string OthCurrencyAmountColumnName = "OthCurrencyAmount";
		internal const string IsOthForeignCurrencyControlColumnName = "IsOthForeignCurrencyControl";
		internal const string RowUpdatedStampColumnName = "RowUpdatedStamp";
		internal const string EstimateIdColumnName = "EstimateId";
		#endregion
		#region SQL Statements
		internal const string EstimateDbSelectEstimateIdStatement = @"
SELECT
    [SelfPerformId],
    [ItemId],
    [SelfPerformCategories],
    [LabProductivity],
    [LabPrice],
    [LabAmount],
    [LabLump],
    [LabMultDiv],
    [LabUnit],
    [LabCurrencyAbbrev],
    [LabCurrencyConvFactor],
    [LabCurrencyPrice],
    [LabCurrencyAmount],
    [IsLabForeignCurrencyControl],
    [MatProductivity],
    [MatPrice],
    [MatAmount],
    [MatLump],
    [MatMultDiv],
    [MatUnit],
    [MatCurrencyAbbrev],
    [MatCurrencyConversionFactor],
    [MatCurrencyPrice],
    [MatCurrencyAmount],
    [IsMatForeignCurrencyControl],
    [SubProductivity],
    [SubPrice],
    [SubAmount],
    [SubLump],
    [SubMultDiv],
    [SubUnit],
    [SubCurrencyAbbrev],
    [SubCurrencyConversionFactor],
    [SubCurrencyPrice],
    [SubCurrencyAmount],
    [IsSubForeignCurrencyControl],
    [EqpProductivity],
    [EqpPrice],
    [EqpAmount],
    [EqpLump],
    [EqpMultDiv],
    [EqpUnit],
    [EqpCurrencyAbbrev],
    [EqpCurrencyConversionFactor],
    [EqpCurrencyPrice],
    [EqpCurrencyAmount],
    [IsEqpForeignCurrencyControl],
    [OthProductivity],
    [OthPrice],
    [OthAmount],
    [OthLump],
    [OthMultDiv],
    [OthUnit],
    [OthCurrencyAbbrev],
    [OthCurrencyConversionFactor],
    [OthCurrencyPrice],
    [OthCurrencyAmount],
    [IsOthForeignCurrencyControl]
FROM
    [dbo].[SelfPerform]
WHERE
    [EstimateId] = @EstimateId ";
		internal const string EstimateDbSelectEstimateIdSelfPerformIdStatement = @"
SELECT
    [SelfPerformId],
    [ItemId],
    [SelfPerformCategories],
    [LabProductivity],
    [LabPrice],
    [LabAmount],
    [LabLump],
    [LabMultDiv],
    [LabUnit],
    [LabCurrencyAbbrev],
    [LabCurrencyConvFactor],
    [LabCurrencyPrice],
    [LabCurrencyAmount],
    [IsLabForeignCurrencyControl],
    [MatProductivity],
    [MatPrice],
    [MatAmount],
    [MatLump],
    [MatMultDiv],
    [MatUnit],
    [MatCurrencyAbbrev],
    [MatCurrencyConversionFactor],
    [MatCurrencyPrice],
    [MatCurrencyAmount],
    [IsMatForeignCurrencyControl],
    [SubProductivity],
    [SubPrice],
    [SubAmount],
    [SubLump],
    [SubMultDiv],
    [SubUnit],
    [SubCurrencyAbbrev],
    [SubCurrencyConversionFactor],
    [SubCurrencyPrice],
    [SubCurrencyAmount],
    [IsSubForeignCurrencyControl],
    [EqpProductivity],
    [EqpPrice],
    [EqpAmount],
    [EqpLump],
    [EqpMultDiv],
    [EqpUnit],
    [EqpCurrencyAbbrev],
    [EqpCurrencyConversionFactor],
    [EqpCurrencyPrice],
    [EqpCurrencyAmount],
    [IsEqpForeignCurrencyControl],
    [OthProductivity],
    [OthPrice],
    [OthAmount],
    [OthLump],
    [OthMultDiv],
    [OthUnit],
    [OthCurrencyAbbrev],
    [OthCurrencyConversionFactor],
    [OthCurrencyPrice],
    [OthCurrencyAmount],
    [IsOthForeignCurrencyControl]
FROM
    [dbo].[SelfPerform]
WHERE
    [EstimateId] = @EstimateId
    AND [SelfPerformId] = @SelfPerformId ";
		internal const string EstimateDbSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[SelfPerform] WHERE [EstimateId] = @EstimateId";
		#endregion
		internal int Id;
		internal int ItemId;
		internal string SelfPerformCategories = string.Empty;
		internal double LabProductivity;
		internal double LabPrice;
		internal double LabAmount;
		internal bool LabLump;
		internal string LabMultDiv = string.Empty;
		internal string LabUnit = string.Empty;
		internal string LabCurrencyAbbrev = string.Empty;
		internal string LabCurrencyConvFactor = string.Empty;
		internal double LabCurrencyPrice;
		internal double LabCurrencyAmount;
		internal bool IsLabForeignCurrencyControl;
		internal double MatProductivity;
		internal double MatPrice;
		internal double MatAmount;
		internal bool MatLump;
		internal string MatMultDiv = string.Empty;
		internal string MatUnit = string.Empty;
		internal string MatCurrencyAbbrev = string.Empty;
		internal string MatCurrencyConversionFactor = string.Empty;
		internal double MatCurrencyPrice;
		internal double MatCurrencyAmount;
		internal bool IsMatForeignCurrencyControl;
		internal double SubProductivity;
		internal double SubPrice;
		internal double SubAmount;
		internal bool SubLump;
		internal string SubMultDiv = string.Empty;
		internal string SubUnit = string.Empty;
		internal string SubCurrencyAbbrev = string.Empty;
		internal string SubCurrencyConversionFactor = string.Empty;
		internal double SubCurrencyPrice;
		internal double SubCurrencyAmount;
		internal bool IsSubForeignCurrencyControl;
		internal double EqpProductivity;
		internal double EqpPrice;
		internal double EqpAmount;
		internal bool EqpLump;
		internal string EqpMultDiv = string.Empty;
		internal string EqpUnit = string.Empty;
		internal string EqpCurrencyAbbrev = string.Empty;
		internal string EqpCurrencyConversionFactor = string.Empty;
		internal double EqpCurrencyPrice;
		internal double EqpCurrencyAmount;
		internal bool IsEqpForeignCurrencyControl;
		internal double OthProductivity;
		internal double OthPrice;
		internal double OthAmount;
		internal bool OthLump;
		internal string OthMultDiv = string.Empty;
		internal string OthUnit = string.Empty;
		internal string OthCurrencyAbbrev = string.Empty;
		internal string OthCurrencyConversionFactor = string.Empty;
		internal double OthCurrencyPrice;
		internal double OthCurrencyAmount;
		internal bool IsOthForeignCurrencyControl;
		internal static SelfPerformValues EstimateDbRead(IDataRecord reader)
		{
			var values = new SelfPerformValues();
			values.Id = reader.GetInt32(0);
			values.ItemId = reader.GetInt32(1);
			values.SelfPerformCategories = reader.GetString(2);
			values.LabProductivity = reader.GetDouble(3);
			values.LabPrice = reader.GetDouble(4);
			values.LabAmount = reader.GetDouble(5);
			values.LabLump = reader.GetBoolean(6);
			values.LabMultDiv = reader.GetString(7);
			if (!reader.IsDBNull(8)) { values.LabUnit = reader.GetString(8); }
			if (!reader.IsDBNull(9)) { values.LabCurrencyAbbrev = reader.GetString(9); }
			values.LabCurrencyConvFactor = reader.GetString(10);
			values.LabCurrencyPrice = reader.GetDouble(11);
			values.LabCurrencyAmount = reader.GetDouble(12);
			values.IsLabForeignCurrencyControl = reader.GetBoolean(13);
			values.MatProductivity = reader.GetDouble(14);
			values.MatPrice = reader.GetDouble(15);
			values.MatAmount = reader.GetDouble(16);
			values.MatLump = reader.GetBoolean(17);
			values.MatMultDiv = reader.GetString(18);
			if (!reader.IsDBNull(19)) { values.MatUnit = reader.GetString(19); }
			if (!reader.IsDBNull(20)) { values.MatCurrencyAbbrev = reader.GetString(20); }
			values.MatCurrencyConversionFactor = reader.GetString(21);
			values.MatCurrencyPrice = reader.GetDouble(22);
			values.MatCurrencyAmount = reader.GetDouble(23);
			values.IsMatForeignCurrencyControl = reader.GetBoolean(24);
			values.SubProductivity = reader.GetDouble(25);
			values.SubPrice = reader.GetDouble(26);
			values.SubAmount = reader.GetDouble(27);
			values.SubLump = reader.GetBoolean(28);
			values.SubMultDiv = reader.GetString(29);
			if (!reader.IsDBNull(30)) { values.SubUnit = reader.GetString(30); }
			if (!reader.IsDBNull(31)) { values.SubCurrencyAbbrev = reader.GetString(31); }
			values.SubCurrencyConversionFactor = reader.GetString(32);
			values.SubCurrencyPrice = reader.GetDouble(33);
			values.SubCurrencyAmount = reader.GetDouble(34);
			values.IsSubForeignCurrencyControl = reader.GetBoolean(35);
			values.EqpProductivity = reader.GetDouble(36);
			values.EqpPrice = reader.GetDouble(37);
			values.EqpAmount = reader.GetDouble(38);
			values.EqpLump = reader.GetBoolean(39);
			values.EqpMultDiv = reader.GetString(40);
			if (!reader.IsDBNull(41)) { values.EqpUnit = reader.GetString(41); }
			if (!reader.IsDBNull(42)) { values.EqpCurrencyAbbrev = reader.GetString(42); }
			values.EqpCurrencyConversionFactor = reader.GetString(43);
			values.EqpCurrencyPrice = reader.GetDouble(44);
			values.EqpCurrencyAmount = reader.GetDouble(45);
			values.IsEqpForeignCurrencyControl = reader.GetBoolean(46);
			values.OthProductivity = reader.GetDouble(47);
			values.OthPrice = reader.GetDouble(48);
			values.OthAmount = reader.GetDouble(49);
			values.OthLump = reader.GetBoolean(50);
			values.OthMultDiv = reader.GetString(51);
			if (!reader.IsDBNull(52)) { values.OthUnit = reader.GetString(52); }
			if (!reader.IsDBNull(53)) { values.OthCurrencyAbbrev = reader.GetString(53); }
			values.OthCurrencyConversionFactor = reader.GetString(54);
			values.OthCurrencyPrice = reader.GetDouble(55);
			values.OthCurrencyAmount = reader.GetDouble(56);
			values.IsOthForeignCurrencyControl = reader.GetBoolean(57);
			return values;
		}
		internal System.Collections.Generic.List<DbParameter> EstimateDbCreateInsertUpdateParameters(bool isInsert)
		{
			var parameters = new System.Collections.Generic.List<DbParameter>(59);
			if ((!isInsert))
			{
				parameters.Add(ParameterHelper.CreateParameter(SelfPerformIdColumnName, Id));
			}
			parameters.Add(ParameterHelper.CreateParameter(ItemIdColumnName, ItemId));
			parameters.Add(ParameterHelper.CreateParameter(SelfPerformCategoriesColumnName, SelfPerformCategories, 5));
			parameters.Add(ParameterHelper.CreateParameter(LabProductivityColumnName, LabProductivity));
			parameters.Add(ParameterHelper.CreateParameter(LabPriceColumnName, LabPrice));
			parameters.Add(ParameterHelper.CreateParameter(LabAmountColumnName, LabAmount));
			parameters.Add(ParameterHelper.CreateParameter(LabLumpColumnName, LabLump));
			parameters.Add(ParameterHelper.CreateParameter(LabMultDivColumnName, LabMultDiv, 1));
			parameters.Add(ParameterHelper.CreateNullableParameter(LabUnitColumnName, LabUnit, 4));
			parameters.Add(ParameterHelper.CreateNullableParameter(LabCurrencyAbbrevColumnName, LabCurrencyAbbrev, 3));
			parameters.Add(ParameterHelper.CreateParameter(LabCurrencyConvFactorColumnName, LabCurrencyConvFactor, 10));
			parameters.Add(ParameterHelper.CreateParameter(LabCurrencyPriceColumnName, LabCurrencyPrice));
			parameters.Add(ParameterHelper.CreateParameter(LabCurrencyAmountColumnName, LabCurrencyAmount));
			parameters.Add(ParameterHelper.CreateParameter(IsLabForeignCurrencyControlColumnName, IsLabForeignCurrencyControl));
			parameters.Add(ParameterHelper.CreateParameter(MatProductivityColumnName, MatProductivity));
			parameters.Add(ParameterHelper.CreateParameter(MatPriceColumnName, MatPrice));
			parameters.Add(ParameterHelper.CreateParameter(MatAmountColumnName, MatAmount));
			parameters.Add(ParameterHelper.CreateParameter(MatLumpColumnName, MatLump));
			parameters.Add(ParameterHelper.CreateParameter(MatMultDivColumnName, MatMultDiv, 1));
			parameters.Add(ParameterHelper.CreateNullableParameter(MatUnitColumnName, MatUnit, 4));
			parameters.Add(ParameterHelper.CreateNullableParameter(MatCurrencyAbbrevColumnName, MatCurrencyAbbrev, 3));
			parameters.Add(ParameterHelper.CreateParameter(MatCurrencyConversionFactorColumnName, MatCurrencyConversionFactor, 10));
			parameters.Add(ParameterHelper.CreateParameter(MatCurrencyPriceColumnName, MatCurrencyPrice));
			parameters.Add(ParameterHelper.CreateParameter(MatCurrencyAmountColumnName, MatCurrencyAmount));
			parameters.Add(ParameterHelper.CreateParameter(IsMatForeignCurrencyControlColumnName, IsMatForeignCurrencyControl));
			parameters.Add(ParameterHelper.CreateParameter(SubProductivityColumnName, SubProductivity));
			parameters.Add(ParameterHelper.CreateParameter(SubPriceColumnName, SubPrice));
			parameters.Add(ParameterHelper.CreateParameter(SubAmountColumnName, SubAmount));
			parameters.Add(ParameterHelper.CreateParameter(SubLumpColumnName, SubLump));
			parameters.Add(ParameterHelper.CreateParameter(SubMultDivColumnName, SubMultDiv, 1));
			parameters.Add(ParameterHelper.CreateNullableParameter(SubUnitColumnName, SubUnit, 4));
			parameters.Add(ParameterHelper.CreateNullableParameter(SubCurrencyAbbrevColumnName, SubCurrencyAbbrev, 3));
			parameters.Add(ParameterHelper.CreateParameter(SubCurrencyConversionFactorColumnName, SubCurrencyConversionFactor, 10));
			parameters.Add(ParameterHelper.CreateParameter(SubCurrencyPriceColumnName, SubCurrencyPrice));
			parameters.Add(ParameterHelper.CreateParameter(SubCurrencyAmountColumnName, SubCurrencyAmount));
			parameters.Add(ParameterHelper.CreateParameter(IsSubForeignCurrencyControlColumnName, IsSubForeignCurrencyControl));
			parameters.Add(ParameterHelper.CreateParameter(EqpProductivityColumnName, EqpProductivity));
			parameters.Add(ParameterHelper.CreateParameter(EqpPriceColumnName, EqpPrice));
			parameters.Add(ParameterHelper.CreateParameter(EqpAmountColumnName, EqpAmount));
			parameters.Add(ParameterHelper.CreateParameter(EqpLumpColumnName, EqpLump));
			parameters.Add(ParameterHelper.CreateParameter(EqpMultDivColumnName, EqpMultDiv, 1));
			parameters.Add(ParameterHelper.CreateNullableParameter(EqpUnitColumnName, EqpUnit, 4));
			parameters.Add(ParameterHelper.CreateNullableParameter(EqpCurrencyAbbrevColumnName, EqpCurrencyAbbrev, 3));
			parameters.Add(ParameterHelper.CreateParameter(EqpCurrencyConversionFactorColumnName, EqpCurrencyConversionFactor, 10));
			parameters.Add(ParameterHelper.CreateParameter(EqpCurrencyPriceColumnName, EqpCurrencyPrice));
			parameters.Add(ParameterHelper.CreateParameter(EqpCurrencyAmountColumnName, EqpCurrencyAmount));
			parameters.Add(ParameterHelper.CreateParameter(IsEqpForeignCurrencyControlColumnName, IsEqpForeignCurrencyControl));
			parameters.Add(ParameterHelper.CreateParameter(OthProductivityColumnName, OthProductivity));
			parameters.Add(ParameterHelper.CreateParameter(OthPriceColumnName, OthPrice));
			parameters.Add(ParameterHelper.CreateParameter(OthAmountColumnName, OthAmount));
			parameters.Add(ParameterHelper.CreateParameter(OthLumpColumnName, OthLump));
			parameters.Add(ParameterHelper.CreateParameter(OthMultDivColumnName, OthMultDiv, 1));
			parameters.Add(ParameterHelper.CreateNullableParameter(OthUnitColumnName, OthUnit, 4));
			parameters.Add(ParameterHelper.CreateNullableParameter(OthCurrencyAbbrevColumnName, OthCurrencyAbbrev, 3));
			parameters.Add(ParameterHelper.CreateParameter(OthCurrencyConversionFactorColumnName, OthCurrencyConversionFactor, 10));
			parameters.Add(ParameterHelper.CreateParameter(OthCurrencyPriceColumnName, OthCurrencyPrice));
			parameters.Add(ParameterHelper.CreateParameter(OthCurrencyAmountColumnName, OthCurrencyAmount));
			parameters.Add(ParameterHelper.CreateParameter(IsOthForeignCurrencyControlColumnName, IsOthForeignCurrencyControl));
			return parameters;
		}
		internal SelfPerformValues ShallowCopy()
		{
			return (SelfPerformValues)MemberwiseClone();
		}
		internal static DataColumn[] EstimateDbCreateTableValuedParameterColumns()
		{
			return new DataColumn[]
			{
				new DataColumn("RowId", typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(SelfPerformIdColumnName, typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(ItemIdColumnName, typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(SelfPerformCategoriesColumnName, typeof(System.String))
				{
					AllowDBNull = false,
					MaxLength = 5
				},
				new DataColumn(LabProductivityColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(LabPriceColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(LabAmountColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(LabLumpColumnName, typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(LabMultDivColumnName, typeof(System.String))
				{
					AllowDBNull = false,
					MaxLength = 1
				},
				new DataColumn(LabUnitColumnName, typeof(System.String))
				{
					AllowDBNull = true,
					MaxLength = 4
				},
				new DataColumn(LabCurrencyAbbrevColumnName, typeof(System.String))
				{
					AllowDBNull = true,
					MaxLength = 3
				},
				new DataColumn(LabCurrencyConvFactorColumnName, typeof(System.String))
				{
					AllowDBNull = false,
					MaxLength = 10
				},
				new DataColumn(LabCurrencyPriceColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(LabCurrencyAmountColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(IsLabForeignCurrencyControlColumnName, typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(MatProductivityColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(MatPriceColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(MatAmountColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(MatLumpColumnName, typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(MatMultDivColumnName, typeof(System.String))
				{
					AllowDBNull = false,
					MaxLength = 1
				},
				new DataColumn(MatUnitColumnName, typeof(System.String))
				{
					AllowDBNull = true,
					MaxLength = 4
				},
				new DataColumn(MatCurrencyAbbrevColumnName, typeof(System.String))
				{
					AllowDBNull = true,
					MaxLength = 3
				},
				new DataColumn(MatCurrencyConversionFactorColumnName, typeof(System.String))
				{
					AllowDBNull = false,
					MaxLength = 10
				},
				new DataColumn(MatCurrencyPriceColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(MatCurrencyAmountColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(IsMatForeignCurrencyControlColumnName, typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(SubProductivityColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(SubPriceColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(SubAmountColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(SubLumpColumnName, typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(SubMultDivColumnName, typeof(System.String))
				{
					AllowDBNull = false,
					MaxLength = 1
				},
				new DataColumn(SubUnitColumnName, typeof(System.String))
				{
					AllowDBNull = true,
					MaxLength = 4
				},
				new DataColumn(SubCurrencyAbbrevColumnName, typeof(System.String))
				{
					AllowDBNull = true,
					MaxLength = 3
				},
				new DataColumn(SubCurrencyConversionFactorColumnName, typeof(System.String))
				{
					AllowDBNull = false,
					MaxLength = 10
				},
				new DataColumn(SubCurrencyPriceColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(SubCurrencyAmountColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(IsSubForeignCurrencyControlColumnName, typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(EqpProductivityColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(EqpPriceColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(EqpAmountColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(EqpLumpColumnName, typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(EqpMultDivColumnName, typeof(System.String))
				{
					AllowDBNull = false,
					MaxLength = 1
				},
				new DataColumn(EqpUnitColumnName, typeof(System.String))
				{
					AllowDBNull = true,
					MaxLength = 4
				},
				new DataColumn(EqpCurrencyAbbrevColumnName, typeof(System.String))
				{
					AllowDBNull = true,
					MaxLength = 3
				},
				new DataColumn(EqpCurrencyConversionFactorColumnName, typeof(System.String))
				{
					AllowDBNull = false,
					MaxLength = 10
				},
				new DataColumn(EqpCurrencyPriceColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(EqpCurrencyAmountColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(IsEqpForeignCurrencyControlColumnName, typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(OthProductivityColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(OthPriceColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(OthAmountColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(OthLumpColumnName, typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(OthMultDivColumnName, typeof(System.String))
				{
					AllowDBNull = false,
					MaxLength = 1
				},
				new DataColumn(OthUnitColumnName, typeof(System.String))
				{
					AllowDBNull = true,
					MaxLength = 4
				},
				new DataColumn(OthCurrencyAbbrevColumnName, typeof(System.String))
				{
					AllowDBNull = true,
					MaxLength = 3
				},
				new DataColumn(OthCurrencyConversionFactorColumnName, typeof(System.String))
				{
					AllowDBNull = false,
					MaxLength = 10
				},
				new DataColumn(OthCurrencyPriceColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(OthCurrencyAmountColumnName, typeof(double))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(IsOthForeignCurrencyControlColumnName, typeof(bool))
				{
					AllowDBNull = false,
					MaxLength = -1
				}
			};
		}
		internal void EstimateDbAddTableValuedParameterRow(System.Int32 rowId, System.Data.DataRowCollection rows)
		{
			rows.Add(new object[]
			{
				rowId,
				Id,
				ItemId,
				SelfPerformCategories,
				LabProductivity,
				LabPrice,
				LabAmount,
				LabLump,
				LabMultDiv,
				ParameterHelper.GetNullableRowParameter(LabUnit),
				ParameterHelper.GetNullableRowParameter(LabCurrencyAbbrev),
				LabCurrencyConvFactor,
				LabCurrencyPrice,
				LabCurrencyAmount,
				IsLabForeignCurrencyControl,
				MatProductivity,
				MatPrice,
				MatAmount,
				MatLump,
				MatMultDiv,
				ParameterHelper.GetNullableRowParameter(MatUnit),
				ParameterHelper.GetNullableRowParameter(MatCurrencyAbbrev),
				MatCurrencyConversionFactor,
				MatCurrencyPrice,
				MatCurrencyAmount,
				IsMatForeignCurrencyControl,
				SubProductivity,
				SubPrice,
				SubAmount,
				SubLump,
				SubMultDiv,
				ParameterHelper.GetNullableRowParameter(SubUnit),
				ParameterHelper.GetNullableRowParameter(SubCurrencyAbbrev),
				SubCurrencyConversionFactor,
				SubCurrencyPrice,
				SubCurrencyAmount,
				IsSubForeignCurrencyControl,
				EqpProductivity,
				EqpPrice,
				EqpAmount,
				EqpLump,
				EqpMultDiv,
				ParameterHelper.GetNullableRowParameter(EqpUnit),
				ParameterHelper.GetNullableRowParameter(EqpCurrencyAbbrev),
				EqpCurrencyConversionFactor,
				EqpCurrencyPrice,
				EqpCurrencyAmount,
				IsEqpForeignCurrencyControl,
				OthProductivity,
				OthPrice,
				OthAmount,
				OthLump,
				OthMultDiv,
				ParameterHelper.GetNullableRowParameter(OthUnit),
				ParameterHelper.GetNullableRowParameter(OthCurrencyAbbrev),
				OthCurrencyConversionFactor,
				OthCurrencyPrice,
				OthCurrencyAmount,
				IsOthForeignCurrencyControl
			});
		}
		internal bool ValuesEqual(SelfPerformValues other)
		{
			return (this == other) || ((other != null) && (Id == other.Id) && (ItemId == other.ItemId) && (SelfPerformCategories == other.SelfPerformCategories) && (LabProductivity == other.LabProductivity) && (LabPrice == other.LabPrice) && (LabAmount == other.LabAmount) && (LabLump == other.LabLump) && (LabMultDiv == other.LabMultDiv) && (LabUnit == other.LabUnit) && (LabCurrencyAbbrev == other.LabCurrencyAbbrev) && (LabCurrencyConvFactor == other.LabCurrencyConvFactor) && (LabCurrencyPrice == other.LabCurrencyPrice) && (LabCurrencyAmount == other.LabCurrencyAmount) && (IsLabForeignCurrencyControl == other.IsLabForeignCurrencyControl) && (MatProductivity == other.MatProductivity) && (MatPrice == other.MatPrice) && (MatAmount == other.MatAmount) && (MatLump == other.MatLump) && (MatMultDiv == other.MatMultDiv) && (MatUnit == other.MatUnit) && (MatCurrencyAbbrev == other.MatCurrencyAbbrev) && (MatCurrencyConversionFactor == other.MatCurrencyConversionFactor) && (MatCurrencyPrice == other.MatCurrencyPrice) && (MatCurrencyAmount == other.MatCurrencyAmount) && (IsMatForeignCurrencyControl == other.IsMatForeignCurrencyControl) && (SubProductivity == other.SubProductivity) && (SubPrice == other.SubPrice) && (SubAmount == other.SubAmount) && (SubLump == other.SubLump) && (SubMultDiv == other.SubMultDiv) && (SubUnit == other.SubUnit) && (SubCurrencyAbbrev == other.SubCurrencyAbbrev) && (SubCurrencyConversionFactor == other.SubCurrencyConversionFactor) && (SubCurrencyPrice == other.SubCurrencyPrice) && (SubCurrencyAmount == other.SubCurrencyAmount) && (IsSubForeignCurrencyControl == other.IsSubForeignCurrencyControl) && (EqpProductivity == other.EqpProductivity) && (EqpPrice == other.EqpPrice) && (EqpAmount == other.EqpAmount) && (EqpLump == other.EqpLump) && (EqpMultDiv == other.EqpMultDiv) && (EqpUnit == other.EqpUnit) && (EqpCurrencyAbbrev == other.EqpCurrencyAbbrev) && (EqpCurrencyConversionFactor == other.EqpCurrencyConversionFactor) && (EqpCurrencyPrice == other.EqpCurrencyPrice) && (EqpCurrencyAmount == other.EqpCurrencyAmount) && (IsEqpForeignCurrencyControl == other.IsEqpForeignCurrencyControl) && (OthProductivity == other.OthProductivity) && (OthPrice == other.OthPrice) && (OthAmount == other.OthAmount) && (OthLump == other.OthLump) && (OthMultDiv == other.OthMultDiv) && (OthUnit == other.OthUnit) && (OthCurrencyAbbrev == other.OthCurrencyAbbrev) && (OthCurrencyConversionFactor == other.OthCurrencyConversionFactor) && (OthCurrencyPrice == other.OthCurrencyPrice) && (OthCurrencyAmount == other.OthCurrencyAmount) && (IsOthForeignCurrencyControl == other.IsOthForeignCurrencyControl));
		}
	}
}
