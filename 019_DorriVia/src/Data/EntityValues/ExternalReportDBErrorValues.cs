using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class ExternalReportDBErrorValues
    {
        #region Constants

        /// <summary>
        /// The name of the table the values represent.
        /// </summary>
        internal const string TableName = "ExternalReportDBError";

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
        /// The maximum length of the external reporting database machine name string column.
        /// </summary>
        internal const int MaximumMachineNameLength = 128;

        /// <summary>
        /// The name of the Id column.
        /// </summary>
        internal const string IdColumnName = "Id";

        /// <summary>
        /// The name of the ExternalReportDBConfigurationId column.
        /// </summary>
        internal const string ExternalReportDBConfigurationIdColumnName = "ExternalReportDBConfigurationId";

        /// <summary>
        /// The name of the MachineName column.
        /// </summary>
        internal const string MachineNameColumnName = "MachineName";

        /// <summary>
        /// The name of the UtcOccurredAt column.
        /// </summary>
        internal const string UtcOccurredAtColumnName = "UtcOccurredAt";

        /// <summary>
        /// The name of the EstimateGlobalDataSourceId column.
        /// </summary>
        internal const string EstimateGlobalDataSourceIdColumnName = "EstimateGlobalDataSourceId";

        /// <summary>
        /// The name of the Error column.
        /// </summary>
        internal const string ErrorColumnName = "Error";

        #endregion

        #region Private Fields

        #endregion

        #region Columns

        /// <summary>
        /// The Id column is the primary key column.
        /// </summary>
        internal int Id;
        internal int ExternalReportDBConfigurationId;
        internal string MachineName = string.Empty;
        internal DateTime UtcOccurredAt;
        internal Guid EstimateGlobalDataSourceId;
        internal string Error = string.Empty;

        #endregion

        #region Methods

        /// <summary>
        /// Reads the next record from the estimating database and sets the values of the object to the values in the data reader.
        /// </summary>
        /// <param name="reader">The estimating database data record reader.</param>
        /// <returns>An instance of estimate values populated from the data record.</returns>
        internal static ExternalReportDBErrorValues EstimateDBRead(IDataRecord reader)
        {
            var values = new ExternalReportDBErrorValues
            {
                Id = reader.GetInt32(0),
                ExternalReportDBConfigurationId = reader.GetInt32(1),
                MachineName = reader.GetString(2).TrimEnd(),
                UtcOccurredAt = reader.GetDateTime(3)
            };

            if (!reader.IsDBNull(4))
                values.EstimateGlobalDataSourceId = reader.GetGuid(4);

            values.Error = reader.GetString(5).TrimEnd();
            return values;
        }

        /// <summary>
        /// Creates the parameters to use for an insert or update with values in the estimating database.
        /// </summary>
        /// <param name="isInsert">The parameters are for an insert if <see langword="true"/>, otherwise, an update.</param>
        /// <returns>The list of parameters to use.</returns>
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            UtcOccurredAt = UtcOccurredAt == DateTime.MinValue ? DateTime.UtcNow : UtcOccurredAt;
            var parameters = new List<DbParameter>(8);
            if (!isInsert)
                parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));

            parameters.Add(ParameterHelper.CreateParameter(ExternalReportDBConfigurationIdColumnName, ExternalReportDBConfigurationId));
            parameters.Add(ParameterHelper.CreateParameter(MachineNameColumnName, MachineName, MaximumMachineNameLength));
            parameters.Add(ParameterHelper.CreateParameter(UtcOccurredAtColumnName, UtcOccurredAt));
            parameters.Add(ParameterHelper.CreateNullableParameter(EstimateGlobalDataSourceIdColumnName, EstimateGlobalDataSourceId));
            parameters.Add(ParameterHelper.CreateParameter(ErrorColumnName, Error, -1));

            return parameters;
        }

        /// <summary>
        /// Copies the values in this instance to a new instance.
        /// </summary>
        /// <returns>A copy of the values in this instance.</returns>
        internal ExternalReportDBErrorValues ShallowCopy() => (ExternalReportDBErrorValues)MemberwiseClone();

        /// <summary>
        /// Creates the table valued parameter columns used to identify the data passed as a table valued parameter to a stored procedure.
        /// </summary>
        /// <returns>A created array of data columns.</returns>
        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns() => new DataColumn[]
        {
            new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(IdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(ExternalReportDBConfigurationIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(MachineNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumMachineNameLength },
            new DataColumn(UtcOccurredAtColumnName, typeof(DateTime)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(EstimateGlobalDataSourceIdColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1 },
            new DataColumn(ErrorColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 },
        };

        /// <summary>
        /// Adds a record to a DataTable for the current row values in this instance.
        /// </summary>
        /// <param name="rowId">The value for the row identifier.</param>
        /// <param name="rows">The rows of the DataTable to add the row to.</param>
        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows) => rows.Add(rowId,
            Id,
            ExternalReportDBConfigurationId,
            MachineName,
            UtcOccurredAt,
            ParameterHelper.GetNullableRowParameter(EstimateGlobalDataSourceId),
            Error);

        /// <summary>
        /// Determines whether the values in two instances are the same.
        /// </summary>
        /// <param name="other">The other values to check.</param>
        /// <returns>True if the values in both instances are the same, otherwise, false.</returns>
        internal bool ValuesEqual(ExternalReportDBErrorValues other) => ReferenceEquals(this, other) ||
            other != null && Id == other.Id &&
            ExternalReportDBConfigurationId == other.ExternalReportDBConfigurationId &&
            MachineName == other.MachineName &&
            UtcOccurredAt == other.UtcOccurredAt &&
            EstimateGlobalDataSourceId == other.EstimateGlobalDataSourceId &&
            Error == other.Error;

        #endregion
    }
}
