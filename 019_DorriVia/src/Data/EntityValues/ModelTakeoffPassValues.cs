namespace DorriVia.Data.EntityValues
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Represents the values of a single ModelTakeoffPass database record.
    /// </summary>
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class ModelTakeoffPassValues
    {
        internal const string TableName = "ModelTakeoffPass";
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_ModelTakeoffPass_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_ModelTakeoffPass_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";
        internal const string ModelTakeoffPassIdColumnName = "ModelTakeoffPassId";
        internal const string ModelIdColumnName = "ModelId";
        internal const string ModelLineIdColumnName = "ModelLineId";
        internal const string ChangedColumnName = "Changed";
        internal const string ItemIdColumnName = "ItemId";
        internal const string AssemblyIdColumnName = "AssemblyId";
        internal const string NoteColumnName = "Note";
        internal const string EstimateIdColumnName = "EstimateId";
        internal const string PassNumberColumnName = "PassNumber";
        internal int Id;
        internal int ModelId;
        internal int ModelLineId;
        internal bool Changed;
        internal int ItemId;
        internal int AssemblyId;
        internal string Note = string.Empty;
        internal int PassNumber;

        internal static ModelTakeoffPassValues EstimateDBRead(IDataRecord reader)
        {
            var values = new ModelTakeoffPassValues();

            values.Id = reader.GetInt32(0);
            values.ModelId = reader.GetInt32(1);
            values.ModelLineId = reader.GetInt32(2);
            values.Changed = reader.GetBoolean(3);
            if (!reader.IsDBNull(4))
            {
                values.ItemId = reader.GetInt32(4);
            }
            if (!reader.IsDBNull(5))
            {
                values.AssemblyId = reader.GetInt32(5);
            }
            values.Note = reader.GetString(6).TrimEnd();
            values.PassNumber = reader.GetInt32(7);

            return values;
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(10);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(ModelTakeoffPassIdColumnName, Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(ModelIdColumnName, ModelId));
            parameters.Add(ParameterHelper.CreateParameter(ModelLineIdColumnName, ModelLineId));
            parameters.Add(ParameterHelper.CreateParameter(ChangedColumnName, Changed));
            parameters.Add(ParameterHelper.CreateNullableParameter(ItemIdColumnName, ItemId));
            parameters.Add(ParameterHelper.CreateNullableParameter(AssemblyIdColumnName, AssemblyId));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
            parameters.Add(ParameterHelper.CreateParameter(PassNumberColumnName, PassNumber));

            return parameters;
        }

        internal ModelTakeoffPassValues ShallowCopy()
        {
            return (ModelTakeoffPassValues)this.MemberwiseClone();
        }

        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelTakeoffPassIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelLineIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ChangedColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ItemIdColumnName, typeof(int)) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn(AssemblyIdColumnName, typeof(int)) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(PassNumberColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(
                rowId,
                Id,
                ModelId,
                ModelLineId,
                Changed,
                ParameterHelper.GetNullableRowParameter(ItemId),
                ParameterHelper.GetNullableRowParameter(AssemblyId),
                Note,
                PassNumber);
        }

        internal bool ValuesEqual(ModelTakeoffPassValues other)
        {
            return
                ReferenceEquals(this, other) ||
                (other != null &&
                Id == other.Id &&
                ModelId == other.ModelId &&
                ModelLineId == other.ModelLineId &&
                Changed == other.Changed &&
                ItemId == other.ItemId &&
                AssemblyId == other.AssemblyId &&
                StringComparer.Ordinal.Equals(Note, other.Note) &&
                PassNumber == other.PassNumber);
        }
    }
}
