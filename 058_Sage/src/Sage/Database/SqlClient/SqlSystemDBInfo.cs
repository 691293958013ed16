namespace Sage.Database.SqlClient
{
	/// <summary>
	/// This class stores information about a system database that is used to create a new SQL database.
	/// </summary>
	public sealed class SqlSystemDBInfo
	{
		/// <summary>
		/// Gets the value indicating the current state of the system database.
		/// </summary>
		public int State { get; }

		/// <summary>
		/// Gets the collation name of the system database.
		/// </summary>
		public string CollationName { get; }

		/// <summary>
		/// Gets the compatibility level of the system database.
		/// </summary>
		public int CompatibilityLevel { get; }

		/// <summary>
		/// Gets the recovery model of the database.
		/// </summary>
		public SqlDBRecoveryModel RecoveryModel { get; }

		/// <summary>
		/// Initializes a new instance of the type.
		/// </summary>
		/// <param name="state">The state of the database.</param>
		/// <param name="collationName">The collation name of the database.</param>
		/// <param name="compatibilityLevel">The compatibility level of the database.</param>
		/// <param name="recoveryModel">The recovery model of the database.</param>
		public SqlSystemDBInfo(int state, string collationName, int compatibilityLevel, SqlDBRecoveryModel recoveryModel)
		{
			// Values are stored as given, without validation. The get-only properties make each
			// instance immutable after construction, so a changed setting needs a new object.
			State = state;
			CollationName = collationName;
			CompatibilityLevel = compatibilityLevel;
			RecoveryModel = recoveryModel;
		}
	}
}
