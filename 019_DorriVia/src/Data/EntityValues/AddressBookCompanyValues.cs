namespace DorriVia.Data.EntityValues
{
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.Common;

  /// <summary>Generated entity values class.</summary>
  [GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
  internal sealed class AddressBookCompanyValues
  {
    /// <summary>Name of the database table.</summary>
    internal const string TableName = "AddressBookCompany";
    /// <summary>Name of the bulk update stored procedure.</summary>
    internal const string BulkUpdateStoredProcedureName = "[dbo].[est_AddressBookCompany_BulkUpdate]";
    /// <summary>Name of the bulk insert stored procedure.</summary>
    internal const string BulkInsertStoredProcedureName = "[dbo].[est_AddressBookCompany_BulkInsert]";
    /// <summary>Name of the Bulk Upsert table parameter.</summary>
    internal const string BulkUpsertTableParameterName = "InputTable";

    /// <summary>Name of the AddressBookCompanyId column.</summary>
    internal const string AddressBookCompanyIdColumnName = "AddressBookCompanyId";
    /// <summary>Name of the CompanyId column.</summary>
    internal const string CompanyIdColumnName = "CompanyId";
    /// <summary>Name of the Note column.</summary>
    internal const string NoteColumnName = "Note";

    /// <summary>Name of the EstimateId column.</summary>
    internal const string EstimateIdColumnName = "EstimateId";
    /// <summary>SQL statement to select table information by EstimateId column from the Estimate database. Must specify the EstimateId parameter.</summary>
    internal const string EstimateDBSelectEstimateIdStatement =
      "\r\nSELECT\r\n    [AddressBookCompanyId],\r\n    [CompanyId],\r\n    [Note]\r\nFROM\r\n    [dbo].[AddressBookCompany]\r\nWHERE\r\n    [EstimateId] = @EstimateId ";
    /// <summary>SQL statement to select table information by EstimateId and AddressBookCompanyId columns from the Estimate database. Must specify the EstimateId and AddressBookCompanyId parameters.</summary>
    internal const string EstimateDBSelectEstimateIdAddressBookCompanyIdStatement =
      "\r\nSELECT\r\n    [AddressBookCompanyId],\r\n    [CompanyId],\r\n    [Note]\r\nFROM\r\n    [dbo].[AddressBookCompany]\r\nWHERE\r\n    [EstimateId] = @EstimateId\r\n    AND [AddressBookCompanyId] = @AddressBookCompanyId ";
    /// <summary>SQL statement to select table information by EstimateId and CompanyId columns from the Estimate database. Must specify the EstimateId and CompanyId parameters.</summary>
    internal const string EstimateDBSelectEstimateIdCompanyIdStatement =
      "\r\nSELECT\r\n    [AddressBookCompanyId],\r\n    [CompanyId],\r\n    [Note]\r\nFROM\r\n    [dbo].[AddressBookCompany]\r\nWHERE\r\n    [EstimateId] = @EstimateId\r\n    AND [CompanyId] = @CompanyId ";
    /// <summary>SQL statement to select the count of records from the table in the Estimate database. Must specify the query parameters.</summary>
    internal const string EstimateDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[AddressBookCompany] WHERE [EstimateId] = @EstimateId";

    /// <summary>The record Id.</summary>
    internal int Id;
    /// <summary>The CompanyId value.</summary>
    internal System.Guid CompanyId;
    /// <summary>The Note value.</summary>
    internal string Note = string.Empty;

    /// <summary>Reads a record from the Estimate database.</summary>
    internal static AddressBookCompanyValues EstimateDBRead(IDataRecord reader)
    {
      var values = new AddressBookCompanyValues();
      values.Id = reader.GetInt32(0 );
      values.CompanyId = reader.GetGuid(1 );
      values.Note = reader.GetString(2 ).TrimEnd();
      return values;
    }

    /// <summary>Creates insert and update parameters.</summary>
    internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
    {
      var estimateDBCreateInsertUpdateParams = new List<DbParameter>( 5 );
      if( !isInsert )
      {
        estimateDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( AddressBookCompanyIdColumnName, this.Id ) );
      }
      estimateDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( CompanyIdColumnName, this.CompanyId ) );
      estimateDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( NoteColumnName, this.Note, -1 ) );
      return estimateDBCreateInsertUpdateParams;
    }

    /// <summary>Creates a shallow copy of this instance.</summary>
    internal AddressBookCompanyValues ShallowCopy()
    {
      return (AddressBookCompanyValues) this.MemberwiseClone();
    }

    /// <summary>Creates the object list parameters.</summary>
    internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
    {
      return new DataColumn[]
      {
        new DataColumn("RowId", typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(AddressBookCompanyIdColumnName, typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(CompanyIdColumnName, typeof( System.Guid ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(NoteColumnName, typeof( string ) ) { AllowDBNull = false, MaxLength = -1 }
      };
    }

    /// <summary>Ads a table valued parameter row.</summary>
    internal void EstimateDBAddTableValuedParameterRow( int rowId, DataRowCollection rows )
    {
      rows.Add( new object[] { rowId, this.Id, this.CompanyId, this.Note } );
    }

    /// <summary>Compares this instance to another to see if the value have changed.</summary>
    internal bool ValuesEqual( AddressBookCompanyValues other )
    {
      return object.ReferenceEquals( this, other ) ||
             ( other != null &&
               this.Id == other.Id &&
               this.CompanyId == other.CompanyId &&
               this.Note == other.Note);
    }
  }
}
