using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class PhaseValues
    {
        #region Constants

        internal const string TableName = "Phase";
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_Phase_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_Phase_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";

        internal const int MaximumDescriptionLength = 260;
        internal const int MaximumJcCostCodeLength = 20;

        internal const string PhaseIdColumnName = "PhaseId";
        internal const string PhaseCodeColumnName = "PhaseCode";
        internal const string DescriptionColumnName = "Description";
        internal const string UnitNameColumnName = "UnitName";
        internal const string IsGroupColumnName = "IsGroup";
        internal const string JcCostCodeColumnName = "JcCostCode";
        internal const string NoteColumnName = "Note";
        internal const string EstimateIdColumnName = "EstimateId";

        #region SqlScript Estimate Select-Statments

        internal const string EstimateDBSelectEstimateIdStatement = @"
SELECT
    [PhaseId],
    [PhaseCode],
    [Description],
    [UnitName],
    [IsGroup],
    [JcCostCode],
    [Note]
FROM
    [dbo].[Phase]
WHERE
    [EstimateId] = @EstimateId ";

        internal const string EstimateDBSelectEstimateIdPhaseIdStatement = @"
SELECT
    [PhaseId],
    [PhaseCode],
    [Description],
    [UnitName],
    [IsGroup],
    [JcCostCode],
    [Note]
FROM
    [dbo].[Phase]
WHERE
    [EstimateId] = @EstimateId
    AND [PhaseId] = @PhaseId ";

        internal const string EstimateDBSelectEstimateIdPhaseCodeStatement = @"
SELECT
    [PhaseId],
    [PhaseCode],
    [Description],
    [UnitName],
    [IsGroup],
    [JcCostCode],
    [Note]
FROM
    [dbo].[Phase]
WHERE
    [EstimateId] = @EstimateId
    AND [PhaseCode] = @PhaseCode ";

        internal const string EstimateDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[Phase] WHERE [EstimateId] = @EstimateId";

        #endregion

        #region SqlScript Standard Select-Statments

        internal const string StandardDBSelectStatement = @"
SELECT
    [PhaseId],
    [PhaseCode],
    [Description],
    [UnitName],
    [IsGroup],
    [JcCostCode],
    [Note]
FROM
    [dbo].[Phase] ";

        internal const string StandardDBSelectPhaseIdStatement = @"
SELECT
    [PhaseId],
    [PhaseCode],
    [Description],
    [UnitName],
    [IsGroup],
    [JcCostCode],
    [Note]
FROM
    [dbo].[Phase]
WHERE
    [PhaseId] = @PhaseId ";

        internal const string StandardDBSelectPhaseCodeStatement = @"
SELECT
    [PhaseId],
    [PhaseCode],
    [Description],
    [UnitName],
    [IsGroup],
    [JcCostCode],
    [Note]
FROM
    [dbo].[Phase]
WHERE
    [PhaseCode] = @PhaseCode ";

        internal const string StandardDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[Phase]";

        #endregion

        #endregion

        #region Constructors

        internal static PhaseValues EstimateDBRead(IDataRecord reader)
        {
            var values = new PhaseValues();
            values.Id = reader.GetInt32(0);
            values.PhaseCode = reader.GetString(1).TrimEnd();
            values.Description = reader.GetString(2).TrimEnd();
            if (!reader.IsDBNull(3)) values.UnitName = reader.GetString(3).TrimEnd();
            values.IsGroup = reader.GetBoolean(4);
            values.JcCostCode = reader.GetString(5).TrimEnd();
            values.Note = reader.GetString(6).TrimEnd();
            return values;
        }

        internal static PhaseValues StandardDBRead(IDataRecord reader)
        {
            var values = new PhaseValues();
            values.Id = reader.GetInt32(0);
            values.PhaseCode = reader.GetString(1).TrimEnd();
            values.Description = reader.GetString(2).TrimEnd();
            if (!reader.IsDBNull(3)) values.UnitName = reader.GetString(3).TrimEnd();
            values.IsGroup = reader.GetBoolean(4);
            values.JcCostCode = reader.GetString(5).TrimEnd();
            values.Note = reader.GetString(6).TrimEnd();
            return values;
        }

        #endregion

        #region Data Access Methods

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(9);
            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(PhaseIdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(PhaseCodeColumnName, PhaseCode, MaximumJcCostCodeLength));
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(UnitNameColumnName, UnitName, 8));
            parameters.Add(ParameterHelper.CreateParameter(IsGroupColumnName, IsGroup));
            parameters.Add(ParameterHelper.CreateParameter(JcCostCodeColumnName, JcCostCode, MaximumJcCostCodeLength));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
            return parameters;
        }

        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(9);
            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(PhaseIdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(PhaseCodeColumnName, PhaseCode, MaximumJcCostCodeLength));
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(UnitNameColumnName, UnitName, 8));
            parameters.Add(ParameterHelper.CreateParameter(IsGroupColumnName, IsGroup));
            parameters.Add(ParameterHelper.CreateParameter(JcCostCodeColumnName, JcCostCode, MaximumJcCostCodeLength));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
            return parameters;
        }

        internal PhaseValues ShallowCopy()
        {
            return (PhaseValues)MemberwiseClone();
        }

        #endregion

        #region Table Valued Parameter Constants and Methods

        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new []
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(PhaseIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(PhaseCodeColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumJcCostCodeLength },
                new DataColumn(DescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength },
                new DataColumn(UnitNameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 8 },
                new DataColumn(IsGroupColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(JcCostCodeColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumJcCostCodeLength },
                new DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 }
            };
        }

        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(PhaseIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(PhaseCodeColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumJcCostCodeLength },
                new DataColumn(DescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength },
                new DataColumn(UnitNameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 8 },
                new DataColumn(IsGroupColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(JcCostCodeColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumJcCostCodeLength },
                new DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 }
            };
        }
        
        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(
                rowId,
                Id,
                PhaseCode,
                Description,
                ParameterHelper.GetNullableRowParameter(UnitName),
                IsGroup,
                JcCostCode,
                Note
            );
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(
                rowId,
                Id,
                PhaseCode,
                Description,
                ParameterHelper.GetNullableRowParameter(UnitName),
                IsGroup,
                JcCostCode,
                Note
            );
        }
        
        #endregion

        #region Value Equality

        internal bool ValuesEqual(PhaseValues other)
        {
            return ReferenceEquals(this, other) || (
                other != null &&
                Id == other.Id &&
                PhaseCode == other.PhaseCode &&
                Description == other.Description &&
                UnitName == other.UnitName &&
                IsGroup == other.IsGroup &&
                JcCostCode == other.JcCostCode &&
                Note == other.Note);
        }

        #endregion

        #region Properties

        internal int Id;
        internal string PhaseCode = string.Empty;
        internal string Description = string.Empty;
        internal string UnitName = string.Empty;
        internal bool IsGroup;
        internal string JcCostCode = string.Empty;
        internal string Note = string.Empty;

        #endregion

    }
}
