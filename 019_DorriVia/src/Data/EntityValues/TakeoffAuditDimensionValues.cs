using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    /// <summary>
    /// Example reference type entity values class showing basic use of the entity data classes generation libraries.
    /// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class TakeoffAuditDimensionValues
    {
        /// <summary>
        /// Table name.
        /// </summary>
        internal const string TableName = "TakeoffAuditDimension";
        
        #region Bulk Stored Procedure Support
        // Bulk update and insert stored procedure names and table parameters.  This support code would be generated
        // when there is a valid bulk stored procedure defined for the entity.

        /// <summary>
        /// Bulk update stored procedure name.
        /// </summary>
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_TakeoffAuditDimension_BulkUpdate]";
        /// <summary>
        /// Bulk insert stored procedure name.
        /// </summary>
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_TakeoffAuditDimension_BulkInsert]";
        /// <summary>
        /// Bulk stored procedure table parameter name.
        /// </summary>
        internal const string BulkUpsertTableParameterName = "InputTable";
        #endregion
        
        #region Database Field Length Metadata

        /// <summary>
        /// The maximum length of the [Name] column.
        /// </summary>
        internal const int MaximumNameLength = 70;

        /// <summary>
        /// The maximum length of the [FullPathDigitizerImage] column.
        /// </summary>
        internal const int MaximumFullPathDigitizerImageLength = 260;

        /// <summary>
        /// The maximum length of the [ImageHorzScale] column.
        /// </summary>
        internal const int MaximumImageHorzScaleLength = 40;

        /// <summary>
        /// The maximum length of the [ImageVertScale] column.
        /// </summary>
        internal const int MaximumImageVertScaleLength = 40;

        /// <summary>
        /// The maximum length of the [ImageCountScale] column.
        /// </summary>
        internal const int MaximumImageCountScaleLength = 40;

        /// <summary>
        /// The maximum length of the [ImageScaleUnit] column.
        /// </summary>
        internal const int MaximumImageScaleUnitLength = 15;
        #endregion
        #region Database Column Name Constants
	    
	    /// <summary>
	    /// The database column name for the 'EstimateId' column.
	    /// </summary>
        internal const string EstimateIdColumnName = "EstimateId";
	    /// <summary>
	    /// The database column name for the 'TakeoffAuditDimensionId' column.
	    /// </summary>
        internal const string TakeoffAuditDimensionIdColumnName = "TakeoffAuditDimensionId";
	    /// <summary>
	    /// The database column name for the 'TakeoffAuditId' column.
	    /// </summary>
        internal const string TakeoffAuditIdColumnName = "TakeoffAuditId";
	    /// <summary>
	    /// The database column name for the 'TakeoffAuditActionId' column.
	    /// </summary>
        internal const string TakeoffAuditActionIdColumnName = "TakeoffAuditActionId";
	    /// <summary>
	    /// The database column name for the 'DimensionType' column.
	    /// </summary>
        internal const string DimensionTypeColumnName = "DimensionType";
	    /// <summary>
	    /// The database column name for the 'Name' column.
	    /// </summary>
        internal const string NameColumnName = "Name";
	    /// <summary>
	    /// The database column name for the 'Value' column.
	    /// </summary>
        internal const string ValueColumnName = "Value";
	    /// <summary>
	    /// The database column name for the 'FullPathDigitizerImage' column.
	    /// </summary>
        internal const string FullPathDigitizerImageColumnName = "FullPathDigitizerImage";
	    /// <summary>
	    /// The database column name for the 'ImageHorzScale' column.
	    /// </summary>
        internal const string ImageHorzScaleColumnName = "ImageHorzScale";
	    /// <summary>
	    /// The database column name for the 'ImageVertScale' column.
	    /// </summary>
        internal const string ImageVertScaleColumnName = "ImageVertScale";
	    /// <summary>
	    /// The database column name for the 'ImageCountScale' column.
	    /// </summary>
        internal const string ImageCountScaleColumnName = "ImageCountScale";
	    /// <summary>
	    /// The database column name for the 'ImageScaleUnit' column.
	    /// </summary>
        internal const string ImageScaleUnitColumnName = "ImageScaleUnit";
	    /// <summary>
	    /// The database column name for the 'OstXml' column.
	    /// </summary>
        internal const string OstXmlColumnName = "OstXml";
	    /// <summary>
	    /// The database column name for the 'SequenceNumber' column.
	    /// </summary>
        internal const string SequenceNumberColumnName = "SequenceNumber";
        #endregion
        #region Estimate Schema Stored Procedure Select SQL Statements
	    
	    /// <summary>
	    /// The SQL statement used to select a TAKEOFF_AUDIT_DIMENSION record using a Procedure handler.
	    /// </summary>
        internal const string EstimateDBSelectEstimateIdStatement = @"
