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
  ///   This class is an <see cref="Unit" /> entity's data struct for use by the <see cref="Unit" /> class.
  ///   It replaces inheritance from a <see cref="EntityValues" /> class.
  /// </summary>
  [GeneratedCode("Entity Values Generator", "1.0.0.0")]
  sealed internal class UnitValues
  {
    #region Table Constants
    internal const  string        TableName                         = "Unit";
    #endregion

    #region Stored Procedure Constants
    internal const  string        BulkUpdateStoredProcedureName     = "[dbo].[est_Unit_BulkUpdate]";
    internal const  string        BulkInsertStoredProcedureName     = "[dbo].[est_Unit_BulkInsert]";
    internal const  string        BulkUpsertTableParameterName      = "InputTable";
    #endregion

    #region Field Length Constants
    internal const  int           MaximumNameLength                 = 8;
    internal const  int           MaximumDescriptionLength          = 260;
    #endregion

    #region Column Name Constants
    internal const  string        UnitIdColumnName                  = "UnitId";
    internal const  string        NameColumnName                    = "Name";
    internal const  string        UnitTypeColumnName                = "UnitType";
    internal const  string        EstimateIdColumnName              = "EstimateId";
    internal const  string        DescriptionColumnName             = "Description";
    #endregion

    #region Statement Constants
    internal const  string        EstimateDBSelectEstimateIdStatement               = @"
SELECT
    [UnitId],
    [Name],
    [UnitType],
    [Description]
FROM
    [dbo].[Unit]
WHERE
    [EstimateId] = @EstimateId ";

    internal const  string        EstimateDBSelectEstimateIdUnitIdStatement         = @"
SELECT
    [UnitId],
    [Name],
    [UnitType],
    [Description]
FROM
    [dbo].[Unit]
WHERE
    [EstimateId] = @EstimateId
    AND [UnitId] = @UnitId ";

    internal const  string        EstimateDBSelectEstimateIdNameStatement           = @"
SELECT
    [UnitId],
    [Name],
    [UnitType],
    [Description]
FROM
    [dbo].[Unit]
WHERE
    [EstimateId] = @EstimateId
    AND [Name] = @Name ";
    internal const  string        EstimateDBSelectTableCountStatement               = @"SELECT COUNT(*) FROM [dbo].[Unit] WHERE [EstimateId] = @EstimateId";

    internal const  string        StandardDBSelectStatement                         = @"
SELECT
    [UnitId],
    [Name],
    [UnitType],
    [Description]
FROM
    [dbo].[Unit] ";

    internal const  string        StandardDBSelectUnitIdStatement                   = @"
SELECT
    [UnitId],
    [Name],
    [UnitType],
    [Description]
FROM
    [dbo].[Unit]
WHERE
    [UnitId] = @UnitId ";

    internal const  string        StandardDBSelectNameStatement                     = @"
SELECT
    [UnitId],
    [Name],
    [UnitType],
    [Description]
FROM
    [dbo].[Unit]
WHERE
    [Name] = @Name ";
    internal const  string        StandardDBSelectTableCountStatement               = @"SELECT COUNT(*) FROM [dbo].[Unit]";
    #endregion

    #region Property Declarations
    internal        int           Id;
    internal        string        Name                              = string.Empty;
    internal        int           UnitType;
    internal        string        Description                       = string.Empty;
    #endregion

    #region EstimateDB Readers
    /// <summary>
    /// Get Estimate values from record.
    /// </summary>
    /// <param name="reader">Data record from data reader.</param>
    internal static UnitValues EstimateDBRead
      (IDataRecord reader)
    {
      return new UnitValues
      {
        Id = reader.GetInt32(0),
        Name = reader.GetString(1).TrimEnd(),
        UnitType = reader.GetInt32(2),
        Description = reader.GetString(3).TrimEnd()
      };
    }
    #endregion

    #region StandardDB Readers
    /// <summary>
    /// Get Static values from record.
    /// </summary>
    /// <param name="reader">Data record from data reader.</param>
    internal static UnitValues StandardDBRead
      (IDataRecord reader)
    {
      return new UnitValues
      {
        Id = reader.GetInt32(0),
        Name = reader.GetString(1).TrimEnd(),
        UnitType = reader.GetInt32(2),
        Description = reader.GetString(3).TrimEnd()
      };
    }
    #endregion

    #region EstimateDB Parameters
    /// <summary>
    /// Create parameters for inserting or updating a Unit entity.
    /// </summary>
    /// <param name="isInsert">true if creating insert parameters. Otherwise, false for update parameters.</param>
    internal List<DbParameter> EstimateDBCreateInsertUpdateParameters
      (bool isInsert)
    {
      var parameters = new List<DbParameter>(6);
      if (!isInsert)
        parameters.Add(ParameterHelper.CreateParameter(UnitIdColumnName, Id));

      parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
      parameters.Add(ParameterHelper.CreateParameter(UnitTypeColumnName, UnitType));
      parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength));
      return parameters;
    }
    #endregion

    #region StandardDB Parameters
    /// <summary>
    /// Create parameters for inserting or updating a Unit entity.
    /// </summary>
    /// <param name="isInsert">true if creating insert parameters. Otherwise, false for update parameters.</param>
    internal List<DbParameter> StandardDBCreateInsertUpdateParameters
      (bool isInsert)
    {
      var parameters = new List<DbParameter>(6);
      if (!isInsert)
        parameters.Add(ParameterHelper.CreateParameter(UnitIdColumnName, Id));

      parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
      parameters.Add(ParameterHelper.CreateParameter(UnitTypeColumnName, UnitType));
      parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength));
      return parameters;
    }
    #endregion

    #region EstimateDB Table Valued Parameters
    /// <summary>
    /// Create a UnitValues with copies of all members.
    /// </summary>
    internal UnitValues ShallowCopy()
    {
      return (UnitValues)MemberwiseClone();

    }

    /// <summary>
    /// Create data columns for a DataTable for EstimateDB.
    /// </summary>
    internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
    {
      return new[] {
        new DataColumn("RowId", typeof(int)) {AllowDBNull = false, MaxLength = -1},
        new DataColumn(UnitIdColumnName, typeof(int)) {AllowDBNull = false, MaxLength = -1},
        new DataColumn(NameColumnName, typeof(string)) {AllowDBNull = false, MaxLength = MaximumNameLength},
        new DataColumn(UnitTypeColumnName, typeof(int)) {AllowDBNull = false, MaxLength = -1},
        new DataColumn(DescriptionColumnName, typeof(string)) {AllowDBNull = false, MaxLength = MaximumDescriptionLength},
      };
    }

    /// <summary>
    /// Create data columns for a DataTable for MultiEstimate.
    /// </summary>
    internal static DataColumn[] MultiEstimateCreateTableValuedParameterColumns()
    {
      return new[] {
        new DataColumn("RowId", typeof(int)) {AllowDBNull = false, MaxLength = -1},
        new DataColumn(EstimateIdColumnName, typeof(int)) {AllowDBNull = false, MaxLength = -1},
        new DataColumn(UnitIdColumnName, typeof(int)) {AllowDBNull = false, MaxLength = -1},
        new DataColumn(NameColumnName, typeof(string)) {AllowDBNull = false, MaxLength = MaximumNameLength},
        new DataColumn(UnitTypeColumnName, typeof(int)) {AllowDBNull = false, MaxLength = -1},
        new DataColumn(DescriptionColumnName, typeof(string)) {AllowDBNull = false, MaxLength = MaximumDescriptionLength},
      };
    }

    /// <summary>
    /// Add a new row to a table of Unit values for EstimateDB.
    /// </summary>
    /// <param name="rowId">Row identifier.</param>
    /// <param name="rows">Data rows for a UnitValues table.</param>
    internal void EstimateDBAddTableValuedParameterRow
      (int               rowId,
      DataRowCollection rows)
    {
      rows.Add(new object[]
               {
      rowId,Id,Name,UnitType,Description,
               });
    }

    /// <summary>
    /// Add a new row to a table of Unit values for MultiEstimate.
    /// </summary>
    /// <param name="rowId">Row identifier.</param>
    /// <param name="estimateId">Estimate identifier.</param>
    /// <param name="rows">Data rows for a UnitValues table.</param>
    internal void MultiEstimateAddTableValuedParameterRow
      (int               rowId,
       int               estimateId,
      DataRowCollection rows)
    {
      rows.Add(new object[]
               {
      rowId,estimateId,Id,Name,UnitType,Description,
               });
    }
    #endregion

    #region StandardDB Table Valued Parameters
    /// <summary>
    /// Create data columns for a DataTable for StandardDB.
    /// </summary>
    internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
    {
      return new[] {
        new DataColumn("RowId", typeof(int)) {AllowDBNull = false, MaxLength = -1},
        new DataColumn(UnitIdColumnName, typeof(int)) {AllowDBNull = false, MaxLength = -1},
        new DataColumn(NameColumnName, typeof(string)) {AllowDBNull = false, MaxLength = MaximumNameLength},
        new DataColumn(UnitTypeColumnName, typeof(int)) {AllowDBNull = false, MaxLength = -1},
        new DataColumn(DescriptionColumnName, typeof(string)) {AllowDBNull = false, MaxLength = MaximumDescriptionLength},
      };
    }

    /// <summary>
    /// Add a new row to a table of Static values for StandardDB.
    /// </summary>
    /// <param name="rowId">Row identifier.</param>
    /// <param name="rows">Data rows for a UnitValues table.</param>
    internal void StandardDBAddTableValuedParameterRow
      (int               rowId,
      DataRowCollection rows)
    {
      rows.Add(new object[]
               {
      rowId,Id,Name,UnitType,Description,
               });
    }
    #endregion

    #region Update/Replace for EstimateDB
    internal bool ValuesEqual
      (UnitValues other)
    {
      return ReferenceEquals(this, other) ||
             (other != null &&
             Id == other.Id &&
             Name == other.Name &&
             UnitType == other.UnitType &&
             Description == other.Description);
    }
    #endregion

    #region Update/Replace for StandardDB
    #endregion
  }
}
