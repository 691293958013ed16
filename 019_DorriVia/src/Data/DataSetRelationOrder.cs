using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DorriVia.Data
{
    internal static class DataSetRelationOrder
    {
        /// <summary>
        /// Gets the data set's tables with every parent table of a relation ahead of its child
        /// tables; otherwise the tables keep the data set's order. A relation from a table to itself
        /// is ignored. Tables caught in a cycle of relations follow the others in the data set's
        /// order.
        /// </summary>
        internal static IList<DataTable> GetOrderByRelation(this DataSet dataSet)
        {
            List<DataTable> ordered = new List<DataTable>(dataSet.Tables.Count);
            List<DataTable> remaining = dataSet.Tables.Cast<DataTable>().ToList();
            while (remaining.Count > 0)
            {
                DataTable next = remaining.FirstOrDefault(table => table.ParentRelations.Cast<DataRelation>()
                    .All(relation => relation.ParentTable == table || ordered.Contains(relation.ParentTable)));
                next = next ?? remaining[0];
                ordered.Add(next);
                remaining.Remove(next);
            }
            return ordered;
        }
    }
}
