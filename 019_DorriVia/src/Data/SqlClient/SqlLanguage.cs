/*
 * Maps the .NET type of a DataColumn to the SQL Server column type text used when building
 * statements for that column, checking each supported type in turn and rejecting all others.
 */
using System;
using System.Data; 


namespace DorriVia.Data.SqlClient
{
    /// <summary>
    /// Prepares .NET data types for use on SQL Server.
    /// </summary>
    internal static class SqlLanguage
    {
        /// <summary>
        /// Given a DataColumn instance, returns a string to use for that column in a SQL Server statement.
        /// </summary>
        /// <param name="column">A DataColumn instance.</param>
        internal static string GetSqlType(DataColumn column)
        {
            Type type = column.DataType;
            if (type == typeof(string))
            {
                // A string column with MaxLength -1 (the DataColumn default, meaning no limit) or
                // Int32.MaxValue becomes NVARCHAR(MAX); any other length falls through to the
                // sized form below.
                if (column.MaxLength == -1
                    || column.MaxLength == Int32.MaxValue)
                {
                    return "NVARCHAR(MAX)";
                }
            }

            if (type == typeof(string))
            {
                // The length goes in as-is, so a MaxLength of 50 yields NVARCHAR(50).
                return "NVARCHAR(" + column.MaxLength + ")";
            }
            else if (type == typeof(int))
            {
                return "INT";
            }
            else if (type == typeof(bool))
            {
                return "BIT";
            }
            else if (type == typeof(DateTime))
            {
                return "DATETIME";
            }
            else if (type == typeof(double))
            {
                return "FLOAT";
            }
            else if (type == typeof(Guid))
            {
                return "UNIQUEIDENTIFIER";
            }
            else if (type == typeof(byte))
            {
                return "TINYINT";
            }
            else if (type == typeof(byte[]))
            {
                return "VARBINARY(MAX)";
            }
            else if (type == typeof(long))
            {
                return "BIGINT";
            }
            else
            {
                // Any type outside this chain, for example decimal or short, is rejected rather
                // than given a guessed SQL type.
                throw new ArgumentException("Unknown column data type " + column.DataType);
            }
        }
    }
}
