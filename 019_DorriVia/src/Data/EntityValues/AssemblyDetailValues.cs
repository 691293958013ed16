namespace DorriVia.Data.EntityValues;

using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

[GeneratedCode("Entity Values Generator", "1.0.0.0")]
internal sealed class AssemblyDetailValues
{
    internal const string TableName = "AssemblyDetail";
    internal const string BulkUpdateStoredProcedureName = $"[dbo].[est_{TableName}_BulkUpdate]";
    internal const string BulkInsertStoredProcedureName = $"[dbo].[est_{TableName}_BulkInsert]";
    internal const string BulkUpsertTableParameterName = "InputTable";
    internal const int MaximumFormulaLength = 70;
    internal const int MaximumCalculationLength = 200;
    internal const int MaximumItemTableNameLength = 70;
    internal const int MaximumSelectAtTakeoffDescriptionLength = 260;
    internal const string AssemblyDetailIdColumnName = "AssemblyDetailId";
    internal const string AssemblyIdColumnName = "AssemblyId";
    internal const string PhaseCodeColumnName = "PhaseCode";
    internal const string ItemCodeColumnName = "ItemCode";
    internal const string OrdinalityColumnName = "Ordinality";
    internal const string FactorColumnName = "Factor";
    internal const string CalculationCodeColumnName = "CalculationCode";
    internal const string FormulaColumnName = "Formula";
    internal const string CalculationColumnName = "Calculation";
    internal const string DetailTypeColumnName = "DetailType";
    internal const string ItemTableNameColumnName = "ItemTableName";
    internal const string SelectAtTakeoffDescriptionColumnName = "SelectAtTakeoffDescription";
    internal const string SelectAtTakeoffUnitOfMeasureColumnName = "SelectAtTakeoffUnitOfMeasure";
    internal const string EstimateIdColumnName = "EstimateId";
    internal const string EstimateDBSelectEstimateIdStatement = $@"
SELECT
    [{AssemblyDetailIdColumnName}],
    [{nameof(AssemblyId)}],
    [{nameof(PhaseCode)}],
    [{nameof(ItemCode)}],
    [{nameof(Ordinality)}],
    [{nameof(Factor)}],
    [{nameof(CalculationCode)}],
    [{nameof(Formula)}],
    [{nameof(Calculation)}],
    [{nameof(DetailType)}],
    [{nameof(ItemTableName)}],
    [{nameof(SelectAtTakeoffDescription)}],
    [{nameof(SelectAtTakeoffUnitOfMeasure)}]
FROM
    [dbo].[{TableName}]
WHERE
    [{EstimateIdColumnName}] = @{EstimateIdColumnName} ";

    internal const string EstimateDBSelectEstimateIdAssemblyDetailIdStatement = $@"
SELECT
    [{AssemblyDetailIdColumnName}],
    [{nameof(AssemblyId)}],
    [{nameof(PhaseCode)}],
    [{nameof(ItemCode)}],
    [{nameof(Ordinality)}],
    [{nameof(Factor)}],
    [{nameof(CalculationCode)}],
    [{nameof(Formula)}],
    [{nameof(Calculation)}],
    [{nameof(DetailType)}],
    [{nameof(ItemTableName)}],
    [{nameof(SelectAtTakeoffDescription)}],
    [{nameof(SelectAtTakeoffUnitOfMeasure)}]
FROM
    [dbo].[{TableName}]
WHERE
    [{EstimateIdColumnName}] = @{EstimateIdColumnName}
    AND [{AssemblyDetailIdColumnName}] = @{AssemblyDetailIdColumnName} ";

    internal const string EstimateDBSelectEstimateIdAssemblyIdStatement = $@"
SELECT
    [{AssemblyDetailIdColumnName}],
    [{nameof(AssemblyId)}],
    [{nameof(PhaseCode)}],
    [{nameof(ItemCode)}],
    [{nameof(Ordinality)}],
    [{nameof(Factor)}],
    [{nameof(CalculationCode)}],
    [{nameof(Formula)}],
    [{nameof(Calculation)}],
    [{nameof(DetailType)}],
    [{nameof(ItemTableName)}],
    [{nameof(SelectAtTakeoffDescription)}],
    [{nameof(SelectAtTakeoffUnitOfMeasure)}]
FROM
    [dbo].[{TableName}]
WHERE
    [{EstimateIdColumnName}] = @{EstimateIdColumnName}
    AND [{AssemblyIdColumnName}] = @{AssemblyIdColumnName} ";

