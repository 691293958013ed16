using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class ExternalReportDBEstimateValues
    {
        #region Constants

        /// <summary>
        /// The name of the table the values represent.
        /// </summary>
        internal const string TableName = "ExternalReportDBEstimate";

        /// <summary>
        /// The name of the stored procedure to bulk update records in the external reporting database.
        /// </summary>
        internal const string BulkUpdateStoredProcedureName = $"[dbo].[est_{TableName}_BulkUpdate]";

        /// <summary>
        /// The name of the stored procedure to bulk insert records in the external reporting database.
        /// </summary>
        internal const string BulkInsertStoredProcedureName = $"[dbo].[est_{TableName}_BulkInsert]";

        /// <summary>
        /// The name of the input table value parameter to use when bulk updating or inserting in the external reporting database tables.
        /// </summary>
        internal const string BulkUpsertTableParameterName = "InputTable";

        /// <summary>
        /// The name of the Id column.
        /// </summary>
        internal const string IdColumnName = "Id";

        /// <summary>
        /// The name of the ExternalReportDBConfigurationId column.
        /// </summary>
        internal const string ExternalReportDBConfigurationIdColumnName = "ExternalReportDBConfigurationId";

        /// <summary>
        /// The name of the EstimateId column.
        /// </summary>
        internal const string EstimateIdColumnName = "EstimateId";

        #endregion

        #region Private Fields

        #endregion

        #region Columns

        /// <summary>
        /// The Id column is the primary key column.
        /// </summary>
        internal int Id;
        internal int ExternalReportDBConfigurationId;
        internal int EstimateId;

        #endregion

        #region Methods

        /// <summary>
        /// Reads the next record from the estimating database and sets the values of the object to the values in the data reader.
        /// </summary>
        /// <param name="reader">The estimating database data record reader.</param>
        /// <returns>An instance of estimate values populated from the data record.</returns>
        internal static ExternalReportDBEstimateValues EstimateDBRead(IDataRecord reader) => new ExternalReportDBEstimateValues
        {
            Id = reader.GetInt32(0),
            ExternalReportDBConfigurationId = reader.GetInt32(1),
            EstimateId = reader.GetInt32(2)
        };

        /// <summary>
        /// Creates the parameters to use for an insert or update with values in the estimating database.
        /// </summary>
        /// <param name="isInsert">The parameters are for an insert if <see langword="true"/>, otherwise, an update.</param>
        /// <returns>The list of parameters to use.</returns>
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(5);
            if (!isInsert)
                parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));

            parameters.Add(ParameterHelper.CreateParameter(ExternalReportDBConfigurationIdColumnName, ExternalReportDBConfigurationId));
            parameters.Add(ParameterHelper.CreateParameter(EstimateIdColumnName, EstimateId));

            return parameters;
        }

        /// <summary>
        /// Copies the values in this instance to a new instance.
        /// </summary>
        /// <returns>A copy of the values in this instance.</returns>
        internal ExternalReportDBEstimateValues ShallowCopy() => (ExternalReportDBEstimateValues)MemberwiseClone();

        /// <summary>
        /// Creates the table valued parameter columns used to identify the data passed as a table valued parameter to a stored procedure.
        /// </summary>
        /// <returns>A created array of data columns.</returns>
        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns() => new DataColumn[]
        {
            new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(IdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(ExternalReportDBConfigurationIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(EstimateIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
        };

        /// <summary>
        /// Adds a record to a DataTable for the current row values in this instance.
        /// </summary>
        /// <param name="rowId">The value for the row identifier.</param>
        /// <param name="rows">The rows of the DataTable to add the row to.</param>
        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows) => rows.Add(rowId,
            Id,
            ExternalReportDBConfigurationId,
            EstimateId);

        /// <summary>
        /// Determines whether the values in two instances are the same.
        /// </summary>
        /// <param name="other">The other values to check.</param>
        /// <returns>True if the values in both instances are the same, otherwise, false.</returns>
        internal bool ValuesEqual(ExternalReportDBEstimateValues other) => ReferenceEquals(this, other) ||
            other != null && Id == other.Id &&
            ExternalReportDBConfigurationId == other.ExternalReportDBConfigurationId &&
            EstimateId == other.EstimateId;

        #endregion
    }
}
