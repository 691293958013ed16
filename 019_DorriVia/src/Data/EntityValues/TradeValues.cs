// ReSharper disable All
#pragma warning disable 1591, 1573, 219, 168
#region Namespace Imports
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

#endregion

namespace DorriVia.Data.EntityValues
{

  /// <summary>
  ///   This class is an <see cref="Trade" /> entity's data struct for use by the <see cref="Trade" /> class.
  ///   It replaces inheritance from a <see cref="EntityValues" /> class.
  /// </summary>
  [GeneratedCode("Entity Values Generator", "1.0.0.0")]
  sealed internal class TradeValues
  {
    #region Table Constants
    internal const  string        TableName                         = "Trade";
    #endregion

    #region Stored Procedure Constants
    internal const  string        BulkUpdateStoredProcedureName     = "[dbo].[est_Trade_BulkUpdate]";
    internal const  string        BulkInsertStoredProcedureName     = "[dbo].[est_Trade_BulkInsert]";
    internal const  string        BulkUpsertTableParameterName      = "InputTable";
    #endregion

    #region Field Length Constants
    internal const  int           MaximumNameLength                 = 250;
    internal const  int           MaximumAuditNameLength            = 128;
    #endregion

    #region Column Name Constants
    internal const  string        TradeIdColumnName                 = "TradeId";
    internal const  string        NameColumnName                    = "Name";
    internal const  string        AuditDateColumnName               = "AuditDate";
    internal const  string        AuditNameColumnName               = "AuditName";
    internal const  string        RowUpdatedStampColumnName         = "RowUpdatedStamp";
    #endregion

    #region Statement Constants
    internal const  string        AddressBookDBSelectStatement           = @"
SELECT
    [TradeId],
    [Name],
    [AuditDate],
    [AuditName]
FROM
    [dbo].[Trade] ";

    internal const  string        AddressBookDBSelectTradeIdStatement    = @"
SELECT
    [TradeId],
    [Name],
    [AuditDate],
    [AuditName]
FROM
    [dbo].[Trade]
WHERE
    [TradeId] = @TradeId ";

    internal const  string        AddressBookDBSelectNameStatement       = @"
SELECT
    [TradeId],
    [Name],
    [AuditDate],
    [AuditName]
FROM
    [dbo].[Trade]
WHERE
    [Name] = @Name ";
    internal const  string        AddressBookDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[Trade]";
    #endregion

    #region Property Declarations
    internal        int           Id;
    internal        string        Name                              = string.Empty;
    internal        DateTime      AuditDate;
    internal        string        AuditName                         = string.Empty;
    #endregion

    #region AddressBookDB Readers
    /// <summary>
    /// Get Address Book values from record.
    /// </summary>
    /// <param name="reader">Data record from data reader.</param>
    internal static TradeValues AddressBookDBRead
      (IDataRecord reader)
    {
      return new TradeValues
      {
        Id = reader.GetInt32(0),
        Name = reader.GetString(1).TrimEnd(),
        AuditDate = reader.GetDateTime(2),
        AuditName = reader.GetString(3).TrimEnd()
      };
    }
    #endregion

    #region AddressBookDB Parameters
    /// <summary>
    /// Create parameters for inserting or updating a Trade entity.
    /// </summary>
    /// <param name="isInsert">true if creating insert parameters. Otherwise, false for update parameters.</param>
    internal List<DbParameter> AddressBookDBCreateInsertUpdateParameters
      (bool isInsert)
    {
      AuditDate = AuditDate == DateTime.MinValue ? DateTime.Now : AuditDate;
      var parameters = new List<DbParameter>(6);
      if (!isInsert)
        parameters.Add(ParameterHelper.CreateParameter(TradeIdColumnName, Id));

      parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
      parameters.Add(ParameterHelper.CreateParameter(AuditDateColumnName, AuditDate));
      parameters.Add(ParameterHelper.CreateParameter(AuditNameColumnName, AuditName, MaximumAuditNameLength));
      return parameters;
    }
    #endregion

    #region AddressBookDB Table Valued Parameters
    /// <summary>
    /// Create a TradeValues with copies of all members.
    /// </summary>
    internal TradeValues ShallowCopy()
    {
      return (TradeValues)MemberwiseClone();
    }

    /// <summary>
    /// Create data columns for a DataTable for AddressBookDB.
    /// </summary>
    internal static DataColumn[] AddressBookDBCreateTableValuedParameterColumns()
    {
      return new[] {
        new DataColumn("RowId", typeof(int)) {AllowDBNull = false, MaxLength = -1},
        new DataColumn(TradeIdColumnName, typeof(int)) {AllowDBNull = false, MaxLength = -1},
        new DataColumn(NameColumnName, typeof(string)) {AllowDBNull = false, MaxLength = MaximumNameLength},
        new DataColumn(AuditDateColumnName, typeof(DateTime)) {AllowDBNull = false, MaxLength = -1},
        new DataColumn(AuditNameColumnName, typeof(string)) {AllowDBNull = false, MaxLength = MaximumAuditNameLength},
      };
    }

    /// <summary>
    /// Add a new row to a table of Trade values for AddressBookDB.
    /// </summary>
    /// <param name="rowId">Row identifier.</param>
    /// <param name="rows">Data rows for a TradeValues table.</param>
    internal void AddressBookDBAddTableValuedParameterRow
      (int               rowId,
      DataRowCollection rows)
    {
      rows.Add(new object[]
               {
      rowId,Id,Name,AuditDate,AuditName,
               });
    }
    #endregion

    #region Update/Replace for AddressBookDB
    internal bool ValuesEqual
      (TradeValues other)
    {
      return ReferenceEquals(this, other) ||
             (other != null &&
             Id == other.Id &&
             Name == other.Name &&
             AuditDate == other.AuditDate &&
             AuditName == other.AuditName);
    }
    #endregion
  }
}
