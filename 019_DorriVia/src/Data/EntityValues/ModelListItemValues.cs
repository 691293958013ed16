namespace DorriVia.Data.EntityValues
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Represents the values of a single ModelListItem database record.
    /// </summary>
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class ModelListItemValues
    {
        internal const string TableName = "ModelListItem";
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_ModelListItem_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_ModelListItem_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";
        internal const int MaximumValueLength = 20;
        internal const int MaximumDescriptionLength = 100;
        internal const string EstimateIdColumnName = "EstimateId";
        internal const string ModelListItemIdColumnName = "ModelListItemId";
        internal const string ModelIdColumnName = "ModelId";
        internal const string ModelLineIdColumnName = "ModelLineId";
        internal const string ValueColumnName = "Value";
        internal const string DescriptionColumnName = "Description";
        internal const string NumberColumnName = "Number";
        internal long Id;
        internal int ModelId;
        internal int ModelLineId;
        internal string Value = string.Empty;
        internal string Description = string.Empty;
        internal int Number;

        internal static ModelListItemValues EstimateDBRead(IDataRecord reader)
        {
            return new ModelListItemValues
            {
                Id = reader.GetInt64(0),
                ModelId = reader.GetInt32(1),
                ModelLineId = reader.GetInt32(2),
                Value = reader.GetString(3).TrimEnd(),
                Description = reader.GetString(4).TrimEnd(),
                Number = reader.GetInt32(5)
            };
        }

        internal static ModelListItemValues StandardDBRead(IDataRecord reader)
        {
            return new ModelListItemValues
            {
                Id = reader.GetInt64(0),
                ModelId = reader.GetInt32(1),
                ModelLineId = reader.GetInt32(2),
                Value = reader.GetString(3).TrimEnd(),
                Description = reader.GetString(4).TrimEnd(),
                Number = reader.GetInt32(5)
            };
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(8);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(ModelListItemIdColumnName, Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(ModelIdColumnName, ModelId));
            parameters.Add(ParameterHelper.CreateParameter(ModelLineIdColumnName, ModelLineId));
            parameters.Add(ParameterHelper.CreateParameter(ValueColumnName, Value, MaximumValueLength));
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength));
            parameters.Add(ParameterHelper.CreateParameter(NumberColumnName, Number));

            return parameters;
        }

        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(8);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(ModelListItemIdColumnName, Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(ModelIdColumnName, ModelId));
            parameters.Add(ParameterHelper.CreateParameter(ModelLineIdColumnName, ModelLineId));
            parameters.Add(ParameterHelper.CreateParameter(ValueColumnName, Value, MaximumValueLength));
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength));
            parameters.Add(ParameterHelper.CreateParameter(NumberColumnName, Number));

            return parameters;
        }

        internal ModelListItemValues ShallowCopy()
        {
            return (ModelListItemValues)this.MemberwiseClone();
        }

        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelListItemIdColumnName, typeof(long)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelLineIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumValueLength },
                new DataColumn(DescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength },
                new DataColumn(NumberColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
            };
        }

        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelListItemIdColumnName, typeof(long)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelLineIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumValueLength },
                new DataColumn(DescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength },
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
                Value,
                Description,
                Number);
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(
                rowId,
                Id,
                ModelId,
                ModelLineId,
                Value,
                Description,
                Number);
        }

        internal bool ValuesEqual(ModelListItemValues other)
        {
            return
                ReferenceEquals(this, other) ||
                (other != null &&
                Id == other.Id &&
                ModelId == other.ModelId &&
                ModelLineId == other.ModelLineId &&
                StringComparer.Ordinal.Equals(Value, other.Value) &&
                StringComparer.Ordinal.Equals(Description, other.Description) &&
                Number == other.Number);
        }
    }
}
