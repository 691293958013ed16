/*
 * Maps a DataColumn's .NET data type to a SQL Server column type name by testing the type against
 * a fixed list in order and throwing for anything not in it. Strings become NVARCHAR sized by the
 * column's MaxLength, while byte arrays and unlimited strings use MAX.
 */
namespace DorriVia.Database.SqlClient
{
    using System;
    using System.ComponentModel;
    using System.Data;

    /// <summary>
    /// SqlLanguage Class
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class SqlLanguage
    {
        /// <summary>Gets the SQL type of a column.</summary>
        /// <param name="column">The column.</param>
        /// <returns>A string that represents the Sql data type.</returns>
        /// <exception cref="ArgumentNullException">column</exception>
        /// <exception cref="ArgumentException">The column data type is not supported.</exception>
        public static string GetSqlType(DataColumn column)
        {
            if (column == null)
            {
                throw new ArgumentNullException("column");
            }

            Type dataType = column.DataType;

            if (dataType == typeof(string))
            {
                // A MaxLength of -1 or int.MaxValue gives NVARCHAR(MAX); any other length, for
                // example 50, falls through to the next check and gives NVARCHAR(50).
                if ((column.MaxLength == -1) || (column.MaxLength == int.MaxValue))
                {
                    return "NVARCHAR(MAX)";
                }
            }

            if (dataType == typeof(string))
            {
                return "NVARCHAR(" + column.MaxLength + ")";
            }

            if (dataType == typeof(int))
            {
                return "INT";
            }

            if (dataType == typeof(bool))
            {
                return "BIT";
            }

            if (dataType == typeof(DateTime))
            {
                return "DATETIME";
            }

            if (dataType == typeof(double))
            {
                return "FLOAT";
            }

            if (dataType == typeof(Guid))
            {
                return "UNIQUEIDENTIFIER";
            }

            if (dataType == typeof(byte))
            {
                return "TINYINT";
            }

            // Byte arrays always map to VARBINARY(MAX), whatever MaxLength holds.
            if (dataType == typeof(byte[]))
            {
                return "VARBINARY(MAX)";
            }

            if (dataType == typeof(long))
            {
                return "BIGINT";
            }

            // Any type not listed above ends here, for example decimal or short.
            throw new ArgumentException("Unknown column data type " + column.DataType);
        }
    }
}
