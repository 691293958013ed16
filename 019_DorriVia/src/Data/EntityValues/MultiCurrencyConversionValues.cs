using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace DorriVia.Data.EntityValues
{
    /// <summary>
    /// Represents the entity values for the table MultiCurrencyConversion.
    /// </summary>
    [GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class MultiCurrencyConversionValues
    {
        internal const string TableName = "MultiCurrencyConversion";

        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_MultiCurrencyConversion_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_MultiCurrencyConversion_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";

#region StringLengths

        internal const int MaximumNameLength = 50;
        internal const int MaximumForeignCurrencyLength = 3;

#endregion

#region Column Names

        internal const string MultiCurrencyConversionIdColumnName = "MultiCurrencyConversionId";
        internal const string NameColumnName = "Name";
        internal const string ForeignCurrencyColumnName = "ForeignCurrency";
        internal const string AuditDateColumnName = "AuditDate";
        internal const string NoteColumnName = "Note";
        internal const string EstimateIdColumnName = "EstimateId";
        internal const string ConversionFactorColumnName = "ConversionFactor";

#endregion

#region Column Fields

        internal int Id;
        internal string Name = string.Empty;
        internal string ForeignCurrency = string.Empty;
        internal DateTime AuditDate;
        internal string Note = string.Empty;
        internal double ConversionFactor;

#endregion

#region EstimateDB

#region SQL Text to Select From MultiCurrencyConversion

internal const string EstimateDBSelectEstimateIdStatement = @"
SELECT
    [MultiCurrencyConversionId],
    [Name],
    [ForeignCurrency],
    [AuditDate],
    [Note],
    [ConversionFactor]
FROM
    [dbo].[MultiCurrencyConversion]
WHERE
    [EstimateId] = @EstimateId ";

internal const string EstimateDBSelectEstimateIdMultiCurrencyConversionIdStatement = @"
SELECT
    [MultiCurrencyConversionId],
    [Name],
    [ForeignCurrency],
    [AuditDate],
    [Note],
    [ConversionFactor]
FROM
    [dbo].[MultiCurrencyConversion]
WHERE
    [EstimateId] = @EstimateId
    AND [MultiCurrencyConversionId] = @MultiCurrencyConversionId ";

internal const string EstimateDBSelectEstimateIdForeignCurrencyStatement = @"
SELECT
    [MultiCurrencyConversionId],
    [Name],
    [ForeignCurrency],
    [AuditDate],
    [Note],
    [ConversionFactor]
FROM
    [dbo].[MultiCurrencyConversion]
WHERE
    [EstimateId] = @EstimateId
    AND [ForeignCurrency] = @ForeignCurrency ";

internal const string EstimateDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[MultiCurrencyConversion] WHERE [EstimateId] = @EstimateId";

#endregion

        /// <summary>
        /// Creates a read copy of an item.
        /// </summary>
        /// <remarks>PreCondition: DataReader must have been read and must be positioned on a row.</remarks>
        /// <param name="reader">Data reader to read a row from.</param>
        /// <returns>The filled MultiCurrencyConversionValues.</returns>
        internal static MultiCurrencyConversionValues EstimateDBRead(IDataRecord reader)
        {
            var retObj = new MultiCurrencyConversionValues();

            retObj.Id = reader.GetInt32(0);
            retObj.Name = (reader.GetString(1)).TrimEnd();
            retObj.ForeignCurrency = (reader.GetString(2)).TrimEnd();
            if (!reader.IsDBNull(3))
            {
                retObj.AuditDate = reader.GetDateTime(3);
            }
            retObj.Note = (reader.GetString(4)).TrimEnd();
            retObj.ConversionFactor = reader.GetDouble(5);

            return retObj;
        }

        /// <summary>
        /// Creates a collection of parameters for inserting or updating.
        /// </summary>
        /// <param name="isInsert">True if the values are for insert, false if for update.</param>
        /// <returns>The collection of parameters.</returns>
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(8);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(MultiCurrencyConversionIdColumnName, Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter(ForeignCurrencyColumnName, ForeignCurrency, MaximumForeignCurrencyLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(AuditDateColumnName, AuditDate));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
            parameters.Add(ParameterHelper.CreateParameter(ConversionFactorColumnName, ConversionFactor));

            return parameters;
        }

        internal MultiCurrencyConversionValues ShallowCopy()
        {
            return (MultiCurrencyConversionValues)MemberwiseClone();
        }

        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns() 
        {
            return new DataColumn[]
                       {
                           new DataColumn("RowId", typeof(int)){AllowDBNull=false, MaxLength=-1},
                           new DataColumn(MultiCurrencyConversionIdColumnName, typeof(int)){AllowDBNull=false, MaxLength=-1},
                           new DataColumn(NameColumnName, typeof(string)){AllowDBNull=false, MaxLength=MaximumNameLength},
                           new DataColumn(ForeignCurrencyColumnName, typeof(string)){AllowDBNull=false, MaxLength=MaximumForeignCurrencyLength},
                           new DataColumn(AuditDateColumnName, typeof(DateTime)){AllowDBNull=true, MaxLength=-1},
                           new DataColumn(NoteColumnName, typeof(string)){AllowDBNull=false, MaxLength=-1},
                           new DataColumn(ConversionFactorColumnName, typeof(double)){AllowDBNull=false, MaxLength=-1},
                       }; 
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(rowId, Id, Name, ForeignCurrency, ParameterHelper.GetNullableRowParameter(AuditDate), Note, ConversionFactor);
        }

#endregion

        /// <summary>
        /// Allows value equality check of two objects.
        /// </summary>
        /// <param name="other">Object to compare to.</param>
        /// <returns>True if both are equal, false otherwise.</returns>
        internal bool ValuesEqual(MultiCurrencyConversionValues other)
        {
            return ((this == other) || (other != null
                                        && Id == other.Id
                                        && Name == other.Name
                                        && ForeignCurrency == other.ForeignCurrency
                                        && AuditDate == other.AuditDate
                                        && Note == other.Note
                                        && ConversionFactor.Equals(other.ConversionFactor)));
        }
    }
}
