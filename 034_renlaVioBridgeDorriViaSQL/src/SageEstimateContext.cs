using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Waf.Applications.Services;
using System.Windows;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.DorriVia.SQL.Resources;
using renlaVio.Domain;
using CommonServiceLocator;
using Microsoft.Win32;
using DorriVia;
using DorriVia.Data;
using DorriVia.Takeoff;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    ///     Implements the <see cref="EstimateContext" /> for SAGE SQL Estimating desktop application.
    /// </summary>
    [ExportEstimatingEngineAttribute("SAGESQL", "DorriVia")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SageEstimateContext : EstimateContext
    {
        private readonly ILogger _logger;
        private SageProjectInfo _projectMetadata;
        private bool _isItems = false;
        private bool _isHistorySchemaInitialized = false;
        private ProjectConfig _projectConfigWindow;

        private EstResSchema _historySchema;
        private bool _faultedState = false;
        private bool _hasSelectAtTakeoffItems = false;
        private readonly IMessageService _messageService;
        private readonly TakeoffHandlerFactory _takeoffFactory;
        private IBridgeSettings _bridgeSettings;
        private List<StandardDBItemEntity> _newDbItemCollection;
        private bool _resourceSearchActivated = false;
        private Version _sageInstalledVersion;
        private List<WbsCode> _standardDbWbsCodeCollection;

        private bool _bulkModeActivated=false;
        private bool _isInitialized;
        private EstimateService _estimateService;
        private EstimateConnectionInfo _estimateConnectionInfo;
        private AssemblyTakeoffSession _assemblyTakeoffSession;
        private ItemTakeoffSession _itemTakeoff;
        private StandardDBConnectionInfo _standardDbConnectionInfo;
        private StandardDBAssemblyService _assemblyDbService;
        private StandardDBItemService _itemDbService;
        private TakeoffSessionCache _takeoffSessionCache;
        private EstimateAssemblyService _estimateAssemblyService;
        private EstimateItemService _estimateItemService;
        private List<WbsDefinitionEntity> _wbsEstimateDbDefinitionCollection;
        private StandardDBService _standardDBService;
        private Task _loadDatabaseTask;
        private StandardDBEntities _standardDBEntities;
        private Dictionary<int, StandardDBItemEntity> _selectAtTakeoffDefaultItems;
        private List<EstimateAssemblySelectAtTakeoffDetailEntity> _selectAtTakeoffDetails;
        private EstimateTemporaryLock _lockObj;
        private AlternateService _alternateService;
        private string _sageInstallationPath;
        private int _wbsEstimateDbDefinitionRequestCount;
        private Dictionary<string, Dictionary<string, StandardDBItemEntity>> _dbItemDictionary;
        private Dictionary<string, StandardDBAssemblyEntity> _dbAssemblyDictionary;
        private EstimateItemEntityCollection _estimateItemEntityCollection;
        private EstimateDBService _estimateDbService;
        private List<AlternateEntity> _localAlternateEntityCollection = new List<AlternateEntity>();
        private Dictionary<string, StandardDBAssemblyEntity> _assemblyCache = new Dictionary<string, StandardDBAssemblyEntity>();
        private readonly object _lockObject = new object();

        public SageEstimateContext()
        {
            _messageService = ServiceLocator.Current.GetInstance<IMessageService>();
            _projectMetadata = new SageProjectInfo();
            _logger = ServiceLocator.Current.GetInstance<ILogger>();
            _takeoffFactory = new TakeoffHandlerFactory(this);
            _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();
            _newDbItemCollection = new List<StandardDBItemEntity>();
            IsDBInitialized = false;
            EstimatingAutomationServer.EstimatingProcessTimeoutSeconds = 0;
        }

        public bool IsDBInitialized { get; set; }

        /// <summary>
        ///     Gets all takeoff assignments stored on the estimate items for the given takeoff system.
        /// </summary>
        /// <param name="tkoSystemId">Id of the takeoff system</param>
        /// <returns>Collection of assignments</returns>
        public override ICollection<SageTkoAssignment> GetAllTkoAssignments(string tkoSystemId)
        {
            // Takeoff links are read from the estimate items' own fields only from Sage 25.1
            // onwards; older installs fall back to the base implementation.
            var minimumVersion = new Version("25.1");
            // The version is read from the Sage settings on first use, so a null here means the
            // settings have not been loaded yet.
            if (SageInstalledVersion == null)
            {
                ReadSageSQLSettings();
            }
            // Version comparison is by component, so for example 25.0 is below 25.1 and 25.10 is
            // above it.
            if (SageInstalledVersion.CompareTo(minimumVersion) < 0)
            {
                return base.GetAllTkoAssignments(tkoSystemId);
            }

            var estimateItems = EstimateItemService.ReadItems();
            var assignments = new Collection<SageTkoAssignment>();
            foreach (var estimateItem in estimateItems)
            {
                // An item with an empty project Guid carries no takeoff link and is skipped; the
                // quantity id alone does not count.
                if (estimateItem.RenlaVioDimensionProjectId != Guid.Empty)
                {
                    assignments.Add(new SageTkoAssignment
                    {
                        TkoId = estimateItem.RenlaVioDimensionQuantityId.ToString().ToUpperInvariant(),
                        TkoSystemId = tkoSystemId,
                        TkoProjectId = estimateItem.RenlaVioDimensionProjectId.ToString()
                    });
                }
            }
            return assignments;
        }

        /// <summary>
        ///     Replaces the takeoff references stored on item attachments and estimate items.
        /// </summary>
        /// <param name="attachments">Map of old reference to new reference</param>
        public override void UpdateAssignmentReference(Dictionary<string, string> attachments)
        {
            // A dictionary built without an explicit comparer is copied into one that ignores
            // case, so that stored references match keys of any case. The copy throws if two keys
            // differ only by case.
            if (attachments != null && attachments.Comparer == EqualityComparer<string>.Default)
            {
                attachments = new Dictionary<string, string>(attachments, StringComparer.OrdinalIgnoreCase);
            }

            // A null or empty map leaves every attachment and item unchanged.
            if (attachments != null && attachments.Any())
            {
                foreach (var attachment in EstimateItemService.ReadItemAttachments())
                {
                    // Only the CAD project id and building element id attachments hold takeoff
                    // references; other attachments are left as they are, even when their data
                    // matches a key.
                    if (string.Equals(attachment.Name, CadProjectIdField, StringComparison.InvariantCultureIgnoreCase) ||
                        string.Equals(attachment.Name, BuildElementIdField, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (attachments.ContainsKey(attachment.Data))
                        {
                            attachment.Data = attachments[attachment.Data];
                            // Each changed attachment is written on its own as soon as it changes,
                            // so a failure partway leaves the earlier ones updated.
                            WriteEntity(attachment);
                        }
                    }
                }

                foreach (var estimateItem in EstimateItemService.ReadItems())
                {
                    // Guid.ToString gives lower-case "D" format text, and the case-insensitive map
                    // above lets it match keys written in upper case.
                    var projectId = estimateItem.RenlaVioDimensionProjectId.ToString();
                    var quantityId = estimateItem.RenlaVioDimensionQuantityId.ToString();
                    // The quantity id is replaced only when the project id also has a mapping.
                    if (attachments.ContainsKey(projectId))
                    {
                        // The new project id is set on the entity before the quantity id is
                        // checked. The entity is written only when both ids are mapped, so a
                        // project-only mapping changes the entity in memory but does not write it.
                        estimateItem.RenlaVioDimensionProjectId = new Guid(attachments[projectId]);
                        if (attachments.ContainsKey(quantityId))
                        {
                            estimateItem.RenlaVioDimensionQuantityId = new Guid(attachments[quantityId]);
                            WriteEntity(estimateItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Writes the staged report data when the estimate is closed.
        /// </summary>
        public void OnCloseEstimate()
        {
            // This writes the report data that was staged for the external report databases that
            // are set to generate automatically.
            EstimateService.WriteStagedEstimateReportDataForAutoGenerateExternalReportDatabases();
        }

        public override bool IsAssemblyTakeoffSupported()
        {
            // Only the "essential" product type, compared without regard to case, turns off
            // assembly takeoff. A missing or different setting leaves it on.
            var installType = _bridgeSettings.GetProgramDataSetting(@"InstallParameters.SAGE_SQL_PRODUCT");
            if (string.Equals(installType, "essential", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Read-only view of the flag; resource search code elsewhere in this partial class decides
        /// when it is set.
        /// </summary>
        internal bool ResourceSearchActivated => _resourceSearchActivated;

        internal EstRowDataCollection ResourceSearchResultCollection { get; set; } = new EstRowDataCollection(0);

        public ILogger Logger
        {
            get { return _logger; }
        }

        /// <summary>
        /// Whether this context can add items during assembly takeoff
        /// </summary>
        public override bool CanAddItemsDuringAssemblyTakeoff
        {
            get { return true; }
        }

        /// <summary>
        /// Whether this context can query all WBS codes
        /// </summary>
        public override bool CanQueryAllWbsCodes
        {
            get { return true; }
        }

        /// <summary>
        /// Whether this context can modify assignments of items
        /// </summary>
        public override bool CanEditAssignments
        {
            get { return true; }
        }

        /// <summary>
        /// Whether this context can load an estimate
        /// </summary>
        public override bool CanOpenEstimate
        {
            get { return true; }
        }

        /// <summary>
        /// Whether DorriVia can substitute items
        /// </summary>
        public override bool CanSubstituteItem
        {
            get { return true; }
        }

        /// <summary>
        /// Whether DorriVia can delete items
        /// </summary>
        public override bool CanDeleteItem
        {
            get { return true; }
        }

        /// <summary>
        /// Whether the context is initialized.
        /// </summary>
        public override bool IsInitialized => _isInitialized;

        /// <summary>
        /// Whether the context is in a faulted state.
        /// </summary>
        public override bool FaultedState => _faultedState;

        /// <summary>
        /// Whether the estimating application is able to select items at takeoff.
        /// </summary>
        public override bool CanSelectItemsAtTakeoff
        {
            get { return true; }
        }

        /// <summary>
        /// The building element id stored for this context.
        /// </summary>
        internal string BuildingElementId { get; set; }

        /// <summary>
        /// The building element name stored for this context.
        /// </summary>
        internal string BuildingElementName { get; set; }

        /// <summary>
        /// The CAD project id stored for this context.
        /// </summary>
        internal string CadProjectId { get; set; }

        public List<StandardDBItemEntity> NewDbItemCollection => _newDbItemCollection;

        /// <summary>
        /// The nullable type is kept for the override, but the value is always false here, so
        /// zero-quantity items are never reported as written.
        /// </summary>
        private bool? _writeZeroQuantityItems = false;

        public override bool? WriteZeroQuantityItems
        {
            get { return _writeZeroQuantityItems; }
        }

        /// <summary>
        /// This getter loads the settings lazily, so callers see a value whenever
        /// ReadSageSQLSettings can supply one.
        /// </summary>
        public Version SageInstalledVersion
        {
            get
            {
                if (_sageInstalledVersion == null)
                {
                    ReadSageSQLSettings();
                }

                return _sageInstalledVersion;
            }
            set => _sageInstalledVersion = value;
        }

        /// <summary>
        ///     Gets name of the standard db for the given estimate
        /// </summary>
        /// <param name="estimateId">Estimate id for which the standard db name needs to be retrieved</param>
        /// <returns>Standard DB name</returns>
        public override string GetStandardDatabaseName(string estimateId)
        {
            // The active estimate database is checked as a supported estimate database before it
            // is used; VerifySupported is expected to throw when it is not.
            var activeEstimateDbConnectionInfo = EstimateDBService.ReadActiveEstimateDB();
            new DBService(activeEstimateDbConnectionInfo.InstanceConnectionInfo).ReadDBInfo(activeEstimateDbConnectionInfo.Name).VerifySupported(typeof(EstimateDBConnectionInfo));
            var estimateDbService = new EstimateDBService(activeEstimateDbConnectionInfo);
            // new Guid throws if estimateId is not valid Guid text.
            var estimateInfo = estimateDbService.ReadEstimateInfo(new Guid(estimateId));
            
            var standardDbLinkEntity = new StandardDBLinkService(estimateInfo.ConnectionInfo).ReadActivateStandardDBLink();
            // An estimate with no active standard database link gives an empty name instead of
            // null.
            if (standardDbLinkEntity == null || standardDbLinkEntity.StandardDBConnectionInfo == null)
            {
                return string.Empty;
            }
            return standardDbLinkEntity.StandardDBConnectionInfo.Name;
        }

        /// <summary>
        ///     Checks if the given estimate id can be accessed - i.e if it is locked,
        ///    or has any other issues with access or connection
        /// </summary>
        /// <param name="estimateId">Estimate Id that needs to be validated</param>
        /// <returns>True if it can be accessed, False otherwise </returns>
        public override bool CanAccessEstimate(string estimateId, out string error)
        {
            // Access is tested by taking a temporary lock and releasing it at once, so a lock held
            // by another user or a connection failure shows up here without keeping the estimate
            // locked.
            try
            {
                error = string.Empty;
                // The same support check as in GetStandardDatabaseName is repeated here, so an
                // unsupported database fails inside the try block and is reported as an unknown
                // error.
                var activeEstimateDbConnectionInfo = EstimateDBService.ReadActiveEstimateDB();
                new DBService(activeEstimateDbConnectionInfo.InstanceConnectionInfo).ReadDBInfo(activeEstimateDbConnectionInfo.Name).VerifySupported(typeof(EstimateDBConnectionInfo));
                var estimateDbService = new EstimateDBService(activeEstimateDbConnectionInfo);
                var estimateInfo = estimateDbService.ReadEstimateInfo(new Guid(estimateId));
                EstimateService estimateService = new EstimateService(estimateInfo.ConnectionInfo);
               
                estimateService.LockEstimateTemporarily();
                // If LockEstimateTemporarily succeeds but UnlockEstimate throws, the method
                // reports failure even though the lock was taken.
                estimateService.UnlockEstimate();
                return true;
            }
            catch (EstimateLockException ex)
            {
                _logger.LogError(ex);
                // The lock exception's own message is passed back so the user can see why the
                // estimate is locked.
                error = ex.Message;
                return false;
            }
            catch (Exception e)
            {
                _logger.LogError(e);
                // Every other failure, including an estimate id that is not a Guid, is logged and
                // replaced with one general message.
                error =
                    string.Format(
                        @"An unknown error occurred when trying to access the estimate. Please contact IT support.");
                return false;
            }
        }

        /// <summary>
        ///     Gets ID of the current estimate project
        /// </summary>
        /// <returns>Id of the current estimate project</returns>
        public override string GetEstimateProjectId()
        {
            return _projectMetadata.Id;
        }

        /// <summary>
        ///     Sets the project id
        /// </summary>
        public override void SetEstimateProjectId(string estimateId)
        {
            _projectMetadata.Id = estimateId;
        }

        /// <summary>
        ///     Gets name of the current estimate project
        /// </summary>
        /// <returns>Name of the current estimate project</returns>
        public override string GetEstimateProjectName()
        {
            return _projectMetadata.Name;
        }
        /// <summary>
        ///     Returns the name of the application being used to show takeoff information
        /// </summary>
        /// <returns>
        ///     string representing the application name, with the installed version when requested.
        ///     This name is used when displaying messages to the user.
        /// </returns>
        public override string GetApplicationDisplayName(bool includeVersion = false)
        {
            // The version is read even when it is not used; the display name depends only on the
            // product type and the includeVersion flag.
            var version = _bridgeSettings.GetProgramDataSetting(@"InstallParameters.SAGE_SQL_VERSION");
            var installType = _bridgeSettings.GetProgramDataSetting(@"InstallParameters.SAGE_SQL_PRODUCT");
            if (string.Equals(installType, "essential", StringComparison.InvariantCultureIgnoreCase))
            {
                if (!includeVersion)
                    return $"DorriVia Essential";
                return $"DorriVia Essential {version}";
            }
            if (!includeVersion)
                return $"DorriVia";
            return $"DorriVia {version}";
        }

        internal StandardDBAssemblyEntity ReadAssembly(string assemblyId)
        {
            // The match is exact and case-sensitive on Name, and null comes back when no assembly
            // matches.
            return StandardDbEntities.Assemblies.FirstOrDefault(a => a.Name == assemblyId);
        }

        /// <summary>
        /// This copies a standard database variable definition onto the display variable. Boolean
        /// definitions become a Yes/No drop-down, and all others become floats shown with three
        /// decimals.
        /// </summary>
        private void InitializeVariable(EstResVariable variable,  VariableEntity variableDefinition)
        {
            variable.Name = variableDefinition.Name;
            variable.Help = variableDefinition.VariableHelp;
            if (variableDefinition.Unit != null)
            {
                variable.Uom = variableDefinition.Unit.Name;
            }

            // The numeric default, minimum and maximum are set first, even for boolean variables,
            // and the boolean value then overwrites Value.
            variable.Value.SetDouble(variableDefinition.DefaultValue);
            variable.MinValue.SetDouble(variableDefinition.MinimumValue);
            variable.MaxValue.SetDouble(variableDefinition.MaximumValue);

            if (variableDefinition.IsBoolean)
            {
                variable.Type = RVar.VarType.Bool;
                variable.VariableFieldType = FieldType.DropDownList;
                variable.EstDropDownItemCollection.Add(new EstDropDownItem {Name = "Yes", Id = "1"});
                variable.EstDropDownItemCollection.Add(new EstDropDownItem {Name = "No", Id = "0"});
                // Only an exact default of 1.0 means Yes; any other default, such as 0.5 or 2,
                // shows as No.
                variable.Value.SetBoolean(variableDefinition.DefaultValue == 1.0 ? true : false);
            }
            else
            {
                variable.Type = RVar.VarType.Double;
                variable.DisplayFormatString = "N3";
            }
        }


        /// <summary>
        ///     Gets resource variable collection for the given item or assembly
        /// </summary>
        /// <param name="isItem">are we getting a collection for an item ?</param>
        /// <param name="resourceId">Id of the resource - item Id or assembly Id</param>
        /// <returns>Resource variable collection</returns>
        public override ICollection<EstResVariable> GetResourceVariableCollection(bool isItem, string resourceId)
        {
            // The factory is initialized again whenever the caller switches between items and
            // assemblies, so Current always serves the requested kind.
            if (!_takeoffFactory.Initalized || _takeoffFactory.IsItems != isItem) _takeoffFactory.Initialize(isItem);
            _isItems = isItem;
            return _takeoffFactory.Current.GetResourceVariableCollection(resourceId);
        }
        
        
        public override ICollection<EstResVariable> GetAllResourceVariableCollection()
        {
            // This overload and the pass-based ones use whatever handler the last item or assembly
            // request set up, and they depend on the factory having been initialized by then.
            return _takeoffFactory.Current.GetAllResourceVariableCollection();
        }

        /// <summary>
        ///     Gets resource variables for the given pass.
        /// </summary>
        /// <param name="passIndex"></param>
        /// <returns></returns>
        public override ICollection<EstResVariable> GetResourceVariableCollection(int passIndex)
        {
            return _takeoffFactory.Current.GetResourceVariableCollection(passIndex);
        }


        /// <summary>
        ///     Sets variable values of multiple Modified Variable inputs.
        /// </summary>
        /// <param name="modifiedVariables"><see cref="ModifiedVariableInputCollection"/></param>
        /// <param name="passIndex">Pass index at which to execute the method</param>
        /// <returns>Modified variable collection with updated results.</returns>
        public override PassVariableUpdateResult SetResourceVariableValue(ModifiedVariableInputCollection modifiedVariables, int passIndex)
        {
            return _takeoffFactory.Current.SetResourceVariableValue(modifiedVariables, passIndex);
        }

        /// <summary>
        ///     Sets resource variable value
        /// </summary>
        /// <param name="modifiedVariable"><see cref="ModifiedVariableInput" /> indicating what variable is being modified and its value</param>
        /// <param name="passIndex">Id of the pass at which to execute the method</param>
        /// <param name="evaluateVariables">should we evaluate variables or not?</param>
        /// <returns>
        ///     <see cref="UpdateVariableResult" />
        /// </returns>
        public override UpdateVariableResult SetResourceVariableValue(ModifiedVariableInput modifiedVariable,
            int passIndex, bool evaluateVariables)
        {
            return _takeoffFactory.Current.SetResourceVariableValue(modifiedVariable, passIndex, evaluateVariables);
        }


        /// <summary>
        /// Saves pass variables.
        /// </summary>
        /// <param name="passIndex">index of pass for which to save</param>
        /// <param name="variableCollection">collection of variables to save</param>
        /// <returns>The pass variables after save.</returns>
        public override UpdateVariableResult SavePassVariableCollection(int passIndex,
            List<ModifiedVariableInput> variableCollection)
        {
            return _takeoffFactory.Current.SavePassVariableCollection(passIndex, variableCollection);
        }


        /// <summary>
        ///     Get all standard sage items
        /// </summary>
        /// <returns>List of <see cref="StandardDBItemEntity" /></returns>
        public List<StandardDBItemEntity> GetAllItems()
        {
            return StandardDBItemCollection.ToList();
        }

        /// <summary>
        ///     Get all standard sage assemblies
        /// </summary>
        /// <returns><see cref="StandardDBAssemblyEntityCollection" /></returns>
        public StandardDBAssemblyEntityCollection GetAllAssemblies()
        {
            return StandardDbEntities.Assemblies;
        }


        public List<StandardDBItemEntity> GetItems(string phaseCode)
        {
            // The cache is used only once the database has loaded and has this phase; otherwise
            // the items are read from the standard database service.
            if (IsDBInitialized && _dbItemDictionary.ContainsKey(phaseCode))
            {
                return _dbItemDictionary[phaseCode].Values.ToList();
            }
            return ItemDbService.ReadItemsByPhase(phaseCode).ToList();
        }

        public StandardDBItemEntity GetItem(string phaseCode, string itemCode)
        {
            // Unlike GetItems, this does not check IsDBInitialized, so it needs _dbItemDictionary
            // to exist before it is called.
            if (_dbItemDictionary.ContainsKey(phaseCode))
            {
                if (_dbItemDictionary[phaseCode].ContainsKey(itemCode))
                {
                    return _dbItemDictionary[phaseCode][itemCode];
                }
            }
            // A cache miss at either the phase or the item level falls back to reading the
            // database.
            return ItemDbService.ReadItem(phaseCode, itemCode);
        }

        public StandardDBAssemblyEntity GetAssembly(string assemblyId)
        {
            // This depends on _dbAssemblyDictionary having been created, just as GetItem depends
            // on the item cache.
            if (_dbAssemblyDictionary.ContainsKey(assemblyId))
            {
                return _dbAssemblyDictionary[assemblyId];
            }
            return AssemblyDbService.ReadAssembly(assemblyId);
        }

        /// <summary>
        ///     Adds a resource (item or an assembly) to the takeoff
        /// </summary>
        /// <param name="resourceId">Id of the resource (packageItem id or an assemblyId)</param>
        /// <param name="passIndex">Index of the pass at which to add the resource</param>
        /// <param name="isItem">Flags if resource is an item or not</param>
        public override EstMapping AddResource(string resourceId, int passIndex, bool isItem)
        {
            _isItems = isItem;
            // Same re-initialization rule as GetResourceVariableCollection. _isItems is assigned
            // both before and after it, so it ends up holding isItem either way.
            if ( !_takeoffFactory.Initalized || _takeoffFactory.IsItems != isItem)
            {
                _takeoffFactory.Initialize(isItem);
            }
            _isItems = isItem;
            return _takeoffFactory.Current.AddResource(resourceId, passIndex);
        }


        /// <summary>
        ///     Gets the <see cref="EstResourceAssembly" /> for the given assembly id.
        /// </summary>
        /// <param name="assemblyId">Assembly Id for which to get the <see cref="EstResourceAssembly" /></param>
        /// <returns></returns>
        public override EstResourceAssembly GetResourceAssembly(string assemblyId)
        {
            // ReadAssembly returns null for an unknown id, so the Name access below throws for
            // that case.
            var standardDbAssembly = ReadAssembly(assemblyId);
            var resourceAssembly =
                new EstResourceAssembly(standardDbAssembly.Name,
                    $"{standardDbAssembly.Name} {standardDbAssembly.Description}");

            // Where never returns null, so the null-conditional and the null check below do not
            // filter anything.
            var groupAssembly = GetAllAssemblies()
                                .Where(a => a.IsGroup)?
                                .ToList();

            if (groupAssembly != null && groupAssembly.Any())
            {
                // The group chosen is the last group whose name sorts before the lower-cased
                // assembly name in ordinal order. If groups are listed in name order, that is the
                // nearest preceding group; for example, groups "01" and "03" with assembly "03100"
                // pick "03".
                var assGroup = groupAssembly.LastOrDefault(a => 
                    a.IsGroup && 
                    string.Compare(standardDbAssembly.Name.ToLower(), a.Name, StringComparison.Ordinal) > 0);

                if (assGroup != null)
                    resourceAssembly.FormattedFieldString1 = $"{assGroup.Name}   {assGroup.Description}";
                else
                    resourceAssembly.FormattedFieldString1 = "Group not found";
            }


            // A temporary cache and session are used only to evaluate the assembly's variables;
            // they are disposed here, and the takeoff session fields are not touched.
            using (var takeoffSessionCache = new TakeoffSessionCache(EstimateConnectionInfo, StandardDbEntities))
            {
                using (var sageAssemblySession = new AssemblyTakeoffSession(standardDbAssembly, takeoffSessionCache))
                {
                    sageAssemblySession.EvaluateVariables();
                    foreach (var variable in sageAssemblySession.TakeoffVariables)
                    {
                        var variableResource = new EstResVariable {Just = Justify.Right};
                        InitializeVariable(variableResource, variable.Variable);
                        resourceAssembly.VariableDefinition.Add(variableResource);
                    }
                }
            }
            return resourceAssembly;
        }

        /// <summary>
        ///     Gets the name of an assembly given by assembly id
        /// </summary>
        /// <param name="assemblyId">Id of the assembly for which to get the name</param>
        /// <returns>
        ///     Name of the assembly <see cref="EstResourceAssembly" />
        /// </returns>
        public override string GetResourceAssemblyName(string assemblyId)
        {
            return GetAssembly(assemblyId).Description;
        }

        /// <summary>
        ///     Gets the full name (id and description) of an assembly given by assembly id
        /// </summary>
        /// <param name="assemblyId">Id of the assembly for which to get the full name</param>
        /// <returns>
        ///     Full name of the assembly <see cref="EstResourceAssembly" />
        /// </returns>
        public override string GetResourceAssemblyFullName(string assemblyId)
        {
            var assembly = GetAssembly(assemblyId);
            return $"{assembly.Name.Trim()} {assembly.Description.Trim()}";
        }


        /// <summary>
        ///     Gets the <see cref="EstResourceItem" /> for the given item id.
        /// </summary>
        /// <param name="itemId">Item Id for which the <see cref="EstResourceItem" /> needs to be returned</param>
        /// <returns><see cref="EstResourceItem" /> </returns>
        public override EstResourceItem GetResourceItem(string itemId)
        {
            var resourceItem = this.GetResource(itemId);
            var phaseCode = Helper.GetPhase(itemId);
            var itemCode = Helper.GetItemCode(itemId);
            var standardItem = GetItem(phaseCode, itemCode);
            if (standardItem != null)
            {

                if (standardItem.GroupPhase != null)
                {
                    resourceItem.FormattedFieldString2 =
                        $"{standardItem.GroupPhase.PhaseCode}   {standardItem.GroupPhase.Description}";
                }
                else
                {
                    resourceItem.FormattedFieldString2 = "Group not found";
                }

                if (standardItem.Phase != null)
                    resourceItem.FormattedFieldString1 =
                        $"{standardItem.Phase.PhaseCode}   {standardItem.Phase.Description}";

                
            }
            
            var resourceVariables = new Collection<EstResVariable>();

            // Items without a formula get an empty variable collection instead of null.
            if (standardItem != null && standardItem.Formula != null)
            {
                using (var takeoffSessionCache = new TakeoffSessionCache(EstimateConnectionInfo, StandardDbEntities))
                {
                    using (var takeoffSession = new ItemTakeoffSession(takeoffSessionCache))
                    {
                        takeoffSession.AddItem(standardItem);
                        takeoffSession.EvaluateVariables();
                        foreach (var variable in takeoffSession.TakeoffVariables)
                        {
                            var variableResource = new EstResVariable { Just = Justify.Right };
                            InitializeVariable(variableResource, variable.Variable);
                            // A variable that takes part in a formula condition is marked as one
                            // that can change the display order.
                            variableResource.AffectsDisplayOrder = variable.InFormulaCondition;
                            resourceVariables.Add(variableResource);
                        }
                    }
                }
            }
            resourceItem.VariableDefinition = resourceVariables;
            return resourceItem;
        }

        /// <summary>
        ///     Gets resource item description for the given item id
        /// </summary>
        /// <param name="itemId">Item Id of the item for which we need a description</param>
        /// <returns>Description of the item (empty if item could not be found)</returns>
        public override string GetResourceItemDescription(string itemId)
        {
            // The resource from GetResource is not used, and the description comes only from the
            // standard item.
            var resourceItem = this.GetResource(itemId);
            var phaseCode = Helper.GetPhase(itemId);
            var itemCode = Helper.GetItemCode(itemId);
            var standardItem = GetItem(phaseCode, itemCode);
            if (standardItem != null)
            {
                return standardItem.Description;
            }
            return string.Empty;
        }

        /// <summary>
        ///     Gets the resource collection Root nodes: Items by phases or Assemblies grouped by groups.
        /// </summary>
        /// <param name="isItems">Whether the resource collection to get is an item or an assembly</param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public override async Task<EstRowDataCollection> GetResourceRootNodeCollection(bool isItems, string sortOrder = "")
        {
            try
            {
                // The result of the background database load is awaited, but any exception from it
                // is ignored, so the tree is built from whatever data is available.
                if (_loadDatabaseTask != null)
                    await _loadDatabaseTask;
            }
            catch
            {

            }

            var resourceSchema = isItems ? EstimateExtensions.BuildItemResourceSchema(sortOrder) : EstimateExtensions.BuildAssemblyResourceSchema();
            EstResData estRowData = null;
            if (isItems)
            {
                // Only a sort order of "Description", in any case, switches items to description
                // order; any other value, including empty, keeps the default item order.
                // Assemblies ignore the sort order.
                if (!string.IsNullOrWhiteSpace(sortOrder) &&
                    sortOrder.Equals("Description", StringComparison.InvariantCultureIgnoreCase))
                {
                    estRowData = new renlaVio.Bridge.DorriVia.SQL.Resources.EstResDataDescItem(this, resourceSchema);
                }
                else
                {
                    estRowData = new EstResDataItem(this, resourceSchema);
                }
            }
            else
            {
                estRowData = new Resources.EstResDataAsm(this, resourceSchema);
            }

            return estRowData.Fetch();
        }
    }
}
