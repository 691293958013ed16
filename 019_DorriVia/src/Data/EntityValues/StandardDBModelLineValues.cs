using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class StandardDBModelLineValues : ModelLineValues
    {
        #region SQL Function Definitions

        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_ModelLine_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_ModelLine_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";
        
        #endregion



        #region SQL Statement Definitions


        internal const string StandardDbSelectStatement = @"
SELECT
    [ModelLineId],
    [ModelId],
    [DisplaySequence],
    [QuestionDecimalPlaces],
    [MaxChars],
    [LineType],
    [AssemblyName],
    [AssemblyDescription],
    [PhaseCode],
    [PhaseDescription],
    [ItemCode],
    [ItemDescription],
    [Text],
    [TextJustification],
    [QuestionJustification],
    [IsQuestionDefaultAFormula],
    [QuestionDefault],
    [IsTextAFormula],
    [ManualAnswerToQuest],
    [TextColor],
    [QuestionAnswer],
    [QuestionHelp],
    [QuestionMaxValue],
    [QuestionMinValue],
    [QuestionName],
    [StartNewPage],
    [Font],
    [SeparatorThickness],
    [UseLineFormula],
    [UseLine],
    [ColumnToSortOn],
    [DirectionOfSort],
    [ListItemDefault],
    [Note],
    [Number],
    [ModelLineImageId]
FROM
    [dbo].[ModelLine] ";



        internal const string StandardDbSelectModelLineIdStatement = @"
SELECT
    [ModelLineId],
    [ModelId],
    [DisplaySequence],
    [QuestionDecimalPlaces],
    [MaxChars],
    [LineType],
    [AssemblyName],
    [AssemblyDescription],
    [PhaseCode],
    [PhaseDescription],
    [ItemCode],
    [ItemDescription],
    [Text],
    [TextJustification],
    [QuestionJustification],
    [IsQuestionDefaultAFormula],
    [QuestionDefault],
    [IsTextAFormula],
    [ManualAnswerToQuest],
    [TextColor],
    [QuestionAnswer],
    [QuestionHelp],
    [QuestionMaxValue],
    [QuestionMinValue],
    [QuestionName],
    [StartNewPage],
    [Font],
    [SeparatorThickness],
    [UseLineFormula],
    [UseLine],
    [ColumnToSortOn],
    [DirectionOfSort],
    [ListItemDefault],
    [Note],
    [Number],
    [ModelLineImageId]
FROM
    [dbo].[ModelLine]
WHERE
    [ModelLineId] = @ModelLineId ";
        
        internal const string StandardDbSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[ModelLine]";
        
        #endregion


        #region SQL Read Helpers
        
        internal static StandardDBModelLineValues StandardDbRead(IDataRecord reader)
        {
            StandardDBModelLineValues modelLine = new StandardDBModelLineValues();
            modelLine.Id = reader.GetInt32(0);
            modelLine.ModelId = reader.GetInt32(1);
            modelLine.DisplaySequence = reader.GetInt32(2);
            modelLine.QuestionDecimalPlaces = reader.GetInt32(3);
            modelLine.MaxChars = reader.GetInt32(4);
            modelLine.LineType = reader.GetInt32(5);
            if (!reader.IsDBNull(6))
            {
                modelLine.AssemblyName = reader.GetString(6).TrimEnd();
            }
            modelLine.AssemblyDescription = reader.GetString(7).TrimEnd();
            if (!reader.IsDBNull(8))
            {
                modelLine.PhaseCode = reader.GetString(8).TrimEnd();
            }
            modelLine.PhaseDescription = reader.GetString(9).TrimEnd();
            if (!reader.IsDBNull(10))
            {
                modelLine.ItemCode = reader.GetString(10).TrimEnd();
            }
            modelLine.ItemDescription = reader.GetString(11).TrimEnd();
            modelLine.Text = reader.GetString(12).TrimEnd();
            modelLine.TextJustification = reader.GetInt32(13);
            modelLine.QuestionJustification = reader.GetInt32(14);
            modelLine.IsQuestionDefaultAFormula = reader.GetBoolean(15);
            modelLine.QuestionDefault = reader.GetString(16).TrimEnd();
            modelLine.IsTextAFormula = reader.GetBoolean(17);
            modelLine.ManualAnswerToQuest = reader.GetBoolean(18);
            modelLine.TextColor = reader.GetInt32(19);
            modelLine.QuestionAnswer = reader.GetString(20).TrimEnd();
            modelLine.QuestionHelp = reader.GetString(21).TrimEnd();
            modelLine.QuestionMaxValue = reader.GetString(22).TrimEnd();
            modelLine.QuestionMinValue = reader.GetString(23).TrimEnd();
            modelLine.QuestionName = reader.GetString(24).TrimEnd();
            modelLine.StartNewPage = reader.GetBoolean(25);
            modelLine.Font = reader.GetString(26).TrimEnd();
            modelLine.SeparatorThickness = reader.GetInt32(27);
            modelLine.UseLineFormula = reader.GetString(28).TrimEnd();
            modelLine.UseLine = reader.GetBoolean(29);
            modelLine.ColumnToSortOn = reader.GetInt32(30);
            modelLine.DirectionOfSort = reader.GetInt32(31);
            modelLine.ListItemDefault = reader.GetString(32).TrimEnd();
            modelLine.Note = reader.GetString(33).TrimEnd();
            modelLine.Number = reader.GetInt32(34);
            if (!reader.IsDBNull(35))
            {
                modelLine.ModelLineImageId = reader.GetInt32(35);
            }
            return modelLine;
        }

        
        #endregion

        
        #region SQL Insert/Update Helpers

        internal List<DbParameter> StandardDbCreateInsertUpdateParameters(bool isInsert)
        {
            List<DbParameter> parameters = new List<DbParameter>(38);
            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(ModelLineIdColumnName, Id));                
            }
            parameters.Add(ParameterHelper.CreateParameter(ModelIdColumnName, ModelId));
            parameters.Add(ParameterHelper.CreateParameter(DisplaySequenceColumnName, DisplaySequence));
            parameters.Add(ParameterHelper.CreateParameter(QuestionDecimalPlacesColumnName, QuestionDecimalPlaces));
            parameters.Add(ParameterHelper.CreateParameter(MaxCharsColumnName, MaxChars));
            parameters.Add(ParameterHelper.CreateParameter(LineTypeColumnName, LineType));
            parameters.Add(ParameterHelper.CreateNullableParameter(AssemblyNameColumnName, AssemblyName, 20));
            parameters.Add(ParameterHelper.CreateParameter(AssemblyDescriptionColumnName, AssemblyDescription, 260));
            parameters.Add(ParameterHelper.CreateNullableParameter(PhaseCodeColumnName, PhaseCode, 20));
            parameters.Add(ParameterHelper.CreateParameter(PhaseDescriptionColumnName, PhaseDescription, 260));
            parameters.Add(ParameterHelper.CreateNullableParameter(ItemCodeColumnName, ItemCode, 15));
            parameters.Add(ParameterHelper.CreateParameter(ItemDescriptionColumnName, ItemDescription, 260));
            parameters.Add(ParameterHelper.CreateParameter(TextColumnName, Text, 420));
            parameters.Add(ParameterHelper.CreateParameter(TextJustificationColumnName, TextJustification));
            parameters.Add(ParameterHelper.CreateParameter(QuestionJustificationColumnName, QuestionJustification));
            parameters.Add(ParameterHelper.CreateParameter(IsQuestionDefaultAFormulaColumnName, IsQuestionDefaultAFormula));
            parameters.Add(ParameterHelper.CreateParameter(QuestionDefaultColumnName, QuestionDefault, 420));
            parameters.Add(ParameterHelper.CreateParameter(IsTextAFormulaColumnName, IsTextAFormula));
            parameters.Add(ParameterHelper.CreateParameter(ManualAnswerToQuestColumnName, ManualAnswerToQuest));
            parameters.Add(ParameterHelper.CreateParameter(TextColorColumnName, TextColor));
            parameters.Add(ParameterHelper.CreateParameter(QuestionAnswerColumnName, QuestionAnswer, MaximumQuestionAnswerLength));
            parameters.Add(ParameterHelper.CreateParameter(QuestionHelpColumnName, QuestionHelp, 420));
            parameters.Add(ParameterHelper.CreateParameter(QuestionMaxValueColumnName, QuestionMaxValue, 50));
            parameters.Add(ParameterHelper.CreateParameter(QuestionMinValueColumnName, QuestionMinValue, 50));
            parameters.Add(ParameterHelper.CreateParameter(QuestionNameColumnName, QuestionName, 20));
            parameters.Add(ParameterHelper.CreateParameter(StartNewPageColumnName, StartNewPage));
            parameters.Add(ParameterHelper.CreateParameter(FontColumnName, Font, 50));
            parameters.Add(ParameterHelper.CreateParameter(SeparatorThicknessColumnName, SeparatorThickness));
            parameters.Add(ParameterHelper.CreateParameter(UseLineFormulaColumnName, UseLineFormula, 420));
            parameters.Add(ParameterHelper.CreateParameter(UseLineColumnName, UseLine));
            parameters.Add(ParameterHelper.CreateParameter(ColumnToSortOnColumnName, ColumnToSortOn));
            parameters.Add(ParameterHelper.CreateParameter(DirectionOfSortColumnName, DirectionOfSort));
            parameters.Add(ParameterHelper.CreateParameter(ListItemDefaultColumnName, ListItemDefault, 100));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
            parameters.Add(ParameterHelper.CreateParameter(NumberColumnName, Number));
            parameters.Add(ParameterHelper.CreateNullableParameter(ModelLineImageIdColumnName, ModelLineImageId));
            
            if (isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter("GlobalRowIdentifier", Estimating.SqlClient.SqlDataTypeHelper.NewSequentialCombGuid()));
            }
            return parameters;
        }
        #endregion


        #region Copy Operator(s)

        internal StandardDBModelLineValues ShallowCopy()
        {
            return (StandardDBModelLineValues)this.MemberwiseClone();
        }

        internal EstimateModelLineValues ShallowCopyToEstimate()
        {
            return new EstimateModelLineValues
            {
                Id = this.Id,
                ModelId = this.ModelId,
                DisplaySequence = this.DisplaySequence,
                QuestionDecimalPlaces = this.QuestionDecimalPlaces,
                MaxChars = this.MaxChars,
                LineType = this.LineType,
                AssemblyName = this.AssemblyName,
                AssemblyDescription = this.AssemblyDescription,
                PhaseCode = this.PhaseCode,
                PhaseDescription = this.PhaseDescription,
                ItemCode = this.ItemCode,
                ItemDescription = this.ItemDescription,
                Text = this.Text,
                TextJustification = this.TextJustification,
                QuestionJustification = this.QuestionJustification,
                IsQuestionDefaultAFormula = this.IsQuestionDefaultAFormula,
                QuestionDefault = this.QuestionDefault,
                IsTextAFormula = this.IsTextAFormula,
                ManualAnswerToQuest = this.ManualAnswerToQuest,
                TextColor = this.TextColor,
                QuestionAnswer = this.QuestionAnswer,
                QuestionHelp = this.QuestionHelp,
                QuestionMaxValue = this.QuestionMaxValue,
                QuestionMinValue = this.QuestionMinValue,
                QuestionName = this.QuestionName,
                StartNewPage = this.StartNewPage,
                Font = this.Font,
                SeparatorThickness = this.SeparatorThickness,
                UseLineFormula = this.UseLineFormula,
                UseLine = this.UseLine,
                ColumnToSortOn = this.ColumnToSortOn,
                DirectionOfSort = this.DirectionOfSort,
                ListItemDefault = this.ListItemDefault,
                Note = this.Note,
                Number = this.Number,
                ModelLineImageId = this.ModelLineImageId,
            };
        }


        #endregion

        
        #region SQL Table-Value Parameters Helpers

        internal static System.Data.DataColumn[] StandardDbCreateTableValuedParameterColumns()
        {
            return new []
            {
                new System.Data.DataColumn("RowId", typeof(int)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(ModelLineIdColumnName, typeof(int)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(ModelIdColumnName, typeof(int)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(DisplaySequenceColumnName, typeof(int)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(QuestionDecimalPlacesColumnName, typeof(int)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(MaxCharsColumnName, typeof(int)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(LineTypeColumnName, typeof(int)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(AssemblyNameColumnName, typeof(string)){AllowDBNull=true, MaxLength=20},
                new System.Data.DataColumn(AssemblyDescriptionColumnName, typeof(string)){AllowDBNull=false, MaxLength=260},
                new System.Data.DataColumn(PhaseCodeColumnName, typeof(string)){AllowDBNull=true, MaxLength=20},
                new System.Data.DataColumn(PhaseDescriptionColumnName, typeof(string)){AllowDBNull=false, MaxLength=260},
                new System.Data.DataColumn(ItemCodeColumnName, typeof(string)){AllowDBNull=true, MaxLength=15},
                new System.Data.DataColumn(ItemDescriptionColumnName, typeof(string)){AllowDBNull=false, MaxLength=260},
                new System.Data.DataColumn(TextColumnName, typeof(string)){AllowDBNull=false, MaxLength=420},
                new System.Data.DataColumn(TextJustificationColumnName, typeof(int)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(QuestionJustificationColumnName, typeof(int)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(IsQuestionDefaultAFormulaColumnName, typeof(bool)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(QuestionDefaultColumnName, typeof(string)){AllowDBNull=false, MaxLength=420},
                new System.Data.DataColumn(IsTextAFormulaColumnName, typeof(bool)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(ManualAnswerToQuestColumnName, typeof(bool)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(TextColorColumnName, typeof(int)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(QuestionAnswerColumnName, typeof(string)){AllowDBNull=false, MaxLength=MaximumQuestionAnswerLength},
                new System.Data.DataColumn(QuestionHelpColumnName, typeof(string)){AllowDBNull=false, MaxLength=420},
                new System.Data.DataColumn(QuestionMaxValueColumnName, typeof(string)){AllowDBNull=false, MaxLength=50},
                new System.Data.DataColumn(QuestionMinValueColumnName, typeof(string)){AllowDBNull=false, MaxLength=50},
                new System.Data.DataColumn(QuestionNameColumnName, typeof(string)){AllowDBNull=false, MaxLength=20},
                new System.Data.DataColumn(StartNewPageColumnName, typeof(bool)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(FontColumnName, typeof(string)){AllowDBNull=false, MaxLength=50},
                new System.Data.DataColumn(SeparatorThicknessColumnName, typeof(int)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(UseLineFormulaColumnName, typeof(string)){AllowDBNull=false, MaxLength=420},
                new System.Data.DataColumn(UseLineColumnName, typeof(bool)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(ColumnToSortOnColumnName, typeof(int)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(DirectionOfSortColumnName, typeof(int)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(ListItemDefaultColumnName, typeof(string)){AllowDBNull=false, MaxLength=100},
                new System.Data.DataColumn(NoteColumnName, typeof(string)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(NumberColumnName, typeof(int)){AllowDBNull=false, MaxLength=-1},
                new System.Data.DataColumn(ModelLineImageIdColumnName, typeof(int)){AllowDBNull=true, MaxLength=-1},
 
                new System.Data.DataColumn("GlobalRowIdentifier", typeof(Guid)){AllowDBNull=false, MaxLength=-1},
            };
        }


        internal void StandardDbAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(
                new object[]
                {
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
                    ParameterHelper.GetNullableRowParameter(ModelLineImageId),
                    
                    Estimating.SqlClient.SqlDataTypeHelper.NewSequentialCombGuid(),
                }
            );
        }

        #endregion

                
        #region Common Operators

        internal bool ValuesEqual(StandardDBModelLineValues other)
        {
            if (ReferenceEquals(this, other)) return true;
            return other != null 
                && this.Id == other.Id && this.ModelId == other.ModelId && this.DisplaySequence == other.DisplaySequence && this.QuestionDecimalPlaces == other.QuestionDecimalPlaces && this.MaxChars == other.MaxChars && this.LineType == other.LineType && this.AssemblyName == other.AssemblyName && this.AssemblyDescription == other.AssemblyDescription && this.PhaseCode == other.PhaseCode && this.PhaseDescription == other.PhaseDescription && this.ItemCode == other.ItemCode && this.ItemDescription == other.ItemDescription && this.Text == other.Text && this.TextJustification == other.TextJustification && this.QuestionJustification == other.QuestionJustification && this.IsQuestionDefaultAFormula == other.IsQuestionDefaultAFormula && this.QuestionDefault == other.QuestionDefault && this.IsTextAFormula == other.IsTextAFormula && this.ManualAnswerToQuest == other.ManualAnswerToQuest && this.TextColor == other.TextColor && this.QuestionAnswer == other.QuestionAnswer && this.QuestionHelp == other.QuestionHelp && this.QuestionMaxValue == other.QuestionMaxValue && this.QuestionMinValue == other.QuestionMinValue && this.QuestionName == other.QuestionName && this.StartNewPage == other.StartNewPage && this.Font == other.Font && this.SeparatorThickness == other.SeparatorThickness && this.UseLineFormula == other.UseLineFormula && this.UseLine == other.UseLine && this.ColumnToSortOn == other.ColumnToSortOn && this.DirectionOfSort == other.DirectionOfSort && this.ListItemDefault == other.ListItemDefault && this.Note == other.Note && this.Number == other.Number && this.ModelLineImageId == other.ModelLineImageId;
        }
        #endregion
    }
}
