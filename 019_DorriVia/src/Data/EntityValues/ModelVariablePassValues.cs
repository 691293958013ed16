namespace DorriVia.Data.EntityValues
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Represents the values of a single ModelVariablePass database record.
    /// </summary>
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class ModelVariablePassValues
    {
        internal const string TableName = "ModelVariablePass";
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_ModelVariablePass_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_ModelVariablePass_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";
        internal const string ModelVariablePassIdColumnName = "ModelVariablePassId";
        internal const string ModelIdColumnName = "ModelId";
        internal const string ModelLineIdColumnName = "ModelLineId";
        internal const string ModelTakeoffPassIdColumnName = "ModelTakeoffPassId";
        internal const string NoteColumnName = "Note";
        internal const string EstimateIdColumnName = "EstimateId";
        internal const string NumberColumnName = "Number";
        internal int Id;
        internal int ModelId;
        internal int ModelLineId;
        internal int ModelTakeoffPassId;
        internal string Note = string.Empty;
        internal int Number;

        internal static ModelVariablePassValues EstimateDBRead(IDataRecord reader)
        {
            return new ModelVariablePassValues
            {
                Id = reader.GetInt32(0),
                ModelId = reader.GetInt32(1),
                ModelLineId = reader.GetInt32(2),
                ModelTakeoffPassId = reader.GetInt32(3),
                Note = reader.GetString(4).TrimEnd(),
                Number = reader.GetInt32(5)
            };
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(8);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(ModelVariablePassIdColumnName, Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(ModelIdColumnName, ModelId));
            parameters.Add(ParameterHelper.CreateParameter(ModelLineIdColumnName, ModelLineId));
            parameters.Add(ParameterHelper.CreateParameter(ModelTakeoffPassIdColumnName, ModelTakeoffPassId));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
            parameters.Add(ParameterHelper.CreateParameter(NumberColumnName, Number));

            return parameters;
        }

        internal ModelVariablePassValues ShallowCopy()
        {
            return (ModelVariablePassValues)this.MemberwiseClone();
        }

        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelVariablePassIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelLineIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelTakeoffPassIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(NumberColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(
                rowId,
                Id,
                ModelId,
                ModelLineId,
                ModelTakeoffPassId,
                Note,
                Number);
        }

        internal bool ValuesEqual(ModelVariablePassValues other)
        {
            return
                ReferenceEquals(this, other) ||
                (other != null &&
                Id == other.Id &&
                ModelId == other.ModelId &&
                ModelLineId == other.ModelLineId &&
                ModelTakeoffPassId == other.ModelTakeoffPassId &&
                StringComparer.Ordinal.Equals(Note, other.Note) &&
                Number == other.Number);
        }
    }
}
