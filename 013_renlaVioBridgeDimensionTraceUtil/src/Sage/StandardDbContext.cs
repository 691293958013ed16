/*
 * Connects to the active DorriVia instance, lists the standard databases that can be opened, and
 * loads one so that takeoff layouts and variable definitions can be built from it. Init checks the
 * install settings, reads the active instance and estimate database, and verifies them.
 * GetAllStandardDbNameCollection and LoadStandardDb each call Init first while _init is false.
 * LoadStandardDb builds one connection info shared by every service, reads all entities on a
 * background task, and then initialises the entity loader. It builds the WBS codes before the item
 * detail schema, because the schema reads WbsCodeCollection. The lookup methods go to the loader
 * first and fall back to direct service reads, so LoadStandardDb must have finished before any of
 * them is called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications.Services;
using System.Windows;
using DorriVia;
using renlaVio.Bridge.Infrastructure.Settings;
using DorriVia.Data;
using renlaVio.Domain.RVar;
using DorriVia.Data.VirtualTA;
using renlaVio.Bridge.Core.Services;
using System.Windows.Input;
using DorriVia.Takeoff;
using renlaVio.Bridge.DimensionTraceUtility.EstimatingInterface;

namespace renlaVio.Bridge.DimensionTraceUtility.Sage
{
    /// <summary>
    /// Process-wide singleton that connects to the active DorriVia instance, lists usable
    /// standard databases, loads one, and builds takeoff field layouts and variable definitions
    /// from it.
    /// </summary>
    public class StandardDbContext
    {
        /// <summary>
        /// Loaded once in the constructor; every install parameter this class checks is read from
        /// its Application section.
        /// </summary>
        private readonly BridgeSettings _bridgeSettings;
        /// <summary>
        /// Guards only the lazy creation of _instance in Instance; no other member takes this lock.
        /// </summary>
        private static readonly object LockThis = new object();
        private static StandardDbContext _instance;
        private DBService _dbService;
        private WbsService _wbsService;
        private StandardDbEntityLoader _dbEntityLoader;
        /// <summary>
        /// Set to false at the start of Init and to true only after the estimate database is
        /// verified, so a failed Init leaves it false and the next caller retries Init.
        /// </summary>
        private bool _init;
        private bool _sageApplicationInstalled;
        /// <summary>
        /// When true, GetAllWbsCodes skips the error dialogs for reserved or duplicated WBS
        /// descriptions.
        /// </summary>
        private bool _invalidWbsCodeMessageDisplayed;

        /// <summary>
        /// Private so the only way to get an instance is the Instance property; settings are read
        /// on the first access to Instance.
        /// </summary>
        private StandardDbContext()
        {
            _bridgeSettings = new BridgeSettings();
            _bridgeSettings.Load();
        }

        /// <summary>
        /// The product counts as installed when the version install parameter has any non-empty
        /// value.
        /// </summary>
        private bool IsSageSqlInstalled()
        {
            return !string.IsNullOrEmpty(_bridgeSettings.Application.Get("InstallParameters.SAGE_SQL_VERSION"));
        }

        /// <summary>
        /// The Version constructor throws if the parameter is not a parsable version string; Init
        /// calls this only after IsSageSqlInstalled returned true.
        /// </summary>
        void ReadSageSQLSettings()
        {
            SageInstalledVersion = new Version(_bridgeSettings.Application.Get("InstallParameters.SAGE_SQL_VERSION"));
        }

        /// <summary>
        /// Filled by LoadStandardDb from GetAllWbsCodes; it holds only WBS codes that are neither
        /// reserved words nor repeats of an earlier description.
        /// </summary>
        public IEnumerable<WbsCode> WbsCodeCollection { get; private set; }

        internal bool SageEssentialInstalled
        {
            get
            {                
                // Compares the product parameter to "essential" with case ignored;
                // IsAssemblyTakeoffSupported makes the same test with the result inverted.
                if (string.Equals(_bridgeSettings.Application.Get("InstallParameters.SAGE_SQL_PRODUCT"), "essential", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                return false;
            }
        }

        public EstResSchema ItemDetailSchema { get; private set; }

        /// <summary>
        /// Close clears this flag and LoadStandardDb sets it as its last step, so it stays false
        /// while a load runs and after a load that threw.
        /// </summary>
        public bool IsDatabaseLoaded { get; set; }
        public string CurrentStandardDatabase { get; private set; }

        /// <summary>
        /// The lock is taken on every read, and the instance is created on the first one.
        /// </summary>
        public static StandardDbContext Instance
        {
            get
            {
                lock (LockThis)
                {
                    if (_instance == null)
                    {
                        _instance = new StandardDbContext();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Null until Init has run with the product installed, because only ReadSageSQLSettings
        /// assigns it.
        /// </summary>
        public Version SageInstalledVersion { get; private set; }

        public PhaseService PhaseService { get; private set; }
        public StandardDBItemService ItemDbService { get; private set; }
        public StandardDBAssemblyService AssemblyDbService { get; private set; }
        public FormulaService FormulaService { get; private set; }

        public StandardDBEntities StandardDbEntities { get; private set; }

        public StandardDBConnectionInfo StandardDbConnectionInfo { get; private set; }

        /// <summary>
        /// Throws SageSqlNotInstalledException when the version parameter is empty. It also throws
        /// when the active estimate database cannot be read or is not supported. _init becomes true
        /// only when every step succeeds.
        /// </summary>
        public void Init()
        {
            try
            {
                _sageApplicationInstalled = IsSageSqlInstalled();
                if (_sageApplicationInstalled)
                {
                    // Read Sage SQL settings
                    ReadSageSQLSettings();

                    // Cleared before the connection work so that an exception below leaves the
                    // context marked as not initialised.
                    _init = false;

                    // Initialize active estimating instance since we need a connection string
                    InstanceConnectionInfo activeDorriViaInstance = InstanceService.ReadActiveInstance();

                    // Initialize database service
                    _dbService = new DBService(activeDorriViaInstance);

                    // Load active estimating database                    
                    EstimateDBConnectionInfo dbConnectionInfo = EstimateDBService.ReadActiveEstimateDB();
                    // Reads the estimate database through a DBService built from the estimate's
                    // own instance connection info, not through _dbService.
                    DBInfo dbInfo = new DBService(dbConnectionInfo.InstanceConnectionInfo).ReadDBInfo(dbConnectionInfo.Name);
                    if ( dbInfo == null )
                        throw new Exception(String.Format("BRIDGE could not connect to the SAGE estimate database '{0}'. ", dbConnectionInfo.Name) +
                                            "You don't have permission to access the database or the database has been removed.");                        
                    // An unsupported database raises DBNotSupportedException, which the catch
                    // below turns into a plain Exception.
                    dbInfo.VerifySupported(typeof(EstimateDBConnectionInfo));

                    _init = true;
                }
                else
                {
                    // Thrown inside the try, but only DBNotSupportedException is caught, so this
                    // exception reaches the caller unchanged.
                    throw new SageSqlNotInstalledException("DorriVia application is not installed. Application will now exit.");
                }
            }
            catch (DBNotSupportedException ex)
            {
                // The message is kept, but the exception type and inner stack are not, so callers
                // see a general Exception.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Produces a name in the pattern prefix + "StandardDbContext" + "_yyyy_MM_dd_HH_mm_ss"
        /// using local time.
        /// </summary>
        private string GetTestNameBasedOnType(string prefix)
        {
            return prefix + GetType().Name + DateTime.Now.ToString("_yyyy_MM_dd_HH_mm_ss");
        }

        /// <summary>
        /// Returns the names of the standard databases that pass every check. error stays empty
        /// unless at least one database failed the support or compatibility check and no database
        /// passed.
        /// </summary>
        public List<string> GetAllStandardDbNameCollection(out string error)
        {
            bool dbCompatError = false;
            error = string.Empty;
            if (!_init)
            {
                Init();
            }

            var logger = ServiceLocatorHelper.Instance.Logger;
            // Uses _dbService, which Init created from the active instance, so only databases of
            // that instance are listed.
            IList<string> names = _dbService.ReadDBNames();
            var dbNameList = new List<string>();
            foreach (string name in names)
            {
                DBInfo info;
                try
                {
                    // A failure to read one database is logged and that database is skipped, so
                    // one bad entry does not stop the listing.
                    info = _dbService.ReadDBInfo(name);
                }
                catch (Exception e)
                {
                    logger.LogError(e);
                    continue;
                }
                if (info == null) continue;
                var connectionInfo = info.ConnectionInfo;
                if (connectionInfo == null) continue;
                // A database must be supported, valid, at a supported compatibility level and
                // estimating version, and in state NotInUse; otherwise its flags are logged and it
                // is skipped.
                if (!info.IsSupported || info.Invalid || !info.IsCompatibilityLevelSupported ||
                    !info.IsEstimatingVersionSupported || info.DBState != DBState.NotInUse)
                {
                    logger.Log(
                        String.Format("The database {0} cannot be loaded. ", info.DBName) +
                            string.Format("IsSupported:{0}, ", info.IsSupported) +
                            string.Format("Invalid:{0}, ", info.Invalid) +
                            string.Format("IsCompatibilityLevelSupported:{0}, ", info.IsCompatibilityLevelSupported) +
                            string.Format("IsEstimatingVersionSupported:{0}, ",                                          
                            info.IsEstimatingVersionSupported) +
                            string.Format("DBState:{0}", info.DBState));

                    // Only the support and compatibility flags count toward the error text; a
                    // database that is invalid or in use is logged without setting dbCompatError.
                    if( !info.IsCompatibilityLevelSupported || !info.IsSupported)
                        dbCompatError = true;
                    continue;
                }

                // only process standard estimating database
                StandardDBConnectionInfo standardDbInfo = info.ConnectionInfo as StandardDBConnectionInfo;
                // Estimate databases have a different connection info type, so this cast leaves
                // only standard databases.
                if (standardDbInfo == null) continue;
                dbNameList.Add(connectionInfo.Name);
            }
            // Example: with one incompatible database and one in use, the list is empty and error
            // is set; if a third database passes, no error is reported.
            if( dbCompatError && ! dbNameList.Any())
            {
                error = "This Sage Database is not compatible with the installed version of DorriVia.  The database must be upgraded before you can use it.";
            }
            return dbNameList;
        }

        /// <summary>
        /// Returns false for the essential product, which leaves the Alternate column out of
        /// GetItemDetailSchema.
        /// </summary>
        internal bool IsAssemblyTakeoffSupported()
        {
            if (string.Equals(_bridgeSettings.Application.Get("InstallParameters.SAGE_SQL_PRODUCT"), "essential", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs Init if needed and clears the loaded flag. It reads the entities off the calling
        /// thread and creates every service on one shared connection info. Then it initialises the
        /// loader, sets CurrentStandardDatabase, and builds the WBS codes and the schema.
        /// </summary>
        public async Task LoadStandardDb(string name)
        {
            if (!_init)
            {
                Init();
            }

            Close();

            // Every service created below shares this connection info, which joins the active
            // instance with the given database name.
            StandardDbConnectionInfo = new StandardDBConnectionInfo(InstanceService.ReadActiveInstance(), name);
            EntityReadOptions readOptions = new EntityReadOptions
            {
                ReadWithAll = true
            };
            // This read uses ReadWithAll and runs on a thread-pool task, so a caller awaiting from
            // the UI thread is not blocked.
            var dbService = new StandardDBService(StandardDbConnectionInfo) { ReadOptions = readOptions };
            await Task.Factory.StartNew(() =>
            {
                StandardDbEntities = dbService.ReadEntities();
            });

            // Items and assemblies are read lazily and without ReadWithAll; phases, formulas and
            // WBS definitions are read without ReadWithAll only.
            EntityReadOptions readOptionsItems = new EntityReadOptions { ReadWithAll = false, LazyReadingEnabled = true };
            ItemDbService = new StandardDBItemService(StandardDbConnectionInfo) { ReadOptions = readOptionsItems };
            PhaseService = new PhaseService(StandardDbConnectionInfo) { ReadOptions = new EntityReadOptions { ReadWithAll = false } };

            EntityReadOptions readOptionsAssemblies = new EntityReadOptions { ReadWithAll = false, LazyReadingEnabled = true };
            AssemblyDbService = new StandardDBAssemblyService(StandardDbConnectionInfo) { ReadOptions = readOptionsAssemblies };

            FormulaService = new FormulaService(StandardDbConnectionInfo) { ReadOptions = new EntityReadOptions { ReadWithAll = false } };
            _wbsService = new WbsService(StandardDbConnectionInfo) { ReadOptions = new EntityReadOptions { ReadWithAll = false } };

            Version v = new Version("19.11");
            SageInstalledVersion.CompareTo(v);

            // The loader receives this context, so it is created only after the entities and
            // services above are assigned.
            _dbEntityLoader = new StandardDbEntityLoader(this);
            await _dbEntityLoader.InitAsync();

            string testName = GetTestNameBasedOnType("TestEstimate");

            // Set only after the loader has initialised, so a failed load keeps the previous name.
            CurrentStandardDatabase = name;

            // GetAllWbsCodes may show error dialogs during the load, and GetItemDetailSchema reads
            // its result, so the order of these two lines matters.
            WbsCodeCollection = GetAllWbsCodes();
            ItemDetailSchema = GetItemDetailSchema();
            IsDatabaseLoaded = true;
        }

        /// <summary>
        /// This and the delegating methods below use _dbEntityLoader, which is null until the first
        /// LoadStandardDb has reached its InitAsync call.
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
        /// Builds the columns in this order: Phase, Item, Description, Quantity, Unit, Location,
        /// Alternate when assembly takeoff is supported, then one column for each WBS code with a
        /// description.
        /// </summary>
        private EstResSchema GetItemDetailSchema()
        {
            EstResSchema schema = new EstResSchema();

            var dimensionCodes = (WbsCodeCollection).ToList();

            if (dimensionCodes == null)
                return schema;

            int nbDimCode = dimensionCodes.Count;

            schema = new EstResSchema();

            // The numbers are column widths. Phase is read-only, and Item can be edited but does
            // not accept drops.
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
                            IsDropAllowed =  false
                        };
            schema.Add(field);

            field = new EstResFieldSchema("Description", VarType.String, 150, Justify.Left)
                        {
                            EditControl = FieldType.Text,
                            EstDropDownItemCollection = new List<EstDropDownItem>(),
                            KnownFieldType = KnownFieldType.Description,
                            AllowTruncate = true,
                            IsDropAllowed = true,
                            AllowAutoPopulate = true
                        };
            schema.Add(field);

            // Quantity is a calculated double that the user may override, shown with three
            // decimals by "N3".
            field = new EstResFieldSchema("Quantity", VarType.Double, 12, Justify.Right)
                        {
                            EditControl = FieldType.Text,
                            KnownFieldType = KnownFieldType.Quantity,
                            DisplayFormatString = "N3",
                            AllowAutoPopulate = false,
                            AllowOverride = true,
                            IsCalculated = true,
                            IsDropAllowed = true
                        };
            schema.Add(field);

            field = new EstResFieldSchema("Unit", VarType.String, 8, Justify.Left)
                        {
                            EditControl = FieldType.DropDownList,
                            KnownFieldType = KnownFieldType.Unit,
                            AllowAutoPopulate = false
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

            

            if (IsAssemblyTakeoffSupported())
            {
                field = new EstResFieldSchema("Alternate", VarType.String, 50, Justify.Left)
                            {
                                EditControl = FieldType.DropDownList,
                                EstDropDownItemCollection = new List<EstDropDownItem>(),
                                AllowAutoPopulate = true,
                                IsDropAllowed = true,
                                AllowTruncate = true
                            };
                schema.Add(field);
            }

            for (int i = 0; i < nbDimCode; i++)
            {
                WbsCode dimensionCode = dimensionCodes[i];

                if (string.IsNullOrEmpty(dimensionCode.Description))
                    continue;

                // The column width comes from the WBS definition's formatted value length, set in
                // GetAllWbsCodes.
                int mask = dimensionCode.MaxLength;
                field = new EstResFieldSchema(dimensionCode.Description, VarType.String, mask, Justify.Left)
                {
                    AllowAutoPopulate = true,
                    EditControl = FieldType.DropDownList,
                    IsDropAllowed = true,
                    KnownFieldType = KnownFieldType.Wbs,
                    AllowTruncate = true
                };
                // Counts existing columns whose name matches this one with case ignored, and
                // appends that count. Example: a WBS code named "Phase" becomes "Phase1". Reserved
                // words such as location and alternate never get here, because GetAllWbsCodes
                // removes them.
                int nbConflictingField = schema.Count(existingField => string.Equals(existingField.Name, field.Name, StringComparison.InvariantCultureIgnoreCase));
                if (nbConflictingField != 0)
                {
                    field.Name = string.Format("{0}{1}", field.Name, nbConflictingField); 
                }
                schema.Add(field);
            }

            return schema;
        }

        /// <summary>
        /// Reads the Dimensioned and AlternateIdentifier WBS definitions that have a description.
        /// It drops any whose description is a reserved word or repeats an earlier one, and reports
        /// the dropped names in up to two error dialogs.
        /// </summary>
        private IEnumerable<WbsCode> GetAllWbsCodes()
        {
            // Matched against descriptions with case ignored; they collide with field names Bridge
            // uses.
            var reservedWords = new List<string> { "area", "length", "perimeter", "count", "location", "description", "measurementtype", "drawingdescription", "bidcode", "created by", "alternate" };
            var invalidWbsCodes = new List<string>();
            var duplicatedWbsCodes = new List<string>();
            var invalidDescription = string.Empty;
            var duplicatedDescription = string.Empty;
            var index = 0;
            var allWbsDefinitionList = _wbsService.ReadWbsDefinitions().Where(dtwd => !string.IsNullOrEmpty(dtwd.Description) && (dtwd.WbsType == WbsType.Dimensioned || dtwd.WbsType == WbsType.AlternateIdentifier)).ToList();

            List<WbsCode> dimensionCodes = new List<WbsCode>();
            foreach (WbsDefinitionEntity item in allWbsDefinitionList)
            {
                // MaxLength is taken from the formatted value length and later becomes the column
                // width in GetItemDetailSchema.
                var dimensionCode = new WbsCode { Index = index, MaxLength = item.FormattedWbsValueLength };

                if (string.IsNullOrEmpty(item.Description))
                    continue;

                dimensionCode.Description = item.Description;
                // Values without a description are left out; Name holds the raw WBS value and
                // Description its text.
                foreach (WbsValueEntity wvd in item.Values)
                {
                    if (string.IsNullOrEmpty(wvd.Description))
                        continue;

                    dimensionCode.Values.Add(new WbsCodeValue { Name = wvd.Value, Description = wvd.Description });
                }

                // The reserved-word test comes first, so a reserved description that also repeats
                // is reported only as reserved. Example: for "Zone" then "zone", the first is kept
                // and the second is listed as a duplicate.
                if (reservedWords.FindIndex(x => x.Equals(item.Description, StringComparison.OrdinalIgnoreCase)) != -1)
                {
                    invalidWbsCodes.Add(item.Description);
                    // Rebuilt on each rejection, so the final text lists every rejected name in
                    // order.
                    invalidDescription = $"The WBS code(s) <b>{string.Join(", ", invalidWbsCodes)}</b> is a reserved word in Bridge. The WBS code(s) is deleted from this utility. If you wish to use them, you can edit them in DorriVia to modify their spelling.";
                }
                else if (dimensionCodes.FindIndex(x => x.Description.Equals(item.Description, StringComparison.OrdinalIgnoreCase)) != -1)
                {
                    duplicatedWbsCodes.Add(item.Description);
                    duplicatedDescription = $"The WBS code(s) <b>{string.Join(", ", duplicatedWbsCodes)}</b> must be unique and appears more than once in the list. The WBS code(s) is deleted from this utility. If you wish to use them, you can edit them in DorriVia to modify their spelling.";
                }
                else
                {
                    dimensionCodes.Add(dimensionCode);
                }
            }

            if (duplicatedWbsCodes.Any() || invalidWbsCodes.Any())
            {
                if ( !_invalidWbsCodeMessageDisplayed )
                {
                    var messageService = ServiceLocatorHelper.Instance.MessageService;
                    if (!string.IsNullOrEmpty(duplicatedDescription))
                    {
                        // should be back at default  cursor now
                        Mouse.OverrideCursor = null;

                        messageService.ShowError(null, duplicatedDescription, "Error", false,
                            MessageBoxImage.Error, MessageBoxButton.OK);

                        Mouse.OverrideCursor = Cursors.Wait;
                    }

                    if (!string.IsNullOrEmpty(invalidDescription))
                    {
                        // should be back at default  cursor now
                        Mouse.OverrideCursor = null;

                        messageService.ShowError(null, invalidDescription, "Error", false,
                            MessageBoxImage.Error, MessageBoxButton.OK);

                        Mouse.OverrideCursor = Cursors.Wait;
                    }
                }
            }

            // Only the accepted codes are returned; rejected ones are dropped from this utility
            // and not only reported.
            return dimensionCodes;
        }

        /// <summary>
        /// Returns true when any select-at-takeoff detail of the assembly lacks a default item code
        /// or a default phase code. The type test is an exact match, so subclasses of that detail
        /// type are not checked.
        /// </summary>
        public bool HasSelectAtTakeoffItemsWithNoDefaults(string assemblyId)
        {
            StandardDBAssemblyEntity assemblyEntity = _dbEntityLoader.GetAssemblyResource(assemblyId);
            if (assemblyEntity == null)
            {
                // Falls back to a direct database read when the loader has no cached entry for
                // this id.
                assemblyEntity = AssemblyDbService.ReadAssembly(assemblyId);
            }
            var selectAtTakeoffs = assemblyEntity.Details.Where(a => a.GetType() ==
                typeof(StandardDBAssemblySelectAtTakeoffDetailEntity)).ToList();

            if (selectAtTakeoffs.Count != 0)
            {
                foreach (var item in selectAtTakeoffs)
                {
                    var selectAtTakeoffItem = item as StandardDBAssemblySelectAtTakeoffDetailEntity;
                    if (string.IsNullOrEmpty(selectAtTakeoffItem.DefaultItemCode) || string.IsNullOrEmpty(selectAtTakeoffItem.DefaultPhase.PhaseCode))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds an assembly resource named after the assembly, with "Name Description" as its
        /// text. Its variables come from a FormulaSession over the assembly and are numbered by
        /// ItemIdx from 0 in session order.
        /// </summary>
        public EstResourceAssembly GetAssemblyResource(string assemblyId)
        {
            StandardDBAssemblyEntity assemblyEntity = _dbEntityLoader.GetAssemblyResource(assemblyId);
            if (assemblyEntity == null)
            {
                assemblyEntity = AssemblyDbService.ReadAssembly(assemblyId);
            }
            EstResourceAssembly rv = new EstResourceAssembly(assemblyEntity.Name, string.Format("{0} {1}", assemblyEntity.Name, assemblyEntity.Description));

            FormulaSession session = new FormulaSession(assemblyEntity);
            session.EvaluateVariables();

            int i = 0;
            foreach (TakeoffVariable variable in session.TakeoffVariables)
            {
                EstResVariable variableSchema = new EstResVariable { ItemIdx = i++ , Just = Justify.Right};

                InitializeVariable(variableSchema, variable.Variable);

                rv.VariableDefinition.Add(variableSchema);
            }

            return rv;
        }

        /// <summary>
        /// Splits the item id into phase and item code with the GetPhase and GetItemCode
        /// extensions. It reads from the loader first, then from the item service. An item without
        /// a formula gets an empty variable collection.
        /// </summary>
        public EstResourceItem GetItemResource(string itemId)
        {
            StandardDBItemEntity itemDefinition = _dbEntityLoader.GetItemResource(itemId.GetPhase(), itemId.GetItemCode());
            if (itemDefinition == null)
            {
                itemDefinition = ItemDbService.ReadItem(itemId.GetPhase(), itemId.GetItemCode());
            }
            EstResourceItem rv = new EstResourceItem(itemId);

            string phase = itemId.GetPhase();
            string itemCode = itemId.GetItemCode();

            Collection<EstResVariable> variablesDefinition = new Collection<EstResVariable>();
            if (itemDefinition.Formula != null)
            {
                // This session is built from the connection info and the item is then added,
                // unlike the assembly case, which builds the session straight from the entity.
                FormulaSession session = new FormulaSession(StandardDbConnectionInfo);
                session.AddItem(itemDefinition);

                session.EvaluateVariables();

                int i = 0;
                foreach (TakeoffVariable variable in session.TakeoffVariables)
                {
                    EstResVariable variableSchema = new EstResVariable { ItemIdx = i++ , Just = Justify.Right};
                    InitializeVariable(variableSchema, variable.Variable);
                    // Marks variables that take part in a formula condition, since their value can
                    // change how the fields are ordered.
                    variableSchema.AffectsDisplayOrder = variable.InFormulaCondition;
                    variablesDefinition.Add(variableSchema);
                }
            }
            rv.VariableDefinition = variablesDefinition;

            return rv;
        }

        /// <summary>
        /// Copies name, help, unit, default, minimum and maximum from the variable definition. A
        /// boolean variable becomes a Yes/No drop-down with ids "1" and "0", and its value is true
        /// only when the default is exactly 1; for example, a default of 2 gives No. Any other
        /// variable is a double shown with three decimals.
        /// </summary>
        private void InitializeVariable(EstResVariable variable, VariableEntity variableDefinition)
        {
            variable.Name = variableDefinition.Name;
            variable.Help = variableDefinition.HelpText;
            if (variableDefinition.Unit != null)
                variable.Uom = variableDefinition.Unit.Name;
            variable.Value.SetDouble(variableDefinition.DefaultValue);
            variable.MinValue.SetDouble(variableDefinition.MinimumValue);
            variable.MaxValue.SetDouble(variableDefinition.MaximumValue);
		    variable.DefaultValueExists = variableDefinition.UseDefaultValue;
            if (variableDefinition.IsBoolean)
            {
                variable.Type = VarType.Bool;
                variable.VariableFieldType = FieldType.DropDownList;
                variable.EstDropDownItemCollection.Add(new EstDropDownItem { Name = "Yes", Id = "1"});
                variable.EstDropDownItemCollection.Add(new EstDropDownItem { Name = "No", Id = "0" });

                variable.Value.SetBoolean(variableDefinition.DefaultValue == 1 ? true : false);
            }
            else
            {
                variable.Type = VarType.Double;
                variable.DisplayFormatString = "N3";
            }
        }
        /// <summary>
        /// Only clears the loaded flag; the services, entities and loader stay assigned until the
        /// next LoadStandardDb replaces them.
        /// </summary>
        internal void Close()
        {
            IsDatabaseLoaded = false;
        }

        /// <summary>
        /// Distinct uses the default string comparer, so names that differ only in case, such as
        /// "Width" and "width", are both returned.
        /// </summary>
        public List<string> GetAllResourceVariables()
        {
            List<VariableEntity> allVariables = FormulaService.ReadVariables().ToList();
            var distinctVariables = allVariables.Select(a => a.Name).Distinct().ToList();
            return distinctVariables;
        }

        /// <summary>
        /// Compares names with case ignored; _dbService is created by Init, so Init must have run
        /// before this is called.
        /// </summary>
        internal bool DbExists(string standardDbName)
        {
            return _dbService.ReadDBNames().Any(a => string.Equals(a, standardDbName, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
