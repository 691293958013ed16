namespace DorriVia.Data.EntityValues
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Represents the values of a single ModelFormula database record.
    /// </summary>
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class ModelFormulaValues
    {
        internal const string TableName = "ModelFormula";
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_ModelFormula_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_ModelFormula_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";
        internal const int MaximumNameLength = 20;
        internal const int MaximumFormulaLength = 420;
        internal const string ModelFormulaIdColumnName = "ModelFormulaId";
        internal const string ModelIdColumnName = "ModelId";
        internal const string NameColumnName = "Name";
        internal const string ReturnTypeColumnName = "ReturnType";
        internal const string FormulaColumnName = "Formula";
        internal const string EstimateIdColumnName = "EstimateId";
        internal const string NumberColumnName = "Number";
        internal int Id;
        internal int ModelId;
        internal string Name = string.Empty;
        internal int ReturnType;
        internal string Formula = string.Empty;
        internal int Number;

        internal static ModelFormulaValues EstimateDBRead(IDataRecord reader)
        {
            return new ModelFormulaValues
            {
                Id = reader.GetInt32(0),
                ModelId = reader.GetInt32(1),
                Name = reader.GetString(2).TrimEnd(),
                ReturnType = reader.GetInt32(3),
                Formula = reader.GetString(4).TrimEnd(),
                Number = reader.GetInt32(5)
            };
        }

        internal static ModelFormulaValues StandardDBRead(IDataRecord reader)
        {
            return new ModelFormulaValues
            {
                Id = reader.GetInt32(0),
                ModelId = reader.GetInt32(1),
                Name = reader.GetString(2).TrimEnd(),
                ReturnType = reader.GetInt32(3),
                Formula = reader.GetString(4).TrimEnd(),
                Number = reader.GetInt32(5)
            };
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(8);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(ModelFormulaIdColumnName, Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(ModelIdColumnName, ModelId));
            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter(ReturnTypeColumnName, ReturnType));
            parameters.Add(ParameterHelper.CreateParameter(FormulaColumnName, Formula, MaximumFormulaLength));
            parameters.Add(ParameterHelper.CreateParameter(NumberColumnName, Number));

            return parameters;
        }

        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(8);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(ModelFormulaIdColumnName, Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(ModelIdColumnName, ModelId));
            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter(ReturnTypeColumnName, ReturnType));
            parameters.Add(ParameterHelper.CreateParameter(FormulaColumnName, Formula, MaximumFormulaLength));
            parameters.Add(ParameterHelper.CreateParameter(NumberColumnName, Number));

            return parameters;
        }

        internal ModelFormulaValues ShallowCopy()
        {
            return (ModelFormulaValues)this.MemberwiseClone();
        }

        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelFormulaIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(NameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumNameLength },
                new DataColumn(ReturnTypeColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(FormulaColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumFormulaLength },
                new DataColumn(NumberColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
            };
        }

        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelFormulaIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(NameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumNameLength },
                new DataColumn(ReturnTypeColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(FormulaColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumFormulaLength },
                new DataColumn(NumberColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(
                rowId,
                Id,
                ModelId,
                Name,
                ReturnType,
                Formula,
                Number);
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(
                rowId,
                Id,
                ModelId,
                Name,
                ReturnType,
                Formula,
                Number);
        }

        internal bool ValuesEqual(ModelFormulaValues other)
        {
            return
                ReferenceEquals(this, other) ||
                (other != null &&
                Id == other.Id &&
                ModelId == other.ModelId &&
                StringComparer.Ordinal.Equals(Name, other.Name) &&
                ReturnType == other.ReturnType &&
                StringComparer.Ordinal.Equals(Formula, other.Formula) &&
                Number == other.Number);
        }
    }
}
