using System.Globalization;

namespace DorriVia.Preferences
{
    /// <summary>
    /// Reads and writes sound-event and event-label keys under HKEY_CURRENT_USER, so each Windows
    /// user keeps their own choices. Every method opens its own RegistryHelper and disposes it
    /// before returning.
    /// </summary>
    public static class WindowsRegistrySettings
    {
		/// <summary>
		/// The {0} slot takes the application name, giving one key per application. Each event is a
		/// subkey below it, and its ".current" subkey holds the chosen sound file.
		/// </summary>
		private const string AppSoundEventRegKey = @"AppEvents\Schemes\Apps\{0}";
		private const string AppEventLabelsRegKey = @"AppEvents\EventLabels\{0}";

		/// <summary>
		/// Check to see that the sound event key exists.  Create it if it doesn't exist.
		/// This provides the user with a way to set a sound event specifically for this application.
		/// </summary>
		/// <param name="appName">This application's name.</param>
		/// <param name="description">This application's description.</param>
		/// <param name="soundEvent">The name of the sound event.</param>
		public static void CheckSoundEventKey(string appName, string description, string soundEvent)
		{
			var baseKeyString = string.Format(CultureInfo.InvariantCulture, AppSoundEventRegKey, appName);
			
			using (var registryBaseKey = new Sage.Configuration.RegistryHelper(Microsoft.Win32.RegistryHive.CurrentUser, baseKeyString))
			{
				if (!registryBaseKey.Exists(baseKeyString))
				{
					// The key's default value holds the application's display description. It is
					// written only when the key is missing, so a description that already exists
					// is never overwritten.
					registryBaseKey.SetKeyValue(string.Empty, description);
				}

				//Check to see that the specific sound event key exists. Create it if it doesn't exist.
				// This provides the user with a way to select (or turn off) a sound for a specific event.
				var soundKeyString = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\.current", baseKeyString, soundEvent);
				// Moves the helper from the application key to the event's ".current" key, so the
				// Exists check and write below act on that key rather than the base key.
				registryBaseKey.SetSubKey(soundKeyString, false);
				if (!registryBaseKey.Exists(soundKeyString))
				{
					// An empty default value means no sound plays for this event. A sound the user
					// has already chosen is left as it is, because the write only happens when the
					// key is missing.
					registryBaseKey.SetKeyValue(string.Empty, string.Empty);
				}
			}
		}

		/// <summary>
		/// Set the sound file for the event key.
		/// </summary>
		/// <param name="appName">This application's name.</param>
		/// <param name="soundEvent">The name of the sound event.</param>
		/// <param name="fullPathSoundFile">The name of the .wav file that will play for the event.</param>
		public static void SetSoundEvent(string appName, string soundEvent, string fullPathSoundFile)
		{
			var baseKeyString = string.Format(CultureInfo.InvariantCulture, AppSoundEventRegKey, appName);
			var keyName = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\.current", baseKeyString, soundEvent);

			using (var registryBaseKey = new Sage.Configuration.RegistryHelper(Microsoft.Win32.RegistryHive.CurrentUser, keyName))
			{
				// Writes the default value unconditionally, replacing any sound the user picked.
				// Passing an empty string silences the event.
				registryBaseKey.SetKeyValue(string.Empty, fullPathSoundFile);
			}
		}

		/// <summary>
		/// Get the sound file for the event key.
		/// </summary>
		/// <param name="appName">This application's name.</param>
		/// <param name="soundEvent">The name of the sound event.</param>
		/// <returns>The full path name of the sound file.</returns>
		public static string GetSoundEvent(string appName, string soundEvent)
		{
			var baseKeyString = string.Format(CultureInfo.InvariantCulture, AppSoundEventRegKey, appName);
			var keyName = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\.current", baseKeyString, soundEvent);

			using (var registryBaseKey = new Sage.Configuration.RegistryHelper(Microsoft.Win32.RegistryHive.CurrentUser, keyName))
			{
				return registryBaseKey.GetKeyValue(string.Empty);
			}
		}

		/// <summary>
		/// Create/modify the Sound event labels section of the registry.
		/// </summary>
		/// <param name="labelName">The name of the label.</param>
		/// <param name="description">The description of the label.</param>
		public static void CheckEventLabelsKey(string labelName, string description)
		{
			var keyString = string.Format(CultureInfo.InvariantCulture, AppEventLabelsRegKey, labelName);
			
			using (var registryBaseKey = new Sage.Configuration.RegistryHelper(Microsoft.Win32.RegistryHive.CurrentUser, keyString))
			{
				if (!registryBaseKey.Exists(keyString))
				{
					// Written only on first creation. SetEventLabel is the way to change an
					// existing label.
					registryBaseKey.SetKeyValue(string.Empty, description);
				}
			}
		}

		/// <summary>
		/// Set the label.
		/// </summary>
		/// <param name="labelName">The name of the label.</param>
		/// <param name="value">The value of the label.</param>
		public static void SetEventLabel(string labelName, string value)
		{
			var keyString = string.Format(CultureInfo.InvariantCulture, AppEventLabelsRegKey, labelName);

			using (var registryBaseKey = new Sage.Configuration.RegistryHelper(Microsoft.Win32.RegistryHive.CurrentUser, keyString))
			{
				registryBaseKey.SetKeyValue(string.Empty, value);
			}
		}

		/// <summary>
		/// Get the label.
		/// </summary>
		/// <param name="labelName">The name of the label</param>
		/// <returns>The label.</returns>
		public static string GetEventLabel(string labelName)
		{
			var keyString = string.Format(CultureInfo.InvariantCulture, AppEventLabelsRegKey, labelName);

			using (var registryBaseKey = new Sage.Configuration.RegistryHelper(Microsoft.Win32.RegistryHive.CurrentUser, keyString))
			{
				return registryBaseKey.GetKeyValue(string.Empty);
			}
		}
    }
}