SELECT
    [TakeoffAuditDimensionId],
    [TakeoffAuditId],
    [TakeoffAuditActionId],
    [DimensionType],
    [Name],
    [Value],
    [FullPathDigitizerImage],
    [ImageHorzScale],
    [ImageVertScale],
    [ImageCountScale],
    [ImageScaleUnit],
    [OstXml],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditDimension]
WHERE
    [EstimateId] = @EstimateId ";

	    /// <summary>
	    /// The SQL statement used to select a TAKEOFF_AUDIT_DIMENSION record using a Procedure handler.
	    /// </summary>
        internal const string EstimateDBSelectEstimateIdTakeoffAuditDimensionIdStatement = @"
SELECT
    [TakeoffAuditDimensionId],
    [TakeoffAuditId],
    [TakeoffAuditActionId],
    [DimensionType],
    [Name],
    [Value],
    [FullPathDigitizerImage],
    [ImageHorzScale],
    [ImageVertScale],
    [ImageCountScale],
    [ImageScaleUnit],
    [OstXml],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditDimension]
WHERE
    [EstimateId] = @EstimateId
    AND [TakeoffAuditDimensionId] = @TakeoffAuditDimensionId ";

	    /// <summary>
	    /// The SQL statement used to select a TAKEOFF_AUDIT_DIMENSION record using a Procedure handler.
	    /// </summary>
        internal const string EstimateDBSelectEstimateIdTakeoffAuditIdStatement = @"
SELECT
    [TakeoffAuditDimensionId],
    [TakeoffAuditId],
    [TakeoffAuditActionId],
    [DimensionType],
    [Name],
    [Value],
    [FullPathDigitizerImage],
    [ImageHorzScale],
    [ImageVertScale],
    [ImageCountScale],
    [ImageScaleUnit],
    [OstXml],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditDimension]
WHERE
    [EstimateId] = @EstimateId
    AND [TakeoffAuditId] = @TakeoffAuditId ";

	    /// <summary>
	    /// The SQL statement used to select a TAKEOFF_AUDIT_DIMENSION record using a Procedure handler.
	    /// </summary>
        internal const string EstimateDBSelectEstimateIdTakeoffAuditActionIdStatement = @"
SELECT
    [TakeoffAuditDimensionId],
    [TakeoffAuditId],
    [TakeoffAuditActionId],
    [DimensionType],
    [Name],
    [Value],
    [FullPathDigitizerImage],
    [ImageHorzScale],
    [ImageVertScale],
    [ImageCountScale],
    [ImageScaleUnit],
    [OstXml],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditDimension]
