/*
 * Static helpers that find a table's identity column by looking it up in a schema DataSet, and
 * remove a column from a table only when it is present.
 */
using System;
using System.Data;

namespace DorriVia.Data
{
	internal static class DataTableHelper
	{
		internal static DataColumn GetIdentityColumn(DataTable table, DataSet schema)
		{
			if (table == null)
			{
				throw new ArgumentNullException("table");
			}
			if (schema == null)
			{
				throw new ArgumentNullException("schema");
			}
			DataTable targetTable = schema.Tables[table.TableName];
			if (targetTable == null)
			{
				return null;
			}
			// The first auto-increment column wins. If there is none, a single-column primary key
			// is used, and a composite or missing key gives null.
			foreach (DataColumn column in targetTable.Columns)
			{
				if (column.AutoIncrement)
				{
					return column;
				}
			}
			if (targetTable.PrimaryKey.Length != 1)
			{
				return null;
			}
			return targetTable.PrimaryKey[0];
		}

		internal static void RemoveColumnIfExists(DataTable table, string columnName)
		{
			if (table == null)
			{
				throw new ArgumentNullException(nameof(table));
			}
			// The name indexer returns null for an unknown column, so a missing name is skipped
			// instead of throwing.
			DataColumn column = table.Columns[columnName];
			if (column != null)
			{
				table.Columns.Remove(column);
			}
		}
	}
}
