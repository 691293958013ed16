/*
 * Holds one process-wide session object that the bridge's screens share, reached through Instance,
 * which creates it under a lock on first use. Bridge must be assigned before Load, since Load
 * builds the item field schema from Bridge.Estimate. User preferences (assignment view, item
 * detail, takeoff source for auto-assignment) are fetched from the preference service for the
 * current user on first read and cached in fields. Load and ReloadSettings clear those caches, and
 * Close and ReloadSettings write them back through SavePreferences. Close also drops the settings
 * and preference service, so the next access resolves them again from the service locator.
 */
using System;
using System.Linq;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.TakeoffInterface;
using renlaVio.Bridge.Common;
using CommonServiceLocator;
using ColumnInfo = renlaVio.Bridge.Core.Model.ColumnInfo;

namespace renlaVio.Bridge.Core
{
    /// <summary>
    /// A session exists for as long as an Estimate System is running and the connection
    /// is established. The session be considered the 'context' for bridge.
    /// The key attributes of the session will be the Estimate File Path/Connection String that is running, current bridge etc.
    /// </summary>
    public sealed class BridgeContext
    {
        /// <summary>
        /// The lock guards only the creation of the single instance; no other member of the class
        /// takes it.
        /// </summary>
        static readonly object LockThis = new object();
        private static BridgeContext _instance;
        private IBridgeSettings _bridgeSettings;
        private IBridgePreferenceService _bridgePreferenceService;
        private AssignmentViewSetting _assignmentViewSetting;
        private ItemDetailPref _itemDetailPref;
        private BridgrenlaVioProject _tkoSourceForAutoAssignment;
        private IEstimatingEngineFactory _estimateFactory;
        private ITakeoffEngineFactory _takeoffEngineFactory;

        // Filter Takeoff Objects in Review Page
        private bool? _canFilterTakeoffObject;

        private BridgeContext()
        {
            // Every instance starts with a fresh BridgeEvent, and Close replaces it again.
            BridgeEvent = new BridgeEvent();
        }

