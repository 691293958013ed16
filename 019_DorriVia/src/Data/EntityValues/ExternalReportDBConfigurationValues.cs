using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class ExternalReportDBConfigurationValues
    {
        #region Constants

        /// <summary>
        /// The name of the table the values represent.
        /// </summary>
        internal const string TableName = "ExternalReportDBConfiguration";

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
        /// The maximum length of the external reporting database name string column.
        /// </summary>
        internal const int MaximumExternalReportDBNameLength = 128;

        /// <summary>
        /// The maximum length of the default spreadsheet sequence grouping column.
        /// </summary>
        internal const int MaximumDefaultSpreadsheetSequenceGroupingLength = 10;

        /// <summary>
        /// The name of the Id column.
        /// </summary>
        internal const string IdColumnName = "Id";

        /// <summary>
        /// The name of the UniqueId column.
        /// </summary>
        internal const string UniqueIdColumnName = "UniqueId";

        /// <summary>
        /// The name of the ExternalReportDBName column.
        /// </summary>
        internal const string ExternalReportDBNameColumnName = "ExternalReportDBName";

        /// <summary>
        /// The name of the AutoAddNewEstimatesForGeneration column.
        /// </summary>
        internal const string AutoAddNewEstimatesForGenerationColumnName = "AutoAddNewEstimatesForGeneration";

        /// <summary>
        /// The name of the DefaultCombineItems column.
        /// </summary>
        internal const string DefaultCombineItemsColumnName = "DefaultCombineItems";

        /// <summary>
        /// The name of the DefaultRoundQuantities column.
        /// </summary>
        internal const string DefaultRoundQuantitiesColumnName = "DefaultRoundQuantities";

        /// <summary>
        /// The name of the DefaultAllocateAddons column.
        /// </summary>
        internal const string DefaultAllocateAddonsColumnName = "DefaultAllocateAddons";

        /// <summary>
        /// The name of the DefaultIncludeOverlines column.
        /// </summary>
        internal const string DefaultIncludeOverlinesColumnName = "DefaultIncludeOverlines";

        /// <summary>
        /// The name of the DefaultGenerateExcludedAlternates column.
        /// </summary>
        internal const string DefaultGenerateExcludedAlternatesColumnName = "DefaultGenerateExcludedAlternates";

        /// <summary>
        /// The name of the DefaultSpreadsheetSequenceGrouping column.
        /// </summary>
        internal const string DefaultSpreadsheetSequenceGroupingColumnName = "DefaultSpreadsheetSequenceGrouping";

        /// <summary>
        /// The name of the DefaultUseCurrentUnitConversionSystem column.
        /// </summary>
        internal const string DefaultUseCurrentUnitConversionSystemColumnName = "DefaultUseCurrentUnitConversionSystem";

        /// <summary>
        /// The name of the DefaultUnitConversionSystemName column.
        /// </summary>
        internal const string DefaultUnitConversionSystemNameColumnName = "DefaultUnitConversionSystemName";

        /// <summary>
        /// The name of the DefaultUseCurrentSpreadsheetSequenceGrouping column.
        /// </summary>
        internal const string DefaultUseCurrentSpreadsheetSequenceGroupingColumnName = "DefaultUseCurrentSpreadsheetSequenceGrouping";

        /// <summary>
        /// The name of the MaximumReportEstimateCount column.
        /// </summary>
        internal const string MaximumReportEstimateCountColumnName = "MaximumReportEstimateCount";

        /// <summary>
        /// The name of the EstimateTotalsSource column.
        /// </summary>
        internal const string EstimateTotalsSourceColumnName = "EstimateTotalsSource";

        /// <summary>
        /// The name of the AutoAddNewUsers column.
        /// </summary>
        internal const string AutoAddNewUsersColumnName = "AutoAddNewUsers";

        /// <summary>
        /// The name of the GenerateHeaderInfoOnly column.
        /// </summary>
        internal const string GenerateHeaderInfoOnlyColumnName = "GenerateHeaderInfoOnly";

        /// <summary>
        /// The name of the AutoGenerateOnEstimateCloseSave column.
        /// </summary>
        internal const string AutoGenerateOnEstimateCloseSaveColumnName = "AutoGenerateOnEstimateCloseSave";

        #endregion

        #region Private Fields

        #endregion

        #region Columns

        /// <summary>
        /// The Id column is the primary key column.
        /// </summary>
        internal int Id;
        /// <summary>
        /// The UniqueId column is the alternate key column.
        /// </summary>
        internal Guid UniqueId;
        internal string ExternalReportDBName = string.Empty;
        internal bool AutoAddNewEstimatesForGeneration;
        internal bool DefaultCombineItems;
        internal bool DefaultRoundQuantities;
        internal bool DefaultAllocateAddons;
        internal bool DefaultIncludeOverlines;
        internal bool DefaultGenerateExcludedAlternates;
        internal string DefaultSpreadsheetSequenceGrouping = string.Empty;
        internal bool DefaultUseCurrentUnitConversionSystem;
        internal string DefaultUnitConversionSystemName = string.Empty;
        internal bool DefaultUseCurrentSpreadsheetSequenceGrouping;
        internal int MaximumReportEstimateCount;
        internal bool EstimateTotalsSource;
        internal bool AutoAddNewUsers;
        internal bool GenerateHeaderInfoOnly;
        internal bool AutoGenerateOnEstimateCloseSave;

        #endregion

        #region Methods

        /// <summary>
        /// Reads the next record from the estimating database and sets the values of the object to the values in the data reader.
        /// </summary>
        /// <param name="reader">The estimating database data record reader.</param>
        /// <returns>An instance of estimate values populated from the data record.</returns>
        internal static ExternalReportDBConfigurationValues EstimateDBRead(IDataRecord reader) => new ExternalReportDBConfigurationValues
        {
            Id = reader.GetInt32(0),
            UniqueId = reader.GetGuid(1),
            ExternalReportDBName = reader.GetString(2).TrimEnd(),
            AutoAddNewEstimatesForGeneration = reader.GetBoolean(3),
            DefaultCombineItems = reader.GetBoolean(4),
            DefaultRoundQuantities = reader.GetBoolean(5),
            DefaultAllocateAddons = reader.GetBoolean(6),
            DefaultIncludeOverlines = reader.GetBoolean(7),
            DefaultGenerateExcludedAlternates = reader.GetBoolean(8),
            DefaultSpreadsheetSequenceGrouping = reader.GetString(9).TrimEnd(),
            DefaultUseCurrentUnitConversionSystem = reader.GetBoolean(10),
            DefaultUnitConversionSystemName = reader.GetString(11).TrimEnd(),
            DefaultUseCurrentSpreadsheetSequenceGrouping = reader.GetBoolean(12),
            MaximumReportEstimateCount = reader.GetInt32(13),
            EstimateTotalsSource = reader.GetBoolean(14),
            AutoAddNewUsers = reader.GetBoolean(15),
            GenerateHeaderInfoOnly = reader.GetBoolean(16),
            AutoGenerateOnEstimateCloseSave = reader.GetBoolean(17),
        };

        /// <summary>
        /// Creates the parameters to use for an insert or update with values in the estimating database.
        /// </summary>
        /// <param name="isInsert">The parameters are for an insert if <see langword="true"/>, otherwise, an update.</param>
        /// <returns>The list of parameters to use.</returns>
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(20);
            if (!isInsert)
                parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));

            parameters.Add(ParameterHelper.CreateParameter(UniqueIdColumnName, UniqueId));
            parameters.Add(ParameterHelper.CreateParameter(ExternalReportDBNameColumnName, ExternalReportDBName, MaximumExternalReportDBNameLength));
            parameters.Add(ParameterHelper.CreateParameter(AutoAddNewEstimatesForGenerationColumnName, AutoAddNewEstimatesForGeneration));
            parameters.Add(ParameterHelper.CreateParameter(DefaultCombineItemsColumnName, DefaultCombineItems));
            parameters.Add(ParameterHelper.CreateParameter(DefaultRoundQuantitiesColumnName, DefaultRoundQuantities));
            parameters.Add(ParameterHelper.CreateParameter(DefaultAllocateAddonsColumnName, DefaultAllocateAddons));
            parameters.Add(ParameterHelper.CreateParameter(DefaultIncludeOverlinesColumnName, DefaultIncludeOverlines));
            parameters.Add(ParameterHelper.CreateParameter(DefaultGenerateExcludedAlternatesColumnName, DefaultGenerateExcludedAlternates));
            parameters.Add(ParameterHelper.CreateParameter(DefaultSpreadsheetSequenceGroupingColumnName, DefaultSpreadsheetSequenceGrouping, MaximumDefaultSpreadsheetSequenceGroupingLength));
            parameters.Add(ParameterHelper.CreateParameter(DefaultUseCurrentUnitConversionSystemColumnName, DefaultUseCurrentUnitConversionSystem));
            parameters.Add(ParameterHelper.CreateParameter(DefaultUnitConversionSystemNameColumnName, DefaultUnitConversionSystemName, 50));
            parameters.Add(ParameterHelper.CreateParameter(DefaultUseCurrentSpreadsheetSequenceGroupingColumnName, DefaultUseCurrentSpreadsheetSequenceGrouping));
            parameters.Add(ParameterHelper.CreateParameter(MaximumReportEstimateCountColumnName, MaximumReportEstimateCount));
            parameters.Add(ParameterHelper.CreateParameter(EstimateTotalsSourceColumnName, EstimateTotalsSource));
            parameters.Add(ParameterHelper.CreateParameter(AutoAddNewUsersColumnName, AutoAddNewUsers));
            parameters.Add(ParameterHelper.CreateParameter(GenerateHeaderInfoOnlyColumnName, GenerateHeaderInfoOnly));
            parameters.Add(ParameterHelper.CreateParameter(AutoGenerateOnEstimateCloseSaveColumnName, AutoGenerateOnEstimateCloseSave));

            return parameters;
        }

        /// <summary>
        /// Copies the values in this instance to a new instance.
        /// </summary>
        /// <returns>A copy of the values in this instance.</returns>
        internal ExternalReportDBConfigurationValues ShallowCopy() => (ExternalReportDBConfigurationValues)MemberwiseClone();

        /// <summary>
        /// Creates the table valued parameter columns used to identify the data passed as a table valued parameter to a stored procedure.
        /// </summary>
        /// <returns>A created array of data columns.</returns>
        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns() => new DataColumn[]
        {
            new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(IdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(UniqueIdColumnName, typeof(Guid)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(ExternalReportDBNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumExternalReportDBNameLength },
            new DataColumn(AutoAddNewEstimatesForGenerationColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(DefaultCombineItemsColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(DefaultRoundQuantitiesColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(DefaultAllocateAddonsColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(DefaultIncludeOverlinesColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(DefaultGenerateExcludedAlternatesColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(DefaultSpreadsheetSequenceGroupingColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDefaultSpreadsheetSequenceGroupingLength },
            new DataColumn(DefaultUseCurrentUnitConversionSystemColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(DefaultUnitConversionSystemNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 50 },
            new DataColumn(DefaultUseCurrentSpreadsheetSequenceGroupingColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(MaximumReportEstimateCountColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(EstimateTotalsSourceColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(AutoAddNewUsersColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(GenerateHeaderInfoOnlyColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(AutoGenerateOnEstimateCloseSaveColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        };

        /// <summary>
        /// Adds a record to a DataTable for the current row values in this instance.
        /// </summary>
        /// <param name="rowId">The value for the row identifier.</param>
        /// <param name="rows">The rows of the DataTable to add the row to.</param>
        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows) => rows.Add(rowId,
            Id,
            UniqueId,
            ExternalReportDBName,
            AutoAddNewEstimatesForGeneration,
            DefaultCombineItems,
            DefaultRoundQuantities,
            DefaultAllocateAddons,
            DefaultIncludeOverlines,
            DefaultGenerateExcludedAlternates,
            DefaultSpreadsheetSequenceGrouping,
            DefaultUseCurrentUnitConversionSystem,
            DefaultUnitConversionSystemName,
            DefaultUseCurrentSpreadsheetSequenceGrouping,
            MaximumReportEstimateCount,
            EstimateTotalsSource,
            AutoAddNewUsers,
            GenerateHeaderInfoOnly,
            AutoGenerateOnEstimateCloseSave);

        /// <summary>
        /// Determines whether the values in two instances are the same.
        /// </summary>
        /// <param name="other">The other values to check.</param>
        /// <returns>True if the values in both instances are the same, otherwise, false.</returns>
        internal bool ValuesEqual(ExternalReportDBConfigurationValues other) => ReferenceEquals(this, other) ||
            other != null && Id == other.Id &&
            UniqueId == other.UniqueId &&
            ExternalReportDBName == other.ExternalReportDBName &&
            AutoAddNewEstimatesForGeneration == other.AutoAddNewEstimatesForGeneration &&
            DefaultCombineItems == other.DefaultCombineItems &&
            DefaultRoundQuantities == other.DefaultRoundQuantities &&
            DefaultAllocateAddons == other.DefaultAllocateAddons &&
            DefaultIncludeOverlines == other.DefaultIncludeOverlines &&
            DefaultGenerateExcludedAlternates == other.DefaultGenerateExcludedAlternates &&
            DefaultSpreadsheetSequenceGrouping == other.DefaultSpreadsheetSequenceGrouping &&
            DefaultUseCurrentUnitConversionSystem == other.DefaultUseCurrentUnitConversionSystem &&
            DefaultUnitConversionSystemName == other.DefaultUnitConversionSystemName &&
            DefaultUseCurrentSpreadsheetSequenceGrouping == other.DefaultUseCurrentSpreadsheetSequenceGrouping &&
            MaximumReportEstimateCount == other.MaximumReportEstimateCount &&
            EstimateTotalsSource == other.EstimateTotalsSource &&
            AutoAddNewUsers == other.AutoAddNewUsers &&
            GenerateHeaderInfoOnly == other.GenerateHeaderInfoOnly &&
            AutoGenerateOnEstimateCloseSave == other.AutoGenerateOnEstimateCloseSave;

        #endregion
    }
}
