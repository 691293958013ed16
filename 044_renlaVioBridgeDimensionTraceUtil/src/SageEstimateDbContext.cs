/*
 * Connects to the estimating SQL instance named in the program-data settings, lists the standard
 * databases on it, and loads one of them into a context that the rest of the utility shares. Init
 * reads the install settings, opens a DBService on the active instance and checks the active
 * estimate database; GetAllStandardDbNameCollection and LoadStandardDb call Init first while it
 * has not succeeded. LoadStandardDb reads all entities, builds one service per entity kind with
 * lighter read options, starts a StandardDbEntityLoader over this context, and then derives the
 * WBS code list and the item detail schema. The item, phase and assembly queries go through that
 * loader, and the resource lookups fall back to the database services when the loader returns
 * null, so all of them need a finished LoadStandardDb.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications.Services;
using System.Windows;
using System.Windows.Input;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using static renlaVio.Domain.RVar;
using CommonServiceLocator;
using DorriVia;
using DorriVia.Data;
using DorriVia.Takeoff;
using Helper = renlaVio.Bridge.DorriVia.SQL.Helper;

namespace renlaVio.Bridge.DimensionTraceUtility.DorriVia.SQL
{
    /// <summary>
    /// SQL Implementation of the ISageEstimateDbContext
    /// </summary>
    [Export(typeof(ISageEstimateDbContext))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class SageEstimateDbContext : ISageEstimateDbContext
    {
        /// <summary>
        /// Source of the install parameters. The constructor resolves it once through the service
        /// locator, so the locator must be configured before this object is created.
        /// </summary>
        readonly IBridgeSettings _bridgeSettings;
        /// <summary>
        /// Lazily created single instance returned by Instance. LockThis guards its creation.
        /// </summary>
        private static SageEstimateDbContext _instance;
        private static readonly object LockThis = new object();
        /// <summary>
        /// Service on the active SQL instance, created by Init. GetAllStandardDbNameCollection and
        /// DbExists list database names through it, so Init must have run before either is used.
        /// </summary>
        private DBService _dbService;
        /// <summary>
        /// WBS definition service for the loaded standard database, rebuilt by each LoadStandardDb.
        /// </summary>
        private WbsService _wbsService;
        /// <summary>
        /// Loader that answers the group, phase, item and assembly queries. It is null until the
        /// first LoadStandardDb finishes building it.
        /// </summary>
        private StandardDbEntityLoader _dbEntityLoader;
        /// <summary>
        /// True only after Init has passed the supported-database check. Callers run Init again
        /// while it is false.
        /// </summary>
        private bool _init;
        bool _sageApplicationInstalled;
        /// <summary>
        /// Checked before the WBS warning dialogs are shown in GetAllWbsCodes.
        /// </summary>
        private bool _invalidWbsCodeMessageDisplayed;

        /// <summary>
        /// Only resolves the settings service. No database work happens until Init.
        /// </summary>
        SageEstimateDbContext()
        {
            _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();
        }

        /// <summary>
        /// Any non-empty version setting counts as an installed SQL application.
        /// </summary>
        private bool IsSageSqlInstalled()
        {
            var result = _bridgeSettings.GetProgramDataSetting("InstallParameters.SAGE_SQL_VERSION");
            return !string.IsNullOrEmpty(result);
        }

        /// <summary>
        /// Parses the version setting with System.Version, so a malformed value throws
        /// FormatException out of Init. Init reaches this only after IsSageSqlInstalled has seen a
        /// non-empty value.
        /// </summary>
        private void ReadSageSQLSettings()
        {         
            var sageInstallVerString = _bridgeSettings.GetProgramDataSetting("InstallParameters.SAGE_SQL_VERSION");
            SageInstalledVersion = new Version(sageInstallVerString);
        }

        /// <summary>
        /// WBS codes kept by GetAllWbsCodes during LoadStandardDb. It is null before the first
        /// load, and GetItemDetailSchema enumerates it.
        /// </summary>
        public IEnumerable<WbsCode> WbsCodeCollection { get; private set; }

        /// <summary>
        /// True when the product setting equals "essential" with case ignored. This is the same
        /// test as IsAssemblyTakeoffSupported, with the opposite result.
        /// </summary>
        public bool SageEssentialInstalled
        {
            get
            {
                var sageProductType = _bridgeSettings.GetProgramDataSetting("InstallParameters.SAGE_SQL_PRODUCT");
                if (String.Equals(sageProductType, "essential", StringComparison.InvariantCultureIgnoreCase))
                    return true;
                return false;
            }
        }
        /// <summary>
        /// Schema collection of known item detail fields
        /// </summary>
        public EstResSchema ItemDetailSchema { get; private set; }
        /// <summary>
        /// Close clears this at the start of LoadStandardDb and the load sets it again only at the
        /// very end, so it stays false during a load and after one that failed.
        /// </summary>
        public bool IsDatabaseLoaded { get; set; }
        /// <summary>
        /// Name of standard database currently loaded
        /// </summary>
        public string CurrentStandardDatabase { get; private set; }

        /// <summary>
        /// Takes the lock on every read. Two threads therefore can't both see null and build
        /// separate instances, and the static field is assigned only once.
        /// </summary>
        public static SageEstimateDbContext Instance
        {
            get
            {
                lock (LockThis)
                {
                    if (_instance == null)
                        _instance = new SageEstimateDbContext();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Filled by ReadSageSQLSettings during Init.
        /// </summary>
        public Version SageInstalledVersion { get; private set; }
        /// <summary>
        /// These services are rebuilt against the chosen standard database by each LoadStandardDb,
        /// replacing the ones from the previous load.
        /// </summary>
        public PhaseService PhaseService { get; private set; }
        public StandardDBItemService ItemDbService { get; private set; }
        public StandardDBAssemblyService AssemblyDbService { get; private set; }
        public FormulaService FormulaService { get; private set; }
        public StandardDBEntities StandardDbEntities { get; private set; }
        public StandardDBConnectionInfo StandardDbConnectionInfo { get; private set; }

        /// <summary>
        /// Initialization for direct connect to Sage instance
        /// </summary>
        public void Init()
        {
            try
            {
                // Init throws when the install setting is missing. The exception is not the caught
                // type, so it reaches the caller unchanged.
                _sageApplicationInstalled = IsSageSqlInstalled();
                if (!_sageApplicationInstalled)
                {
                    throw new SageSqlNotInstalledException("DorriVia application is not installed. Application will now exit.");
                }
                else
                {
                    ReadSageSQLSettings();
                    // Cleared before connecting, so that if any read below throws, later callers
                    // retry Init instead of relying on a half-built _dbService.
                    _init = false;
                    //use Active Instance
                    InstanceConnectionInfo instance = InstanceService.ReadActiveInstance();
                    _dbService = new DBService(instance);
                    //check if active estimate database is supported
                    EstimateDBConnectionInfo db = EstimateDBService.ReadActiveEstimateDB();
                    // Reads the info through the estimate database's own instance connection
                    // rather than through _dbService.
                    DBInfo info = new DBService(db.InstanceConnectionInfo).ReadDBInfo(db.Name);
                    // A null info is treated as a database that can't be reached, whether it was
                    // removed or access was denied.
                    if (info == null)
                    {
                        throw new Exception(string.Format("BRIDGE could not connect to the SAGE estimate database '{0}'. ", db.Name) +
                            "You don't have permission to access the database or the database has been removed.");
                    }
                    info.VerifySupported(typeof(EstimateDBConnectionInfo));
                    _init = true;
                }
            }
            catch (DBNotSupportedException ex)
            {
                // Any DBNotSupportedException from this block is rethrown as a plain Exception
                // that keeps only the message, without the original type or stack trace.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the standard databases on the active instance that can be opened. error is set
        /// only when nothing usable was found and at least one database failed for support reasons.
        /// Example: one offline and two unsupported databases give an empty list with showMessage
        /// true, so error is set; one usable standard database would leave error empty.
        /// </summary>
        public List<string> GetAllStandardDbNameCollection(out string error)
        {
            bool showMessage = false;
            error = string.Empty;
            // Exceptions thrown by Init here propagate to the caller before any listing starts.
            if (!_init)
            {
                Init();
            }

            var logger = ServiceLocatorHelper.Instance.Logger;
            IList<string> dbNameCollection = _dbService.ReadDBNames();
            List<string> returnDbNameCollection = new List<string>();

            foreach (string dbName in dbNameCollection)
            {
                DBInfo info;
                // A database whose info can't be read is logged and skipped, so one bad database
                // doesn't stop the listing.
                try
                {
                    info = _dbService.ReadDBInfo(dbName);
                }
                catch (Exception exception)
                {
                    logger.LogError(exception);
                    continue;
                }

                if (info != null)
                {
                    DBConnectionInfo connectionInfo = info.ConnectionInfo;
                    if (connectionInfo != null)
                    {
                        //if database is not supported we cannot load the file
                        if (!info.IsSupported ||
                            info.Invalid ||
                            !info.IsCompatibilityLevelSupported ||
                            !info.IsEstimatingVersionSupported ||
                            info.DBState != DBState.Online)
                        {
                            logger.Log($"The database {info.DBName} cannot be loaded. " +
                                       $"IsSupported:{info.IsSupported}, " +
                                       $"Invalid:{info.Invalid}, " +
                                       $"IsCompatibilityLevelSupported:{info.IsCompatibilityLevelSupported}, " +
                                       $"IsEstimatingVersionSupported:{info.IsEstimatingVersionSupported}, " +
                                       $"DBState:{info.DBState}");
                            // Offline or invalid databases are skipped without a message. Only
                            // unsupported databases, or ones with an unsupported compatibility
                            // level, count toward the upgrade error.
                            if (!info.IsCompatibilityLevelSupported || !info.IsSupported)
                            {
                                showMessage = true;
                            }
                            continue;
                        }
                        // Only StandardDBConnectionInfo entries are returned; connection infos of
                        // any other type are left out.
                        if (info.ConnectionInfo as StandardDBConnectionInfo != null)
                        {
                            returnDbNameCollection.Add(connectionInfo.Name);
                        }
                    }
                }
            }
            if (showMessage && !returnDbNameCollection.Any())
            {
                error =
                    "This Sage Database is not compatible with the installed version of DorriVia.  The database must be upgraded before you can use it.";
            }
            return returnDbNameCollection;
        }

        /// <summary>
        /// Assembly takeoff is off only for the "essential" product. Any other value, including a
        /// null or empty setting, enables it.
        /// </summary>
        public bool IsAssemblyTakeoffSupported()
        {
            var sageProductType = _bridgeSettings.GetProgramDataSetting("InstallParameters.SAGE_SQL_PRODUCT");
            if (String.Equals(sageProductType, "essential", StringComparison.InvariantCultureIgnoreCase))
                return false;
            return true;
        }

        /// <summary>
        /// The order of steps matters. Close marks the context unloaded first, the full entity read
        /// finishes before the services and loader are built, and WbsCodeCollection is set before
        /// GetItemDetailSchema reads it.
        /// </summary>
        public async Task LoadStandardDb(string name)
        {
            if (!_init)
            {
                Init();
            }
            Close();
            StandardDbConnectionInfo =
                new StandardDBConnectionInfo(InstanceService.ReadActiveInstance(), name);

            EntityReadOptions options = new EntityReadOptions { ReadWithAll = true };
            StandardDBService service = new StandardDBService(StandardDbConnectionInfo) { ReadOptions = options };
            StandardDBService standardDBService = service;

            // ReadEntities runs inside an awaited task, so StandardDbEntities is assigned before
            // the services below are created.
            await Task.Factory.StartNew(() => { StandardDbEntities = standardDBService.ReadEntities(); });

            // The per-entity services read without child entities, and items and assemblies are
            // read lazily, so single lookups stay lighter than the full read above.
            EntityReadOptions readEntitiesExceptChildren =
                 new EntityReadOptions { ReadWithAll = false, LazyReadingEnabled = true };

            ItemDbService = new StandardDBItemService(StandardDbConnectionInfo) { ReadOptions = readEntitiesExceptChildren };
            PhaseService = new PhaseService(StandardDbConnectionInfo) { ReadOptions = new EntityReadOptions { ReadWithAll = false } };

            EntityReadOptions readWithDetails =
                new EntityReadOptions { ReadWithAll = false, LazyReadingEnabled = true };
            AssemblyDbService = new StandardDBAssemblyService(StandardDbConnectionInfo)
            {
                ReadOptions = readWithDetails
            };
            FormulaService = new FormulaService(StandardDbConnectionInfo);
            FormulaService.ReadOptions = new EntityReadOptions { ReadWithAll = false };

            _wbsService = new WbsService(StandardDbConnectionInfo) { ReadOptions = new EntityReadOptions { ReadWithAll = false } };

            // The loader is given this whole context, so it is built only after every service
            // above has been assigned.
            _dbEntityLoader = new StandardDbEntityLoader(this);
            await _dbEntityLoader.InitAsync();

            CurrentStandardDatabase = name;
            // Must come before GetItemDetailSchema, which enumerates WbsCodeCollection.
            WbsCodeCollection = GetAllWbsCodes();
            ItemDetailSchema = GetItemDetailSchema();
            IsDatabaseLoaded = true;
        }

        /// <summary>
        /// This and the following queries call the loader directly. Calling any of them before a
        /// finished LoadStandardDb dereferences a null _dbEntityLoader.
        /// </summary>
        public EstRowDataCollection GetItemGroupPhases()
        {
            return _dbEntityLoader.GetItemGroupPhases();
        }

        public EstRowDataCollection GetItemPhases(string groupPhaseCode)
        {
            return _dbEntityLoader.GetItemPhases(groupPhaseCode);
        }

        public int GetTotalItemCount()
        {
            return _dbEntityLoader.GetTotalItemCount();
        }

        public int GetTotalAssemblyCount()
        {
            return _dbEntityLoader.GetTotalAssemblyCount();
        }

        public EstRowDataCollection GetItems(EstRowData groupPhase, EstRowData phase)
        {
            return _dbEntityLoader.GetItems(groupPhase, phase);
        }

        public EstRowDataCollection GetAssemblyGroups()
        {
            return _dbEntityLoader.GetAssemblyGroups();
        }

        public EstRowDataCollection GetAssemblies(string group)
        {
            return _dbEntityLoader.GetAssemblies(group);
        }

        /// <summary>
        /// Builds the detail columns: six fixed columns, then Alternate when assembly takeoff is
        /// supported, then one column per described WBS code, sized by its formatted length.
        /// Example: with the "essential" product and WBS codes Floor and Zone, the columns are
        /// Phase, Item, Description, Quantity, Unit, Location, Floor and Zone.
        /// </summary>
        private EstResSchema GetItemDetailSchema()
        {
            EstResSchema schema = new EstResSchema();
            var wbsCodes = WbsCodeCollection.ToList();
            if (wbsCodes == null)
            {
                return schema;
            }

            int count = wbsCodes.Count;
            schema = new EstResSchema();
            EstResFieldSchema field = new EstResFieldSchema("Phase", VarType.String, 20, Justify.Left)
            {
                EditControl = FieldType.Text,
                KnownFieldType = KnownFieldType.Phase,
                IsReadOnly = true
            };
            schema.Add(field);
            field = new EstResFieldSchema("Item", VarType.String, 15, Justify.Left)
            {
                EditControl = FieldType.Text,
                KnownFieldType = KnownFieldType.Item,
                IsReadOnly = false,
                IsDropAllowed = false
            };

            schema.Add(field);
            field = new EstResFieldSchema("Description", VarType.String, 150, Justify.Left)
            {
                EditControl = FieldType.Text,
                EstDropDownItemCollection = new List<EstDropDownItem>(),
                KnownFieldType = KnownFieldType.Description,
                IsDropAllowed = true,
                AllowAutoPopulate = true,
                AllowTruncate = true
            };
            schema.Add(field);
            field = new EstResFieldSchema("Quantity", VarType.Double, 12, Justify.Right)
            {
                EditControl = FieldType.Text,
                KnownFieldType = KnownFieldType.Quantity,
                DisplayFormatString = "N3",
                AllowAutoPopulate = false,
                IsCalculated = true,
                IsDropAllowed = true,
                AllowOverride = true
            };
            schema.Add(field);
            field = new EstResFieldSchema("Unit", VarType.String, 8, Justify.Left)
            {
                EditControl = FieldType.DropDownList,
                KnownFieldType = KnownFieldType.Unit,
                AllowAutoPopulate = false,
            };
            schema.Add(field);
            field = new EstResFieldSchema("Location", VarType.String, 50, Justify.Left)
            {
                EditControl = FieldType.DropDownList,
                KnownFieldType = KnownFieldType.Location,
                EstDropDownItemCollection = new List<EstDropDownItem>(),
                AllowAutoPopulate = true,
                IsDropAllowed = true,
                AllowTruncate = true
            };
            schema.Add(field);
            // The Alternate column follows the same product check as assembly takeoff.
            if (IsAssemblyTakeoffSupported())
            {
                field = new EstResFieldSchema("Alternate", VarType.String, 50, Justify.Left)
                {
                    EditControl =
                        FieldType.DropDownList,
                    EstDropDownItemCollection = new List<EstDropDownItem>(),
                    AllowAutoPopulate = true,
                    IsDropAllowed =
                        true,
                    AllowTruncate =
                        true
                };
                schema.Add(field);
            }
            for (int i = 0; i < count; i++)
            {
                WbsCode code = wbsCodes[i];
                // A code without a description would give an unnamed column, so it gets no field.
                if (!string.IsNullOrEmpty(code.Description))
                {
                    int maxTextLength = code.MaxLength;
                    field = new EstResFieldSchema(code.Description, VarType.String, maxTextLength, Justify.Left)
                    {
                        AllowAutoPopulate = true,
                        EditControl = FieldType.DropDownList,
                        IsDropAllowed = true,
                        KnownFieldType = KnownFieldType.Wbs,
                        AllowTruncate = true
                    };
                    // Counts schema fields already holding this name, ignoring case, so the field
                    // can be renamed with a numeric suffix instead of clashing. Example: a WBS
                    // code described "Phase" meets the fixed "Phase" field, sameNameCount is 1, and the
                    // field becomes "Phase1".
                    int sameNameCount = schema.Count(x => string.Equals(x.Name, field.Name, StringComparison.InvariantCultureIgnoreCase));
                    if (sameNameCount > 0)
                    {
                        field.Name = $"{field.Name}{sameNameCount}";
                    }
                    schema.Add(field);
                }
            }
            return schema;
        }

        /// <summary>
        /// Reads WBS definitions of Takeoff or Detail type that have a description. It keeps the
        /// first code for each description, with case ignored, that is not a reserved name, and
        /// reports dropped codes in error dialogs. Values of each kept code are copied as name and
        /// description pairs.
        /// </summary>
        private IEnumerable<WbsCode> GetAllWbsCodes()
        {
            // Descriptions that match these names, with case ignored, clash with the utility's own
            // fields, so those codes are dropped.
            List<string> collidingNames = new List<string>()
            {
                "area", "length", "perimeter", "count", "location", "description", "measurementtype", "drawingdescription","bidcode", "created by","alternate"
            };

            List<string> invalidWbsCode = new List<string>();
            List<string> duplicateWbsCode = new List<string>();
            var reservedWordDeleteMessage = string.Empty;
            var duplicateWbsDeleteMessage = string.Empty;
            int index = 0;
            var wbsCodes = _wbsService.ReadWbsDefinitions().Where(dtwd => !string.IsNullOrEmpty(dtwd.Description) && (dtwd.WbsType == WbsType.Takeoff || dtwd.WbsType == WbsType.Detail)).ToList();
            List<WbsCode> returnWbsCodeCollection = new List<WbsCode>();
            foreach (WbsDefinitionEntity item in wbsCodes)
            {
                WbsCode wbsCodeItem = new WbsCode();
                wbsCodeItem.Index = index;
                wbsCodeItem.MaxLength = item.FormattedWbsValueLength;
                if (!string.IsNullOrEmpty(item.Description))
                {
                    wbsCodeItem.Description = item.Description;
                    foreach (WbsValueEntity value in item.Values)
                    {
                        wbsCodeItem.Values.Add(new WbsCodeValue { Name = value.Value, Description = value.Description });
                    }
                    if (collidingNames.FindIndex(x => x.Equals(item.Description, StringComparison.OrdinalIgnoreCase)) != -1)
                    {
                        invalidWbsCode.Add(item.Description);
                        // The message is rebuilt on every hit so that it lists every reserved name
                        // met so far. Only the final text is shown.
                        reservedWordDeleteMessage = $@"The WBS code(s) <b>{string.Join(", ", invalidWbsCode)}</b> is a reserved word in Bridge. The WBS code(s) is deleted from this utility. If you wish to use them, you can edit them in DorriVia to modify their spelling.";
                    }
                    else
                    {
                        // Duplicates are checked only against codes already kept, so the first
                        // occurrence stays. Example: Zone followed by ZONE keeps Zone and reports
                        // ZONE.
                        if (returnWbsCodeCollection.FindIndex(x => x.Description.Equals(item.Description, StringComparison.OrdinalIgnoreCase)) != -1)
                        {
                            duplicateWbsCode.Add(item.Description);
                            duplicateWbsDeleteMessage = $@"The WBS code(s) <b>{string.Join(", ", duplicateWbsCode)}</b> must be unique and appears more than once in the list. The WBS code(s) is deleted from this utility. If you wish to use them, you can edit them in DorriVia to modify their spelling.";
                        }
                        else
                         returnWbsCodeCollection.Add(wbsCodeItem);
                    }
                }
            }

            // Up to two dialogs can appear: one for duplicates and one for reserved names.
            if ((duplicateWbsCode.Any() || invalidWbsCode.Any()) && !_invalidWbsCodeMessageDisplayed)
            {
                IMessageService messageService = ServiceLocatorHelper.Instance.MessageService;
                if (!string.IsNullOrEmpty(duplicateWbsDeleteMessage))
                {
                    // The cursor override is removed while the modal dialog is open, then set to
                    // Wait afterwards, whatever it was before.
                    Mouse.OverrideCursor = null;
                    messageService.ShowError(null, duplicateWbsDeleteMessage, "Error", false,
                        MessageBoxImage.Hand,
                        MessageBoxButton.OK);
                    Mouse.OverrideCursor = Cursors.Wait;
                }
                if (!string.IsNullOrEmpty(reservedWordDeleteMessage))
                {
                    Mouse.OverrideCursor = null;
                    messageService.ShowError(null, reservedWordDeleteMessage, "Error", false,
                        MessageBoxImage.Hand,
                        MessageBoxButton.OK);
                    Mouse.OverrideCursor = Cursors.Wait;
                }           
            }
            return returnWbsCodeCollection;
        }

        /// <summary>
        /// Returns true as soon as any select-at-takeoff detail lacks a default item code or a
        /// default phase code, and false when the assembly has none. The assembly cached by the
        /// loader is used first; the database is read only when the loader returns null.
        /// </summary>
        public bool HasSelectAtTakeoffItemsWithNoDefaults(string assemblyId)
        {
            var assembly = _dbEntityLoader.GetAssemblyResource(assemblyId);
            if (assembly == null)
            {
                assembly = AssemblyDbService.ReadAssembly(assemblyId);
            }

            // The GetType equality matches only that exact class, not subclasses of it.
            List<AssemblyDetailEntity> selectAtTakeoffItemsList =
                assembly.Details.Where(a => a.GetType() == typeof(StandardDBAssemblySelectAtTakeoffDetailEntity))
                    .ToList();

            if (selectAtTakeoffItemsList.Count != 0)
            {
                foreach (var item in selectAtTakeoffItemsList)
                {
                    var assemblyDetailEntity = item as StandardDBAssemblySelectAtTakeoffDetailEntity;
                    if (string.IsNullOrEmpty(assemblyDetailEntity.DefaultItemCode) ||
                        string.IsNullOrEmpty(assemblyDetailEntity.DefaultPhase.PhaseCode))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a resource named after the assembly, labelled with the name followed by the
        /// description. It adds one variable per takeoff variable of a FormulaSession over the
        /// assembly, with ItemIdx 0, 1, 2 in session order.
        /// </summary>
        public EstResourceAssembly GetAssemblyResource(string assemblyId)
        {
            var assembly = _dbEntityLoader.GetAssemblyResource(assemblyId);
            if (assembly == null)
            {
                assembly = AssemblyDbService.ReadAssembly(assemblyId);
            }
            EstResourceAssembly resource = new EstResourceAssembly(assembly.Name, $"{assembly.Name} {assembly.Description}");
            FormulaSession f = new FormulaSession(assembly);
            f.EvaluateVariables();
            int defaultIndex = 0;
            foreach (TakeoffVariable variableDefinition in f.TakeoffVariables)
            {
                EstResVariable variable = new EstResVariable
                {
                    ItemIdx = defaultIndex++,
                    Just = Justify.Right
                };
                InitializeVariable(variable, variableDefinition.Variable);
                resource.VariableDefinition.Add(variable);
            }
            return resource;
        }

        /// <summary>
        /// Helper splits itemId into a phase and an item code, and the loader is tried before the
        /// item service. An item without a formula gets an empty variable collection.
        /// </summary>
        public EstResourceItem GetItemResource(string itemId)
        {
            var item = _dbEntityLoader.GetItemResource(Helper.GetPhase(itemId), Helper.GetItemCode(itemId));
            if (item == null)
            {
                item = ItemDbService.ReadItem(Helper.GetPhase(itemId), Helper.GetItemCode(itemId));
            }
            EstResourceItem resource = new EstResourceItem(itemId);
            Collection<EstResVariable> variableCollection = new Collection<EstResVariable>();
            if (item.Formula != null)
            {
                //use constructor without read options to initialize calc formulas, because default constructor has default read options set reading with all
                FormulaSession f = new FormulaSession(StandardDbConnectionInfo);
                f.AddItem(item);
                f.EvaluateVariables();
                int defaultIndex = 0;
                foreach (TakeoffVariable variableDefinition in f.TakeoffVariables)
                {
                    EstResVariable variable = new EstResVariable
                    {
                        ItemIdx = defaultIndex++,
                        Just = Justify.Right
                    };
                    InitializeVariable(variable, variableDefinition.Variable);
                    // Item variables used in a formula condition are flagged as affecting display
                    // order; assembly variables never get this flag.
                    variable.AffectsDisplayOrder = variableDefinition.InFormulaCondition;
                    variableCollection.Add(variable);
                }
            }
            resource.VariableDefinition = variableCollection;
            return resource;
        }

        /// <summary>
        /// Copies name, help, unit, default value and limits from the database variable. A boolean
        /// variable becomes a Yes/No drop-down with ids 1 and 0, and its value is true only when
        /// the default is exactly 1, so a default of 2 shows as No. Every other variable is a
        /// double shown with three decimals.
        /// </summary>
        void InitializeVariable(EstResVariable variable, VariableEntity variableDefinition)
        {
            variable.Name = variableDefinition.Name;
            variable.Help = variableDefinition.VariableHelp;
            if (variableDefinition.Unit != null)
            {
                variable.Uom = variableDefinition.Unit.Name;
            }
            variable.Value.SetDouble(variableDefinition.DefaultValue);
            variable.MinValue.SetDouble(variableDefinition.MinimumValue);
            variable.MaxValue.SetDouble(variableDefinition.MaximumValue);
            variable.DefaultValueExists = variableDefinition.UseDefault;
            if (variableDefinition.IsBoolean)
            {
                variable.Type = VarType.Bool;
                variable.VariableFieldType = FieldType.DropDownList;
                variable.EstDropDownItemCollection.Add(new EstDropDownItem() { Name = "Yes", Id = "1" });
                variable.EstDropDownItemCollection.Add(new EstDropDownItem() { Name = "No", Id = "0" });
                variable.Value.SetBoolean(variableDefinition.DefaultValue == 1 ? true : false);
            }
            else
            {
                variable.Type = VarType.Double;
                variable.DisplayFormatString = "N3";
            }
        }

        /// <summary>
        /// Only clears the loaded flag. The services, loader and collections from the last load
        /// stay assigned until the next LoadStandardDb replaces them.
        /// </summary>
        public void Close()
        {
            IsDatabaseLoaded = false;
        }

        /// <summary>
        /// Names of all formula variables in the loaded database. Distinct uses the default string
        /// comparer, so names differing only in case are both kept.
        /// </summary>
        public List<string> GetAllResourceVariables()
        {
            return FormulaService.ReadVariables().Select(a => a.Name).Distinct().ToList();
        }

        /// <summary>
        /// Matches the name, with case ignored, against every database on the instance, not only
        /// standard ones. It needs Init to have set _dbService.
        /// </summary>
        public bool DbExists(string standardDbName)
        {
            var dbName = _dbService.ReadDBNames();
            return dbName.Any(a => string.Equals(a, standardDbName, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
