using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

namespace DorriVia.SqlClient
{
	/// <summary>
	/// Provides the ability to generate SQL statements from objects in order to be able to add a new
	/// column to a table, for example.
	/// </summary>
	/// <preliminary/>
	[EditorBrowsable(EditorBrowsableState.Never)] // hide this class off due to it causing problems in the UI and design time
	internal static class SqlLanguage
	{
		/// <summary>
		/// Determines a SQL Server type based on a DataColumn. The definition attempts
		/// to maintain the limitations in the column as well.
		/// </summary>
		/// <param name="column">The column to be evaluated.</param>
		/// <returns>The Transact SQL representation for the column if successful.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="column"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentException">When a data type exception occurs.</exception>
		public static string GetSqlType(DataColumn column)
		{
			if (column == null)
				throw new ArgumentNullException(nameof(column));
			Type type = column.DataType;
			if (type == typeof(string))
			{
				// -1 is DataColumn's default MaxLength and means no limit. Both it and
				// int.MaxValue map to MAX.
				if (column.MaxLength == -1 || column.MaxLength == int.MaxValue)
					return "NVARCHAR(MAX)";
			}
			// Any other length is written as is, so MaxLength 50 gives NVARCHAR(50).
			if (type == typeof(string))
				return "NVARCHAR(" + column.MaxLength.ToString(CultureInfo.InvariantCulture) + ")";
			if (type == typeof(int))
				return "INT";
			if (type == typeof(bool))
				return "BIT";
			if (type == typeof(DateTime))
				return "DATETIME";
			if (type == typeof(double))
				return "FLOAT";
			if (type == typeof(Guid))
				return "UNIQUEIDENTIFIER";
			if (type == typeof(byte))
				return "TINYINT";
			if (type == typeof(byte[]))
				return "VARBINARY(MAX)";
			if (type == typeof(long))
				return "BIGINT";
			// Matching is by exact type only. Types not listed, such as decimal, short or float,
			// throw ArgumentException.
			throw new ArgumentException("Unknown column data type " + column.DataType?.ToString());
		}
	}
}
