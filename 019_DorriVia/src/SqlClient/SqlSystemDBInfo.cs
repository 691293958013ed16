/*
 * Carries five read-only values: state, collation name, compatibility level, recovery model and
 * user access; the constructor stores each argument as given, without checks, and nothing can
 * change them afterward.
 */
namespace DorriVia.SqlClient
{
	sealed internal class SqlSystemDBInfo
	{
		public SqlSystemDBInfo(int state, string collationName, int compatibilityLevel, SqlDBRecoveryModel recoveryModel, bool userHasAccess)
		{
			this.State = state;
			this.CollationName = collationName;
			this.CompatibilityLevel = compatibilityLevel;
			this.RecoveryModel = recoveryModel;
			this.UserHasAccess = userHasAccess;
		}

		public int State { get; }

		public string CollationName { get; }

		public int CompatibilityLevel { get; }

		public SqlDBRecoveryModel RecoveryModel { get; }

		public bool UserHasAccess { get; }
	}
}
