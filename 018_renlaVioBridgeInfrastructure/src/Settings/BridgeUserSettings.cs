/*
 * Holds one user's preferences for the bridge application as a data contract that is written and
 * read with member order fixed from 1 to 35. The constructor and the OnDeserializing callback both
 * seed defaults, because a deserialized object does not run the constructor. Members missing from
 * a stored file therefore keep these seeded values. Save and Get keep free-form string pairs in
 * UnknownSettings, which is serialized with everything else. The extension data holds elements the
 * contract does not recognise, so they survive being read and written again.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using renlaVio.Bridge.Common;

#endregion

namespace renlaVio.Bridge.Infrastructure.Settings
{
	/// <summary>
	/// Only members marked DataMember are serialized. Their Order values set the element sequence,
	/// so a new member needs the next unused number rather than a reused one.
	/// </summary>
	[DataContract]
	public class BridgeUserSettings : IExtensibleDataObject, ICache
	{
		#region Private fields
		/// <summary>
		/// Stays null until the property getter first creates it, so read this field only through
		/// RecentBridgeList.
		/// </summary>
		private ICollection<RecentBridge> _recentBridgeList;
		/// <summary>
		/// The serializer fills this with elements it could not map to a member, and writes them
		/// back out when the object is saved again.
		/// </summary>
		private ExtensionDataObject _serializationData;
		private ICollection<AssignmentListingConfiguration> _assignmentListingViewOptionCollection;

		#endregion
		#region Constructor

		/// <summary>
		/// Seeds the defaults for a newly created settings object. OnDeserializingMethod repeats
		/// these for a loaded one, so a new default belongs in both places.
		/// </summary>
		public BridgeUserSettings()
		{
			BackupPreference = new BackupPreference();
			UIPreference = new UIPreference();
			AssignmentPreference = new AssignmentPreference();
			AssignmentPreference.GenerateAllAssignmentsInFullAuto = false;
			AssignmentPreference.GenerateSingleAssignmentOnlyInFullAuto = true;
			AssignmentPreference.ResourceTypeInManualMode = ResourceType.Item;
			AssignmentPreference.CreateMultiplePassObjectsForItemTakeoff = false;
			AssignmentPreference.CreateMultiplePassObjectsForAssemblyTakeoff = false;
			AssignmentPreference.MergeMeasurementsByProjectInItemTakeoff = true;
			AssignmentPreference.MergeMeasurementsByProjectInAssemblyTakeoff = true;
			AssignmentPreference.LimitPassCountForItemTakeoff = false;
			AssignmentPreference.LimitPassCountForAssemblyTakeoff = false;
			// New objects start with a limit of 100 passes for each takeoff type, and limiting is
			// off by default.
			AssignmentPreference.MaxPassForItemTakeoff_V2 = 100;
			AssignmentPreference.MaxPassForAssemblyTakeoff_V2 = 100;
            
			ShowWarningOnUnSavedBridgeAssignmentExit = true;
			ShowWarningOnDeleteBridge = true;
			ShowWarningOnInvalidNodeSelection = true;
			ShowWarningForUnSavedPass = true;
			ShowWarningForSelectAtTakeoffDefaults = true;
			ShowNotificationWindow = true;
			ShowWarningonClosingBridgewithRedCloseButton = true;
			ShowWarningforItemDetailTruncationInFullAuto = true;
			ShowWarningforItemDetailTruncationInManualMode = true;
			ShowWarningForOnetimeItemMapping = true;
			ShowWarningforDeletedPass = true;
			UnknownSettings = new Dictionary<string, string>();
			AutoChangeCodePreferenceCollection = new AutoChangeCodePreferenceCollection();
			QuickAccessToolBarItemCollection = new List<BarItemInfo>();
			QuickAccessToolBarShowBelow = true;
			IsRibbonMinimized = false;
		    ShowWarningForMultipleSecondaryMeasurementsWithSameDesc = true;
		}
		#endregion

		#region Public properties
		[DataMember(Order = 1)]
		public string BridgeDatabaseConnectionString { get; set; }

		[DataMember(Order = 2)]
		public string ClientDataFolder { get; set; }

		[DataMember(Order = 3)]
		public bool PromptForUserIdAtStartUp { get; set; }

		[DataMember(Order = 4)]
		public BackupPreference BackupPreference { get; set; }

		[DataMember(Order = 5)]
		public UIPreference UIPreference { get; set; }

		[DataMember(Order = 6)]
		public AssignmentPreference AssignmentPreference { get; set; }

		[DataMember(Order = 7)]
		public string LastAccessedBridgeId { get; set; }

		[DataMember(Order = 8)]
		public bool ShowWarningOnUnSavedBridgeAssignmentExit { get; set; }

		[DataMember(Order = 9)]
		public bool ShowWarningOnDeleteBridge { get; set; }

		[DataMember(Order = 10)]
		public bool ShowWarningOnInvalidNodeSelection { get; set; }

		[DataMember(Order = 11)]
		public bool ShowWarningForUnSavedPass { get; set; }

		[DataMember(Order = 12)]
		public ICollection<RecentBridge> RecentBridgeList
		{
			// Creates an empty collection on first read, so callers never get null. This holds
			// even after the setter assigns null or a stored file omits the member.
			get { return _recentBridgeList ?? (_recentBridgeList = new Collection<RecentBridge>()); }
			set { _recentBridgeList = value; }
		}

		[DataMember(Order = 13)]
		public ICollection<AssignmentListingConfiguration> AssignmentListingViewOptionCollection
		{
			// Same lazy creation as RecentBridgeList: a null value is replaced by an empty
			// collection when the property is read.
			get { return _assignmentListingViewOptionCollection ?? (_assignmentListingViewOptionCollection = new Collection<AssignmentListingConfiguration>()); }
			set { _assignmentListingViewOptionCollection = value; }
		}

		[DataMember(Order = 14)]
		public ResourcrenlaVioDisplayHierarchy ImportAssignmentHistoryDisplayHierarchy { get; set; }

		[DataMember(Order = 15)]
		public ResourcrenlaVioDisplayHierarchy ExportAssignmentHistoryDisplayHierarchy { get; set; }

		[DataMember(Order = 16)]
		public bool ShowWarningForSelectAtTakeoffDefaults { get; set; }

		[DataMember(Order = 17)]
		public bool ShowNotificationWindow { get; set; }

		[DataMember(Order = 18)]
		public DateTime? NewsLetterDisplayedOn { get; set; }
		
		[DataMember(Order = 19)]
		public DateTime? NotificationWindowDisplayedOn { get; set; }

		/// <summary>
		/// Backing store for Save and Get. Because it is a data member, values written through Save
		/// are persisted with the rest of the settings.
		/// </summary>
		[DataMember(Order = 20)]
		public Dictionary<string, string> UnknownSettings { get; set; }

		[DataMember(Order = 21)]
		public string EstimatingSourcePreference { get; set; }

		[DataMember(Order = 22)]
		public string BridgeListingEstSourcePreference { get; set; }

		[DataMember(Order = 23)]
		public bool ShowWarningonClosingBridgewithRedCloseButton { get; set; }

		[DataMember(Order = 24)]
		public string TkoSourcePreference { get; set; }
		
		[DataMember(Order = 25)]
		public string LastUsedAssignmentHistoryCatalogIdInCreateBridgeScreen { get; set; }
		
		[DataMember(Order = 26)]
		public string LastUsedAssignmentHistoryCatalogIdInHistoryScreen { get; set; }

		[DataMember(Order = 27)]
		public bool ShowWarningforItemDetailTruncationInFullAuto { get; set; }

		[DataMember(Order = 28)]
		public bool ShowWarningforItemDetailTruncationInManualMode { get; set; }

		[DataMember(Order = 29)]
		public bool ShowWarningforDeletedPass { get; set; }

		[DataMember(Order = 30)]
		public AutoChangeCodePreferenceCollection AutoChangeCodePreferenceCollection { get; set; }

		[DataMember(Order = 31)]
		public List<BarItemInfo> QuickAccessToolBarItemCollection { get; set; }

		[DataMember(Order = 32)]
		public bool QuickAccessToolBarShowBelow { get; set; }

		[DataMember(Order = 33)]
		public bool IsRibbonMinimized { get; set; }

		[DataMember(Order = 34)]
		public bool ShowWarningForMultipleSecondaryMeasurementsWithSameDesc { get; set; }

		[DataMember(Order = 35)]
		public bool ShowWarningForOnetimeItemMapping { get; set; }
		#endregion

		#region Public methods
		/// <summary>
		/// Implemented explicitly, so this is reachable only through the interface that the
		/// serializer uses.
		/// </summary>
		ExtensionDataObject IExtensibleDataObject.ExtensionData
		{
			get { return _serializationData; }
			set { _serializationData = value; }
		}

		/// <summary>
		/// Runs before any member is read from the stream, because DataContractSerializer skips the
		/// constructor. Without it, members absent from an older file would be false or null
		/// instead of their defaults. Values that are present in the stream overwrite what is set
		/// here.
		/// </summary>
		[OnDeserializing]
		internal void OnDeserializingMethod(StreamingContext context)
		{
			UnknownSettings = new Dictionary<string, string>();
			BackupPreference = new BackupPreference();
			UIPreference = new UIPreference();
			AssignmentPreference = new AssignmentPreference();
			AssignmentPreference.GenerateSingleAssignmentOnlyInFullAuto = true;
			AssignmentPreference.GenerateAllAssignmentsInFullAuto = false;
			AssignmentPreference.CreateMultiplePassObjectsForItemTakeoff = false;
			AssignmentPreference.CreateMultiplePassObjectsForAssemblyTakeoff = false;
			AssignmentPreference.MergeMeasurementsByProjectInItemTakeoff = true;
			AssignmentPreference.MergeMeasurementsByProjectInAssemblyTakeoff = true;
			// Here the pass limits are seeded with 500, while the constructor uses 100. A loaded
			// object whose file lacks these members therefore ends up with 500.
			AssignmentPreference.MaxPassForItemTakeoff_V2 = 500;
			AssignmentPreference.MaxPassForAssemblyTakeoff_V2 = 500;
			AssignmentPreference.LimitPassCountForItemTakeoff = false;
			AssignmentPreference.LimitPassCountForAssemblyTakeoff = false;
			ShowWarningOnUnSavedBridgeAssignmentExit = true;
			ShowWarningOnDeleteBridge = true;
			ShowWarningOnInvalidNodeSelection = true;
			ShowWarningForUnSavedPass = true;
			ShowWarningForSelectAtTakeoffDefaults = true;
			ShowNotificationWindow = true;
			ShowWarningonClosingBridgewithRedCloseButton = true;
			ShowWarningforItemDetailTruncationInFullAuto = true;
			ShowWarningforItemDetailTruncationInManualMode = true;
			ShowWarningForOnetimeItemMapping = true;
			ShowWarningforDeletedPass = true;
			AutoChangeCodePreferenceCollection = new AutoChangeCodePreferenceCollection();
			QuickAccessToolBarItemCollection = new List<BarItemInfo>();
			QuickAccessToolBarShowBelow = true;
			IsRibbonMinimized = false;
			ShowWarningForMultipleSecondaryMeasurementsWithSameDesc = true;
		}

		/// <summary>
		/// Stores or replaces a free-form value. The key is removed before Add because
		/// Dictionary.Add throws on a duplicate key. For example, Save("a","1") followed by
		/// Save("a","2") leaves only "2".
		/// </summary>
		public void Save(string key, string value)
		{
			// Guards against the dictionary having been set to null through the public setter or
			// by a stored file.
			if (UnknownSettings == null)
			{
				UnknownSettings = new Dictionary<string, string>();
			}
			if (UnknownSettings.ContainsKey(key))
			{
				UnknownSettings.Remove(key);
			}
			UnknownSettings.Add(key, value);
		}

		/// <summary>
		/// Looks up a value stored by Save. When the key is absent or the dictionary is null, it
		/// returns string.Empty rather than null.
		/// </summary>
		public string Get(string key)
		{
			if (UnknownSettings != null && UnknownSettings.ContainsKey(key))
			{
				return UnknownSettings[key];
			}
			return string.Empty;
		}
		#endregion
	}
}
