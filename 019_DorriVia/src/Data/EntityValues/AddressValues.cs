namespace DorriVia.Data.EntityValues
{
  using System;
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.Common;

  /// <summary>Generated entity values class.</summary>
  [GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
  internal sealed class AddressValues
  {
    /// <summary>Name of the database table.</summary>
    internal const string TableName = "Address";
    /// <summary>Name of the bulk update stored procedure.</summary>
    internal const string BulkUpdateStoredProcedureName = "[dbo].[est_Address_BulkUpdate]";
    /// <summary>Name of the bulk insert stored procedure.</summary>
    internal const string BulkInsertStoredProcedureName = "[dbo].[est_Address_BulkInsert]";
    /// <summary>Name of the Bulk Upsert table parameter.</summary>
    internal const string BulkUpsertTableParameterName = "InputTable";

    /// <summary>Maximum length of the Address column.</summary>
    internal const int MaximumAddressLength = 150;
    /// <summary>Maximum length of the City column.</summary>
    internal const int MaximumCityLength = 60;
    /// <summary>Maximum length of the State column.</summary>
    internal const int MaximumStateLength = 4;
    /// <summary>Maximum length of the PostalCode column.</summary>
    internal const int MaximumPostalCodeLength = 10;
    /// <summary>Maximum length of the Country column.</summary>
    internal const int MaximumCountryLength = 30;
    /// <summary>Maximum length of the AuditName column.</summary>
    internal const int MaximumAuditNameLength = 128;

    /// <summary>Name of the AddressId column.</summary>
    internal const string AddressIdColumnName = "AddressId";
    /// <summary>Name of the Address column.</summary>
    internal const string AddressColumnName = "Address";
    /// <summary>Name of the City column.</summary>
    internal const string CityColumnName = "City";
    /// <summary>Name of the State column.</summary>
    internal const string StateColumnName = "State";
    /// <summary>Name of the PostalCode column.</summary>
    internal const string PostalCodeColumnName = "PostalCode";
    /// <summary>Name of the Country column.</summary>
    internal const string CountryColumnName = "Country";
    /// <summary>Name of the AuditDate column.</summary>
    internal const string AuditDateColumnName = "AuditDate";
    /// <summary>Name of the AuditName column.</summary>
    internal const string AuditNameColumnName = "AuditName";
    /// <summary>Name of the RowUpdatedStamp column.</summary>
    internal const string RowUpdatedStampColumnName = "RowUpdatedStamp";

    /// <summary>SQL statement to modify database table information in the AddressBook database.</summary>
    internal const string AddressBookDBSelectStatement =
      "\r\nSELECT\r\n    [AddressId],\r\n    [Address],\r\n    [City],\r\n    [State],\r\n    [PostalCode],\r\n    [Country],\r\n    [AuditDate],\r\n    [AuditName]\r\nFROM\r\n    [dbo].[Address] ";
    /// <summary>SQL statement to select table information by AddressId column from the AddressBook database. Must specify the AddressId parameter.</summary>
    internal const string AddressBookDBSelectAddressIdStatement =
      "\r\nSELECT\r\n    [AddressId],\r\n    [Address],\r\n    [City],\r\n    [State],\r\n    [PostalCode],\r\n    [Country],\r\n    [AuditDate],\r\n    [AuditName]\r\nFROM\r\n    [dbo].[Address]\r\nWHERE\r\n    [AddressId] = @AddressId ";
    /// <summary>SQL statement to select the count of records from the table in the AddressBook database. Must specify the query parameters.</summary>
    internal const string AddressBookDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[Address]";

    /// <summary>The record Id.</summary>
    internal int Id;
    /// <summary>The Address value.</summary>
    internal string Address = string.Empty;
    /// <summary>The City value.</summary>
    internal string City = string.Empty;
    /// <summary>The State value.</summary>
    internal string State = string.Empty;
    /// <summary>The PostalCode value.</summary>
    internal string PostalCode = string.Empty;
    /// <summary>The Country value.</summary>
    internal string Country = string.Empty;
    /// <summary>The AuditDate value.</summary>
    internal DateTime AuditDate;
    /// <summary>The AuditName value.</summary>
    internal string AuditName = string.Empty;

    /// <summary>Reads a record from the AddressBook database.</summary>
    internal static AddressValues AddressBookDBRead(IDataRecord reader)
    {
      var values = new AddressValues();
      values.Id = reader.GetInt32(0 );
      values.Address = reader.GetString(1 ).TrimEnd();
      values.City = reader.GetString(2 ).TrimEnd();
      values.State = reader.GetString(3 ).TrimEnd();
      values.PostalCode = reader.GetString(4 ).TrimEnd();
      values.Country = reader.GetString(5 ).TrimEnd();
      values.AuditDate = reader.GetDateTime(6 );
      values.AuditName = reader.GetString(7 ).TrimEnd();
      return values;
    }

    /// <summary>Creates insert and update parameters.</summary>
    internal List<DbParameter> AddressBookDBCreateInsertUpdateParameters(bool isInsert)
    {
      this.AuditDate = this.AuditDate == DateTime.MinValue ? DateTime.Now : this.AuditDate;
      var addressBookDBCreateInsertUpdateParams = new List<DbParameter>( 10 );
      if( !isInsert )
      {
        addressBookDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( AddressIdColumnName, this.Id ) );
      }
      addressBookDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( AddressColumnName, this.Address, MaximumAddressLength ) );
      addressBookDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( CityColumnName, this.City, MaximumCityLength ) );
      addressBookDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( StateColumnName, this.State, MaximumStateLength ) );
      addressBookDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( PostalCodeColumnName, this.PostalCode, MaximumPostalCodeLength ) );
      addressBookDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( CountryColumnName, this.Country, MaximumCountryLength ) );
      addressBookDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( AuditDateColumnName, this.AuditDate ) );
      addressBookDBCreateInsertUpdateParams.Add( ParameterHelper.CreateParameter( AuditNameColumnName, this.AuditName, MaximumAuditNameLength ) );
      return addressBookDBCreateInsertUpdateParams;
    }

    /// <summary>Creates a shallow copy of this instance.</summary>
    internal AddressValues ShallowCopy()
    {
      return (AddressValues) this.MemberwiseClone();
    }

    /// <summary>Creates the object list parameters.</summary>
    internal static DataColumn[] AddressBookDBCreateTableValuedParameterColumns()
    {
      return new DataColumn[]
      {
        new DataColumn("RowId", typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(AddressIdColumnName, typeof( int ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(AddressColumnName, typeof( string ) ) { AllowDBNull = false, MaxLength = MaximumAddressLength },
        new DataColumn(CityColumnName, typeof( string ) ) { AllowDBNull = false, MaxLength = MaximumCityLength },
        new DataColumn(StateColumnName, typeof( string ) ) { AllowDBNull = false, MaxLength = MaximumStateLength },
        new DataColumn(PostalCodeColumnName, typeof( string ) ) { AllowDBNull = false, MaxLength = MaximumPostalCodeLength },
        new DataColumn(CountryColumnName, typeof( string ) ) { AllowDBNull = false, MaxLength = MaximumCountryLength },
        new DataColumn(AuditDateColumnName, typeof( DateTime ) ) { AllowDBNull = false, MaxLength = -1 },
        new DataColumn(AuditNameColumnName, typeof( string ) ) { AllowDBNull = false, MaxLength = MaximumAuditNameLength }
      };
    }

    /// <summary>Ads a table valued parameter row.</summary>
    internal void AddressBookDBAddTableValuedParameterRow( int rowId, DataRowCollection rows )
    {
      rows.Add( new object[] { rowId, this.Id, this.Address, this.City, this.State, this.PostalCode, this.Country, this.AuditDate, this.AuditName } );
    }

    /// <summary>Compares this instance to another to see if the value have changed.</summary>
    internal bool ValuesEqual( AddressValues other )
    {
      return object.ReferenceEquals( this, other ) ||
             ( other != null &&
               this.Id == other.Id &&
               this.Address == other.Address &&
               this.City == other.City &&
               this.State == other.State &&
               this.PostalCode == other.PostalCode &&
               this.Country == other.Country &&
               this.AuditDate == other.AuditDate &&
               this.AuditName == other.AuditName);
    }
  }
}