    internal const string EstimateDBSelectTableCountStatement = $@"SELECT COUNT(*) FROM [dbo].[{TableName}] WHERE [{EstimateIdColumnName}] = @{EstimateIdColumnName}";

    internal const string StandardDBSelectStatement = $@"
SELECT
    [{AssemblyDetailIdColumnName}],
    [{nameof(AssemblyId)}],
    [{nameof(PhaseCode)}],
    [{nameof(ItemCode)}],
    [{nameof(Ordinality)}],
    [{nameof(Factor)}],
    [{nameof(CalculationCode)}],
    [{nameof(Formula)}],
    [{nameof(Calculation)}],
    [{nameof(DetailType)}],
    [{nameof(ItemTableName)}],
    [{nameof(SelectAtTakeoffDescription)}],
    [{nameof(SelectAtTakeoffUnitOfMeasure)}]
FROM
    [dbo].[{TableName}] ";

    internal const string StandardDBSelectAssemblyDetailIdStatement = $@"
SELECT
    [{AssemblyDetailIdColumnName}],
    [{nameof(AssemblyId)}],
    [{nameof(PhaseCode)}],
    [{nameof(ItemCode)}],
    [{nameof(Ordinality)}],
    [{nameof(Factor)}],
    [{nameof(CalculationCode)}],
    [{nameof(Formula)}],
    [{nameof(Calculation)}],
    [{nameof(DetailType)}],
    [{nameof(ItemTableName)}],
    [{nameof(SelectAtTakeoffDescription)}],
    [{nameof(SelectAtTakeoffUnitOfMeasure)}]
FROM
    [dbo].[{TableName}]
WHERE
    [{AssemblyDetailIdColumnName}] = @{AssemblyDetailIdColumnName} ";

    internal const string StandardDBSelectAssemblyIdStatement = $@"
SELECT
    [{AssemblyDetailIdColumnName}],
    [{nameof(AssemblyId)}],
    [{nameof(PhaseCode)}],
    [{nameof(ItemCode)}],
    [{nameof(Ordinality)}],
    [{nameof(Factor)}],
    [{nameof(CalculationCode)}],
    [{nameof(Formula)}],
    [{nameof(Calculation)}],
    [{nameof(DetailType)}],
    [{nameof(ItemTableName)}],
    [{nameof(SelectAtTakeoffDescription)}],
    [{nameof(SelectAtTakeoffUnitOfMeasure)}]
FROM
    [dbo].[{TableName}]
WHERE
    [{AssemblyIdColumnName}] = @{AssemblyIdColumnName} ";

    internal const string StandardDBSelectTableCountStatement = $@"SELECT COUNT(*) FROM [dbo].[{TableName}]";

    internal int Id = 0;
    internal int AssemblyId = 0;
    internal string PhaseCode = string.Empty;
    internal string ItemCode = string.Empty;
    internal int Ordinality = 0;
    internal double Factor = 0;
    internal int CalculationCode = 0;
    internal string Formula = string.Empty;
    internal string Calculation = string.Empty;
    internal int DetailType = 0;
    internal string ItemTableName = string.Empty;
    internal string SelectAtTakeoffDescription = string.Empty;
    internal string SelectAtTakeoffUnitOfMeasure = string.Empty;

    internal static AssemblyDetailValues EstimateDBRead(IDataRecord reader)
    {
        AssemblyDetailValues values = new AssemblyDetailValues();

        values.Id = reader.GetInt32(0);
        values.AssemblyId = reader.GetInt32(1);
        if (!reader.IsDBNull(2))
        {
            values.PhaseCode = reader.GetString(2).TrimEnd();
        }
        if (!reader.IsDBNull(3))
        {
            values.ItemCode = reader.GetString(3).TrimEnd();
        }
        values.Ordinality = reader.GetInt32(4);
        values.Factor = reader.GetDouble(5);
        values.CalculationCode = reader.GetInt32(6);
        if (!reader.IsDBNull(7))
        {
            values.Formula = reader.GetString(7).TrimEnd();
        }
        values.Calculation = reader.GetString(8).TrimEnd();
        values.DetailType = reader.GetInt32(9);
        if (!reader.IsDBNull(10))
        {
            values.ItemTableName = reader.GetString(10).TrimEnd();
        }
        values.SelectAtTakeoffDescription = reader.GetString(11).TrimEnd();
        if (!reader.IsDBNull(12))
        {
            values.SelectAtTakeoffUnitOfMeasure = reader.GetString(12).TrimEnd();
        }

        return values;
    }

