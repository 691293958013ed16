using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace DorriVia.Data.EntityValues
{
    /// <summary>
    /// An object to hold the values of a table row.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class ModelLineValues
    {
        #region TableName
        /// <summary>
        /// The name of the database table.
        /// </summary>
        internal const string TableName = @"ModelLine";
        #endregion TableName

        #region Stored Procedures
        #region Bulk Insert
        internal const string BulkUpdateStoredProcedureName = @"[dbo].[est_ModelLine_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = @"[dbo].[est_ModelLine_BulkInsert]";
        internal const string BulkUpsertTableParameterName = @"InputTable";
        #endregion Bulk Insert
        #endregion Stored Procedures

        #region Max Column Widths
        internal const int MaximumTextLength = 420;
        internal const int MaximumQuestionDefaultLength = 420;
        internal const int MaximumQuestionAnswerLength = 256;
        internal const int MaximumQuestionHelpLength = 420;
        internal const int MaximumQuestionMaxValueLength = 50;
        internal const int MaximumQuestionMinValueLength = 50;
        internal const int MaximumQuestionNameLength = 20;
        internal const int MaximumFontLength = 50;
        internal const int MaximumUseLineFormulaLength = 420;
        internal const int MaximumListItemDefaultLength = 100;
        internal const int MaximumListItemAnswerLength = 100;
        #endregion Max Column Widths

        #region Column Names
        internal const string ModelLineIdColumnName = @"ModelLineId";
        internal const string ModelIdColumnName = @"ModelId";
        internal const string DisplaySequenceColumnName = @"DisplaySequence";
        internal const string QuestionDecimalPlacesColumnName = @"QuestionDecimalPlaces";
        internal const string MaxCharsColumnName = @"MaxChars";
        internal const string LineTypeColumnName = @"LineType";
        internal const string AssemblyNameColumnName = @"AssemblyName";
        internal const string AssemblyDescriptionColumnName = @"AssemblyDescription";
        internal const string PhaseCodeColumnName = @"PhaseCode";
        internal const string PhaseDescriptionColumnName = @"PhaseDescription";
        internal const string ItemCodeColumnName = @"ItemCode";
        internal const string ItemDescriptionColumnName = @"ItemDescription";
        internal const string TextColumnName = @"Text";
        internal const string TextJustificationColumnName = @"TextJustification";
        internal const string QuestionJustificationColumnName = @"QuestionJustification";
        internal const string IsQuestionDefaultAFormulaColumnName = @"IsQuestionDefaultAFormula";
        internal const string QuestionDefaultColumnName = @"QuestionDefault";
        internal const string IsTextAFormulaColumnName = @"IsTextAFormula";
        internal const string ManualAnswerToQuestColumnName = @"ManualAnswerToQuest";
        internal const string TextColorColumnName = @"TextColor";
        internal const string QuestionAnswerColumnName = @"QuestionAnswer";
        internal const string QuestionHelpColumnName = @"QuestionHelp";
        internal const string QuestionMaxValueColumnName = @"QuestionMaxValue";
        internal const string QuestionMinValueColumnName = @"QuestionMinValue";
        internal const string QuestionNameColumnName = @"QuestionName";
        internal const string StartNewPageColumnName = @"StartNewPage";
        internal const string FontColumnName = @"Font";
        internal const string SeparatorThicknessColumnName = @"SeparatorThickness";
        internal const string UseLineFormulaColumnName = @"UseLineFormula";
        internal const string UseLineColumnName = @"UseLine";
        internal const string ColumnToSortOnColumnName = @"ColumnToSortOn";
        internal const string DirectionOfSortColumnName = @"DirectionOfSort";
        internal const string ListItemDefaultColumnName = @"ListItemDefault";
        internal const string NoteColumnName = @"Note";
        internal const string ListItemAnswerColumnName = @"ListItemAnswer";
        internal const string EstimateIdColumnName = @"EstimateId";
        internal const string NumberColumnName = @"Number";
        internal const string ModelLineImageIdColumnName = @"ModelLineImageId";
        #endregion Column Names

        #region EstimateDB Column Values
        internal int Id;
        internal int ModelId;
        internal int DisplaySequence;
        internal int QuestionDecimalPlaces;
        internal int MaxChars;
        internal int LineType;
        internal string AssemblyName = string.Empty;
        internal string AssemblyDescription = string.Empty;
        internal string PhaseCode = string.Empty;
        internal string PhaseDescription = string.Empty;
        internal string ItemCode = string.Empty;
        internal string ItemDescription = string.Empty;
        internal string Text = string.Empty;
        internal int TextJustification;
        internal int QuestionJustification;
        internal bool IsQuestionDefaultAFormula;
        internal string QuestionDefault = string.Empty;
        internal bool IsTextAFormula;
        internal bool ManualAnswerToQuest;
        internal int TextColor;
        internal string QuestionAnswer = string.Empty;
        internal string QuestionHelp = string.Empty;
        internal string QuestionMaxValue = string.Empty;
        internal string QuestionMinValue = string.Empty;
        internal string QuestionName = string.Empty;
        internal bool StartNewPage;
        internal string Font = string.Empty;
        internal int SeparatorThickness;
        internal string UseLineFormula = string.Empty;
        internal bool UseLine;
        internal int ColumnToSortOn;
        internal int DirectionOfSort;
        internal string ListItemDefault = string.Empty;
        internal string Note = string.Empty;
        internal string ListItemAnswer = string.Empty;
        internal int Number;
        internal int ModelLineImageId;
        #endregion EstimateDB Column Values

        #region StandardDB Column Values
        #endregion StandardDB Column Values

        #region DB Value Methods
        internal static ModelLineValues EstimateDBRead(IDataRecord reader)
        {
            var values = new ModelLineValues();

            values.Id = reader.GetInt32(0);
            values.ModelId = reader.GetInt32(1);
            values.DisplaySequence = reader.GetInt32(2);
            values.QuestionDecimalPlaces = reader.GetInt32(3);
            values.MaxChars = reader.GetInt32(4);
            values.LineType = reader.GetInt32(5);
            if (!reader.IsDBNull(6))
            {
                values.AssemblyName = reader.GetString(6).TrimEnd();
            }
            values.AssemblyDescription = reader.GetString(7).TrimEnd();
            if (!reader.IsDBNull(8))
            {
                values.PhaseCode = reader.GetString(8).TrimEnd();
            }
            values.PhaseDescription = reader.GetString(9).TrimEnd();
            if (!reader.IsDBNull(10))
            {
                values.ItemCode = reader.GetString(10).TrimEnd();
            }
            values.ItemDescription = reader.GetString(11).TrimEnd();
            values.Text = reader.GetString(12).TrimEnd();
            values.TextJustification = reader.GetInt32(13);
            values.QuestionJustification = reader.GetInt32(14);
            values.IsQuestionDefaultAFormula = reader.GetBoolean(15);
            values.QuestionDefault = reader.GetString(16).TrimEnd();
            values.IsTextAFormula = reader.GetBoolean(17);
            values.ManualAnswerToQuest = reader.GetBoolean(18);
            values.TextColor = reader.GetInt32(19);
            values.QuestionAnswer = reader.GetString(20).TrimEnd();
            values.QuestionHelp = reader.GetString(21).TrimEnd();
            values.QuestionMaxValue = reader.GetString(22).TrimEnd();
            values.QuestionMinValue = reader.GetString(23).TrimEnd();
            values.QuestionName = reader.GetString(24).TrimEnd();
            values.StartNewPage = reader.GetBoolean(25);
            values.Font = reader.GetString(26).TrimEnd();
            values.SeparatorThickness = reader.GetInt32(27);
            values.UseLineFormula = reader.GetString(28).TrimEnd();
            values.UseLine = reader.GetBoolean(29);
            values.ColumnToSortOn = reader.GetInt32(30);
            values.DirectionOfSort = reader.GetInt32(31);
            values.ListItemDefault = reader.GetString(32).TrimEnd();
            values.Note = reader.GetString(33).TrimEnd();
            values.ListItemAnswer = reader.GetString(34).TrimEnd();
            values.Number = reader.GetInt32(35);
            if (!reader.IsDBNull(36))
            {
                values.ModelLineImageId = reader.GetInt32(36);
            }

            return values;
        }

        internal static ModelLineValues StandardDBRead(IDataRecord reader)
        {
            var values = new ModelLineValues();

            values.Id = reader.GetInt32(0);
            values.ModelId = reader.GetInt32(1);
            values.DisplaySequence = reader.GetInt32(2);
            values.QuestionDecimalPlaces = reader.GetInt32(3);
            values.MaxChars = reader.GetInt32(4);
            values.LineType = reader.GetInt32(5);
            if (!reader.IsDBNull(6))
            {
                values.AssemblyName = reader.GetString(6).TrimEnd();
            }
            values.AssemblyDescription = reader.GetString(7).TrimEnd();
            if (!reader.IsDBNull(8))
            {
                values.PhaseCode = reader.GetString(8).TrimEnd();
            }
            values.PhaseDescription = reader.GetString(9).TrimEnd();
            if (!reader.IsDBNull(10))
            {
                values.ItemCode = reader.GetString(10).TrimEnd();
            }
            values.ItemDescription = reader.GetString(11).TrimEnd();
            values.Text = reader.GetString(12).TrimEnd();
            values.TextJustification = reader.GetInt32(13);
            values.QuestionJustification = reader.GetInt32(14);
            values.IsQuestionDefaultAFormula = reader.GetBoolean(15);
            values.QuestionDefault = reader.GetString(16).TrimEnd();
            values.IsTextAFormula = reader.GetBoolean(17);
            values.ManualAnswerToQuest = reader.GetBoolean(18);
            values.TextColor = reader.GetInt32(19);
            values.QuestionAnswer = reader.GetString(20).TrimEnd();
            values.QuestionHelp = reader.GetString(21).TrimEnd();
            values.QuestionMaxValue = reader.GetString(22).TrimEnd();
            values.QuestionMinValue = reader.GetString(23).TrimEnd();
            values.QuestionName = reader.GetString(24).TrimEnd();
            values.StartNewPage = reader.GetBoolean(25);
            values.Font = reader.GetString(26).TrimEnd();
            values.SeparatorThickness = reader.GetInt32(27);
            values.UseLineFormula = reader.GetString(28).TrimEnd();
            values.UseLine = reader.GetBoolean(29);
            values.ColumnToSortOn = reader.GetInt32(30);
            values.DirectionOfSort = reader.GetInt32(31);
            values.ListItemDefault = reader.GetString(32).TrimEnd();
            values.Note = reader.GetString(33).TrimEnd();
            values.Number = reader.GetInt32(34);
            if (!reader.IsDBNull(35))
            {
                values.ModelLineImageId = reader.GetInt32(35);
            }

            return values;
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            // Statement Arguments
            var rows = new List<DbParameter>(39);

            if (!isInsert)
            {
                rows.Add(ParameterHelper.CreateParameter(ModelLineIdColumnName, Id));
            }
            rows.Add(ParameterHelper.CreateParameter(ModelIdColumnName, ModelId));
            rows.Add(ParameterHelper.CreateParameter(DisplaySequenceColumnName, DisplaySequence));
            rows.Add(ParameterHelper.CreateParameter(QuestionDecimalPlacesColumnName, QuestionDecimalPlaces));
            rows.Add(ParameterHelper.CreateParameter(MaxCharsColumnName, MaxChars));
            rows.Add(ParameterHelper.CreateParameter(LineTypeColumnName, LineType));
            rows.Add(ParameterHelper.CreateNullableParameter(AssemblyNameColumnName, AssemblyName, MaximumQuestionNameLength));
            rows.Add(ParameterHelper.CreateParameter(AssemblyDescriptionColumnName, AssemblyDescription, 260));
            rows.Add(ParameterHelper.CreateNullableParameter(PhaseCodeColumnName, PhaseCode, MaximumQuestionNameLength));
            rows.Add(ParameterHelper.CreateParameter(PhaseDescriptionColumnName, PhaseDescription, 260));
            rows.Add(ParameterHelper.CreateNullableParameter(ItemCodeColumnName, ItemCode, 15));
            rows.Add(ParameterHelper.CreateParameter(ItemDescriptionColumnName, ItemDescription, 260));
            rows.Add(ParameterHelper.CreateParameter(TextColumnName, Text, MaximumTextLength));
            rows.Add(ParameterHelper.CreateParameter(TextJustificationColumnName, TextJustification));
            rows.Add(ParameterHelper.CreateParameter(QuestionJustificationColumnName, QuestionJustification));
            rows.Add(ParameterHelper.CreateParameter(IsQuestionDefaultAFormulaColumnName, IsQuestionDefaultAFormula));
            rows.Add(ParameterHelper.CreateParameter(QuestionDefaultColumnName, QuestionDefault, MaximumQuestionDefaultLength));
            rows.Add(ParameterHelper.CreateParameter(IsTextAFormulaColumnName, IsTextAFormula));
            rows.Add(ParameterHelper.CreateParameter(ManualAnswerToQuestColumnName, ManualAnswerToQuest));
            rows.Add(ParameterHelper.CreateParameter(TextColorColumnName, TextColor));
            rows.Add(ParameterHelper.CreateParameter(QuestionAnswerColumnName, QuestionAnswer, MaximumQuestionAnswerLength));
            rows.Add(ParameterHelper.CreateParameter(QuestionHelpColumnName, QuestionHelp, MaximumQuestionHelpLength));
            rows.Add(ParameterHelper.CreateParameter(QuestionMaxValueColumnName, QuestionMaxValue, MaximumQuestionMaxValueLength));
            rows.Add(ParameterHelper.CreateParameter(QuestionMinValueColumnName, QuestionMinValue, MaximumQuestionMinValueLength));
            rows.Add(ParameterHelper.CreateParameter(QuestionNameColumnName, QuestionName, MaximumQuestionNameLength));
            rows.Add(ParameterHelper.CreateParameter(StartNewPageColumnName, StartNewPage));
            rows.Add(ParameterHelper.CreateParameter(FontColumnName, Font, MaximumFontLength));
            rows.Add(ParameterHelper.CreateParameter(SeparatorThicknessColumnName, SeparatorThickness));
            rows.Add(ParameterHelper.CreateParameter(UseLineFormulaColumnName, UseLineFormula, MaximumUseLineFormulaLength));
            rows.Add(ParameterHelper.CreateParameter(UseLineColumnName, UseLine));
            rows.Add(ParameterHelper.CreateParameter(ColumnToSortOnColumnName, ColumnToSortOn));
            rows.Add(ParameterHelper.CreateParameter(DirectionOfSortColumnName, DirectionOfSort));
            rows.Add(ParameterHelper.CreateParameter(ListItemDefaultColumnName, ListItemDefault, MaximumListItemDefaultLength));
            rows.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
            rows.Add(ParameterHelper.CreateParameter(ListItemAnswerColumnName, ListItemAnswer, MaximumListItemAnswerLength));
            rows.Add(ParameterHelper.CreateParameter(NumberColumnName, Number));
            rows.Add(ParameterHelper.CreateNullableParameter(ModelLineImageIdColumnName, ModelLineImageId));

            return rows;
        }

        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            // Statement Arguments
            var rows = new List<DbParameter>(38);

            if (!isInsert)
            {
                rows.Add(ParameterHelper.CreateParameter(ModelLineIdColumnName, Id));
            }
            rows.Add(ParameterHelper.CreateParameter(ModelIdColumnName, ModelId));
            rows.Add(ParameterHelper.CreateParameter(DisplaySequenceColumnName, DisplaySequence));
            rows.Add(ParameterHelper.CreateParameter(QuestionDecimalPlacesColumnName, QuestionDecimalPlaces));
            rows.Add(ParameterHelper.CreateParameter(MaxCharsColumnName, MaxChars));
            rows.Add(ParameterHelper.CreateParameter(LineTypeColumnName, LineType));
            rows.Add(ParameterHelper.CreateNullableParameter(AssemblyNameColumnName, AssemblyName, MaximumQuestionNameLength));
            rows.Add(ParameterHelper.CreateParameter(AssemblyDescriptionColumnName, AssemblyDescription, 260));
            rows.Add(ParameterHelper.CreateNullableParameter(PhaseCodeColumnName, PhaseCode, MaximumQuestionNameLength));
            rows.Add(ParameterHelper.CreateParameter(PhaseDescriptionColumnName, PhaseDescription, 260));
            rows.Add(ParameterHelper.CreateNullableParameter(ItemCodeColumnName, ItemCode, 15));
            rows.Add(ParameterHelper.CreateParameter(ItemDescriptionColumnName, ItemDescription, 260));
            rows.Add(ParameterHelper.CreateParameter(TextColumnName, Text, MaximumTextLength));
            rows.Add(ParameterHelper.CreateParameter(TextJustificationColumnName, TextJustification));
            rows.Add(ParameterHelper.CreateParameter(QuestionJustificationColumnName, QuestionJustification));
            rows.Add(ParameterHelper.CreateParameter(IsQuestionDefaultAFormulaColumnName, IsQuestionDefaultAFormula));
            rows.Add(ParameterHelper.CreateParameter(QuestionDefaultColumnName, QuestionDefault, MaximumQuestionDefaultLength));
            rows.Add(ParameterHelper.CreateParameter(IsTextAFormulaColumnName, IsTextAFormula));
            rows.Add(ParameterHelper.CreateParameter(ManualAnswerToQuestColumnName, ManualAnswerToQuest));
            rows.Add(ParameterHelper.CreateParameter(TextColorColumnName, TextColor));
            rows.Add(ParameterHelper.CreateParameter(QuestionAnswerColumnName, QuestionAnswer, MaximumQuestionAnswerLength));
            rows.Add(ParameterHelper.CreateParameter(QuestionHelpColumnName, QuestionHelp, MaximumQuestionHelpLength));
            rows.Add(ParameterHelper.CreateParameter(QuestionMaxValueColumnName, QuestionMaxValue, MaximumQuestionMaxValueLength));
            rows.Add(ParameterHelper.CreateParameter(QuestionMinValueColumnName, QuestionMinValue, MaximumQuestionMinValueLength));
            rows.Add(ParameterHelper.CreateParameter(QuestionNameColumnName, QuestionName, MaximumQuestionNameLength));
            rows.Add(ParameterHelper.CreateParameter(StartNewPageColumnName, StartNewPage));
            rows.Add(ParameterHelper.CreateParameter(FontColumnName, Font, MaximumFontLength));
            rows.Add(ParameterHelper.CreateParameter(SeparatorThicknessColumnName, SeparatorThickness));
            rows.Add(ParameterHelper.CreateParameter(UseLineFormulaColumnName, UseLineFormula, MaximumUseLineFormulaLength));
            rows.Add(ParameterHelper.CreateParameter(UseLineColumnName, UseLine));
            rows.Add(ParameterHelper.CreateParameter(ColumnToSortOnColumnName, ColumnToSortOn));
            rows.Add(ParameterHelper.CreateParameter(DirectionOfSortColumnName, DirectionOfSort));
            rows.Add(ParameterHelper.CreateParameter(ListItemDefaultColumnName, ListItemDefault, MaximumListItemDefaultLength));
            rows.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
            rows.Add(ParameterHelper.CreateParameter(NumberColumnName, Number));
            rows.Add(ParameterHelper.CreateNullableParameter(ModelLineImageIdColumnName, ModelLineImageId));

            return rows;
        }

        internal ModelLineValues ShallowCopy()
        {
            return (ModelLineValues)MemberwiseClone();
        }
        #endregion DB Value Methods

        #region Table Value Parameter Methods
        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelLineIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(DisplaySequenceColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(QuestionDecimalPlacesColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(MaxCharsColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(LineTypeColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(AssemblyNameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = MaximumQuestionNameLength },
                new DataColumn(AssemblyDescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 260 },
                new DataColumn(PhaseCodeColumnName, typeof(string)) { AllowDBNull = true, MaxLength = MaximumQuestionNameLength },
                new DataColumn(PhaseDescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 260 },
                new DataColumn(ItemCodeColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 15 },
                new DataColumn(ItemDescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 260 },
                new DataColumn(TextColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumTextLength },
                new DataColumn(TextJustificationColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(QuestionJustificationColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(IsQuestionDefaultAFormulaColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(QuestionDefaultColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumQuestionDefaultLength },
                new DataColumn(IsTextAFormulaColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ManualAnswerToQuestColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(TextColorColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(QuestionAnswerColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumQuestionAnswerLength },
                new DataColumn(QuestionHelpColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumQuestionHelpLength },
                new DataColumn(QuestionMaxValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumQuestionMaxValueLength },
                new DataColumn(QuestionMinValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumQuestionMinValueLength },
                new DataColumn(QuestionNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumQuestionNameLength },
                new DataColumn(StartNewPageColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(FontColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumFontLength },
                new DataColumn(SeparatorThicknessColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(UseLineFormulaColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumUseLineFormulaLength },
                new DataColumn(UseLineColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ColumnToSortOnColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(DirectionOfSortColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ListItemDefaultColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumListItemDefaultLength },
                new DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ListItemAnswerColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumListItemAnswerLength },
                new DataColumn(NumberColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelLineImageIdColumnName, typeof(int)) { AllowDBNull = true, MaxLength = -1 }
            };
        }

        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelLineIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(DisplaySequenceColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(QuestionDecimalPlacesColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(MaxCharsColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(LineTypeColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(AssemblyNameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = MaximumQuestionNameLength },
                new DataColumn(AssemblyDescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 260 },
                new DataColumn(PhaseCodeColumnName, typeof(string)) { AllowDBNull = true, MaxLength = MaximumQuestionNameLength },
                new DataColumn(PhaseDescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 260 },
                new DataColumn(ItemCodeColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 15 },
                new DataColumn(ItemDescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 260 },
                new DataColumn(TextColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumTextLength },
                new DataColumn(TextJustificationColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(QuestionJustificationColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(IsQuestionDefaultAFormulaColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(QuestionDefaultColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumQuestionDefaultLength },
                new DataColumn(IsTextAFormulaColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ManualAnswerToQuestColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(TextColorColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(QuestionAnswerColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumQuestionAnswerLength },
                new DataColumn(QuestionHelpColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumQuestionHelpLength },
                new DataColumn(QuestionMaxValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumQuestionMaxValueLength },
                new DataColumn(QuestionMinValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumQuestionMinValueLength },
                new DataColumn(QuestionNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumQuestionNameLength },
                new DataColumn(StartNewPageColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(FontColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumFontLength },
                new DataColumn(SeparatorThicknessColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(UseLineFormulaColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumUseLineFormulaLength },
                new DataColumn(UseLineColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ColumnToSortOnColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(DirectionOfSortColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ListItemDefaultColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumListItemDefaultLength },
                new DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(NumberColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelLineImageIdColumnName, typeof(int)) { AllowDBNull = true, MaxLength = -1 }
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(
                rowId,
                Id,
                ModelId,
                DisplaySequence,
                QuestionDecimalPlaces,
                MaxChars,
                LineType,
                ParameterHelper.GetNullableRowParameter(AssemblyName),
                AssemblyDescription,
                ParameterHelper.GetNullableRowParameter(PhaseCode),
                PhaseDescription,
                ParameterHelper.GetNullableRowParameter(ItemCode),
                ItemDescription,
                Text,
                TextJustification,
                QuestionJustification,
                IsQuestionDefaultAFormula,
                QuestionDefault,
                IsTextAFormula,
                ManualAnswerToQuest,
                TextColor,
                QuestionAnswer,
                QuestionHelp,
                QuestionMaxValue,
                QuestionMinValue,
                QuestionName,
                StartNewPage,
                Font,
                SeparatorThickness,
                UseLineFormula,
                UseLine,
                ColumnToSortOn,
                DirectionOfSort,
                ListItemDefault,
                Note,
                ListItemAnswer,
                Number,
                ParameterHelper.GetNullableRowParameter(ModelLineImageId));
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(
                rowId,
                Id,
                ModelId,
                DisplaySequence,
                QuestionDecimalPlaces,
                MaxChars,
                LineType,
                ParameterHelper.GetNullableRowParameter(AssemblyName),
                AssemblyDescription,
                ParameterHelper.GetNullableRowParameter(PhaseCode),
                PhaseDescription,
                ParameterHelper.GetNullableRowParameter(ItemCode),
                ItemDescription,
                Text,
                TextJustification,
                QuestionJustification,
                IsQuestionDefaultAFormula,
                QuestionDefault,
                IsTextAFormula,
                ManualAnswerToQuest,
                TextColor,
                QuestionAnswer,
                QuestionHelp,
                QuestionMaxValue,
                QuestionMinValue,
                QuestionName,
                StartNewPage,
                Font,
                SeparatorThickness,
                UseLineFormula,
                UseLine,
                ColumnToSortOn,
                DirectionOfSort,
                ListItemDefault,
                Note,
                Number,
                ParameterHelper.GetNullableRowParameter(ModelLineImageId));
        }
        #endregion Table Value Parameter Methods

        internal bool ValuesEqual(ModelLineValues other)
        {
            return ReferenceEquals(this, other)
                       || (other != null &&
                           Id == other.Id &&
                           ModelId == other.ModelId &&
                           DisplaySequence == other.DisplaySequence &&
                           QuestionDecimalPlaces == other.QuestionDecimalPlaces &&
                           MaxChars == other.MaxChars &&
                           LineType == other.LineType &&
                           AssemblyName == other.AssemblyName &&
                           AssemblyDescription == other.AssemblyDescription &&
                           PhaseCode == other.PhaseCode &&
                           PhaseDescription == other.PhaseDescription &&
                           ItemCode == other.ItemCode &&
                           ItemDescription == other.ItemDescription &&
                           Text == other.Text &&
                           TextJustification == other.TextJustification &&
                           QuestionJustification == other.QuestionJustification &&
                           IsQuestionDefaultAFormula == other.IsQuestionDefaultAFormula &&
                           QuestionDefault == other.QuestionDefault &&
                           IsTextAFormula == other.IsTextAFormula &&
                           ManualAnswerToQuest == other.ManualAnswerToQuest &&
                           TextColor == other.TextColor &&
                           QuestionAnswer == other.QuestionAnswer &&
                           QuestionHelp == other.QuestionHelp &&
                           QuestionMaxValue == other.QuestionMaxValue &&
                           QuestionMinValue == other.QuestionMinValue &&
                           QuestionName == other.QuestionName &&
                           StartNewPage == other.StartNewPage &&
                           Font == other.Font &&
                           SeparatorThickness == other.SeparatorThickness &&
                           UseLineFormula == other.UseLineFormula &&
                           UseLine == other.UseLine &&
                           ColumnToSortOn == other.ColumnToSortOn &&
                           DirectionOfSort == other.DirectionOfSort &&
                           ListItemDefault == other.ListItemDefault &&
                           Note == other.Note &&
                           ListItemAnswer == other.ListItemAnswer &&
                           Number == other.Number &&
                           ModelLineImageId == other.ModelLineImageId);
        }
    }
}
