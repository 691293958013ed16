using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using Sage;

using DorriVia.Data;
using DorriVia.TypedDataSets;

namespace DorriVia.ImportExport
{
  /// <summary>
  /// Helper class for exporting database information to a serialized stream.
  /// </summary>
  internal static class ExportHelper
  {
    /// <summary>
    /// Exports the specified database information to serialized stream.
    /// </summary>
    /// <param name="description">The database description.</param>
    /// <param name="connectionsInfo">The connection information.</param>
    /// <param name="destination">The destination stream.</param>
    internal static void Export(
      string description,
      IList<ConnectionInfo> connectionsInfo,
      Stream destination
      )
    {
      Export(description, connectionsInfo, destination, null);
    }

    /// <summary>
    /// Exports the specified database information to serialized stream.
    /// </summary>
    /// <param name="description">The database description.</param>
    /// <param name="connectionsInfo">The connection info.</param>
    /// <param name="destination">The destination stream.</param>
    /// <param name="onExporting">
    /// A delegate receiving the index of the
    /// estimate that is currently being exported.
    /// </param>
    internal static void Export(
      string description,
      IList<ConnectionInfo> connectionsInfo,
      Stream destination,
      Action<int> onExporting
      )
    {
      if (connectionsInfo == null)
      {
        throw new ArgumentNullException("connectionsInfo");
      }

      if (destination == null)
      {
        throw new ArgumentNullException("destination");
      }

      ImportExportSerializer.Serialize(
        description,
        connectionsInfo,
        destination,
        (connection, i, dataSet) =>
        {
          if (onExporting != null)
          {
            // The index is reported before that connection's data is read, so it marks the
            // estimate being started and not one already finished.
            onExporting(i);
          }

          ConnectionInfo connectionInfo = connectionsInfo[i];

          using (DataSet schema = SchemaCreator.CreateSchema(connectionInfo, null))
          {
            // An invariant culture and case-sensitive comparison keep the serialized data from
            // depending on the machine's locale settings.
            schema.Locale = CultureInfo.InvariantCulture;
            schema.CaseSensitive = true;

            // Any connection that is not an estimate gives 0, and 0 means every row is exported
            // without filtering by EstimateId.
            int estimateIdentity = (connectionInfo as EstimateConnectionInfo)?.Identity ?? 0;

            FillDataSet(connection, estimateIdentity, dataSet, schema);
          }
        }
        );
    }

    /// <summary>
    /// Fills the data set with data selected from the specified table.
    /// </summary>
    /// <param name="connection">The SQL connection.</param>
    /// <param name="estimateIdentity">The estimate identity computed from attached name.</param>
    /// <param name="dataSet">The target data set.</param>
    /// <param name="schema">The schema to fill.</param>
    private static void FillDataSet(
      DbConnection connection,
      int estimateIdentity,
      DataSet dataSet,
      DataSet schema
      )
    {
      using (var adapter = new SqlDataAdapter())
      {
        foreach (DataTable schemaTable in schema.Tables)
        {
          var estimateDB = schema as EstimateDB;
          // For a schema that is not an EstimateDB, every table is exported. For an EstimateDB,
          // only the Estimate table and tables whose parent relation uses its EstimateId column
          // are exported.
          if (estimateDB == null || schemaTable == estimateDB.Estimate ||
              IsEstimateDataRelatedTable(schemaTable, estimateDB.Estimate.EstimateIdColumn))
          {
            FillTableChunks(connection, adapter, estimateIdentity, schemaTable, dataSet);
          }
        }
      }
    }

