using System;
using System.Collections.Generic;

namespace DorriVia.Data.EntityValues
{
    [System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class EstimateModelValues : ModelValues
    {
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_Model_BulkUpdate]";

        internal const string BulkInsertStoredProcedureName = "[dbo].[est_Model_BulkInsert]";

        internal const string BulkUpsertTableParameterName = "InputTable";

        internal const int MaximumModelReferenceLength = 70;

        internal const string ModelStatusColumnName = "ModelStatus";

        internal const string IsOnHoldColumnName = "IsOnHold";

        internal const string IsChangedColumnName = "IsChanged";

        internal const string ModelReferenceColumnName = "ModelReference";

        internal const string ParentDataSourceIdColumnName = "ParentDataSourceId";

        internal const string EstimateIdColumnName = "EstimateId";

        internal const string MissingModelLineModelFormulaNumbersColumnName = "MissingModelLineModelFormulaNumbers";

        internal const string NumberColumnName = "Number";

        internal int ModelStatus = 0;

        internal bool IsOnHold = false;

        internal bool IsChanged = false;

        internal string ModelReference = string.Empty;

        internal int ParentDataSourceId = 0;

        internal bool MissingModelLineModelFormulaNumbers = false;

        internal int Number = 0;

        //read specific to Estimate data model

        internal static EstimateModelValues EstimateDBRead(System.Data.IDataRecord reader)
        {
            EstimateModelValues entity = new EstimateModelValues();

            entity.Id = reader.GetInt32((int)EstimateModelColumnIndex.Id);
            entity.Name = reader.GetString((int)EstimateModelColumnIndex.Name).TrimEnd();
            entity.Description = reader.GetString((int)EstimateModelColumnIndex.Description).TrimEnd();
            entity.IsGroup = reader.GetBoolean((int)EstimateModelColumnIndex.IsGroup);
            entity.IsComplete = reader.GetBoolean((int)EstimateModelColumnIndex.IsComplete);
            entity.Font = reader.GetString((int)EstimateModelColumnIndex.Font).TrimEnd();
            entity.AuditDate = reader.GetDateTime((int)EstimateModelColumnIndex.AuditDate);
            entity.DisplayQuestionNotes = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayQuestionNotes);
            entity.DisplayVariableNotes = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayVariableNotes);
            entity.DisplayHiddenVariables = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayHiddenVariables);
            entity.DisplayProdAdjustment = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayProdAdjustment);
            entity.DisplayLocation = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayLocation);
            entity.DisplayEqpRateTable = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayEqpRateTable);
            entity.DisplayLabRateTable = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayLabRateTable);
            entity.DisplayWbs01 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs01);
            entity.DisplayWbs02 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs02);
            entity.DisplayWbs03 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs03);
            entity.DisplayWbs04 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs04);
            entity.DisplayWbs05 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs05);
            entity.DisplayWbs06 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs06);
            entity.DisplayWbs07 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs07);
            entity.DisplayWbs08 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs08);
            entity.DisplayWbs09 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs09);
            entity.DisplayWbs10 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs10);
            entity.DisplayWbs11 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs11);
            entity.DisplayWbs12 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs12);
            entity.DisplayWbs13 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs13);
            entity.DisplayWbs14 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs14);
            entity.DisplayWbs15 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs15);
            entity.DisplayWbs16 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs16);
            entity.DisplayWbs17 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs17);
            entity.DisplayWbs18 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs18);
            entity.DisplayWbs19 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs19);
            entity.DisplayWbs20 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs20);
            entity.DisplayWbs21 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs21);
            entity.DisplayWbs22 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs22);
            entity.DisplayWbs23 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs23);
            entity.DisplayWbs24 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs24);
            entity.DisplayWbs25 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs25);
            entity.DisplayWbs26 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs26);
            entity.DisplayWbs27 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs27);
            entity.DisplayWbs28 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs28);
            entity.DisplayWbs29 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs29);
            entity.DisplayWbs30 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs30);
            entity.DisplayWbs31 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs31);
            entity.DisplayWbs32 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs32);
            entity.DisplayWbs33 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs33);
            entity.DisplayWbs34 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs34);
            entity.DisplayWbs35 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs35);
            entity.DisplayWbs36 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs36);
            entity.DisplayWbs37 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs37);
            entity.DisplayWbs38 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs38);
            entity.DisplayWbs39 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs39);
            entity.DisplayWbs40 = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayWbs40);
            entity.DisplayItemNotes = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayItemNotes);
            entity.DisplayAssemblyNotes = reader.GetBoolean((int)EstimateModelColumnIndex.DisplayAssemblyNotes);
            entity.Note = reader.GetString((int)EstimateModelColumnIndex.Note).TrimEnd();
            entity.ModelStatus = reader.GetInt32((int)EstimateModelColumnIndex.ModelStatus);
            entity.IsOnHold = reader.GetBoolean((int)EstimateModelColumnIndex.IsOnHold);
            entity.IsChanged = reader.GetBoolean((int)EstimateModelColumnIndex.IsChanged);
            entity.ModelReference = reader.GetString((int)EstimateModelColumnIndex.ModelReference).TrimEnd();
            if(!reader.IsDBNull((int)EstimateModelColumnIndex.ParentDataSourceId))
            {
                entity.ParentDataSourceId = reader.GetInt32((int)EstimateModelColumnIndex.ParentDataSourceId);
            }
            entity.MissingModelLineModelFormulaNumbers = reader.GetBoolean((int)EstimateModelColumnIndex.MissingModelLineModelFormulaNumbers);
            entity.Number = reader.GetInt32((int)EstimateModelColumnIndex.Number);

            return entity;
        }


        internal List<System.Data.Common.DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            AuditDate = AuditDate == DateTime.MinValue ? DateTime.Now : AuditDate;

            List<System.Data.Common.DbParameter> parameters = new List<System.Data.Common.DbParameter>(66);

            if(!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(ModelIdColumnName, Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, 20));
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, 70));
            parameters.Add(ParameterHelper.CreateParameter(IsGroupColumnName, IsGroup));
            parameters.Add(ParameterHelper.CreateParameter(IsCompleteColumnName, IsComplete));
            parameters.Add(ParameterHelper.CreateParameter(FontColumnName, Font, 50));
            parameters.Add(ParameterHelper.CreateParameter(AuditDateColumnName, AuditDate));
            parameters.Add(ParameterHelper.CreateParameter(DisplayQuestionNotesColumnName, DisplayQuestionNotes));
            parameters.Add(ParameterHelper.CreateParameter(DisplayVariableNotesColumnName, DisplayVariableNotes));
            parameters.Add(ParameterHelper.CreateParameter(DisplayHiddenVariablesColumnName, DisplayHiddenVariables));
            parameters.Add(ParameterHelper.CreateParameter(DisplayProdAdjustmentColumnName, DisplayProdAdjustment));
            parameters.Add(ParameterHelper.CreateParameter(DisplayLocationColumnName, DisplayLocation));
            parameters.Add(ParameterHelper.CreateParameter(DisplayEqpRateTableColumnName, DisplayEqpRateTable));
            parameters.Add(ParameterHelper.CreateParameter(DisplayLabRateTableColumnName, DisplayLabRateTable));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs01ColumnName, DisplayWbs01));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs02ColumnName, DisplayWbs02));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs03ColumnName, DisplayWbs03));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs04ColumnName, DisplayWbs04));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs05ColumnName, DisplayWbs05));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs06ColumnName, DisplayWbs06));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs07ColumnName, DisplayWbs07));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs08ColumnName, DisplayWbs08));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs09ColumnName, DisplayWbs09));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs10ColumnName, DisplayWbs10));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs11ColumnName, DisplayWbs11));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs12ColumnName, DisplayWbs12));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs13ColumnName, DisplayWbs13));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs14ColumnName, DisplayWbs14));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs15ColumnName, DisplayWbs15));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs16ColumnName, DisplayWbs16));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs17ColumnName, DisplayWbs17));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs18ColumnName, DisplayWbs18));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs19ColumnName, DisplayWbs19));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs20ColumnName, DisplayWbs20));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs21ColumnName, DisplayWbs21));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs22ColumnName, DisplayWbs22));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs23ColumnName, DisplayWbs23));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs24ColumnName, DisplayWbs24));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs25ColumnName, DisplayWbs25));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs26ColumnName, DisplayWbs26));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs27ColumnName, DisplayWbs27));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs28ColumnName, DisplayWbs28));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs29ColumnName, DisplayWbs29));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs30ColumnName, DisplayWbs30));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs31ColumnName, DisplayWbs31));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs32ColumnName, DisplayWbs32));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs33ColumnName, DisplayWbs33));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs34ColumnName, DisplayWbs34));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs35ColumnName, DisplayWbs35));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs36ColumnName, DisplayWbs36));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs37ColumnName, DisplayWbs37));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs38ColumnName, DisplayWbs38));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs39ColumnName, DisplayWbs39));
            parameters.Add(ParameterHelper.CreateParameter(DisplayWbs40ColumnName, DisplayWbs40));
            parameters.Add(ParameterHelper.CreateParameter(DisplayItemNotesColumnName, DisplayItemNotes));
            parameters.Add(ParameterHelper.CreateParameter(DisplayAssemblyNotesColumnName, DisplayAssemblyNotes));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
            parameters.Add(ParameterHelper.CreateParameter(ModelStatusColumnName, ModelStatus));
            parameters.Add(ParameterHelper.CreateParameter(IsOnHoldColumnName, IsOnHold));
            parameters.Add(ParameterHelper.CreateParameter(IsChangedColumnName, IsChanged));
            parameters.Add(ParameterHelper.CreateParameter(ModelReferenceColumnName, ModelReference, 70));
            parameters.Add(ParameterHelper.CreateNullableParameter(ParentDataSourceIdColumnName, ParentDataSourceId));
            parameters.Add(ParameterHelper.CreateParameter(MissingModelLineModelFormulaNumbersColumnName, MissingModelLineModelFormulaNumbers));
            parameters.Add(ParameterHelper.CreateParameter(NumberColumnName, Number));

            return parameters;
        }

        internal EstimateModelValues ShallowCopy()
        {
            return (EstimateModelValues)MemberwiseClone();
        }

        internal static System.Data.DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new System.Data.DataColumn[]
            {
                new System.Data.DataColumn("RowId", typeof(System.Int32)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(ModelIdColumnName, typeof(System.Int32)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(NameColumnName, typeof(System.String)){ AllowDBNull = false, MaxLength = 20 },
                new System.Data.DataColumn(DescriptionColumnName, typeof(System.String)){ AllowDBNull = false, MaxLength = 70 },
                new System.Data.DataColumn(IsGroupColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(IsCompleteColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(FontColumnName, typeof(System.String)){ AllowDBNull = false, MaxLength = 50 },
                new System.Data.DataColumn(AuditDateColumnName, typeof(System.DateTime)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayQuestionNotesColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayVariableNotesColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayHiddenVariablesColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayProdAdjustmentColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayLocationColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayEqpRateTableColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayLabRateTableColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs01ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs02ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs03ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs04ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs05ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs06ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs07ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs08ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs09ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs10ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs11ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs12ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs13ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs14ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs15ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs16ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs17ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs18ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs19ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs20ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs21ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs22ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs23ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs24ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs25ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs26ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs27ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs28ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs29ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs30ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs31ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs32ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs33ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs34ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs35ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs36ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs37ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs38ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs39ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayWbs40ColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayItemNotesColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DisplayAssemblyNotesColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(NoteColumnName, typeof(System.String)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(ModelStatusColumnName, typeof(System.Int32)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(IsOnHoldColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(IsChangedColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(ModelReferenceColumnName, typeof(System.String)){ AllowDBNull = false, MaxLength = 70 },
                new System.Data.DataColumn(ParentDataSourceIdColumnName, typeof(System.Int32)) { AllowDBNull = true, MaxLength = -1 },
                new System.Data.DataColumn(MissingModelLineModelFormulaNumbersColumnName, typeof(System.Boolean)){ AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(NumberColumnName, typeof(System.Int32)){ AllowDBNull = false, MaxLength = -1 },
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, System.Data.DataRowCollection rows)
        {
            rows.Add(new object[]
            {
                rowId,
                Id,
                Name,
                Description,
                IsGroup,
                IsComplete,
                Font,
                AuditDate,
                DisplayQuestionNotes,
                DisplayVariableNotes,
                DisplayHiddenVariables,
                DisplayProdAdjustment,
                DisplayLocation,
                DisplayEqpRateTable,
                DisplayLabRateTable,
                DisplayWbs01,
                DisplayWbs02,
                DisplayWbs03,
                DisplayWbs04,
                DisplayWbs05,
                DisplayWbs06,
                DisplayWbs07,
                DisplayWbs08,
                DisplayWbs09,
                DisplayWbs10,
                DisplayWbs11,
                DisplayWbs12,
                DisplayWbs13,
                DisplayWbs14,
                DisplayWbs15,
                DisplayWbs16,
                DisplayWbs17,
                DisplayWbs18,
                DisplayWbs19,
                DisplayWbs20,
                DisplayWbs21,
                DisplayWbs22,
                DisplayWbs23,
                DisplayWbs24,
                DisplayWbs25,
                DisplayWbs26,
                DisplayWbs27,
                DisplayWbs28,
                DisplayWbs29,
                DisplayWbs30,
                DisplayWbs31,
                DisplayWbs32,
                DisplayWbs33,
                DisplayWbs34,
                DisplayWbs35,
                DisplayWbs36,
                DisplayWbs37,
                DisplayWbs38,
                DisplayWbs39,
                DisplayWbs40,
                DisplayItemNotes,
                DisplayAssemblyNotes,
                Note,
                ModelStatus,
                IsOnHold,
                IsChanged,
                ModelReference,
                ParameterHelper.GetNullableRowParameter(ParentDataSourceId),
                MissingModelLineModelFormulaNumbers,
                Number
            });
        }

        internal bool ValuesEqual(EstimateModelValues other)
        {
            return ReferenceEquals(this, other) || other != null
                && Id == other.Id
                && Name == other.Name
                && Description == other.Description
                && IsGroup == other.IsGroup
                && IsComplete == other.IsComplete
                && Font == other.Font
                && AuditDate == other.AuditDate
                && DisplayQuestionNotes == other.DisplayQuestionNotes
                && DisplayVariableNotes == other.DisplayVariableNotes
                && DisplayHiddenVariables == other.DisplayHiddenVariables
                && DisplayProdAdjustment == other.DisplayProdAdjustment
                && DisplayLocation == other.DisplayLocation
                && DisplayEqpRateTable == other.DisplayEqpRateTable
                && DisplayLabRateTable == other.DisplayLabRateTable
                && DisplayWbs01 == other.DisplayWbs01
                && DisplayWbs02 == other.DisplayWbs02
                && DisplayWbs03 == other.DisplayWbs03
                && DisplayWbs04 == other.DisplayWbs04
                && DisplayWbs05 == other.DisplayWbs05
                && DisplayWbs06 == other.DisplayWbs06
                && DisplayWbs07 == other.DisplayWbs07
                && DisplayWbs08 == other.DisplayWbs08
                && DisplayWbs09 == other.DisplayWbs09
                && DisplayWbs10 == other.DisplayWbs10
                && DisplayWbs11 == other.DisplayWbs11
                && DisplayWbs12 == other.DisplayWbs12
                && DisplayWbs13 == other.DisplayWbs13
                && DisplayWbs14 == other.DisplayWbs14
                && DisplayWbs15 == other.DisplayWbs15
                && DisplayWbs16 == other.DisplayWbs16
                && DisplayWbs17 == other.DisplayWbs17
                && DisplayWbs18 == other.DisplayWbs18
                && DisplayWbs19 == other.DisplayWbs19
                && DisplayWbs20 == other.DisplayWbs20
                && DisplayWbs21 == other.DisplayWbs21
                && DisplayWbs22 == other.DisplayWbs22
                && DisplayWbs23 == other.DisplayWbs23
                && DisplayWbs24 == other.DisplayWbs24
                && DisplayWbs25 == other.DisplayWbs25
                && DisplayWbs26 == other.DisplayWbs26
                && DisplayWbs27 == other.DisplayWbs27
                && DisplayWbs28 == other.DisplayWbs28
                && DisplayWbs29 == other.DisplayWbs29
                && DisplayWbs30 == other.DisplayWbs30
                && DisplayWbs31 == other.DisplayWbs31
                && DisplayWbs32 == other.DisplayWbs32
                && DisplayWbs33 == other.DisplayWbs33
                && DisplayWbs34 == other.DisplayWbs34
                && DisplayWbs35 == other.DisplayWbs35
                && DisplayWbs36 == other.DisplayWbs36
                && DisplayWbs37 == other.DisplayWbs37
                && DisplayWbs38 == other.DisplayWbs38
                && DisplayWbs39 == other.DisplayWbs39
                && DisplayWbs40 == other.DisplayWbs40
                && DisplayItemNotes == other.DisplayItemNotes
                && DisplayAssemblyNotes == other.DisplayAssemblyNotes
                && Note == other.Note
                && ModelStatus == other.ModelStatus
                && IsOnHold == other.IsOnHold
                && IsChanged == other.IsChanged
                && ModelReference == other.ModelReference
                && ParentDataSourceId == other.ParentDataSourceId
                && MissingModelLineModelFormulaNumbers == other.MissingModelLineModelFormulaNumbers
                && Number == other.Number;
        }
    }
}
