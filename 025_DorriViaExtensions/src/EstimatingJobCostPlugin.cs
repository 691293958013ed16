namespace DorriVia.Extensions
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Globalization;
  using System.Linq;
  using System.Windows.Forms;
  using System.Windows.Interop;
  using DorriVia.Catalog;
  using DorriVia.Data;
  using DorriVia.Database;
  using DorriVia.Diagnostics;
  using DorriVia.Extensions.Resources;
  using DorriVia.Extensions.Windows;
  using Sage.Extensions;
  using Sage.JobCostIntegration;
  using JobCostCache = DorriVia.JobCost.JobCostCache;
  using JobCostFormatFieldType = DorriVia.JobCost.JobCostFormatFieldType;
  using JobCostInfo = DorriVia.JobCost.JobCostInfo;
  using JobCostSystemInfo = DorriVia.JobCost.JobCostIntegrationMetadata;
  using LogOnInfo = DorriVia.JobCost.LogOnInfo;
  using QueryToCreateNewJob = DorriVia.JobCost.Views.QueryToCreateNewJob;

  /// <summary>
  /// Represents a DorriVia interface to the job cost systems.
  /// </summary>
  public sealed class EstimatingJobCostPlugin : IDisposable
  {
    /// <summary>
    /// The WBS index of the location column.
    /// </summary>
    public const int LocationIndex = -1;

    /// <summary>
    /// The WBS index of the assembly column.
    /// </summary>
    public const int AssemblyIndex = -2;

    /// <summary>
    /// The WBS index of the group phase column.
    /// </summary>
    public const int GroupPhaseIndex = -3;

    /// <summary>
    /// The WBS index of the material class column.
    /// </summary>
    public const int MaterialClassIndex = -4;

    /// <summary>
    /// The WBS index of the model class column.
    /// </summary>
    public const int ModelClassIndex = -5;

    /// <summary>
    /// The WBS index of the phase code column.
    /// </summary>
    public const int PhaseCodeIndex = -6;

    /// <summary>
    /// The WBS index of the price code column.
    /// </summary>
    public const int PriceCodeIndex = -7;

    /// <summary>
    /// The WBS index of the subcontractor name column.
    /// </summary>
    public const int SubcontractorNameIndex = -8;

    /// <summary>
    /// The WBS index of the vendor name column.
    /// </summary>
    public const int VendorNameIndex = -9;

    /// <summary>
    /// Initializes a new instance of the <see cref="EstimatingJobCostPlugin"/> class.
    /// </summary>
    public EstimatingJobCostPlugin()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EstimatingJobCostPlugin"/> class.
    /// </summary>
    /// <remarks>When created through this constructor the <see cref="EstimatingJobCostPlugin"/> is automatically initialized.</remarks>
    /// <param name="connection">Database connection information.</param>
    public EstimatingJobCostPlugin(ConnectionInfo connection) : this()
    {
      this.Initialize(connection);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EstimatingJobCostPlugin"/> class.
    /// </summary>
    /// <remarks>When created through this constructor the <see cref="EstimatingJobCostPlugin"/> is automatically initialized.</remarks>
    /// <param name="connectionInfo">Database connection information.</param>
    /// <param name="entity">General setting entity.</param>
    public EstimatingJobCostPlugin(ConnectionInfo connectionInfo, GeneralSettingsInfoEntity entity) : this()
    {
      if (entity == null)
      {
        throw new ArgumentNullException(nameof(entity));
      }

      this.Initialize(connectionInfo, entity.JobCostXml, null);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EstimatingJobCostPlugin"/> class.
    /// </summary>
    /// <remarks>When created through this constructor with a non-null session, the <see cref="EstimatingJobCostPlugin"/> is automatically initialized.</remarks>
    /// <param name="connectionInfo">Database connection information.</param>
    /// <param name="jobCostXml">Job cost information.</param>
    /// <param name="session">Session information.</param>
    public EstimatingJobCostPlugin(ConnectionInfo connectionInfo, string jobCostXml, JobCostSession session) : this()
    {
      this.Initialize(connectionInfo, jobCostXml, session);
    }

    /// <summary>
    /// Gets the Sage 300 Construction job cost plugin id.
    /// </summary>
    public static Guid Sage300ConstructionJobCostInterfaceGuid { get; } = new Guid("D23CD8D2-5BFA-4A07-A974-0CBEC8D0BBF9");

    /// <summary>
    /// Gets the Text job cost plugin id.
    /// </summary>
    public static Guid TextJobCostInterfaceGuid { get; } = new Guid("3582c04c-696d-4b5c-8241-685394ba4edd");

    /// <summary>
    /// Gets the Sage 100-Contractor job cost plugin id.
    /// </summary>
    public static Guid S100JobCostInterfaceGuid { get; } = new Guid("4FD2B286-41D9-435C-A447-F6322424A320");

    /// <summary>
    /// Gets the Sage Intacct job cost plugin id.
    /// </summary>
    public static Guid SageIntacctJobCostInterfaceGuid { get; } = new Guid("08238B25-5B78-4C6D-AEAD-F4B4D36439DF");

    /// <summary>
    /// Gets the Sage 300 CM job cost plugin id.
    /// </summary>
    public static Guid SageCMJobCostInterfaceGuid { get; } = new Guid("EF9BC23C-ECF7-4BDB-A709-7B06903CCD9B");

    /// <summary>
    /// Gets or sets a value indicating whether a job cost plugin is available.
    /// </summary>
    public bool ExtensionNotFound { get; set; }

    /// <summary>
    /// Gets a value indicating whether categories should be applied to the items.
    /// </summary>
    public bool ApplyJobCostCategories
    {
      get
      {
        return m_systemExchangeData.ApplyCategoriesToItems;
      }
    }

    /// <summary>
    /// Process-wide cache of sessions keyed by plugin id and company name, shared by every instance
    /// of this class. Entries are added only by GetSession and AddLockedSessionToSessions and never
    /// removed here. The dictionary has no locking, so access is expected from one thread at a
    /// time.
    /// </summary>
    private static Dictionary<(Guid PluginId, string CompanyName), JobCostSession> sessions = new Dictionary<(Guid, string), JobCostSession>();

    /// <summary>
    /// Retrieve a session based on the arguments. Cache sessions that are not cached and have accessed the plugin it it's host.
    /// </summary>
    /// <param name="pluginId">The plugin id.</param>
    /// <param name="companyName">The company name.</param>
    /// <returns>The matching session or a ready to call logon session.</returns>
    public static JobCostSession GetSession(Guid pluginId, string companyName)
    {
      if (!sessions.TryGetValue((pluginId, companyName), out var matchedSession))
      {
        matchedSession = new JobCostSession(DorriVia.Database.SqlSessionInfo.EstimateDBConnectionInfo.ConnectionString, pluginId, companyName);

        // LogOn doesn't cache unsuccessful Logons
        if (matchedSession.ReadLogOnInfo().PluginId == Guid.Empty)
        {
          return matchedSession;
        }

        // The session was cached but was unused during the application session. Both Account Id and Integration Key are blank as an indication.
        matchedSession.LoggedOn = true;
        sessions[(matchedSession.PluginId, matchedSession.CompanyName)] = matchedSession;
      }

      return matchedSession;
    }

    /// <summary>
    /// Retrieve a session based on current job cost information.
    /// </summary>
    /// <returns>The matching session or a ready to call logon session.</returns>
    public JobCostSession GetSession()
    {
      return GetSession(this.m_jcInfo.SelectedInterface, this.m_jcInfo.CompanyDisplayName);
    }

    private JobCostCache Cache
    {
      get
      {
        // Recreated on demand; cache contents are never refreshed by this class other than
        // clearing the job list.
        return this.m_cache ?? (this.m_cache = new JobCostCache());
      }
    }

    // Initialized at the top, LoadXML for Estimating and StdDb, Refresh(user)
    private JobCostCache m_cache = new JobCostCache();

    // Initialized at the top, By LoadXML.
    private JobCostInfo m_jcInfo = new JobCostInfo();

    // Initialized at the top, and used whenever the job cost system gets changed.
    private JobCostSystemInfo m_jcSystemInfo = JobCostSystemInfo.NoneMetadata;

    // Initialized at the top, and used as exchange by services and plugins.
    private JobCostSetupData m_systemExchangeData = new JobCostSetupData2();

    /// <summary>
    /// Gets or sets a value indicating whether this job cost integration supports Job Lists.
    /// </summary>
    public bool SupportJobList { get; private set; } = true;

    /// <summary>
    /// Gets or sets a value indicating whether this job cost integration supports Cost Code Lists.
    /// </summary>
    public bool SupportCostCodeList { get; private set; } = true;

    /// <summary>
    /// Gets or sets a value indicating whether this job cost integration supports Diplaying an auxillary Company value.
    /// </summary>
    public bool SupportCompanyDisplay { get; private set; } = true;

    /// <summary>
    /// Gets or sets a value indicating whether the active connection <see cref="CompanyName"/> value has changed.
    /// </summary>
    public bool CompanyChanged { get; set; }

    private static string Truncate(string value, int maximumLength)
    {
      if (value == null || value.Length <= maximumLength)
      {
        return value;
      }

      return value.Substring(0, maximumLength);
    }

    /// <summary>
    /// Gets or sets the plugin id, display name and security checked status.
    /// </summary>
    public JobCostSession Session
    {
      get
      {
        return new JobCostSession
        {
          PluginId = m_jcInfo.SelectedInterface,
          CompanyName = m_jcInfo.CompanyDisplayName,
          UserName = m_systemExchangeData.UserName,
          Password = m_systemExchangeData.Password,
          LoggedOn = m_systemExchangeData.SecurityChecked
        };
      }

      private set
      {
        if (value != null)
        {
          m_jcInfo.SelectedInterface = value.PluginId;
          m_jcInfo.CompanyDisplayName = value.CompanyName;
          m_systemExchangeData.UserName = value.UserName;
          m_systemExchangeData.Password = value.Password;
          m_systemExchangeData.SecurityChecked = value.LoggedOn;
        }
      }
    }

    /// <summary>
    /// Gets or sets the connection info used to load the object.
    /// </summary>
    public ConnectionInfo ConnectionInfo { get; set; }

    /// <summary>
    /// Gets a value indicating whether a job cost system has been defined.
    /// </summary>
    public bool IsJobCostSystemDefined
    {
      get
      {
        return JobCostSystemInfo.IsRealIntegration(CurrentJobCostSystem);
      }
    }

    /// <summary>
    /// Gets a value indicating whether a job cost system has been defined.
    /// </summary>
    public bool IsJobCostSystemConfigured
    {
      get
      {
        return this.IsJobCostSystemDefined && m_jcInfo.InterfaceSetup && this.IsJobCostSetupValid;
      }
    }

    /// <summary>
    /// Gets a value indicating whether the job cost system supports Adv Job Cost Options.
    /// </summary>
    public bool IsAdvancedJobCostSystem
    {
      get
      {
        return this.IsJobCostSystemDefined && this.CurrentJobCostInterface is IEstJobCostInterface4;
      }
    }

    /// <summary>
    /// Gets or sets the current job cost system information.
    /// </summary>
    public JobCostSystemInfo CurrentJobCostSystem
    {
      get
      {
        return m_jcSystemInfo;
      }

      set
      {
        // A null system is stored as the "none" system, never as null. Setting this property loads
        // the plugin, which can throw, and then copies the exchange data back into the job cost
        // info.
        m_jcSystemInfo = value ?? JobCostSystemInfo.NoneMetadata;
        this.SelectJobCostSystem(m_jcSystemInfo.Id);
        this.EmptySystemExchangeData();
      }
    }

    /// <summary>
    /// Gets or sets the company display name.
    /// </summary>
    /// <remarks>
    /// This property is not used by all job cost systems but is most often used to represent a database name.
    /// </remarks>
    public string CompanyName
    {
      get
      {
        return m_jcInfo.CompanyDisplayName;
      }

      set
      {
        m_jcInfo.CompanyDisplayName = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether crew units should be converted.
    /// </summary>
    public bool ConvertCrewUnits
    {
      get
      {
        return m_jcInfo.ConvertCrewUnits;
      }

      set
      {
        m_jcInfo.ConvertCrewUnits = value;
      }
    }

    /// <summary>
    /// Gets the default category value.
    /// </summary>
    /// <param name="category">Category of interest.</param>
    /// <returns>The default category if one exists or string.Empty .</returns>
    public string GetDefaultCategoryValue(JobCostCategory category)
    {
      return m_jcInfo.GetDefaultCategoryValue((DorriVia.JobCost.JobCostCategory)category);
    }

    /// <summary>
    /// Gets a value indicating whether the current Plugin supports Window presentation.
    /// </summary>
    public bool SupportWindows { get; private set; }

    /// <summary>
    /// Gets or sets the parent window handle.
    /// </summary>
    /// <remarks>
    /// This is used to provide an alternate parent for plugins that present GUIs; the standard is to use the current process main window.
    /// </remarks>
    public IntPtr WindowHandle
    {
      get
      {
        return m_systemExchangeData.WindowHandle;
      }

      set
      {
        m_systemExchangeData.WindowHandle = value;
      }
    }

    // Initialized through selecting a JCS, set to Null on selection with blank id.
    private IEstJobCostInterface2 CurrentJobCostInterface { get; set; }

    // Initialized through IsJobCostSystemConfigured property.
    private bool IsJobCostSetupValid
    {
      get
      {
        // Validation runs once, lazily, against whatever exchange data is loaded at first access.
        // SetupJobCost sets both flags to true after a successful setup, so the plugin's validator
        // is not asked again for the life of this instance.
        if (!hasJobCostSetupBeenChecked)
        {
          // Only validate once, and before the first configure cycle.
          isJobCostSetupValid = this.ValidateSetup();
          hasJobCostSetupBeenChecked = true;
        }

        return isJobCostSetupValid;
      }
    }

    // Initialized through IsJobCostSetupValid and SetupJobCost.
    private bool isJobCostSetupValid;

    // Initialized through IsJobCostSetupValid and SetupJobCost.
    private bool hasJobCostSetupBeenChecked;

    #region JCI Access

    /// <summary>
    /// Initializes the plugin from the specified database.
    /// </summary>
    /// <param name="connection">Database connection information.</param>
    public void Initialize(ConnectionInfo connection)
    {
      if (connection == null)
      {
        throw new ArgumentNullException(nameof(connection));
      }

      // Note: This is only used by the Estimate service to preload job cost data
      this.ConnectionInfo = connection;
      // Loading the XML may select and load a plugin before the exchange data is filled.
      this.LoadXML();
      this.FillSystemExchangeData();
    }

    /// <summary>
    /// Initializes the plugin from the specified database.
    /// </summary>
    /// <param name="connection">Database connection information.</param>
    /// <param name="jobCostXml">Job cost.</param>
    /// <param name="session">Session information. Leave null to not reset or if unknown.</param>
    public void Initialize(ConnectionInfo connection, string jobCostXml, JobCostSession session)
    {
      if (connection == null)
      {
        throw new ArgumentNullException(nameof(connection));
      }

      // Initialize(...) is used to switch connection information.
      this.ConnectionInfo = connection;

      // Load the xml and reset all system exchange data properties
      this.LoadXML(jobCostXml);

      // Populate system exchange data from object properties.
      this.FillSystemExchangeData();

      // Only authorize this session when logging in. This state will cause no re-login.
      // A Null session is used as an indication that the calling process does not know anything about the session, including it's non-existence.
      if (session != null && session.PluginId == m_jcInfo.SelectedInterface && session.CompanyName == m_jcInfo.CompanyDisplayName)
      {
        this.m_systemExchangeData.UserName = session.UserName;
        this.m_systemExchangeData.Password = session.Password;
      }

      // A null session always revokes SecurityChecked, while a mismatched non-null session keeps
      // the current state.
      if (session == null)
      {
        this.m_systemExchangeData.SecurityChecked = false;
      }
    }

    /// <summary>
    /// Resets the internal job cost information.
    /// </summary>
    public void Clear()
    {
      m_jcInfo = new JobCostInfo
      {
        SelectedInterface = JobCostSystemInfo.NoneSelectedId,
        HasPendingChanges = false
      };

      this.FillSystemExchangeData();
    }

    /// <summary>
    /// Gets a value indicating whether job cost information has been changed internally or through a setup process.
    /// </summary>
    public bool HasPendingChanges
    {
      get
      {
        return m_jcInfo.HasPendingChanges;
      }
    }

    /// <summary>
    /// Persists the internal information.
    /// </summary>
    public void Commit()
    {
      // If any item values need to be updated for the new job cost categories then do it now
      if (m_systemExchangeData.ApplyCategoriesToItems)
      {
        if (this.ConnectionInfo == null)
        {
          throw new InvalidOperationException(Strings.CommitConnectionNullMsg);
        }

        bool isEstimateConnection = this.ConnectionInfo is EstimateConnectionInfo;
        // The entity only carries the five default categories; the service applies them to the
        // items in the matching database kind.
        ItemEntity item = isEstimateConnection ? (ItemEntity)new EstimateItemEntity() : new StandardDBItemEntity();
        try
        {
          item.LaborCategory.JobCostCategory = m_systemExchangeData.DefaultLaborCategory;
          item.MaterialCategory.JobCostCategory = m_systemExchangeData.DefaultMaterialCategory;
          item.EquipmentCategory.JobCostCategory = m_systemExchangeData.DefaultEquipmentCategory;
          item.SubcontractCategory.JobCostCategory = m_systemExchangeData.DefaultSubcontractorCategory;
          item.OtherCategory.JobCostCategory = m_systemExchangeData.DefaultOtherCategory;
          ItemService itemService = isEstimateConnection ? new EstimateItemService((EstimateConnectionInfo)this.ConnectionInfo) : new StandardDBItemService((StandardDBConnectionInfo)this.ConnectionInfo);
          itemService.UpdateJobCostCategories(item);
          // Cleared only after the update succeeds, so a failure leaves the request pending for
          // the next Commit.
          m_systemExchangeData.ApplyCategoriesToItems = false;
        }
        catch (JobCostInterfaceException e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw;
        }
        catch (Exception e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCInterfaceCommitFailedMsg, e.Message), e);
        }
      }

      // Import Address Book companies if necessary
      JobCostSetupData2 data2 = m_systemExchangeData as JobCostSetupData2;
      // Vendor import runs before the save and the flag is cleared first, so the request is not
      // stored and repeated on the next Commit.
      if (data2 is { ImportVendorsIntoAddressBook: true })
      {
        this.StartImportVendors();

        // Don't save this state exit the application this option is no longer checked.
        data2.ImportVendorsIntoAddressBook = false;
      }

      // Save the internal xml
      this.SaveXML();
    }

    // Use the plugin GUID to locate the job cost plugin and cause it to load.
    private void SelectJobCostSystem(Guid jobCostExtensionId)
    {
      // The interface is cleared first so a failed load leaves no plugin selected rather than the
      // previous one.
      this.CurrentJobCostInterface = null;

      // Only process Job Cost selections
      if (jobCostExtensionId != JobCostSystemInfo.NoneSelectedId)
      {
        try
        {
          var stopwatch = new Stopwatch();
          stopwatch.Start();

          this.ExtensionNotFound = false;
          var extension = JobCostExtensionLoader.GetExtension(jobCostExtensionId);
          if (extension != null)
          {
            // Capture the found extension.
            this.CurrentJobCostInterface = extension.Value;
            this.m_jcSystemInfo = extension.Metadata;

            // Only a change of plugin wipes credentials and the stored job cost info; loading the
            // same id again keeps the company, categories and export state.
            if (jobCostExtensionId != m_jcInfo.SelectedInterface)
            {
              // Switching between job cost system requires a clear of internal information.
              m_systemExchangeData.UserName = string.Empty;
              m_systemExchangeData.Password = string.Empty;
              m_systemExchangeData.SecurityChecked = false;

              // Call reset job cost when successfully switching interface
              this.Clear();

              // Reset the Job Cost info selected interface id
              m_jcInfo.SelectedInterface = jobCostExtensionId;
            }

            // Plugins older than IEstJobCostInterface3 cannot report their capabilities, so job
            // lists, cost code lists and the company display are all assumed to be supported.
            if (this.CurrentJobCostInterface is IEstJobCostInterface3 jobCostExtension3)
            {
              SupportCostCodeList = jobCostExtension3.SupportCostCodeList;
              SupportJobList = jobCostExtension3.SupportJobList;
              SupportCompanyDisplay = jobCostExtension3.SupportCompanyNameDisplay;
            }
            else
            {
              SupportCostCodeList = true;
              SupportJobList = true;
              SupportCompanyDisplay = true;
            }

            if (this.CurrentJobCostInterface is IEstJobCostInterfaceWindows)
            {
              this.SupportWindows = true;
            }
            else
            {
              this.SupportWindows = false;
            }
          }

          stopwatch.Stop();

          // The not-found case is checked after the stopwatch stops and throws from inside the
          // try; JobCostInterfaceException is not one of the catch types below, so it reaches the
          // caller unchanged with ExtensionNotFound left true.
          if (extension == null)
          {
            this.ExtensionNotFound = true;

            string jobCostInterfaceMessage;
            if (jobCostExtensionId == Sage300ConstructionJobCostInterfaceGuid)
            {
              jobCostInterfaceMessage = string.Format(CultureInfo.CurrentCulture, Strings.Sage300CreJCInterfaceNotFound, jobCostExtensionId, ExtensionEnvironment.JobCostExtensionsFolder);
            }
            else if (jobCostExtensionId == S100JobCostInterfaceGuid)
            {
              jobCostInterfaceMessage = string.Format(CultureInfo.CurrentCulture, Strings.S100CJCInterfaceNotFound, jobCostExtensionId, ExtensionEnvironment.JobCostExtensionsFolder);
            }
            else if (jobCostExtensionId == TextJobCostInterfaceGuid)
            {
              jobCostInterfaceMessage = string.Format(CultureInfo.CurrentCulture, Strings.TextJCInterfaceNotFound, jobCostExtensionId, ExtensionEnvironment.JobCostExtensionsFolder);
            }
            else if (jobCostExtensionId == SageIntacctJobCostInterfaceGuid)
            {
              jobCostInterfaceMessage = string.Format(CultureInfo.CurrentCulture, Strings.SageIntacctJCInterfaceNotFound, jobCostExtensionId, ExtensionEnvironment.JobCostExtensionsFolder);
            }
            else if (jobCostExtensionId == SageCMJobCostInterfaceGuid)
            {
              jobCostInterfaceMessage = string.Format(CultureInfo.CurrentCulture, Strings.SageCMJCInterfaceNotFound, jobCostExtensionId, ExtensionEnvironment.JobCostExtensionsFolder);
            }
            else
            {
              jobCostInterfaceMessage = string.Format(CultureInfo.CurrentCulture, Strings.UnknownJCInterfaceNotFound, jobCostExtensionId, ExtensionEnvironment.JobCostExtensionsFolder);
            }

            throw new JobCostInterfaceException(jobCostInterfaceMessage);
          }
        }
        catch (System.ComponentModel.Composition.CompositionException e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e, Strings.JCInterfaceGetExtensionsFailedEventLogMsg);
          throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCInterfaceGetExtensionsFailedMsg, e.Message), e);
        }
        catch (MissingMemberException e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e, Strings.JCInterfaceGetExtensionsFailedEventLogMsg);
          throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCInterfaceGetExtensionsContractFailedMsg, e.Message), e);
        }
        catch (MemberAccessException e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e, Strings.JCInterfaceGetExtensionsFailedEventLogMsg);
          throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCInterfaceGetExtensionsContractFailedMsg, e.Message), e);
        }
        catch (InvalidOperationException e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e, Strings.JCInterfaceGetExtensionsFailedEventLogMsg);
          throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCInterfaceGetExtensionsFailedMsg, e.Message), e);
        }
        catch (Sage.Extensions.ExtensionCheckException e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e, Strings.JCInterfaceGetExtensionsFailedEventLogMsg);
          // Some extension checks fail with no message, so a generic text is used to keep the
          // user-facing exception from being blank.
          string exceptionMessage = e.Message;
          if (string.IsNullOrEmpty(e.Message))
          {
            exceptionMessage = Strings.JCInterfacePerformCheckFailedNoMsg;
          }

          throw new JobCostInterfaceException(exceptionMessage, e);
        }
      }

      // None was selected, wait for this save so that None is selected and not the previous plugin.
      else
      {
        this.Clear();

        // Set the local change flag here because none is a valid selection
        m_jcInfo.HasPendingChanges = true;
      }
    }

    /// <summary>
    /// Resets all properties to their persisted state.
    /// </summary>
    public void Refresh()
    {
      this.Initialize(this.ConnectionInfo);
    }

    /// <summary>
    /// Gets the maximum category length.
    /// </summary>
    public int MaxCategoryFieldSize
    {
      get
      {
        if (this.CurrentJobCostInterface != null)
        {
          return this.CurrentJobCostInterface.MaxCategorySize;
        }

        return 0;
      }
    }

    /// <summary>
    /// Gets the maximum cost code length.
    /// </summary>
    public int MaxCostCodeFieldSize
    {
      get
      {
        if (this.CurrentJobCostInterface != null)
        {
          return this.CurrentJobCostInterface.MaxCostCodeSize;
        }

        return 0;
      }
    }

    /// <summary>
    /// Gets the maximum job number length.
    /// </summary>
    public int MaxJobFieldSize
    {
      get
      {
        if (this.CurrentJobCostInterface != null)
        {
          return this.CurrentJobCostInterface.MaxJobSize;
        }

        return 0;
      }
    }

    /// <summary>
    /// Starts the setup process for the currently selected job cost system.
    /// </summary>
    public void SetupJobCost()
    {
      // Check the plugin
      this.VerifyState(false);

      try
      {
        // Configure the plugin to handle getting the parent's window handle
        this.FillSystemExchangeData();
        m_systemExchangeData.WindowHandle = this.WindowHandle;

        string previousId = m_systemExchangeData.CompanyId;

        // Check to see if the existing data is invalid to see if it should be passed into the new connection attempt
        if (!this.IsJobCostSetupValid)
        {
          // The Xml and company information is not valid.
          m_systemExchangeData.JcXmlData = string.Empty;

          // Adv Job Costs uses Catalog Db as a data store, company display information made prior the real connection is not true setup.
          m_systemExchangeData.CompanyDisplayName = string.Empty;
          m_systemExchangeData.CompanyId = string.Empty;
        }

        // To make sure it was reset
        this.SelectJobCostSystem(this.CurrentJobCostSystem.Id);

        // Retrieve the cache session.
        var session = this.GetSession();
        // A non-minimum lock time means an earlier log-on for this plugin and company is still
        // held, so setup runs already authorised and no new log-on record is written afterwards.
        bool alreadyLoggedOn = session.LockedAt != DateTime.MinValue;

        if (alreadyLoggedOn)
        {
          m_systemExchangeData.SecurityChecked = true;
        }

        // Compose current credentials for the logon process.
        m_systemExchangeData.UserName = session.UserName;
        m_systemExchangeData.Password = session.Password;

        // Setup replaces the exchange object with whatever the plugin returns, so the credentials
        // and company fields written above are only the input to the plugin.
        m_systemExchangeData = this.CurrentJobCostInterface.SetupAccountingConnection(m_systemExchangeData);

        // On cancel the flag is cleared so the next plugin call does not see a stale cancel, and
        // SecurityChecked is dropped; the setup-valid flags and InterfaceSetup stay as they were.
        if (m_systemExchangeData.UserCanceled)
        {
          m_systemExchangeData.UserCanceled = false;
          m_systemExchangeData.SecurityChecked = false;
          return;
        }

        this.isJobCostSetupValid = true;
        this.hasJobCostSetupBeenChecked = true;

        // A different company id after setup only counts as a company change for estimate
        // connections; the log-on applied to the old company, so SecurityChecked is reset to force
        // a fresh log-on for the new one.
        if (previousId != m_systemExchangeData.CompanyId && this.ConnectionInfo is EstimateConnectionInfo)
        {
          this.CompanyChanged = true;

          // No one should be concerned with the company since no Logon was applied to this company.
          m_systemExchangeData.SecurityChecked = false;
        }

        // The new session is keyed by the plugin and company read before setup, and its record
        // keeps the old LockedAt, which is DateTime.MinValue on this path; whether it ends up
        // cached depends on what ReadLogOnInfo returns in AddLockedSessionToSessions.
        if (!alreadyLoggedOn)
        {
          var newSession = new JobCostSession(DorriVia.Database.SqlSessionInfo.EstimateDBConnectionInfo.ConnectionString);
          newSession.ApplicationName = AppDomain.CurrentDomain.FriendlyName;
          newSession.PluginId = session.PluginId;
          newSession.CompanyName = session.CompanyName;
          newSession.UserName = m_systemExchangeData.UserName;
          newSession.Password = m_systemExchangeData.Password;

          // Report to the session that a connection was started.
          newSession.WriteAndHoldLogOnInfo(
            new LogOnInfo
            {
              PluginId = session.PluginId,
              CompanyName = session.CompanyName,
              UserName = m_systemExchangeData.UserName,
              Password = m_systemExchangeData.Password,
              LockedAt = session.LockedAt,
            });

          this.AddLockedSessionToSessions(newSession);
        }
      }
      catch (JobCostInterfaceException e)
      {
        EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
        throw;
      }
      catch (Exception e)
      {
        EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
        throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, e.Message), e);
      }

      // Reached only when setup completed without an exception; the early return on cancel skips
      // this block, so InterfaceSetup is set only after a non-cancelled, valid setup.
      if (!m_systemExchangeData.UserCanceled && m_systemExchangeData.ValidSetup)
      {
        // Setup on local information interface setup flag
        m_jcInfo.InterfaceSetup = true;

        // Cause a system xml to be created, chance to perform a blank entry.
        this.EmptySystemExchangeData();
      }
    }

    /// <summary>
    /// Gets the category list from the job cost system.
    /// </summary>
    /// <returns>The category list.</returns>
    public IList<CategoryListData> CategoryList()
    {
      if (this.LogOn())
      {
        try
        {
          var stopwatch = new Stopwatch();
          stopwatch.Start();

          this.FillSystemExchangeData();
          // The cache is keyed by company id, so switching company reads a fresh list while
          // switching back reuses the earlier one.
          var cachedCategories = JobCostTwin.List<CategoryListData>(this.Cache.CategoryList(m_systemExchangeData.CompanyId));
          if (cachedCategories == null)
          {
            cachedCategories = this.CurrentJobCostInterface.CategoryList(m_systemExchangeData);
            // Padding happens once, before caching; later calls return the cached, already padded
            // ids. Ids are right-justified with spaces, for example "12" with a maximum size of 5
            // becomes "   12"; ids already at or over the size are left unchanged.
            if (cachedCategories != null && this.ShouldPad(m_systemExchangeData.CompanyId, JobCostFormatFieldType.Category))
            {
              foreach (var category in cachedCategories)
              {
                if (category.Id.Length < this.MaxCategoryFieldSize)
                {
                  category.Id = category.Id.PadLeft(this.MaxCategoryFieldSize);
                }
              }
            }

            this.Cache.SetCategoryList(m_systemExchangeData.CompanyId, JobCostTwin.List<DorriVia.JobCost.CategoryListData>(cachedCategories));
          }

          stopwatch.Stop();
          return cachedCategories;
        }
        catch (JobCostInterfaceException e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw;
        }
        catch (Exception e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, e.Message), e);
        }
      }

      // Null means the log-on failed or was cancelled; it is not an empty list.
      return null;
    }

    /// <summary>
    /// Gets the cost code list this company id using the job cost data.
    /// </summary>
    /// <returns>The cost code list.</returns>
    public IList<CostCodeListData> CostCodeList()
    {
      return this.CostCodeList(false);
    }

    /// <summary>
    /// Gets the cost code list this company id using the job cost data.
    /// </summary>
    /// <param name="forcePadding">Indicates, if true, the result _must_ be padded.</param>
    /// <returns>The cost code list.</returns>
    public IList<CostCodeListData> CostCodeList(bool forcePadding)
    {
      if (this.LogOn())
      {
        try
        {
          this.FillSystemExchangeData();
          var cachedCategories = JobCostTwin.List<CostCodeListData>(this.Cache.CostCodeList(m_systemExchangeData.CompanyId));
          if (cachedCategories == null)
          {
            // forcePadding only affects a list fetched now; a list already cached for this company
            // is returned as cached, padded or not.
            bool shouldPad = forcePadding || this.ShouldPad(m_systemExchangeData.CompanyId, JobCostFormatFieldType.CostCode);
            cachedCategories = this.CurrentJobCostInterface.CostCodeList(m_systemExchangeData);
            if (cachedCategories != null && shouldPad)
            {
              foreach (var cc in cachedCategories)
              {
                if (cc.Id.Length < this.MaxCostCodeFieldSize)
                {
                  cc.Id = cc.Id.PadLeft(this.MaxCostCodeFieldSize);
                }
              }
            }

            this.Cache.SetCostCodeList(m_systemExchangeData.CompanyId, JobCostTwin.List<DorriVia.JobCost.CostCodeListData>(cachedCategories));
          }

          return cachedCategories;
        }
        catch (JobCostInterfaceException e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw;
        }
        catch (Exception e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, e.Message), e);
        }
      }

      return null;
    }

    /// <summary>
    /// Gets the Job list for the job cost system.
    /// </summary>
    /// <returns>The job list.</returns>
    public IList<JobListData> JobList()
    {
      if (this.LogOn())
      {
        try
        {
          this.FillSystemExchangeData();
          var cachedCategories = JobCostTwin.List<JobListData>(this.Cache.JobList(m_systemExchangeData.CompanyId));
          if (cachedCategories == null)
          {
            cachedCategories = this.CurrentJobCostInterface.JobList(m_systemExchangeData);
            if (cachedCategories != null && this.ShouldPad(m_systemExchangeData.CompanyId, JobCostFormatFieldType.Job))
            {
              foreach (var category in cachedCategories)
              {
                if (category.Id.Length < this.MaxJobFieldSize)
                {
                  category.Id = category.Id.PadLeft(this.MaxJobFieldSize);
                }
              }
            }

            this.Cache.SetJobList(m_systemExchangeData.CompanyId, JobCostTwin.List<DorriVia.JobCost.JobListData>(cachedCategories));
          }

          return cachedCategories;
        }
        catch (JobCostInterfaceException e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw;
        }
        catch (Exception e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, e.Message), e);
        }
      }

      return null;
    }

    /// <summary>
    /// Starts the external GUI to select a Category based upon <i>initialCategory</i>.
    /// </summary>
    /// <param name="jobNumber">The job number to select a Category against.</param>
    /// <param name="initialCategory">The initial/default category Id or empty.</param>
    /// <returns>The selected Category, or empty. Throws an exception when the job cost system not configured or not found.</returns>
    public string ShowCategoryWindow(string jobNumber, string initialCategory)
    {
      try
      {
        var windowedInterface = this.CurrentJobCostInterface as IEstJobCostInterfaceWindows;
        if (windowedInterface != null)
        {
          // Sage 300 CM doesn't require username or password credentials.
          if (this.CurrentJobCostSystem.Id == SageCMJobCostInterfaceGuid || this.LogOn())
          {
            return windowedInterface.ShowJobCostCategoryWindow(m_systemExchangeData, jobNumber, initialCategory);
          }
        }
      }
      catch (JobCostInterfaceException e)
      {
        EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
        System.Windows.MessageBox.Show(Strings.JobCostInterfaceError, Strings.JobCostInterfaceErrorCaption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
      }

      return string.Empty;
    }

    /// <summary>
    /// Starts the external GUI to select a Cost Code based upon <i>initialCostCode</i>.
    /// </summary>
    /// <param name="jobNumber">The job number to select a Cost Code against.</param>
    /// <param name="initialCostCode">The initial/default cost code Id or empty.</param>
    /// <returns>The selected cost code, or empty. Throws an exception when the job cost system not configured or not found.</returns>
    public string ShowCostCodeWindow(string jobNumber, string initialCostCode)
    {
      try
      {
        var windowedInterface = this.CurrentJobCostInterface as IEstJobCostInterfaceWindows;
        if (windowedInterface != null && this.LogOn())
        {
          return windowedInterface.ShowJobCostCodeWindow(m_systemExchangeData, jobNumber, initialCostCode);
        }
      }
      catch (JobCostInterfaceException e)
      {
        EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
        System.Windows.MessageBox.Show(Strings.JobCostInterfaceError, Strings.JobCostInterfaceErrorCaption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
      }

      return string.Empty;
    }

    /// <summary>
    /// Starts the external GUI to select a Job.
    /// </summary>
    /// <returns>The selected Job, or empty. Throws an exception when the job cost system not configured or not found.</returns>
    public string ShowJobWindow()
    {
      try
      {
        var windowedInterface = this.CurrentJobCostInterface as IEstJobCostInterfaceWindows;
        if (windowedInterface != null && this.LogOn())
        {
          return windowedInterface.ShowJobCostJobWindow(m_systemExchangeData);
        }
      }
      catch (JobCostInterfaceException e)
      {
        EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
        System.Windows.MessageBox.Show(Strings.JobCostInterfaceError, Strings.JobCostInterfaceErrorCaption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
      }

      return string.Empty;
    }

    /// <summary>
    /// Adds a session with locks to the sessions.
    /// </summary>
    /// <param name="session">A session with logon info set.</param>
    private void AddLockedSessionToSessions(JobCostSession session)
    {
      session.ReadLogOnInfo();
      // A LockedAt of DateTime.MinValue means the log-on record was not held, so only sessions
      // that really hold a lock are cached; an unlocked session stays out so the next GetSession
      // reads storage again.
      if (session.LockedAt != DateTime.MinValue)
      {
        sessions[(session.PluginId, session.CompanyName)] = session;
      }
    }

    /// <summary>
    /// Determines if one of the categories, job, company or cost code, should be padded.
    /// </summary>
    /// <param name="companyId">The company id, CompanyName for Sage300CE, to retrieve padding from.</param>
    /// <param name="fieldType">The job cost field type to retrieve padding for.</param>
    /// <returns>True when padding is required, false otherwise.</returns>
    private bool ShouldPad(string companyId, JobCostFormatFieldType fieldType)
    {
      // The Intacct plugin is never padded, whatever its section definitions say.
      if (this.CurrentJobCostSystem.Id == SageIntacctJobCostInterfaceGuid)
      {
        return false;
      }

      // Company section definitions win over plugin defaults; an empty company id or missing
      // definitions fall through to the plugin defaults.
      if (!string.IsNullOrEmpty(companyId))
      {
        JobCostSectionDefinitions definitions = this.Definitions(companyId);
        if (definitions != null)
        {
          switch (fieldType)
          {
            case JobCostFormatFieldType.Job:
                {
                  return definitions.JobRightJustify;
                }

            case JobCostFormatFieldType.CostCode:
                {
                  return definitions.CostCodeRightJustify;
                }

            case JobCostFormatFieldType.Category:
                {
                  return definitions.CategoryRightJustify;
                }
          }
        }
      }

      // Plugins without IEstJobCostInterface3 pad jobs and cost codes but not categories.
      var interface3 = this.CurrentJobCostInterface as IEstJobCostInterface3;
      if (interface3 != null)
      {
        switch (fieldType)
        {
          case JobCostFormatFieldType.Job:
              {
                return interface3.RightJustifyJobDefault;
              }

          case JobCostFormatFieldType.CostCode:
              {
                return interface3.RightJustifyCostCodeDefault;
              }

          default:
              {
                return interface3.RightJustifyCategoryDefault;
              }
        }
      }
      else
      {
        // Guess that padding is necessary
        switch (fieldType)
        {
          case JobCostFormatFieldType.Job:
              {
                return true;
              }

          case JobCostFormatFieldType.CostCode:
              {
                return true;
              }

          default:
              {
                return false;
              }
        }
      }
    }

    private JobCostSectionDefinitions Definitions(string companyId)
    {
      JobCostSectionDefinitions result = null;
      if (!string.IsNullOrEmpty(companyId))
      {
        result = JobCostTwin.Sections<JobCostSectionDefinitions>(this.Cache.Sections(companyId));
        if (result == null)
        {
          result = this.CurrentJobCostInterface.SectionFormats(m_systemExchangeData);
          // Stored under the exchange data's company id; callers pass that same id, so the lookup
          // and store keys agree.
          this.Cache.SetSections(m_systemExchangeData.CompanyId, JobCostTwin.Sections<DorriVia.JobCost.JobCostSectionDefinitions>(result));
        }
      }

      return result;
    }

    /// <summary>
    /// Validates the specified category.
    /// </summary>
    /// <param name="code">Job cost category.</param>
    /// <returns>Validation information.</returns>
    public ValidationInfo ValidateCategory(string code)
    {
      var stopwatch = new Stopwatch();
      stopwatch.Start();

      ValidationInfo validationInfo = new ()
      {
        FormattedCode = code
      };

      // An empty or null code is valid and returned unchanged without logging on.
      if (!string.IsNullOrEmpty(code))
      {
        try
        {
          if (this.LogOn())
          {
            this.FillSystemExchangeData();
            JobCostSectionDefinitions definitions = this.Definitions(m_systemExchangeData.CompanyId);
            if (definitions != null)
            {
              // Format checks come first; only a well-formed code is looked up in the category
              // list.
              validationInfo = JobCostTwin.FormatCode(definitions, code, JobCostFormatFieldType.Category);
              if (validationInfo.State == ValidationState.ValidCode)
              {
                // CategoryList returns null when log-on fails; the log-on succeeded just above, so
                // a list is expected here.
                var cats = this.CategoryList();

                // Adv Job Costs does not allow spaces, assume a full string. Then trim it.
                string formattedCodeOfValidationResult = validationInfo.FormattedCode;
                if (this.ShouldPad(m_systemExchangeData.CompanyId, JobCostFormatFieldType.Category))
                {
                  formattedCodeOfValidationResult = validationInfo.FormattedCode.PadLeft(this.MaxCategoryFieldSize);
                }

                // Matching relies on CategoryListData equality with an empty description; the
                // stored id is returned so the result has the list's exact spacing.
                CategoryListData category = new CategoryListData(formattedCodeOfValidationResult, string.Empty);
                if (!cats.Contains(category))
                {
                  validationInfo.State = ValidationState.NotFound;
                  validationInfo.Message = Strings.CategoryNotFound;
                }
                else
                {
                  var foundCategory = cats[cats.IndexOf(category)];
                  validationInfo.FormattedCode = foundCategory.Id;
                }
              }
            }
            else
            {
              // Without section definitions the plugin validates the trimmed code itself.
              string trimmedCodeToUse = code;
              if (!string.IsNullOrEmpty(code))
              {
                // Automatically trim the category when performing a trimmed operation, computational.
                trimmedCodeToUse = code.Trim();
              }

              validationInfo = this.CurrentJobCostInterface.ValidateCategory(m_systemExchangeData, trimmedCodeToUse);
            }

            // Padding is applied again to the final code so both paths return the same width;
            // padding an already padded code changes nothing.
            if (!string.IsNullOrEmpty(validationInfo.FormattedCode) && this.ShouldPad(m_systemExchangeData.CompanyId, JobCostFormatFieldType.Category))
            {
              validationInfo.FormattedCode = validationInfo.FormattedCode.PadLeft(this.MaxCategoryFieldSize);
            }
          }
          else
          {
            // LogOnCanceled tells the caller the code was not checked, which differs from a NotFound
            // result.
            validationInfo.State = ValidationState.LogOnCanceled;
          }
        }
        catch (JobCostInterfaceException e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw;
        }
        catch (Exception e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, e.Message), e);
        }
      }
      else
      {
        // Encourage validation as okay
        validationInfo.State = ValidationState.ValidCode;
      }

      stopwatch.Stop();
      return validationInfo;
    }

    /// <summary>
    /// Validates the specified cost code.
    /// </summary>
    /// <param name="code">Job cost cost code.</param>
    /// <returns>Validation information.</returns>
    public ValidationInfo ValidateCostCode(string code)
    {
      var stopwatch = new Stopwatch();
      stopwatch.Start();

      ValidationInfo validationInfo = new ()
      {
        FormattedCode = code
      };

      if (!string.IsNullOrEmpty(code))
      {
        try
        {
          if (this.LogOn())
          {
            this.FillSystemExchangeData();
            JobCostSectionDefinitions definitions = this.Definitions(m_systemExchangeData.CompanyId);
            if (definitions != null)
            {
              validationInfo = JobCostTwin.FormatCode(definitions, code, JobCostFormatFieldType.CostCode);
              if (validationInfo.State == ValidationState.ValidCode)
              {
                var cats = this.CostCodeList();

                string formattedCodeOfValidationResult = validationInfo.FormattedCode;
                if (this.ShouldPad(m_systemExchangeData.CompanyId, JobCostFormatFieldType.CostCode))
                {
                  // Adv Job Costs does not allow spaces, assume a full string. Then trim it.
                  formattedCodeOfValidationResult = formattedCodeOfValidationResult.PadLeft(this.MaxCostCodeFieldSize);
                }

                // Equality on CostCodeListData decides the match; the list's id replaces the typed
                // code.
                CostCodeListData category = new CostCodeListData(formattedCodeOfValidationResult, string.Empty, string.Empty);
                if (!cats.Contains(category))
                {
                  validationInfo.State = ValidationState.NotFound;
                  validationInfo.Message = Strings.CostCodeNotFound;
                }
                else
                {
                  var foundCategory = cats[cats.IndexOf(category)];
                  validationInfo.FormattedCode = foundCategory.Id;
                }
              }
            }
            else
            {
              string trimmedCodeToUse = code;
              if (!string.IsNullOrEmpty(code))
              {
                // Automatically trim the category when performing a trimmed operation, computational.
                trimmedCodeToUse = code.Trim();
              }

              validationInfo = this.CurrentJobCostInterface.ValidateCostCode(m_systemExchangeData, trimmedCodeToUse);
            }

            if (!string.IsNullOrEmpty(validationInfo.FormattedCode) && this.ShouldPad(m_systemExchangeData.CompanyId, JobCostFormatFieldType.CostCode))
            {
              validationInfo.FormattedCode = validationInfo.FormattedCode.PadLeft(this.MaxCostCodeFieldSize);
            }
          }
          else
          {
            validationInfo.State = ValidationState.LogOnCanceled;
          }
        }
        catch (JobCostInterfaceException e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw;
        }
        catch (Exception e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, e.Message), e);
        }
      }
      else
      {
        // Encourage validation as okay
        validationInfo.State = ValidationState.ValidCode;
      }

      stopwatch.Stop();
      return validationInfo;
    }

    /// <summary>
    /// Validates the specified job.
    /// </summary>
    /// <param name="code">Job number.</param>
    /// <returns>Validation information.</returns>
    public ValidationInfo ValidateJob(string code)
    {
      var stopwatch = new Stopwatch();
      stopwatch.Start();

      ValidationInfo validationInfo = new ()
      {
        FormattedCode = code
      };

      if (!string.IsNullOrEmpty(code))
      {
        try
        {
          if (this.LogOn())
          {
            this.FillSystemExchangeData();
            JobCostSectionDefinitions definitions = this.Definitions(m_systemExchangeData.CompanyId);
            if (definitions != null)
            {
              validationInfo = JobCostTwin.FormatCode(definitions, code, JobCostFormatFieldType.Job);
              if (validationInfo.State == ValidationState.ValidCode)
              {
                var cats = this.JobList();

                string formattedCodeOfValidationResult = validationInfo.FormattedCode;
                if (this.ShouldPad(m_systemExchangeData.CompanyId, JobCostFormatFieldType.Job))
                {
                  // Adv Job Costs does not allow spaces, assume a full string. Then trim it.
                  formattedCodeOfValidationResult = formattedCodeOfValidationResult.PadLeft(this.MaxJobFieldSize);
                }

                // Equality on JobListData decides the match; the list's id replaces the typed
                // code.
                JobListData category = new JobListData(formattedCodeOfValidationResult, string.Empty);
                if (!cats.Contains(category))
                {
                  validationInfo.State = ValidationState.NotFound;
                  validationInfo.Message = Strings.JobNotFound;
                }
                else
                {
                  var foundCategory = cats[cats.IndexOf(category)];
                  validationInfo.FormattedCode = foundCategory.Id;
                }
              }
            }
            else
            {
              string trimmedCodeToUse = code;
              if (!string.IsNullOrEmpty(code))
              {
                // Automatically trim the category when performing a trimmed operation, computational.
                trimmedCodeToUse = code.Trim();
              }

              validationInfo = this.CurrentJobCostInterface.ValidateJob(m_systemExchangeData, trimmedCodeToUse);
            }

            if (!string.IsNullOrEmpty(validationInfo.FormattedCode) && this.ShouldPad(m_systemExchangeData.CompanyId, JobCostFormatFieldType.Job))
            {
              validationInfo.FormattedCode = validationInfo.FormattedCode.PadLeft(this.MaxJobFieldSize);
            }
          }
          else
          {
            validationInfo.State = ValidationState.LogOnCanceled;
          }
        }
        catch (JobCostInterfaceException e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw;
        }
        catch (Exception e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, e.Message), e);
        }
      }
      else
      {
        // Encourage validation as okay
        validationInfo.State = ValidationState.ValidCode;
      }

      stopwatch.Stop();
      return validationInfo;
    }

    /// <summary>
    /// Prepares this instance to export the default estimate.
    /// </summary>
    public void StartExport()
    {
      this.AddServerReference();
      try
      {
        if (this.LogOn())
        {
          // Tell the job cost plugin to start the process, null indicates that the default estimate should be used.
          this.doStartExport(null);
        }
      }
      finally
      {
        this.RemoveServerReference();
      }
    }

    /// <summary>
    /// Prepares this instance to export the specified estimate.
    /// </summary>
    /// <param name="estimate">Open estimating object or null to use the default estimate.</param>
    public void StartExport(IEstimateProxy estimate)
    {
      this.AddServerReference();
      try
      {
        if (estimate == null)
        {
          throw new ArgumentNullException(nameof(estimate));
        }

        this.doStartExport(estimate);
      }
      finally
      {
        this.RemoveServerReference();
      }
    }

    private void doStartExport(IEstimateProxy estimate)
    {
      var oldCursor = Cursor.Current;
      try
      {
        Cursor.Current = Cursors.WaitCursor;

        // Unlike StartExport(), this path needs a configured system even for a caller-supplied
        // estimate.
        this.VerifyState(true);

        this.FillSystemExchangeData();
        if (this.LogOn())
        {
          // Log-on can change the cursor, so the wait cursor is set again.
          Cursor.Current = Cursors.WaitCursor;

          // Fill in all data for export. Gets header, wbs structure, locations
          JobCostEstimateStartData estimateInfo = new JobCostEstimateStartData();
          this.RetrieveEstimateInformation(estimateInfo);

          // Tell the job cost plugin to start the process
          ExportOptions result = this.CurrentJobCostInterface.StartExport(m_systemExchangeData, estimateInfo);
          // Older plugins return plain ExportOptions; their values are copied into ExportOptions2
          // so the summary always gets the extended type.
          var exportOptions = result as ExportOptions2 ?? new ExportOptions2
          {
            AllocateAddons = result.AllocateAddons,
            GenerateExtras = result.GenerateExtras,
            MiscXmlData = result.MiscXmlData,
            RoundQuantities = result.RoundQuantities,
            RoundUnitPrices = result.RoundUnitPrices,
            SortLevel = result.SortLevel,
            SortLevelValue = result.SortLevelValue,
            SortLevelWbsIndex = result.SortLevelWbsIndex,
            StartExport = result.StartExport
          };

          if (exportOptions.StartExport)
          {
            // Tell the plugin what the defaults are
            exportOptions.SetDefaultCategoryValue(JobCostCategory.Labor, m_systemExchangeData.DefaultLaborCategory);
            exportOptions.SetDefaultCategoryValue(JobCostCategory.Equipment, m_systemExchangeData.DefaultEquipmentCategory);
            exportOptions.SetDefaultCategoryValue(JobCostCategory.Material, m_systemExchangeData.DefaultMaterialCategory);
            exportOptions.SetDefaultCategoryValue(JobCostCategory.Other, m_systemExchangeData.DefaultOtherCategory);
            exportOptions.SetDefaultCategoryValue(JobCostCategory.Subcontract, m_systemExchangeData.DefaultSubcontractorCategory);

            // Set this explicitly as it is not technically an "export option" so its value will not be imported from the job cost plugin
            exportOptions.ConvertCrewUnits = m_jcInfo.ConvertCrewUnits;
            JobCostExportSummary2 summary = new (this.CurrentJobCostInterface, exportOptions);
            summary.Options.Validate();

            bool connectionInfoCanRecalculate = true;
            var isDefaultEstimate = false;

            var estimatingConnectionInfo = (EstimateConnectionInfo)this.ConnectionInfo;

            try
            {
              var service = new EstimateService(estimatingConnectionInfo);
              // A locked estimate is exported without recalculation.
              if (service.IsEstimateLocked())
              {
                connectionInfoCanRecalculate = false;
              }

              // If we were asked to export the current/default estimate, we need to open it up
              if (estimate == null)
              {
                estimate = EstimateService.BuildEstimateProxy();
                isDefaultEstimate = true;
              }

              if (!estimate.IsOpen)
              {
                OpenEstimateSettings settings = new OpenEstimateSettings(estimatingConnectionInfo)
                {
                  OpenOptions = OpenDBOptions.OpenForView
                };
                estimate.Open(settings);
              }

              try
              {
                JobCostTwin.ExportJobCostSummary(estimate, summary, connectionInfoCanRecalculate);
                if (this.CurrentJobCostInterface.ExportEstimate(m_systemExchangeData, summary))
                {
                  // For this specific interface give the opportunity to update its settings after it has been completely exported
                  if (this.CurrentJobCostInterface is IEstJobCostInterface3 jobCostInterfaceAddl3)
                  {
                    // The plugin may replace the exchange data after a successful export; the
                    // export flags are set on the returned object.
                    m_systemExchangeData = jobCostInterfaceAddl3.UpdateSetupAfterExport(m_systemExchangeData, summary);
                  }

                  m_systemExchangeData.AlreadyExported = true;
                  m_systemExchangeData.LastExportDate = DateTime.Now;
                  // Export state is copied back and saved right away, so it survives without a
                  // Commit.
                  this.EmptySystemExchangeData();
                  this.SaveXML();
                }
              }
              catch (JobCostInterfaceException e)
              {
                EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
                throw;
              }
              catch (Exception e)
              {
                EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
                throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, e.Message), e);
              }
            }
            catch (NativeEstimatingEngineException e)
            {
              EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
              string connectionDisplayString = ConnectionInfoRenderer.BuildDisplayString(this.ConnectionInfo);

              throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCExportExceptionMsg, connectionDisplayString, e.Message), e);
            }
            finally
            {
              if (estimate != null && isDefaultEstimate && estimate.IsOpen)
              {
                estimate.Close();
              }
            }
          }
        }
      }
      finally
      {
        Cursor.Current = oldCursor;
      }
    }

    private void RetrieveEstimateInformation(JobCostEstimateStartData estimateInfo)
    {
      if (this.ConnectionInfo == null)
      {
        throw new InvalidOperationException("Connection settings are required to export an estimate");
      }

      // Grab all Estimate info at once
      EstimateEntities entities = new EstimateService((EstimateConnectionInfo)this.ConnectionInfo).ReadEntities();

      // Fill in Header info
      CoverPageInfoEntity coverPageInfo = entities.Headers.CoverPageInfo;
      estimateInfo.Job = coverPageInfo.JobCostJobNumber;
      estimateInfo.EstimateName = coverPageInfo.DocumentTitle;
      if (estimateInfo.EstimateName.Length == 0)
      {
        estimateInfo.EstimateName = ((EstimateConnectionInfo)this.ConnectionInfo).Name;
      }

      var locationValues = new SortedSet<string>();
      var assemblyValues = new SortedSet<string>();
      var groupPhaseValues = new SortedSet<string>();
      var materialClassValues = new SortedSet<string>();
      var phaseValues = new SortedSet<string>();
      var priceCodeValues = new SortedSet<string>();
      var subcontractorValues = new SortedSet<string>();
      var vendorValues = new SortedSet<string>();

      // Accumulate information from the items
      var wbsCodes = new Dictionary<int, SortedSet<string>>();
      foreach (EstimateItemEntity item in entities.Items)
      {
        locationValues.Add(item.LocationName == null ? string.Empty : item.LocationName);
        // Null names become empty strings so every item adds a value; SortedSet keeps each value
        // once, in ordinal-sorted order.
        assemblyValues.Add(item.Assembly?.Name == null ? string.Empty : item.Assembly.Name);
        groupPhaseValues.Add(item.GroupPhaseCode == null ? string.Empty : item.GroupPhaseCode);
        materialClassValues.Add(item.MaterialClassName == null ? string.Empty : item.MaterialClassName);
        phaseValues.Add(item.PhaseCode == null ? string.Empty : item.PhaseCode);
        priceCodeValues.Add(item.PriceUpdateCode == null ? string.Empty : item.PriceUpdateCode);
        subcontractorValues.Add(item.SubcontractorCompanySortAs == null ? string.Empty : item.SubcontractorCompanySortAs);
        vendorValues.Add(item.VendorCompanySortAs == null ? string.Empty : item.VendorCompanySortAs);

        // Location WBS values are skipped here because location comes from the item's LocationName
        // as the -1 column.
        foreach (var wbsValue in item.WbsValues.Where(w => w.ParentEntity.Description != "Location"))
        {
          if (!wbsCodes.ContainsKey(wbsValue.WbsIndex))
          {
            wbsCodes.Add(wbsValue.WbsIndex, new SortedSet<string>());
          }

          wbsCodes[wbsValue.WbsIndex].Add(wbsValue.Value);
        }
      }

      // Negative ids are the pseudo-column indexes defined at the top of the class; -5, the model
      // class, is never added.
      estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(LocationIndex, Strings.LocationColumnName, locationValues));
      // The construction plugin only receives the location pseudo-column.
      if (this.m_jcSystemInfo.Id != Sage300ConstructionJobCostInterfaceGuid)
      {
        // Fake columns, not used for Sage 300 CE
        estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(AssemblyIndex, Strings.AssemblyColumnName, assemblyValues));
        estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(GroupPhaseIndex, Strings.GroupPhaseColumnName, groupPhaseValues));
        estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(MaterialClassIndex, Strings.MaterialClassColumnName, materialClassValues));
        estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(PhaseCodeIndex, Strings.PhaseColumnName, phaseValues));
        estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(PriceCodeIndex, Strings.PriceCodeColumnName, priceCodeValues));
        estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(SubcontractorNameIndex, Strings.SubcontractorColumnName, subcontractorValues));
        estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(VendorNameIndex, Strings.VendorColumnName, vendorValues));
      }

      // Add non-location WBS values
      foreach (var wbs in entities.WbsDefinitions.Where(wbs => !string.IsNullOrEmpty(wbs.Description) && wbsCodes.ContainsKey(wbs.WbsIndex)))
      {
        estimateInfo.WbsDefinitionsList.Add(BuildWbsDefinition(wbs.WbsIndex, wbs.Description, wbsCodes[wbs.WbsIndex]));
      }
    }

    private static WbsDefinition BuildWbsDefinition(int index, string name, SortedSet<string> source)
    {
      WbsDefinition calculated = new ()
      {
        Id = index,
        Description = name
      };

      foreach (var value in source)
      {
        calculated.Values.Add(value);
      }

      return calculated;
    }

    /// <summary>
    /// Opens the import vendors window.
    /// </summary>
    public void StartImportVendors()
    {
      // Vendor import needs IEstJobCostInterface4 and the extended setup data; the cursor is not
      // yet changed when these throw.
      if (this.CurrentJobCostInterface is not IEstJobCostInterface4 interface4)
      {
          throw new ArgumentException("The current job cost plugin does not support parameter does not support IEstJobCostInterface4");
      }

      this.VerifyState(true);

      this.FillSystemExchangeData();

      if (m_systemExchangeData is not JobCostSetupData2 jobCostSetupData2)
      {
        throw new ArgumentException("The system exchange data does not support JobCostSetupData2");
      }

      var oldCursor = Cursor.Current;

      Cursor.Current = Cursors.WaitCursor;
      if (this.LogOn() == false)
      {
        Cursor.Current = oldCursor;
        return;
      }

      // It's now ok to show a wait cursor
      Cursor.Current = Cursors.WaitCursor;
      var vendors = interface4.GetVendors(jobCostSetupData2);

      // LogOn can leave the cursor is a wait state, return it to its original state.
      Cursor.Current = oldCursor;

      // Read the system address book.
      var catalogService = new CatalogDBService(SqlSessionInfo.EstimateDBConnectionInfo);
      var catalog = catalogService.ReadSystemAddressBookDB();

      // With no system address book nothing is imported and the fetched vendors are dropped.
      if (catalog == null)
      {
        Cursor.Current = oldCursor;
        return;
      }

      // The Catalog Data isn't created after install, this method could ReadCatalogDb or it needs a create step.
      var addressBookDb = new AddressBookDBService((AddressBookDBConnectionInfo)catalog.DBConnectionInfo);
      var companies = addressBookDb.ReadCompanies();
      HashSet<string> companyNames = new ();
      foreach (var company in companies)
      {
        companyNames.Add(company.Name);
      }

      // Vendors are matched to existing companies by exact name only, so a name differing in case
      // or spacing adds a new company.
      foreach (var vendor in vendors.Where(v => !companyNames.Contains(v.Name)))
      {
        var newEntry = new CompanyEntity
        {
          // It's unclear which name is the "formal" name of the customer.
          Name = Truncate(vendor.Name, CompanyEntity.MaximumNameLength),

          // ShortName is both ShortName and SortAsName in the EDb.
          SortAsName = Truncate(vendor.ShortName, CompanyEntity.MaximumSortAsNameLength),
        };

        // Only assign if there is an address that matches what Sage CRE has.
        if (!string.IsNullOrEmpty(vendor.Address) || !string.IsNullOrEmpty(vendor.Address2) || !string.IsNullOrEmpty(vendor.City) || !string.IsNullOrEmpty(vendor.State) || !string.IsNullOrEmpty(vendor.ZipCode))
        {
          newEntry.StreetAddress = new AddressEntity()
          {
            Address = Truncate(vendor.Address, AddressEntity.MaximumAddressLength),
          };

          if (!string.IsNullOrEmpty(vendor.Address2))
          {
            // The second line is joined with a newline and the result cut to 150 characters, so a
            // long first line can drop the second line entirely.
            newEntry.StreetAddress.Address = Truncate(newEntry.StreetAddress.Address + Environment.NewLine + vendor.Address2, AddressEntity.MaximumAddressLength);
          }

          newEntry.StreetAddress.City = Truncate(vendor.City, AddressEntity.MaximumCityLength);
          newEntry.StreetAddress.State = Truncate(vendor.State, AddressEntity.MaximumStateLength);
          newEntry.StreetAddress.PostalCode = Truncate(vendor.ZipCode, AddressEntity.MaximumPostalCodeLength);
        }

        newEntry.PrimaryPhoneNumber = Truncate(vendor.PhoneNumber, CompanyEntity.MaximumPrimaryPhoneNumberLength);
        newEntry.OtherPhoneNumber = Truncate(vendor.MobilePhoneNumber, CompanyEntity.MaximumOtherPhoneNumberLength);
        newEntry.FaxNumber = Truncate(vendor.FaxPhoneNumber, CompanyEntity.MaximumFaxNumberLength);
        newEntry.EmailAddress = Truncate(vendor.EmailAddress, CompanyEntity.MaximumEmailAddressLength);
        companies.Add(newEntry);
      }

      // The whole company list, existing entries included, is written back.
      addressBookDb.WriteEntities(companies);

      // Call here to force all non-standard cursors to return to the standard cursor after the window closes
      Cursor.Current = oldCursor;
    }

    /// <summary>
    /// Prepares this instance to export the specified estimate.
    /// </summary>
    /// <param name="estimate">Estimating object.</param>
    public async void StartExportProposal(IEstimateProxy estimate)
    {
      if (estimate == null)
      {
        throw new ArgumentNullException(nameof(estimate));
      }

      try
      {
        // Proposal, budget and change order exports all need IEstJobCostInterface4.
        if (this.CurrentJobCostInterface is not IEstJobCostInterface4 currentJobCostInterface)
        {
          throw new ArgumentException("estimate parameter does not support IEstJobCostInterface4");
        }

        this.VerifyState(true);

        this.FillSystemExchangeData();

        // Fill in all data for export. Gets header, wbs structure, locations
        JobCostEstimateStartData estimateInfo = new JobCostEstimateStartData();
        this.RetrieveEstimateInformation(estimateInfo);

        // Tell the job cost plugin to start the process
        JobCostSetupData2 data2 = m_systemExchangeData as JobCostSetupData2;

        ExportProposalOptions options = currentJobCostInterface.StartExportProposal(this.GetSession(), data2, estimateInfo);
        if (options.StartExport)
        {
          var estimatingConnectionInfo = (EstimateConnectionInfo)this.ConnectionInfo;

          try
          {
            var service = new EstimateService(estimatingConnectionInfo);
            var connectionInfoCanRecalculate = !service.IsEstimateLocked();

            // ALWAYS happens: we need to open it up
            if (!estimate.IsOpen)
            {
              OpenEstimateSettings settings = new (estimatingConnectionInfo)
              {
                OpenOptions = OpenDBOptions.OpenForView
              };

              estimate.Open(settings);
            }

            try
            {
              bool bResult = false;

              List<string> listErrorTextLines = new List<string>();

              AnimatedProgressForm form = null;

              try
              {
                form = new AnimatedProgressForm(Strings.ProcessingDataMessage);
                currentJobCostInterface.CurrentStatusPresenter = form;
                form.Show();

                JobCostExportSummary2 summary = null;
                // The summary is built off the UI thread so the progress form stays responsive.
                await System.Threading.Tasks.Task.Run(() =>
                {
                  summary = new JobCostExportSummary2(currentJobCostInterface, options);
                  JobCostTwin.ExportJobCostSummary(estimate, summary, connectionInfoCanRecalculate);
                });

                if (await currentJobCostInterface.ExportProposal(this.GetSession(), data2, summary, listErrorTextLines))
                {
                  data2.ProposalExported = true;
                  data2.ProposalLastExported = DateTime.Now;

                  // Cause a system xml to be created, chance to perform a blank entry.
                  this.EmptySystemExchangeData();
                  this.SaveXML();

                  bResult = true;
                }
              }
              finally
              {
                // clear out the job cost interface
                currentJobCostInterface.CurrentStatusPresenter = null;

                // The form's thread closes it and shows the error window, owned by WindowHandle
                // when one is set, only when the export failed.
                form?.Invoke(() =>
                {
                  form.Close();

                  if (!bResult)
                  {
                    ExportErrorsWindow errorWindow = new ExportErrorsWindow(new ExportErrorsWindowViewModel(listErrorTextLines));
                    if (this.WindowHandle != IntPtr.Zero)
                    {
                        WindowInteropHelper wih = new WindowInteropHelper(errorWindow);
                        wih.Owner = this.WindowHandle;
                    }

                    errorWindow.ShowDialog();
                  }

                  form.Dispose();
                  form = null;
                });
              }
            }
            catch (JobCostInterfaceException e)
            {
              EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
              throw;
            }
            catch (Exception e)
            {
              EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
              throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, e.Message), e);
            }
          }
          catch (NativeEstimatingEngineException e)
          {
            EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
            string connectionDisplayString = ConnectionInfoRenderer.BuildDisplayString(this.ConnectionInfo);

            throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCExportExceptionMsg, connectionDisplayString, e.Message), e);
          }
        }
      }
      catch (Exception e)
      {
        EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
        System.Windows.MessageBox.Show(Strings.JobCostInterfaceError, Strings.JobCostInterfaceErrorCaption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
      }
      finally
      {
        estimate.Close();
      }
    }

    /// <summary>
    /// Prepares this instance to export the specified estimate.
    /// </summary>
    /// <param name="estimate">Estimating object to export.</param>
    public async void StartExportBudget(IEstimateProxy estimate)
    {
      if (estimate == null)
      {
        throw new ArgumentNullException(nameof(estimate));
      }

      try
      {
        if (this.CurrentJobCostInterface is not IEstJobCostInterface4 currentJobCostInterface)
        {
          throw new ArgumentException("estimate parameter does not support IEstJobCostInterface4");
        }

        this.VerifyState(true);

        this.FillSystemExchangeData();

        // Fill in all data for export. Gets header, wbs structure, locations
        JobCostEstimateStartData estimateInfo = new JobCostEstimateStartData();
        this.RetrieveEstimateInformation(estimateInfo);

        // Tell the job cost plugin to start the process
        JobCostSetupData2 data2 = m_systemExchangeData as JobCostSetupData2;

        ExportBudgetOptions options = currentJobCostInterface.StartExportBudget(this.GetSession(), data2, estimateInfo);
        if (options.StartExport)
        {
          // Tell the plugin what the defaults are
          options.SetDefaultCategoryValue(JobCostCategory.Labor, m_systemExchangeData.DefaultLaborCategory);
          options.SetDefaultCategoryValue(JobCostCategory.Equipment, m_systemExchangeData.DefaultEquipmentCategory);
          options.SetDefaultCategoryValue(JobCostCategory.Material, m_systemExchangeData.DefaultMaterialCategory);
          options.SetDefaultCategoryValue(JobCostCategory.Other, m_systemExchangeData.DefaultOtherCategory);
          options.SetDefaultCategoryValue(JobCostCategory.Subcontract, m_systemExchangeData.DefaultSubcontractorCategory);

          options.ConvertCrewUnits = m_jcInfo.ConvertCrewUnits;

          var estimatingConnectionInfo = (EstimateConnectionInfo)this.ConnectionInfo;

          try
          {
            var service = new EstimateService(estimatingConnectionInfo);
            var connectionInfoCanRecalculate = !service.IsEstimateLocked();

            // ALWAYS happens: we need to open it up
            if (!estimate.IsOpen)
            {
              OpenEstimateSettings settings = new (estimatingConnectionInfo)
              {
                OpenOptions = OpenDBOptions.OpenForView
              };

              estimate.Open(settings);
            }

            try
            {
              bool bResult = false;

              List<string> listErrorTextLines = new List<string>();

              AnimatedProgressForm form = null;

              try
              {
                form = new AnimatedProgressForm(Strings.ProcessingDataMessage);
                currentJobCostInterface.CurrentStatusPresenter = form;
                form.Show();

                JobCostExportSummary2 summary = null;
                await System.Threading.Tasks.Task.Run(() =>
                {
                  summary = new JobCostExportSummary2(currentJobCostInterface, options);
                  JobCostTwin.ExportJobCostSummary(estimate, summary, connectionInfoCanRecalculate);
                });

                if (await currentJobCostInterface.ExportBudget(this.GetSession(), data2, summary, listErrorTextLines))
                {
                  data2.BudgetExported = true;
                  data2.BudgetLastExported = DateTime.Now;

                  // Cause a system xml to be created, chance to perform a blank entry.
                  this.EmptySystemExchangeData();
                  this.SaveXML();

                  bResult = true;
                }
              }
              finally
              {
                // clear out the job cost interface
                currentJobCostInterface.CurrentStatusPresenter = null;

                form?.Invoke(() =>
                {
                  form.Close();

                  if (!bResult)
                  {
                    ExportErrorsWindow errorWindow = new ExportErrorsWindow(new ExportErrorsWindowViewModel(listErrorTextLines));
                    if (this.WindowHandle != IntPtr.Zero)
                    {
                        WindowInteropHelper wih = new WindowInteropHelper(errorWindow);
                        wih.Owner = this.WindowHandle;
                    }

                    errorWindow.ShowDialog();
                  }

                  form.Dispose();
                  form = null;
                });
              }
            }
            catch (JobCostInterfaceException e)
            {
              EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
              throw;
            }
            catch (Exception e)
            {
              EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
              throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, e.Message), e);
            }
          }
          catch (NativeEstimatingEngineException e)
          {
            EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
            string connectionDisplayString = ConnectionInfoRenderer.BuildDisplayString(this.ConnectionInfo);

            throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCExportExceptionMsg, connectionDisplayString, e.Message), e);
          }
        }
      }
      catch (Exception e)
      {
        EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
        System.Windows.MessageBox.Show(Strings.JobCostInterfaceError, Strings.JobCostInterfaceErrorCaption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
      }
      finally
      {
        estimate.Close();
      }
    }

    /// <summary>
    /// Prepares this instance to export the specified estimate.
    /// </summary>
    /// <param name="estimate">Estimating object.</param>
    public async void StartExportChangeOrder(IEstimateProxy estimate)
    {
      if (estimate == null)
      {
        throw new ArgumentNullException(nameof(estimate));
      }

      try
      {
        if (this.CurrentJobCostInterface is not IEstJobCostInterface4 currentJobCostInterface)
        {
          throw new ArgumentException("estimate parameter does not support IEstJobCostInterface4");
        }

        this.VerifyState(true);

        this.FillSystemExchangeData();

        // Fill in all data for export. Gets header, wbs structure, locations
        JobCostEstimateStartData estimateInfo = new JobCostEstimateStartData();
        this.RetrieveEstimateInformation(estimateInfo);

        // Tell the job cost plugin to start the process
        JobCostSetupData2 data2 = m_systemExchangeData as JobCostSetupData2;

        ExportChangeOrderOptions options = currentJobCostInterface.StartExportChangeOrder(this.GetSession(), data2, estimateInfo);
        if (options.StartExport)
        {
          var estimatingConnectionInfo = (EstimateConnectionInfo)this.ConnectionInfo;

          try
          {
            var service = new EstimateService(estimatingConnectionInfo);
            var connectionInfoCanRecalculate = !service.IsEstimateLocked();
            // Unlike proposal and budget, the estimate is not opened here; it must already be
            // open.
            try
            {
              bool bResult = false;

              List<string> listErrorTextLines = new List<string>();

              AnimatedProgressForm form = null;

              try
              {
                form = new AnimatedProgressForm(Strings.ProcessingDataMessage);
                currentJobCostInterface.CurrentStatusPresenter = form;
                form.Show();

                JobCostExportSummary2 summary = null;
                await System.Threading.Tasks.Task.Run(() =>
                {
                  summary = new JobCostExportSummary2(currentJobCostInterface, options);
                  JobCostTwin.ExportJobCostSummary(estimate, summary, connectionInfoCanRecalculate);
                });

                // A successful change order saves the settings but sets no export flag.
                if (await currentJobCostInterface.ExportChangeOrder(this.GetSession(), data2, summary, listErrorTextLines))
                {
                  // Cause a system xml to be created, chance to perform a blank entry.
                  this.EmptySystemExchangeData();
                  this.SaveXML();

                  bResult = true;
                }
              }
              finally
              {
                // clear out the job cost interface
                currentJobCostInterface.CurrentStatusPresenter = null;

                form?.Invoke(() =>
                {
                  form.Close();

                  if (!bResult)
                  {
                    ExportErrorsWindow errorWindow = new ExportErrorsWindow(new ExportErrorsWindowViewModel(listErrorTextLines));
                    if (this.WindowHandle != IntPtr.Zero)
                    {
                        WindowInteropHelper wih = new WindowInteropHelper(errorWindow);
                        wih.Owner = this.WindowHandle;
                    }

                    errorWindow.ShowDialog();
                  }

                  form.Dispose();
                  form = null;
                });
              }
            }
            catch (JobCostInterfaceException e)
            {
              EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
              throw;
            }
            catch (Exception e)
            {
              EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
              throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCExternalError, e.Message), e);
            }
          }
          catch (NativeEstimatingEngineException e)
          {
            EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
            string connectionDisplayString = ConnectionInfoRenderer.BuildDisplayString(this.ConnectionInfo);

            throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCExportExceptionMsg, connectionDisplayString, e.Message), e);
          }
        }
      }
      catch (Exception e)
      {
        EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
        System.Windows.MessageBox.Show(Strings.JobCostInterfaceError, Strings.JobCostInterfaceErrorCaption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
      }
      finally
      {
        estimate.Close();
      }
    }

    /// <summary>
    /// Logs the user into the accounting/job cost system.
    /// </summary>
    /// <returns>
    /// True when successful, false when the user closed or the logon was unsuccessful.
    /// </returns>
    public bool LogOn()
    {
      // Plugins that can validate their setup get the first say: an invalid setup returns false
      // before any session lookup or credential prompt, so callers see the same result as a
      // cancelled log-on.
      if (this.CurrentJobCostInterface is IValidateSetupDataInterface validate && !validate.ValidateSetupData(m_systemExchangeData).Succeeded)
      {
        return false;
      }

      var session = this.GetSession();
      if (!string.IsNullOrEmpty(session.UserName) && !string.IsNullOrEmpty(session.Password))
      {
        // If there is previous credential information, don't query the user again for Password and Username.
        m_systemExchangeData.UserName = session.UserName;
        m_systemExchangeData.Password = session.Password;

        this.UpdateSageCMIfNeeded();

        // Cached credentials alone are not enough to skip the plugin log-on; the session must also
        // carry a lock time. With both present, SecurityChecked is set and the plugin's LogOn is
        // never called.
        if (session.LockedAt != DateTime.MinValue)
        {
          // Skip the login process when Account Id and Integration Key are cached and non-empty in CRE
          m_systemExchangeData.SecurityChecked = true;
          return true;
        }
      }

      // Throws when no job cost system is selected or the selected one is not configured; the
      // cached-credential shortcut above returns before this check.
      this.VerifyState(true);

      try
      {
        // The plugin may return a different exchange object, so the field is replaced rather than
        // updated in place; everything read after this line must come from the returned object.
        m_systemExchangeData = this.CurrentJobCostInterface.LogOn(m_systemExchangeData);
        if (!m_systemExchangeData.UserCanceled)
        {
          // Sage CM logs on with only the CE setup

          this.UpdateSageCMIfNeeded();

          var logOnInfo = new LogOnInfo
          {
            ApplicationName = AppDomain.CurrentDomain.FriendlyName,
            PluginId = m_jcInfo.SelectedInterface,
            CompanyName = m_jcInfo.CompanyDisplayName,
            UserName = m_systemExchangeData.UserName,
            Password = m_systemExchangeData.Password,
            LockedAt = DateTime.Now
          };

          // The log-on is stamped with DateTime.Now as LockedAt so AddLockedSessionToSessions will
          // cache it and later LogOn calls take the shortcut above.
          session.WriteAndHoldLogOnInfo(logOnInfo);

          this.AddLockedSessionToSessions(session);
        }
      }
      catch (JobCostInterfaceException e)
      {
        EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
        throw;
      }
      catch (Exception e)
      {
        EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
        throw new JobCostInterfaceException("Unable to log on to Job Cost System", e);
      }

      // A plugin can return without cancelling yet leave SecurityChecked false; that case also
      // counts as a failed log-on.
      if (m_systemExchangeData.UserCanceled || !m_systemExchangeData.SecurityChecked)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Attempts to create a new job.
    /// </summary>
    /// <param name="strJobNumber">Job number to use when prompting and when creating a new job.</param>
    /// <returns>Null for validation failure, true when the job cost system accepted the new job.</returns>
    public bool? ConditionallyCreateNewJob(string strJobNumber)
    {
      // Null means the plugin cannot create jobs; false means the user declined or creation
      // failed.
      var interface4 = this.CurrentJobCostInterface as IEstJobCostInterface4;
      if (interface4 != null)
      {
        // Query the user for job creation
        QueryToCreateNewJob queryToCreateNewJob = new QueryToCreateNewJob(strJobNumber);
        var result = queryToCreateNewJob.ShowDialog();
        if (result.GetValueOrDefault())
        {
          this.VerifyState(true);

          this.FillSystemExchangeData();

          JobCostSetupData2 data2 = m_systemExchangeData as JobCostSetupData2;

          if (interface4.CreateJob(data2, strJobNumber))
          {
            // Clearing the cached job list makes the next JobList call fetch the new job.
            this.Cache.SetJobList(m_systemExchangeData.CompanyId, null);
            return true;
          }
        }

        return false;
      }

      return null;
    }

    /// <summary>
    /// Determines if the cached setup data is valid.
    /// </summary>
    /// <returns>True if the setup is valid, false otherwise.</returns>
    public bool ValidateSetup()
    {
      // Plugins without a validator always count as validly set up.
      var interface5 = this.CurrentJobCostInterface as IValidateSetupDataInterface;
      if (interface5 == null)
      {
        return true;
      }

      return interface5.ValidateSetupData(m_systemExchangeData).Succeeded;
    }

    #endregion

    #region Private Methods

    private void LoadXML()
    {
      var stdConnection = this.ConnectionInfo as StandardDBConnectionInfo;
      var eConnection = this.ConnectionInfo as EstimateConnectionInfo;

      try
      {
        if (stdConnection != null)
        {
          var service = new StandardDBService(stdConnection);
          var entity = service.ReadGeneralSettingsInfo();
          this.LoadXML(entity.JobCostXml);
        }
        else if (eConnection != null)
        {
          var service = new EstimateService(eConnection);
          var entity = service.ReadGeneralSettingsInfo();
          this.LoadXML(entity.JobCostXml);
        }
      }
      catch (JobCostInterfaceException e)
      {
        EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
        throw;
      }
      catch (Exception e)
      {
        EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
        throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.LoadXmlExceptionMsg, e.Message), e);
      }
    }

    private void LoadXML(string jobCostXml)
    {
      if (!string.IsNullOrEmpty(jobCostXml))
      {
        try
        {
          m_jcInfo = JobCostInfo.Deserialize(jobCostXml);

          m_jcSystemInfo = JobCostSystemInfo.NoneMetadata;
          // A stored "not set yet" id leaves the system as "none" without loading a plugin;
          // VerifyState uses that id to trigger a reload later.
          if (m_jcInfo.SelectedInterface != JobCostSystemInfo.NotSetYetId)
          {
            // Initialize job cost system related settings
            this.SelectJobCostSystem(m_jcInfo.SelectedInterface);
          }

          // Loading a plugin can mark changes through Clear; the flag is reset last so freshly
          // loaded settings are never treated as unsaved.
          m_jcInfo.HasPendingChanges = false;
        }
        catch (JobCostInterfaceException)
        {
          throw;
        }
        catch (Exception e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.LoadXmlExceptionMsg, e.Message), e);
        }
      }
      else
      {
        // clear job cost information set to not "set"
        m_jcInfo.Clear();
        m_jcSystemInfo = JobCostSystemInfo.NoneMetadata;
        this.CurrentJobCostInterface = null;
        m_jcInfo.SelectedInterface = JobCostSystemInfo.NoneSelectedId;
        m_jcInfo.HasPendingChanges = false;
      }
    }

    private void SaveXML()
    {
      // Nothing is written unless the job cost info reports changes, so callers can call this
      // freely after exports. The flag is cleared only after a successful write; on failure it
      // stays set for a retry.
      if (m_jcInfo.HasPendingChanges)
      {
        try
        {
          string newSetting = m_jcInfo.Serialize();

          // Estimate connections take precedence; any other connection type that is not a standard
          // database is skipped silently while the pending flag is still cleared.
          var eConnection = this.ConnectionInfo as EstimateConnectionInfo;
          if (eConnection != null)
          {
            var service = new EstimateService(eConnection);

            // Use the service to get the database-managed entity
            var entity = service.ReadGeneralSettingsInfo();

            // Update the entity
            entity.JobCostXml = newSetting;
            service.WriteEntity(entity);
          }
          else
          {
            var stdConnection = this.ConnectionInfo as StandardDBConnectionInfo;
            if (stdConnection != null)
            {
              var service = new StandardDBService(stdConnection);

              // Use the service to get the database-managed entity
              var entity = service.ReadGeneralSettingsInfo();

              // Update the entity
              entity.JobCostXml = newSetting;
              service.WriteEntity(entity);
            }
          }

          m_jcInfo.HasPendingChanges = false;
        }
        catch (JobCostInterfaceException e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw;
        }
        catch (Exception e)
        {
          EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingJobCostInterface, e);
          throw new JobCostInterfaceException(string.Format(CultureInfo.CurrentCulture, Strings.JCSavingXMLError, e.Message), e);
        }
      }
    }

    private void VerifyState(bool requiresConfiguration)
    {
      // A system still marked "not set yet" is loaded from the database once before the checks
      // below.
      if (this.CurrentJobCostSystem.Id == JobCostSystemInfo.NotSetYetId)
      {
        // The Operator accidentally called the wrong property and will now suffer the miss of a single method call.
        this.LoadXML();
      }

      if (!this.IsJobCostSystemDefined)
      {
        throw new InvalidOperationException(Strings.JCInterfaceJobCostSystemNotSelected);
      }

      // Configured means defined, marked set up, and passing the plugin's setup validation.
      if (requiresConfiguration && !this.IsJobCostSystemConfigured)
      {
        throw new InvalidOperationException(Strings.JCInterfaceJobCostSystemNotConfigured);
      }
    }

    /// <summary>
    /// Copies the persisted job cost info into the object handed to plugins. It overwrites any
    /// unsaved plugin edits in the exchange object, so EmptySystemExchangeData must run first when
    /// those edits need to be kept.
    /// </summary>
    private void FillSystemExchangeData()
    {
      m_systemExchangeData.CompanyDisplayName = m_jcInfo.CompanyDisplayName;
      m_systemExchangeData.CompanyId = m_jcInfo.CompanyId;
      m_systemExchangeData.JcXmlData = m_jcInfo.JcXml;
      m_systemExchangeData.ValidSetup = m_jcInfo.InterfaceSetup;
      m_systemExchangeData.DefaultLaborCategory = m_jcInfo.Labor;
      m_systemExchangeData.DefaultMaterialCategory = m_jcInfo.Material;
      m_systemExchangeData.DefaultEquipmentCategory = m_jcInfo.Equipment;
      m_systemExchangeData.DefaultSubcontractorCategory = m_jcInfo.Subcontractor;
      m_systemExchangeData.DefaultOtherCategory = m_jcInfo.Other;
      m_systemExchangeData.AlreadyExported = m_jcInfo.AlreadyExported;
      m_systemExchangeData.LastExportDate = m_jcInfo.LastExportDate;
      m_systemExchangeData.WindowHandle = this.WindowHandle;

      if (m_systemExchangeData is JobCostSetupData2 data2)
      {
        data2.ProposalExported = m_jcInfo.ProposalExported;
        data2.ProposalLastExported = m_jcInfo.ProposalLastExported;
        data2.BudgetExported = m_jcInfo.BudgetExported;
        data2.BudgetLastExported = m_jcInfo.BudgetLastExported;
      }
    }

    /// <summary>
    /// Copies plugin results back into the persisted info. Only ApplyCategoriesToItems and
    /// ImportVendorsIntoAddressBook force HasPendingChanges here; whether the other assignments
    /// mark changes depends on the JobCostInfo setters.
    /// </summary>
    private void EmptySystemExchangeData()
    {
      // Sets up for saving when the interface setup has changed
      if (m_jcInfo.CompanyDisplayName != m_systemExchangeData.CompanyDisplayName)
      {
        m_jcInfo.CompanyDisplayName = m_systemExchangeData.CompanyDisplayName;
      }

      if (m_jcInfo.CompanyId != m_systemExchangeData.CompanyId)
      {
        m_jcInfo.CompanyId = m_systemExchangeData.CompanyId;
      }

      if (m_jcInfo.JcXml != m_systemExchangeData.JcXmlData)
      {
        m_jcInfo.JcXml = m_systemExchangeData.JcXmlData;
      }

      // Record all *Category changes, retained here to minimize save
      if (m_jcInfo.Labor != m_systemExchangeData.DefaultLaborCategory)
      {
        m_jcInfo.Labor = m_systemExchangeData.DefaultLaborCategory;
      }

      if (m_jcInfo.Material != m_systemExchangeData.DefaultMaterialCategory)
      {
        m_jcInfo.Material = m_systemExchangeData.DefaultMaterialCategory;
      }

      if (m_jcInfo.Equipment != m_systemExchangeData.DefaultEquipmentCategory)
      {
        m_jcInfo.Equipment = m_systemExchangeData.DefaultEquipmentCategory;
      }

      if (m_jcInfo.Subcontractor != m_systemExchangeData.DefaultSubcontractorCategory)
      {
        m_jcInfo.Subcontractor = m_systemExchangeData.DefaultSubcontractorCategory;
      }

      if (m_jcInfo.Other != m_systemExchangeData.DefaultOtherCategory)
      {
        m_jcInfo.Other = m_systemExchangeData.DefaultOtherCategory;
      }

      // Force this to save if this flag is true
      if (m_systemExchangeData.ApplyCategoriesToItems)
      {
        m_jcInfo.HasPendingChanges = true;
      }

      // Force the save if Vendors should be imported into address book on exit
      JobCostSetupData2 data2 = m_systemExchangeData as JobCostSetupData2;
      if (data2 is { ImportVendorsIntoAddressBook: true })
      {
        m_jcInfo.HasPendingChanges = true;
      }

      if (m_jcInfo.AlreadyExported != m_systemExchangeData.AlreadyExported)
      {
        m_jcInfo.AlreadyExported = m_systemExchangeData.AlreadyExported;
      }

      if (m_jcInfo.LastExportDate != m_systemExchangeData.LastExportDate)
      {
        m_jcInfo.LastExportDate = m_systemExchangeData.LastExportDate;
      }

      JobCostSetupData2 jobCostSetupData2 = m_systemExchangeData as JobCostSetupData2;
      if (jobCostSetupData2 != null)
      {
        if (m_jcInfo.ProposalExported != jobCostSetupData2.ProposalExported)
        {
          m_jcInfo.ProposalExported = jobCostSetupData2.ProposalExported;
        }

        if (m_jcInfo.ProposalLastExported != jobCostSetupData2.ProposalLastExported)
        {
          m_jcInfo.ProposalLastExported = jobCostSetupData2.ProposalLastExported;
        }

        if (m_jcInfo.BudgetExported != jobCostSetupData2.BudgetExported)
        {
          m_jcInfo.BudgetExported = jobCostSetupData2.BudgetExported;
        }

        if (m_jcInfo.BudgetLastExported != jobCostSetupData2.BudgetLastExported)
        {
          m_jcInfo.BudgetLastExported = jobCostSetupData2.BudgetLastExported;
        }
      }
    }

    /// <summary>
    /// Asks the job cost interface to release any connection it may be holding to the global database, causing it to be unavailable to the CRE server database.
    /// </summary>
    public void Dispose()
    {
      // Closes the plugin session once; later calls do nothing.
      if (!m_disposed)
      {
        // ensure the job cost data gets (re)set
        if (this.CurrentJobCostInterface != null)
        {
          this.CurrentJobCostInterface.CloseSession();
          this.CurrentJobCostInterface = null;
        }

        m_disposed = true;
      }
    }

    private bool m_disposed;

    /// <summary>
    /// Add a count for 'task' like activities.
    /// </summary>
    /// <remarks>This is not a Track method.</remarks>
    public void AddServerReference()
    {
      // Plugins without reference counting ignore these calls.
      if (this.CurrentJobCostInterface is IEstJobCostServerReferenceCountable countable)
      {
        countable.AddServerReference();
      }
    }

    /// <summary>
    /// Remove a count for 'task' like activities.
    /// </summary>
    /// <remarks>This is not a Track method.</remarks>
    public void RemoveServerReference()
    {
      if (this.CurrentJobCostInterface is IEstJobCostServerReferenceCountable countable)
      {
        countable.RemoveServerReference();
      }
    }

    /// <summary>
    /// Fills in missing values only: the company display name comes from the plugin's data solely
    /// for the CM plugin, and blank credentials fall back to the SageCM account id and integration
    /// key, which stay null when SageCM is null.
    /// </summary>
    private void UpdateSageCMIfNeeded()
    {
      if (string.IsNullOrEmpty(m_jcInfo.CompanyDisplayName) && m_jcSystemInfo.Id == SageCMJobCostInterfaceGuid)
      {
        // Sage CM: This attribute is elective, setup doesn't define it. Doesn't use CompanyDisplayName anywhere but here.
        m_jcInfo.CompanyDisplayName = m_systemExchangeData.CompanyDisplayName;
      }

      if (string.IsNullOrEmpty(m_systemExchangeData.UserName))
      {
        // Sage CM defines AccountId, but CRE doesn't use it.
        m_systemExchangeData.UserName = m_systemExchangeData.SageCM?.AccountId;
      }

      if (string.IsNullOrEmpty(m_systemExchangeData.Password))
      {
        // Sage CM defines CompanyApiKey, but CRE doesn't use it.
        m_systemExchangeData.Password = m_systemExchangeData.SageCM?.IntegrationKey;
      }
    }

    #endregion
  }
}
