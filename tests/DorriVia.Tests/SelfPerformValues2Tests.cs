/*
 * Checks that a self-perform row, written into a table built from the class's own
 * table-valued-parameter columns, lands in the columns of matching names, including the Oth
 * sub-object's field under an Oth prefix.
 */
using System.Data;
using DorriVia.Data.EntityValues;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Job: self-perform rows go into the bulk insert and update table-valued parameter.
    /// </summary>
    public class SelfPerformValues2Tests
    {
        [Fact]
        public void TableValuedParameterRow_FitsTheTableColumns()
        {
            var table = new DataTable();
            table.Columns.AddRange(SelfPerformValues2.EstimateDBCreateTableValuedParameterColumns());
            var values = new SelfPerformValues2 { Id = 4, ItemId = 9 };
            values.Oth.CurrencyConversionFactor = 1.5;

            values.EstimateDBAddTableValuedParameterRow(1, table.Rows);

            Assert.Equal(9, table.Rows[0]["ItemId"]);
            Assert.Equal(1.5, table.Rows[0]["OthCurrencyConversionFactor"]);
        }
    }
}
