/*
 * Builds new, empty DataTable objects with fixed column names and types. Each call returns its own
 * table, so callers can fill in rows without sharing any state.
 */
using System;
using System.Data;

namespace DorriVia.Database.SqlClient
{
  /// <summary>
  /// Helpers for managing user defined data table types.
  /// </summary>
  public static class SqlEstimatingUserDefinedDataTypes
  {
    public static DataTable CreateBulkDeleteTable()
    {
      return new DataTable("SecurityBulkDeleteTable")
      {
        Columns =
        {
          new DataColumn("Id", typeof(Guid)),
          new DataColumn("RowVersion", typeof(byte[]))
        }
      };
    }

    public static DataTable CreateIdTable()
    {
      return new DataTable("IdTableType")
      {
        Columns =
        {
          new DataColumn("Id", typeof(int)),
        }
      };
    }
  }
}
