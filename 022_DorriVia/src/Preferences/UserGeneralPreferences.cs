/*
 * Holds the user-general preferences bound to EstSettingsKey.UserGeneral. A single shared instance
 * is created lazily under a lock and exposed through Default.
 */
using System.Diagnostics.CodeAnalysis;
using Sage.Configuration;
using DorriVia.Common;
using DorriVia.Configuration;

namespace DorriVia.Preferences
{
	public sealed class UserGeneralPreferences : BasePreferences
	{
		private static readonly object SyncRoot = new object();
		private static UserGeneralPreferences defaultSettings;
		private readonly string sqlDataPath = "Settings/Sql";

		public UserGeneralPreferences() : base(EstSettingsKey.UserGeneral)
		{
			// sqlDataPath is passed by ref so ConvertDataPath can replace it using the key-value
			// set name for SettingsId. A readonly field may be passed this way only inside a
			// constructor.
			DataRegistryBuilder.ConvertDataPath(BasePreferencesHelper.GetKeyValueSetName(SettingsId), ref sqlDataPath);
		}

		/// <summary>
		/// The lock on SyncRoot lets only one caller create the instance on first access, and later
		/// reads return the same object.
		/// </summary>
		public static UserGeneralPreferences Default
		{
			[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
			get { lock (SyncRoot) return (defaultSettings ?? (defaultSettings = new UserGeneralPreferences())); }
		}
	}
}
