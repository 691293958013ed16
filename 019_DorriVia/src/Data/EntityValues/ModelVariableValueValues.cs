using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    /// <summary>
    /// Values for the ModelVariableValue entity.
    /// </summary>
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class ModelVariableValueValues
    {
        #region Constants

        /// <summary>
        /// The table name.
        /// </summary>
        internal const string TableName = "ModelVariableValue";

        /// <summary>
        /// The bulk update stored procedure name.
        /// </summary>
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_ModelVariableValue_BulkUpdate]";

        /// <summary>
        /// The bulk insert stored procedure name.
        /// </summary>
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_ModelVariableValue_BulkInsert]";

        /// <summary>
        /// The bulk upsert data table parameter name.
        /// </summary>
        internal const string BulkUpsertTableParameterName = "InputTable";

        /// <summary>
        /// The maximum answer length.
        /// </summary>
        internal const int MaximumAnswerLength = 420;

        /// <summary>
        /// The estimate id column name.
        /// </summary>
        internal const string EstimateIdColumnName = "EstimateId";

        /// <summary>
        /// The model variable value id column name.
        /// </summary>
        internal const string ModelVariableValueIdColumnName = "ModelVariableValueId";

        /// <summary>
        /// The model id column name.
        /// </summary>
        internal const string ModelIdColumnName = "ModelId";

        /// <summary>
        /// The model line id column name.
        /// </summary>
        internal const string ModelLineIdColumnName = "ModelLineId";

        /// <summary>
        /// The model takeoff pass id column name.
        /// </summary>
        internal const string ModelTakeoffPassIdColumnName = "ModelTakeoffPassId";

        /// <summary>
        /// The model variable pass id column name.
        /// </summary>
        internal const string ModelVariablePassIdColumnName = "ModelVariablePassId";

        /// <summary>
        /// The name column name.
        /// </summary>
        internal const string NameColumnName = "Name";

        /// <summary>
        /// The is quantity column name.
        /// </summary>
        internal const string IsQuantityColumnName = "IsQuantity";

        /// <summary>
        /// The show variable column name.
        /// </summary>
        internal const string ShowVariableColumnName = "ShowVariable";

        /// <summary>
        /// The have answer column name.
        /// </summary>
        internal const string HaveAnswerColumnName = "HaveAnswer";

        /// <summary>
        /// The answer column name.
        /// </summary>
        internal const string AnswerColumnName = "Answer";

        #endregion Constants

        #region Values

        /// <summary>
        /// The id.
        /// </summary>
        internal long Id;

        /// <summary>
        /// The model id.
        /// </summary>
        internal int ModelId;

        /// <summary>
        /// The model line id.
        /// </summary>
        internal int ModelLineId;

        /// <summary>
        /// The model takeoff pass id.
        /// </summary>
        internal int ModelTakeoffPassId;

        /// <summary>
        /// The model variable pass id.
        /// </summary>
        internal int ModelVariablePassId;

        /// <summary>
        /// The name.
        /// </summary>
        internal string Name = String.Empty;

        /// <summary>
        /// The is quantity.
        /// </summary>
        internal bool IsQuantity;

        /// <summary>
        /// The show variable.
        /// </summary>
        internal bool ShowVariable;

        /// <summary>
        /// The have answer.
        /// </summary>
        internal bool HaveAnswer;

        /// <summary>
        /// The answer.
        /// </summary>
        internal string Answer = String.Empty;

        #endregion Values

        #region DatabaseAccess

        /// <summary>
        /// Create an instance with data from the reader.
        /// </summary>
        /// <param name="reader">The data record.</param>
        /// <returns>The created instance.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "ordinal", Justification = "ordinal may be unused")]
        internal static ModelVariableValueValues EstimateDBRead(IDataRecord reader)
        {
            var information = new ModelVariableValueValues()
            {
                Id = reader.GetInt64(0),
                ModelId = reader.GetInt32(1),
                ModelLineId = reader.GetInt32(2),
                ModelTakeoffPassId = reader.GetInt32(3),
                ModelVariablePassId = reader.GetInt32(4),
                Name = reader.GetString(5).TrimEnd(),
                IsQuantity = reader.GetBoolean(6),
                ShowVariable = reader.GetBoolean(7),
                HaveAnswer = reader.GetBoolean(8),
                Answer = reader.GetString(9).TrimEnd(),
            };

            return information;
        }

        /// <summary>
        /// Creates the parameters for insert or update.
        /// </summary>
        /// <param name="isInsert">Whether it is an insert.</param>
        /// <returns>The created parameters.</returns>
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(12);
            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(ModelVariableValueValues.ModelVariableValueIdColumnName, this.Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(ModelVariableValueValues.ModelIdColumnName, this.ModelId));
            parameters.Add(ParameterHelper.CreateParameter(ModelVariableValueValues.ModelLineIdColumnName, this.ModelLineId));
            parameters.Add(ParameterHelper.CreateParameter(ModelVariableValueValues.ModelTakeoffPassIdColumnName, this.ModelTakeoffPassId));
            parameters.Add(ParameterHelper.CreateParameter(ModelVariableValueValues.ModelVariablePassIdColumnName, this.ModelVariablePassId));
            parameters.Add(ParameterHelper.CreateParameter(ModelVariableValueValues.NameColumnName, this.Name, 70));
            parameters.Add(ParameterHelper.CreateParameter(ModelVariableValueValues.IsQuantityColumnName, this.IsQuantity));
            parameters.Add(ParameterHelper.CreateParameter(ModelVariableValueValues.ShowVariableColumnName, this.ShowVariable));
            parameters.Add(ParameterHelper.CreateParameter(ModelVariableValueValues.HaveAnswerColumnName, this.HaveAnswer));
            parameters.Add(ParameterHelper.CreateParameter(ModelVariableValueValues.AnswerColumnName, this.Answer, ModelVariableValueValues.MaximumAnswerLength));

            return parameters;
        }

        #endregion DatabaseAccess

        #region EntityValues

        /// <summary>
        /// Creates a shallow copy.
        /// </summary>
        /// <returns>The created copy.</returns>
        internal ModelVariableValueValues ShallowCopy()
        {
            return (ModelVariableValueValues)this.MemberwiseClone();
        }

        #endregion EntityValues

        #region BulkUpsertProcedures

        /// <summary>
        /// Creates a data table in the form of the bulk upsert table valued parameter schema.
        /// </summary>
        /// <returns>The created columns.</returns>
        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelVariableValueValues.ModelVariableValueIdColumnName, typeof(long)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelVariableValueValues.ModelIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelVariableValueValues.ModelLineIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelVariableValueValues.ModelTakeoffPassIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelVariableValueValues.ModelVariablePassIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelVariableValueValues.NameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 70 },
                new DataColumn(ModelVariableValueValues.IsQuantityColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelVariableValueValues.ShowVariableColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelVariableValueValues.HaveAnswerColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelVariableValueValues.AnswerColumnName, typeof(string)) { AllowDBNull = false, MaxLength = ModelVariableValueValues.MaximumAnswerLength },
            };
        }

        /// <summary>
        /// Add table valued parameter row.
        /// </summary>
        /// <param name="rowId">The row id.</param>
        /// <param name="rows">The rows to add to.</param>
        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(new object[]
            {
                rowId,
                this.Id,
                this.ModelId,
                this.ModelLineId,
                this.ModelTakeoffPassId,
                this.ModelVariablePassId,
                this.Name,
                this.IsQuantity,
                this.ShowVariable,
                this.HaveAnswer,
                this.Answer,
            });
        }

        #endregion BulkUpsertProcedures

        /// <summary>
        /// Gets whether the values are equal.
        /// </summary>
        /// <param name="other">The other values to compare.</param>
        /// <returns>Whether the values are equal.</returns>
        internal bool ValuesEqual(ModelVariableValueValues other)
        {
            return object.ReferenceEquals(this, other) || (other != null
                && this.Id == other.Id
                && this.ModelId == other.ModelId
                && this.ModelLineId == other.ModelLineId
                && this.ModelTakeoffPassId == other.ModelTakeoffPassId
                && this.ModelVariablePassId == other.ModelVariablePassId
                && this.Name == other.Name
                && this.IsQuantity == other.IsQuantity
                && this.ShowVariable == other.ShowVariable
                && this.HaveAnswer == other.HaveAnswer
                && this.Answer == other.Answer
                );
        }
    }
}
