namespace Sage.Configuration
{
	using System;
	using System.Configuration;
	using System.Globalization;
	using System.Linq;

	/// <summary>
	/// Static class that helps with .NET settings.
	/// </summary>
	public static class SageDotNetSettingsHelper
	{
		/// <summary>
		/// Resets the dont ask again settings back to false, given a Visual Studio settings object.
		/// </summary>
		/// <param name="settings">the settings object to reset the dont ask again settings for.</param>
		/// <param name="save">boolean value determines if this routine should persist to the data store that the settings are mapped to.</param>
		public static void ResetDoNotAskSettings(SettingsBase settings, bool save)
		{
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}

			// Only boolean settings whose names start with "DoNotAsk", ignoring case, are reset.
			// For example, "doNotAskDelete" is reset, while an integer "DoNotAskCount" is left
			// alone.
			var resetableSettings = from property in settings.Properties.Cast<SettingsProperty>()
									where property.Name.StartsWith("DoNotAsk", true, CultureInfo.CurrentCulture)
									where settings[property.Name] is bool
									select property;

			foreach (var property in resetableSettings)
			{
				settings[property.Name] = false;
			}

			// Without saving, the reset values live only in memory.
			if (save)
			{
				settings.Save();
			}
		}
	}
}
