namespace DorriVia.Data.EntityValues
{
  /// <summary>
  /// Class which represents a single instance of a model record from
  /// the standard (non-Sage.com) database.
  /// </summary>
  [System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
  internal sealed class StandardDBModelValues : ModelValues
  {


    #region Constants

    /// <summary>
    /// The name of the bulk update stored procedure related to this type.
    /// </summary>
    internal const string BulkUpdateStoredProcedureName = "[dbo].[est_Model_BulkUpdate]";

    /// <summary>
    /// The name of the bulk insert stored procedure related to this type.
    /// </summary>
    internal const string BulkInsertStoredProcedureName = "[dbo].[est_Model_BulkInsert]";

    /// <summary>
    /// The name of the required table-valued parameter for this type's bulk upsert stored procedures.
    /// </summary>
    internal const string BulkUpsertTableParameterName = "InputTable";

    #endregion Constants



    #region Creation Methods

    /// <summary>
    /// Creates an instance of the StandardDBModelValues class from the provided data reader.
    /// </summary>
    /// <param name="reader">The reader containing an estimate record.</param>
    /// <returns>An instance of the StandardDBModelValues class.</returns>
    internal static StandardDBModelValues StandardDBRead(System.Data.IDataRecord reader)
    {
      return new StandardDBModelValues
      {
        Id = reader.GetInt32(0),
        Name = reader.GetString(1).TrimEnd(),
        Description = reader.GetString(2).TrimEnd(),
        IsGroup = reader.GetBoolean(3),
        IsComplete = reader.GetBoolean(4),
        Font = reader.GetString(5).TrimEnd(),
        AuditDate = reader.GetDateTime(6),
        DisplayQuestionNotes = reader.GetBoolean(7),
        DisplayVariableNotes = reader.GetBoolean(8),
        DisplayHiddenVariables = reader.GetBoolean(9),
        DisplayProdAdjustment = reader.GetBoolean(10),
        DisplayLocation = reader.GetBoolean(11),
        DisplayEqpRateTable = reader.GetBoolean(12),
        DisplayLabRateTable = reader.GetBoolean(13),
        DisplayWbs01 = reader.GetBoolean(14),
        DisplayWbs02 = reader.GetBoolean(15),
        DisplayWbs03 = reader.GetBoolean(16),
        DisplayWbs04 = reader.GetBoolean(17),
        DisplayWbs05 = reader.GetBoolean(18),
        DisplayWbs06 = reader.GetBoolean(19),
        DisplayWbs07 = reader.GetBoolean(20),
        DisplayWbs08 = reader.GetBoolean(21),
        DisplayWbs09 = reader.GetBoolean(22),
        DisplayWbs10 = reader.GetBoolean(23),
        DisplayWbs11 = reader.GetBoolean(24),
        DisplayWbs12 = reader.GetBoolean(25),
        DisplayWbs13 = reader.GetBoolean(26),
        DisplayWbs14 = reader.GetBoolean(27),
        DisplayWbs15 = reader.GetBoolean(28),
        DisplayWbs16 = reader.GetBoolean(29),
        DisplayWbs17 = reader.GetBoolean(30),
        DisplayWbs18 = reader.GetBoolean(31),
        DisplayWbs19 = reader.GetBoolean(32),
        DisplayWbs20 = reader.GetBoolean(33),
        DisplayWbs21 = reader.GetBoolean(34),
        DisplayWbs22 = reader.GetBoolean(35),
        DisplayWbs23 = reader.GetBoolean(36),
        DisplayWbs24 = reader.GetBoolean(37),
        DisplayWbs25 = reader.GetBoolean(38),
        DisplayWbs26 = reader.GetBoolean(39),
        DisplayWbs27 = reader.GetBoolean(40),
        DisplayWbs28 = reader.GetBoolean(41),
        DisplayWbs29 = reader.GetBoolean(42),
        DisplayWbs30 = reader.GetBoolean(43),
        DisplayWbs31 = reader.GetBoolean(44),
        DisplayWbs32 = reader.GetBoolean(45),
        DisplayWbs33 = reader.GetBoolean(46),
        DisplayWbs34 = reader.GetBoolean(47),
        DisplayWbs35 = reader.GetBoolean(48),
        DisplayWbs36 = reader.GetBoolean(49),
        DisplayWbs37 = reader.GetBoolean(50),
        DisplayWbs38 = reader.GetBoolean(51),
        DisplayWbs39 = reader.GetBoolean(52),
        DisplayWbs40 = reader.GetBoolean(53),
        DisplayItemNotes = reader.GetBoolean(54),
        DisplayAssemblyNotes = reader.GetBoolean(55),
        Note = reader.GetString(56).TrimEnd()
      };
    }

    #endregion Creation Methods



    #region Standard DB Methods

    /// <summary>
    /// Creates the parameters with values which allow this record to be inserted or updated in the database.
    /// </summary>
    /// <param name="isInsert">If true, indicates the parameters should be configured for an insert.</param>
    /// <returns>A list of database parameters.</returns>
    internal System.Collections.Generic.List<System.Data.Common.DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
    {
      this.AuditDate = (this.AuditDate == System.DateTime.MinValue ? System.DateTime.Now : this.AuditDate);

      System.Collections.Generic.List<System.Data.Common.DbParameter> parameters = new System.Collections.Generic.List<System.Data.Common.DbParameter>(59);

      if (!isInsert)
      {
        parameters.Add(ParameterHelper.CreateParameter(ModelIdColumnName, this.Id));
      }

      parameters.Add(ParameterHelper.CreateParameter(NameColumnName, this.Name, 20));
      parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, this.Description, 70));
      parameters.Add(ParameterHelper.CreateParameter(IsGroupColumnName, this.IsGroup));
      parameters.Add(ParameterHelper.CreateParameter(IsCompleteColumnName, this.IsComplete));
      parameters.Add(ParameterHelper.CreateParameter(FontColumnName, this.Font, 50));
      parameters.Add(ParameterHelper.CreateParameter(AuditDateColumnName, this.AuditDate));
      parameters.Add(ParameterHelper.CreateParameter(DisplayQuestionNotesColumnName, this.DisplayQuestionNotes));
      parameters.Add(ParameterHelper.CreateParameter(DisplayVariableNotesColumnName, this.DisplayVariableNotes));
      parameters.Add(ParameterHelper.CreateParameter(DisplayHiddenVariablesColumnName, this.DisplayHiddenVariables));
      parameters.Add(ParameterHelper.CreateParameter(DisplayProdAdjustmentColumnName, this.DisplayProdAdjustment));
      parameters.Add(ParameterHelper.CreateParameter(DisplayLocationColumnName, this.DisplayLocation));
      parameters.Add(ParameterHelper.CreateParameter(DisplayEqpRateTableColumnName, this.DisplayEqpRateTable));
      parameters.Add(ParameterHelper.CreateParameter(DisplayLabRateTableColumnName, this.DisplayLabRateTable));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs01ColumnName, this.DisplayWbs01));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs02ColumnName, this.DisplayWbs02));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs03ColumnName, this.DisplayWbs03));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs04ColumnName, this.DisplayWbs04));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs05ColumnName, this.DisplayWbs05));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs06ColumnName, this.DisplayWbs06));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs07ColumnName, this.DisplayWbs07));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs08ColumnName, this.DisplayWbs08));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs09ColumnName, this.DisplayWbs09));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs10ColumnName, this.DisplayWbs10));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs11ColumnName, this.DisplayWbs11));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs12ColumnName, this.DisplayWbs12));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs13ColumnName, this.DisplayWbs13));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs14ColumnName, this.DisplayWbs14));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs15ColumnName, this.DisplayWbs15));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs16ColumnName, this.DisplayWbs16));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs17ColumnName, this.DisplayWbs17));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs18ColumnName, this.DisplayWbs18));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs19ColumnName, this.DisplayWbs19));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs20ColumnName, this.DisplayWbs20));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs21ColumnName, this.DisplayWbs21));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs22ColumnName, this.DisplayWbs22));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs23ColumnName, this.DisplayWbs23));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs24ColumnName, this.DisplayWbs24));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs25ColumnName, this.DisplayWbs25));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs26ColumnName, this.DisplayWbs26));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs27ColumnName, this.DisplayWbs27));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs28ColumnName, this.DisplayWbs28));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs29ColumnName, this.DisplayWbs29));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs30ColumnName, this.DisplayWbs30));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs31ColumnName, this.DisplayWbs31));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs32ColumnName, this.DisplayWbs32));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs33ColumnName, this.DisplayWbs33));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs34ColumnName, this.DisplayWbs34));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs35ColumnName, this.DisplayWbs35));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs36ColumnName, this.DisplayWbs36));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs37ColumnName, this.DisplayWbs37));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs38ColumnName, this.DisplayWbs38));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs39ColumnName, this.DisplayWbs39));
      parameters.Add(ParameterHelper.CreateParameter(DisplayWbs40ColumnName, this.DisplayWbs40));
      parameters.Add(ParameterHelper.CreateParameter(DisplayItemNotesColumnName, this.DisplayItemNotes));
      parameters.Add(ParameterHelper.CreateParameter(DisplayAssemblyNotesColumnName, this.DisplayAssemblyNotes));
      parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, this.Note, -1));

      return parameters;
    }

    /// <summary>
    ///   Creates a shallow copy of this instance of the StandardDBModelValues class.
    /// </summary>
    /// <returns>A copy of this StandardDBModelValues.</returns>
    internal StandardDBModelValues ShallowCopy()
    {
      return (StandardDBModelValues)this.MemberwiseClone();
    }

    /// <summary>
    /// Creates an equivalent EstimateModelValues instance by shallow copying each member.
    /// </summary>
    /// <returns>A EstimateModelValues instance.</returns>
    internal EstimateModelValues ShallowCopyToEstimate()
    {
      return new EstimateModelValues()
      {
        Id = this.Id,
        Name = this.Name,
        Description = this.Description,
        IsGroup = this.IsGroup,
        IsComplete = this.IsComplete,
        Font = this.Font,
        AuditDate = this.AuditDate,
        DisplayQuestionNotes = this.DisplayQuestionNotes,
        DisplayVariableNotes = this.DisplayVariableNotes,
        DisplayHiddenVariables = this.DisplayHiddenVariables,
        DisplayProdAdjustment = this.DisplayProdAdjustment,
        DisplayLocation = this.DisplayLocation,
        DisplayEqpRateTable = this.DisplayEqpRateTable,
        DisplayLabRateTable = this.DisplayLabRateTable,
        DisplayWbs01 = this.DisplayWbs01,
        DisplayWbs02 = this.DisplayWbs02,
        DisplayWbs03 = this.DisplayWbs03,
        DisplayWbs04 = this.DisplayWbs04,
        DisplayWbs05 = this.DisplayWbs05,
        DisplayWbs06 = this.DisplayWbs06,
        DisplayWbs07 = this.DisplayWbs07,
        DisplayWbs08 = this.DisplayWbs08,
        DisplayWbs09 = this.DisplayWbs09,
        DisplayWbs10 = this.DisplayWbs10,
        DisplayWbs11 = this.DisplayWbs11,
        DisplayWbs12 = this.DisplayWbs12,
        DisplayWbs13 = this.DisplayWbs13,
        DisplayWbs14 = this.DisplayWbs14,
        DisplayWbs15 = this.DisplayWbs15,
        DisplayWbs16 = this.DisplayWbs16,
        DisplayWbs17 = this.DisplayWbs17,
        DisplayWbs18 = this.DisplayWbs18,
        DisplayWbs19 = this.DisplayWbs19,
        DisplayWbs20 = this.DisplayWbs20,
        DisplayWbs21 = this.DisplayWbs21,
        DisplayWbs22 = this.DisplayWbs22,
        DisplayWbs23 = this.DisplayWbs23,
        DisplayWbs24 = this.DisplayWbs24,
        DisplayWbs25 = this.DisplayWbs25,
        DisplayWbs26 = this.DisplayWbs26,
        DisplayWbs27 = this.DisplayWbs27,
        DisplayWbs28 = this.DisplayWbs28,
        DisplayWbs29 = this.DisplayWbs29,
        DisplayWbs30 = this.DisplayWbs30,
        DisplayWbs31 = this.DisplayWbs31,
        DisplayWbs32 = this.DisplayWbs32,
        DisplayWbs33 = this.DisplayWbs33,
        DisplayWbs34 = this.DisplayWbs34,
        DisplayWbs35 = this.DisplayWbs35,
        DisplayWbs36 = this.DisplayWbs36,
        DisplayWbs37 = this.DisplayWbs37,
        DisplayWbs38 = this.DisplayWbs38,
        DisplayWbs39 = this.DisplayWbs39,
        DisplayWbs40 = this.DisplayWbs40,
        DisplayItemNotes = this.DisplayItemNotes,
        DisplayAssemblyNotes = this.DisplayAssemblyNotes,
        Note = this.Note
      };
    }

    /// <summary>
    /// Creates the columns used to define this entity type's table-valued parameter.
    /// </summary>
    /// <returns>An array of DataColumn objects.</returns>
    internal static System.Data.DataColumn[] StandardDBCreateTableValuedParameterColumns()
    {
      return new System.Data.DataColumn[]
      {
        new System.Data.DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },

        new System.Data.DataColumn(ModelIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(NameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 20 },
        new System.Data.DataColumn(DescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 70 },
        new System.Data.DataColumn(IsGroupColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(IsCompleteColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(FontColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 50 },
        new System.Data.DataColumn(AuditDateColumnName, typeof(System.DateTime)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayQuestionNotesColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayVariableNotesColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayHiddenVariablesColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayProdAdjustmentColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayLocationColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayEqpRateTableColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayLabRateTableColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs01ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs02ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs03ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs04ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs05ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs06ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs07ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs08ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs09ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs10ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs11ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs12ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs13ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs14ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs15ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs16ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs17ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs18ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs19ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs20ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs21ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs22ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs23ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs24ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs25ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs26ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs27ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs28ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs29ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs30ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs31ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs32ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs33ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs34ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs35ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs36ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs37ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs38ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs39ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayWbs40ColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayItemNotesColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(DisplayAssemblyNotesColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
        new System.Data.DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 }
      };
    }

    /// <summary>
    /// Adds a row containing the current values to the collection.
    /// </summary>
    /// <param name="rowId">The id to use for this row.</param>
    /// <param name="rows">The collection to add this row to.</param>
    internal void StandardDBAddTableValuedParameterRow(int rowId, System.Data.DataRowCollection rows)
    {
      rows.Add(new object[]
      {
        rowId,
        this.Id,
        this.Name,
        this.Description,
        this.IsGroup,
        this.IsComplete,
        this.Font,
        this.AuditDate,
        this.DisplayQuestionNotes,
        this.DisplayVariableNotes,
        this.DisplayHiddenVariables,
        this.DisplayProdAdjustment,
        this.DisplayLocation,
        this.DisplayEqpRateTable,
        this.DisplayLabRateTable,
        this.DisplayWbs01,
        this.DisplayWbs02,
        this.DisplayWbs03,
        this.DisplayWbs04,
        this.DisplayWbs05,
        this.DisplayWbs06,
        this.DisplayWbs07,
        this.DisplayWbs08,
        this.DisplayWbs09,
        this.DisplayWbs10,
        this.DisplayWbs11,
        this.DisplayWbs12,
        this.DisplayWbs13,
        this.DisplayWbs14,
        this.DisplayWbs15,
        this.DisplayWbs16,
        this.DisplayWbs17,
        this.DisplayWbs18,
        this.DisplayWbs19,
        this.DisplayWbs20,
        this.DisplayWbs21,
        this.DisplayWbs22,
        this.DisplayWbs23,
        this.DisplayWbs24,
        this.DisplayWbs25,
        this.DisplayWbs26,
        this.DisplayWbs27,
        this.DisplayWbs28,
        this.DisplayWbs29,
        this.DisplayWbs30,
        this.DisplayWbs31,
        this.DisplayWbs32,
        this.DisplayWbs33,
        this.DisplayWbs34,
        this.DisplayWbs35,
        this.DisplayWbs36,
        this.DisplayWbs37,
        this.DisplayWbs38,
        this.DisplayWbs39,
        this.DisplayWbs40,
        this.DisplayItemNotes,
        this.DisplayAssemblyNotes,
        this.Note
      });
    }

    #endregion Standard DB Methods



    #region Comparison Methods

    /// <summary>
    /// Determines if the provided StandardDBModelValues instance has values equivalent to this instance.
    /// </summary>
    /// <param name="other">The StandardDBModelValues instance to compare values against.</param>
    /// <returns>True the two instances contain equivalent values.</returns>
    internal bool ValuesEqual(StandardDBModelValues other)
    {
      if(object.ReferenceEquals(this, other))
      {
        return true;
      }

      return (other != null &&
          this.Id == other.Id &&
          this.Name == other.Name && 
          this.Description == other.Description && 
          this.IsGroup == other.IsGroup && 
          this.IsComplete == other.IsComplete && 
          this.Font == other.Font && 
          this.AuditDate == other.AuditDate && 
          this.DisplayQuestionNotes == other.DisplayQuestionNotes && 
          this.DisplayVariableNotes == other.DisplayVariableNotes && 
          this.DisplayHiddenVariables == other.DisplayHiddenVariables && 
          this.DisplayProdAdjustment == other.DisplayProdAdjustment && 
          this.DisplayLocation == other.DisplayLocation && 
          this.DisplayEqpRateTable == other.DisplayEqpRateTable && 
          this.DisplayLabRateTable == other.DisplayLabRateTable && 
          this.DisplayWbs01 == other.DisplayWbs01 && 
          this.DisplayWbs02 == other.DisplayWbs02 && 
          this.DisplayWbs03 == other.DisplayWbs03 && 
          this.DisplayWbs04 == other.DisplayWbs04 && 
          this.DisplayWbs05 == other.DisplayWbs05 && 
          this.DisplayWbs06 == other.DisplayWbs06 && 
          this.DisplayWbs07 == other.DisplayWbs07 && 
          this.DisplayWbs08 == other.DisplayWbs08 && 
          this.DisplayWbs09 == other.DisplayWbs09 && 
          this.DisplayWbs10 == other.DisplayWbs10 && 
          this.DisplayWbs11 == other.DisplayWbs11 && 
          this.DisplayWbs12 == other.DisplayWbs12 && 
          this.DisplayWbs13 == other.DisplayWbs13 && 
          this.DisplayWbs14 == other.DisplayWbs14 && 
          this.DisplayWbs15 == other.DisplayWbs15 && 
          this.DisplayWbs16 == other.DisplayWbs16 && 
          this.DisplayWbs17 == other.DisplayWbs17 && 
          this.DisplayWbs18 == other.DisplayWbs18 && 
          this.DisplayWbs19 == other.DisplayWbs19 && 
          this.DisplayWbs20 == other.DisplayWbs20 && 
          this.DisplayWbs21 == other.DisplayWbs21 && 
          this.DisplayWbs22 == other.DisplayWbs22 && 
          this.DisplayWbs23 == other.DisplayWbs23 && 
          this.DisplayWbs24 == other.DisplayWbs24 && 
          this.DisplayWbs25 == other.DisplayWbs25 && 
          this.DisplayWbs26 == other.DisplayWbs26 && 
          this.DisplayWbs27 == other.DisplayWbs27 && 
          this.DisplayWbs28 == other.DisplayWbs28 && 
          this.DisplayWbs29 == other.DisplayWbs29 && 
          this.DisplayWbs30 == other.DisplayWbs30 && 
          this.DisplayWbs31 == other.DisplayWbs31 && 
          this.DisplayWbs32 == other.DisplayWbs32 && 
          this.DisplayWbs33 == other.DisplayWbs33 && 
          this.DisplayWbs34 == other.DisplayWbs34 && 
          this.DisplayWbs35 == other.DisplayWbs35 && 
          this.DisplayWbs36 == other.DisplayWbs36 && 
          this.DisplayWbs37 == other.DisplayWbs37 && 
          this.DisplayWbs38 == other.DisplayWbs38 && 
          this.DisplayWbs39 == other.DisplayWbs39 && 
          this.DisplayWbs40 == other.DisplayWbs40 && 
          this.DisplayItemNotes == other.DisplayItemNotes && 
          this.DisplayAssemblyNotes == other.DisplayAssemblyNotes && 
          this.Note == other.Note);
    }

    #endregion
  }
}