    internal static AssemblyDetailValues StandardDBRead(IDataRecord reader)
    {
        AssemblyDetailValues values = new AssemblyDetailValues();

        values.Id = reader.GetInt32(0);
        values.AssemblyId = reader.GetInt32(1);
        if (!reader.IsDBNull(2))
        {
            values.PhaseCode = reader.GetString(2).TrimEnd();
        }
        if (!reader.IsDBNull(3))
        {
            values.ItemCode = reader.GetString(3).TrimEnd();
        }
        values.Ordinality = reader.GetInt32(4);
        values.Factor = reader.GetDouble(5);
        values.CalculationCode = reader.GetInt32(6);
        if (!reader.IsDBNull(7))
        {
            values.Formula = reader.GetString(7).TrimEnd();
        }
        values.Calculation = reader.GetString(8).TrimEnd();
        values.DetailType = reader.GetInt32(9);
        if (!reader.IsDBNull(10))
        {
            values.ItemTableName = reader.GetString(10).TrimEnd();
        }
        values.SelectAtTakeoffDescription = reader.GetString(11).TrimEnd();
        if (!reader.IsDBNull(12))
        {
            values.SelectAtTakeoffUnitOfMeasure = reader.GetString(12).TrimEnd();
        }

        return values;
    }

    internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
    {
        List<DbParameter> parameters = new List<DbParameter>(15);

        if (!isInsert)
        {
            parameters.Add(ParameterHelper.CreateParameter(AssemblyDetailIdColumnName, Id));
        }

        parameters.Add(ParameterHelper.CreateParameter(AssemblyIdColumnName, AssemblyId));
        parameters.Add(ParameterHelper.CreateNullableParameter(PhaseCodeColumnName, PhaseCode, 20));
        parameters.Add(ParameterHelper.CreateNullableParameter(ItemCodeColumnName, ItemCode, 15));
        parameters.Add(ParameterHelper.CreateParameter(OrdinalityColumnName, Ordinality));
        parameters.Add(ParameterHelper.CreateParameter(FactorColumnName, Factor));
        parameters.Add(ParameterHelper.CreateParameter(CalculationCodeColumnName, CalculationCode));
        parameters.Add(ParameterHelper.CreateNullableParameter(FormulaColumnName, Formula, 70));
        parameters.Add(ParameterHelper.CreateParameter(CalculationColumnName, Calculation, MaximumCalculationLength));
        parameters.Add(ParameterHelper.CreateParameter(DetailTypeColumnName, DetailType));
        parameters.Add(ParameterHelper.CreateNullableParameter(ItemTableNameColumnName, ItemTableName, 70));
        parameters.Add(ParameterHelper.CreateParameter(SelectAtTakeoffDescriptionColumnName, SelectAtTakeoffDescription, MaximumSelectAtTakeoffDescriptionLength));
        parameters.Add(ParameterHelper.CreateNullableParameter(SelectAtTakeoffUnitOfMeasureColumnName, SelectAtTakeoffUnitOfMeasure, 8));

        return parameters;
    }

    internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
    {
        List<DbParameter> parameters = new List<DbParameter>(15);

        if (!isInsert)
        {
            parameters.Add(ParameterHelper.CreateParameter(AssemblyDetailIdColumnName, Id));
        }

        parameters.Add(ParameterHelper.CreateParameter(AssemblyIdColumnName, AssemblyId));
        parameters.Add(ParameterHelper.CreateNullableParameter(PhaseCodeColumnName, PhaseCode, 20));
        parameters.Add(ParameterHelper.CreateNullableParameter(ItemCodeColumnName, ItemCode, 15));
        parameters.Add(ParameterHelper.CreateParameter(OrdinalityColumnName, Ordinality));
        parameters.Add(ParameterHelper.CreateParameter(FactorColumnName, Factor));
        parameters.Add(ParameterHelper.CreateParameter(CalculationCodeColumnName, CalculationCode));
        parameters.Add(ParameterHelper.CreateNullableParameter(FormulaColumnName, Formula, 70));
        parameters.Add(ParameterHelper.CreateParameter(CalculationColumnName, Calculation, MaximumCalculationLength));
        parameters.Add(ParameterHelper.CreateParameter(DetailTypeColumnName, DetailType));
        parameters.Add(ParameterHelper.CreateNullableParameter(ItemTableNameColumnName, ItemTableName, 70));
        parameters.Add(ParameterHelper.CreateParameter(SelectAtTakeoffDescriptionColumnName, SelectAtTakeoffDescription, MaximumSelectAtTakeoffDescriptionLength));
        parameters.Add(ParameterHelper.CreateNullableParameter(SelectAtTakeoffUnitOfMeasureColumnName, SelectAtTakeoffUnitOfMeasure, 8));

        return parameters;
    }