        public static BridgeContext Instance
        {
            get
            {
                lock (LockThis)
                {
                    // The null check runs inside the lock, so two threads reading Instance at once
                    // cannot each create an instance.
                    if (_instance == null)
                        _instance = new BridgeContext();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Close swaps in a new instance, so flags set during one session do not carry into the
        /// next.
        /// </summary>
        public BridgeEvent BridgeEvent { get; set; }

        /// <summary>
        /// Static, so it is shared by the whole process and is not reset by Load or Close.
        /// </summary>
        public static bool IsDatabaseSchemaAltered { get; set; }


        public Model.Bridge Bridge { get; set; }

        /// <summary>
        /// True once a Bridge model has been assigned. Close does not clear Bridge, so this stays
        /// true after Close.
        /// </summary>
        public bool IsProjectLoaded
        {
            get
            {
                return Bridge != null;
            }
        }

        public IBridgePreferenceService BridgePreferenceService
        {
            get
            {
                // Resolved from the service locator on first access. Close sets the field back to
                // null, so the next access resolves it again.
                if (_bridgePreferenceService == null)
                    _bridgePreferenceService = ServiceLocatorHelper.Instance.BridgePreferenceService;

                return _bridgePreferenceService;
            }
        }

        public IBridgeSettings BridgeSettings
        {
            get
            {
                if (_bridgeSettings == null)
                {
                    _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
                }

                return _bridgeSettings;
            }
        }

        public AssignmentViewSetting AssignmentViewSetting
        {
            get
            {
                // Fetched once for the current user id and then cached. Load and ReloadSettings
                // null the cache, so the next read fetches again.
                return _assignmentViewSetting ??
                    (_assignmentViewSetting = BridgePreferenceService.GetAssignmentViewSettings(BridgeSettings.CurrentUserId));
            }
        }

        public ItemDetailPref ItemDetailPref
        {
            get
            {
                return _itemDetailPref ??
                    (_itemDetailPref = BridgePreferenceService.GetItemDetailPref(BridgeSettings.CurrentUserId));
            }
        }

        public BridgrenlaVioProject TkoSourceForAutoAssignment
        {
            get
            {
                // Same lazy fetch as above. A null result is not cached, so each read calls the
                // service again until it returns a value or one is set.
                return _tkoSourceForAutoAssignment ??
                   (_tkoSourceForAutoAssignment = BridgePreferenceService.GetTkoSourceForAutoAssignment(BridgeSettings.CurrentUserId));
            }

            set
            {
                // A value set here is written to storage only by SavePreferences, on Close or
                // ReloadSettings.
                _tkoSourceForAutoAssignment = value;
            }
        }

        /// <summary>
        /// The takeoff project that an assignment shortcut is processed from, and the project used
        /// when no takeoff project is involved. After a submission the review list builds its
        /// resource key from their project id. Nothing in this tree sets them yet.
        /// </summary>
        public BridgrenlaVioProject TkoSourceForAssignmentShortCutProcessing { get; set; }

        public BridgrenlaVioProject NonTkoSourceForAssignmentShortCutProcessing { get; set; }

        /// <summary>
        /// Resolves any services not yet held, clears the preference service, rebuilds the item
        /// field schema and drops cached preferences. Bridge must be non-null, because the schema
        /// load dereferences Bridge.Estimate.
        /// </summary>
        public void Load()
        {
            if (_bridgeSettings == null)
            {
                _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
            }

            if (_estimateFactory == null)
            {
                _estimateFactory = ServiceLocator.Current.GetInstance<IEstimatingEngineFactory>();
            }

            if (_takeoffEngineFactory == null)
            {
                _takeoffEngineFactory = ServiceLocator.Current.GetInstance<ITakeoffEngineFactory>();
            }

            if (_bridgePreferenceService == null)
                _bridgePreferenceService = ServiceLocatorHelper.Instance.BridgePreferenceService;

            // Clear runs before the cached fields are nulled, so the reads that follow go back to
            // the service for fresh values.
            _bridgePreferenceService.Clear();

            LoadItemFieldSchemaCollection();

            // With these nulled, the next read of each property fetches it again for the current
            // user.
            _assignmentViewSetting = null;
            _tkoSourceForAutoAssignment = null;
            _itemDetailPref = null;
        }

        /// <summary>
        /// Rebuilds column widths without resetting services or cached preferences, unlike Load.
        /// </summary>
        public void RefreshItemFieldSchemaCollection()
        {
            LoadItemFieldSchemaCollection();
        }

        /// <summary>
        /// Reads the estimate's field schema, sets each field's width from the user's saved column
        /// width, and stores the collection on Bridge. Uses _bridgeSettings directly, so Load must
        /// have resolved it first.
        /// </summary>
        private void LoadItemFieldSchemaCollection()
        {
            var schemaCollection = Bridge.Estimate.GetItemFieldSchemaCollection();

            foreach (var fieldInfo in schemaCollection)
            {
                var colWidthPref = _bridgeSettings.User.AssignmentPreference.GetItemColumnWidthPref(fieldInfo.FieldName);

                // A saved width is used only when it exceeds 1. A missing pref, or a value of 1 or
                // less, falls back to 120: a saved 0.5 gives 120, a saved 200 gives 200.
                if (colWidthPref != null && colWidthPref.Value > 1)
                {
                    fieldInfo.Width = colWidthPref.Value;
                }
                else
                {
                    fieldInfo.Width = 120d;
                }
            }

            Bridge.ItemFieldSchemaCollection = schemaCollection;
        }

        /// <summary>
        /// error stays empty unless the estimate context's Close sets it. Preferences are saved
        /// only when an estimate context exists.
        /// </summary>
        public void Close(Action<string> reportStatus, bool openEstimateAtSource, out string error)
        {
            error = string.Empty;

            if (Bridge != null && Bridge.Estimate.EstimateContext != null)
            {
                Bridge.Estimate.EstimateContext.Close(reportStatus, openEstimateAtSource, out error);
                // Saving comes before the settings and preference service are nulled below. Done
                // after that, SavePreferences would resolve new instances from the service
                // locator.
                SavePreferences();
            }

            // Only the schema is dropped; the Bridge model itself is kept.
            if (Bridge != null)
                Bridge.ItemFieldSchemaCollection = null;
            _bridgeSettings = null;
            _canFilterTakeoffObject = null;
            _bridgePreferenceService = null;
            BridgeEvent = new BridgeEvent(); // 'Forgets' previous bridge events.
        }

        public void ReloadSettings()
        {
            SavePreferences();
            BridgePreferenceService.Clear();

            _assignmentViewSetting = null;
            _tkoSourceForAutoAssignment = null;
            _itemDetailPref = null;
        }

        /// <summary>
        /// Finds the engine whose id matches the estimate's system id and returns its name, with
        /// two ids mapped to "Sage". Returns empty when no engine matches. _estimateFactory is set
        /// only in Load, so Load must have run first.
        /// </summary>
        public string GetEstimateSystemCompany()
        {
            var est = _estimateFactory.GetAllEstimatingEngines().FirstOrDefault(a => a.Id == Bridge.Estimate.EstSystemId);

            if (est != null)
            {
                string returnedCompanyName = est.Name;
                // Comparison ignores case, so an id of "pecom" or "sagesql" also maps to "Sage".
                if (string.Equals("PECom", est.Id, StringComparison.InvariantCultureIgnoreCase) || string.Equals("SAGESQL", est.Id, StringComparison.InvariantCultureIgnoreCase))
                {
                    returnedCompanyName = "Sage";
                }

                return returnedCompanyName;
            }

            return string.Empty;
        }

        //Filter Takeoff Objects in Review Page
        public bool CanFilterTakeoffObject()
        {
            // Once computed, the answer is cached until Close resets it.
            if (_canFilterTakeoffObject.HasValue) return _canFilterTakeoffObject.Value;

            // With no takeoff projects it returns false without caching, so a later call checks
            // again once projects exist.
            if (Bridge.TakeoffProjectCollection == null || !Bridge.TakeoffProjectCollection.Any()) return false;

            // Only the first takeoff project's context decides the answer.
            var tkoProjectContext = Bridge.TakeoffProjectCollection.FirstOrDefault().TakeoffProjectContext;
            _canFilterTakeoffObject = tkoProjectContext.CanFilterTakeoffObject();

            return _canFilterTakeoffObject.Value;
        }

        /// <summary>
        /// Returns the first takeoff project's system id, or null when there are none. The result
        /// is not cached.
        /// </summary>
        public string GetCurrentTkoSystemId()
        {
            if (Bridge.TakeoffProjectCollection == null || !Bridge.TakeoffProjectCollection.Any()) return null;

            return Bridge.TakeoffProjectCollection.FirstOrDefault().TkoSystemId;
        }

        /// <summary>
        /// Does nothing without a loaded Bridge. Reading the properties here fetches any preference
        /// not yet cached, so all three are saved even if none was read during the session.
        /// </summary>
        private void SavePreferences()
        {
            if (Bridge == null) return;

            BridgePreferenceService.SaveAssignmentViewSettings(BridgeSettings.CurrentUserId, AssignmentViewSetting);
            BridgePreferenceService.SaveItemDetailPref(BridgeSettings.CurrentUserId, ItemDetailPref);

            // A null auto-assignment source is skipped, not saved.
            if (TkoSourceForAutoAssignment != null)
                BridgePreferenceService.SaveTkoSourceForAutoAssignment(BridgeSettings.CurrentUserId, TkoSourceForAutoAssignment);
        }
    }

    /// <summary>
    /// Bridge Event is used to share information across user-controls in bridge.
    /// </summary>
    public class BridgeEvent
    {
        /// <summary>
        /// Shared between user controls. Close resets it to false by replacing the whole
        /// BridgeEvent.
        /// </summary>
        public bool OnLoadingAssignmentForReview { get; set; }
    }
}
