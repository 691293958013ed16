namespace DorriVia.Data.EntityValues
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Represents one row from the [dbo].[Variable] database table.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class VariableValues
    {
        #region Table, Column, and SQL definitions.

        internal const string TableName = "Variable";
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_Variable_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_Variable_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";
        internal const int MaximumNameLength = 70;
        internal const string VariableIdColumnName = "VariableId";
        internal const string NameColumnName = "Name";
        internal const string VariableHelpColumnName = "VariableHelp";
        internal const string UseDefaultColumnName = "UseDefault";
        internal const string DefaultValueColumnName = "DefaultValue";
        internal const string UseMinimumColumnName = "UseMinimum";
        internal const string MinimumValueColumnName = "MinimumValue";
        internal const string UseMaximumColumnName = "UseMaximum";
        internal const string MaximumValueColumnName = "MaximumValue";
        internal const string UnitNameColumnName = "UnitName";
        internal const string DigitizerModeColumnName = "DigitizerMode";
        internal const string AssemblyIdColumnName = "AssemblyId";

        internal const string StandardDBSelectStatement = @"
SELECT
    [VariableId],
    [Name],
    [VariableHelp],
    [UseDefault],
    [DefaultValue],
    [UseMinimum],
    [MinimumValue],
    [UseMaximum],
    [MaximumValue],
    [UnitName],
    [DigitizerMode],
    [AssemblyId]
FROM
    [dbo].[Variable] ";

        internal const string StandardDBSelectVariableIdStatement = @"
SELECT
    [VariableId],
    [Name],
    [VariableHelp],
    [UseDefault],
    [DefaultValue],
    [UseMinimum],
    [MinimumValue],
    [UseMaximum],
    [MaximumValue],
    [UnitName],
    [DigitizerMode],
    [AssemblyId]
FROM
    [dbo].[Variable]
WHERE
    [VariableId] = @VariableId ";

        internal const string StandardDBSelectNameAssemblyIdStatement = @"
SELECT
    [VariableId],
    [Name],
    [VariableHelp],
    [UseDefault],
    [DefaultValue],
    [UseMinimum],
    [MinimumValue],
    [UseMaximum],
    [MaximumValue],
    [UnitName],
    [DigitizerMode],
    [AssemblyId]
FROM
    [dbo].[Variable]
WHERE
    [Name] = @Name
    AND [AssemblyId] = @AssemblyId ";

        internal const string StandardDBSelectNameStatement = @"
SELECT
    [VariableId],
    [Name],
    [VariableHelp],
    [UseDefault],
    [DefaultValue],
    [UseMinimum],
    [MinimumValue],
    [UseMaximum],
    [MaximumValue],
    [UnitName],
    [DigitizerMode],
    [AssemblyId]
FROM
    [dbo].[Variable]
WHERE
    [Name] = @Name ";

        internal const string StandardDBSelectAssemblyIdStatement = @"
SELECT
    [VariableId],
    [Name],
    [VariableHelp],
    [UseDefault],
    [DefaultValue],
    [UseMinimum],
    [MinimumValue],
    [UseMaximum],
    [MaximumValue],
    [UnitName],
    [DigitizerMode],
    [AssemblyId]
FROM
    [dbo].[Variable]
WHERE
    [AssemblyId] = @AssemblyId ";

        internal const string StandardDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[Variable]";

        #endregion

        internal int Id;
        internal string Name = string.Empty;
        internal string VariableHelp = string.Empty;
        internal bool UseDefault = false;
        internal double DefaultValue = 0;
        internal bool UseMinimum = false;
        internal double MinimumValue = 0;
        internal bool UseMaximum = false;
        internal double MaximumValue = 0;
        internal string UnitName = string.Empty;
        internal int DigitizerMode = 0;
        internal int AssemblyId = 0;

        #region Standard Methods

        /// <summary>
        /// Read one row of data from the [dbo].[Variable] database table.
        /// </summary>
        internal static VariableValues StandardDBRead(IDataRecord reader)
        {
            VariableValues entityValues = new VariableValues();
            entityValues.Id = reader.GetInt32(0);
            entityValues.Name = reader.GetString(1).TrimEnd();
            entityValues.VariableHelp = reader.GetString(2).TrimEnd();
            entityValues.UseDefault = reader.GetBoolean(3);
            entityValues.DefaultValue = reader.GetDouble(4);
            entityValues.UseMinimum = reader.GetBoolean(5);
            entityValues.MinimumValue = reader.GetDouble(6);
            entityValues.UseMaximum = reader.GetBoolean(7);
            entityValues.MaximumValue = reader.GetDouble(8);
            if (!reader.IsDBNull(9))
            {
                entityValues.UnitName = reader.GetString(9).TrimEnd();
            }
            entityValues.DigitizerMode = reader.GetInt32(10);
            if (!reader.IsDBNull(11))
            {
                entityValues.AssemblyId = reader.GetInt32(11);
            }

            return entityValues;
        }

        /// <summary>
        /// Get the parameters for an Insert or Update command from the SHALLOW object value.
        /// </summary>
        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(14);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(VariableIdColumnName, this.Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, this.Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter(VariableHelpColumnName, this.VariableHelp, -1));
            parameters.Add(ParameterHelper.CreateParameter(UseDefaultColumnName, this.UseDefault));
            parameters.Add(ParameterHelper.CreateParameter(DefaultValueColumnName, this.DefaultValue));
            parameters.Add(ParameterHelper.CreateParameter(UseMinimumColumnName, this.UseMinimum));
            parameters.Add(ParameterHelper.CreateParameter(MinimumValueColumnName, this.MinimumValue));
            parameters.Add(ParameterHelper.CreateParameter(UseMaximumColumnName, this.UseMaximum));
            parameters.Add(ParameterHelper.CreateParameter(MaximumValueColumnName, this.MaximumValue));
            parameters.Add(ParameterHelper.CreateNullableParameter(UnitNameColumnName, this.UnitName, 8));
            parameters.Add(ParameterHelper.CreateParameter(DigitizerModeColumnName, this.DigitizerMode));
            parameters.Add(ParameterHelper.CreateNullableParameter(AssemblyIdColumnName, this.AssemblyId));

            return parameters;
        }

        internal VariableValues ShallowCopy()
        {
            return (VariableValues)this.MemberwiseClone();
        }

        #endregion

        #region Bulk Update, Bulk Insert

        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(VariableIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(NameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumNameLength }
                , new DataColumn(VariableHelpColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(UseDefaultColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(DefaultValueColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(UseMinimumColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(MinimumValueColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(UseMaximumColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(MaximumValueColumnName, typeof(double)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(UnitNameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 8 }
                , new DataColumn(DigitizerModeColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(AssemblyIdColumnName, typeof(int)) { AllowDBNull = true, MaxLength = -1 } };
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(new object[]
            {
                rowId
                , this.Id
                ,  this.Name
                ,  this.VariableHelp
                ,  this.UseDefault
                ,  this.DefaultValue
                ,  this.UseMinimum
                ,  this.MinimumValue
                ,  this.UseMaximum
                ,  this.MaximumValue
                ,  ParameterHelper.GetNullableRowParameter(this.UnitName)
                ,  this.DigitizerMode
                ,  ParameterHelper.GetNullableRowParameter(this.AssemblyId)
            });
        }

        internal bool ValuesEqual(VariableValues other)
        {
            return ReferenceEquals(this, other)
                || (other != null
                    && this.Id == other.Id
                    && this.Name == other.Name
                    && this.VariableHelp == other.VariableHelp
                    && this.UseDefault == other.UseDefault
                    && this.DefaultValue.Equals(other.DefaultValue)
                    && this.UseMinimum == other.UseMinimum
                    && this.MinimumValue.Equals(other.MinimumValue)
                    && this.UseMaximum == other.UseMaximum
                    && this.MaximumValue.Equals(other.MaximumValue)
                    && this.UnitName == other.UnitName
                    && this.DigitizerMode == other.DigitizerMode
                    && this.AssemblyId == other.AssemblyId);
        }

        #endregion
    }
}
