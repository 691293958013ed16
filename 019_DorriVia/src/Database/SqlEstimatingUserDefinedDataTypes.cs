using System;
using System.Data;
using System.Globalization;

namespace DorriVia.Database
{
    /// <summary>
    /// Represent user defined data types in their SQL counterparts.
    /// </summary>
    internal static class SqlEstimatingUserDefinedDataTypes
    {
        /// <summary>
        /// Creates an in-memory DataTable that matches the SecurityBulkDeleteTableType SQL type.
        /// </summary>
        public static DataTable CreateBulkDeleteTable()
        {
            // The table's name, columns and column order follow the SQL table type; change them
            // together.
            DataTable retVal = null;
            try
            {
                retVal = new DataTable("SecurityBulkDeleteTable");
                retVal.Locale = CultureInfo.InvariantCulture;
                retVal.Columns.Add(new DataColumn("Id", typeof(Guid)));
                retVal.Columns.Add(new DataColumn("RowVersion", typeof(byte[])));
                return retVal;
            }
            catch
            {
                retVal?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Creates an in-memory DataTable that matches the IdTableType SQL type.
        /// </summary>
        public static DataTable CreateIdTable()
        {
            // Name, column and type follow the IdTableType SQL type.
            DataTable retVal = null;
            try
            {
                retVal = new DataTable("IdTableType");
                retVal.Locale = CultureInfo.InvariantCulture;
                retVal.Columns.Add(new DataColumn("Id", typeof(int)));
                return retVal;
            }
            catch
            {
                retVal?.Dispose();
                throw;
            }
        }
    }
}
