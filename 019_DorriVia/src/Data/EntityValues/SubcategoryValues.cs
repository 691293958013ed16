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
    internal sealed class SubcategoryValues
    {
        /// <summary>
        /// Table name.
        /// </summary>
        internal const string TableName = "Subcategory";
        
        #region Bulk Stored Procedure Support
        // Bulk update and insert stored procedure names and table parameters.  This support code would be generated
        // when there is a valid bulk stored procedure defined for the entity.

        /// <summary>
        /// Bulk update stored procedure name.
        /// </summary>
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_Subcategory_BulkUpdate]";
        /// <summary>
        /// Bulk insert stored procedure name.
        /// </summary>
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_Subcategory_BulkInsert]";
        /// <summary>
        /// Bulk stored procedure table parameter name.
        /// </summary>
        internal const string BulkUpsertTableParameterName = "InputTable";
        #endregion
        
        #region Database Field Length Metadata

        /// <summary>
        /// The maximum length of the [Description] column.
        /// </summary>
        internal const int MaximumDescriptionLength = 20;
        #endregion
        #region Database Column Name Constants
	    
	    /// <summary>
	    /// The database column name for the 'SubcategoryId' column.
	    /// </summary>
        internal const string SubcategoryIdColumnName = "SubcategoryId";
	    /// <summary>
	    /// The database column name for the 'Description' column.
	    /// </summary>
        internal const string DescriptionColumnName = "Description";
	    /// <summary>
	    /// The database column name for the 'UnitName' column.
	    /// </summary>
        internal const string UnitNameColumnName = "UnitName";
	    /// <summary>
	    /// The database column name for the 'EstimateId' column.
	    /// </summary>
        internal const string EstimateIdColumnName = "EstimateId";
        #endregion
        #region Estimate Schema Stored Procedure Select SQL Statements
	    
	    /// <summary>
	    /// The SQL statement used to select a TAKEOFF_SUBCATEGORY record using a Procedure handler.
	    /// </summary>
        internal const string EstimateDBSelectEstimateIdStatement = @"
SELECT
    [SubcategoryId],
    [Description],
    [UnitName]
FROM
    [dbo].[Subcategory]
WHERE
    [EstimateId] = @EstimateId ";

	    /// <summary>
	    /// The SQL statement used to select a TAKEOFF_SUBCATEGORY record using a Procedure handler.
	    /// </summary>
        internal const string EstimateDBSelectEstimateIdSubcategoryIdStatement = @"
SELECT
    [SubcategoryId],
    [Description],
    [UnitName]
FROM
    [dbo].[Subcategory]
WHERE
    [EstimateId] = @EstimateId
    AND [SubcategoryId] = @SubcategoryId ";

	    /// <summary>
	    /// The SQL statement used to select a TAKEOFF_SUBCATEGORY record using a Procedure handler.
	    /// </summary>
        internal const string EstimateDBSelectEstimateIdDescriptionStatement = @"
SELECT
    [SubcategoryId],
    [Description],
    [UnitName]
FROM
    [dbo].[Subcategory]
WHERE
    [EstimateId] = @EstimateId
    AND [Description] = @Description ";

	    /// <summary>
	    /// The SQL statement used to select a TAKEOFF_SUBCATEGORY record using a Procedure handler.
	    /// </summary>
        internal const string EstimateDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[Subcategory] WHERE [EstimateId] = @EstimateId";
        
        #endregion
        #region Master Schema Stored Procedure Select SQL Statements
	    
	    /// <summary>
	    /// The SQL statement used to select a TAKEOFF_SUBCATEGORY record using a Procedure handler.
	    /// </summary>
        internal const string StandardDBSelectStatement = @"
SELECT
    [SubcategoryId],
    [Description],
    [UnitName]
FROM
    [dbo].[Subcategory] ";

	    /// <summary>
	    /// The SQL statement used to select a TAKEOFF_SUBCATEGORY record using a Procedure handler.
	    /// </summary>
        internal const string StandardDBSelectSubcategoryIdStatement = @"
SELECT
    [SubcategoryId],
    [Description],
    [UnitName]
