namespace DorriVia.Data.EntityValues
{
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.Common;

  /// <summary>Generated entity values class.</summary>
  [GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
  internal sealed class TotalsPageTemplateDetailValues
  {
    /// <summary>Name of the database table.</summary>
    internal const string TableName = "TotalsPageTemplateDetail";
    /// <summary>Name of the bulk update stored procedure.</summary>
    internal const string BulkUpdateStoredProcedureName = "[dbo].[est_TotalsPageTemplateDetail_BulkUpdate]";
    /// <summary>Name of the bulk insert stored procedure.</summary>
    internal const string BulkInsertStoredProcedureName = "[dbo].[est_TotalsPageTemplateDetail_BulkInsert]";
    /// <summary>Name of the Bulk Upsert table parameter.</summary>
    internal const string BulkUpsertTableParameterName = "InputTable";

    /// <summary>Maximum length of the RowCriteriaSelection column.</summary>
    internal const int MaximumRowCriteriaSelectionLength = 5;

    /// <summary>Name of the TotalsPageTemplateDetailId column.</summary>
    internal const string TotalsPageTemplateDetailIdColumnName = "TotalsPageTemplateDetailId";
    /// <summary>Name of the TemplateId column.</summary>
    internal const string TemplateIdColumnName = "TemplateId";
    /// <summary>Name of the TemplateRow column.</summary>
    internal const string TemplateRowColumnName = "TemplateRow";
    /// <summary>Name of the TemplateRowType column.</summary>
    internal const string TemplateRowTypeColumnName = "TemplateRowType";
    /// <summary>Name of the RowAddonNumber column.</summary>
    internal const string RowAddonNumberColumnName = "RowAddonNumber";
    /// <summary>Name of the RowAddonDescription column.</summary>
    internal const string RowAddonDescriptionColumnName = "RowAddonDescription";
    /// <summary>Name of the RowCriteriaSelection column.</summary>
    internal const string RowCriteriaSelectionColumnName = "RowCriteriaSelection";

    /// <summary>The record Id.</summary>
    internal int Id;
    /// <summary>The TemplateId value.</summary>
    internal int TemplateId;
    /// <summary>The TemplateRow value.</summary>
    internal int TemplateRow;
    /// <summary>The TemplateRowType value.</summary>
    internal int TemplateRowType;
    /// <summary>The RowAddonNumber value.</summary>
    internal int RowAddonNumber;
    /// <summary>The RowAddonDescription value.</summary>
    internal string RowAddonDescription = string.Empty;
    /// <summary>The RowCriteriaSelection value.</summary>
    internal string RowCriteriaSelection = string.Empty;

    /// <summary>Reads a record from the StandardDB database.</summary>
    internal static TotalsPageTemplateDetailValues StandardDBRead(IDataRecord reader)
    {
      var values = new TotalsPageTemplateDetailValues();
      values.Id = reader.GetInt32(0 );
      values.TemplateId = reader.GetInt32(1 );
      values.TemplateRow = reader.GetInt32(2 );
      values.TemplateRowType = reader.GetInt32(3 );
      if( !reader.IsDBNull( 4 ) )
      {
        values.RowAddonNumber = reader.GetInt32(4 );
      }
      values.RowAddonDescription = reader.GetString(5 ).TrimEnd();
      values.RowCriteriaSelection = reader.GetString(6 ).TrimEnd();
      return values;
    }

    /// <summary>Creates insert and update parameters.</summary>
    internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
    {
      var standardDBCreateInsertUpdateParams = new List<DbParameter>( 9 );
      if( !isInsert )
      {
        standardDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( TotalsPageTemplateDetailIdColumnName, this.Id ) );
      }
      standardDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( TemplateIdColumnName, this.TemplateId ) );
      standardDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( TemplateRowColumnName, this.TemplateRow ) );
      standardDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( TemplateRowTypeColumnName, this.TemplateRowType ) );
      standardDBCreateInsertUpdateParams.Add( ParameterHelper.CreateNullableParameter( RowAddonNumberColumnName, this.RowAddonNumber ) );
      standardDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( RowAddonDescriptionColumnName, this.RowAddonDescription, -1 ) );
      standardDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( RowCriteriaSelectionColumnName, this.RowCriteriaSelection, MaximumRowCriteriaSelectionLength ) );
      return standardDBCreateInsertUpdateParams;
    }

    /// <summary>Creates a shallow copy of this instance.</summary>
    internal TotalsPageTemplateDetailValues ShallowCopy()
    {
      return (TotalsPageTemplateDetailValues) this.MemberwiseClone();
    }

    /// <summary>Creates the object list parameters.</summary>
    internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
    {
      return new DataColumn[]
      {
        new DataColumn("RowId", typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(TotalsPageTemplateDetailIdColumnName, typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(TemplateIdColumnName, typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(TemplateRowColumnName, typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(TemplateRowTypeColumnName, typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(RowAddonNumberColumnName, typeof( int ) ) { AllowDBNull = true, MaxLength = -1 },
        new DataColumn(RowAddonDescriptionColumnName, typeof( string ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(RowCriteriaSelectionColumnName, typeof( string ) ) { AllowDBNull = false, MaxLength = MaximumRowCriteriaSelectionLength }
      };
    }

    /// <summary>Ads a table valued parameter row.</summary>
    internal void StandardDBAddTableValuedParameterRow( int rowId, DataRowCollection rows )
    {
      rows.Add( new object[] { rowId, this.Id, this.TemplateId, this.TemplateRow, this.TemplateRowType, ParameterHelper.GetNullableRowParameter( this.RowAddonNumber ), this.RowAddonDescription, this.RowCriteriaSelection } );
    }

    /// <summary>Compares this instance to another to see if the value have changed.</summary>
    internal bool ValuesEqual( TotalsPageTemplateDetailValues other )
    {
      return object.ReferenceEquals( this, other ) ||
             ( other != null &&
               this.Id == other.Id &&
               this.TemplateId == other.TemplateId &&
               this.TemplateRow == other.TemplateRow &&
               this.TemplateRowType == other.TemplateRowType &&
               this.RowAddonNumber == other.RowAddonNumber &&
               this.RowAddonDescription == other.RowAddonDescription &&
               this.RowCriteriaSelection == other.RowCriteriaSelection);
    }
  }
}
