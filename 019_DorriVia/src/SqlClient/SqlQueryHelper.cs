using System;

namespace DorriVia.SqlClient {

	/// <summary>
	/// Provides helper extensions, properties, and methods for building SQL queries.
	/// </summary>
	internal static class SqlQueryHelper
	{
		#region DoubleSingleQuotes

		/// <summary>
		/// This method calls the Replace() method to replace a single quote with
		/// two single quotes.  This is used when building SQL statements that need a single
		/// quote, such as inserting, deleting, updating where a parameter value contained
		/// an single quote, such as O'Brian.
		/// </summary>
		/// <param name="text">The text containing one or more single quotes to be doubled.</param>
		/// <returns>A string replacing a single quote with two single quotes.</returns> 
		/// <exception cref="ArgumentNullException"><paramref name="text"/> is <see langword="null"/> (<see langword="Nothing"/> in Visual Basic).</exception>
		public static string DoubleSingleQuotes(string text)
		{
			if (text == null)
				throw new ArgumentNullException(nameof(text));
			// Doubling makes O'Brian into O''Brian, which reads back as one quote inside a '...'
			// literal. This escaping holds only for text placed between single quotes. An empty
			// string is returned empty.
			return StringHelper.Replace(text, "'", "''");
		}

		#endregion DoubleSingleQuotes

		#region DoubleCloseBrace

		/// <summary>
		/// This method calls the Replace() method to replace a close brace, used for column
		/// and table names in SQL Server queries, with two close braces.
		/// </summary>
		/// <param name="text">The text to be converted with the doubled close braces.</param>
		/// <returns>The string with the close braces replaced by double close braces.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="text"/> is <see langword="null"/> (<see langword="Nothing"/> in Visual Basic).</exception>
		/// <remarks>This is a utility method used internally by the SDK SqlQueryHelper class.</remarks> 
		public static string DoubleCloseBrace(string text)
		{
			if (text == null)
				throw new ArgumentNullException(nameof(text));
			// Inside a [ ] identifier only the closing bracket ends the name, so a]b becomes a]]b
			// and is written as [a]]b]. The opening bracket needs no doubling.
			return StringHelper.Replace(text, "]", "]]");
		}

		#endregion DoubleCloseBrace
	}
}
