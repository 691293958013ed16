using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class ExternalToolValues
    {
        #region Constants

        /// <summary>
        /// The name of the table the values represent.
        /// </summary>
        internal const string TableName = "ExternalTool";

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
        /// The maximum length of the external reporting database user name string column.
        /// </summary>
        internal const int MaximumUserNameLength = 128;

        /// <summary>
        /// The maximum length of the external reporting database command string column.
        /// </summary>
        internal const int MaximumCommandLength = 260;

        /// <summary>
        /// The maximum length of the external reporting database initial directory string column.
        /// </summary>
        internal const int MaximumInitialDirectoryLength = 260;

        /// <summary>
        /// The name of the Id column.
        /// </summary>
        internal const string IdColumnName = "Id";

        /// <summary>
        /// The name of the UserName column.
        /// </summary>
        internal const string UserNameColumnName = "UserName";

        /// <summary>
        /// The name of the Title column.
        /// </summary>
        internal const string TitleColumnName = "Title";

        /// <summary>
        /// The name of the Command column.
        /// </summary>
        internal const string CommandColumnName = "Command";

        /// <summary>
        /// The name of the Arguments column.
        /// </summary>
        internal const string ArgumentsColumnName = "Arguments";

        /// <summary>
        /// The name of the InitialDirectory column.
        /// </summary>
        internal const string InitialDirectoryColumnName = "InitialDirectory";

        /// <summary>
        /// The name of the GenerateExternalData column.
        /// </summary>
        internal const string GenerateExternalDataColumnName = "GenerateExternalData";

        /// <summary>
        /// The name of the ExternalReportDBConfigurationId column.
        /// </summary>
        internal const string ExternalReportDBConfigurationIdColumnName = "ExternalReportDBConfigurationId";

        #endregion

        #region Private Fields

        #endregion

        #region Columns

        /// <summary>
        /// The Id column is the primary key column.
        /// </summary>
        internal int Id;
        internal string UserName = string.Empty;
        internal string Title = string.Empty;
        internal string Command = string.Empty;
        internal string Arguments = string.Empty;
        internal string InitialDirectory = string.Empty;
        internal bool GenerateExternalData;
        internal int ExternalReportDBConfigurationId;

        #endregion

        #region Methods

        /// <summary>
        /// Reads the next record from the estimating database and sets the values of the object to the values in the data reader.
        /// </summary>
        /// <param name="reader">The estimating database data record reader.</param>
        /// <returns>An instance of estimate values populated from the data record.</returns>
        internal static ExternalToolValues EstimateDBRead(IDataRecord reader)
        {
            var values = new ExternalToolValues
            {
                Id = reader.GetInt32(0),
                UserName = reader.GetString(1).TrimEnd(),
                Title = reader.GetString(2).TrimEnd(),
                Command = reader.GetString(3).TrimEnd(),
                Arguments = reader.GetString(4).TrimEnd(),
                InitialDirectory = reader.GetString(5).TrimEnd(),
                GenerateExternalData = reader.GetBoolean(6)
            };

            if (!reader.IsDBNull(7))
                values.ExternalReportDBConfigurationId = reader.GetInt32(7);

            return values;
        }

        /// <summary>
        /// Creates the parameters to use for an insert or update with values in the estimating database.
        /// </summary>
        /// <param name="isInsert">The parameters are for an insert if <see langword="true"/>, otherwise, an update.</param>
        /// <returns>The list of parameters to use.</returns>
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(10);
            if (!isInsert)
                parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));

            parameters.Add(ParameterHelper.CreateParameter(UserNameColumnName, UserName, MaximumUserNameLength));
            parameters.Add(ParameterHelper.CreateParameter(TitleColumnName, Title, -1));
            parameters.Add(ParameterHelper.CreateParameter(CommandColumnName, Command, MaximumCommandLength));
            parameters.Add(ParameterHelper.CreateParameter(ArgumentsColumnName, Arguments, -1));
            parameters.Add(ParameterHelper.CreateParameter(InitialDirectoryColumnName, InitialDirectory, MaximumInitialDirectoryLength));
            parameters.Add(ParameterHelper.CreateParameter(GenerateExternalDataColumnName, GenerateExternalData));
            parameters.Add(ParameterHelper.CreateNullableParameter(ExternalReportDBConfigurationIdColumnName, ExternalReportDBConfigurationId));

            return parameters;
        }

        /// <summary>
        /// Copies the values in this instance to a new instance.
        /// </summary>
        /// <returns>A copy of the values in this instance.</returns>
        internal ExternalToolValues ShallowCopy() => (ExternalToolValues)MemberwiseClone();

        /// <summary>
        /// Creates the table valued parameter columns used to identify the data passed as a table valued parameter to a stored procedure.
        /// </summary>
        /// <returns>A created array of data columns.</returns>
        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns() => new DataColumn[]
        {
            new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(IdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(UserNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumUserNameLength },
            new DataColumn(TitleColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(CommandColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumCommandLength },
            new DataColumn(ArgumentsColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(InitialDirectoryColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumInitialDirectoryLength },
            new DataColumn(GenerateExternalDataColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(ExternalReportDBConfigurationIdColumnName, typeof(int)) { AllowDBNull = true, MaxLength = -1 },
        };

        /// <summary>
        /// Adds a record to a DataTable for the current row values in this instance.
        /// </summary>
        /// <param name="rowId">The value for the row identifier.</param>
        /// <param name="rows">The rows of the DataTable to add the row to.</param>
        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows) => rows.Add(rowId,
            Id,
            UserName,
            Title,
            Command,
            Arguments,
            InitialDirectory,
            GenerateExternalData,
            ParameterHelper.GetNullableRowParameter(ExternalReportDBConfigurationId));

        /// <summary>
        /// Determines whether the values in two instances are the same.
        /// </summary>
        /// <param name="other">The other values to check.</param>
        /// <returns>True if the values in both instances are the same, otherwise, false.</returns>
        internal bool ValuesEqual(ExternalToolValues other) => ReferenceEquals(this, other) ||
            other != null && Id == other.Id &&
            UserName == other.UserName &&
            Title == other.Title &&
            Command == other.Command &&
            Arguments == other.Arguments &&
            InitialDirectory == other.InitialDirectory &&
            GenerateExternalData == other.GenerateExternalData &&
            ExternalReportDBConfigurationId == other.ExternalReportDBConfigurationId;

        #endregion
    }
}
