using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
	[System.CodeDom.Compiler.GeneratedCode(@"Entity Values Generator", @"1.0.0.0")]
	internal sealed class RateTableDetailValues
	{

		#region Constants

		internal const string TableName = "RateTableDetail";
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_RateTableDetail_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_RateTableDetail_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";
		internal const string RateTableDetailIdColumnName = "RateTableDetailId";
		internal const string RateTableIdColumnName = "RateTableId";
		internal const string NameColumnName = "Name";
		internal const string BenefitNumberColumnName = "BenefitNumber";
		internal const string UnitNameColumnName = "UnitName";
		internal const string RateColumnName = "Rate";
		internal const string BenefitPercentageColumnName = "BenefitPercentage";
		internal const string EstimateIdColumnName = "EstimateId";
		internal const string EstimateDBSelectEstimateIdStatement = @"
SELECT
    [RateTableDetailId],
    [RateTableId],
    [Name],
    [BenefitNumber],
    [UnitName],
    [Rate],
    [BenefitPercentage]
FROM
    [dbo].[RateTableDetail]
WHERE
    [EstimateId] = @EstimateId ";
		internal const string EstimateDBSelectEstimateIdRateTableDetailIdStatement = @"
SELECT
    [RateTableDetailId],
    [RateTableId],
    [Name],
    [BenefitNumber],
    [UnitName],
    [Rate],
    [BenefitPercentage]
FROM
    [dbo].[RateTableDetail]
WHERE
    [EstimateId] = @EstimateId
    AND [RateTableDetailId] = @RateTableDetailId ";
		internal const string EstimateDBSelectEstimateIdRateTableIdStatement = @"
SELECT
    [RateTableDetailId],
    [RateTableId],
    [Name],
    [BenefitNumber],
    [UnitName],
    [Rate],
    [BenefitPercentage]
FROM
    [dbo].[RateTableDetail]
WHERE
    [EstimateId] = @EstimateId
    AND [RateTableId] = @RateTableId ";
		internal const string EstimateDBSelectEstimateIdRateTableIdNameBenefitNumberStatement = @"
SELECT
    [RateTableDetailId],
    [RateTableId],
    [Name],
    [BenefitNumber],
    [UnitName],
    [Rate],
    [BenefitPercentage]
FROM
    [dbo].[RateTableDetail]
WHERE
    [EstimateId] = @EstimateId
    AND [RateTableId] = @RateTableId
    AND [Name] = @Name
    AND [BenefitNumber] = @BenefitNumber ";
		internal const string EstimateDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[RateTableDetail] WHERE [EstimateId] = @EstimateId";
		internal const string StandardDBSelectStatement = @"
SELECT
    [RateTableDetailId],
    [RateTableId],
    [Name],
    [BenefitNumber],
    [UnitName],
    [Rate],
    [BenefitPercentage]
FROM
    [dbo].[RateTableDetail] ";
		internal const string StandardDBSelectRateTableDetailIdStatement = @"
SELECT
    [RateTableDetailId],
    [RateTableId],
    [Name],
    [BenefitNumber],
    [UnitName],
    [Rate],
    [BenefitPercentage]
FROM
    [dbo].[RateTableDetail]
WHERE
    [RateTableDetailId] = @RateTableDetailId ";
		internal const string StandardDBSelectRateTableIdStatement = @"
SELECT
    [RateTableDetailId],
    [RateTableId],
    [Name],
    [BenefitNumber],
    [UnitName],
    [Rate],
    [BenefitPercentage]
FROM
    [dbo].[RateTableDetail]
WHERE
    [RateTableId] = @RateTableId ";
		internal const string StandardDBSelectRateTableIdNameBenefitNumberStatement = @"
SELECT
    [RateTableDetailId],
    [RateTableId],
    [Name],
    [BenefitNumber],
    [UnitName],
    [Rate],
    [BenefitPercentage]
FROM
    [dbo].[RateTableDetail]
WHERE
    [RateTableId] = @RateTableId
    AND [Name] = @Name
    AND [BenefitNumber] = @BenefitNumber ";
		internal const string StandardDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[RateTableDetail]";

		#endregion Constants

		#region Constructors

		public RateTableDetailValues()
		{

		}

		#endregion Constructors

		#region Fields

		internal int Id = 0;
		internal int RateTableId = 0;
		internal string Name = string.Empty;
		internal int BenefitNumber = 0;
		internal string UnitName = string.Empty;
		internal double Rate = 0;
		internal double BenefitPercentage = 0;

		#endregion Fields

		#region Methods

		internal static RateTableDetailValues EstimateDBRead(IDataRecord reader)
		{
			return new RateTableDetailValues{ Id = reader.GetInt32(0), RateTableId = reader.GetInt32(1), Name = reader.GetString(2).TrimEnd(), BenefitNumber = reader.GetInt32(3), UnitName = reader.GetString(4).TrimEnd(), Rate = reader.GetDouble(5), BenefitPercentage = reader.GetDouble(6) };
		}

		internal static RateTableDetailValues StandardDBRead(IDataRecord reader)
		{
			return new RateTableDetailValues{ Id = reader.GetInt32(0), RateTableId = reader.GetInt32(1), Name = reader.GetString(2).TrimEnd(), BenefitNumber = reader.GetInt32(3), UnitName = reader.GetString(4).TrimEnd(), Rate = reader.GetDouble(5), BenefitPercentage = reader.GetDouble(6) };
		}

		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			List<DbParameter> parameters = new List<DbParameter>(9); 

			if (!isInsert)
			{

				parameters.Add(ParameterHelper.CreateParameter(RateTableDetailIdColumnName, Id));
			}

			parameters.Add(ParameterHelper.CreateParameter(RateTableIdColumnName, RateTableId)); 
			parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, 20)); 
			parameters.Add(ParameterHelper.CreateParameter(BenefitNumberColumnName, BenefitNumber)); 
			parameters.Add(ParameterHelper.CreateParameter(UnitNameColumnName, UnitName, 8)); 
			parameters.Add(ParameterHelper.CreateParameter(RateColumnName, Rate)); 
			parameters.Add(ParameterHelper.CreateParameter(BenefitPercentageColumnName, BenefitPercentage)); 

			return parameters;
		}

		internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
		{
			List<DbParameter> parameters = new List<DbParameter>(9); 

			if (!isInsert)
			{

				parameters.Add(ParameterHelper.CreateParameter(RateTableDetailIdColumnName, Id));
			}

			parameters.Add(ParameterHelper.CreateParameter(RateTableIdColumnName, RateTableId)); 
			parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, 20)); 
			parameters.Add(ParameterHelper.CreateParameter(BenefitNumberColumnName, BenefitNumber)); 
			parameters.Add(ParameterHelper.CreateParameter(UnitNameColumnName, UnitName, 8)); 
			parameters.Add(ParameterHelper.CreateParameter(RateColumnName, Rate)); 
			parameters.Add(ParameterHelper.CreateParameter(BenefitPercentageColumnName, BenefitPercentage)); 

			return parameters;
		}

		internal RateTableDetailValues ShallowCopy() 
		{ 
			return (RateTableDetailValues)MemberwiseClone(); 
		}

		internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			return new DataColumn[] 
			{
				new DataColumn("RowId", typeof (int)) {AllowDBNull = false, MaxLength = -1}, 
				new DataColumn(RateTableDetailIdColumnName, typeof (int)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(RateTableIdColumnName, typeof (int)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(NameColumnName, typeof (string)) { AllowDBNull = false, MaxLength = 20 }, 
				new DataColumn(BenefitNumberColumnName, typeof (int)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(UnitNameColumnName, typeof (string)) { AllowDBNull = false, MaxLength = 8 }, 
				new DataColumn(RateColumnName, typeof (double)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(BenefitPercentageColumnName, typeof (double)) { AllowDBNull = false, MaxLength = -1 }
			};
		}

		internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
		{
			return new DataColumn[] 
			{
				new DataColumn("RowId", typeof (int)) {AllowDBNull = false, MaxLength = -1}, 
				new DataColumn(RateTableDetailIdColumnName, typeof (int)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(RateTableIdColumnName, typeof (int)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(NameColumnName, typeof (string)) { AllowDBNull = false, MaxLength = 20 }, 
				new DataColumn(BenefitNumberColumnName, typeof (int)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(UnitNameColumnName, typeof (string)) { AllowDBNull = false, MaxLength = 8 }, 
				new DataColumn(RateColumnName, typeof (double)) { AllowDBNull = false, MaxLength = -1 }, 
				new DataColumn(BenefitPercentageColumnName, typeof (double)) { AllowDBNull = false, MaxLength = -1 }
			};
		}

		internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(
				rowId, 
				Id, 
				RateTableId, 
				Name, 
				BenefitNumber, 
				UnitName, 
				Rate, 
				BenefitPercentage
			);
		}

		internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(
				rowId, 
				Id, 
				RateTableId, 
				Name, 
				BenefitNumber, 
				UnitName, 
				Rate, 
				BenefitPercentage
			);
		}

		internal bool ValuesEqual(RateTableDetailValues other)
		{
			return
			(
				ReferenceEquals(this, other) || 
				(
					other != null &&
					(Id == other.Id) &&
					(RateTableId == other.RateTableId) &&
					(Name == other.Name) &&
					(BenefitNumber == other.BenefitNumber) &&
					(UnitName == other.UnitName) &&
					Rate.Equals(other.Rate) &&
					BenefitPercentage.Equals(other.BenefitPercentage)
				)
			);
		}

		#endregion Methods
	}
}
