/*
 * Connects an estimate or standard database to one selectable job cost integration, loaded by id,
 * and drives setup, log-on, list lookup, code validation, vendor import and estimate export
 * through it. Settings persist as XML in the database's general settings: LoadXML deserializes
 * them into jcInfo, and SaveXML writes them back when jcInfo reports pending changes. Before an
 * integration call FillSystemExchangeData copies jcInfo into the exchange object, and
 * EmptySystemExchangeData copies the results back afterwards. Log-ons are shared through a held
 * database record and a static Sessions map keyed by integration id and company name, while lists
 * and code formats are cached per company id.
 */
namespace DorriVia.JobCost
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Interop;

    using Sage.Configuration;
    using DorriVia.Catalog;
    using DorriVia.Data;
    using DorriVia.Diagnostics;
    using DorriVia.JobCost.Resources;
    using DorriVia.JobCost.ViewModels;
    using DorriVia.JobCost.Views;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Sage.Platform.EventLogging;

    /// <summary>
    /// The main plug-in class for the Job Cost system.
    /// </summary>
    public sealed class EstimatingJobCostPlugin : IDisposable
    {
        // minimum index that doesn't collide with the wbs indexes
        public const int LocationIndex = -1;
        /// <summary>
        /// Each pseudo-column index is one below the previous: location -1, assembly -2, group
        /// phase -3, material class -4, model class -5, phase code -6, price code -7, subcontractor
        /// -8 and vendor -9. RetrieveEstimateInformation uses these as WbsDefinition ids next to
        /// the estimate's own WBS indexes, so a new pseudo-column must continue the chain below
        /// VendorNameIndex rather than reuse a value.
        /// </summary>
        public const int AssemblyIndex = LocationIndex - 1;
        public const int GroupPhaseIndex = AssemblyIndex - 1;
        public const int MaterialClassIndex = GroupPhaseIndex - 1;
        public const int ModelClassIndex = MaterialClassIndex - 1;
        public const int PhaseCodeIndex = ModelClassIndex - 1;
        public const int PriceCodeIndex = PhaseCodeIndex - 1;
        public const int SubcontractorNameIndex = PriceCodeIndex - 1;
        public const int VendorNameIndex = SubcontractorNameIndex - 1;

        /// <summary>
        /// Process-wide cache of shared log-ons, keyed by integration id and company display name.
        /// Entries are added in two places: GetSession, when the database holds a log-on record for
        /// the key, and AddLockedSessionToSessions, when a re-read record shows a lock time. A
        /// later entry for the same key replaces the earlier one, and no code in this class removes
        /// entries, so a cached session outlives the plugin instance that created it.
        /// </summary>
        private static readonly Dictionary<(Guid pluginId, string companyName), JobCostSession> Sessions = new Dictionary<(Guid pluginId, string companyName), JobCostSession>();

        /// <summary>
        /// Result of the first ValidateSetup call. It only counts once hasJobCostSetupBeenChecked
        /// is true; the IsJobCostSetupValid getter sets both on first read, and SetupJobCost forces
        /// both to true after a setup dialog that was not canceled, so later reads skip the
        /// integration's validation.
        /// </summary>
        private bool isJobCostSetupValid;
        private bool hasJobCostSetupBeenChecked;
        private bool disposed;
        /// <summary>
        /// Per-instance cache of category, cost code and job lists and of section formats, each
        /// keyed by company id. A null read means the entry is not loaded and triggers a fetch from
        /// the integration; ConditionallyCreateNewJob relies on this by storing null to drop the
        /// job list.
        /// </summary>
        private JobCostCache cache = new JobCostCache();
        /// <summary>
        /// Persisted job cost settings: selected integration, company, default categories and
        /// export history. LoadXML and Clear replace the whole object rather than editing it, so
        /// any reference to the old instance keeps the old values.
        /// </summary>
        private JobCostInfo jcInfo = new JobCostInfo();
        /// <summary>
        /// Metadata of the selected integration, NoneMetadata until one is selected.
        /// SelectJobCostSystem overwrites it with the loader's metadata, and LoadXML resets it
        /// before selecting, so it follows the loaded integration rather than the value last
        /// assigned through the property.
        /// </summary>
        private JobCostIntegrationMetadata metadata = JobCostIntegrationMetadata.NoneMetadata;
        /// <summary>
        /// Exchange object passed to every integration call. SetupJobCost, LogOn and DoStartExport
        /// replace it with the object the integration returns, which need not be a
        /// JobCostSetupData2; that is why proposal, budget and vendor-import fields are reached
        /// only after a type test. It also carries the window handle, user name, password and
        /// log-on flag, none of which FillSystemExchangeData overwrites.
        /// </summary>
        private JobCostSetupData systemExchangeData = new JobCostSetupData2();

        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the EstimatingJobCostPlugin class.
        /// </summary>
        public EstimatingJobCostPlugin()
        {
        }

        /// <summary>
        /// Initializes a new instance of the EstimatingJobCostPlugin class.
        /// </summary>
        /// <param name="connection">
        /// The connection information of the estimate or standard database to get the job cost definition from.
        /// </param>
        /// <exception cref="ArgumentException">
        /// Thrown when <paramref name="connection"/> does not specify either an estimate or standard db.
        /// </exception>
        public EstimatingJobCostPlugin(ConnectionInfo connection)
        {
            // Reads the settings XML from the database named by the connection and selects the
            // stored integration; read, parse or load failures surface as
            // JobCostIntegrationException.
            this.Initialize(connection);
        }

        /// <summary>
        /// Takes the settings XML from an already read entity instead of reading the database. No
        /// session is passed, so Initialize clears SecurityChecked and the plugin does not count as
        /// logged on until LogOn runs.
        /// </summary>
        public EstimatingJobCostPlugin(ConnectionInfo connectionInfo, GeneralSettingsInfoEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            this.Initialize(connectionInfo, entity.JobCostXml, null);
        }

        /// <summary>
        /// Uses the given XML and, when the session matches the stored integration and company,
        /// that session's user name and password; the rules are in Initialize.
        /// </summary>
        public EstimatingJobCostPlugin(ConnectionInfo connectionInfo, string jobCostXml, JobCostSession session)
        {
            this.Initialize(connectionInfo, jobCostXml, session);
        }
        #endregion Constructors and Destructor

        #region PublicProperties

        /// <summary>
        /// Reset to false at the start of each selection in SelectJobCostSystem and set to true
        /// just before it throws because the loader returned no integration for the id, so callers
        /// can tell a missing integration from other load failures.
        /// </summary>
        public bool IntegrationNotFound { get; set; }

        /// <summary>
        /// Gets the flag that indicates job cost categories are to be applied to estimate item 
        /// categories.
        /// </summary>
        public bool ApplyJobCostCategories
        {
            // Read from the exchange object, not from jcInfo, so it reflects what the setup dialog
            // requested; Commit clears it after the default categories have been written to the
            // items.
            get { return this.systemExchangeData.ApplyCategoriesToItems; }
        }

        /// <summary>
        /// Set to true only by SetupJobCost, when the dialog changed the company id on an estimate
        /// connection; this class never resets it, so clearing it after handling is up to the
        /// caller.
        /// </summary>
        public bool CompanyChanged { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this plugin class retrieves job list.
        /// </summary>
        public bool SupportJobList { get; private set; } = true;

        /// <summary>
        /// Builds a new snapshot on every read from the current selection and exchange data. It is
        /// not the entry held in Sessions, so changing it affects nothing here, and LoggedOn simply
        /// mirrors SecurityChecked at the moment of the read.
        /// </summary>
        public JobCostSession Session
        {
            get
            {
                return new JobCostSession
                {
                    PluginId = this.jcInfo.SelectedInterface,
                    CompanyName = this.jcInfo.CompanyDisplayName,
                    UserName = this.systemExchangeData.UserName,
                    Password = this.systemExchangeData.Password,
                    LoggedOn = this.systemExchangeData.SecurityChecked,
                    IsProject = this.jcInfo.IsProject,
                };
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this plugin class retrieves cost code list.
        /// </summary>
        public bool SupportCostCodeList { get; private set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether this plugin class implements the ShowCompanyWindow method.
        /// </summary>
        public bool SupportCompanyDisplay { get; private set; } = true;

        /// <summary>
        /// Set by the Initialize overloads. Commit, SaveXML, LoadXML and the export paths read it
        /// and cast it to the estimate or standard DB connection type each one needs.
        /// </summary>
        public ConnectionInfo ConnectionInfo { get; set; }

        public bool IsJobCostSystemDefined => JobCostIntegrationMetadata.IsRealIntegration(this.CurrentJobCostIntegrationMetadata);

        /// <summary>
        /// True only when a real integration is selected, jcInfo records a completed setup, and the
        /// setup data passes validation. The &amp;&amp; order means validation runs only when the
        /// first two hold, and its result is then cached for the life of the instance.
        /// </summary>
        public bool IsJobCostSystemConfigured => this.IsJobCostSystemDefined && this.jcInfo.InterfaceSetup && this.IsJobCostSetupValid;

        /// <summary>
        /// Advanced integrations are the ones that allow proposal, budget and change-order export,
        /// vendor import and job creation; the methods for those throw or return null otherwise.
        /// </summary>
        public bool IsAdvancedJobCostSystem => this.IsJobCostSystemDefined && this.CurrentJobCostInterface is IAdvancedJobCostIntegration;

        public JobCostIntegrationMetadata CurrentJobCostIntegrationMetadata
        {
            get => this.metadata;
            // Order matters here. The metadata is stored, SelectJobCostSystem loads the
            // integration and, when the id differs from jcInfo's selected interface, clears jcInfo
            // and the credentials, then EmptySystemExchangeData copies the exchange values back
            // into jcInfo. A null value selects NoneMetadata.
            set
            {
                this.metadata = value ?? JobCostIntegrationMetadata.NoneMetadata;
                this.SelectJobCostSystem(this.metadata.Id);
                this.EmptySystemExchangeData();
            }
        }

        /// <summary>
        /// The company display name, together with the selected integration id, is the key for
        /// shared log-on sessions, so changing it changes which session GetSession finds and
        /// whether a held log-on applies.
        /// </summary>
        public string CompanyName
        {
            get { return this.jcInfo.CompanyDisplayName; }
            set { this.jcInfo.CompanyDisplayName = value; }
        }

        /// <summary>
        /// Gets flag for calculate crew unit costs converted to crew units.
        /// </summary>
        public bool ConvertCrewUnits
        {
            // Copied into the export options after the export dialog in DoStartExport and
            // StartExportBudget, so it overrides whatever the integration's dialog returned for
            // crew units.
            get { return this.jcInfo.ConvertCrewUnits; }
            set { this.jcInfo.ConvertCrewUnits = value; }
        }

        public bool IsProject
        {
            get { return this.jcInfo.IsProject; }
            set { jcInfo.IsProject = value; }
        }

        /// <summary>
        /// Set by SelectJobCostSystem to whether the integration implements
        /// IJobCostIntegrationWindows, the interface the Show...Window methods need before they do
        /// anything.
        /// </summary>
        public bool SupportWindows { get; private set; }

        public IntPtr WindowHandle
        {
            // Stored on the exchange object, so when an integration call replaces that object the
            // handle becomes whatever the returned object carries.
            get => this.systemExchangeData.WindowHandle;
            set => this.systemExchangeData.WindowHandle = value;
        }
        #endregion Public Properties

        /// <summary>
        /// Null until SelectJobCostSystem loads an integration, and again after Dispose or after a
        /// failed load. LogOn, ValidateSetup, ShouldPad, Definitions and the list fetches call it
        /// without a null test, so they need an integration selected first.
        /// </summary>
        private IJobCostIntegration CurrentJobCostInterface { get; set; }

        private bool IsJobCostSetupValid
        {
            get
            {
                // Validates lazily on the first read; later reads return the stored result even if
                // the setup data changes, until SetupJobCost stores a new one.
                if (!this.hasJobCostSetupBeenChecked)
                {
                    this.isJobCostSetupValid = this.ValidateSetup();
                    this.hasJobCostSetupBeenChecked = true;
                }

                return this.isJobCostSetupValid;
            }
        }

        /// <summary>
        /// Recreates the cache whenever the field is null, so callers never see a null cache.
        /// </summary>
        private JobCostCache Cache => this.cache ?? (this.cache = new JobCostCache());

        public bool HasPendingChanges
        {
            get { return this.jcInfo.HasPendingChanges; }
        }

        /// <summary>
        /// Gets the maximum number of character for category field.
        /// </summary>
        public int MaxCategoryFieldSize
        {
            get
            {
                // With no integration the limit is 0; no id is shorter than 0, so the padding
                // loops leave every id unchanged.
                return this.CurrentJobCostInterface != null ? this.CurrentJobCostInterface.MaxCategorySize : 0;
            }
        }

        /// <summary>
        /// Gets the maximum number of character for cost code field.
        /// </summary>
        public int MaxCostCodeFieldSize
        {
            get
            {
                return this.CurrentJobCostInterface != null ? this.CurrentJobCostInterface.MaxCostCodeSize : 0;
            }
        }

        /// <summary>
        /// Gets the maximum number of character for job field.
        /// </summary>
        public int MaxJobFieldSize
        {
            get
            {
                return this.CurrentJobCostInterface != null ? this.CurrentJobCostInterface.MaxJobSize : 0;
            }
        }

        #region Public Methods
        /// <summary>
        /// Returns the shared log-on session for an integration and company. A cached entry is
        /// returned at once; otherwise a session is built on the estimate database connection and
        /// its stored log-on record is read.
        /// </summary>
        public static JobCostSession GetSession(Guid pluginId, string companyName)
        {
            if (!Sessions.TryGetValue((pluginId, companyName), out var session))
            {
                session = new JobCostSession(Database.SqlSessionInfo.EstimateDBConnectionInfo.ConnectionString, pluginId, companyName);
                var sharedSession = session.ReadLogOnInfo();
                // An empty plugin id in the record means nobody is logged on. The new session is
                // returned without caching, so each later call with the same key reads the
                // database again until a record has been written.
                if (sharedSession.PluginId == Guid.Empty)
                {
                    return session;
                }

                // A found record marks the session logged on and caches it under the session's own
                // PluginId and CompanyName.
                session.LoggedOn = true;
                Sessions[(session.PluginId, session.CompanyName)] = session;
            }

            return session;
        }
        /// <summary>
        /// Implements the Dispose method from the IDisposable interface.
        /// </summary>
        public void Dispose()
        {
            // Dispose may run more than once; only the first call closes the integration's session
            // and drops the integration, after which methods that use the integration need a new
            // selection.
            if (!this.disposed)
            {
                if (this.CurrentJobCostInterface != null)
                {
                    this.CurrentJobCostInterface.CloseSession();
                    this.CurrentJobCostInterface = null;
                }

                this.disposed = true;
            }
        }

        /// <summary>
        /// This method adds a reference to the 3rd party server.
        /// </summary>
        /// <exception cref="JobCostIntegrationException">
        /// The interface to a 3rd party job cost system.
        /// </exception>
        public void AddServerReference()
        {
            // Does nothing when no integration is selected. StartExport pairs it with
            // RemoveServerReference in a finally block, so each add is matched by one remove.
            this.CurrentJobCostInterface?.AddServerReference();
        }

        /// <summary>
        /// Removed a reference to a 3rd party system and shuts it down when reference count reaches 0.
        /// </summary>
        /// <exception cref="JobCostIntegrationException">
        /// The interface to a 3rd party job cost system.
        /// </exception>
        public void RemoveServerReference()
        {
            this.CurrentJobCostInterface?.RemoveServerReference();
        }

        /// <summary>
        /// Retrieves the default category value set on the Settings tab.
        /// </summary>
        /// <param name="category">The category to check.</param>
        public string GetDefaultCategoryValue(JobCostCategory category)
        {
            return this.jcInfo.GetDefaultCategoryValue(category);
        }

        /// <summary>
        /// Gets the information needed to logon to job cost system.
        /// </summary>
        public JobCostSession GetSession()
        {
            // Keys the shared session by jcInfo's selected interface and company display name, so
            // it gives the right session only after the settings have been loaded.
            return EstimatingJobCostPlugin.GetSession(this.jcInfo.SelectedInterface, this.jcInfo.CompanyDisplayName);
        }

        /// <summary>
        /// Initializes the plug-in from a connection.
        /// </summary>
        /// <param name="connection">
        /// The connection information of the estimate or standard database to get the job cost definition from.
        /// </param>
        /// <exception cref="ArgumentException">
        /// Thrown when <paramref name="connection"/> does not specify either an estimate or standard db.
        /// </exception>
        public void Initialize(ConnectionInfo connection)
        {
            // Must have a valid connection
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            this.ConnectionInfo = connection;

            // LoadXML may select and load the integration; FillSystemExchangeData then pushes the
            // loaded values into the exchange object. In the other order the exchange object would
            // carry the previous settings into the next integration call.
            this.LoadXML();
            this.FillSystemExchangeData();
        }

        /// <summary>
        /// Initalizes the job cost system information.
        /// </summary>
        /// <param name="connection">Database connection.</param>
        /// <param name="jobCostXml">Job Cost XML.</param>
        public void Initialize(ConnectionInfo connection, string jobCostXml, JobCostSession session)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            this.ConnectionInfo = connection;

            // Same order as the other overload: load and select first, then copy into the exchange
            // object, then apply the session.
            this.LoadXML(jobCostXml);
            this.FillSystemExchangeData();

            // Credentials are taken only from a session for the same integration and company. A
            // non-null but mismatched session leaves the current credentials and SecurityChecked
            // as they were.
            if (session != null && session.PluginId == this.jcInfo.SelectedInterface && session.CompanyName == this.jcInfo.CompanyDisplayName)
            {
                this.systemExchangeData.UserName = session.UserName;
                this.systemExchangeData.Password = session.Password;
            }

            // A null session means no log-on is known, so SecurityChecked is cleared and LogOn has
            // to establish one.
            if (session == null)
            {
                this.systemExchangeData.SecurityChecked = false;
            }
        }

        /// <summary>
        /// Replaces jcInfo with an empty object that selects no integration and has nothing
        /// pending, then refreshes the exchange object from it. User name, password and
        /// SecurityChecked are not touched here; SelectJobCostSystem clears those itself before
        /// calling Clear.
        /// </summary>
        public void Clear()
        {
            // make a new job cost info with clear values.
            this.jcInfo = new JobCostInfo { SelectedInterface = JobCostIntegrationMetadata.NoneSelectedId, HasPendingChanges = false };
            this.FillSystemExchangeData();
        }

        /// <summary>
        /// Commits the job cost definition to the database.
        /// </summary>
        public void Commit()
        {
            // Update default job cost categories of all the items                
            if (this.systemExchangeData.ApplyCategoriesToItems)
            {
                // Applying categories needs a database connection, so Commit throws before
                // changing or saving anything when none is set.
                if (this.ConnectionInfo == null)
                {
                    throw new InvalidOperationException(Strings.CommitConnectionNullMsg);
                }

                // The connection type picks both the entity and the service: estimate connections
                // use the estimate classes, and any other connection is cast to the standard DB
                // types. A connection of neither type fails at that cast inside the try and is
                // reported as JobCostIntegrationException.
                bool isEstimate = this.ConnectionInfo is EstimateConnectionInfo;

                var itemEntity = isEstimate ? new EstimateItemEntity() as ItemEntity : new StandardDBItemEntity();

                try
                {
                    // The entity only carries the five default categories from the exchange
                    // object; UpdateJobCostCategories receives them as the values to apply.
                    itemEntity.LaborCategory.JobCostCategory = this.systemExchangeData.DefaultLaborCategory;
                    itemEntity.MaterialCategory.JobCostCategory = this.systemExchangeData.DefaultMaterialCategory;
                    itemEntity.EquipmentCategory.JobCostCategory = this.systemExchangeData.DefaultEquipmentCategory;
                    itemEntity.SubcontractCategory.JobCostCategory = this.systemExchangeData.DefaultSubcontractorCategory;
                    itemEntity.OtherCategory.JobCostCategory = this.systemExchangeData.DefaultOtherCategory;

                    ItemService itemService;
                    if (isEstimate)
                    {
                        itemService = new EstimateItemService((EstimateConnectionInfo)this.ConnectionInfo);
                    }
                    else
                    {
                        itemService = new StandardDBItemService((StandardDBConnectionInfo)this.ConnectionInfo);
                    }

                    itemService.UpdateJobCostCategories(itemEntity);

                    // The request flag is cleared only after the update succeeds, so after a
                    // failed Commit the next Commit tries the update again.
                    this.systemExchangeData.ApplyCategoriesToItems = false;
                }
                catch (JobCostIntegrationException jcEx)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);
                    throw;
                }
                catch (Exception ex)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                    throw new JobCostIntegrationException(
                        string.Format(CultureInfo.CurrentCulture, Strings.JCInterfaceCommitFailedMsg, ex.Message), ex);
                }
            }

            // Vendor import runs only on a JobCostSetupData2 exchange object. StartImportVendors
            // throws when the integration is not advanced or not configured, and in that case the
            // flag stays set and SaveXML is not reached.
            if (this.systemExchangeData is JobCostSetupData2 v2 && v2.ImportVendorsIntoAddressBook)
            {
                this.StartImportVendors();
                v2.ImportVendorsIntoAddressBook = false;
            }

            // SaveXML writes only when jcInfo has pending changes; EmptySystemExchangeData marks
            // changes pending when either request flag was set during setup, so such a setup is
            // always saved here.
            this.SaveXML();
        }

        /// <summary>
        /// Reloads the job cost information from the database. Discards any unsaved changes.
        /// </summary>
        public void Refresh()
        {
            // Reloads settings from the database through ConnectionInfo, losing unsaved jcInfo
            // changes; a null ConnectionInfo throws ArgumentNullException.
            this.Initialize(this.ConnectionInfo);
        }

        /// <summary>
        /// Implements the work processor for the Setup button.
        /// </summary>
        public void SetupJobCost()
        {
            // Needs an integration selected but not yet configured, since this method is how
            // configuration happens.
            this.VerifyState(false);

            try
            {
                // pull out local code, no need to load from connection as it should already be loaded.
                this.FillSystemExchangeData();

                this.systemExchangeData.WindowHandle = this.WindowHandle;

                // Company id before the dialog, compared afterwards to detect a change of company.
                var companyId = this.systemExchangeData.CompanyId;

                // An invalid stored setup starts the dialog from scratch: no integration XML, no
                // company and no log-on.
                if (!this.IsJobCostSetupValid)
                {
                    this.systemExchangeData.JcXmlData = String.Empty;
                    this.systemExchangeData.CompanyDisplayName = string.Empty;
                    this.systemExchangeData.CompanyId = string.Empty;
                    this.systemExchangeData.SecurityChecked = false;
                }

                // Reloads the integration object. If the metadata id differs from jcInfo's
                // selected interface this also clears jcInfo and the credentials, so the dialog
                // starts empty for the new integration.
                this.SelectJobCostSystem(this.CurrentJobCostIntegrationMetadata.Id);

                // A lock time other than DateTime.MinValue means a shared log-on record is already
                // held, so the user counts as logged on without a prompt.
                var session = this.GetSession();
                var alreadyLogged = session.LockedAt != DateTime.MinValue;

                if (alreadyLogged)
                {
                    this.systemExchangeData.SecurityChecked = true;
                }

                // The shared session's credentials win over the exchange object's. Example: the
                // exchange data holds a user and password but the session has none, so both become
                // the session's empty values and SecurityChecked is cleared.
                if (this.systemExchangeData.UserName != session.UserName ||
                    this.systemExchangeData.Password != session.Password)
                {
                    this.systemExchangeData.UserName = session.UserName;
                    this.systemExchangeData.Password = session.Password;
                    this.systemExchangeData.SecurityChecked = false;
                }

                // Missing credentials never count as logged on, even when a shared lock was found
                // above.
                if (string.IsNullOrEmpty(this.systemExchangeData.UserName) ||
                    string.IsNullOrEmpty(this.systemExchangeData.Password))
                {
                    this.systemExchangeData.SecurityChecked = false;
                }
                
                // The integration returns the exchange object to use from now on, which may be a
                // new instance; every later line reads the returned one.
                this.systemExchangeData = this.CurrentJobCostInterface.SetupAccountingConnection(this.systemExchangeData);

                // On cancel jcInfo and the stored setup are left as they were, and SecurityChecked
                // is cleared so the next use must log on again.
                if (this.systemExchangeData.UserCanceled)
                {
                    this.systemExchangeData.UserCanceled = false;
                    this.systemExchangeData.SecurityChecked = false; // if the cm window was shown should force new login
                    return;
                }

                // since we need exceptions thrown out of this method including the JobCostIntegrationExceptions
                // we are explicit setting this values. I "think" it would work if we allowed the JobCostIntegrationExceptions
                // to go through the catch below since it the sets the value to false and rethrows any JCI exception.
                this.isJobCostSetupValid = true;
                this.hasJobCostSetupBeenChecked = true;

                // Only estimate connections report a company change, and a new company also needs
                // a new log-on.
                if (companyId != this.systemExchangeData.CompanyId && this.ConnectionInfo is EstimateConnectionInfo)
                {
                    this.CompanyChanged = true;
                    this.systemExchangeData.SecurityChecked = false;
                }

                // With no held log-on, the dialog's credentials are written and held as the shared
                // record, passing the earlier session's LockedAt, which is DateTime.MinValue on
                // this branch. AddLockedSessionToSessions then caches the session only if the
                // re-read record shows a lock time.
                if (!alreadyLogged)
                {
                    var sharedSession = new JobCostSession(Database.SqlSessionInfo.EstimateDBConnectionInfo.ConnectionString)
                    {
                        ApplicationName = AppDomain.CurrentDomain.FriendlyName,
                        PluginId = session.PluginId,
                        CompanyName = session.CompanyName,
                        UserName = this.systemExchangeData.UserName,
                        Password = this.systemExchangeData.Password
                    };

                    sharedSession.WriteAndHoldLogOnInfo(new LogOnInfo
                    {
                        PluginId = session.PluginId,
                        CompanyName = session.CompanyName,
                        UserName = this.systemExchangeData.UserName,
                        Password = this.systemExchangeData.Password,
                        LockedAt = session.LockedAt
                    });

                    AddLockedSessionToSessions(sharedSession);
                }
            }
            catch (JobCostIntegrationException jcEx)
            {
                // Integration exceptions are logged and rethrown as they are; any other exception
                // is logged and wrapped with the external-error message, so callers only need to
                // catch JobCostIntegrationException.
                EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);
                throw;
            }
            catch (Exception ex)
            {
                EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                throw new JobCostIntegrationException(string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, ex.Message), ex);
            }

            // Only interested in these two flags during the setup process and WPF App clears them out any way.
            if (this.systemExchangeData.UserCanceled == false &&
                this.systemExchangeData.ValidSetup)
            {
                // Reached only for a setup that was valid and not canceled: jcInfo is marked as
                // set up and receives the dialog's results. Otherwise the results stay only in the
                // exchange object, and the next FillSystemExchangeData overwrites the fields it
                // copies.
                this.jcInfo.InterfaceSetup = true;

                // Now load the XML data into our connection object.
                this.EmptySystemExchangeData();
            }
        }

        /// <summary>
        /// Retrieves the categories from the 3rd party Job Cost system.
        /// </summary>
        /// <returns>
        /// A list of 3rd party Job Cost system categories, or null when the log on failed.
        /// </returns>
        /// <exception cref="JobCostIntegrationException">
        /// A non-specific error occured in the job cost system.
        /// </exception>
        public IList<CategoryListData> CategoryList()
        {
            // Returns null, without calling the integration, when LogOn fails or is canceled.
            if (this.LogOn())
            {
                try
                {
                    var stopwatch = new Stopwatch();
                    stopwatch.Start();
                    this.FillSystemExchangeData();

                    // Lists are cached per company id; a cached list is returned as it is, already
                    // padded if padding applied when it was fetched.
                    var categoryList = this.Cache.CategoryList(this.systemExchangeData.CompanyId);

                    if (categoryList == null)
                    {
                        categoryList = this.CurrentJobCostInterface.CategoryList(this.systemExchangeData);

                        // When the company's format or the integration default right-justifies
                        // categories, each shorter id is left-padded with spaces to
                        // MaxCategoryFieldSize: with a size of 6, '12' becomes four spaces then
                        // '12'. Longer ids are kept as they are.
                        if (categoryList != null && ShouldPad(this.systemExchangeData.CompanyId, JobCostFormatFieldType.Category))
                        {
                            foreach (CategoryListData category in categoryList)
                            {
                                if (category.Id.Length < this.MaxCategoryFieldSize)
                                {
                                    category.Id = category.Id.PadLeft(this.MaxCategoryFieldSize);
                                }
                            }
                        }

                        // The list is cached even when null; a null entry reads as a miss, so the
                        // next call asks the integration again.
                        this.Cache.SetCategoryList(this.systemExchangeData.CompanyId, categoryList);
                    }

                    stopwatch.Stop();

                    return categoryList;
                }
                catch (JobCostIntegrationException jcEx)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);
                    throw;
                }
                catch (Exception ex)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                    throw new JobCostIntegrationException(
                        string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, ex.Message), ex);
                }
            }

            return null;
        }

        /// <summary>
        /// Retrieves the cost codes from the 3rd party Job Cost system.
        /// </summary>
        /// <returns>
        /// A list of 3rd party Job Cost system cost codes, or null when the log on failed.
        /// </returns>
        /// <exception cref="JobCostIntegrationException">
        /// A non-specific error occured in the job cost system.
        /// </exception>
        public IList<CostCodeListData> CostCodeList()
        {
            return this.CostCodeList(false);
        }

        /// <summary>
        /// Retrieves the cost codes from the 3rd party Job Cost system.
        /// </summary>
        /// <param name="forcePadding">
        /// Specifies whether the cost codes returned should be padded to the field length.
        /// </param>
        /// <returns>
        /// A list of 3rd party Job Cost system cost codes. Cost codes are padded to
        /// <see cref="MaxCostCodeFieldSize"/> length if <paramref name="forcePadding"/> is true.
        /// </returns>
        /// <exception cref="JobCostIntegrationException">
        /// A non-specific error occured in the job cost system.
        /// </exception>
        public IList<CostCodeListData> CostCodeList(bool forcePadding)
        {
            if (this.LogOn())
            {
                try
                {
                    this.FillSystemExchangeData();
                    var costCodeList = this.Cache.CostCodeList(this.systemExchangeData.CompanyId);
                    if (costCodeList == null)
                    {
                        // forcePadding only matters on a cache miss: a list already cached keeps
                        // the padding it got when first fetched, whatever a later call asks.
                        var pad = forcePadding || this.ShouldPad(this.systemExchangeData.CompanyId, JobCostFormatFieldType.CostCode);
                        costCodeList = this.CurrentJobCostInterface.CostCodeList(this.systemExchangeData);
                        // Ids are left-padded the same way as categories, to MaxCostCodeFieldSize,
                        // and the padded list is what gets cached.
                        if (costCodeList != null & pad)
                        {
                            foreach (CostCodeListData cost in costCodeList)
                            {
                                if (cost.Id.Length < this.MaxCostCodeFieldSize)
                                {
                                    cost.Id = cost.Id.PadLeft(this.MaxCostCodeFieldSize);
                                }
                            }
                        }

                        this.Cache.SetCostCodeList(this.systemExchangeData.CompanyId, costCodeList);
                    }

                    return costCodeList;
                }
                catch (JobCostIntegrationException jcEx)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);
                    throw;
                }
                catch (Exception ex)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                    throw new JobCostIntegrationException(
                        string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, ex.Message), ex);
                }
            }

            return null;
        }

        /// <summary>
        /// Retrieves the job names.
        /// </summary>
        public IList<JobListData> JobList()
        {
            if (this.LogOn())
            {
                try
                {
                    this.FillSystemExchangeData();
                    var jobList = this.Cache.JobList(this.systemExchangeData.CompanyId);
                    if (jobList == null)
                    {
                        jobList = this.CurrentJobCostInterface.JobList(this.systemExchangeData);

                        // Job ids are padded the same way, to MaxJobFieldSize.
                        if (jobList != null && ShouldPad(this.systemExchangeData.CompanyId, JobCostFormatFieldType.Job))
                        {
                            foreach (JobListData item in jobList)
                            {
                                if (item.Id.Length < this.MaxJobFieldSize)
                                {
                                    item.Id = item.Id.PadLeft(this.MaxJobFieldSize);
                                }
                            }
                        }

                        // ConditionallyCreateNewJob clears this entry after creating a job, so the
                        // next call fetches a list that includes it.
                        this.Cache.SetJobList(this.systemExchangeData.CompanyId, jobList);
                    }

                    return jobList;
                }
                catch (JobCostIntegrationException jcEx)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);
                    throw;
                }
                catch (Exception ex)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                    throw new JobCostIntegrationException(
                        string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, ex.Message), ex);
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Displays a window from the selected job cost integration to create a new category.
        /// </summary>
        /// <returns>The result of the window; otherwise an empty string.</returns>
        public string ShowCategoryWindow(string jobNumber, string initialCategory)
        {
            try
            {
                // For the ConstructionManagementId integration the short-circuit skips LogOn;
                // every other integration must log on first. Without window support, or after a
                // failed log-on, the method falls through and returns an empty string.
                if (this.CurrentJobCostInterface is IJobCostIntegrationWindows CI &&
                    (this.CurrentJobCostIntegrationMetadata.Id == JobCostIntegrationIdentifiers.ConstructionManagementId ||
                    this.LogOn()))
                {
                    return CI.ShowJobCostCategoryWindow(this.systemExchangeData, jobNumber, initialCategory);
                }
            }
            catch (JobCostIntegrationException jcEx)
            {
                // Only JobCostIntegrationException becomes an error box and an empty result; any
                // other exception reaches the caller.
                EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);
                System.Windows.MessageBox.Show(Strings.JobCostInterfaceError, Strings.JobCostInterfaceErrorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return string.Empty;
        }

        /// <summary>
        /// Displays a window from the selected job cost integration to create a new cost code.
        /// </summary>
        /// <returns>The result of the window; otherwise an empty string.</returns>
        public string ShowCostCodeWindow(string jobNumber, string initialCostCode)
        {
            try
            {
                // Unlike ShowCategoryWindow, this always requires LogOn, whatever the integration.
                if (this.CurrentJobCostInterface is IJobCostIntegrationWindows CI && this.LogOn())
                {
                    return CI.ShowJobCostCodeWindow(this.systemExchangeData, jobNumber, initialCostCode);
                }
            }
            catch (JobCostIntegrationException jcEx)
            {
                EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);
                System.Windows.MessageBox.Show(Strings.JobCostInterfaceError, Strings.JobCostInterfaceErrorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return string.Empty;
        }

        /// <summary>
        /// Displays a window from the selected job cost integration to create a new job.
        /// </summary>
        /// <returns>The result of the window; otherwise an empty string.</returns>
        public string ShowJobWindow()
        {
            try
            {
                if (this.CurrentJobCostInterface is IJobCostIntegrationWindows CI && this.LogOn())
                {
                    // The job window may change the project flag, which goes into jcInfo through
                    // IsProject; SaveXML then writes the settings if jcInfo reports pending
                    // changes.
                    var result = CI.ShowJobCostJobWindow(this.systemExchangeData);
                    this.IsProject = this.systemExchangeData.IsProject;
                    this.SaveXML();
                    return result;
                }
            }
            catch (JobCostIntegrationException jcEx)
            {
                EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);
                System.Windows.MessageBox.Show(Strings.JobCostInterfaceError, Strings.JobCostInterfaceErrorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return string.Empty;
        }

        /// <summary>
        /// Validates the given category.
        /// </summary>
        /// <param name="code">The category to validate.</param>
        public ValidationInfo ValidateCategory(string code)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            // The result starts as the raw code, so an empty or null code comes back unchanged and
            // marked valid without logging on.
            var info = new ValidationInfo { FormattedCode = code };
            if (!string.IsNullOrEmpty(code))
            {
                try
                {
                    if (this.LogOn())
                    {
                        this.FillSystemExchangeData();
                        // Section formats for the company, cached per company id. When the
                        // integration provides them, the code is formatted and checked locally
                        // against the category list; when it provides none, the integration
                        // validates the code itself.
                        JobCostSectionDefinitions definitions = this.Definitions(this.systemExchangeData.CompanyId);

                        if (definitions != null)
                        {
                            var jobCostFormatter = new JobCostFormatter(definitions);
                            // The formatter decides the state; any state other than ValidCode is
                            // returned without a list lookup, only padded below.
                            info = jobCostFormatter.FormatCode(code, JobCostFormatFieldType.Category);

                            if (info.State == ValidationState.ValidCode)
                            {
                                // CategoryList may serve the cached, padded list, so the candidate
                                // is padded by the same rule before the comparison.
                                var list = this.CategoryList();
                                var formattedCode = info.FormattedCode;

                                if (this.ShouldPad(this.systemExchangeData.CompanyId, JobCostFormatFieldType.Category))
                                {
                                    formattedCode = info.FormattedCode.PadLeft(this.MaxCategoryFieldSize);
                                }

                                // Lookup goes through the list's Contains and IndexOf with a new
                                // entry whose description is empty, so whether a code matches
                                // depends on how CategoryListData defines equality.
                                var categoryListData = new CategoryListData(formattedCode, string.Empty);
                                // A code that is well formed but unknown is only NotFound. The
                                // caller may still accept it.
                                if (!list.Contains(categoryListData))
                                {
                                    info.State = ValidationState.NotFound;
                                    info.Message = Strings.CategoryNotFound;
                                }
                                else
                                {
                                    // On a match the stored entry's Id is returned, so the caller
                                    // gets the exact form the list holds.
                                    info.FormattedCode = list[list.IndexOf(categoryListData)].Id;
                                }
                            }
                        }
                        else
                        {
                            var value = code;
                            if (!string.IsNullOrEmpty(code))
                            {
                                value = code.Trim();
                            }

                            // Without section formats the integration validates the trimmed code
                            // and supplies the state, message and formatted code.
                            info = this.CurrentJobCostInterface.ValidateCategory(this.systemExchangeData, value);
                        }

                        // Padding applies to both paths and to NotFound results. Repeating PadLeft
                        // to the same width changes nothing, so '   7' at width 4 stays '   7'.
                        if (!string.IsNullOrEmpty(info.FormattedCode) && this.ShouldPad(
                            this.systemExchangeData.CompanyId, JobCostFormatFieldType.Category))
                        {
                            info.FormattedCode = info.FormattedCode.PadLeft(this.MaxCategoryFieldSize);
                        }
                    }
                    else
                    {
                        // A failed or canceled logon turns any non-empty code into LogOnCanceled.
                        info.State = ValidationState.LogOnCanceled;
                    }
                }
                catch (JobCostIntegrationException jcEx)
                {
                    // Exceptions are logged; integration exceptions pass through and others are
                    // wrapped, so callers see only JobCostIntegrationException.
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);
                    throw;
                }
                catch (Exception ex)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                    throw new JobCostIntegrationException(
                        string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, ex.Message), ex);
                }
            }
            else
            {
                // An empty or null code is valid by definition, with no log-on and no integration
                // call.
                info.State = ValidationState.ValidCode;
            }

            stopwatch.Stop();

            return info;
        }

        /// <summary>
        /// Validates the given cost code.
        /// </summary>
        /// <param name="code">The cost code to validate.</param>
        public ValidationInfo ValidateCostCode(string code)
        {
            // Follows ValidateCategory step for step, using the cost code field type,
            // CostCodeList, MaxCostCodeFieldSize and the cost-code-not-found message.
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            var info = new ValidationInfo { FormattedCode = code };

            if (!string.IsNullOrEmpty(code))
            {
                try
                {
                    if (this.LogOn())
                    {
                        this.FillSystemExchangeData();

                        JobCostSectionDefinitions definitions = this.Definitions(this.systemExchangeData.CompanyId);

                        if (definitions != null)
                        {
                            var jobCostFormatter = new JobCostFormatter(definitions);
                            info = jobCostFormatter.FormatCode(code, JobCostFormatFieldType.CostCode);

                            if (info.State == ValidationState.ValidCode)
                            {
                                // The candidate is padded by the same ShouldPad rule that
                                // CostCodeList applies when it fetches without forced padding.
                                var list = this.CostCodeList();
                                var formattedCode = info.FormattedCode;

                                if (this.ShouldPad(this.systemExchangeData.CompanyId, JobCostFormatFieldType.CostCode))
                                {
                                    formattedCode = formattedCode.PadLeft(this.MaxCostCodeFieldSize);
                                }

                                var costCodeListData = new CostCodeListData(formattedCode, string.Empty, string.Empty);

                                if (!list.Contains(costCodeListData))
                                {
                                    info.State = ValidationState.NotFound;
                                    info.Message = Strings.CostCodeNotFound;
                                }
                                else
                                {
                                    info.FormattedCode = list[list.IndexOf(costCodeListData)].Id;
                                }
                            }
                        }
                        else
                        {
                            var value = code;
                            if (!string.IsNullOrEmpty(code))
                            {
                                value = code.Trim();
                            }

                            // Without section formats the integration validates the trimmed code.
                            info = this.CurrentJobCostInterface.ValidateCostCode(this.systemExchangeData, value);
                        }

                        if (!string.IsNullOrEmpty(info.FormattedCode) && this.ShouldPad(
                            this.systemExchangeData.CompanyId, JobCostFormatFieldType.CostCode))
                        {
                            info.FormattedCode = info.FormattedCode.PadLeft(this.MaxCostCodeFieldSize);
                        }
                    }
                    else
                    {
                        // A failed or canceled log-on marks the result LogOnCanceled, whatever the
                        // code.
                        info.State = ValidationState.LogOnCanceled;
                    }
                }
                catch (JobCostIntegrationException jcEx)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);
                    throw;
                }
                catch (Exception ex)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                    throw new JobCostIntegrationException(
                        string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, ex.Message), ex);
                }
            }
            else
            {
                info.State = ValidationState.ValidCode;
            }

            stopwatch.Stop();

            return info;
        }

        /// <summary>
        /// Validates the given job.
        /// </summary>
        /// <param name="code">The job to validate.</param>
        public ValidationInfo ValidateJob(string code)
        {
            // Same steps as ValidateCategory for jobs, using JobList, MaxJobFieldSize and the
            // job-not-found message; the NotFound state is the one a caller can follow with
            // ConditionallyCreateNewJob.
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            var info = new ValidationInfo { FormattedCode = code };

            if (!string.IsNullOrEmpty(code))
            {
                try
                {
                    if (this.LogOn())
                    {
                        this.FillSystemExchangeData();

                        JobCostSectionDefinitions definitions = this.Definitions(this.systemExchangeData.CompanyId);

                        if (definitions != null)
                        {
                            var jobCostFormatter = new JobCostFormatter(definitions);
                            info = jobCostFormatter.FormatCode(code, JobCostFormatFieldType.Job);

                            if (info.State == ValidationState.ValidCode)
                            {
                                var list = this.JobList();
                                var formattedCode = info.FormattedCode;

                                if (this.ShouldPad(this.systemExchangeData.CompanyId, JobCostFormatFieldType.Job))
                                {
                                    formattedCode = formattedCode.PadLeft(this.MaxJobFieldSize);
                                }

                                var jobListData = new JobListData(formattedCode, string.Empty);
                                // An unknown job is NotFound, not InvalidFormat, so the caller can
                                // offer to create it.
                                if (!list.Contains(jobListData))
                                {
                                    info.State = ValidationState.NotFound;
                                    info.Message = Strings.JobNotFound;
                                }
                                else
                                {
                                    info.FormattedCode = list[list.IndexOf(jobListData)].Id;
                                }
                            }
                        }
                        else
                        {
                            var value = code;
                            if (!string.IsNullOrEmpty(code))
                            {
                                value = code.Trim();
                            }

                            // Without section formats the integration validates the trimmed job
                            // code.
                            info = this.CurrentJobCostInterface.ValidateJob(this.systemExchangeData, value);
                        }

                        if (!string.IsNullOrEmpty(info.FormattedCode) && this.ShouldPad(
                            this.systemExchangeData.CompanyId, JobCostFormatFieldType.Job))
                        {
                            info.FormattedCode = info.FormattedCode.PadLeft(this.MaxJobFieldSize);
                        }
                    }
                    else
                    {
                        info.State = ValidationState.LogOnCanceled;
                    }
                }
                catch (JobCostIntegrationException jcEx)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);
                    throw;
                }
                catch (Exception ex)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                    throw new JobCostIntegrationException(
                        string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, ex.Message), ex);
                }
            }
            else
            {
                info.State = ValidationState.ValidCode;
            }

            stopwatch.Stop();

            return info;
        }

        /// <summary>
        /// This method implements the export functionality.
        /// </summary>
        /// <exception cref="JobCostIntegrationException">
        /// The interface to a third party job cost system was unable to log in.
        /// </exception>
        public void StartExport()
        {
            // Holds a server reference for the whole export and releases it in finally, even when
            // LogOn or the export throws.
            this.AddServerReference();
            try
            {
                // DoStartExport logs on again to read the result; a failed or canceled log-on here
                // skips the export without an error.
                if (this.LogOn())
                {
                    this.DoStartExport(null);
                }
            }
            finally
            {
                this.RemoveServerReference();
            }
        }

        /// <summary>
        /// Unlike the parameterless overload, no LogOn happens here before DoStartExport, and the
        /// export never closes the caller's estimate, even when DoStartExport had to open it.
        /// </summary>
        public void StartExport(DorriVia.IEstimateProxy estimate)
        {
            this.AddServerReference();
            try
            {
                if (estimate == null)
                {
                    // Thrown inside the try, so the server reference is still released.
                    throw new ArgumentNullException(nameof(estimate));
                }

                this.DoStartExport(estimate);
            }
            finally
            {
                this.RemoveServerReference();
            }
        }

        /// <summary>
        /// Imports the vendors of the job cost system into the address book.
        /// </summary>
        /// <exception cref="JobCostIntegrationException">
        /// The interface to a third party job cost system was unable to log in.
        /// </exception>
        public void StartImportVendors()
        {
            // Requires an advanced integration and, through VerifyState, a configured setup; both
            // checks throw rather than return.
            if (!(this.CurrentJobCostInterface is IAdvancedJobCostIntegration ai))
            {
                throw new ArgumentException("The current job cost plugin does not support parameter does not support IAdvancedJobCostIntegration");
            }

            this.VerifyState(true);

            this.FillSystemExchangeData();

            // Fetching vendors needs the JobCostSetupData2 fields, so an exchange object of
            // another type is rejected.
            if (!(this.systemExchangeData is JobCostSetupData2 data2))
            {
                throw new ArgumentException("The system exchange data does not support JobCostSetupData2");
            }

            // The previous cursor is kept so each exit path can restore it.
            var cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // A failed or canceled log-on imports nothing.
            if (!this.LogOn())
            {
                Cursor.Current = cursor;
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            var vendors = ai.GetVendors(data2);

            Cursor.Current = cursor;

            // The address book database is found through the system catalog on the estimate
            // database connection; with none configured, nothing is imported.
            var catalogDbEntity = new CatalogDBService(Database.SqlSessionInfo.EstimateDBConnectionInfo).ReadSystemAddressBookDB();

            if (catalogDbEntity == null)
            {
                Cursor.Current = cursor;
                return;
            }

            var addressBookDbService = new AddressBookDBService((AddressBookDBConnectionInfo)catalogDbEntity.DBConnectionInfo);
            var companyEntityCollection = addressBookDbService.ReadCompanies();
            // Existing company names. A vendor is skipped when its full, untruncated name equals
            // one of them exactly; the default string comparer is case-sensitive.
            var companyNames = new HashSet<string>();

            foreach (var companyEntity in companyEntityCollection)
            {
                companyNames.Add(companyEntity.Name);
            }

            foreach (var vendor in vendors.Where(v => !companyNames.Contains(v.Name)))
            {
                // Each text field is cut to its entity's maximum length by Truncate, which leaves
                // nulls as null.
                var companyEntity = new CompanyEntity
                {
                    Name = Truncate(vendor.Name, CompanyEntity.MaximumNameLength),
                    SortAsName = Truncate(vendor.ShortName, CompanyEntity.MaximumSortAsNameLength),
                };

                // A street address is created only when at least one address part is present, so
                // vendors without any address get none.
                if (!string.IsNullOrEmpty(vendor.Address) || !string.IsNullOrEmpty(vendor.Address2) ||
                    !string.IsNullOrEmpty(vendor.City) || !string.IsNullOrEmpty(vendor.State) ||
                    !string.IsNullOrEmpty(vendor.ZipCode))
                {
                    companyEntity.StreetAddress = new AddressEntity
                    {
                        Address = Truncate(vendor.Address, AddressEntity.MaximumAddressLength),
                    };

                    if (!string.IsNullOrEmpty(vendor.Address2))
                    {
                        // Address2 goes on a new line and the combined text is truncated again:
                        // with a 10-character limit, '12 Main' plus a newline and 'Suite 5' keeps
                        // only its first 10 characters.
                        companyEntity.StreetAddress.Address = Truncate(companyEntity.StreetAddress.Address + System.Environment.NewLine + vendor.Address2, AddressEntity.MaximumAddressLength);
                    }

                    companyEntity.StreetAddress.City = Truncate(vendor.City, AddressEntity.MaximumCityLength);
                    companyEntity.StreetAddress.State = Truncate(vendor.State, AddressEntity.MaximumStateLength);
                    companyEntity.StreetAddress.PostalCode = Truncate(vendor.ZipCode, AddressEntity.MaximumPostalCodeLength);
                }

                // Phone, mobile, fax and e-mail are set for every new company, address or not.
                companyEntity.PrimaryPhoneNumber = Truncate(vendor.PhoneNumber, CompanyEntity.MaximumPrimaryPhoneNumberLength);
                companyEntity.OtherPhoneNumber = Truncate(vendor.MobilePhoneNumber, CompanyEntity.MaximumOtherPhoneNumberLength);
                companyEntity.FaxNumber = Truncate(vendor.FaxPhoneNumber, CompanyEntity.MaximumFaxNumberLength);
                companyEntity.EmailAddress = Truncate(vendor.EmailAddress, CompanyEntity.MaximumEmailAddressLength);

                // New companies join the collection read from the database, and WriteEntities
                // receives the whole collection, existing companies included.
                companyEntityCollection.Add(companyEntity);
            }

            addressBookDbService.WriteEntities(companyEntityCollection);

            Cursor.Current = cursor;
        }

        /// <summary>
        /// Async void: the caller cannot catch its exceptions, so they are logged and shown to the
        /// user here.
        /// </summary>
        public async void StartExportProposal(DorriVia.IEstimateProxy estimate)
        {
            // The null check sits outside the try, so this exception is neither logged nor shown,
            // and the finally that closes the estimate does not run.
            if (estimate == null)
            {
                throw new ArgumentNullException(nameof(estimate));
            }

            try
            {
                // Only advanced integrations export proposals; this ArgumentException is caught
                // below and shown as the generic error box.
                if (!(this.CurrentJobCostInterface is IAdvancedJobCostIntegration iCurrentJobCostInterface))
                {
                    throw new ArgumentException("estimate parameter does not support IAdvancedJobCostIntegration");
                }

                // Requires a configured integration, refreshes the exchange object from jcInfo,
                // then gathers the job number, estimate name and WBS column values.
                this.VerifyState(true);

                this.FillSystemExchangeData();

                var estimateInfo = new JobCostEstimateStartData();
                this.RetrieveEstimateInformation(estimateInfo);

                // Null when the exchange object is not a JobCostSetupData2; it is passed to the
                // integration as it is.
                var data = this.systemExchangeData as JobCostSetupData2;

                // The integration returns the export options. When StartExport is false nothing is
                // exported, but the outer finally still closes the estimate.
                var options = iCurrentJobCostInterface.StartExportProposal(this.GetSession(), data, estimateInfo);

                if (options.StartExport)
                {
                    var estimateConnectionInfo = (EstimateConnectionInfo)this.ConnectionInfo;
                    try
                    {
                        var estimateService = new Data.EstimateService(estimateConnectionInfo);

                        // Totals are recalculated during the summary export unless the estimate is
                        // locked.
                        var bRecalculateTotals = !estimateService.IsEstimateLocked();

                        // A closed estimate is opened read-only on this plugin's connection.
                        if (!estimate.IsOpen)
                        {
                            var openSettings = new OpenEstimateSettings(estimateConnectionInfo)
                            {
                                OpenOptions = OpenDBOptions.OpenReadOnly
                            };
                            estimate.Open(openSettings);
                        }

                        try
                        {
                            var bResult = false;
                            var listErrorTextLines = new List<string>();

                            AnimatedProgressForm form = null;

                            try
                            {
                                // The progress form is shown and handed to the integration as its
                                // status presenter for the length of the export, and detached
                                // again in the finally block.
                                form = new AnimatedProgressForm(Strings.ProcessingDataMessage);
                                iCurrentJobCostInterface.CurrentStatusPresenter = form;
                                form.Show();

                                JobCostExportSummary2 summary = null;

                                // Building the summary runs on a thread-pool thread; summary is
                                // assigned inside the lambda and read after the await.
                                await Task.Run(() =>
                                {
                                    summary = new JobCostExportSummary2(options);
                                    estimate.ExportJobCostSummary(summary, bRecalculateTotals);
                                });

                                // Errors the integration reports go into listErrorTextLines, which
                                // the error window shows when the export returns false.
                                var result = await iCurrentJobCostInterface.ExportProposal(this.GetSession(), data, summary, listErrorTextLines);

                                bResult = result;
                                // On success the proposal flag and time are set on the exchange
                                // object, copied into jcInfo and saved to the database.
                                if (result)
                                {
                                    data.ProposalExported = true;
                                    data.ProposalLastExported = System.DateTime.Now;

                                    this.EmptySystemExchangeData();
                                    this.SaveXML();
                                }
                            }
                            finally
                            {
                                // Runs on success, failure or exception: detaches the presenter
                                // and, through Invoke on the progress form's thread, closes the
                                // form, shows the errors window modally when the export did not
                                // succeed, and disposes the form.
                                iCurrentJobCostInterface.CurrentStatusPresenter = null;

                                if (form != null)
                                {
                                    form.Invoke(new Action(() =>
                                    {
                                        form.Close();

                                        if (!bResult)
                                        {
                                            var viewModel = new ExportErrorsWindowViewModel(listErrorTextLines);
                                            var view = new ExportErrorsWindow(viewModel);

                                            // With a known host window handle, WindowInteropHelper
                                            // makes that window the owner of the errors window.
                                            if (this.WindowHandle != IntPtr.Zero)
                                            {
                                                var helper = new WindowInteropHelper(view)
                                                {
                                                    Owner = this.WindowHandle
                                                };
                                            }

                                            view.ShowDialog();
                                        }

                                        form.Dispose();
                                        form = null;
                                    }));
                                }
                            }
                        }
                        catch (JobCostIntegrationException jcEx)
                        {
                            // Same policy as elsewhere: integration exceptions are rethrown and
                            // others wrapped; the outer catch then logs them again and shows the
                            // error box.
                            EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);

                            throw;
                        }
                        catch (Exception ex)
                        {
                            EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                            throw new JobCostIntegrationException(
                                string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, ex.Message), ex);
                        }
                    }
                    catch (NativeEstimatingEngineException exNative)
                    {
                        // Failures from the estimating engine, such as opening the estimate, are
                        // reported with the connection's display string.
                        EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, exNative);

                        var display = ConnectionInfoRenderer.BuildDisplayString(this.ConnectionInfo);

                        throw new JobCostIntegrationException(
                            string.Format(CultureInfo.CurrentCulture, Strings.JCExportExceptionMsg, display, exNative.Message), exNative);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception from the body ends here: it is logged, shown in an error box and
                // not rethrown.
                EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);
                System.Windows.MessageBox.Show(Strings.JobCostInterfaceError, Strings.JobCostInterfaceErrorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Closes the estimate in every case that passed the null check, including an
                // estimate the caller had opened.
                estimate.Close();
            }
        }

        /// <summary>
        /// Same flow as StartExportProposal for budgets, with two differences: the default
        /// categories and the crew-unit flag are copied into the options after the integration's
        /// dialog, and success records the budget export flag and time.
        /// </summary>
        public async void StartExportBudget(DorriVia.IEstimateProxy estimate)
        {
            if (estimate == null)
            {
                throw new ArgumentNullException(nameof(estimate));
            }

            try
            {
                if (!(this.CurrentJobCostInterface is IAdvancedJobCostIntegration iCurrentJobCostInterface))
                {
                    throw new ArgumentException("estimate parameter does not support IAdvancedJobCostIntegration");
                }

                this.VerifyState(true);

                this.FillSystemExchangeData();

                var estimateInfo = new JobCostEstimateStartData();
                this.RetrieveEstimateInformation(estimateInfo);

                var data = this.systemExchangeData as JobCostSetupData2;

                var options = iCurrentJobCostInterface.StartExportBudget(this.GetSession(), data, estimateInfo);

                if (options.StartExport)
                {
                    // Need to update with the default categories values fo the defaults show, if any.
                    options.SetDefaultCategoryValue(JobCostCategory.Labor, this.systemExchangeData.DefaultLaborCategory);
                    // Each category value comes from the exchange object, which
                    // FillSystemExchangeData just filled from jcInfo.
                    options.SetDefaultCategoryValue(JobCostCategory.Equipment, this.systemExchangeData.DefaultEquipmentCategory);
                    options.SetDefaultCategoryValue(JobCostCategory.Material, this.systemExchangeData.DefaultMaterialCategory);
                    options.SetDefaultCategoryValue(JobCostCategory.Other, this.systemExchangeData.DefaultOtherCategory);
                    options.SetDefaultCategoryValue(JobCostCategory.Subcontract, this.systemExchangeData.DefaultSubcontractorCategory);

                    // need to update the options with the current convert crew units flag after the dialog is displayed.
                    options.ConvertCrewUnits = this.jcInfo.ConvertCrewUnits;

                    var estimateConnectionInfo = (EstimateConnectionInfo)this.ConnectionInfo;
                    try
                    {
                        var estimateService = new Data.EstimateService(estimateConnectionInfo);

                        // Totals are recalculated unless the estimate is locked, and a closed
                        // estimate is opened read-only below.
                        var bRecalculateTotals = !estimateService.IsEstimateLocked();

                        if (!estimate.IsOpen)
                        {
                            var openSettings = new OpenEstimateSettings(estimateConnectionInfo)
                            {
                                OpenOptions = OpenDBOptions.OpenReadOnly
                            };
                            estimate.Open(openSettings);
                        }

                        try
                        {
                            var bResult = false;
                            var listErrorTextLines = new List<string>();

                            AnimatedProgressForm form = null;

                            try
                            {
                                form = new AnimatedProgressForm(Strings.ProcessingDataMessage);
                                iCurrentJobCostInterface.CurrentStatusPresenter = form;
                                form.Show();

                                JobCostExportSummary2 summary = null;

                                await Task.Run(() =>
                                {
                                    summary = new JobCostExportSummary2(options);
                                    estimate.ExportJobCostSummary(summary, bRecalculateTotals);
                                });

                                var result = await iCurrentJobCostInterface.ExportBudget(this.GetSession(), data, summary, listErrorTextLines);

                                bResult = result;
                                if (result)
                                {
                                    // Budget flags follow the proposal ones and are copied into
                                    // jcInfo and saved the same way.
                                    data.BudgetExported = true;
                                    data.BudgetLastExported = System.DateTime.Now;

                                    this.EmptySystemExchangeData();
                                    this.SaveXML();
                                }
                            }
                            finally
                            {
                                iCurrentJobCostInterface.CurrentStatusPresenter = null;

                                if (form != null)
                                {
                                    form.Invoke(new Action(() =>
                                    {
                                        form.Close();

                                        if (!bResult)
                                        {
                                            var viewModel = new ExportErrorsWindowViewModel(listErrorTextLines);
                                            var view = new ExportErrorsWindow(viewModel);

                                            if (this.WindowHandle != IntPtr.Zero)
                                            {
                                                var helper = new WindowInteropHelper(view)
                                                {
                                                    Owner = this.WindowHandle
                                                };
                                            }

                                            view.ShowDialog();
                                        }

                                        form.Dispose();
                                        form = null;
                                    }));
                                }
                            }
                        }
                        catch (JobCostIntegrationException jcEx)
                        {
                            EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);

                            throw;
                        }
                        catch (Exception ex)
                        {
                            EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                            throw new JobCostIntegrationException(
                                string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, ex.Message), ex);
                        }
                    }
                    catch (NativeEstimatingEngineException exNative)
                    {
                        EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, exNative);

                        var display = ConnectionInfoRenderer.BuildDisplayString(this.ConnectionInfo);

                        throw new JobCostIntegrationException(
                            string.Format(CultureInfo.CurrentCulture, Strings.JCExportExceptionMsg, display, exNative.Message), exNative);
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);
                System.Windows.MessageBox.Show(Strings.JobCostInterfaceError, Strings.JobCostInterfaceErrorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Closed in every case that passed the null check, as in StartExportProposal.
                estimate.Close();
            }
        }

        /// <summary>
        /// Same flow again for change orders, except that the estimate is not opened here, no
        /// default categories or crew-unit flag are set, and success records no export flags, only
        /// copying the exchange object back and saving.
        /// </summary>
        public async void StartExportChangeOrder(DorriVia.IEstimateProxy estimate)
        {
            if (estimate == null)
            {
                throw new ArgumentNullException(nameof(estimate));
            }

            try
            {
                if (!(this.CurrentJobCostInterface is IAdvancedJobCostIntegration iCurrentJobCostInterface))
                {
                    throw new ArgumentException("estimate parameter does not support IAdvancedJobCostIntegration");
                }

                this.VerifyState(true);

                this.FillSystemExchangeData();

                var estimateInfo = new JobCostEstimateStartData();
                this.RetrieveEstimateInformation(estimateInfo);

                var data = this.systemExchangeData as JobCostSetupData2;

                var options = iCurrentJobCostInterface.StartExportChangeOrder(this.GetSession(), data, estimateInfo);

                if (options.StartExport)
                {
                    var estimateConnectionInfo = (EstimateConnectionInfo)this.ConnectionInfo;
                    try
                    {
                        var estimateService = new Data.EstimateService(estimateConnectionInfo);

                        // The estimate is used as given; unlike the proposal and budget paths it
                        // is not opened when closed.
                        var bRecalculateTotals = !estimateService.IsEstimateLocked();

                        try
                        {
                            var bResult = false;
                            var listErrorTextLines = new List<string>();

                            AnimatedProgressForm form = null;

                            try
                            {
                                form = new AnimatedProgressForm(Strings.ProcessingDataMessage);
                                iCurrentJobCostInterface.CurrentStatusPresenter = form;
                                form.Show();

                                JobCostExportSummary2 summary = null;

                                await Task.Run(() =>
                                {
                                    summary = new JobCostExportSummary2(options);
                                    estimate.ExportJobCostSummary(summary, bRecalculateTotals);
                                });

                                var result = await iCurrentJobCostInterface.ExportChangeOrder(this.GetSession(), data, summary, listErrorTextLines);

                                bResult = result;
                                if (result)
                                {
                                    this.EmptySystemExchangeData();
                                    this.SaveXML();
                                }
                            }
                            finally
                            {
                                iCurrentJobCostInterface.CurrentStatusPresenter = null;

                                if (form != null)
                                {
                                    form.Invoke(new Action(() =>
                                    {
                                        form.Close();

                                        if (!bResult)
                                        {
                                            var viewModel = new ExportErrorsWindowViewModel(listErrorTextLines);
                                            var view = new ExportErrorsWindow(viewModel);

                                            if (this.WindowHandle != IntPtr.Zero)
                                            {
                                                var helper = new WindowInteropHelper(view)
                                                {
                                                    Owner = this.WindowHandle
                                                };
                                            }

                                            view.ShowDialog();
                                        }

                                        form.Dispose();
                                        form = null;
                                    }));
                                }
                            }
                        }
                        catch (JobCostIntegrationException jcEx)
                        {
                            EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);

                            throw;
                        }
                        catch (Exception ex)
                        {
                            EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                            throw new JobCostIntegrationException(
                                string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, ex.Message), ex);
                        }
                    }
                    catch (NativeEstimatingEngineException exNative)
                    {
                        EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, exNative);

                        var display = ConnectionInfoRenderer.BuildDisplayString(this.ConnectionInfo);

                        throw new JobCostIntegrationException(
                            string.Format(CultureInfo.CurrentCulture, Strings.JCExportExceptionMsg, display, exNative.Message), exNative);
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);
                System.Windows.MessageBox.Show(Strings.JobCostInterfaceError, Strings.JobCostInterfaceErrorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                estimate.Close();
            }
        }

        /// <summary>
        /// Implements the login functionality.
        /// </summary>
        /// <returns>True if logon was successful; otherwise false.</returns>
        /// <exception cref="JobCostIntegrationException">
        /// Logon to 3rd party job cost system failed.
        /// </exception>
        public bool LogOn()
        {
            // Setup data the integration rejects means no log-on attempt and a false result,
            // without an exception.
            if (!this.CurrentJobCostInterface.ValidateSetupData(this.systemExchangeData).Succeeded)
            {
                return false;
            }

            // Shared session for the current integration and company, from the Sessions cache or
            // the database record.
            var session = this.GetSession();

            // Stored credentials are adopted first; when the shared record also holds a lock the
            // log-on counts as done and the integration is not called.
            if (!string.IsNullOrEmpty(session.UserName) && !string.IsNullOrEmpty(session.Password))
            {
                this.systemExchangeData.UserName = session.UserName;
                this.systemExchangeData.Password = session.Password;

                this.UpdateSageCMIfNeeded();

                if (session.LockedAt != System.DateTime.MinValue)
                {
                    this.systemExchangeData.SecurityChecked = true;

                    return true;
                }
            }

            // From here on the integration's own log-on runs, which needs a configured setup;
            // VerifyState throws InvalidOperationException otherwise.
            this.VerifyState(true);

            try
            {
                // The integration returns the exchange object to keep, carrying UserCanceled and
                // SecurityChecked for the checks below.
                this.systemExchangeData = this.CurrentJobCostInterface.LogOn(this.systemExchangeData);

                // Unless canceled, the resulting credentials are written and held as the shared
                // record with the current time as lock time, and the session is cached when the
                // re-read record shows a lock.
                if (!this.systemExchangeData.UserCanceled)
                {
                    this.UpdateSageCMIfNeeded();

                    var logOnInfo = new LogOnInfo
                    {
                        ApplicationName = AppDomain.CurrentDomain.FriendlyName,
                        PluginId = this.jcInfo.SelectedInterface,
                        CompanyName = this.jcInfo.CompanyDisplayName,
                        UserName = this.systemExchangeData.UserName,
                        Password = this.systemExchangeData.Password,
                        LockedAt = System.DateTime.Now
                    };

                    session.WriteAndHoldLogOnInfo(logOnInfo);

                    AddLockedSessionToSessions(session);
                }
            }
            catch (JobCostIntegrationException jcEx)
            {
                EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);
                throw;
            }
            catch (Exception ex)
            {
                EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                throw new JobCostIntegrationException("Unable to log on to Job Cost System", ex);
            }

            // user canceled or was not able to login.
            if (this.systemExchangeData.UserCanceled || !this.systemExchangeData.SecurityChecked)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when the integration is not advanced (no dialog is shown), false when the
        /// user declines or creation fails, and true after the job is created.
        /// </summary>
        public bool? ConditionallyCreateNewJob(string strJobNumber)
        {
            var iCurrentJobCostInterface = this.CurrentJobCostInterface as IAdvancedJobCostIntegration;

            if (iCurrentJobCostInterface != null)
            {
                var dlg = new QueryToCreateNewJob(strJobNumber);

                // ShowDialog returns a nullable bool; a dialog closed without a result (null)
                // counts as declined.
                var drResult = dlg.ShowDialog();

                if (drResult.GetValueOrDefault())
                {
                    // Configuration is checked only after the user agrees, so an unconfigured
                    // setup throws InvalidOperationException at that point rather than before the
                    // dialog.
                    this.VerifyState(true);

                    this.FillSystemExchangeData();

                    var data2 = this.systemExchangeData as JobCostSetupData2;

                    if (iCurrentJobCostInterface.CreateJob(data2, strJobNumber))
                    {
                        // Clearing the cached job list makes the next JobList or ValidateJob fetch
                        // it again, new job included.
                        this.Cache.SetJobList(this.systemExchangeData.CompanyId, null);

                        return true;
                    }
                }

                return false;
            }

            return null;
        }

        /// <summary>
        /// Determines if the provide settings are valid for the selected job cost interface.
        /// </summary>
        /// <returns>True if valid; otherwise, false.</returns>
        public bool ValidateSetup()
        {
            // Asks the integration every time, with no caching; IsJobCostSetupValid is the cached
            // form.
            return this.CurrentJobCostInterface.ValidateSetupData(this.systemExchangeData).Succeeded;
        }
        #endregion Public Methods

        /// <summary>
        /// Null passes through unchanged; longer strings keep their first maximumLength characters,
        /// so 'ABCDEF' with 4 gives 'ABCD'.
        /// </summary>
        private static string Truncate(string value, int maximumLength)
        {
            if (value == null || value.Length <= maximumLength)
            {
                return value;
            }

            return value.Substring(0, maximumLength);
        }

        /// <summary>
        /// Copies the set's values, in its sort order, into a new definition whose Id is the column
        /// index: negative for the pseudo-columns, the WBS index otherwise.
        /// </summary>
        private static WbsDefinition BuildWbsDefinition(int index, string name, SortedSet<string> source)
        {
            var result = new WbsDefinition { Id = index, Description = name };
            foreach (var item in source)
            {
                result.Values.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Re-reads the record and caches the session only when it shows a lock time, replacing any
        /// entry for the same key.
        /// </summary>
        private static void AddLockedSessionToSessions(JobCostSession session)
        {
            session.ReadLogOnInfo();
            if (session.LockedAt != DateTime.MinValue)
            {
                Sessions[(session.PluginId, session.CompanyName)] = session;
            }
        }

        /// <summary>
        /// Selects the job cost system to be used for all processing.
        /// </summary>
        /// <param name="jobCostIntegrationId">The identifier of the plugin.</param>
        /// <exception cref="JobCostIntegrationException">Thrown when <paramref name="jobCostIntegrationId"/> cannot be loaded.</exception>
        private void SelectJobCostSystem(Guid jobCostIntegrationId)
        {
            // The current integration is dropped first, so a failed load leaves none selected.
            this.CurrentJobCostInterface = null;

            // Any id other than NoneSelectedId is passed to the loader; NoneSelectedId clears the
            // settings instead.
            if (jobCostIntegrationId != JobCostIntegrationMetadata.NoneSelectedId)
            {
                try
                {
                    var stopwatch = new Stopwatch();
                    stopwatch.Start();
                    this.IntegrationNotFound = false;

                    // A null result means no integration could be found for the id.
                    var integration = JobCostIntegrationLoader.GetIntegrationObj(jobCostIntegrationId);

                    if (integration != null)
                    {
                        // store the active job cost system
                        this.CurrentJobCostInterface = integration;
                        // Metadata comes from the loader, replacing whatever the
                        // CurrentJobCostIntegrationMetadata setter stored.
                        this.metadata = JobCostIntegrationLoader.GetMetadata(jobCostIntegrationId);

                        // Update jobcost interface if user selected a new interface.
                        if (jobCostIntegrationId != this.jcInfo.SelectedInterface)
                        {
                            this.systemExchangeData.UserName = string.Empty;
                            this.systemExchangeData.Password = string.Empty;
                            this.systemExchangeData.SecurityChecked = false;

                            // Clear out the non-selected job cost system from the object model.
                            this.Clear();

                            // update with newly selected job cost system
                            this.jcInfo.SelectedInterface = jobCostIntegrationId;
                        }

                        // Capability flags are copied from the integration; they keep their last
                        // values when none is selected.
                        this.SupportCostCodeList = this.CurrentJobCostInterface.SupportCostCodeList;
                        this.SupportJobList = this.CurrentJobCostInterface.SupportJobList;
                        this.SupportCompanyDisplay = this.CurrentJobCostInterface.SupportCompanyNameDisplay;
                        this.SupportWindows = this.CurrentJobCostInterface is IJobCostIntegrationWindows;
                    }

                    stopwatch.Stop();

                    // Builds a not-found message naming the id and the product binaries directory,
                    // with a specific text for each known integration id and a generic text
                    // otherwise.
                    if (integration == null)
                    {
                        this.IntegrationNotFound = true;

                        // We can't find the integration so so build a message.
                        string msg;
                        var path = LibraryManager.ProductBinariesDirectory;
                        if (jobCostIntegrationId == JobCostIntegrationIdentifiers.S300CreId)
                        {
                            msg = string.Format(
                                CultureInfo.CurrentCulture,
                                Strings.Sage300CreJCInterfaceNotFound,
                                jobCostIntegrationId,
                                path);
                        }
                        else if (jobCostIntegrationId == JobCostIntegrationIdentifiers.S100CId)
                        {
                            msg = string.Format(
                                CultureInfo.CurrentCulture,
                                Strings.S100CJCInterfaceNotFound,
                                jobCostIntegrationId,
                                path);
                        }
                        else if (jobCostIntegrationId == JobCostIntegrationIdentifiers.TextId)
                        {
                            msg = string.Format(
                                CultureInfo.CurrentCulture,
                                Strings.TextJCInterfaceNotFound,
                                jobCostIntegrationId,
                                path);
                        }
                        else if (jobCostIntegrationId == JobCostIntegrationIdentifiers.IntacctId)
                        {
                            msg = string.Format(
                                CultureInfo.CurrentCulture,
                                Strings.SageIntacctJCInterfaceNotFound,
                                jobCostIntegrationId,
                                path);
                        }
                        else if (jobCostIntegrationId == JobCostIntegrationIdentifiers.ConstructionManagementId)
                        {
                            msg = string.Format(
                                CultureInfo.CurrentCulture,
                                Strings.SageCMJCInterfaceNotFound,
                                jobCostIntegrationId,
                                path);
                        }
                        else
                        {
                            msg = string.Format(
                                CultureInfo.CurrentCulture,
                                Strings.UnknownJCInterfaceNotFound,
                                jobCostIntegrationId,
                                path);
                        }

                        // This JobCostIntegrationException is not one of the types caught below,
                        // so it leaves unwrapped.
                        throw new JobCostIntegrationException(msg);
                    }
                }
                catch (MissingMemberException missingEx)
                {
                    // Loader failures are logged with the extensions message and wrapped; missing
                    // and inaccessible members use the contract message, invalid operations the
                    // general one.
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, missingEx, Strings.JCInterfaceGetExtensionsFailedEventLogMsg);
                    throw new JobCostIntegrationException(string.Format(CultureInfo.CurrentCulture, Strings.JCInterfaceGetExtensionsContractFailedMsg, missingEx.Message), missingEx);
                }
                catch (MemberAccessException accessEx)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, accessEx, Strings.JCInterfaceGetExtensionsFailedEventLogMsg);
                    throw new JobCostIntegrationException(string.Format(CultureInfo.CurrentCulture, Strings.JCInterfaceGetExtensionsContractFailedMsg, accessEx.Message), accessEx);
                }
                catch (InvalidOperationException invalidOpEx)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, invalidOpEx, Strings.JCInterfaceGetExtensionsFailedEventLogMsg);
                    throw new JobCostIntegrationException(string.Format(CultureInfo.CurrentCulture, Strings.JCInterfaceGetExtensionsFailedMsg, invalidOpEx.Message), invalidOpEx);
                }
            }
            else
            {
                // Clear out the job cost system from the object model.
                this.Clear();

                // we need to tell the xml to be updated if the one of the previous statements checks returned false.
                this.jcInfo.HasPendingChanges = true;
            }
        }

        /// <summary>
        /// Retrieves if code should be padded to a set length.
        /// </summary>
        /// <param name="companyId">Id of the currently selected company.</param>
        /// <param name="fieldType">Field code type.</param>
        /// <returns>True if code is to be right justified; otherwise false.</returns>
        private bool ShouldPad(string companyId, JobCostFormatFieldType fieldType)
        {
            // This integration does not pad codes.
            if (this.CurrentJobCostIntegrationMetadata.Id == JobCostIntegrationIdentifiers.IntacctId)
            {
                return false;
            }

            // check if we have company specific code formats
            if (!string.IsNullOrEmpty(companyId))
            {
                // Company formats override the integration defaults per field type.
                JobCostSectionDefinitions definitions = this.Definitions(companyId);

                if (definitions != null)
                {
                    // A field type other than the three listed falls through to the defaults
                    // below.
                    switch (fieldType)
                    {
                        case JobCostFormatFieldType.Job:
                            return definitions.JobRightJustify;
                        case JobCostFormatFieldType.CostCode:
                            return definitions.CostCodeRightJustify;
                        case JobCostFormatFieldType.Category:
                            return definitions.CategoryRightJustify;
                    }
                }
            }

            // company level code format does not exist, so use system default
            // check if it is a job or cost code that needs to be padded
            switch (fieldType)
            {
                case JobCostFormatFieldType.Job:
                    return this.CurrentJobCostInterface.RightJustifyJobDefault;
                case JobCostFormatFieldType.CostCode:
                    return this.CurrentJobCostInterface.RightJustifyCostCodeDefault;
                // The default case covers Category and any other field type.
                default:
                    return this.CurrentJobCostInterface.RightJustifyCategoryDefault;
            }
        }

        /// <summary>
        /// Retrieves import/export field format definitions.
        /// </summary>
        /// <param name="companyId">Selected connected company's system id.</param>
        /// <returns>Pointer ot structure containing field format definitions.</returns>
        /// <exception cref="JobCostIntegrationException">Job Cost integration exception.</exception>
        private JobCostSectionDefinitions Definitions(string companyId)
        {
            // it should not be null if job cost is not configured and we get to call this function incorrectly,
            // but this is a safe guard none the less
            JobCostSectionDefinitions definitions = null;

            // check if there is anything in the system xchange data's 
            // (SystemExchangeData.CompanyId) to know that company has been selected and continue 
            if (!string.IsNullOrEmpty(companyId))
            {
                // check our cache if we already loaded this company's format definitions
                definitions = this.Cache.Sections(companyId);
                // Null from the cache means not loaded, so the integration is asked and its
                // answer, even null, is cached under the exchange data's company id; every caller
                // in this class passes that same id as companyId.
                if (definitions == null)
                {
                    definitions = this.CurrentJobCostInterface.SectionFormats(this.systemExchangeData);

                    // store it so we don't keep getting section format definitions from jobcost every time
                    this.Cache.SetSections(this.systemExchangeData.CompanyId, definitions);
                }
            }

            // if no definitions found return null.
            return definitions;
        }

        private void DoStartExport(DorriVia.IEstimateProxy estimate)
        {
            // The cursor is restored in the outer finally, whatever happens.
            Cursor current = Cursor.Current;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Requires a configured integration, then refreshes the exchange object from
                // jcInfo.
                this.VerifyState(true);

                this.FillSystemExchangeData();

                // Although we already logged on in StartExport, we need to get the results
                // from LogOn (from SecurityChecked).
                if (this.LogOn())
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // Get the data from the estimate.
                    var estimateInfo = new JobCostEstimateStartData();

                    // Gathers the job number, estimate name and WBS column values for the
                    // integration's export dialog.
                    this.RetrieveEstimateInformation(estimateInfo);

                    // Ask the user what they want to export.
                    ExportOptions orig = this.CurrentJobCostInterface.StartExport(this.systemExchangeData, estimateInfo);
                    // An integration that returns the older ExportOptions gets an ExportOptions2
                    // copy of its fields, so the rest of the export works with one type.
                    ExportOptions2 options = (orig as ExportOptions2) ?? new ExportOptions2
                    {
                        AllocateAddons = orig.AllocateAddons,
                        GenerateExtras = orig.GenerateExtras,
                        MiscXmlData = orig.MiscXmlData,
                        RoundQuantities = orig.RoundQuantities,
                        RoundUnitPrices = orig.RoundUnitPrices,
                        SortLevel = orig.SortLevel,
                        SortLevelValue = orig.SortLevelValue,
                        SortLevelWbsIndex = orig.SortLevelWbsIndex,
                        StartExport = orig.StartExport,
                    };

                    // If the user cancelled (closed) out the dialog, just return
                    if (options.StartExport)
                    {
                        // Need to update with the default categories values fo the defaults show, if any.
                        options.SetDefaultCategoryValue(JobCostCategory.Labor, this.systemExchangeData.DefaultLaborCategory);
                        // Default categories from the exchange object override the values in the
                        // options.
                        options.SetDefaultCategoryValue(JobCostCategory.Equipment, this.systemExchangeData.DefaultEquipmentCategory);
                        options.SetDefaultCategoryValue(JobCostCategory.Material, this.systemExchangeData.DefaultMaterialCategory);
                        options.SetDefaultCategoryValue(JobCostCategory.Other, this.systemExchangeData.DefaultOtherCategory);
                        options.SetDefaultCategoryValue(JobCostCategory.Subcontract, this.systemExchangeData.DefaultSubcontractorCategory);

                        // need to update the options with the current convert crew units flag after the dialog is displayed.
                        options.ConvertCrewUnits = this.jcInfo.ConvertCrewUnits;

                        var summary = new JobCostExportSummary2(options);
                        // If Validate throws, the estimate has not been opened or built yet.
                        summary.Options.Validate();

                        // Totals are recalculated unless the estimate is locked; the proxy is
                        // closed at the end only when this method built it.
                        bool recalculateTotals = true;
                        bool closeEstimatingProxy = false;

                        // After we have all the settings get the export data from Estimating.
                        try
                        {
                            // If locked, don't recalculate the totals.
                            if (new Data.EstimateService((EstimateConnectionInfo)this.ConnectionInfo).IsEstimateLocked())
                            {
                                recalculateTotals = false;
                            }

                            if (estimate == null)
                            {
                                // With no estimate given, a proxy is built here and marked for
                                // closing.
                                estimate = Data.EstimateService.BuildEstimateProxy();
                                closeEstimatingProxy = true;
                            }

                            if (!estimate.IsOpen)
                            {
                                OpenEstimateSettings settings = new OpenEstimateSettings((EstimateConnectionInfo)this.ConnectionInfo)
                                {
                                    OpenOptions = OpenDBOptions.OpenReadOnly
                                };
                                // Opened read-only on this plugin's connection.
                                estimate.Open(settings);
                            }

                            try
                            {
                                // Fills the summary from the estimate, then the integration
                                // transfers it; a false result saves nothing.
                                estimate.ExportJobCostSummary(summary, recalculateTotals);

                                // ask job cost system to xfer data from the summary data to their system.
                                if (this.CurrentJobCostInterface.ExportEstimate(this.systemExchangeData, summary))
                                {
                                    // Give the 3rd party job cost system a chance to do any additional processing
                                    // after exported estimate and before we grab the xml verson.
                                    this.systemExchangeData = this.CurrentJobCostInterface.UpdateSetupAfterExport(this.systemExchangeData, summary);
                                    // The integration may replace the exchange object after the
                                    // export; the export flag and time are set on the returned
                                    // one, copied into jcInfo and saved.
                                    this.systemExchangeData.AlreadyExported = true;
                                    this.systemExchangeData.LastExportDate = DateTime.Now;

                                    this.EmptySystemExchangeData();
                                    this.SaveXML();
                                }
                            }
                            catch (JobCostIntegrationException jcEx)
                            {
                                EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);

                                throw;
                            }
                            catch (Exception ex)
                            {
                                EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                                throw new JobCostIntegrationException(
                                    string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, ex.Message), ex);
                            }
                        }
                        catch (NativeEstimatingEngineException exNative)
                        {
                            // Only engine failures raised before the inner try reach this handler:
                            // the lock check, building or opening the estimate. Failures inside
                            // the inner try are already wrapped there.
                            EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, exNative);

                            var display = ConnectionInfoRenderer.BuildDisplayString(this.ConnectionInfo);

                            throw new JobCostIntegrationException(
                                string.Format(CultureInfo.CurrentCulture, Strings.JCExportExceptionMsg, display, exNative.Message), exNative);
                        }
                        finally
                        {
                            // Only a proxy built here is closed; an estimate the caller passed is
                            // left as it is.
                            if (estimate != null && closeEstimatingProxy && estimate.IsOpen)
                            {
                                estimate.Close();
                            }
                        }
                    }
                }
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Retrieves information about estimate from connection.
        /// </summary>
        /// <param name="estimateInfo">Structure containing information about estimate.</param>
        private void RetrieveEstimateInformation(JobCostEstimateStartData estimateInfo)
        {
            // Can't export if we don't have connection settings.
            if (this.ConnectionInfo == null)
            {
                throw new InvalidOperationException("Connection settings are required to export an estimate");
            }

            // Casts to EstimateConnectionInfo, so a standard DB connection fails here with
            // InvalidCastException.
            EstimateEntities entities = new Data.EstimateService((EstimateConnectionInfo)this.ConnectionInfo).ReadEntities();

            var coverPage = entities.Headers.CoverPageInfo;

            estimateInfo.Job = coverPage.JobCostJobNumber;

            estimateInfo.EstimateName = coverPage.DocumentTitle;

            // we should have a default job name but if not the we use the connection name
            if (estimateInfo.EstimateName.Length == 0)
            {
                // An empty document title falls back to the connection name.
                estimateInfo.EstimateName = ((EstimateConnectionInfo)this.ConnectionInfo).Name;
            }

            // One sorted set per pseudo-column, plus one per WBS index found on the items.
            var locationCodes = new SortedSet<string>();
            var assemblyNames = new SortedSet<string>();
            var groupPhases = new SortedSet<string>();
            var materialClasses = new SortedSet<string>();
            var phaseCodes = new SortedSet<string>();
            var priceCodes = new SortedSet<string>();
            var subcontractorNames = new SortedSet<string>();
            var vendorNames = new SortedSet<string>();
            var wbsCodes = new Dictionary<int, SortedSet<string>>();

            foreach (var item in entities.Items)
            {
                // Missing values are stored as empty strings, so a set holds an empty entry
                // whenever any item lacks the value.
                locationCodes.Add(item.LocationName ?? string.Empty);
                assemblyNames.Add(item.Assembly?.Name ?? string.Empty);
                groupPhases.Add(item.GroupPhaseCode ?? string.Empty);
                materialClasses.Add(item.MaterialClassName ?? string.Empty);
                phaseCodes.Add(item.PhaseCode ?? string.Empty);
                priceCodes.Add(item.PriceUpdateCode ?? string.Empty);
                subcontractorNames.Add(item.SubcontractorCompanySortAs ?? string.Empty);
                vendorNames.Add(item.VendorCompanySortAs ?? string.Empty);

                // WBS values whose parent definition is described as Location are left out, since
                // location has its own column; the rest are grouped by WbsIndex.
                foreach (var wbsValue in item.WbsValues.Where(w => w.ParentEntity.Description != "Location"))
                {
                    if (!wbsCodes.ContainsKey(wbsValue.WbsIndex))
                    {
                        wbsCodes.Add(wbsValue.WbsIndex, new SortedSet<string>());
                    }

                    wbsCodes[wbsValue.WbsIndex].Add(wbsValue.Value);
                }
            }

            // The location column is always sent; the other seven pseudo-columns are skipped for
            // the S300CreId integration.
            estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(LocationIndex, Strings.LocationColumnName, locationCodes));
            if (this.metadata.Id != JobCostIntegrationIdentifiers.S300CreId)
            {
                estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(AssemblyIndex, Strings.AssemblyColumnName, assemblyNames));
                estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(GroupPhaseIndex, Strings.GroupPhaseColumnName, groupPhases));
                estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(MaterialClassIndex, Strings.MaterialClassColumnName, materialClasses));
                estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(PhaseCodeIndex, Strings.PhaseColumnName, phaseCodes));
                estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(PriceCodeIndex, Strings.PriceCodeColumnName, priceCodes));
                estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(SubcontractorNameIndex, Strings.SubcontractorColumnName, subcontractorNames));
                estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(VendorNameIndex, Strings.VendorColumnName, vendorNames));
            }

            // Estimate WBS definitions are added only when they have a description and at least
            // one item value: an index whose items hold 'B' and 'A' gives a definition with Id
            // equal to that index and values A then B.
            foreach (var wbs in entities.WbsDefinitions.Where(wbs => !string.IsNullOrEmpty(wbs.Description) && wbsCodes.ContainsKey(wbs.WbsIndex)))
            {
                estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(wbs.WbsIndex, wbs.Description, wbsCodes[wbs.WbsIndex]));
            }
        }

        private void LoadXML()
        {
            // The connection type picks the service that reads the general settings; with neither
            // type nothing is loaded and jcInfo stays as it was.
            var standardDbConnection = this.ConnectionInfo as StandardDBConnectionInfo;
            var estimatingConnection = this.ConnectionInfo as EstimateConnectionInfo;

            try
            {
                if (standardDbConnection != null)
                {
                    StandardDBService databaseService = new StandardDBService(standardDbConnection);
                    GeneralSettingsInfoEntity settingEnt = databaseService.ReadGeneralSettingsInfo();
                    this.LoadXML(settingEnt.JobCostXml);
                }
                else if (estimatingConnection != null)
                {
                    Data.EstimateService databaseService = new Data.EstimateService(estimatingConnection);
                    GeneralSettingsInfoEntity settingEnt = databaseService.ReadGeneralSettingsInfo();
                    this.LoadXML(settingEnt.JobCostXml);
                }
            }
            catch (JobCostIntegrationException jcEx)
            {
                EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);
                throw;
            }
            catch (Exception ex)
            {
                EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                // Other failures are wrapped with the load-XML message; the string overload
                // already wraps its own, so those pass through unchanged.
                throw new JobCostIntegrationException(
                    string.Format(CultureInfo.CurrentCulture, Strings.LoadXmlExceptionMsg, ex.Message), ex);
            }
        }

        private void LoadXML(string jobCostXml)
        {
            if (!string.IsNullOrEmpty(jobCostXml))
            {
                try
                {
                    // Replaces jcInfo with the deserialized settings and resets the metadata so a
                    // previous selection does not linger.
                    this.jcInfo = JobCostInfo.Deserialize(jobCostXml);
                    this.metadata = JobCostIntegrationMetadata.NoneMetadata;

                    // A NotSetYetId selection loads no integration.
                    if (this.jcInfo.SelectedInterface != JobCostIntegrationMetadata.NotSetYetId)
                    {
                        this.SelectJobCostSystem(this.jcInfo.SelectedInterface);
                    }

                    // Cleared after selection, because selecting none marks changes pending while
                    // a freshly loaded state has nothing to save.
                    this.jcInfo.HasPendingChanges = false;
                }
                catch (JobCostIntegrationException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                    throw new JobCostIntegrationException(
                        string.Format(CultureInfo.CurrentCulture, Strings.LoadXmlExceptionMsg, ex.Message), ex);
                }
            }
            else
            {
                // Empty XML resets jcInfo in place to no selection; the metadata and current
                // integration are left as they were.
                this.jcInfo.Clear();

                this.jcInfo.SelectedInterface = JobCostIntegrationMetadata.NoneSelectedId;

                // set to false we don't have anything to save
                this.jcInfo.HasPendingChanges = false;
            }
        }

        private void SaveXML()
        {
            // Only update the Xml if there are changes.
            if (this.jcInfo.HasPendingChanges)
            {
                try
                {
                    // Sets member string variable for Xml.
                    string jXml = this.jcInfo.Serialize();

                    // The connection type picks the database; the general settings row is read,
                    // its job cost XML replaced and written back, so the other settings are kept.
                    var estimatingConnection = this.ConnectionInfo as EstimateConnectionInfo;
                    if (estimatingConnection != null)
                    {
                        var databaseService = new Data.EstimateService(estimatingConnection);
                        var generalSettings = databaseService.ReadGeneralSettingsInfo();
                        generalSettings.JobCostXml = jXml;
                        databaseService.WriteEntity(generalSettings);
                    }
                    else
                    {
                        var standardDbConnection = this.ConnectionInfo as StandardDBConnectionInfo;
                        if (standardDbConnection != null)
                        {
                            StandardDBService databaseService = new StandardDBService(standardDbConnection);
                            var generalSettings = databaseService.ReadGeneralSettingsInfo();
                            generalSettings.JobCostXml = jXml;
                            databaseService.WriteEntity(generalSettings);
                        }
                    }

                    // set to false since we updated connection
                    this.jcInfo.HasPendingChanges = false;
                }
                catch (JobCostIntegrationException jcEx)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, jcEx);
                    throw;
                }
                catch (Exception ex)
                {
                    EventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, ex);

                    throw new JobCostIntegrationException(
                        string.Format(CultureInfo.CurrentCulture, Strings.JCSavingXMLError, ex.Message), ex);
                }
            }
        }

        /// <summary>
        /// Ensures the object model is properly configured to process a command.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Thrown when a job cost system has not been configured through the API or XML or when the
        /// selected job cost system has not been configured.
        /// </exception>
        private void VerifyState(bool requiresConfiguration)
        {
            // NotSetYetId metadata triggers a reload from the database before the checks.
            if (this.CurrentJobCostIntegrationMetadata.Id == JobCostIntegrationMetadata.NotSetYetId)
            {
                this.LoadXML();
            }

            // Throws InvalidOperationException when no real integration is selected.
            if (!this.IsJobCostSystemDefined)
            {
                throw new InvalidOperationException(Strings.JCInterfaceJobCostSystemNotSelected);
            }

            // Configured means a completed setup that also passes validation; the validation
            // result is cached after its first use.
            if (requiresConfiguration && !this.IsJobCostSystemConfigured)
            {
                throw new InvalidOperationException(Strings.JCInterfaceJobCostSystemNotConfigured);
            }
        }

        /// <summary>
        /// Fill the system exchange data from the job cost info.
        /// </summary>
        private void FillSystemExchangeData()
        {
            // One-way copy from jcInfo into the exchange object. It overwrites unsaved edits in
            // the copied fields and leaves the credentials, SecurityChecked, UserCanceled and the
            // two request flags untouched, so it belongs before integration calls that should see
            // the stored settings.
            this.systemExchangeData.CompanyDisplayName = this.jcInfo.CompanyDisplayName;
            this.systemExchangeData.CompanyId = this.jcInfo.CompanyId;
            this.systemExchangeData.JcXmlData = this.jcInfo.JcXml;
            this.systemExchangeData.ValidSetup = this.jcInfo.InterfaceSetup;

            this.systemExchangeData.DefaultLaborCategory = this.jcInfo.Labor;
            this.systemExchangeData.DefaultMaterialCategory = this.jcInfo.Material;
            this.systemExchangeData.DefaultEquipmentCategory = this.jcInfo.Equipment;
            this.systemExchangeData.DefaultSubcontractorCategory = this.jcInfo.Subcontractor;
            this.systemExchangeData.DefaultOtherCategory = this.jcInfo.Other;

            this.systemExchangeData.AlreadyExported = this.jcInfo.AlreadyExported;
            this.systemExchangeData.LastExportDate = this.jcInfo.LastExportDate;
            this.systemExchangeData.IsProject = this.jcInfo.IsProject;

            this.systemExchangeData.WindowHandle = this.WindowHandle;

            // Proposal and budget history exists only on JobCostSetupData2.
            if (this.systemExchangeData is JobCostSetupData2 data2)
            {
                data2.ProposalExported = this.jcInfo.ProposalExported;
                data2.ProposalLastExported = this.jcInfo.ProposalLastExported;
                data2.BudgetExported = this.jcInfo.BudgetExported;
                data2.BudgetLastExported = this.jcInfo.BudgetLastExported;
            }
        }

        /// <summary>
        /// Empties the system exchange data.
        /// </summary>
        private void EmptySystemExchangeData()
        {
            // Reverse of FillSystemExchangeData: each copied field is written back to jcInfo only
            // when it differs. ValidSetup is not copied back; SetupJobCost sets InterfaceSetup
            // itself.
            if (this.jcInfo.CompanyDisplayName != this.systemExchangeData.CompanyDisplayName)
            {
                this.jcInfo.CompanyDisplayName = this.systemExchangeData.CompanyDisplayName;
            }

            if (this.jcInfo.CompanyId != this.systemExchangeData.CompanyId)
            {
                this.jcInfo.CompanyId = this.systemExchangeData.CompanyId;
            }

            if (this.jcInfo.JcXml != this.systemExchangeData.JcXmlData)
            {
                this.jcInfo.JcXml = this.systemExchangeData.JcXmlData;
            }

            if (this.jcInfo.Labor != this.systemExchangeData.DefaultLaborCategory)
            {
                this.jcInfo.Labor = this.systemExchangeData.DefaultLaborCategory;
            }

            if (this.jcInfo.Material != this.systemExchangeData.DefaultMaterialCategory)
            {
                this.jcInfo.Material = this.systemExchangeData.DefaultMaterialCategory;
            }

            if (this.jcInfo.Equipment != this.systemExchangeData.DefaultEquipmentCategory)
            {
                this.jcInfo.Equipment = this.systemExchangeData.DefaultEquipmentCategory;
            }

            if (this.jcInfo.Subcontractor != this.systemExchangeData.DefaultSubcontractorCategory)
            {
                this.jcInfo.Subcontractor = this.systemExchangeData.DefaultSubcontractorCategory;
            }

            if (this.jcInfo.Other != this.systemExchangeData.DefaultOtherCategory)
            {
                this.jcInfo.Other = this.systemExchangeData.DefaultOtherCategory;
            }

            // The request flags are not copied into jcInfo; they only mark changes pending, so
            // Commit's SaveXML runs.
            if (this.systemExchangeData.ApplyCategoriesToItems)
            {
                this.jcInfo.HasPendingChanges = true;
            }

            if (this.systemExchangeData is JobCostSetupData2 v2 && v2.ImportVendorsIntoAddressBook)
            {
                this.jcInfo.HasPendingChanges = true;
            }

            if (this.jcInfo.AlreadyExported != this.systemExchangeData.AlreadyExported)
            {
                this.jcInfo.AlreadyExported = this.systemExchangeData.AlreadyExported;
            }

            if (this.jcInfo.LastExportDate != this.systemExchangeData.LastExportDate)
            {
                this.jcInfo.LastExportDate = this.systemExchangeData.LastExportDate;
            }

            if (this.jcInfo.IsProject != this.systemExchangeData.IsProject)
            {
                this.jcInfo.IsProject = this.systemExchangeData.IsProject;
            }

            if (this.systemExchangeData is JobCostSetupData2 v22)
            {
                if (this.jcInfo.ProposalExported != v22.ProposalExported)
                {
                    this.jcInfo.ProposalExported = v22.ProposalExported;
                }

                if (this.jcInfo.ProposalLastExported != v22.ProposalLastExported)
                {
                    this.jcInfo.ProposalLastExported = v22.ProposalLastExported;
                }

                if (this.jcInfo.BudgetExported != v22.BudgetExported)
                {
                    this.jcInfo.BudgetExported = v22.BudgetExported;
                }

                if (this.jcInfo.BudgetLastExported != v22.BudgetLastExported)
                {
                    this.jcInfo.BudgetLastExported = v22.BudgetLastExported;
                }
            }
        }

        private void UpdateSageCMIfNeeded()
        {
            // For the ConstructionManagementId integration with no company name yet, the name is
            // taken from the exchange object.
            if (string.IsNullOrEmpty(this.jcInfo.CompanyDisplayName) && this.metadata.Id == JobCostIntegrationIdentifiers.ConstructionManagementId)
            {
                this.jcInfo.CompanyDisplayName = this.systemExchangeData.CompanyDisplayName;
            }

            // Empty credentials fall back to the AccountId and IntegrationKey of the exchange
            // object's nested settings; when that object is null they become null.
            if (string.IsNullOrEmpty(this.systemExchangeData.UserName))
            {
                this.systemExchangeData.UserName = this.systemExchangeData.SageCM?.AccountId;
            }

            if (string.IsNullOrEmpty(this.systemExchangeData.Password))
            {
                this.systemExchangeData.Password = this.systemExchangeData.SageCM?.IntegrationKey;
            }
        }
    }
}
