/*
 * Connects the bridge's estimating contract to a PECom estimate file through a COM server. The
 * file is opened in direct, read-only mode, and the class exposes the estimate's database, item
 * takeoff and assembly takeoff. Resource lookups and searches walk the database iterators record
 * by record. Takeoff work goes to the current handler of a TakeoffHandlerFactory, which is rebuilt
 * whenever a call asks for the other kind (items or assemblies) than the one it holds. Project
 * metadata is filled by TryConnect or StreamIn and read by OpenEstimate, so Load or Reconnect must
 * succeed before Database, Estimate or the takeoffs are used; Close releases the server and can
 * reopen the estimate in the desktop application.
 */
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.DorriVia.Resources;
using renlaVio.Bridge.DorriVia.SQL;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.UILib;
using renlaVio.Domain;
using Interop.PEDataObj;
using CommonServiceLocator;
using pewin;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows.Forms;
using System.Windows.Input;
using renlaVio.Bridge.Infrastructure.Settings;
using Cursors = System.Windows.Input.Cursors;
using Keys = System.Windows.Forms.Keys;


namespace renlaVio.Bridge.DorriVia
{
    /// <summary>
    /// Exported under the engine key "PECom"; the NonShared policy gives each import its own
    /// instance, so every field below belongs to a single connection.
    /// </summary>
    [ExportEstimatingEngine("PECom", "DorriVia(Pervasive)")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SageEstimateContext : EstimateContext
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Holds file name, password, project id, name and database path. TryConnect and StreamIn
        /// fill it, the project settings window's change notification replaces it, and OpenEstimate
        /// reads the file name and password from it.
        /// </summary>
        private SageProjectInfo _projectMetadata;
        /// <summary>
        /// Records whether the last takeoff call worked on items (true) or assemblies (false).
        /// GetItems and SetItemVariableValue use it to choose ItemTakeoff or AssemblyTakeoff; Close
        /// and Clear reset it to false.
        /// </summary>
        private bool _isItems;
        /// <summary>
        /// Copied from the metadata when the estimate is opened. Close uses it to close the
        /// estimate on the server, and the parameterless OpenEstimate uses it to reopen the file in
        /// the desktop application.
        /// </summary>
        private string _estimationFileName;
        /// <summary>
        /// Each call of the search overload of GetResourceRootNodeCollection replaces this with its
        /// result, including an empty result.
        /// </summary>
        private EstRowDataCollection _resourceSearchResultCollection = new EstRowDataCollection(0);
        private ProjectConfig _projectConfigWindow;
        /// <summary>
        /// Only GetItemDetailSchema sets this flag. Until it is set, SetItemVariableValue fetches
        /// the schema again on each WBS edit.
        /// </summary>
        private bool _isHistorySchemaInitialized;
        private EstResSchema _historySchema;
        /// <summary>
        /// Set to true by GetItems when an assembly takeoff holds a SelectAtTakeoff line.
        /// Initialize, Close and Clear set it back to false.
        /// </summary>
        private bool _hasSelectAtTakeoffItems;
        private readonly TakeoffHandlerFactory _takeoffFactory;
        private readonly IMessageService _messageService;
        private IMessageBusService _messageBusService;
        /// <summary>
        /// AddItem turns this off while its selection dialog is open and turns it back on only when
        /// the dialog is confirmed.
        /// </summary>
        private bool _resourceSearchActivated;
        private string _resourceSearchText;
        private IPEEstimate _estimate;
        private IPEDatabase _database;
        private bool _isInitialized;
        /// <summary>
        /// Created on first use by the PecomServer property. DeletePecomServer sets it back to
        /// null.
        /// </summary>
        private PECOMServer _pecomServer;
        private PEAssemblyTakeoff _assemblyTakeoff;
        private IPRenlaVio _prenlaVioObject;
        private PEItemTakeoff _itemTakeoff;
        private readonly ICache _cacheService;

        /// <summary>
        /// Resolves every service from the service locator here, so the locator must be configured
        /// before the engine is constructed.
        /// </summary>
        public SageEstimateContext()
        {
            _projectMetadata = new SageProjectInfo();
            _logger = ServiceLocator.Current.GetInstance<ILogger>();
            // The factory receives this context and builds item or assembly takeoff handlers on
            // demand through Initialize.
            _takeoffFactory = new TakeoffHandlerFactory(this);
            _cacheService = ServiceLocator.Current.GetInstance<ICache>();
            _messageService = ServiceLocator.Current.GetInstance<IMessageService>();
            _messageBusService = ServiceLocator.Current.GetInstance<IMessageBusService>();
        }

        internal bool ResourceSearchActivated
        {
            get { return _resourceSearchActivated; }
        }
        
        internal EstRowDataCollection ResourceSearchResultCollection
        {
            get { return _resourceSearchResultCollection; }
        }

        internal ILogger Logger
        {
            get { return _logger; }
        }

        public override bool FaultedState
        {
            // Reads Current only after the factory has been initialized, so an unused context
            // reports false instead of touching a missing handler.
            get { return _takeoffFactory.Initalized && _takeoffFactory.Current.FaultedState; }
        }

        public override bool CanEditAssignments { get { return true; } }

        public override bool CanSubmitSelectAtTakeoffAssembliesInFullAutoMode { get { return true; } }

        public override bool HasSelectAtTakeoffItems()
        {
            // The value reflects the last call to GetItems. It stays false until an assembly
            // takeoff with a SelectAtTakeoff line has been read.
            return _hasSelectAtTakeoffItems;
        }

        public override bool HasSelectAtTakeoffItems(string assemblyId, out bool hasDefaultItemsSpecified)
        {
            // assemblyId is not consulted. The caller is always told that default items are
            // specified, and gets the same flag as the parameterless overload.
            hasDefaultItemsSpecified = true;
            return _hasSelectAtTakeoffItems;
        }

        public override EstResSchema GetItemDetailSchema()
        {
            // On the first call the schema is kept in _historySchema for the WBS lookup in
            // SetItemVariableValue. The value returned comes from a fresh request to the estimate
            // on every call.
            if (!_isHistorySchemaInitialized)
            {
                _historySchema = Estimate.GetItemDetailSchema();
            }
            _isHistorySchemaInitialized = true;
            return Estimate.GetItemDetailSchema();
        }
        
        public override EstResourceAssembly GetResourceAssembly(string assemblyId)
        {
            // Keyed lookup pattern used throughout: write the key into the iterator's buffer,
            // position with EQ, then check Current. On eIC_OK the buffer holds the found record.
            IPEIterator assemblyIterator = Database.DBAssemblies.NewIterator(1);
            var assembly = (IPEAssembly)assemblyIterator.Buffer;
            assembly.Code = assemblyId;

            assemblyIterator.EQ(null);
            eITERATOR_CONDITION status = assemblyIterator.Current();
            if (eITERATOR_CONDITION.eIC_OK == status)
            {
                // The display name is code and description joined by one space. The description is
                // not trimmed here, unlike in GetResourceAssemblyFullName.
                var resourceAssembly = new EstResourceAssembly(assembly.Code, string.Format("{0} {1}", assembly.Code, assembly.Description));

                IPEArray arr = assembly.VariableDefinitions;
                var count = arr.Count;

                var coll = new Collection<EstResVariable>();
                // The COM array is read from index 1, so element i + 1 is fetched for i from 0 to
                // count - 1; a count of 3 reads elements 1, 2 and 3.
                for (int i = 0; i < count; i++)
                {
                    var variableDefinition = (IPEVariableDefinition)arr[i + 1];
                    var estVar = new EstResVariable
                    {
                        Just = Justify.Right
                    };
                    InitializeVariable(estVar, variableDefinition);
                    coll.Add(estVar);
                }
                resourceAssembly.VariableDefinition = coll;
                return resourceAssembly;
            }
            // null means no assembly has this code in the connected database.
            return null;
        }
        
        public override string GetResourceAssemblyName(string assemblyId)
        {
            // Uses the same keyed lookup as GetResourceAssembly but returns only the untrimmed
            // description, or null when the code is not found.
            IPEIterator assemblyIterator = Database.DBAssemblies.NewIterator(1);
            var assembly = (IPEAssembly)assemblyIterator.Buffer;
            assembly.Code = assemblyId;

            assemblyIterator.EQ(null);
            eITERATOR_CONDITION status = assemblyIterator.Current();
            if (eITERATOR_CONDITION.eIC_OK == status)
            {
                return assembly.Description;
            }
            return null;
        }
        
        public override string GetResourceAssemblyFullName(string assemblyId)
        {
            IPEIterator assemblyIterator = Database.DBAssemblies.NewIterator(1);
            var assembly = (IPEAssembly)assemblyIterator.Buffer;
            assembly.Code = assemblyId;

            assemblyIterator.EQ(null);
            eITERATOR_CONDITION status = assemblyIterator.Current();
            if (eITERATOR_CONDITION.eIC_OK == status)
            {
                // The description is trimmed before joining. Code "A10" with description "Wall   "
                // gives "A10 Wall".
                return string.Format("{0} {1}", assembly.Code, assembly.Description.Trim());
            }
            return null;
        }
        
        public override string GetCurrentAssemblyName(out string error)
        {
            // Both assembly-name getters go straight to the current handler, so the factory must
            // already be initialized by an earlier takeoff call.
            return _takeoffFactory.Current.GetCurrentAssemblyName(out error);
        }
        
        public override string GetCurrentAssemblyFullName(out string error)
        {
            return _takeoffFactory.Current.GetCurrentAssemblyFullName(out error);
        }

        public override string SaveCurrentAssemblyName(string assemblyId, string description)
        {
            // A null or empty description throws. assemblyId is not used.
            if (string.IsNullOrEmpty(description)) throw new Exception("Assembly description is required.");
            // The takeoff receives the description as given; only the returned copy is trimmed.
            AssemblyTakeoff.Description = description;
            return description.Trim();
        }

        public override EstMapping AddResource(string resourceId, int passIndex, bool isItem) //consturct assembly/item in pecom
        {
            // The same guard appears in every entry point that takes isItem. The handler is
            // rebuilt when none exists or when it serves the other kind, so Current always matches
            // the requested kind before it is called.
            if (!_takeoffFactory.Initalized || _takeoffFactory.IsItems != isItem)
                _takeoffFactory.Initialize(isItem);
            _isItems = isItem;           
            return _takeoffFactory.Current.AddResource(resourceId, passIndex);
        }

        public override Task<EstRowDataCollection> GetResourceRootNodeCollection(bool isItems, string sortOrder = "") //retrieves assembly/item resources
        {
            // The sort order changes only the item schema. Assemblies always use their single
            // schema.
            var schema = isItems ? EstimateExtensions.BuildItemResourceSchema(sortOrder) : EstimateExtensions.BuildAssemblyResourceSchema();
            EstResData estResData;
            if (isItems)
            {
                // Only "Description", compared without regard to case, selects the letter-grouped
                // item fetcher. Any other value, including empty or "Phase/Item", gives the
                // phase-ordered fetcher.
                if (!string.IsNullOrWhiteSpace(sortOrder) && sortOrder.Equals("Description", StringComparison.InvariantCultureIgnoreCase))
                {
                    estResData = new EstResDataDescItem(this, schema);
                    // The fetch runs synchronously; Task.FromResult only wraps the finished
                    // collection.
                    return Task.FromResult(estResData.Fetch());
                }
                estResData = new EstResDataPEComItem(this, schema);
                return Task.FromResult(estResData.Fetch());
            }
            estResData = new EstResDataPEComAsm(this, schema);
            return Task.FromResult(estResData.Fetch());
        }

        public override Task<EstRowDataCollection> GetResourceRootNodeCollection(bool isItems, string searchText, string sortOrder = "") //retrieves search resource
        {
            // The schema is always built with an empty sort order, even when the search results
            // are grouped by description below.
            var schema = isItems ? EstimateExtensions.BuildItemResourceSchema("") : EstimateExtensions.BuildAssemblyResourceSchema();
            // Starts empty. If nothing matches, or no database is connected for an assembly
            // search, the empty collection is both stored and returned.
            var rowDataCollection = new EstRowDataCollection(0);

            if (isItems)
            {
                var itemIterator = Database.DBItems.NewIterator(1);
                var allItems = new List<string>();
                eITERATOR_CONDITION status = itemIterator.First();
                var colPhase = schema["Phase"];
                var colDescription = schema["Description"];

                // Each group row and each group-plus-phase row is added only once. It goes in just
                // before the first matching item that belongs to it.
                var groups = new HashSet<string>();
                var phases = new HashSet<string>();

                while (status == eITERATOR_CONDITION.eIC_OK)
                {
                    var item = (IPEItem)itemIterator.Buffer;

                    // Matches searchText as a substring of the item code or description, ignoring
                    // case. An empty searchText matches every item, because IndexOf returns 0 for
                    // an empty string.
                    if (item.Code.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0 ||
                        item.Description.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // In description order only flat item rows are emitted, with just the
                        // description column filled. Each description is collected so the letter
                        // headers can be built after the scan.
                        if (!string.IsNullOrWhiteSpace(sortOrder) && sortOrder.Equals("Description", StringComparison.InvariantCultureIgnoreCase))
                        {
                            var row = new EstRowDataPEComItem(this, schema)
                            {
                                Group = item.GroupPhaseCode,
                                Phase = item.PhaseCode,
                                Item = item.Code,
                                Desc = item.Description,
                                Level = 0
                            };

                            var value = new RVar();
                            value.SetString(item.Description);
                            row.SetFieldValue(colDescription, value);
                            rowDataCollection.Add(row);
                            allItems.Add(item.Description);
                        }
                        else
                        {
                            // In phase order the item row is level 0 and shows the item code in
                            // the Phase column, its phase row is level 1 and its group row is
                            // level 2.
                            var row = new EstRowDataPEComItem(this, schema)
                            {
                                Group = item.GroupPhaseCode,
                                Phase = item.PhaseCode,
                                Item = item.Code,
                                Desc = item.Description,
                                Level = 0
                            };

                            var value = new RVar();
                            value.SetString(item.Code);
                            row.SetFieldValue(colPhase, value);
                            value = new RVar();
                            value.SetString(item.Description);
                            row.SetFieldValue(colDescription, value);

                            var phase = new EstRowDataPEComIPhase(this, schema)
                            {
                                Group = item.GroupPhaseCode,
                                Phase = item.PhaseCode,
                                Level = 1
                            };
                            value = new RVar();
                            value.SetString(item.PhaseCode);
                            phase.SetFieldValue(colPhase, value);
                            value = new RVar();
                            // Each matching item starts a fresh group-phase lookup to fetch its
                            // phase description.
                            value.SetString(GetPhaseDescription(item.GroupPhaseCode, item.PhaseCode));
                            phase.SetFieldValue(colDescription, value);

                            var group = new EstRowDataPEComIGrp(this, schema)
                            {
                                Group = item.GroupPhaseCode,
                                Level = 2
                            };

                            if (!groups.Contains(group.Group))
                            {
                                rowDataCollection.Add(group);
                                groups.Add(group.Group);
                            }

                            // The key is the group code followed directly by the phase code, so
                            // group "01" with phase "100" is tracked as "01100".
                            if (!phases.Contains(phase.Group + phase.Phase))
                            {
                                rowDataCollection.Add(phase);
                                phases.Add(phase.Group + phase.Phase);
                            }
                            rowDataCollection.Add(row);
                        }
                    }
                    status = itemIterator.Next();
                }

                if (!string.IsNullOrWhiteSpace(sortOrder) && sortOrder.Equals("Description", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Letter headers are built from the first non-space character of each matching
                    // description. A description that is empty or only whitespace gives no
                    // header. Headers are sorted and made unique without regard to case.
                    foreach (var firstDescLetter in allItems.Where(a => !string.IsNullOrWhiteSpace(a)).Select(a => a.Trim().Substring(0, 1)).Distinct(StringComparer.CurrentCultureIgnoreCase).OrderBy(a => a).ToList())
                    {
                        // Letter headers are level-1 rows appended after all the item rows, one
                        // per distinct first letter.
                        var item = new EstRowDataDescItem(this, schema)
                        {
                            FirstLetter = firstDescLetter,
                            Level = 1
                        };
                        rowDataCollection.Add(item);
                    }
                }
            }
            else
            {
                // The assembly search matches on description only, not on code, again ignoring
                // case.
                if (Database != null)
                {
                    var colAssembly = schema["Assembly"];
                    var colDescription = schema["Description"];
                
                    IPEIterator assemblyIterator = Database.DBAssemblies.NewIterator(1);
                    eITERATOR_CONDITION status = assemblyIterator.First();
                    while (status == eITERATOR_CONDITION.eIC_OK)
                    {
                        var assembly = (IPEAssembly)assemblyIterator.Buffer;
                        if (assembly.Description.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0 )
                        {
                            var asm = new EstRowDataPEComAsm(this, schema);
                            // The group column comes from the code of the assembly's group object.
                            asm.Group = ((IPEGroupAssembly)assembly.GroupAssembly).Code;
                            asm.Assembly = assembly.Code;
                            asm.Desc = assembly.Description;
                                
                            var value = new RVar();
                            value.SetString(assembly.Code);
                            asm.SetFieldValue(colAssembly, value);

                            value = new RVar();
                            value.SetString(assembly.Description);
                            asm.SetFieldValue(colDescription, value);
                            rowDataCollection.Add(asm);
                        }
                        status = assemblyIterator.Next();
                    }
                }
            }
            // Kept so ResourceSearchResultCollection returns the latest search to other callers.
            _resourceSearchResultCollection = rowDataCollection;
            return Task.FromResult(rowDataCollection);
        }

        /// <summary>
        /// Positions an iterator on the group whose code is groupCode, then walks that group's
        /// phases for a phase code equal to phaseCode, ignoring case under the current culture. The
        /// first match's description is returned, or an empty string when none matches.
        /// </summary>
        private string GetPhaseDescription(string groupCode, string phaseCode) //get phase description
        {
            IPEIterator groupIterator = Database.DBGroupPhases.NewIterator(1);
            ((IPEGroupPhase)groupIterator.Buffer).Code = groupCode;
            groupIterator.EQ(null);
            eITERATOR_CONDITION status;

            IPEIterator ph = ((IPEGroupPhase)groupIterator.Buffer).Phases.NewIterator(1);
            status = ph.First();
            while (eITERATOR_CONDITION.eIC_OK == status)
            {
                var phase = (IPEPhase)ph.Buffer;
                if (string.Equals(phase.Code, phaseCode, StringComparison.CurrentCultureIgnoreCase))
                    return phase.Description;

                status = ph.Next();
            }
            return string.Empty;
        }

        /// <summary>
        /// Only sets the flag that ResourceSearchActivated reports; no search is started here.
        /// </summary>
        public override void ActivateResourceSearch()
        {
            _resourceSearchActivated = true;
        }

        public override void CloseResourceSearch()
        {
            _resourceSearchActivated = false;
        }

        /// <summary>
        /// Same rebuild guard as AddResource, then hands the new resource to the current handler
        /// and returns its answer.
        /// </summary>
        internal bool OnNewResourceRequested(int currentPassIndex, SageEstMapping newResource, bool isItems)
        {
            if (!_takeoffFactory.Initalized || _takeoffFactory.IsItems != isItems)
                _takeoffFactory.Initialize(isItems);
            _isItems = isItems;
            return _takeoffFactory.Current.OnNewResourceRequested(currentPassIndex, newResource);
        }

        public override bool IsResourceAvailable(string estResId, bool isItem)
        {
            // Delegates to the database's availability check for the given id and kind.
            return Database.IsResourceAvailable(estResId, isItem);
        }

        /// <summary>
        /// Converts one COM variable definition into an EstResVariable. The variant fields are
        /// tested by runtime type: AssemblyOnly becomes ItemIdx only when it is an Int32 and -1
        /// otherwise. Only a double or bool default counts as a default value; any other type
        /// leaves DefaultValueExists and Value untouched.
        /// </summary>
        internal void InitializeVariable(EstResVariable estVar, IPEVariableDefinition varDef)
        {
            estVar.Name = varDef.Name;
            estVar.Help = varDef.VariableHelp;
            estVar.Uom = varDef.Unit;
            var val = varDef.AssemblyOnly;
            estVar.ItemIdx = (val is Int32) ? (int)val : -1;
            val = varDef.DefaultValue;
            if (val is double)
            {
                estVar.DefaultValueExists = true;
                estVar.Value.SetDouble((double)val);
            }
            else if (val is bool)
            {
                estVar.DefaultValueExists = true;
                estVar.Value.SetBoolean((bool)val);
            }

            val = varDef.Min;
            // A missing or non-double minimum leaves no lower limit (null).
            if (val is double) estVar.MinValue.SetDouble((double)val);
            else estVar.MinValue.SetNull();

            val = varDef.Max;
            // A missing or non-double maximum falls back to 9999999.999 as the upper limit.
            if (val is double) estVar.MaxValue.SetDouble((double)val);
            else estVar.MaxValue.SetDouble(9999999.999);

            // Yes/No variables become a drop-down of two entries, "Yes" with id "1" and "No" with
            // id "0". All others are doubles shown with three decimals, so 12.5 displays as
            // 12.500.
            if (varDef.IsYesNoType)
            {
                estVar.Type = RVar.VarType.Bool;
                estVar.VariableFieldType = FieldType.DropDownList;

                estVar.EstDropDownItemCollection.Add(new EstDropDownItem {Name = "Yes", Id = 1.ToString()});
                estVar.EstDropDownItemCollection.Add(new EstDropDownItem {Name = "No", Id = 0.ToString()});
            }
            else
            {
                estVar.Type = RVar.VarType.Double;
                estVar.DisplayFormatString = "N3"; 
            }
        }

        public override ICollection<EstResVariable> GetResourceVariableCollection(bool isItem, string resourceId)
        {
            // Same rebuild guard as AddResource. The variables then come from the current handler
            // rather than from the database directly.
            if (!_takeoffFactory.Initalized || _takeoffFactory.IsItems != isItem)
                _takeoffFactory.Initialize(isItem);
            _isItems = isItem;
            return(_takeoffFactory.Current.GetResourceVariableCollection(resourceId));
        }

        public override ICollection<EstResVariable> GetResourceVariableCollection(int passIndex)
        {
            // Unlike the overload above, this one does not rebuild the handler. A takeoff kind
            // must already be set.
            return (_takeoffFactory.Current.GetResourceVariableCollection(passIndex));
        }

        public override UpdateVariableResult SetResourceVariableValue(ModifiedVariableInput modifiedVariable, int passIndex, bool evaluateVariables) //inputvariable (not asasignmentvariable)
        {           
            // Handles a single input variable; assembly variables arrive through the collection
            // overload further down.
            return _takeoffFactory.Current.SetResourceVariableValue(modifiedVariable, passIndex, evaluateVariables);
        }

        /// <summary>
        /// Shows the add-item dialog. The callback sets displaySelectionWindow to false on both
        /// confirm and cancel, so the loop ends once the dialog has closed and its callback has
        /// run.
        /// </summary>
        public override bool AddItem(out string error)  //added assembly here
        {
            error = string.Empty;
            var dialogService = ServiceLocator.Current.GetInstance<IModalDialogService>();
            bool displaySelectionWindow = true;
            bool result = false;
            while (displaySelectionWindow)
            {
                var viewModel = ServiceLocator.Current.GetInstance<AddItemViewModel>();
                var view = viewModel.View as IAddItemView;

                // Resource search is closed while the dialog is open. It is switched back on only
                // when the dialog is confirmed, so on cancel it stays closed.
                var resourceCacheValue = ResourceSearchActivated;
                if (resourceCacheValue)
                {
                    CloseResourceSearch();
                }
                viewModel.Initialize(this);

                dialogService.ShowDialog(view, viewModel, data =>
                {
                    if (view.DialogResult.HasValue && view.DialogResult.Value)
                    {
                        if (resourceCacheValue)
                        {
                            ActivateResourceSearch();
                        }
                        displaySelectionWindow = false;
                        if (viewModel.SelectedResourceItem != null)
                        {
                            var item = viewModel.SelectedResourceItem.RowData as EstRowDataPEComItem;
                            // The selection must be an EstRowDataPEComItem. Its phase and item
                            // code are trimmed and added to the assembly takeoff with quantity 0
                            // and an empty string, whatever the current value of _isItems.
                            AssemblyTakeoff.Add(item.Phase.Trim(), item.Item.Trim(), 0d, string.Empty);
                            result = true;
                        }
                    }
                    else
                    {
                        displaySelectionWindow = false;
                    }
                });
            }
            return result;
        }

        public override EstResourceItem GetResourceItem(string itemId) //getting item resources
        {
            // Base details come from the database extension. The variables are then read from the
            // item record found by phase plus code.
            EstResourceItem resourceItem = Database.GetResourceItem(itemId);

            // The item id carries both phase and item code, which Helper splits apart for the
            // keyed lookup.
            string phase = Helper.GetPhase(itemId);
            string itemCode = Helper.GetItemCode(itemId);
            var variables = new Collection<EstResVariable>();

            IPEIterator itemIterator = Database.DBItems.NewIterator(1);
            var item = (IPEItem)itemIterator.Buffer;
            item.PhaseCode = phase;
            item.Code = itemCode;
            itemIterator.EQ(null);
            eITERATOR_CONDITION status = itemIterator.Current();
            if (eITERATOR_CONDITION.eIC_OK == status)
            {
                IPEArray arr = item.VariableDefinitions;
                var count = arr.Count;

                // Same one-based array read as in GetResourceAssembly. If no item matches, the
                // returned item gets an empty variable collection, not null.
                for (int i = 0; i < count; i++)
                {
                    var variableDefinition = (IPEVariableDefinition)arr[i + 1];
                    var estVar = new EstResVariable
                    {
                        Just = Justify.Right
                    };
                    InitializeVariable(estVar, variableDefinition);
                    variables.Add(estVar);
                }
            }

            resourceItem.VariableDefinition = variables;
            return resourceItem;
        }

        public override ItemResource AddOneTimeItem(EstRowData selectedResource, bool isItem, string phase, string description, string unit, double quantity, int passIndex, bool supressUI,
            out string error)
        {
            if (!_takeoffFactory.Initalized || _takeoffFactory.IsItems != isItem)
                _takeoffFactory.Initialize(isItem);
            _isItems = isItem;
            // Only the selected resource, phase, description and pass index reach the handler.
            // unit, quantity and supressUI are not passed on.
            return _takeoffFactory.Current.AddOneTimeItem(selectedResource, phase, description, passIndex, out error);
        }
        
        public override ICollection<EstMapItem> GetItems() //retrieve items
        {
            // _isItems, set by the last takeoff call, decides which takeoff the rows come from.
            var items = _isItems ? ItemTakeoff.GetItems() : AssemblyTakeoff.GetItems();

            if (!_isItems)
            {                
                // This can only turn the flag on. It is cleared only by Initialize, Close or
                // Clear.
                if (items.Any(item => item.LineType == LineType.SelectAtTakeoff))
                {
                    _hasSelectAtTakeoffItems = true;
                }
            }

            // The handler is told the read is complete before its status message is posted, so
            // Notify sees the message as updated after the read.
            _takeoffFactory.Current.OnGetItemsCompleted();
            Notify(_takeoffFactory.Current.StatusMessage);
            return items;
        }

        /// <summary>
        /// Writes one edited cell of a takeoff row back to the COM item. Any exception, including a
        /// bad index or a failed cast, becomes false with the exception's message, or "Invalid
        /// Entry" when that message is empty.
        /// </summary>
        public override bool SetItemVariableValue(int rowIndex, string variableName, string variableValue, out string error) //input
        {
            error = string.Empty;
            IPEArray assignmentItems;
            try
            {
                if (_isItems)
                {
                    assignmentItems = ItemTakeoff.TakeoffItemArray;
                }
                else
                {
                    assignmentItems = AssemblyTakeoff.TakeoffItemArray;
                }
                                
                // rowIndex is passed to the takeoff array unchanged.
                var assignedItem = (IPRenlaVioItem) assignmentItems[rowIndex];

                switch (variableName)
                {
                    case "Description":
                        if (!string.IsNullOrEmpty(variableValue))
                        {
                            assignedItem.Description = variableValue;
                        }
                        else
                        {
                            error = "Value cannot be empty";
                            return false;
                        }
                        break;
                    case "Quantity":
                        // Text that is empty or does not parse leaves result at 0, so "abc" sets
                        // the quantity to 0. The handler is told of the change either way.
                        double result = 0;
                        if (!string.IsNullOrEmpty(variableValue))
                        {
                            double.TryParse(variableValue, out result);
                        }
                        assignedItem.TakeoffQuantity = result;
                        _takeoffFactory.Current.ChangrenlaVioQuantity(assignedItem.PhaseCode, assignedItem.ItemCode, result);
                        break;
                    case "Unit":
                        if (!string.IsNullOrEmpty(variableValue))
                        {
                            assignedItem.TakeoffUnit = variableValue;
                        }
                        else
                        {
                            error = "Value cannot be empty";
                            return false;
                        }
                        break;
                    case "Location":
                        // An empty location is accepted and written. Anything longer than 15
                        // characters is rejected, so a 16-character value fails.
                        if (!string.IsNullOrEmpty(variableValue) && variableValue.Length > 15)
                        {
                            error = "The length of the value cannot exceed 15 characters";
                            return false;
                        }
                        assignedItem.Location = variableValue;
                        break;
                    // Any other column name is treated as a WBS field. The schema field with this
                    // exact name supplies a title, and the first WBS slot from 1 to WbsCount whose
                    // name equals that title receives the value. If no slot matches, nothing is
                    // written and true is still returned.
                    default:
                        //wbs
                        var itemEx = (IPRenlaVioItemEx)assignedItem;
                        var wbsCount = itemEx.WbsCount;
                        if (!_isHistorySchemaInitialized)
                        {
                            // The schema is loaded here when missing, but the flag is not set, so
                            // the next WBS edit fetches it again until GetItemDetailSchema has
                            // run.
                            _historySchema = Estimate.GetItemDetailSchema();
                        }
                        for (var wbsId = 1; wbsId <= wbsCount; wbsId++)
                        {
                            var wbsName = itemEx.get_WbsName(wbsId);
                            string wbsTitle = string.Empty;
                            // The title lookup does not depend on wbsId, so every iteration
                            // compares against the same title.
                            var fieldSchema = _historySchema.FirstOrDefault(field => string.Equals(field.Name, variableName, StringComparison.CurrentCulture));
                            if (fieldSchema != null)
                            {
                                wbsTitle = fieldSchema.Title;
                            }
                            if (string.Equals(wbsName, wbsTitle, StringComparison.CurrentCulture))
                            {
                                var maxlength = itemEx.get_WbsMaxLength(wbsId);
                                // The slot's own maximum length applies. With a limit of 10, an
                                // 11-character value is rejected and its message names 10.
                                if (!string.IsNullOrEmpty(variableValue) && variableValue.Length > maxlength)
                                {
                                    error = string.Format("The length of the value cannot exceed {0} characters", maxlength);
                                    return false;
                                }
                                itemEx.set_WbsValue(wbsId, variableValue);
                                break;
                            }
                        }
                        break;
                }
            }
            catch (Exception exc)
            {
                if (!string.IsNullOrEmpty(exc.Message))
                {
                    error = exc.Message;
                }
                else
                {
                    error = "Invalid Entry";
                }
                return false;
            }
            return true;
        }

        public override bool AddPass(out string error)
        {
            // Adding and deleting passes go straight to the current handler, which must exist.
            return _takeoffFactory.Current.AddPass(out error);
        }

        public override bool CanAddPass(out string error)
        {
            // The base class's rules run first and their error text is passed through unchanged.
            if (!base.CanAddPass(out error))
                return false;

            if (_isItems)
            {
                // An item takeoff cannot get a new pass until the handler reports an added
                // resource. Assembly takeoffs always pass this check.
                if (!_takeoffFactory.Current.ResourceAdded)
                {
                    error = Properties.Messages.W004;
                    return false;
                }
                return true;
            }
            return true;
        }

        public override bool DeletePass(int passSequenceId)
        {
            return _takeoffFactory.Current.DeletePass(passSequenceId);
        }

        public override bool IsActive()
        {
            return true;
        }

        public override bool LoadAssignment(bool isItem, string context, out string error)
        {
            // Clear reads _estimate.Takeoff, so an estimate must be open. The factory is then
            // always rebuilt for the requested kind, even if it already held that kind.
            Clear();
            _isItems = isItem;
            _takeoffFactory.Initialize(isItem);
            return _takeoffFactory.Current.LoadAssignment(context, out error);
        }

        public override void SetTakeoffSourceDetails(string assignmentId, string bridgeId, string fileExtension, string description)
        {
            // Each takeoff field is written only when its inputs are non-empty, so empty arguments
            // leave the earlier values in place.
            if (!string.IsNullOrEmpty(assignmentId))
            {
                _estimate.Takeoff.BuildingElementID = assignmentId;
            }
            if (!string.IsNullOrEmpty(fileExtension) && !string.IsNullOrEmpty(description))
            {
                // The building element name is the file extension, a space and the description;
                // both must be present.
                _estimate.Takeoff.BuildingElementName = string.Format("{0} {1}", fileExtension, description);
            }
            if (!string.IsNullOrEmpty(bridgeId))
            {
                _estimate.Takeoff.CADProjectID = bridgeId;
            }
        }

        public override ProjectSettings GetProjectSettingsWindow(OperationMode operationMode)
        {
            // Builds a new window on each call. Its change notification copies the edited metadata
            // back into _projectMetadata.
            _projectConfigWindow = new ProjectConfig(this);
            _projectConfigWindow.RegisterProjectChangeNotification(() =>
            {
                _projectMetadata = _projectConfigWindow.ProjectMetadata;
            });
            _projectConfigWindow.Load(_projectMetadata, operationMode);
            return _projectConfigWindow;
        }
        
        public override AssignmentResult Takeoff()
        {
            // Runs the takeoff on the current handler.
            return _takeoffFactory.Current.Takeoff();
        }
        
        public override List<string> GetResourceSortOptions(bool isItem)
        {
            if (isItem)
            {
                // These strings feed GetResourceRootNodeCollection. Only "Description" is compared
                // there; "Phase/Item" reaches the default phase order.
                return new List<string>{"Phase/Item", "Description"};
            }
            // Assemblies offer no sort choices.
            return new List<string> {};
        }

        public override PassVariableUpdateResult SetResourceVariableValue(ModifiedVariableInputCollection modifiedVariables, int passIndex) //assemblyvariable
        {
           // Handles assembly variables as a batch for one pass.
           return _takeoffFactory.Current.SetResourceVariableValue(modifiedVariables, passIndex);
        }     

        internal IPEEstimate Estimate
        {
            get { return _estimate; }
        }

        internal IPEDatabase Database
        {
            get { return _database; }
        }

        internal IPEAssemblyTakeoffEx AssemblyTakeoff //assembly takeoff instance
        {
            // The as cast yields null when the takeoff object does not implement the extended
            // interface.
            get { return _assemblyTakeoff as IPEAssemblyTakeoffEx; }
        }

        internal PEItemTakeoff ItemTakeoff
        {
            get { return _itemTakeoff; }
        }

        internal PECOMServer PecomServer
        {
            // Creates the COM server on first access and reuses it until DeletePecomServer clears
            // it.
            get { return _pecomServer??(_pecomServer = CreatePecomServer()); }
        }

        public override bool IsInitialized
        {
            get { return _isInitialized; }
        }
        
        internal IPRenlaVio PRenlaVioObject
        {
            get { return _prenlaVioObject; }
        }

        /// <summary>
        /// Used when the PECOMClosed message arrives. An open estimate is closed without reopening
        /// it in the desktop application, the server is dropped, and the same file is opened again;
        /// errors from the close are discarded. When nothing is open it reports true without doing
        /// anything.
        /// </summary>
        internal bool ReInitalize()
        {
            string errorMessage = string.Empty;
            if (_isInitialized)
            {
                Close(null, false, out errorMessage);
                DeletePecomServer();
                bool editConnection;
                return OpenEstimate(out errorMessage, out editConnection);
            }
            return true;
        }
        
        /// <summary>
        /// Connects to the estimate named in the metadata with the stored password. On success it
        /// caches database, takeoff object and both takeoffs, registers for PECOMClosed and marks
        /// the context initialized. It returns false with a message for a missing database path or
        /// for either of the two recognized COM error codes, and rethrows anything else wrapped in
        /// message E006.
        /// </summary>
        private bool OpenEstimate(out string error, out bool editConnection)
        {
            bool val = false;
            editConnection = false;
            error = string.Empty;
            _estimationFileName = _projectMetadata.EstimatingFileName;
            try
            {
                PEAccess access = PecomServer.NewAccess();
                access.OpenFlags = eOPEN_FLAGS.eOF_DIRECT;
                // The estimate database is opened read-only; takeoff data is written through the
                // Takeoff objects.
                access.Add(eOPEN_EST_DB_FLAGS.eOED_READ_ONLY);
                access.EstimatePassword = _projectMetadata.Password;
                _estimate = PecomServer.Estimates.Connect(_estimationFileName, access);

                // If there is no database associated with the estimate, we cannot proceed.
                if (string.IsNullOrEmpty(_estimate.DatabasePath))
                {
                    error = string.Format(Properties.Messages.E003, _estimate.EstInformation.Project.Name);
                    // The estimate is closed again before returning, so a failed open leaves
                    // nothing connected.
                    PecomServer.Estimates.Close(_estimationFileName);
                    return false;
                }

                _database = _estimate.Database;
                _prenlaVioObject = _estimate.Takeoff;
                _itemTakeoff = _estimate.Takeoff.ItemTakeoff;
                _assemblyTakeoff = _estimate.Takeoff.AssemblyTakeoff;
                Initialize();
                _isInitialized = true;
                val = true;
            }
            catch (COMException exp)
            {
                _logger.LogError(exp);
                error = exp.Message;
                if (exp.ErrorCode == -2147216487)
                {
                    error = string.Format(Properties.Messages.E004, _estimationFileName);
                    // Only this error code also sets editConnection, so the caller can offer to
                    // change the connection details.
                    editConnection = true;
                }
                else if (exp.ErrorCode == -2147220486)
                {
                    error = string.Format(Properties.Messages.E005, _estimationFileName);
                }
                else
                    throw new Exception(string.Format(Properties.Messages.E006, exp.Message, _estimationFileName));
            }
            catch (Exception e)
            {
                _logger.LogError(e);
                throw new Exception(string.Format(Properties.Messages.E006, e.Message, _estimationFileName));
            }
            return val;
        }
        
        public override bool Reconnect() //connect estimate
        {
            // Lets the user pick a .PEE file, starting in the last folder used if that folder
            // still exists. The chosen folder is cached for the next call.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "PEE Files|*.PEE";
            string oldPath = _cacheService.Get(Constants.InitialEstimateFilePath);
            if (!string.IsNullOrEmpty(oldPath) && Directory.Exists(oldPath))
                dlg.InitialDirectory = oldPath;
            if (dlg.ShowDialog() != DialogResult.OK)
                return false;

            var newPath = Path.GetDirectoryName(dlg.FileName);
            _cacheService.Save(Constants.InitialEstimateFilePath, newPath);

            ConnectionStatus connectionStatus = TryConnect(dlg.FileName);
            // For each password failure the user is asked again. An empty or cancelled password
            // ends the loop and leaves the failed status.
            while (!connectionStatus.IsSuccess && connectionStatus.ErrorCode == "InvalidPassword")
            {
                string password = ConfirmPassword();
                if (string.IsNullOrEmpty(password))
                    break;
                connectionStatus = TryConnect(dlg.FileName, password);
            }

            if (connectionStatus.IsSuccess){
                string error;
                bool editConnection = false;
                // After a successful trial connection, the estimate is opened for real from the
                // metadata TryConnect just filled; the error text from OpenEstimate is discarded.
                return OpenEstimate(out error, out editConnection);
            }
            return connectionStatus.IsSuccess;
        }

        /// <summary>
        /// Returns the entered password only when the dialog is confirmed. Cancel or a missing
        /// result returns an empty string, which Reconnect takes as a request to stop.
        /// </summary>
        private string ConfirmPassword()
        {
            var dialogService = ServiceLocator.Current.GetInstance<IModalDialogService>();
            var viewModel = ServiceLocator.Current.GetInstance<PasswordViewModel>();
            var view = viewModel.View as IPasswordView;

            string password = string.Empty;
            dialogService.ShowDialog(view, viewModel, data =>
            {
                if (view.DialogResult.HasValue)
                {
                    if (view.DialogResult.Value)
                        password = viewModel.Password;
                }
            });
            return password;
        }

        /// <summary>
        /// Opens the file briefly to copy its id, database path, path and project name into the
        /// metadata, then closes it again. The metadata is therefore overwritten even when the
        /// database path check that follows fails.
        /// </summary>
        private ConnectionStatus TryConnect(string fileName, string password = "")
        {
            try
            {
                // The wait cursor is reset on every return path below, success or failure.
                Mouse.OverrideCursor = Cursors.Wait;                
                PECOMServer peComserver = PecomServer;
                var access = peComserver.NewAccess();
                access.OpenFlags = eOPEN_FLAGS.eOF_DIRECT;
                access.EstimatePassword = password;
                access.Add(eOPEN_EST_DB_FLAGS.eOED_READ_ONLY);
                IPEEstimate estimate = peComserver.Estimates.Connect(fileName, access);

                _projectMetadata.ProjectId = estimate.GUID;
                _projectMetadata.DataBasePath = estimate.DatabasePath;
                _projectMetadata.EstimatingFileName = estimate.Path;
                _projectMetadata.ProjectName = estimate.EstInformation.Project.Name;
                _projectMetadata.Password = password;
                
                peComserver.Estimates.Close(fileName);

                if (string.IsNullOrEmpty(_projectMetadata.DataBasePath))
                {
                    Mouse.OverrideCursor = null;
                    _messageService.ShowError(string.Format(Properties.Messages.E003, _projectMetadata.ProjectName), "Error");
                    return new ConnectionStatus {IsSuccess = false};
                }
                Mouse.OverrideCursor = null;
                return new ConnectionStatus { IsSuccess = true };
            }
            catch (Exception systemException)
            {
                Mouse.OverrideCursor = null;

                if (systemException is ExternalException)
                {
                    if (((ExternalException)systemException).ErrorCode == -2147220486)
                    {
                        _messageService.ShowError(string.Format(Properties.Messages.E002, fileName), "Error");
                        return new ConnectionStatus { IsSuccess = false };
                    }
                    // This code returns ErrorCode "InvalidPassword" without showing a message, so
                    // Reconnect can ask for a password and try again.
                    if (((ExternalException)systemException).ErrorCode == -2147219502)
                    {
                        return new ConnectionStatus { IsSuccess = false, ErrorCode = "InvalidPassword" };
                    }
                    if (((ExternalException)systemException).ErrorCode == -2147220488)
                    {
                        _messageService.ShowError("The data in this estimate is corrupted.", "Error");
                        return new ConnectionStatus { IsSuccess = false };
                    }
                }
                
                // Any exception not matched above shows its own message, or E001 when that message
                // is empty.
                if (!string.IsNullOrEmpty(systemException.Message))
                {
                    _messageService.ShowError(systemException.Message, "Error");
                }
                else
                {
                    _messageService.ShowError(Properties.Messages.E001, "Error");
                }
                return new ConnectionStatus { IsSuccess = false };
            }
        }

        private void Initialize()
        {
            // Runs on every successful open. It clears the flag and subscribes to PECOMClosed,
            // which Close later unsubscribes.
            _hasSelectAtTakeoffItems = false;
            _messageBusService.RegisterToReceiveMessages("PECOMClosed", OnPeComClosed);
        }

        private void OnPeComClosed(object sender, NotificationEventArgs e)
        {
            // Reopens the estimate when the PECOMClosed message is received.
            ReInitalize();
        }

        /// <summary>
        /// Close order: close the handler, reset the flags, close the estimate on the server,
        /// unsubscribe, release the COM server, then drop the references. The error text is always
        /// returned empty.
        /// </summary>
        public override void Close(Action<string> reportStatus, bool openEstimateAtSource, out string error)
        {
            error = string.Empty;
            _takeoffFactory.Close();
            _isItems = false;
            _hasSelectAtTakeoffItems = false;
            // The PecomServer getter creates a server if none exists, so this check passes
            // whenever creation succeeds.
            if (PecomServer != null)
            {
                PecomServer.Estimates.Close(_estimationFileName);
                _estimate = null;
                _prenlaVioObject = null;
            }
            _projectConfigWindow = null;
            _isInitialized = false;

            _messageBusService.UnregisterToReceiveMessages("PECOMClosed", OnPeComClosed);
            Marshal.ReleaseComObject(_pecomServer);
            DeletePecomServer();
            if (openEstimateAtSource)
            {
                // With openEstimateAtSource set, the desktop application is launched on a delegate
                // invoked asynchronously, so Close does not wait for it.
                var worker = new Action(OpenEstimate);
                worker.BeginInvoke(worker.EndInvoke, null);
            }
        }

        /// <summary>
        /// Starts the desktop application, opens the same file with the stored password and brings
        /// the first process named "PEWinExt" to the front. Failures are only logged.
        /// </summary>
        public void OpenEstimate()
        {
            try
            {
                PE _DorriVia = new PE();
                _DorriVia.ShowApp();
                _DorriVia.OpenEstimateEX(_estimationFileName, _projectMetadata.Password, 0);
                var p = Process.GetProcessesByName("PEWinExt").FirstOrDefault();
                if (p != null)
                {
                    WindowHelper.BringProcessToFront(p);
                }
            }
            catch (Exception e)
            {
                _logger.LogError(e);
            }
        }

        internal PECOMServer CreatePecomServer()
        {
            PeComServerHelper comServerHelper = new PeComServerHelper();
            // Server creation is left to PeComServerHelper.
            return comServerHelper.CreatePecomServer();
        }

        public void DeletePecomServer()
        {
            // Clears the database and server references and forces a garbage collection. The next
            // PecomServer access then creates a new server.
            _database = null;
            _pecomServer = null;
            GC.Collect();
        }

        public override bool Load(out string error, out bool editConnection)
        {
            // Loading is the same as opening the estimate from the current metadata.
            return OpenEstimate(out error, out editConnection);
        }

        public override void StreamIn(RStrmIn reader)
        {
            // A new metadata object is created before reading, so no values from an earlier
            // project carry over.
            _projectMetadata = new SageProjectInfo();
            _projectMetadata.StreamIn(reader);
        }

        public override void StreamOut(RStrmOut writer)
        {
            _projectMetadata.StreamOut(writer);
        }

        public override void Clear()
        {
            // Clears the takeoff flags and takes fresh takeoff references from the open estimate
            // before clearing the factory; _estimate must not be null here.
            _isItems = false;
            _hasSelectAtTakeoffItems = false;
            _assemblyTakeoff = _estimate.Takeoff.AssemblyTakeoff;
            _itemTakeoff = _estimate.Takeoff.ItemTakeoff;
            _takeoffFactory.Clear();
        }

        // Members of the current estimating contract. Each calls the method above that does the
        // work; what the PECom engine has no counterpart for answers "not done" (false, null or an
        // error text), as the callers expect.

        public override bool Load(string projectId, out string error, out bool editConnection)
        {
            // A PECom project is opened from its estimate file, not by project id.
            return Load(out error, out editConnection);
        }

        public override string GetApplicationDisplayName(bool includeVersion = false)
        {
            // The name the engine is exported under; the PECom engine has no version to add.
            return "DorriVia(Pervasive)";
        }

        public override string GetEstimateProjectId()
        {
            // The project id, name and database path come from the metadata set by TryConnect or
            // StreamIn, not from the open estimate.
            return _projectMetadata.ProjectId;
        }

        public override string GetEstimateProjectName()
        {
            return _projectMetadata.ProjectName;
        }

        public override void SetEstimateProjectId(string estimateId)
        {
            _projectMetadata.ProjectId = estimateId;
        }

        /// <summary>
        /// estimateId is not consulted; the database path stored in the metadata is returned.
        /// </summary>
        public override string GetStandardDatabaseName(string estimateId)
        {
            return _projectMetadata.DataBasePath;
        }

        public override string GetResourceItemDescription(string itemId)
        {
            // A null display name is returned as an empty string.
            return Database.GetResourceItem(itemId).DisplayName ?? string.Empty;
        }

        public override ICollection<EstResVariable> GetAllResourceVariableCollection()
        {
            return null;
        }

        public override string DeleteItem(int itemIndex)
        {
            return null;
        }

        public override ItemResource AddAndSubstituteItem(string newItemCode, int itemIndex, out string error)
        {
            error = "Items cannot be substituted in a PECom estimate.";
            return null;
        }

        public override bool IsAnyItemAddedInFirstPass()
        {
            // Always reports true, so the first-pass check never holds the caller back.
            return true;
        }

        public override bool EstimateExists(string estimateName)
        {
            // Both overloads report that no estimate by this name exists.
            return false;
        }

        public override bool EstimateExists(string estimateName, string branchId)
        {
            return false;
        }

        // Backup is not supported (CanSupportBackup stays false), so estimates are neither exported
        // nor imported, and there are no assignment references to move or clean up.
        public override void ExportEstimate(string filePath, string estimateId)
        {
            throw new NotSupportedException("PECom estimates cannot be backed up.");
        }

        public override Task<string> ImportEstimate(string filePath, EstimateBackupConfig backupConfig)
        {
            // Returns a completed task with a null id; nothing is read from filePath.
            return Task.FromResult<string>(null);
        }

        public override void UpdateAssignmentReference(Dictionary<string, string> attachments)
        {
        }

        public override void CleanupAssignmentReference(IEnumerable<string> projectIdCollection)
        {
        }
    }
}
