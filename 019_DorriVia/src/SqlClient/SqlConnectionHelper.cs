using System;
using System.Data;

namespace DorriVia.SqlClient
{
	/// <summary>
	/// Provides helper extensions, properties, and methods for SqlConnection objects.
	/// </summary>
	internal static class SqlConnectionHelper
	{
		/// <summary>
		/// Opens the connection if it is not already open.
		/// </summary>
		/// <param name="connection">The connection to open if it is not already open.</param>
		/// <exception cref="ArgumentNullException"><paramref name="connection"/> is <see langword="null"/> (<see langword="Nothing"/> in Visual Basic).</exception>
		internal static void OpenConnection(IDbConnection connection)
		{
			if (connection == null)
				throw new ArgumentNullException(nameof(connection));
			// State is a flags enum, so only the Open bit is tested. An already open connection is
			// left as it is, and Open is never called on it a second time.
			if ((connection.State & ConnectionState.Open) != ConnectionState.Open)
				connection.Open();
		}
	}
}
