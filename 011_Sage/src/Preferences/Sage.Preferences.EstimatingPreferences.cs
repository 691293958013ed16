/*
 * Exposes the estimating application's user preferences as typed properties over a keyed settings
 * store inherited from BasePreferences, read and written through the base Get…Setting and
 * Set…Setting helpers. Each property pairs a data path with a key. Most use the shared settings
 * path. Grid, item-dialog, sort, totals-window and last-data-source values use per-instance paths,
 * which the constructor rewrites for this settings id before anything else runs. Construction then
 * seeds the text styles and the expanded-totals flag where nothing is stored yet, and
 * ApplyDefaultValues clears the store and seeds again. A lazily built, lock-guarded Default
 * instance is the shared one, and a static method starts a one-time registry copy guarded by a
 * Workspace subkey marker.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using Microsoft.Win32;
using Sage.Configuration;
using DorriVia.Configuration;

#endregion

namespace Sage.Preferences
{
	/// <summary>
	/// Preferences of the estimating application.
	/// </summary>
	public sealed class EstimatingPreferences : BasePreferences
	{
		/// <summary>
		/// Guards lazy creation in Default, so concurrent first callers cannot each build an
		/// instance and overwrite the shared one.
		/// </summary>
		private static readonly object SyncRoot = new object();
		/// <summary>
		/// Null until Default is first read; after that it holds the shared instance, and nothing
		/// in this class sets it back to null.
		/// </summary>
		private static EstimatingPreferences defaultSettings;

		/// <summary>
		/// Static readonly rather than const because Color cannot be a compile-time constant; the
		/// three-argument FromArgb takes red, green and blue with full alpha. It is the fallback
		/// passed by IncompleteEntryColor when no color is stored.
		/// </summary>
		private static readonly Color DefaultIncompleteEntryColor = System.Drawing.Color.FromArgb(255, 0, 0);
		/// <summary>
		/// Fallback for WarningBackgroundColor, built the same way as the incomplete-entry color
		/// above.
		/// </summary>
		private static readonly Color DefaultWarningBackColor = System.Drawing.Color.FromArgb(255, 255, 64);
		/// <summary>
		/// The style defaults are comma-separated strings that the Setup…Text methods write
		/// verbatim, and only when the matching key is missing; this class never parses them. Each
		/// group of three gives a font, a background and a text color for one display style.
		/// </summary>
		const string ZeroDollarDefaultFont = "-13,0,0,0,700,255,0,0,0,3,2,1,34,Arial";
		const string ZeroDollarDefaultBackColor = "223,255,253";
		const string ZeroDollarDefaultTextColor = "0,0,0";
		/// <summary>
		/// Same font string as the zero-dollar group, so the lump sum and zero-dollar styles start
		/// out differing only in their two colors.
		/// </summary>
		const string LumpSumDefaultFont = "-13,0,0,0,700,255,0,0,0,3,2,1,34,Arial";
		const string LumpSumDefaultBackColor = "255,255,255";
		const string LumpSumDefaultTextColor = "0,0,128";
		/// <summary>
		/// Seeded by SetupBidHighlightText and read back through BidHighlightFontSampleText.
		/// </summary>
		const string BidHighlightDefaultFont = "-11,0,0,0,400,0,0,0,0,3,2,1,34,Arial";
		const string BidHighlightDefaultBackColor = "216,255,176";
		const string BidHighlightDefaultTextColor = "0,0,0";
		/// <summary>
		/// Seeded by SetupExcludedItemText and read back through ExcludedItemFontSampleText.
		/// </summary>
		const string ExcludedItemDefaultFont = "-11,0,0,0,400,0,0,1,0,0,0,0,0,Arial";
		const string ExcludedItemDefaultBackColor = "235,235,235";
		const string ExcludedItemDefaultTextColor = "128,128,128";
		/// <summary>
		/// The stored keys for this group use the "VarHelp" prefix, not "VariableHelp", so search
		/// for that prefix when tracing these values.
		/// </summary>
		const string VariableHelpDefaultFont = "-10,0,0,0,400,0,0,0,0,3,2,1,34,Arial";
		const string VariableHelpDefaultBackColor = "255,255,128";
		const string VariableHelpDefaultTextColor = "0,0,0";

		#region construction

		/// <summary>
		/// Field initializers run before the base constructor, so these relative names exist when
		/// the constructor body passes each one by ref to ConvertDataPath, which may replace it
		/// with a path tied to this instance's key set. readonly still allows that because the
		/// assignment happens inside the constructor.
		/// </summary>
		private readonly string gridDataPath = "Grid";
		private readonly string itemDialogDataPath = "ItemDialog";
		private readonly string sortDataPath = "Sort";
		/// <summary>
		/// Holds SkipTotalsCheck, the totals dock state, grid position, most recent estimate and
		/// show-controls flag; the slash-separated text is the form before conversion.
		/// </summary>
		private readonly string totalsWindows = "Settings/Totals Window";
		/// <summary>
		/// Holds integers whose key names come from callers of GetLastDataSource and
		/// SetLastDataSource rather than from constants here.
		/// </summary>
		private readonly string dataSourceWindows = "Settings/LastDataSource";

		/// <summary>
		/// Default constructor.
		/// </summary>
		public EstimatingPreferences()
			: base(EstSettingsKey.Estimating)
		{
			// SettingsId is read only after the base constructor has run with
			// EstSettingsKey.Estimating, and the resulting key set name is shared by all five path
			// conversions below.
			string keyName = BasePreferencesHelper.GetKeyValueSetName(SettingsId);
			// Every per-instance path must be converted before SetupDefaults runs, because
			// SetupDefaults reads gridDataPath through Contains and the ShowExpandedTotals setter.
			// Seeding first would check and write the unconverted path.
			DataRegistryBuilder.ConvertDataPath(keyName, ref gridDataPath);
			DataRegistryBuilder.ConvertDataPath(keyName, ref itemDialogDataPath);
			DataRegistryBuilder.ConvertDataPath(keyName, ref sortDataPath);
			DataRegistryBuilder.ConvertDataPath(keyName, ref totalsWindows);
			DataRegistryBuilder.ConvertDataPath(keyName, ref dataSourceWindows);

			// Only keys that are not yet stored are written here, so building a second instance or
			// reading Default again does not overwrite anything the user saved.
			SetupDefaults();
		}

		#endregion

		#region Public Properties (better place)

		/// <summary>
		/// Retrieves the default singleton instance.
		/// </summary>
		/// <value>The default singleton instance.</value>
		public static EstimatingPreferences Default
		{
			// Every read takes the lock, not only the first. That keeps creation single without
			// double-checked locking, at the cost of one lock per access.
			get
			{
				lock (SyncRoot)
				{
					// The constructor converts paths and seeds defaults, so the first read of
					// Default can write to the settings store.
					if (defaultSettings == null)
					{
						defaultSettings = new EstimatingPreferences();
					}

					// Returned while still holding the lock; every later call gets this same
					// reference.
					return defaultSettings;
				}
			}
		}
		#endregion

		#region Preferences

		/// <summary>
		/// Gets or sets a value that indicates whether to show the totals confirmation message box.
		/// </summary>
		/// <value>
		/// <c>true</c> if skip totals confirmation message box; otherwise, <c>false</c>.
		/// </value>
		public bool SkipTotalsCheck
		{
			// Stored under the totals-window path, not the shared settings path, beside the other
			// totals values; true is the default passed when the key is missing.
			get { return GetBoolSetting(totalsWindows, "SkipTotalsCheck", true); }
			set { SetBoolSetting(totalsWindows, "SkipTotalsCheck", value); }
		}

		/// <summary>
		/// [Settings][Grid][Display Overline & Addon Totals]
		/// </summary>
		public bool ShowExpandedTotals
		{
			// The property name and the stored key differ ("ShowExpandedOverlineTotals" under the
			// grid path). No default is passed, but SetupDefaults stores true when the key is
			// missing, so a freshly constructed instance reads true until a value is saved.
			get { return GetBoolSetting(gridDataPath, "ShowExpandedOverlineTotals"); }
			set { SetBoolSetting(gridDataPath, "ShowExpandedOverlineTotals", value); }
		}

		/// <summary>
		/// [Settings][Grid][Display Overline Addon Totals]
		/// </summary>
		public bool ShowOverlineAddonTotals
		{
			// Uses the two-argument overload, so the value returned for a missing key is whatever
			// the base class supplies.
			get { return GetBoolSetting(gridDataPath, "ShowOverlineAddonTotals"); }
			set { SetBoolSetting(gridDataPath, "ShowOverlineAddonTotals", value); }
		}

		/// <summary>
		/// [Settings][Grid][Display Overline Grand Totals]
		/// </summary>
		public bool ShowOverlineGrandTotals
		{
			// Same grid path and two-argument pattern as ShowOverlineAddonTotals.
			get { return GetBoolSetting(gridDataPath, "ShowOverlineGrandTotals"); }
			set { SetBoolSetting(gridDataPath, "ShowOverlineGrandTotals", value); }
		}

		/// <summary>
		/// [Settings][Grid][Show Overline Descriptions]
		/// </summary>
		public bool ShowOverlineDescription
		{
			// The stored key contains spaces and must be written exactly as it appears here in
			// both accessors; the default passed is true.
			get { return GetBoolSetting(gridDataPath, "Show Overline Descriptions", true); }
			set { SetBoolSetting(gridDataPath, "Show Overline Descriptions", value); }
		}

		/// <summary>
		/// [Settings][Grid][Start Expanded]
		/// </summary>
		public bool StartExpanded
		{
			// Grid path with true as the default, so the grid opens expanded until the user stores
			// false.
			get { return GetBoolSetting(gridDataPath, "StartExpanded", true); }
			set { SetBoolSetting(gridDataPath, "StartExpanded", value); }
		}

		/// <summary>
		/// [Settings][Warning Background Color]
		/// </summary>
		public ColorSettings WarningBackgroundColor
		{
			// Goes through GetColorSettings rather than a string setting, with the static
			// DefaultWarningBackColor passed as the default when nothing is stored.
			get { return GetColorSettings(BasePreferencesHelper.SettingsDataPath, "WarningBkgdColor", DefaultWarningBackColor); }
			set { SetColorSettings(BasePreferencesHelper.SettingsDataPath, "WarningBkgdColor", value); }
		}

		/// <summary>
		/// [Settings][Show Grand Total in Status]
		/// </summary>
		public bool ShowGrandTotal
		{
			// Default true when the key is missing.
			get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "ShowGrandTotalInStatus", true); }
			set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "ShowGrandTotalInStatus", value); }
		}

		/// <summary>
		/// [Settings][Open Estimate on Start]
		/// </summary>
		public bool OpenEstimateOnStart
		{
			// The property name and the key differ: the value is stored as "OpenMRU", and true is
			// the default.
			get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "OpenMRU", true); }
			set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "OpenMRU", value); }
		}

		/// <summary>
		/// [Settings][Round Addons before Totaling]
		/// </summary>
		public bool RoundAddonsBeforeTotal
		{
			// Default true when nothing is stored.
			get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "RoundAddonsBeforeTotaling", true); }
			set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "RoundAddonsBeforeTotaling", value); }
		}

		/// <summary>
		/// [Settings][Stop Scan Sub Names]
		/// </summary>
		public bool ScanStopOnSubName
		{
			// Default true when nothing is stored.
			get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "ScanStopOnSubName", true); }
			set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "ScanStopOnSubName", value); }
		}

		/// <summary>
		/// [Settings][No Recalc Message]
		/// </summary>
		public bool NoRecalcMessage
		{
			// Two-argument overload; the missing-key result comes from the base class.
			get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "NoRecalcMessage"); }
			set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "NoRecalcMessage", value); }
		}

		/// <summary>
		/// [Settings][Open Last Used Seq]
		/// </summary>
		public bool OpenLastUsedSeq
		{
			get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "OpenLastUsedSeq"); }
			set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "OpenLastUsedSeq", value); }
		}

		/// <summary>
		/// [Settings][Allow All Phases on Item Dialog]
		/// </summary>
		public bool AllowAllPhasesOnItemDialog
		{
			get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "AllowAllPhasesOnItemDialog"); }
			set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "AllowAllPhasesOnItemDialog", value); }
		}

		/// <summary>
		/// [Settings][Open Lists Expanded]
		/// This option is not used in the application... it shows "default" in the options. In the Production estimating options, this property always returned false.
		/// </summary>
		public bool OpenListsExpanded
		{
			get { return false; }
			set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "OpenListsExpanded", false); }
		}

		/// <summary>
		/// [Settings][Pass Audit Grid Orientation]
		/// </summary>
		public bool PassAuditGridOrientation
		{
			// Two-argument overload on the shared settings path.
			get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "PassAuditGridOrientation"); }
			set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "PassAuditGridOrientation", value); }
		}

		/// <summary>
		/// [Settings][Estimate Specific Layouts]
		/// </summary>
		public bool EstimateSpecificLayouts
		{
			// Two-argument overload on the shared settings path.
			get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "EstimateSpecificLayouts"); }
			set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "EstimateSpecificLayouts", value); }
		}

        /// <summary>
        /// [Settings][Include Add New Item Row In Estimate Grid]
        /// </summary>
        public bool IncludeAddNewItem
        {
            // Two-argument overload on the shared settings path.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "IncludeAddNewItem"); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "IncludeAddNewItem", value); }
        }

        /// <summary>
        /// [Settings][Incomplete Entry Color]
        /// </summary>
        public ColorSettings IncompleteEntryColor
        {
            // Paired with DefaultIncompleteEntryColor, which is returned through GetColorSettings
            // when no color has been stored.
            get { return GetColorSettings(BasePreferencesHelper.SettingsDataPath, "IncompleteEntryColor", DefaultIncompleteEntryColor); }
            set { SetColorSettings(BasePreferencesHelper.SettingsDataPath, "IncompleteEntryColor", value); }
        }

        /// <summary>
        /// [Settings][Use Minorities and Women Owning Business Enterprises]
        /// </summary>
        public bool IsUsingMinoritiesAndWomenOwningBusinessEnterprises
        {
            // The property name is spelled out, but the stored key is "IsUsingMWBE", and true is
            // the default.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "IsUsingMWBE", true); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "IsUsingMWBE", value); }
        }

        /// <summary>
        /// [Settings][Item Takeoff Proportions]
        /// </summary>
        public string ItemTakeoffProportions
        {
            // Passes String.Empty explicitly, so a missing key reads as an empty string.
            // AssemblyTakeoffProportions, by contrast, relies on the two-argument overload.
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "ItemTakeoffProportions", String.Empty); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "ItemTakeoffProportions", value); }
        }


        #endregion

        #region Job Cost Preferences

        /// <summary>
        /// [Job Cost][Job Cost Add Phase Warn]
        /// </summary>
        public bool JobCostAddPhaseWarn
        {
            // Despite the region name, every job cost value lives on the shared settings path;
            // only the "JobCost" key prefix keeps them apart from other settings.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostAddPhaseWarn", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostAddPhaseWarn", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Reference Number]
        /// </summary>
        public int JobCostReferenceNumber
        {
            // Two-argument int overload, so the missing-key value comes from the base class.
            get { return GetIntSetting(BasePreferencesHelper.SettingsDataPath, "JobCostReferenceNumber"); }
            set { SetIntSetting(BasePreferencesHelper.SettingsDataPath, "JobCostReferenceNumber", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Transaction Desc]
        /// </summary>
        public string JobCostTransactionDesc
        {
            // Two-argument string overload on the shared settings path.
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostTransactionDesc"); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostTransactionDesc", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Use JC Number]
        /// </summary>
        public bool JobCostUseJCNumber
        {
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostUseJCNumber", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostUseJCNumber", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Use JC Desc]
        /// </summary>
        public bool JobCostUseJCDesc
        {
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostUseJCDesc", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostUseJCDesc", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Proposal WBS Location 1]
        /// </summary>
        public string JobCostProposalWbsLocation1
        {
            // Proposal locations are kept in numbered pairs, and their descriptions sit under
            // separate keys with a "Desc" infix.
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostProposalWbsLocation1"); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostProposalWbsLocation1", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Proposal WBS Location 2]
        /// </summary>
        public string JobCostProposalWbsLocation2
        {
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostProposalWbsLocation2"); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostProposalWbsLocation2", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Proposal WBS Location Desc 1]
        /// </summary>
        public string JobCostProposalWbsLocationDesc1
        {
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostProposalWbsLocationDesc1"); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostProposalWbsLocationDesc1", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Proposal WBS Location Desc 2]
        /// </summary>
        public string JobCostProposalWbsLocationDesc2
        {
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostProposalWbsLocationDesc2"); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostProposalWbsLocationDesc2", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Change Order WBS Location 1]
        /// </summary>
        public string JobCostChangeOrderWbsLocation1
        {
            // Change order locations follow the same numbered-pair pattern as the proposal
            // locations.
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostChangeOrderWbsLocation1"); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostChangeOrderWbsLocation1", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Change Order WBS Location 2]
        /// </summary>
        public string JobCostChangeOrderWbsLocation2
        {
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostChangeOrderWbsLocation2"); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostChangeOrderWbsLocation2", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost CO Non-Allocatable Add-on WBS Loc 1]
        /// </summary>
        public string JobCostCONonAllocatableAddonWbsLoc1
        {
            // The property spells out NonAllocatable, but the stored key abbreviates it as
            // "NonAlloc". Renaming the key rather than the property would leave values saved under
            // the old key unread.
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostCONonAllocAddonWbsLoc1"); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostCONonAllocAddonWbsLoc1", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost CO Non-Allocatable Add-on WBS Loc 2]
        /// </summary>
        public string JobCostCONonAllocatableAddonWbsLoc2
        {
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostCONonAllocAddonWbsLoc2"); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostCONonAllocAddonWbsLoc2", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Change Order]
        /// </summary>
        public bool JobCostChangeOrder
        {
            // Explicit false default, as with the other job cost flags.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostChangeOrder", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostChangeOrder", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Round Quantities]
        /// </summary>
        public bool JobCostRoundQuantities
        {
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostRoundQuantities", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostRoundQuantities", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Allocate Addons]
        /// </summary>
        public bool JobCostAllocateAddons
        {
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostAllocateAddons", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostAllocateAddons", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Add Location]
        /// </summary>
        public bool JobCostAddLocation
        {
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostAddLocation", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostAddLocation", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Add Job Warn]
        /// </summary>
        public bool JobCostAddJobWarn
        {
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostAddJobWarn", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "JobCostAddJobWarn", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost Report Type]
        /// </summary>
        public int JobCostReportType
        {
            // Explicit 0 default when no report type is stored; the int is returned as stored,
            // with no range check.
            get { return GetIntSetting(BasePreferencesHelper.SettingsDataPath, "JobCostReportType", 0); }
            set { SetIntSetting(BasePreferencesHelper.SettingsDataPath, "JobCostReportType", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost WBS Location 1]
        /// </summary>
        public string JobCostWbsLocation1
        {
            // Two-argument string overload, as with the other job cost locations.
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostWbsLocation1"); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostWbsLocation1", value); }
        }

        /// <summary>
        /// [Job Cost][Job Cost WBS Location 2]
        /// </summary>
        public string JobCostWbsLocation2
        {
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostWbsLocation2"); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "JobCostWbsLocation2", value); }
        }
        #endregion

        #region Estimating Preferences

        /// <summary>
        /// [Settings][Default One-time Categories]
        /// </summary>
        public string DefaultOnetimeCategories
        {
            // Returns "LM" when no value is stored; the string comes back as stored, without being
            // split or checked here.
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "DefaultOneTimeCategories", "LM"); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "DefaultOneTimeCategories", value); }
        }


        /// <summary>
        /// [Settings][Assembly Takeoff Window Proportions]
        /// </summary>
        public string AssemblyTakeoffProportions
        {
            // Two-argument overload, unlike ItemTakeoffProportions, which passes an explicit
            // empty-string default.
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "AssemblyTakeoffProportions"); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "AssemblyTakeoffProportions", value); }
        }

        /// <summary>
        /// [Settings][Auto Add Phase Window]
        /// </summary>
        public bool AutoAddPhase
        {
            // The auto-add keys end in "Dialog" and some abbreviate, such as "AutoAddAsmDialog"
            // and "AutoAddFmlaDialog", so they do not match the property names.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "AutoAddPhaseDialog", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "AutoAddPhaseDialog", value); }
        }

        /// <summary>
        /// [Settings][Auto Add Assembly Dialog]
        /// </summary>
        public bool AutoAddAssembly
        {
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "AutoAddAsmDialog", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "AutoAddAsmDialog", value); }
        }

        /// <summary>
        /// [Settings][Auto Add Formula]
        /// </summary>
        public bool AutoAddFormula
        {
            // Stored as "AutoAddFmlaDialog"; default false.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "AutoAddFmlaDialog", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "AutoAddFmlaDialog", value); }
        }

        /// <summary>
        /// [Settings][Auto Add Sub]
        /// </summary>
        public bool AutoAddSub
        {
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "AutoAddSubDialog", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "AutoAddSubDialog", value); }
        }

        /// <summary>
        /// [Settings][Auto Add Rest]
        /// </summary>
        public bool AutoAddRest
        {
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "AutoAddRestDialog", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "AutoAddRestDialog", value); }
        }

        /// <summary>
        /// [Settings][Open Lists Expanded]
        /// </summary>
        public bool ExpandLists
        {
            // This property reads the stored "OpenListsExpanded" value; the getter of
            // OpenListsExpanded never consults storage.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "OpenListsExpanded"); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "OpenListsExpanded", value); }
        }

        /// <summary>
        /// [Settings][Best Fit All]
        /// </summary>
        public bool BestFitAll
        {
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "BestFitAll", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "BestFitAll", value); }
        }

        /// <summary>
        /// [Settings][Bid Grid Sort Column]
        /// </summary>
        public int BidGridSortCol
        {
            // Two-argument int overload; the column index is returned as stored, with no bounds
            // check here.
            get { return GetIntSetting(BasePreferencesHelper.SettingsDataPath, "BidGridSortCol"); }
            set { SetIntSetting(BasePreferencesHelper.SettingsDataPath, "BidGridSortCol", value); }
        }

        /// <summary>
        /// [Settings][Bid Grid Sort Ascending]
        /// </summary>
        public bool BidGridSortAscending
        {
            // Explicit false default, so a fresh store reports descending order.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "BidGridSortAscending", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "BidGridSortAscending", value); }
        }

        /// <summary>
        /// [Settings][Bill of Material Include Linked Items]
        /// </summary>
        public bool BillOfMaterialIncludeLinkedItems
        {
            // The stored key abbreviates Bill of Material as "BOM"; default false.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "BOMIncludeLinkedItems", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "BOMIncludeLinkedItems", value); }
        }

        /// <summary>
        /// [Settings][Bill of Material Combine Items]
        /// </summary>
        public bool BillOfMaterialCombineItems
        {
            // Also uses the "BOM" prefix, but through the two-argument overload.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "BOMCombineItems"); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "BOMCombineItems", value); }
        }

        /// <summary>
        /// [Settings][Write Zero Quantity Assembly Items]
        /// </summary>
        public bool WriteZeroQuantityAssemblyItems
        {
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "WriteZeroQuantityAssemblyItems", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "WriteZeroQuantityAssemblyItems", value); }
        }

        /// <summary>
        /// [Settings][Auto-Close Pass Audit]
        /// </summary>
        public bool AutoClosePassAudit
        {
            // The stored key contains spaces and a hyphen and must match exactly in both
            // accessors.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "Auto-Close Pass Audit"); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "Auto-Close Pass Audit", value); }
        }

        /// <summary>
        /// [Settings][Do Not Display Overline Addon Grand Total Amounts Warning]
        /// </summary>
        public bool DoNotDisplayOverlineAddonGrandTotalAmountsWarning
        {
            // The stored key uses "Dont" where the property says "DoNotDisplay".
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "DontDisplayOverlineAddonGrandTotalAmountsWarning"); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "DontDisplayOverlineAddonGrandTotalAmountsWarning", value); }
        }

        /// <summary>
        /// [Settings][Do Not Display Overline Addon Amounts Warning]
        /// </summary>
        public bool DoNotDisplayOverlineAddonAmountsWarning
        {
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "DontDisplayOverlineAddonAmountsWarning"); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "DontDisplayOverlineAddonAmountsWarning", value); }
        }

        /// <summary>
        /// [Settings][Enter Dimensions on Drop]
        /// </summary>
        public bool EnterDimensionsOnDrop
        {
            // Default true when nothing is stored.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "EnterDimensionsOnDrop", true); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "EnterDimensionsOnDrop", value); }
        }

        #endregion

        #region Item List Category Preferences

        /// <summary>
        /// [Item Dialog][Cat1 Default]
        /// </summary>
        public string Cat1Default
        {
            // The five category defaults are stored under the converted item-dialog path, one key
            // per slot from Cat1Default to Cat5Default, each through the two-argument string
            // overload.
            get { return GetStringSetting(itemDialogDataPath, "Cat1Default"); }
            set { SetStringSetting(itemDialogDataPath, "Cat1Default", value); }
        }

        /// <summary>
        /// [Item Dialog][Cat2 Default]
        /// </summary>
        public string Cat2Default
        {
            get { return GetStringSetting(itemDialogDataPath, "Cat2Default"); }
            set { SetStringSetting(itemDialogDataPath, "Cat2Default", value); }
        }

        /// <summary>
        /// [Item Dialog][Cat3 Default]
        /// </summary>
        public string Cat3Default
        {
            get { return GetStringSetting(itemDialogDataPath, "Cat3Default"); }
            set { SetStringSetting(itemDialogDataPath, "Cat3Default", value); }
        }

        /// <summary>
        /// [Item Dialog][Cat4 Default]
        /// </summary>
        public string Cat4Default
        {
            get { return GetStringSetting(itemDialogDataPath, "Cat4Default"); }
            set { SetStringSetting(itemDialogDataPath, "Cat4Default", value); }
        }

        /// <summary>
        /// [Item Dialog][Cat5 Default]
        /// </summary>
        public string Cat5Default
        {
            get { return GetStringSetting(itemDialogDataPath, "Cat5Default"); }
            set { SetStringSetting(itemDialogDataPath, "Cat5Default", value); }
        }
        #endregion

        #region CoreSystem Preferences

        /// <summary>
        /// [Settings][Confirm Change]
        /// </summary>
        public bool ConfirmChange
        {
            // Default true, so changes are confirmed until the user stores false.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "ConfirmChange", true); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "ConfirmChange", value); }
        }


        #endregion

        #region Development

        /// <summary>
        /// [Debug][Command Line]
        /// </summary>
        public string DebugCommandLine
        {
            // Debug values use DebugDataPath rather than the settings path, and a missing command
            // line reads as an empty string.
            get { return GetStringSetting(BasePreferencesHelper.DebugDataPath, "CmdLine", string.Empty); }
            set { SetStringSetting(BasePreferencesHelper.DebugDataPath, "CmdLine", value); }
        }

        /// <summary>
        /// [Debug][TraceFormulaCalcError]
        /// </summary>
        public bool DebugTraceFormulaCalcError
        {
            // Debug path, default false.
            get { return GetBoolSetting(BasePreferencesHelper.DebugDataPath, "TraceFormulaCalcError", false); }
            set { SetBoolSetting(BasePreferencesHelper.DebugDataPath, "TraceFormulaCalcError", value); }
        }

        /// <summary>
        /// [Debug][Edit Taken-Off Assemblies]
        /// </summary>
        public bool DebugEditTakenOffAssemblies
        {
            // The stored key writes "Takenoff" without the hyphen and capital letter used in the
            // property name.
            get { return GetBoolSetting(BasePreferencesHelper.DebugDataPath, "EditTakenoffAssemblies", false); }
            set { SetBoolSetting(BasePreferencesHelper.DebugDataPath, "EditTakenoffAssemblies", value); }
        }

        /// <summary>
        /// [Settings][Lump Sum Fonts and Colors]
        /// </summary>
        public TextSettings LumpSumFontSampleText
        {
            // Builds a fresh value from TextSettings.Empty and fills the three string parts from
            // separate keys. Nothing is parsed here, so the strings seeded by SetupLumpSumText
            // come back as written.
            get
            {
                TextSettings settings = TextSettings.Empty;
                settings.BackgroundColorName = GetStringSetting(BasePreferencesHelper.SettingsDataPath, "LumpSumBkgdColor");
                settings.FontName = GetStringSetting(BasePreferencesHelper.SettingsDataPath, "LumpSumFont");
                settings.ForegroundColorName = GetStringSetting(BasePreferencesHelper.SettingsDataPath, "LumpSumTextColor");
                return settings;
            }
            // Each part goes to its own key, in the order background, font, text color; the three
            // are not stored as one unit.
            set
            {
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "LumpSumBkgdColor", value.BackgroundColorName);
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "LumpSumFont", value.FontName);
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "LumpSumTextColor", value.ForegroundColorName);
            }
        }

        /// <summary>
        /// [Settings][Merge Audit]
        /// </summary>
        public bool MergeAudit
        {
            // Default true when nothing is stored.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "MergeAudit", true); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "MergeAudit", value); }
        }

        /// <summary>
        /// [Settings][ApplyFactorsAfterMerge]
        /// </summary>
        /// <remarks>
        /// When [ApplyFactorsAfterMerge] is not stored, the legacy [ApplyCityCostIndexAfterMerge] value is used,
        /// so that users don't have to set both after merging estimates.  This binds ApplyFactorsAfterMerge to legacy ApplyCityCostIndexAfterMerge
        /// </remarks>
        public bool ApplyFactorsAfterMerge
        {
            // Example: if only the legacy key holds true, apply is true and the new key is
            // missing, so the getter returns true. Once the setter stores false under the new key,
            // false is returned whatever the legacy key holds.
            get
            {
                var apply = GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "ApplyCityCostIndexAfterMerge", false);
                return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "ApplyFactorsAfterMerge", apply);
            }
            // Only the new key is written; the legacy ApplyCityCostIndexAfterMerge value is left
            // as it was.
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "ApplyFactorsAfterMerge", value); }
        }

        /// <summary>
        /// [Settings][Merge Clear Unit]
        /// </summary>
        public bool MergeClearUnit
        {
            // Default true when nothing is stored.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "MergeClearUnit", true); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "MergeClearUnit", value); }
        }

        /// <summary>
        /// [Settings][Merge Clear All Quantities]
        /// </summary>
        public bool MergeClearAllQuantities
        {
            // Default false, unlike MergeClearUnit and MergeClearQuantity, which default to true.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "MergeClearAllQuantities", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "MergeClearAllQuantities", value); }
        }

        /// <summary>
        /// [Settings][Merge Clear Quantity]
        /// </summary>
        public bool MergeClearQuantity
        {
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "MergeClearQuantity", true); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "MergeClearQuantity", value); }
        }

        /// <summary>
        /// [Settings][Zero Dollar Font and Color]
        /// </summary>
        public TextSettings ZeroDollarFontSampleText
        {
            // Same three-key pattern as the lump sum style, with the zero-dollar keys seeded by
            // SetupZeroDollarText.
            get
            {
                TextSettings settings = TextSettings.Empty;
                settings.BackgroundColorName = GetStringSetting(BasePreferencesHelper.SettingsDataPath, "ZeroDollarBkgdColor");
                settings.FontName = GetStringSetting(BasePreferencesHelper.SettingsDataPath, "ZeroDollarFont");
                settings.ForegroundColorName = GetStringSetting(BasePreferencesHelper.SettingsDataPath, "ZeroDollarTextColor");
                return settings;
            }
            // Writes the zero-dollar background, font and text color keys in turn.
            set
            {
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "ZeroDollarBkgdColor", value.BackgroundColorName);
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "ZeroDollarFont", value.FontName);
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "ZeroDollarTextColor", value.ForegroundColorName);
            }
        }

        /// <summary>
        /// [Settings][Bid Highlight Fonts and Colors]
        /// </summary>
        public TextSettings BidHighlightFontSampleText
        {
            // Reads the bid highlight keys that SetupBidHighlightText seeds when they are missing.
            get
            {
                TextSettings settings = TextSettings.Empty;
                settings.BackgroundColorName = GetStringSetting(BasePreferencesHelper.SettingsDataPath, "BidHighlightBkgdColor");
                settings.FontName = GetStringSetting(BasePreferencesHelper.SettingsDataPath, "BidHighlightFont");
                settings.ForegroundColorName = GetStringSetting(BasePreferencesHelper.SettingsDataPath, "BidHighlightTextColor");
                return settings;
            }
            // Writes the three bid highlight keys one after another.
            set
            {
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "BidHighlightBkgdColor", value.BackgroundColorName);
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "BidHighlightFont", value.FontName);
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "BidHighlightTextColor", value.ForegroundColorName);
            }
        }

        /// <summary>
        /// [Settings][Excluded Item Fonts and Colors]
        /// </summary>
        public TextSettings ExcludedItemFontSampleText
        {
            // Reads the excluded item keys that SetupExcludedItemText seeds when they are missing.
            get
            {
                TextSettings settings = TextSettings.Empty;
                settings.BackgroundColorName = GetStringSetting(BasePreferencesHelper.SettingsDataPath, "ExcludedItemBkgdColor");
                settings.FontName = GetStringSetting(BasePreferencesHelper.SettingsDataPath, "ExcludedItemFont");
                settings.ForegroundColorName = GetStringSetting(BasePreferencesHelper.SettingsDataPath, "ExcludedItemTextColor");
                return settings;
            }
            // Writes the three excluded item keys one after another.
            set
            {
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "ExcludedItemBkgdColor", value.BackgroundColorName);
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "ExcludedItemFont", value.FontName);
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "ExcludedItemTextColor", value.ForegroundColorName);
            }
        }

        /// <summary>
        /// [Settings][Var Help Fonts and Colors]
        /// </summary>
        public TextSettings VariableHelpFontSampleText
        {
            // Reads the "VarHelp" keys that SetupVarHelpText seeds when they are missing.
            get
            {
                TextSettings settings = TextSettings.Empty;
                settings.BackgroundColorName = GetStringSetting(BasePreferencesHelper.SettingsDataPath, "VarHelpBkgdColor");
                settings.FontName = GetStringSetting(BasePreferencesHelper.SettingsDataPath, "VarHelpFont");
                settings.ForegroundColorName = GetStringSetting(BasePreferencesHelper.SettingsDataPath, "VarHelpTextColor");
                return settings;
            }
            // Writes the three "VarHelp" keys one after another.
            set
            {
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "VarHelpBkgdColor", value.BackgroundColorName);
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "VarHelpFont", value.FontName);
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "VarHelpTextColor", value.ForegroundColorName);
            }
        }

        /// <summary>
        /// [Settings][Window Formula Dialog Proportions]
        /// </summary>
        public string WindowFormulaDialogProportions
        {
            // Two-argument string overload; the proportions text is stored and returned without
            // parsing.
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "WindowFormulaDialogProportions"); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "WindowFormulaDialogProportions", value); }
        }

        /// <summary>
        /// [Settings][Window Quick Takeoff]
        /// </summary>
        public int WindowQuickTakeoff
        {
            // Stored under sortDataPath, the same path that GetSortSequence and SetSortSequence
            // use, so GetSortSequence("WindowQuickTakeoff") reads this same value.
            get { return GetIntSetting(sortDataPath, "WindowQuickTakeoff", 0); }
            set { SetIntSetting(sortDataPath, "WindowQuickTakeoff", value); }
        }

        /// <summary>
        /// [Settings][Phase Suffix]
        /// </summary>
        public int PhaseSuffix
        {
            // Two-argument int overload on the shared settings path.
            get { return GetIntSetting(BasePreferencesHelper.SettingsDataPath, "PhaseSuffix"); }
            set { SetIntSetting(BasePreferencesHelper.SettingsDataPath, "PhaseSuffix", value); }
        }

        /// <summary>
        /// [Settings][RefreshLists]
        /// </summary>
        public bool RefreshLists
        {
            // Explicit false default.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "RefreshLists", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "RefreshLists", value); }
        }
        #endregion

        #region Totals Workbook

        /// <summary>
        /// [Settings][Totals Dock State]
        /// </summary>
        public int TotalsDockState
        {
            // The totals window values share the totals path. On a fresh store the dock state
            // reads 0, and the current cell and scroll origin both read row 1, column 1.
            get { return GetIntSetting(totalsWindows, "TotalsDockState", 0); }
            set { SetIntSetting(totalsWindows, "TotalsDockState", value); }
        }

        /// <summary>
        /// [Settings][TotalsGrid Current Col]
        /// </summary>
        public int TotalsGridCurrentCol
        {
            get { return GetIntSetting(totalsWindows, "TotalsGridCurrentCol", 1); }
            set { SetIntSetting(totalsWindows, "TotalsGridCurrentCol", value); }
        }

        /// <summary>
        /// [Settings][TotalsGrid Current Row]
        /// </summary>
        public int TotalsGridCurrentRow
        {
            get { return GetIntSetting(totalsWindows, "TotalsGridCurrentRow", 1); }
            set { SetIntSetting(totalsWindows, "TotalsGridCurrentRow", value); }
        }

        /// <summary>
        /// [Settings][TotalsGrid Scroll Col]
        /// </summary>
        public int TotalsGridScrollCol
        {
            get { return GetIntSetting(totalsWindows, "TotalsGridScrollCol", 1); }
            set { SetIntSetting(totalsWindows, "TotalsGridScrollCol", value); }
        }

        /// <summary>
        /// [Settings][Totals Grid Scroll Row]
        /// </summary>
        public int TotalsGridScrollRow
        {
            get { return GetIntSetting(totalsWindows, "TotalsGridScrollRow", 1); }
            set { SetIntSetting(totalsWindows, "TotalsGridScrollRow", value); }
        }

        /// <summary>
        /// [Totals Window][Totals Most Recent Estimate]
        /// </summary>
        public string TotalsMostRecentEstimate
        {
            // Two-argument string overload under the totals path.
            get { return GetStringSetting(totalsWindows, "TotalsMostRecentEstimate"); }
            set { SetStringSetting(totalsWindows, "TotalsMostRecentEstimate", value); }
        }

        /// <summary>
        /// [Totals Window][Totals Show Controls]
        /// </summary>
        public bool TotalsShowControls
        {
            // Default true when nothing is stored.
            get { return GetBoolSetting(totalsWindows, "TotalsShowControls", true); }
            set { SetBoolSetting(totalsWindows, "TotalsShowControls", value); }
        }
        #endregion

        #region Other Prefs

        /// <summary>
        /// [Settings][Scan Folder]
        /// </summary>
        public string ScanFolder
        {
            // Two-argument string overload; the folder text is returned as stored.
            get { return GetStringSetting(BasePreferencesHelper.SettingsDataPath, "ScanFolder"); }
            set { SetStringSetting(BasePreferencesHelper.SettingsDataPath, "ScanFolder", value); }
        }

        /// <summary>
        /// [Settings][DontRepriceManuallyAdjustedFactors]
        /// </summary>
        public bool LockManuallyAdjustedFactors
        {
            // Example: with "CciLockManuallyEnteredPrices" stored as true and the newer key
            // missing, the getter returns true. After the setter writes false to the newer key,
            // false wins.
            get
            {
                var lockFactors = GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "CciLockManuallyEnteredPrices", false);
                return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "DontRepriceManuallyAdjustedFactors", lockFactors);
            }
            // Writes only the newer key and leaves the older key untouched.
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "DontRepriceManuallyAdjustedFactors", value); }
        }

        /// <summary>
        /// [Settings][UseMDITabbedGroups]
        /// </summary>
        public bool UseMDITabbedGroups
        {
            // Default true when nothing is stored.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "UseMDITabbedGroups", true); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "UseMDITabbedGroups", value); }
        }

        /// <summary>
        /// [Settings][IncludeFormulasWhenExport]
        /// </summary>
        public bool IncludeFormulasWhenExport
        {
            // Explicit false default.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "IncludeFormulasWhenExport", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "IncludeFormulasWhenExport", value); }
        }

        /// <summary>
        /// [Settings][HighlightCurrentRow]
        /// </summary>
        public bool HighlightCurrentRow
        {
            // Explicit false default.
            get { return GetBoolSetting(BasePreferencesHelper.SettingsDataPath, "HighlightCurrentRow", false); }
            set { SetBoolSetting(BasePreferencesHelper.SettingsDataPath, "HighlightCurrentRow", value); }
        }

        /// <summary>
        /// Gets or sets the state in which the estimate tree opens.
        /// </summary>
        [System.ComponentModel.DefaultValue(OpenEstimateTreeState.LastUsedState)]
        public OpenEstimateTreeState OpenEstimateTreeState
        {
            // The DefaultValue attribute is metadata for designers and serializers; it does not
            // feed this getter, which does its own fallback below.
            get
            {
                int i = GetIntSetting(BasePreferencesHelper.SettingsDataPath, "OpenEstimateTreeState");
                // Example: a stored 99 that no enum member defines returns LastUsedState, so a bad
                // or unknown stored integer never reaches callers as an undefined enum value.
                return Enum.IsDefined(typeof(OpenEstimateTreeState), i)
                    ? (OpenEstimateTreeState)i
                    : OpenEstimateTreeState.LastUsedState;
            }
            // Writes the enum's integer value with no check; reading it back goes through the
            // IsDefined guard above.
            set { SetIntSetting(BasePreferencesHelper.SettingsDataPath, "OpenEstimateTreeState", (int)value); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Copies the registry settings, if needed, to the new storage settings.
        /// </summary>
        public static void CopyRegistrySettingsIfNeeded()
        {
            // Checks for a Workspace marker, creates that marker under the product key, then
            // starts the copy, all inside one RegistryHelper opened on the current-user hive.
            try
            {
                using (RegistryHelper registryHelper = new RegistryHelper(RegistryHive.CurrentUser))
                {
                    // When the marker already exists the method returns before opening any key, so
                    // repeated calls after the first successful one do nothing.
                    if (registryHelper.Exists(LibraryManager.ProductRegistryKeyItem("Workspace")))
                        return; // already copied.

					// Opened writable because CreateSubKey below needs write access to the product
					// key.
					using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(LibraryManager.ProductRegistryKey, true))
					{
						// A missing product key ends the method without creating the marker or
						// copying, so a later call will check again.
						if (regKey == null)
							return;

						// create the workspace subkey so that the settings are not copied again next time.
						using (regKey.CreateSubKey("Workspace"))
						{
						}
					}
                    
                    // This runs only after the marker exists, so if the copy throws, the next call
                    // sees the marker at the Exists check and returns without copying.
                    registryHelper.CopyRegistryWorkspaceSettings();
                }
            }
            catch (Exception e)
            {
                // throw; rethrows the same exception with its original stack trace, so callers
                // still see the failure.
                ExceptionHelper.IsCatchableExceptionType(e);
                throw;
            }
        }

        /// <summary>
        /// Clears the stored settings and sets up the default values again.
        /// </summary>
        public override void ApplyDefaultValues()
        {
            // Clear must run first, because SetupDefaults writes only missing keys. For example, a
            // user-changed LumpSumFont survives construction, but after Clear it is reseeded to
            // LumpSumDefaultFont.
            Clear();   // remove any stored settings in My Settings
            // After reseeding, only the style keys and the expanded-totals flag hold values; every
            // other property falls back to its getter default.
            SetupDefaults();
        }

        /// <summary>
        /// Gets the value of the setting named by the parameter
        /// </summary>
        /// <param name="keyName">Name of the setting</param>
        public int GetLastDataSource(string keyName)
        {
            // All last-data-source names share one path, and a name with nothing stored reads as
            // 0.
            return GetIntSetting(dataSourceWindows, keyName, 0);
        }

        /// <summary>
        /// Sets the value of the setting named by the parameter keyName
        /// </summary>
        public bool SetLastDataSource(string keyName, int value)
        {
            // Returns whatever SetIntSetting reports for the write.
            return SetIntSetting(dataSourceWindows, keyName, value);
        }

        /// <summary>
        /// Gets a setting value from the Sort data object
        /// </summary>
        /// <remarks>
        /// Retrieves the current sort order for a given sequence name
        /// </remarks>
        public int GetSortSequence(string name)
        {
            // A sequence name with nothing stored reads as 0. Names share the sort path with
            // WindowQuickTakeoff.
            return GetIntSetting(sortDataPath, name, 0);
        }

        /// <summary>
        /// Sets a setting value within the Sort data object.
        /// </summary>
        /// <remarks>
        /// Sets the sort order for a given sequence name.
        /// </remarks>
        public void SetSortSequence(string name, int value)
        {
            // The result of SetIntSetting is discarded here, unlike in SetLastDataSource, which
            // returns it.
            SetIntSetting(sortDataPath, name, value);
        }

        #endregion

        #region setup functions

        /// <summary>
        /// This runs on every construction and from ApplyDefaultValues. The text styles are written
        /// only when their keys are missing, so values the user has saved survive.
        /// ShowExpandedTotals is also guarded by Contains, so true is stored only when it is missing.
        /// </summary>
        private void SetupDefaults()
        {
            // Each style method touches only its own three keys, so their order does not change
            // the result.
            SetupVarHelpText();
            SetupZeroDollarText();
            SetupLumpSumText();
            SetupBidHighlightText();
            SetupExcludedItemText();
            // Like the style setup above, this is written only when no value is stored, so a
            // saved choice is kept when the object is constructed.
            if (!Contains(gridDataPath, "ShowExpandedOverlineTotals"))
                ShowExpandedTotals = true;
        }

        /// <summary>
        /// Each key is checked on its own. A store holding only a saved font gets the two missing
        /// colors filled in while the font stays.
        /// </summary>
        private void SetupVarHelpText()
        {
            if (!Contains(BasePreferencesHelper.SettingsDataPath, "VarHelpBkgdColor"))
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "VarHelpBkgdColor", VariableHelpDefaultBackColor);
            if (!Contains(BasePreferencesHelper.SettingsDataPath, "VarHelpFont"))
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "VarHelpFont", VariableHelpDefaultFont);
            if (!Contains(BasePreferencesHelper.SettingsDataPath, "VarHelpTextColor"))
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "VarHelpTextColor", VariableHelpDefaultTextColor);
        }

        /// <summary>
        /// Seeds each missing zero-dollar key from the ZeroDollarDefault constants and leaves
        /// stored keys alone.
        /// </summary>
        private void SetupZeroDollarText()
        {
            if (!Contains(BasePreferencesHelper.SettingsDataPath, "ZeroDollarBkgdColor"))
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "ZeroDollarBkgdColor", ZeroDollarDefaultBackColor);
            if (!Contains(BasePreferencesHelper.SettingsDataPath, "ZeroDollarFont"))
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "ZeroDollarFont", ZeroDollarDefaultFont);
            if (!Contains(BasePreferencesHelper.SettingsDataPath, "ZeroDollarTextColor"))
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "ZeroDollarTextColor", ZeroDollarDefaultTextColor);
        }

        /// <summary>
        /// Seeds each missing lump sum key from the LumpSumDefault constants and leaves stored keys
        /// alone.
        /// </summary>
        private void SetupLumpSumText()
        {
            if (!Contains(BasePreferencesHelper.SettingsDataPath, "LumpSumBkgdColor"))
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "LumpSumBkgdColor", LumpSumDefaultBackColor);
            if (!Contains(BasePreferencesHelper.SettingsDataPath, "LumpSumFont"))
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "LumpSumFont", LumpSumDefaultFont);
            if (!Contains(BasePreferencesHelper.SettingsDataPath, "LumpSumTextColor"))
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "LumpSumTextColor", LumpSumDefaultTextColor);
        }

        /// <summary>
        /// Seeds each missing bid highlight key from the BidHighlightDefault constants and leaves
        /// stored keys alone.
        /// </summary>
        private void SetupBidHighlightText()
        {
            if (!Contains(BasePreferencesHelper.SettingsDataPath, "BidHighlightBkgdColor"))
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "BidHighlightBkgdColor", BidHighlightDefaultBackColor);
            if (!Contains(BasePreferencesHelper.SettingsDataPath, "BidHighlightFont"))
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "BidHighlightFont", BidHighlightDefaultFont);
            if (!Contains(BasePreferencesHelper.SettingsDataPath, "BidHighlightTextColor"))
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "BidHighlightTextColor", BidHighlightDefaultTextColor);
        }

        /// <summary>
        /// Seeds each missing excluded item key from the ExcludedItemDefault constants and leaves
        /// stored keys alone.
        /// </summary>
        private void SetupExcludedItemText()
        {
            if (!Contains(BasePreferencesHelper.SettingsDataPath, "ExcludedItemBkgdColor"))
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "ExcludedItemBkgdColor", ExcludedItemDefaultBackColor);
            if (!Contains(BasePreferencesHelper.SettingsDataPath, "ExcludedItemFont"))
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "ExcludedItemFont", ExcludedItemDefaultFont);
            if (!Contains(BasePreferencesHelper.SettingsDataPath, "ExcludedItemTextColor"))
                SetStringSetting(BasePreferencesHelper.SettingsDataPath, "ExcludedItemTextColor", ExcludedItemDefaultTextColor);
        }

        #endregion
    }
}
