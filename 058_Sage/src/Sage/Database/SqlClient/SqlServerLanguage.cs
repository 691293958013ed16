namespace Sage.Database.SqlClient
{
	/// <summary>
	/// This class contains constants used for properties of *Microsoft SQL Server*'s query language.
	/// </summary>
	public static class SqlServerLanguage
	{
		/// <summary>
		/// The maximum number of characters in an SQL identifier.
		/// </summary>
		public const int MaximumIdentifierLength = 123;

		/// <summary>
		/// The maximum number of characters in an SQLsys name.
		/// </summary>
		public const int MaximumSysNameLength = 128;

		/// <summary>
		/// Select statement string constant.
		/// </summary>
		public const string SelectText = " SELECT ";

		/// <summary>
		/// OrderBy clause string constant.
		/// </summary>
		public const string OrderByText = " ORDER BY ";

		/// <summary>
		/// Where clause string constant.
		/// </summary>
		public const string WhereText = " WHERE ";

		/// <summary>
		/// Statement ending semicolon string constant.
		/// </summary>
		public const string StatementTerminator = ";";
	}
}