WHERE
    [EstimateId] = @EstimateId
    AND [TakeoffAuditActionId] = @TakeoffAuditActionId ";

	    /// <summary>
	    /// The SQL statement used to select a TAKEOFF_AUDIT_DIMENSION record using a Procedure handler.
	    /// </summary>
        internal const string EstimateDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[TakeoffAuditDimension] WHERE [EstimateId] = @EstimateId";
        
        #endregion
        #region Database Schema Fields
        // Entity fields only - no calculated fields.
		internal System.Int64 Id;
        internal System.Int32 TakeoffAuditId;
        internal System.Int32 TakeoffAuditActionId;
        internal System.Int32 DimensionType;
        internal System.String Name = string.Empty;
        internal System.Double Value;
        internal System.String FullPathDigitizerImage = string.Empty;
        internal System.String ImageHorzScale = string.Empty;
        internal System.String ImageVertScale = string.Empty;
        internal System.String ImageCountScale = string.Empty;
        internal System.String ImageScaleUnit = string.Empty;
        internal System.String OstXml = string.Empty;
        internal System.Int32 SequenceNumber;
        #endregion
        #region Estimate Schema IEntityObjectData Support Methods 

        internal static TakeoffAuditDimensionValues EstimateDBRead(IDataRecord reader)
        {
	        TakeoffAuditDimensionValues result = new TakeoffAuditDimensionValues();
	        result.Id = reader.GetInt64(0);
	        result.TakeoffAuditId = reader.GetInt32(1);
	        result.TakeoffAuditActionId = reader.GetInt32(2);
	        result.DimensionType = reader.GetInt32(3);
			result.Name = reader.GetString(4).TrimEnd();	        result.Value = reader.GetDouble(5);
			result.FullPathDigitizerImage = reader.GetString(6).TrimEnd();			result.ImageHorzScale = reader.GetString(7).TrimEnd();			result.ImageVertScale = reader.GetString(8).TrimEnd();			result.ImageCountScale = reader.GetString(9).TrimEnd();			result.ImageScaleUnit = reader.GetString(10).TrimEnd();			result.OstXml = reader.GetString(11).TrimEnd();	        result.SequenceNumber = reader.GetInt32(12);
	        return result;
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var res = new List<DbParameter>(15);
            if (!isInsert)
            {
                res.Add(ParameterHelper.CreateParameter(TakeoffAuditDimensionIdColumnName, Id));
            }
            res.Add(ParameterHelper.CreateParameter(TakeoffAuditIdColumnName, TakeoffAuditId));
            res.Add(ParameterHelper.CreateParameter(TakeoffAuditActionIdColumnName, TakeoffAuditActionId));
            res.Add(ParameterHelper.CreateParameter(DimensionTypeColumnName, DimensionType));
            res.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            res.Add(ParameterHelper.CreateParameter(ValueColumnName, Value));
            res.Add(ParameterHelper.CreateParameter(FullPathDigitizerImageColumnName, FullPathDigitizerImage, MaximumFullPathDigitizerImageLength));
            res.Add(ParameterHelper.CreateParameter(ImageHorzScaleColumnName, ImageHorzScale, 40));
            res.Add(ParameterHelper.CreateParameter(ImageVertScaleColumnName, ImageVertScale, 40));
            res.Add(ParameterHelper.CreateParameter(ImageCountScaleColumnName, ImageCountScale, 40));
            res.Add(ParameterHelper.CreateParameter(ImageScaleUnitColumnName, ImageScaleUnit, MaximumImageScaleUnitLength));
            res.Add(ParameterHelper.CreateParameter(OstXmlColumnName, OstXml, -1));
            res.Add(ParameterHelper.CreateParameter(SequenceNumberColumnName, SequenceNumber));

            return res;
        }
        #endregion Estimate Schema Procedure Support Methods 
        #region Cloning and Hashing Support Methods

        internal TakeoffAuditDimensionValues ShallowCopy()
        {
	        return (TakeoffAuditDimensionValues) MemberwiseClone();
        }
        #endregion 

        #region Estimate Schema Bulk Upsert Support Methods

        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
	        DataColumn[] valueColumns =
	        {
		        new DataColumn("RowId", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
		        new DataColumn(TakeoffAuditDimensionIdColumnName, typeof(Int64)) { AllowDBNull = false, MaxLength = -1 },
		        new DataColumn(TakeoffAuditIdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
		        new DataColumn(TakeoffAuditActionIdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
		        new DataColumn(DimensionTypeColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
		        new DataColumn(NameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumNameLength },
		        new DataColumn(ValueColumnName, typeof(Double)) { AllowDBNull = false, MaxLength = -1 },
		        new DataColumn(FullPathDigitizerImageColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumFullPathDigitizerImageLength },
		        new DataColumn(ImageHorzScaleColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 40 },
		        new DataColumn(ImageVertScaleColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 40 },
		        new DataColumn(ImageCountScaleColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 40 },
		        new DataColumn(ImageScaleUnitColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumImageScaleUnitLength },
		        new DataColumn(OstXmlColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 },
		        new DataColumn(SequenceNumberColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 }
	        };
	        return valueColumns;
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
	        rows.Add(new object[]
	        {
		        rowId,
		        Id,
		        TakeoffAuditId,
		        TakeoffAuditActionId,
		        DimensionType,
		        Name,
		        Value,
		        FullPathDigitizerImage,
		        ImageHorzScale,
		        ImageVertScale,
		        ImageCountScale,
		        ImageScaleUnit,
		        OstXml,
		        SequenceNumber
	        });
        }
        #endregion Estimate Schema Bulk Upsert Support Methods

        internal bool ValuesEqual(TakeoffAuditDimensionValues other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return !ReferenceEquals(other, null) && 
				Id == other.Id &&
				TakeoffAuditId == other.TakeoffAuditId &&
				TakeoffAuditActionId == other.TakeoffAuditActionId &&
				DimensionType == other.DimensionType &&
				Name == other.Name &&
				Value.Equals(other.Value) &&
				FullPathDigitizerImage == other.FullPathDigitizerImage &&
				ImageHorzScale == other.ImageHorzScale &&
				ImageVertScale == other.ImageVertScale &&
				ImageCountScale == other.ImageCountScale &&
				ImageScaleUnit == other.ImageScaleUnit &&
				OstXml == other.OstXml &&
				SequenceNumber == other.SequenceNumber;
		}
	}
}
