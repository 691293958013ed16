namespace Sage.Database.SqlClient
{
	/// <summary>
	/// Enumerates the various <i>Microsoft SQL Server</i> database recovery models.
	/// </summary>
	public enum SqlDBRecoveryModel
	{
		/// <summary>
		/// No recovery model.
		/// </summary>
		None,

		/// <summary>
		/// Full recovery model.
		/// </summary>
		Full,

		/// <summary>
		/// Bulk logged recovery model.
		/// </summary>
		BulkLogged,

		/// <summary>
		/// Simple recovery model.
		/// </summary>
		Simple
	}
}
