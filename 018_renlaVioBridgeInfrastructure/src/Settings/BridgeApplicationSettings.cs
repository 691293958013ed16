using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.Serialization;

namespace renlaVio.Bridge.Infrastructure.Settings
{
	/// <summary>
	/// Defines the settings exclusive to renlaVio Bridge 
	/// </summary>
	[DataContract]
	public class BridgeApplicationSettings : IExtensibleDataObject
	{
		/// <summary>
		/// Default of 1440 minutes (24 × 60, one day), used when the app config has no
		/// "CheckForUpdateInterval" entry.
		/// </summary>
		private double _checkForUpdateInterval = 1440.0;

		/// <summary>
		/// Initializes a new instance of the <see cref="BridgeApplicationSettings"/> class.
		/// </summary>
		public BridgeApplicationSettings()
		{
			// Both message timestamps start as null, meaning neither maintenance message has been
			// shown yet.
			MaintenanceExpiryDueMsgDisplayedOn = null;
			MaintenanceExpiredMsgDisplayedOn = null;
			UnknownSettings = new Dictionary<string, string>();

			if (ConfigurationManager.AppSettings["CheckForUpdateInterval"] != null)
			{
				// If the value does not parse, TryParse writes 0 into the field, so the 1440
				// default is kept only when the key is absent.
				double.TryParse(ConfigurationManager.AppSettings["CheckForUpdateInterval"], out _checkForUpdateInterval);
			}
		}

		/// <summary>
		/// Gets or sets the current Bridge database connection string.
		/// </summary>
		/// <value>
		/// The current Bridge database connection string.
		/// </value>
		[DataMember(Order = 1)]
		public string BridgeDatabaseConnectionString { get; set; }

		/// <summary>
		/// Gets or sets the client data folder.
		/// This is where the client server is located or on which to create the client files. 
		/// </summary>
		/// <value>
		/// A string specifying a full path.
		/// </value>
		[DataMember(Order = 2)]
		public string ClientDataFolder { get; set; }

		/// <summary>
		/// Gets or sets the logged-in user ID.
		/// </summary>
		[DataMember(Order = 3)]
		public string CurrentUserId { get; set; }

		/// <summary>
		/// Gets or sets the maintenance expiry due message displayed on.
		/// </summary>
		/// <value>
		/// The date and time the maintenance expiry due message displayed.
		/// </value>
		[DataMember(Order = 4)]
		public DateTime? MaintenanceExpiryDueMsgDisplayedOn { get; set; }

		/// <summary>
		/// Gets or sets the maintenance expired message displayed on.
		/// </summary>
		/// <value>
		/// The date and time the maintenance expired message displayed.
		/// </value>
		[DataMember(Order = 5)]
		public DateTime? MaintenanceExpiredMsgDisplayedOn { get; set; }

		/// <summary>
		/// Gets the check for update interval.
		/// This interval is defined for the auto checking of updates.
		/// </summary>
		/// <value>
		/// Interval in minutes.
		/// </value>
		public double CheckForUpdateInterval
		{
			// This property is not a DataMember, so it is never persisted and always comes from
			// app config.
			get
			{
				return _checkForUpdateInterval;
			}
		}
		
		/// <summary>
		/// Gets or sets the unknown settings.
		/// </summary>
		/// <remarks>
		/// This property stores any settings that cannot be assigned to a public property.
		/// </remarks>
		/// <value>
		/// The unknown settings if there's any.
		/// </value>
		[DataMember(Order = 6)]
		public Dictionary<string, string> UnknownSettings { get; set; }

		#region IExtensibleDataObject Members

		/// <summary>
		/// Gets or sets the structure that contains the unknown elements.
		/// </summary>
		/// <value>
		/// The extension data object.
		/// </value>
		ExtensionDataObject IExtensibleDataObject.ExtensionData { get; set; }
		#endregion

		/// <summary>
		/// Saves a setting using the specified key.
		/// </summary>
		/// <remarks>
		/// Some settings may not be required to be recorded to a public property. This method stores 
		/// all settings as a dictionary. 
		/// </remarks>
		/// <param name="key">The unique key of this setting.</param>
		/// <param name="value">value to be saved.</param>
		public void Save(string key, string value)
		{
			// The setter is public and can be given null, so the dictionary is recreated here
			// rather than assumed.
			if (UnknownSettings == null)
				UnknownSettings = new Dictionary<string, string>();
			// Remove then Add overwrites an existing key instead of throwing on duplicates. A null
			// key throws ArgumentNullException from the dictionary.
			if (UnknownSettings.ContainsKey(key))
				UnknownSettings.Remove(key);
			UnknownSettings.Add(key, value);
		}

		/// <summary>
		/// Gets the setting value identified by the specified key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns>the specific setting value.</returns>
		public string Get(string key)
		{
			// A missing key and a stored empty value both return an empty string, so callers
			// cannot tell them apart.
			if (UnknownSettings != null && UnknownSettings.ContainsKey(key))
				return UnknownSettings[key];
			return string.Empty;
		}

		#region DeserializationCallBack Methods

		/// <summary>
		/// Called when deserializing this settings.
		/// </summary>
		/// <param name="context">The streaming context.</param>
		[OnDeserializing]
		internal void OnDeserializingMethod(StreamingContext context)
		{
			// DataContractSerializer does not run the constructor, so the defaults it sets are
			// reapplied here before members are read.
			UnknownSettings = new Dictionary<string, string>();
			// The interval is not serialized, so without this reset a deserialized instance would
			// hold 0 instead of the config or default value.
			_checkForUpdateInterval = 1440.0;

			if (ConfigurationManager.AppSettings["CheckForUpdateInterval"] != null)
			{
				double.TryParse(ConfigurationManager.AppSettings["CheckForUpdateInterval"], out _checkForUpdateInterval);
			}
		}
		#endregion

	}
}