    private static bool IsEstimateDataRelatedTable(DataTable table, DataColumn estimateIdColumn)
    {
      // These tables are left out by name even when they have a relation to Estimate.
      if (table.TableName == "Estimate_User_Tasks" ||
          table.TableName == "ExternalReportDBConfiguration" ||
          table.TableName == "ExternalReportDBError" ||
          table.TableName == "ExternalReportDBEstimate" ||
          table.TableName == "ExternalReportDBUserReadAccess"
      )
      {
        return false;
      }

      foreach (var parentRelation in table.ParentRelations)
      {
        // Only direct parent relations are checked. A table that links to Estimate only through
        // another table does not count.
        if (Array.IndexOf(((DataRelation)parentRelation).ParentColumns, estimateIdColumn) != -1)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Gets the maximum ID value from the table.
    /// </summary>
    /// <param name="table">Table to get the data from.</param>
    /// <param name="identityColumnName">Identity column name to use.</param>
    /// <returns>Value of ID.</returns>
    private static object GetMaxId(DataTable table, string identityColumnName)
    {
      DataColumn column = table.Columns[identityColumnName];
      if (column == null || table.Rows.Count == 0)
      {
        return null;
      }
      // This relies on the rows being in ascending identity order, as the ORDER BY in the select
      // provides, so the last row holds the largest id.
      return table.Rows[table.Rows.Count - 1][column];
    }

    /// <summary>
    /// Creates the chunk table name.
    /// </summary>
    /// <param name="tableName">Original table name.</param>
    /// <param name="chunk">Chunk number to use.</param>
    /// <returns>New name.</returns>
    private static string BuildChunkTableName(string tableName, int chunk)
    {
      return tableName + " " + chunk.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Fills the table in chunks into the data set.
    /// </summary>
    /// <param name="connection">The active database connection.</param>
    /// <param name="adapter">The data adapter to use.</param>
    /// <param name="estimateIdentity">The estimate identity (or 0 if all estimates).</param>
    /// <param name="schemaTable">Table to use.</param>
    /// <param name="dataSet">The data set to fill.</param>
    private static void FillTableChunks(
      DbConnection connection,
      DbDataAdapter adapter,
      int estimateIdentity,
      DataTable schemaTable,
      DataSet dataSet
      )
    {
      int chunk = 0;
      DataColumn identityColumn = DataTableHelper.GetIdentityColumn(schemaTable, schemaTable.DataSet);
      // The starting bound sits below every real id, -1 for integer ids and the empty Guid for
      // Guid ids, so the first page takes rows from the start.
      object minimumId = identityColumn.DataType == typeof(Guid)
        ? (object)Guid.Empty
        : -1;

      do
      {
        string tableName = BuildChunkTableName(schemaTable.TableName, chunk);
        ++chunk;

        // Every page goes into its own table, named for example "Item 0", "Item 1" and so on, so
        // the chunks of one source table never merge into one.
        DataTable table = dataSet.Tables.Add(tableName);
        DbCommand command = CreateSelectCommand(connection, estimateIdentity, schemaTable.TableName, identityColumn.ColumnName, minimumId);

        adapter.SelectCommand = command;
        adapter.Fill(table);

        // An empty page is removed again, so the data set only ever holds non-empty chunk tables.
        if (table.Rows.Count == 0)
        {
          dataSet.Tables.Remove(table);
          break;
        }

        // Keyset paging: the next page begins after the largest id read. For example, 2500 rows
        // produce pages of 999, 999 and 502 rows, then an empty page ends the loop.
        minimumId = GetMaxId(table, identityColumn.ColumnName);
      } while (minimumId != null);
    }

    /// <summary>
    /// Creates the select command.
    /// </summary>
    /// <param name="connection">The connection to use.</param>
    /// <param name="estimateIdentity">
    /// The estimate identity (or 0 if  skip check).
    /// </param>
    /// <param name="tableName">The name of the table.</param>
    /// <param name="identityColumnName">
    /// The name of the identity column.
    /// </param>
    /// <param name="minimumId">
    /// The minimum id value.
    /// </param>
    /// <returns>SQL command object.</returns>
    [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities", Justification = "Using replaced values")]
    private static DbCommand CreateSelectCommand(
      DbConnection connection,
      int estimateIdentity,
      string tableName,
      string identityColumnName,
      object minimumId
      )
    {
      string commandText;

      if (estimateIdentity > 0)
      {
        commandText = @"
SELECT TOP %MaxRowCount%
    *
FROM
    [dbo].[%TableName%]
WHERE
    [%IdentityColumnName%] > %MinimumId% AND
    [EstimateId] = %EstimateId%
ORDER BY
    [%IdentityColumnName%]";
      }
      else
      {
        commandText = @"
SELECT TOP %MaxRowCount%
    *
FROM
    [dbo].[%TableName%]
WHERE
    [%IdentityColumnName%] > %MinimumId%
ORDER BY
    [%IdentityColumnName%]";
      }

      // A Guid bound is quoted as a string literal, while a numeric bound is inserted as it is.
      string minimumIdStr = minimumId is Guid
        ? "'" + minimumId + "'"
        : minimumId.ToString();

      // The page size is 999 rows. FillTableChunks keeps asking for pages until one comes back
      // empty, so a short page does not end the loop by itself.
      commandText = StringHelper.Replace(
          commandText, "%MaxRowCount%", 999.ToString(CultureInfo.InvariantCulture)
          );
      commandText = StringHelper.Replace(
          commandText, "%TableName%", tableName
          );
      commandText = StringHelper.Replace(
          commandText, "%IdentityColumnName%", identityColumnName
          );
      commandText = StringHelper.Replace(
          commandText, "%MinimumId%", minimumIdStr
          );
      // This marker only appears in the estimate-filtered text. In the other text the replacement
      // does nothing.
      commandText = StringHelper.Replace(
          commandText, "%EstimateId%", estimateIdentity.ToString(CultureInfo.InvariantCulture)
          );

      DbCommand command = connection.CreateCommand();
      command.CommandText = commandText;

      return command;
    }
  }
}
