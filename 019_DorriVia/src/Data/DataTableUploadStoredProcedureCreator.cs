using Sage;
using Sage.Database.SqlClient;
using DorriVia.Database.SqlClient;
using DorriVia.TypedDataSets;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DorriVia.Data
{
  /// <summary>
  /// Creates stored procedures that correspond to the compile-time schema (which can
  /// be determined by compile-time reflection); we do this to mitigate the large 
  /// number queries we'd otherwise have to issue at runtime.  Some tables, however,
  /// contain columns with run-time values; thus, we cannot create stored procedures
  /// for those tables.
  /// </summary>
  internal static class DataTableUploadStoredProcedureCreator
  {
    /// <summary>
    /// The token used in stored procedure text to represent the column's name.
    /// </summary>
    private const string ColumnNameToken = "%COLUMN_NAME%";

    /// <summary>
    /// The token used in stored procedure text to represent the column's type.
    /// </summary>
    private const string SqlTypeToken = "%SQL_TYPE%";

    /// <summary>
    /// The token used in stored procedure text to represent the column's nullability.
    /// </summary>
    private const string SqlTypeNullToken = "%SQL_TYPE_NULL%";

    /// <summary>
    /// Gets the suffix used when creating a dynamic stored procedure.
    /// </summary>
    internal static string StoredProcedureSuffix
    {
      get
      {
        return "_Dynamic";
      }
    }

    /// <summary>
    /// Creates stored procedures for any table present in the <paramref name="tables"/>.
    /// The various stored procedures serve to remove the need for us to issue all sorts
    /// of queries against the database in order to upload estimate revisions.
    /// </summary>
    /// <param name="connection">a database connection</param>
    /// <param name="tables">any subset (perhaps all) of compile-time schema tables</param>
    /// <param name="schema">the compile-time schema, used for determining identity columns</param>
    /// <returns>a list of remove statements for later removing the dynamically defined stored procedures</returns>
    internal static IList<string> SetupStoredProcedures(SqlConnection connection, IDictionary<string, IList<DataTable>> tables, EstimateDB schema)
    {
      // Each entry drops one object created below; the caller keeps the list and passes it to
      // RemoveDynamicallyCreatedObjects, so every create must be matched by a drop added in the
      // same pass.
      List<string> removeCommands = new List<string>();
      // Copying into a SortedDictionary fixes the creation order by table name, so repeated runs
      // issue the same scripts in the same order.
      tables =
        new SortedDictionary<string, IList<DataTable>>(tables);
      // Up to five scripts per table (two one-by-one procedures, a table type and two bulk
      // procedures); four is only an initial capacity.
      var creationCommands = new List<string>(tables.Count * 4);
      foreach (KeyValuePair<string, IList<DataTable>> item in tables)
      {
        string tableName = item.Key;
        // Tables absent from the compile-time schema are skipped, because their identity column
        // and layout cannot be known here.
        DataTable table = schema.Tables[tableName];
        if (table == null)
        {
          continue;
        }
        if (table.TableName == "Estimate")
        {
          continue;
        }
        // The column layout is taken from the first instance, so a table with no instances has
        // nothing to describe and gets no objects.
        if (item.Value.Count == 0)
        {
          continue;
        }

        // This must run before the columns are read, or the generated parameter and column lists
        // would include EstimateId and stamp columns that the procedures supply themselves or that
        // the target lacks.
        RemoveExtraneousColumns(item);
        string schemaName = GetTableSchema(connection, tableName);
        DataTable tableInstance = item.Value[0];
        DataColumn identityColumn = DataTableHelper.GetIdentityColumn(table, schema);
        IList<DataColumn> columns = GetColumnsOrderedByOrdinal(tableInstance.Columns);
        string createInsertOneByOneText = GetCreateInsertOneByOneStoredProcedureText(columns, schemaName, tableName, identityColumn);
        creationCommands.Add(createInsertOneByOneText);
        string createUpdateOneByOneText = GetCreateUpdateOneByOneStoredProcedureText(columns, schemaName, tableName, identityColumn);
        creationCommands.Add(createUpdateOneByOneText);
        removeCommands.Add(GetDropBulkStoredProcedureText(false, true, tableName));
        removeCommands.Add(GetDropBulkStoredProcedureText(false, false, tableName));
        // Tables whose names start with an underscore get only the one-by-one procedures; no table
        // type or bulk procedures are made for them.
        if (!tableName.StartsWith("_", StringComparison.OrdinalIgnoreCase))
        {
          string createInsertUpdateBulkTypeText = GetCreateInsertUpdateBulkTypeText(columns, tableName);
          creationCommands.Add(createInsertUpdateBulkTypeText);
          // The bulk procedures take the table type as a parameter, so the type script is added
          // first and runs before them in the same ordered batch.
          string createInsertBulkText = GetCreateInsertBulkStoredProcedureText(columns, schemaName, tableName, identityColumn);
          creationCommands.Add(createInsertBulkText);
          string createUpdateBulkText = GetCreateUpdateBulkStoredProcedureText(columns, schemaName, tableName, identityColumn);
          creationCommands.Add(createUpdateBulkText);
          removeCommands.Add(GetDropBulkStoredProcedureText(true, true, tableName));
          removeCommands.Add(GetDropBulkStoredProcedureText(true, false, tableName));
          // The type drop follows the two bulk procedure drops because SQL Server refuses to drop
          // a table type that a procedure still references.
          removeCommands.Add(GetDropInsertUpdateBulkTypeText(tableName));
        }
      }

      // Everything is created only after the loop, so a failure while reading a table's schema
      // creates nothing for any table.
      ExecuteCommandTexts(connection, creationCommands);
      return removeCommands;
    }

    /// <summary>
    /// Removes the objects defined via the <see cref="SetupStoredProcedures"/> method.
    /// </summary>
    internal static void RemoveDynamicallyCreatedObjects(SqlConnection connection, IList<string> removeCommands)
    {
      ExecuteCommandTexts(connection, removeCommands);
    }

    /// <summary>
    /// Removes any columns not actually needed for a particular insert/update operation.
    /// Running against the entire schema instead revealed some columns not present in
    /// actual compile-time types -- e.g. SpreadRates.
    /// </summary>
    private static void RemoveExtraneousColumns(KeyValuePair<string, IList<DataTable>> item)
    {
      foreach (DataTable dataTable in item.Value)
      {
        DataTableHelper.RemoveColumnIfExists(dataTable, "EstimateId");
        DataTableHelper.RemoveColumnIfExists(dataTable, "RowUpdatedStamp");
        DataTableHelper.RemoveColumnIfExists(dataTable, "GlobalRowIdentifier");
        if (item.Key == "Item")
        {
          DataTableHelper.RemoveColumnIfExists(dataTable, "BuildingElementId");
          DataTableHelper.RemoveColumnIfExists(dataTable, "BuildingElementName");
          DataTableHelper.RemoveColumnIfExists(dataTable, "CADProjectId");
        }
      }
    }

    /// <summary>
    /// Gets the table schema.
    /// </summary>
    private static string GetTableSchema(SqlConnection connection, string tableName)
    {
      using (SqlCommand command = connection.CreateCommand())
      {
        // OBJECT_ID returns NULL when no Secured table exists; ExecuteScalar then yields DBNull,
        // which is not an int, so the schema falls back to dbo.
        command.CommandText =
          "SELECT OBJECT_ID(N'[Secured].[' + @TableName + N']');";
        command.Parameters.AddWithValue("@TableName", tableName);
        object result = command.ExecuteScalar();
        return result is int ? "Secured" : "dbo";
      }
    }

    /// <summary>
    /// Creates a stored procedure for inserting new records.
    /// </summary>
    private static string GetCreateInsertOneByOneStoredProcedureText(IList<DataColumn> columns, string schemaName, string tableSchemaName, DataColumn identityColumn)
    {
      // Each creation script exits early if the object already exists, so running setup twice is
      // harmless. CREATE PROCEDURE must be the first statement in its batch, which is why it is
      // wrapped in a string and run through EXECUTE.
      string template =
@"
IF (OBJECT_ID(N'[dbo].[est_{1}_Insert" + StoredProcedureSuffix + @"]') IS NOT NULL)
BEGIN
    RETURN;
END

DECLARE @Statement NVARCHAR(MAX) = N'
CREATE PROCEDURE [dbo].[est_{1}_Insert" + StoredProcedureSuffix + @"]
{2},
    @EstimateId INT
AS 
BEGIN
    SET NOCOUNT ON;
    SET XACT_ABORT ON;

    DECLARE @idOutputTable TABLE ([Id] {6} NOT NULL);

    INSERT INTO [{0}].[{1}]
    (
{3},
        [EstimateId]
    )
    OUTPUT
        INSERTED.[{4}]
    INTO
        @idOutputTable
    VALUES
    (
{5},
        @EstimateId
    );

    SELECT TOP 1
        [Id]
    FROM
        @idOutputTable;
END';

EXECUTE(@Statement);
";

      // The identity column is left out of the parameters and inserted columns; the database
      // generates it and the OUTPUT clause returns it.
      string argumentList = GetColumnList(
        string.Format(CultureInfo.InvariantCulture, "    @{0} {1}", ColumnNameToken, SqlTypeToken),
        columns,
        identityColumn.ColumnName
      );

      string bracedColumns = GetBracedColumnList("        ", columns, identityColumn.ColumnName);
      string aliasedColumns = GetColumnList("        @" + ColumnNameToken, columns, identityColumn.ColumnName);
      string idType = GetIdentityColumnType(identityColumn);
      // Placeholders: {0} schema, {1} table, {2} parameters, {3} column names, {4} identity
      // column, {5} parameter values, {6} identity SQL type.
      return string.Format(CultureInfo.InvariantCulture, template, schemaName, tableSchemaName, argumentList, bracedColumns, identityColumn.ColumnName, aliasedColumns, idType);
    }

    /// <summary>
    /// Creates a stored procedure for updating an existing record.
    /// </summary>
    private static string GetCreateUpdateOneByOneStoredProcedureText(IList<DataColumn> columns, string schemaName, string tableSchemaName, DataColumn identityColumn)
    {
      // The identity column becomes the first parameter and the WHERE key, and is left out of the
      // SET list so it is never reassigned.
      string template =
@"
IF (OBJECT_ID(N'[dbo].[est_{1}_Update" + StoredProcedureSuffix + @"]') IS NOT NULL)
BEGIN
    RETURN;
END

DECLARE @Statement NVARCHAR(MAX) = N'
CREATE PROCEDURE [dbo].[est_{1}_Update" + StoredProcedureSuffix + @"]
    @{4} {5},
{2},
    @EstimateId INT
AS 
BEGIN
    SET XACT_ABORT ON;

    UPDATE [{0}].[{1}]
    SET
{3}
    WHERE
        [EstimateId] = @EstimateId AND
        [{4}] = @{4};
END';

EXECUTE(@Statement);
";

      string argumentList = GetColumnList(
        string.Format(CultureInfo.InvariantCulture, "    @{0} {1}", ColumnNameToken, SqlTypeToken),
        columns,
        identityColumn.ColumnName
      );

      string assignedList = GetColumnList(
        string.Format(CultureInfo.InvariantCulture, "        [{0}] = @{0}", ColumnNameToken),
        columns,
        identityColumn.ColumnName
      );

      string idType = GetIdentityColumnType(identityColumn);
      return string.Format(CultureInfo.InvariantCulture, template, schemaName, tableSchemaName, argumentList, assignedList, identityColumn.ColumnName, idType);
    }

    /// <summary>
    /// Creates the table-type we use for both bulk-insert and bulk-update.
    /// </summary>
    private static string GetCreateInsertUpdateBulkTypeText(IList<DataColumn> columns, string tableSchemaName)
    {
      // No column is skipped here, so the table type carries the identity column too; bulk update
      // needs it to match rows, and bulk insert just ignores it.
      string columnList = GetColumnList(
        string.Format(CultureInfo.InvariantCulture, "    [{0}] {1} {2}", ColumnNameToken, SqlTypeToken, SqlTypeNullToken),
        columns,
        string.Empty
      );

      string template =
string.Format(
  CultureInfo.InvariantCulture,
@"
IF (EXISTS(
    SELECT
        1
    FROM
        [sys].[types]
    WHERE
        [is_table_type] = 1 AND 
        [schema_id] = SCHEMA_ID(N'dbo') AND 
        [name] = N'est_{0}BulkUpsertTableType_Dynamic'))
BEGIN
    RETURN;
END

DECLARE @Statement NVARCHAR(MAX) = N'
CREATE TYPE [dbo].[est_{0}BulkUpsertTableType_Dynamic] AS TABLE
(
    [RowId] [int] NOT NULL,
{1}
);';
EXECUTE(@Statement);", tableSchemaName, columnList
);

      return template;
    }

    /// <summary>
    /// Creates a stored procedure that performs a bulk insert operation.
    /// </summary>
    private static string GetCreateInsertBulkStoredProcedureText(IList<DataColumn> columns, string schemaName, string tableSchemaName, DataColumn identityColumn)
    {
      // MERGE with ON 1 = 0 always inserts, and unlike INSERT it lets OUTPUT reference
      // InputTable.[RowId], pairing each caller row with its new identity.
      string template =
@"
IF (OBJECT_ID(N'[dbo].[est_{1}_BulkInsert" + StoredProcedureSuffix + @"]') IS NOT NULL)
BEGIN
    RETURN;
END

DECLARE @Statement NVARCHAR(MAX) = N'
CREATE PROCEDURE [dbo].[est_{1}_BulkInsert" + StoredProcedureSuffix + @"](@EstimateId INT, @InputTable [dbo].[est_{1}BulkUpsertTableType_Dynamic] READONLY)
AS
BEGIN
    SET NOCOUNT ON;
    SET XACT_ABORT ON;

    CREATE TABLE #idOutputTable ([RowId] INT NOT NULL, [Id] {5} NOT NULL);
    MERGE INTO [{0}].[{1}]
    USING @InputTable InputTable
    ON 1 = 0
    WHEN NOT MATCHED BY TARGET THEN
    INSERT
    (
{2},
        [EstimateId]
    )
    VALUES
    (
{3},
        @EstimateId
    )
    OUTPUT
        InputTable.[RowId],
        INSERTED.[{4}]
    INTO
        #idOutputTable;

    SELECT
        [RowId],
        [Id]
    FROM
        #idOutputTable;
END';

EXECUTE(@Statement);
";

      string bracedColumns = GetBracedColumnList("        ", columns, identityColumn.ColumnName);
      string inputTableColumns = GetColumnList("        InputTable.[" + ColumnNameToken + "]", columns, identityColumn.ColumnName);
      string idType = GetIdentityColumnType(identityColumn);
      return string.Format(CultureInfo.InvariantCulture, template, schemaName, tableSchemaName, bracedColumns, inputTableColumns, identityColumn.ColumnName, idType);
    }

    /// <summary>
    /// Creates a stored procedure that performs a bulk update operation.
    /// </summary>
    private static string GetCreateUpdateBulkStoredProcedureText(IList<DataColumn> columns, string schemaName, string tableSchemaName, DataColumn identityColumn)
    {
      // The final SELECT returns the RowIds whose identity matched no row for this estimate, so
      // the caller can see which updates touched nothing.
      string template =
@"
IF (OBJECT_ID(N'[dbo].[est_{1}_BulkUpdate" + StoredProcedureSuffix + @"]') IS NOT NULL)
BEGIN
    RETURN;
END

DECLARE @Statement NVARCHAR(MAX) = N'
CREATE PROCEDURE [dbo].[est_{1}_BulkUpdate" + StoredProcedureSuffix + @"](@EstimateId INT, @InputTable [dbo].[est_{1}BulkUpsertTableType_Dynamic] READONLY)
AS
BEGIN
    SET NOCOUNT ON;
    SET XACT_ABORT ON;

    CREATE TABLE #idOutputTable (Id {4} NOT NULL PRIMARY KEY);
    UPDATE [{0}].[{1}]
    SET
{2}
    OUTPUT
        INSERTED.[{3}]
    INTO
        #idOutputTable
    FROM
        @InputTable AS InputTable
    WHERE
        [EstimateId] = @EstimateId AND
        [{0}].[{1}].[{3}] = InputTable.[{3}];

    SELECT
        [RowId]
    FROM
        @InputTable
    WHERE
        [{3}] NOT IN
           (SELECT [Id] FROM #idOutputTable);
END';

EXECUTE(@Statement);
";

      string assignedList = GetColumnList("        [" + ColumnNameToken + "] = InputTable.[" + ColumnNameToken + "]", columns, identityColumn.ColumnName);
      string idType = GetIdentityColumnType(identityColumn);
      return string.Format(CultureInfo.InvariantCulture, template, schemaName, tableSchemaName, assignedList, identityColumn.ColumnName, idType);
    }

    /// <summary>
    /// Creates a text statement that removes a dynamically created stored procedure.
    /// </summary>
    private static string GetDropBulkStoredProcedureText(bool bulk, bool insert, string tableSchemaName)
    {
      string template =
@"
IF (OBJECT_ID(N'[dbo].[est_{0}_{1}{2}" + StoredProcedureSuffix + @"]') IS NOT NULL)
BEGIN
    DROP PROCEDURE [dbo].[est_{0}_{1}{2}" + StoredProcedureSuffix + @"];
END";
      // For example bulk = true, insert = false and table Item give est_Item_BulkUpdate_Dynamic.
      return string.Format(CultureInfo.InvariantCulture, template, tableSchemaName, bulk ? "Bulk" : string.Empty, insert ? "Insert" : "Update");
    }

    /// <summary>
    /// Creates a text statement that removes a dynamically created type.
    /// </summary>
    /// <param name="tableSchemaName"></param>
    /// <returns></returns>
    private static string GetDropInsertUpdateBulkTypeText(string tableSchemaName)
    {
      string template =
string.Format(CultureInfo.InvariantCulture,
@"
IF (EXISTS(
    SELECT
        1
    FROM
        [sys].[types]
    WHERE
        [is_table_type] = 1 AND 
        [schema_id] = SCHEMA_ID(N'dbo') AND 
        [name] = N'est_{0}BulkUpsertTableType_Dynamic'))
BEGIN
    DROP TYPE [dbo].[est_{0}BulkUpsertTableType_Dynamic];   
END", tableSchemaName
);

      return template;
    }

    /// <summary>
    /// Creates a column list "with braces", i.e. the names are surrounded by square brackets.
    /// </summary>
    private static string GetBracedColumnList(string indent, IList<DataColumn> columns, string skipColumnName)
    {
      return GetColumnList(indent + "[" + ColumnNameToken + "]", columns, skipColumnName);
    }

    /// <summary>
    /// Gets a string containing a column list; the individual column's name and type are
    /// specified via tokens in the <paramref name="templateText"/> argument (per the method
    /// name).
    /// </summary>
    private static string GetColumnList(string templateText, IList<DataColumn> columns, string skipColumnName)
    {
      // Filtering before the loop keeps the index check for the trailing comma correct; the skip
      // check inside the loop then never fires.
      columns =
        columns
        .Where(c => c.ColumnName != skipColumnName)
        .ToList();

      StringBuilder list = new StringBuilder();
      for (int i = 0; i < columns.Count; i++)
      {
        DataColumn column = columns[i];
        string columnName = column.ColumnName;
        if (columnName == skipColumnName)
        {
          continue;
        }

        string columnText = StringHelper.Replace(templateText, ColumnNameToken, columnName);
        string sqlType = SqlLanguage.GetSqlType(column);
        columnText = StringHelper.Replace(columnText, SqlTypeToken, sqlType);
        // Nullability matters only for templates carrying the null token, namely the table type
        // definition.
        string sqlTypeNull = column.AllowDBNull ? "NULL" : "NOT NULL";
        columnText = StringHelper.Replace(columnText, SqlTypeNullToken, sqlTypeNull);
        string separator =
          i < columns.Count - 1 ? "," : string.Empty;
        columnText += separator;
        list.Append(columnText);
        list.AppendLine();
      }

      // TrimEnd removes the final line break, so the template controls what follows the last
      // column.
      return list.ToString().TrimEnd();
    }

    /// <summary>
    /// Gets a list of columns ordered by their ordinal values.  
    /// </summary>
    /// <param name="columns">the columns to order</param>
    /// <returns>an ordered list of columns</returns>
    /// <remarks>
    /// We must do this since the columns we receive might be out of order with 
    /// respect to their ordinal positions.  It's not clear why this would happen.
    /// </remarks>
    private static IList<DataColumn> GetColumnsOrderedByOrdinal(DataColumnCollection columns)
    {
      return
        columns
        .Cast<DataColumn>()
        .OrderBy(c => c.Ordinal)
        .ToList();
    }

    /// <summary>
    /// Executes a set of command strings against the database.
    /// </summary>
    private static void ExecuteCommandTexts(SqlConnection connection, IEnumerable<string> commandTexts)
    {
      using (SqlCommand command = connection.CreateCommand())
      {
        foreach (string commandText in commandTexts)
        {
          command.CommandText = commandText;
          command.ExecuteNonQuery();
        }
      }
    }

    private static string GetIdentityColumnType(DataColumn identityColumn)
    {
      // With no identity column, or any type other than long, INT is used; only a long identity
      // maps to BIGINT.
      return (identityColumn == null || identityColumn.DataType != typeof(long)) ? "INT" : "BIGINT";
    }
  }
}