    internal AssemblyDetailValues ShallowCopy() => (AssemblyDetailValues)this.MemberwiseClone();

    internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
    {
        return new DataColumn[]
        {
            new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(AssemblyDetailIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(AssemblyIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(PhaseCodeColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 20 },
            new DataColumn(ItemCodeColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 15 },
            new DataColumn(OrdinalityColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(FactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(CalculationCodeColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(FormulaColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 70 },
            new DataColumn(CalculationColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumCalculationLength },
            new DataColumn(DetailTypeColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(ItemTableNameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 70 },
            new DataColumn(SelectAtTakeoffDescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumSelectAtTakeoffDescriptionLength },
            new DataColumn(SelectAtTakeoffUnitOfMeasureColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 8 },
        };
    }

    internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
    {
        return new DataColumn[]
        {
            new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(AssemblyDetailIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(AssemblyIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(PhaseCodeColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 20 },
            new DataColumn(ItemCodeColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 15 },
            new DataColumn(OrdinalityColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(FactorColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(CalculationCodeColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(FormulaColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 70 },
            new DataColumn(CalculationColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumCalculationLength },
            new DataColumn(DetailTypeColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
            new DataColumn(ItemTableNameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 70 },
            new DataColumn(SelectAtTakeoffDescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumSelectAtTakeoffDescriptionLength },
            new DataColumn(SelectAtTakeoffUnitOfMeasureColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 8 },
        };
    }

    internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
    {
        rows.Add(new object[]
        {
            rowId,
            Id,
            AssemblyId,
            ParameterHelper.GetNullableRowParameter(PhaseCode),
            ParameterHelper.GetNullableRowParameter(ItemCode),
            Ordinality,
            Factor,
            CalculationCode,
            ParameterHelper.GetNullableRowParameter(Formula),
            Calculation,
            DetailType,
            ParameterHelper.GetNullableRowParameter(ItemTableName),
            SelectAtTakeoffDescription,
            ParameterHelper.GetNullableRowParameter(SelectAtTakeoffUnitOfMeasure),
        });
    }

    internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
    {
        rows.Add(new object[]
        {
            rowId,
            Id,
            AssemblyId,
            ParameterHelper.GetNullableRowParameter(PhaseCode),
            ParameterHelper.GetNullableRowParameter(ItemCode),
            Ordinality,
            Factor,
            CalculationCode,
            ParameterHelper.GetNullableRowParameter(Formula),
            Calculation,
            DetailType,
            ParameterHelper.GetNullableRowParameter(ItemTableName),
            SelectAtTakeoffDescription,
            ParameterHelper.GetNullableRowParameter(SelectAtTakeoffUnitOfMeasure),
        });
    }

    internal bool ValuesEqual(AssemblyDetailValues other)
    {
        return object.ReferenceEquals(this, other) || (other != null && (this.Id == other.Id)
            && (this.AssemblyId == other.AssemblyId)
            && ((this.PhaseCode == other.PhaseCode) || (string.Equals(this.PhaseCode, other.PhaseCode)))
            && ((this.ItemCode == other.ItemCode) || (string.Equals(this.ItemCode, other.ItemCode)))
            && (this.Ordinality == other.Ordinality)
            && this.Factor.Equals(other.Factor)
            && (this.CalculationCode == other.CalculationCode)
            && ((this.Formula == other.Formula) || (string.Equals(this.Formula, other.Formula)))
            && ((this.Calculation == other.Calculation) || (string.Equals(this.Calculation, other.Calculation)))
            && (this.DetailType == other.DetailType)
            && ((this.ItemTableName == other.ItemTableName) || (string.Equals(this.ItemTableName, other.ItemTableName)))
            && ((this.SelectAtTakeoffDescription == other.SelectAtTakeoffDescription) || (string.Equals(this.SelectAtTakeoffDescription, other.SelectAtTakeoffDescription)))
            && ((this.SelectAtTakeoffUnitOfMeasure == other.SelectAtTakeoffUnitOfMeasure) || (string.Equals(this.SelectAtTakeoffUnitOfMeasure, other.SelectAtTakeoffUnitOfMeasure))));
    }
}
