using System.ComponentModel;

namespace Sage.Database.SqlClient
{
	/// <summary>
	/// Enumerates the kinds of errors that can happen when validating the name of an SQL database.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum SqlDBNameError
	{
		/// <summary>
		/// The specified name is `NULL` or empty.
		/// </summary>
		NameNullOrEmpty,

		/// <summary>
		/// The specified name is longer than the maximum database length.
		/// </summary>
		NameTooLong,

		/// <summary>
		/// The specified name contains invalid characters.
		/// </summary>
		InvalidCharacters,

		/// <summary>
		/// The specified name contains embedded whitespace (<i>Microsoft SQL Server</i> can only
		/// handle names that use square braces instead of embedded whitespace).
		/// </summary>
		EmbeddedWhiteSpace,

		/// <summary>
		/// The specified name matches a known <i>Microsoft SQL Server</i> language keyword.
		/// </summary>
		MatchesSqlKeyword
	}
}
