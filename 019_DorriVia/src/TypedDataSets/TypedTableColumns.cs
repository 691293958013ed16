using System.Data;

namespace DorriVia.TypedDataSets
{
    /// <summary>
    /// Shared steps of the written typed tables (no XSD is in the tree). A table takes its columns
    /// from the table-valued parameter columns that its entity values class defines: that list is
    /// the table's columns in database order after a leading RowId, which is the order the uploader
    /// aligns the imported columns to, and it matches the generated Item and SelfPerform tables.
    /// </summary>
    internal static class TypedTableColumns
    {
        internal static void Add(DataTable table, DataColumn[] parameterColumns, bool addEstimateId)
        {
            foreach (DataColumn column in parameterColumns)
            {
                if (column.ColumnName != "RowId")
                {
                    table.Columns.Add(column);
                }
            }
            // EstimateId is passed to the procedures as its own parameter, so the parameter
            // columns lack it; the relations to Estimate need it.
            if (addEstimateId)
            {
                table.Columns.Add("EstimateId", typeof(int)).AllowDBNull = false;
            }
        }

        /// <summary>
        /// An integer key is an identity, as in the generated tables (negative seed and step, and a
        /// key with EstimateId); a Guid key is the table's only primary key column.
        /// </summary>
        internal static void SetKey(DataTable table, string keyColumnName)
        {
            DataColumn key = table.Columns[keyColumnName];
            DataColumn estimateId = table.Columns["EstimateId"];
            DataColumn[] keyColumns = new DataColumn[] { key };
            if (key.DataType == typeof(int))
            {
                key.AutoIncrement = true;
                key.AutoIncrementSeed = -1;
                key.AutoIncrementStep = -1;
                key.ReadOnly = true;
                if (estimateId != null && estimateId != key)
                {
                    keyColumns = new DataColumn[] { key, estimateId };
                }
            }
            key.AllowDBNull = false;
            table.Constraints.Add(new UniqueConstraint("Constraint1", keyColumns, true));
        }

        internal static void CopyTableSettings(DataTable target, DataTable table)
        {
            target.TableName = table.TableName;
            if (table.CaseSensitive != table.DataSet.CaseSensitive)
            {
                target.CaseSensitive = table.CaseSensitive;
            }
            if (table.Locale.ToString() != table.DataSet.Locale.ToString())
            {
                target.Locale = table.Locale;
            }
            if (table.Namespace != table.DataSet.Namespace)
            {
                target.Namespace = table.Namespace;
            }
            target.Prefix = table.Prefix;
            target.MinimumCapacity = table.MinimumCapacity;
        }
    }
}