FROM
    [dbo].[Subcategory]
WHERE
    [SubcategoryId] = @SubcategoryId ";

	    /// <summary>
	    /// The SQL statement used to select a TAKEOFF_SUBCATEGORY record using a Procedure handler.
	    /// </summary>
        internal const string StandardDBSelectDescriptionStatement = @"
SELECT
    [SubcategoryId],
    [Description],
    [UnitName]
FROM
    [dbo].[Subcategory]
WHERE
    [Description] = @Description ";

	    /// <summary>
	    /// The SQL statement used to select a TAKEOFF_SUBCATEGORY record using a Procedure handler.
	    /// </summary>
        internal const string StandardDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[Subcategory]";
        
        #endregion
        #region Database Schema Fields
        // Entity fields only - no calculated fields.
		internal System.Int32 Id;
        internal System.String Description = string.Empty;
        internal System.String UnitName = string.Empty;
        #endregion
        #region Estimate Schema IEntityObjectData Support Methods 

        internal static SubcategoryValues EstimateDBRead(IDataRecord reader)
        {
	        SubcategoryValues result = new SubcategoryValues();
	        result.Id = reader.GetInt32(0);
			result.Description = reader.GetString(1).TrimEnd();			if (!reader.IsDBNull(2))
			{
				result.UnitName = reader.GetString(2).TrimEnd();			}
	        return result;
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var res = new List<DbParameter>(5);
            if (!isInsert)
            {
                res.Add(ParameterHelper.CreateParameter(SubcategoryIdColumnName, Id));
            }
            res.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength));
            res.Add(ParameterHelper.CreateNullableParameter(UnitNameColumnName, UnitName, 8));

            return res;
        }
        #endregion Estimate Schema Procedure Support Methods 
        #region Master Schema IEntityObjectData Support Methods 

        internal static SubcategoryValues StandardDBRead(IDataRecord reader)
        {
	        SubcategoryValues result = new SubcategoryValues();
	        result.Id = reader.GetInt32(0);
			result.Description = reader.GetString(1).TrimEnd();			if (!reader.IsDBNull(2))
			{
				result.UnitName = reader.GetString(2).TrimEnd();			}
	        return result;
        }

        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            var res = new List<DbParameter>(5);
            if (!isInsert)
            {
                res.Add(ParameterHelper.CreateParameter(SubcategoryIdColumnName, Id));
            }
            res.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength));
            res.Add(ParameterHelper.CreateNullableParameter(UnitNameColumnName, UnitName, 8));

            return res;
        }
        #endregion Master Schema Procedure Support Methods 
        #region Cloning and Hashing Support Methods

        internal SubcategoryValues ShallowCopy()
        {
	        return (SubcategoryValues) MemberwiseClone();
        }
        #endregion 

        #region Estimate Schema Bulk Upsert Support Methods

        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
	        DataColumn[] valueColumns =
	        {
		        new DataColumn("RowId", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
		        new DataColumn(SubcategoryIdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
		        new DataColumn(DescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength },
		        new DataColumn(UnitNameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 8 }
	        };
	        return valueColumns;
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
	        rows.Add(new object[]
	        {
		        rowId,
		        Id,
		        Description,
		        ParameterHelper.GetNullableRowParameter(UnitName)
	        });
        }
        #endregion Estimate Schema Bulk Upsert Support Methods

        #region Master Schema Bulk Upsert Support Methods

        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
	        DataColumn[] valueColumns =
	        {
		        new DataColumn("RowId", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
		        new DataColumn(SubcategoryIdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
		        new DataColumn(DescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength },
		        new DataColumn(UnitNameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 8 }
	        };
	        return valueColumns;
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
	        rows.Add(new object[]
	        {
		        rowId,
		        Id,
		        Description,
		        ParameterHelper.GetNullableRowParameter(UnitName)
	        });
        }
        #endregion Master Schema Bulk Upsert Support Methods


        internal bool ValuesEqual(SubcategoryValues other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return !ReferenceEquals(other, null) && 
				Id == other.Id &&
				Description == other.Description &&
				UnitName == other.UnitName;
		}
	}
}
