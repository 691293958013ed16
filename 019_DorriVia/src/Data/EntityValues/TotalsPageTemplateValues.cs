namespace DorriVia.Data.EntityValues
{
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.Common;

  /// <summary>Generated entity values class.</summary>
  [GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
  internal sealed class TotalsPageTemplateValues
  {
    /// <summary>Name of the database table.</summary>
    internal const string TableName = "TotalsPageTemplate";
    /// <summary>Name of the bulk update stored procedure.</summary>
    internal const string BulkUpdateStoredProcedureName = "[dbo].[est_TotalsPageTemplate_BulkUpdate]";
    /// <summary>Name of the bulk insert stored procedure.</summary>
    internal const string BulkInsertStoredProcedureName = "[dbo].[est_TotalsPageTemplate_BulkInsert]";
    /// <summary>Name of the Bulk Upsert table parameter.</summary>
    internal const string BulkUpsertTableParameterName = "InputTable";

    /// <summary>Maximum length of the Name column.</summary>
    internal const int MaximumNameLength = 100;

    /// <summary>Name of the TotalsPageTemplateId column.</summary>
    internal const string TotalsPageTemplateIdColumnName = "TotalsPageTemplateId";
    /// <summary>Name of the Name column.</summary>
    internal const string NameColumnName = "Name";

    /// <summary>The record Id.</summary>
    internal int Id;
    /// <summary>The Name value.</summary>
    internal string Name = string.Empty;

    /// <summary>Reads a record from the StandardDB database.</summary>
    internal static TotalsPageTemplateValues StandardDBRead(IDataRecord reader)
    {
      var values = new TotalsPageTemplateValues();
      values.Id = reader.GetInt32(0 );
      values.Name = reader.GetString(1 ).TrimEnd();
      return values;
    }

    /// <summary>Creates insert and update parameters.</summary>
    internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
    {
      var standardDBCreateInsertUpdateParams = new List<DbParameter>( 4 );
      if( !isInsert )
      {
        standardDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( TotalsPageTemplateIdColumnName, this.Id ) );
      }
      standardDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( NameColumnName, this.Name, MaximumNameLength ) );
      return standardDBCreateInsertUpdateParams;
    }

    /// <summary>Creates a shallow copy of this instance.</summary>
    internal TotalsPageTemplateValues ShallowCopy()
    {
      return (TotalsPageTemplateValues) this.MemberwiseClone();
    }

    /// <summary>Creates the object list parameters.</summary>
    internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
    {
      return new DataColumn[]
      {
        new DataColumn("RowId", typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(TotalsPageTemplateIdColumnName, typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(NameColumnName, typeof( string ) ) { AllowDBNull = false, MaxLength = MaximumNameLength }
      };
    }

    /// <summary>Ads a table valued parameter row.</summary>
    internal void StandardDBAddTableValuedParameterRow( int rowId, DataRowCollection rows )
    {
      rows.Add( new object[] { rowId, this.Id, this.Name } );
    }

    /// <summary>Compares this instance to another to see if the value have changed.</summary>
    internal bool ValuesEqual( TotalsPageTemplateValues other )
    {
      return object.ReferenceEquals( this, other ) ||
             ( other != null &&
               this.Id == other.Id &&
               this.Name == other.Name);
    }
  }
}
