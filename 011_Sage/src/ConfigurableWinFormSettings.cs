using System;
using System.Globalization;
using System.Drawing;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

using Sage.Properties;
using Sage.Platform.EventLogging;

namespace Sage
{
	/// <summary>
	/// Represents a concrete implementation for exposing configuration data (Win Forms specific).
	/// </summary>
	/// <remarks>
	/// This class wraps a Win Forms app settings instance, e.g., instance of <see cref="ApplicationSettingsBase"/>,
	/// exposing commonly used settings properties (references to which will be passed to constructor and updated if and when
	/// property values change).  For more information, see section 'Application scope: user settings' at:
	/// http://msdn.microsoft.com/en-us/library/a65txexh.aspx
	/// </remarks>
	public class ConfigurableWinFormSettings : IConfigurableWinFormSettings
	{
		/// <summary>
		/// Static, so the IOException report below is shown at most once per process across all
		/// instances. Later save failures are swallowed silently.
		/// </summary>
		private static bool hasNotifiedError;

		private readonly ApplicationSettingsBase settings;
		private readonly string isFirstRunProp;
		private readonly string windowLocationProp;
		private readonly string windowSizeProp;

		public ConfigurableWinFormSettings(ApplicationSettingsBase settings, string isFirstRunProp,
			string windowLocationProp, string windowSizeProp)
		{
			// The property names are not checked here. A bad name only fails when the matching
			// property is read or written.
			this.settings = settings
				?? throw new ArgumentNullException("settings");

			this.isFirstRunProp = isFirstRunProp;
			this.windowLocationProp = windowLocationProp;
			this.windowSizeProp = windowSizeProp;
		}

		#region Properties

		public bool IsFirstRun
		{
			get => GetValue<bool>(isFirstRunProp);
			set => SetValue(isFirstRunProp, value);
		}

		public Point WindowLocation
		{
			get => GetValue<Point>(windowLocationProp);
			set => SetValue(windowLocationProp, value);
		}

		public Size WindowSize
		{
			get => GetValue<Size>(windowSizeProp);
			set => SetValue(windowSizeProp, value);
		}

		#endregion						
		
		#region IConfigurableWinFormSettings members

		/// <summary>
		/// Only IOException is handled. Any other exception from Save propagates to the caller.
		/// </summary>
		public void Save()
		{
			try
			{
				settings.Save();
			}
			catch (IOException e)
			{
				if (hasNotifiedError == false)
				{
					hasNotifiedError = true;

					// Notify user
					string msg = string.Format(CultureInfo.CurrentCulture,
						Resources.SaveSettingsExceptionMsg, e.Message);

					EventLogger.LogException("Sage", e, msg);

					MessageBox.Show(msg, Resources.SaveSettingsExceptionTitle,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		#endregion

		#region Support methods

		/// <summary>
		/// The cast unboxes, so the stored setting must be exactly of type T. A null value cannot
		/// be cast to a value type such as bool.
		/// </summary>
		protected T GetValue<T>(string propName)
		{
			return (T)settings[propName];
		}

		protected void SetValue(string propName, object value)
		{
			// Changes stay in memory until Save is called.
			settings[propName] = value;
		}

		#endregion
	}
}
