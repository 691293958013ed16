/*
 * Adapts an IEstimateContext so that calls from plugins reach the inner context through a
 * dispatcher built from the WPF application's Dispatcher. Only ImportEstimate,
 * CleanupAssignmentReference and UpdateAssignmentReference skip the dispatcher and call the inner
 * context directly. Every other member follows one pattern. It declares a local with a default
 * value, runs a lambda on the dispatcher that calls the inner context and assigns that local, and
 * then returns or copies the local after Invoke returns. Out parameters go through extra locals
 * because C# does not let a lambda capture an out parameter. The two readonly fields are set once
 * in the constructor, and the wrapper keeps no other state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Integration
{
    /// <summary>
    /// Wraps any call to IEstimateContext to dispatch the call to UI thread. Interop services seem to have issue without this.
    /// Intended to be used only for calls to be made from plugin(s).
    /// </summary>
    public class EstimateContextWrapper : IEstimateContext
    {
        /// <summary>
        /// Takes the context to wrap and captures the dispatcher once. Every later member reuses
        /// both fields, so the wrapper stays tied to the Dispatcher that was current at
        /// construction time.
        /// </summary>
        public EstimateContextWrapper(IEstimateContext estimateContext)
        {
            // Stored without a null check. A null argument only shows up as a
            // NullReferenceException when a member first touches the inner context.
            _estimateContext = estimateContext;
            // Application.Current is null when no WPF Application object exists, and reading
            // Dispatcher from it then throws. The wrapper must therefore be built after the WPF
            // application has started.
            _dispatcher = new WpfContext(Application.Current.Dispatcher);
        }

        public string Notes
        {
            get
            {
                // The lambda closes over this local, so the assignment made inside Invoke is the
                // value returned below. string.Empty is only the starting value.
                var result = string.Empty;
                _dispatcher.Invoke(() => { result = _estimateContext.Notes; });

                return result;
            }
            // The setter's value is captured by the lambda, so the inner setter receives exactly
            // what the caller assigned.
            set { _dispatcher.Invoke(() => { _estimateContext.Notes = value; }); }
        }

        public bool UseDefaultForSelectAtTakeoffItems
        {
            get
            {
                var result = false;
                _dispatcher.Invoke(() => { result = _estimateContext.UseDefaultForSelectAtTakeoffItems; });

                return result;
            }
            set { _dispatcher.Invoke(() => { _estimateContext.UseDefaultForSelectAtTakeoffItems = value; }); }
        }

        /// <summary>
        /// Read-only here, unlike Notes and UseDefaultForSelectAtTakeoffItems. The nullable local
        /// starts as null, so a null from the inner context reaches the caller as null rather than
        /// being turned into false.
        /// </summary>
        public bool? WriteZeroQuantityItems
        {
            get
            {
                bool? result = null;
                _dispatcher.Invoke(() => { result = _estimateContext.WriteZeroQuantityItems; });
                return result;
            }
        }

        public bool IsInitialized
        {
            get
            {
                // This and the capability flags that follow are read from the inner context on
                // every access. Nothing is cached, so each read is a separate dispatcher call and
                // can change between two reads.
                var result = false;
                _dispatcher.Invoke(() => { result = _estimateContext.IsInitialized; });

                return result;
            }
        }

        public bool CanQueryAllWbsCodes
        {
            get
            {
                var result = false;
                _dispatcher.Invoke(() => { result = _estimateContext.CanQueryAllWbsCodes; });

                return result;
            }
        }


        public bool CanEditAssignments
        {
            get
            {
                var result = false;
                _dispatcher.Invoke(() => { result = _estimateContext.CanEditAssignments; });

                return result;
            }
        }

        public bool CanAddItemsDuringAssemblyTakeoff
        {
            get
            {
                var result = false;
                _dispatcher.Invoke(() => { result = _estimateContext.CanAddItemsDuringAssemblyTakeoff; });

                return result;
            }
        }

        public bool CanSubmitSelectAtTakeoffAssembliesInFullAutoMode
        {
            get
            {
                var result = false;
                _dispatcher.Invoke(() => { result = _estimateContext.CanSubmitSelectAtTakeoffAssembliesInFullAutoMode; });
                return result;
            }
        }

        public bool CanOpenEstimate
        {
            get
            {
                var result = false;
                _dispatcher.Invoke(() => { result = _estimateContext.CanOpenEstimate; });
                return result;
            }
        }

        public bool CanSubstituteItem
        {
            get
            {
                var result = false;
                _dispatcher.Invoke(() => { result = _estimateContext.CanSubstituteItem; });

                return result;
            }
        }

        public bool CanDeleteItem
        {
            get
            {
                var result = false;
                _dispatcher.Invoke(() => { result = _estimateContext.CanDeleteItem; });
                return result;
            }
        }

        /// <summary>
        ///     Determines if the estimate has items(at Taekoff) linked/mapped to it.
        /// </summary>
        /// <returns>true if select at takeoff items were found to be linked to the estimate else false</returns>
        public bool HasSelectAtTakeoffItems()
        {
            var result = false;
            _dispatcher.Invoke(() => { result = _estimateContext.HasSelectAtTakeoffItems(); });

            return result;
        }

        /// <summary>
        ///     Determines if the estimate has items(at Taekoff) linked/mapped to it for the specified assembly.
        /// </summary>
        /// <returns>true if select at takeoff items were found to be linked to the estimate else false</returns>
        public bool HasSelectAtTakeoffItems(string assemblyId, out bool hasDefaultItemsSpecified)
        {
            // The overload takes an assembly id and also reports whether default items are
            // specified for it.
            var result = false;
            // defaultItems stands in for hasDefaultItemsSpecified, which the lambda cannot capture
            // because it is an out parameter. It also needs an initial value so it is definitely
            // assigned when read after Invoke.
            var defaultItems = false;
            _dispatcher.Invoke(() => { result = _estimateContext.HasSelectAtTakeoffItems(assemblyId, out defaultItems); });
            // Copied out only after Invoke returns, because the out parameter cannot be written
            // from inside the lambda.
            hasDefaultItemsSpecified = defaultItems;
            return result;
        }

        public bool FaultedState
        {
            get
            {
                var result = false;
                _dispatcher.Invoke(() => { result = _estimateContext.FaultedState; });

                return result;
            }
        }

        public bool CanSelectItemsAtTakeoff
        {
            get
            {
                var result = false;
                _dispatcher.Invoke(() => { result = _estimateContext.CanSelectItemsAtTakeoff; });
                return result;
            }
        }

        /// <summary>
        ///     Gets a value for passed argument. This value can be used in all places where application name has to be displayed
        /// </summary>
        /// <param name="includeVersion">if true, app name will be followed by version else only app name will be displayed</param>
        public string GetApplicationDisplayName(bool includeVersion = false)
        {
            var result = string.Empty;
            // includeVersion is always forwarded explicitly, so the inner context's own default
            // never applies. A caller that omits the argument gets this method's default of false.
            _dispatcher.Invoke(() => { result = _estimateContext.GetApplicationDisplayName(includeVersion); });

            return result;
        }

        /// <summary>
        /// Follows the error pattern shared by the other methods with an out error: the inner call
        /// writes errorAtSource on the dispatcher, and the value is copied to error afterwards.
        /// </summary>
        public bool AddItem(out string error)
        {
            var result = false;
            var errorAtSource = string.Empty;
            // errorAtSource is set to string.Empty beforehand only so the compiler treats it as
            // assigned when it is read after the lambda.
            _dispatcher.Invoke(() => { result = _estimateContext.AddItem(out errorAtSource); });
            error = errorAtSource;
            return result;
        }

        /// <summary>
        /// result stays null unless the inner call assigns it. The item code, item index and error
        /// are passed and returned unchanged.
        /// </summary>
        public ItemResource AddAndSubstituteItem(string newItemCode, int itemIndex, out string error)
        {
            ItemResource result = null;
            var errorAtSource = string.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.AddAndSubstituteItem(newItemCode, itemIndex, out errorAtSource); });

            error = errorAtSource;
            return result;
        }

        /// <summary>
        /// Unlike most mutators here, this one reports its outcome through the string the inner
        /// context returns, which is passed back as is.
        /// </summary>
        public string DeleteItem(int itemIndex)
        {
            string result = null;
            var errorAtSource = string.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.DeleteItem(itemIndex); });

            return result;
        }

        /// <summary>
        /// All eight inputs are captured by the lambda and forwarded in the same order, including
        /// supressUI. The error comes back through errorAtSource like the other out-error methods.
        /// </summary>
        public ItemResource AddOneTimeItem(EstRowData selectedResource, bool isItem, string phase, string description, string unit, double quantity, int passIndex,
            bool supressUI, out string error)
        {
            ItemResource result = null;
            var errorAtSource = string.Empty;
            _dispatcher.Invoke(() =>
            {
                result = _estimateContext.AddOneTimeItem(selectedResource, isItem, phase, description, unit, quantity, passIndex, supressUI, out errorAtSource);
            });

            error = errorAtSource;
            return result;
        }

        /// <summary>
        /// Only the registration runs on the dispatcher. The handler is passed through unwrapped,
        /// so the thread it is later invoked on is decided by the inner context, not by this
        /// wrapper.
        /// </summary>
        public void RegisterNotification(Action<string> handler)
        {
            _dispatcher.Invoke(() => { _estimateContext.RegisterNotification(handler); });
        }

        /// <summary>
        /// Registers the second kind of listener the same way as RegisterNotification: the handler
        /// is forwarded as is, with no dispatching added around its invocation.
        /// </summary>
        public void RegisterResourceItemUpdateListener(Action<string> handler)
        {
            _dispatcher.Invoke(() => { _estimateContext.RegisterResourceItemUpdateListener(handler); });
        }

        /// <summary>
        /// Adds a pass and reports failure through error. CanAddPass below is a separate dispatcher
        /// call, and the wrapper keeps nothing between a check and an add.
        /// </summary>
        public bool AddPass(out string error)
        {
            var result = false;
            var errorAtSource = string.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.AddPass(out errorAtSource); });
            error = errorAtSource;
            return result;
        }

        /// <summary>
        /// Returns the inner context's mapping for the added resource, or null if the inner call
        /// never assigned the local.
        /// </summary>
        public EstMapping AddResource(string resourceId, int passIndex, bool isItem)
        {
            EstMapping result = null;
            _dispatcher.Invoke(() => { result = _estimateContext.AddResource(resourceId, passIndex, isItem); });

            return result;
        }

        /// <summary>
        /// Checks whether a pass can be added without adding it, using the same out-error copying
        /// as AddPass.
        /// </summary>
        public bool CanAddPass(out string error)
        {
            var result = false;
            var errorAtSource = string.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.CanAddPass(out errorAtSource); });

            error = errorAtSource;
            return result;
        }

        /// <summary>
        /// Forwards with no arguments and no result, as one dispatcher call.
        /// </summary>
        public void Clear()
        {
            _dispatcher.Invoke(() => { _estimateContext.Clear(); });
        }

        /// <summary>
        /// reportStatus is passed to the inner context untouched, so status callbacks run on
        /// whatever thread the inner context calls them from. Only error is copied back after
        /// Invoke.
        /// </summary>
        public void Close(Action<string> reportStatus, bool openEstimateAtSource, out string error)
        {
            var errorAtSource = string.Empty;
            _dispatcher.Invoke(() => { _estimateContext.Close(reportStatus, openEstimateAtSource, out errorAtSource); });

            error = errorAtSource;
        }

        /// <summary>
        /// Takes a pass sequence id, while other pass members here take a passIndex. The two are
        /// passed to different inner members and are not converted into each other.
        /// </summary>
        public bool DeletePass(int passSequenceId)
        {
            var result = false;
            _dispatcher.Invoke(() => { result = _estimateContext.DeletePass(passSequenceId); });
            return result;
        }

        /// <summary>
        /// The short and full assembly name getters share the out-error pattern. Each result starts
        /// as string.Empty until the inner call replaces it.
        /// </summary>
        public string GetCurrentAssemblyName(out string error)
        {
            var result = string.Empty;
            var errorAtSource = string.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.GetCurrentAssemblyName(out errorAtSource); });

            error = errorAtSource;
            return result;
        }

        public string GetCurrentAssemblyFullName(out string error)
        {
            var result = string.Empty;
            var errorAtSource = string.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.GetCurrentAssemblyFullName(out errorAtSource); });

            error = errorAtSource;
            return result;
        }

        /// <summary>
        ///     Get schema for item detail
        /// </summary>
        public EstResSchema GetItemDetailSchema()
        {
            EstResSchema result = null;
            _dispatcher.Invoke(() => { result = _estimateContext.GetItemDetailSchema(); });
            return result;
        }

        /// <summary>
        /// The collection reference comes back from the dispatcher call. Enumerating it later
        /// happens on the caller's thread, outside the dispatcher.
        /// </summary>
        public ICollection<EstMapItem> GetItems()
        {
            ICollection<EstMapItem> result = null;
            _dispatcher.Invoke(() => { result = _estimateContext.GetItems(); });
            return result;
        }

        /// <summary>
        ///     Projects settings for an estimates
        /// </summary>
        public ProjectSettings GetProjectSettingsWindow(OperationMode operationMode)
        {
            ProjectSettings result = null;
            // Only obtaining the ProjectSettings object is dispatched. Any later use of it by the
            // caller is not routed through the dispatcher by this wrapper.
            _dispatcher.Invoke(() => { result = _estimateContext.GetProjectSettingsWindow(operationMode); });
            return result;
        }

        public EstResourceAssembly GetResourceAssembly(string assemblyId)
        {
            EstResourceAssembly result = null;
            _dispatcher.Invoke(() => { result = _estimateContext.GetResourceAssembly(assemblyId); });
            return result;
        }

        /// <summary>
        ///     Gets a name of the resource assembly without path
        /// </summary>
        public string GetResourceAssemblyName(string assemblyId)
        {
            string result = null;
            _dispatcher.Invoke(() => { result = _estimateContext.GetResourceAssemblyName(assemblyId); });
            return result;
        }

        /// <summary>
        ///     Gets full Name of the resource assembly with path
        /// </summary>
        public string GetResourceAssemblyFullName(string assemblyId)
        {
            string result = null;
            _dispatcher.Invoke(() => { result = _estimateContext.GetResourceAssemblyFullName(assemblyId); });
            return result;
        }

        /// <summary>
        /// Only the call that creates the task is dispatched. The task is returned unchanged, and
        /// awaiting it happens wherever the caller awaits.
        /// </summary>
        public Task<EstRowDataCollection> GetResourceRootNodeCollection(bool isItems, string sortOrder = "")
        {
            Task<EstRowDataCollection> result = null;
            _dispatcher.Invoke(() => { result = _estimateContext.GetResourceRootNodeCollection(isItems, sortOrder); });
            return result;
        }

        /// <summary>
        /// With two optional-string overloads, a call such as GetResourceRootNodeCollection(true,
        /// "x") binds to the previous overload with "x" as sortOrder. C# prefers the candidate that
        /// needs no default filled in, so reaching this overload with two arguments requires naming
        /// searchText.
        /// </summary>
        public Task<EstRowDataCollection> GetResourceRootNodeCollection(bool isItems, string searchText, string sortOrder = "")
        {
            Task<EstRowDataCollection> result = null;
            _dispatcher.Invoke(() => { result = _estimateContext.GetResourceRootNodeCollection(isItems, searchText, sortOrder); });
            return result;
        }

        /// <summary>
        ///     Gets Resource xml/schema for a given resource
        /// </summary>
        public string GetResourceStream(string assemblyId, bool isItem)
        {
            var result = string.Empty;
            // Returns the inner context's text for one resource or item, chosen by assemblyId and
            // isItem.
            _dispatcher.Invoke(() => { result = _estimateContext.GetResourceStream(assemblyId, isItem); });
            return result;
        }

        /// <summary>
        ///     Returns the resource variable stream
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="codeSuffix">code suffix</param>
        public string GetResourceVariableStream(List<string> resourceIdCollection, bool isItem, string name, string codeSuffix = "")
        {
            string result = string.Empty;
            // codeSuffix defaults to "" here and is always forwarded. The list is passed by
            // reference, with no copy made by the wrapper.
            _dispatcher.Invoke(() => { result = _estimateContext.GetResourceVariableStream(resourceIdCollection, isItem, name, codeSuffix); });
            return result;
        }

        /// <summary>
        ///     Get a collection of variables (PV) for a given resource
        /// </summary>
        /// <param name="isItem">true if the PV's are for item else for resource</param>
        /// <returns>Collection of resource variables</returns>
        public ICollection<EstResVariable> GetResourceVariableCollection(bool isItem, string resourceId)
        {
            ICollection<EstResVariable> result = null;
            // Selects variables by item-or-resource flag and resource id, while the next overload
            // selects them by pass index alone.
            _dispatcher.Invoke(() => { result = _estimateContext.GetResourceVariableCollection(isItem, resourceId); });
            return result;
        }

        public ICollection<EstResVariable> GetResourceVariableCollection(int passIndex)
        {
            ICollection<EstResVariable> result = null;
            // Same dispatcher pattern keyed by passIndex. A null result means the inner call did
            // not assign the local.
            _dispatcher.Invoke(() => { result = _estimateContext.GetResourceVariableCollection(passIndex); });
            return result;
        }

        /// <summary>
        ///     Get a collection of variables (PV-1) across all passes for a given pass
        /// </summary>
        /// <returns>Collection of resource variables</returns>
        public ICollection<EstResVariable> GetAllResourceVariableCollection()
        {
            ICollection<EstResVariable> result = null;
            // Takes no arguments and returns the inner collection reference unchanged.
            _dispatcher.Invoke(() => { result = _estimateContext.GetAllResourceVariableCollection(); });
            return result;
        }

        public void ActivateResourceSearch()
        {
            // Opens the resource search. CloseResourceSearch below forwards the matching call, and
            // the wrapper does not track whether a search is active.
            _dispatcher.Invoke(() => { _estimateContext.ActivateResourceSearch(); });
        }

        public void CloseResourceSearch()
        {
            _dispatcher.Invoke(() => { _estimateContext.CloseResourceSearch(); });
        }

        public bool IsActive()
        {
            var result = false;
            _dispatcher.Invoke(() => { result = _estimateContext.IsActive(); });
            return result;
        }

        public bool IsAssemblyTakeoffSupported()
        {
            var result = false;
            _dispatcher.Invoke(() => { result = _estimateContext.IsAssemblyTakeoffSupported(); });

            return result;
        }

        public bool CanEditItem(int rowId)
        {
            var result = false;
            // rowId is forwarded unchanged and the check is made by the inner context.
            _dispatcher.Invoke(() => { result = _estimateContext.CanEditItem(rowId); });
            return result;
        }

        /// <summary>
        ///     Verifies a given resource ID is valid for the item or resource
        /// </summary>
        /// <param name="estResId">Resource or item ID</param>
        /// <param name="isItem">True if resource ID is item</param>
        /// <returns>True if the ID is valid</returns>
        public bool IsResourceAvailable(string estResId, bool isItem)
        {
            var result = false;
            _dispatcher.Invoke(() => { result = _estimateContext.IsResourceAvailable(estResId, isItem); });
            return result;
        }

        /// <summary>
        /// Two out values are relayed through separate locals, errorAtSource and
        /// editConnectionAtSource, because neither out parameter can be captured by the lambda.
        /// </summary>
        public bool Load(string projectId, out string error, out bool editConnection)
        {
            var result = false;
            var errorAtSource = string.Empty;
            var editConnectionAtSource = false;
            _dispatcher.Invoke(() => { result = _estimateContext.Load(projectId, out errorAtSource, out editConnectionAtSource); });
            // The out parameters are assigned only after Invoke returns, each from its own local.
            editConnection = editConnectionAtSource;
            error = errorAtSource;
            return result;
        }

        /// <summary>
        /// Same as the overload above but without a projectId, leaving the choice of project to the
        /// inner context.
        /// </summary>
        public bool Load(out string error, out bool editConnection)
        {
            var result = false;
            var errorAtSource = string.Empty;
            var editConnectionAtSource = false;
            _dispatcher.Invoke(() => { result = _estimateContext.Load(out errorAtSource, out editConnectionAtSource); });
            editConnection = editConnectionAtSource;
            error = errorAtSource;
            return result;
        }

        /// <summary>
        /// context is forwarded as the string given, and the error is copied out after the
        /// dispatcher call.
        /// </summary>
        public bool LoadAssignment(bool isItem, string context, out string error)
        {
            var result = false;
            var errorAtSource = string.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.LoadAssignment(isItem, context, out errorAtSource); });
            error = errorAtSource;
            return result;
        }

        /// <summary>
        ///     Saves a given assembly name to estimate mapping
        /// </summary>
        /// <param name="assemblyId">assembly IDd</param>
        /// <param name="description">assembly description</param>
        /// <returns>Full name of the assembly</returns>
        public string SaveCurrentAssemblyName(string assemblyId, string description)
        {
            var result = string.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.SaveCurrentAssemblyName(assemblyId, description); });
            return result;
        }

        /// <summary>
        ///     Sets a value (RUV) for the item.
        /// </summary>
        /// <param name="rowIndex">Row of the item (EstMap)</param>
        /// <param name="variableName">Variable name</param>
        /// <param name="variableValue">Value to be set</param>
        /// <param name="error">Error message if any</param>
        /// <returns>true if variable set successfully, false otherwise</returns>
        public bool SetItemVariableValue(int rowIndex, string variableName, string variableValue, out string error)
        {
            var result = false;
            var errorAtSource = string.Empty;
            // rowIndex, the name and the value are passed through without validation. The inner
            // context alone decides success and the error text.
            _dispatcher.Invoke(() => { result = _estimateContext.SetItemVariableValue(rowIndex, variableName, variableValue, out errorAtSource); });
            error = errorAtSource;
            return result;
        }

        /// <summary>
        /// The single-variable overload passes evaluateVariables through. The collection overload
        /// below has no such flag and returns a PassVariableUpdateResult instead.
        /// </summary>
        public UpdateVariableResult SetResourceVariableValue(ModifiedVariableInput modifiedVariable, int passIndex, bool evaluateVariables)
        {
            UpdateVariableResult result = null;
            var assemblyPath = string.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.SetResourceVariableValue(modifiedVariable, passIndex, evaluateVariables); });

            return result;
        }

        public PassVariableUpdateResult SetResourceVariableValue(ModifiedVariableInputCollection modifiedVariables, int passIndex)
        {
            PassVariableUpdateResult result = null;
            var assemblyPath = string.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.SetResourceVariableValue(modifiedVariables, passIndex); });
            return result;
        }

        public void SetTakeoffSourceDetails(string assignmentId, string bridgeId, string fileExtension, string description)
        {
            // Forwards the four takeoff source details in one dispatcher call and returns nothing.
            _dispatcher.Invoke(() => { _estimateContext.SetTakeoffSourceDetails(assignmentId, bridgeId, fileExtension, description); });
        }

        public void StreamIn(RStrmIn reader)
        {
            // The reader is handed to the inner context during the dispatcher call. Its position
            // afterwards depends on what the inner context read.
            _dispatcher.Invoke(() => { _estimateContext.StreamIn(reader); });
        }

        public void StreamOut(RStrmOut writer)
        {
            // The writer is handed to the inner context during the dispatcher call. The caller
            // keeps ownership of it afterwards.
            _dispatcher.Invoke(() => { _estimateContext.StreamOut(writer); });
        }

        public AssignmentResult Takeoff()
        {
            AssignmentResult result = null;
            // result stays null unless the inner Takeoff assigns it.
            _dispatcher.Invoke(() => { result = _estimateContext.Takeoff(); });
            return result;
        }

        public bool SubstituteItem(int itemIndex, string resourceId)
        {
            var result = false;
            _dispatcher.Invoke(() => { result = _estimateContext.SubstituteItem(itemIndex, resourceId); });
            return result;
        }

        public bool Reconnect()
        {
            var result = false;
            // Forwards the reconnect request and returns false if the inner call never assigned
            // the local.
            _dispatcher.Invoke(() => { result = _estimateContext.Reconnect(); });
            return result;
        }

        /// <summary>
        ///     Returns the resource or item WBS field names from the database.
        /// </summary>
        /// <returns>List of WBS field names</returns>
        public List<string> GetWbsFieldNames()
        {
            List<string> result = null;
            // The list reference comes back as returned by the inner context.
            _dispatcher.Invoke(() => { result = _estimateContext.GetWbsFieldNames(); });
            return result;
        }

        /// <summary>
        ///     Gets a list of available resource sorting options (as names) for resources or item
        /// </summary>
        public List<string> GetResourceSortOptions(bool isItem)
        {
            List<string> result = null;
            // isItem picks item or resource sort options in the inner context. The returned names
            // can be passed as sortOrder to GetResourceRootNodeCollection.
            _dispatcher.Invoke(() => { result = _estimateContext.GetResourceSortOptions(isItem); });
            return result;
        }

        /// <summary>
        ///     Determine if the estimate has any item added during first pass
        /// </summary>
        /// <returns>returns true if first pass contains takeoff Items else false</returns>
        public bool IsAnyItemAddedInFirstPass()
        {
            var result = false;
            _dispatcher.Invoke(() => { result = _estimateContext.IsAnyItemAddedInFirstPass(); });
            return result;
        }

        public Task<string> ImportEstimate(string filePath, EstimateBackupConfig backupConfig)
        {
            // Called straight on the inner context on the caller's thread, without the dispatcher,
            // and its task is returned unchanged.
            return _estimateContext.ImportEstimate(filePath, backupConfig);
        }

        public void CleanupAssignmentReference(IEnumerable<string> projectIdCollection)
        {
            // Also calls the inner context directly on the caller's thread, with no dispatcher
            // call.
            _estimateContext.CleanupAssignmentReference(projectIdCollection);
        }

        public void UpdateAssignmentReference(Dictionary<string, string> attachments)
        {
            // Direct call on the caller's thread like CleanupAssignmentReference. The dictionary
            // is passed by reference.
            _estimateContext.UpdateAssignmentReference(attachments);
        }

        public void ExportEstimate(string filePath, string estimateId)
        {
            // Dispatched, unlike ImportEstimate above, and returns nothing.
            _dispatcher.Invoke(() => { _estimateContext.ExportEstimate(filePath, estimateId); });
        }

        public bool EstimateExists(string estimateName)
        {
            var result = false;
            // The name-only overload. The next overload adds a branchId and is dispatched the same
            // way.
            _dispatcher.Invoke(() => { result = _estimateContext.EstimateExists(estimateName); });
            return result;
        }

        /// <inheritdoc />
        public bool EstimateExists(string estimateName, string branchId)
        {
            var result = false;
            _dispatcher.Invoke(() => { result = _estimateContext.EstimateExists(estimateName, branchId); });
            return result;
        }

        public EstimateBackupConfig GetBackupConfiguration(string estimateId)
        {
            EstimateBackupConfig result = null;
            // estimateId is forwarded unchanged. The local is null until the inner call assigns
            // it.
            _dispatcher.Invoke(() => { result = _estimateContext.GetBackupConfiguration(estimateId); });
            return result;
        }

        public EstimateBackupConfigWindow GetBackupConfigurationWindow(IEnumerable<string> estimateProjectIdCollections)
        {
            EstimateBackupConfigWindow result = null;
            // Only fetching the returned object goes through the dispatcher. Any later use of it
            // by the caller is outside this wrapper.
            _dispatcher.Invoke(() => { result = _estimateContext.GetBackupConfigurationWindow(estimateProjectIdCollections); });
            return result;
        }

        public EstimateMergeConfigWindow GetMergeConfigurationWindow(IEnumerable<string> estimateProjectIdCollection)
        {
            EstimateMergeConfigWindow result = null;
            _dispatcher.Invoke(() => { result = _estimateContext.GetMergeConfigurationWindow(estimateProjectIdCollection); });
            return result;
        }

        public EstimateBackupConfig ReadBackupStream(RStrmIn reader)
        {
            EstimateBackupConfig result = null;
            // The reader is used by the inner context during the dispatcher call, as in StreamIn.
            _dispatcher.Invoke(() => { result = _estimateContext.ReadBackupStream(reader); });
            return result;
        }

        public RestoreConfigWindow GetRestoreConfigurationWindow(IEnumerable<EstimateBackupConfig> backupConfigCollection)
        {
            RestoreConfigWindow result = null;
            _dispatcher.Invoke(() => { result = _estimateContext.GetRestoreConfigurationWindow(backupConfigCollection); });
            return result;
        }

        public RestoreParametersConfigWindow GetRestoreParamatersConfigurationWindow(IEnumerable<EstimateBackupConfig> backupConfigCollection)
        {
            RestoreParametersConfigWindow result = null;
            _dispatcher.Invoke(() => { result = _estimateContext.GetRestoreParamatersConfigurationWindow(backupConfigCollection); });
            return result;
        }

        public bool CanSupportBackup(out string error)
        {
            var result = false;
            // error is set here and then overwritten from errorDescription once Invoke returns.
            error = string.Empty;
            var errorDescription = string.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.CanSupportBackup(out errorDescription); });
            error = errorDescription;
            return result;
        }

        public string GetStandardDatabaseName(string estimateId)
        {
            var result = string.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.GetStandardDatabaseName(estimateId); });
            return result;
        }

        public string GetEstimateProjectId()
        {
            var result = string.Empty;
            // The getter and SetEstimateProjectId below are separate dispatcher calls. The wrapper
            // stores no copy of the id.
            _dispatcher.Invoke(() => { result = _estimateContext.GetEstimateProjectId(); });
            return result;
        }

        public void SetEstimateProjectId(string estimateId)
        {
            _dispatcher.Invoke(() => { _estimateContext.SetEstimateProjectId(estimateId); });
        }

        public bool CanAccessEstimate(string estimateId, out string error)
        {
            var result = false;
            // Same sequence as CanSupportBackup: error is set early, then replaced from
            // errorAtSource after the dispatcher call.
            error = string.Empty;
            var errorAtSource = string.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.CanAccessEstimate(estimateId, out errorAtSource); });
            error = errorAtSource;
            return result;
        }

        public string GetEstimateProjectName()
        {
            var result = string.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.GetEstimateProjectName(); });
            return result;
        }

        public EstResourceItem GetResourceItem(string assemblyId)
        {
            EstResourceItem result = null;
            // Looks up an item by assemblyId. The description lookup below takes an estItemId
            // instead.
            _dispatcher.Invoke(() => { result = _estimateContext.GetResourceItem(assemblyId); });
            return result;
        }

        public string GetResourceItemDescription(string estItemId)
        {
            var result = string.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.GetResourceItemDescription(estItemId); });
            return result;
        }

        public UpdateVariableResult SavePassVariableCollection(int passIndex,
            List<ModifiedVariableInput> variableCollection)
        {
            UpdateVariableResult result = null;
            var assemblyPath = string.Empty;
            // Passes the pass index and the list of modified variables in one dispatcher call and
            // returns the inner result.
            _dispatcher.Invoke(() => { result = _estimateContext.SavePassVariableCollection(passIndex, variableCollection); });
            return result;
        }

        public string MergeEstimates(List<string> estimateProjectIdCollection, object mergeConfig)
        {
            var estimateProjectId = string.Empty;
            // mergeConfig is typed object and forwarded as is. The returned project id is the only
            // result, and CanMergeEstimate and the PatchAssignmentContext methods are not called
            // in any set order by this wrapper.
            _dispatcher.Invoke(() => { estimateProjectId = _estimateContext.MergeEstimates(estimateProjectIdCollection, mergeConfig); });
            return estimateProjectId;
        }

        public void DeleteEstimate(string estimateId)
        {
            _dispatcher.Invoke(() => { _estimateContext.DeleteEstimate(estimateId); });
        }

        public bool CanMergeEstimate(string estimateId, out string error)
        {
            var result = false;
            error = string.Empty;
            var errorAtSource = string.Empty;
            // Follows the same out-error sequence as CanAccessEstimate.
            _dispatcher.Invoke(() => { result = _estimateContext.CanMergeEstimate(estimateId, out errorAtSource); });
            error = errorAtSource;
            return result;
        }

        public AssignmentResult PatchAssignmentContextBeforeMerge(string context, bool isItem)
        {
            AssignmentResult result = null;
            // The before- and after-merge patch methods are independent dispatcher calls taking
            // the same context and isItem arguments.
            _dispatcher.Invoke(() => { result = _estimateContext.PatchAssignmentContextBeforeMerge(context, isItem); });
            return result;
        }

        public AssignmentResult PatchAssignmentContextAfterMerge(string context, bool isItem)
        {
            AssignmentResult result = null;
            _dispatcher.Invoke(() => { result = _estimateContext.PatchAssignmentContextAfterMerge(context, isItem); });
            return result;
        }

        public string GetResourceDefaultNotes(string resourceId, bool isItem)
        {
            string result = null;
            // Returns null if the inner call did not assign the local.
            _dispatcher.Invoke(() => { result = _estimateContext.GetResourceDefaultNotes(resourceId, isItem); });
            return result;
        }

        public Task<CurrentEstimateInfo> GetEstimateInfo()
        {
            Task<CurrentEstimateInfo> result = null;
            // As with the other Task-returning members, only creating the task is dispatched.
            _dispatcher.Invoke(() => { result = _estimateContext.GetEstimateInfo(); });
            return result;
        }

        public EstimateLockInfo InitiateBulkTakeoffMode()
        {
            EstimateLockInfo result = null;
            // The wrapper keeps no copy of the returned lock info, so the caller must hold it to
            // pass to EndBulkTakeoffMode.
            _dispatcher.Invoke(() => { result = _estimateContext.InitiateBulkTakeoffMode(); });
            return result;
        }

        public void EndBulkTakeoffMode(EstimateLockInfo estimateLockInfo)
        {
            // Forwards the lock info the caller received from InitiateBulkTakeoffMode.
            _dispatcher.Invoke(() => { _estimateContext.EndBulkTakeoffMode(estimateLockInfo); });
        }

        public void OpenEstimateInParallel(Action<string> reportStatus, out string error)
        {
            var errorAtSource = string.Empty;
            // reportStatus is passed through unwrapped and error is copied out after Invoke, as in
            // Close.
            _dispatcher.Invoke(() => { _estimateContext.OpenEstimateInParallel(reportStatus, out errorAtSource); });
            error = errorAtSource;
        }

        public void CloseProgressWindow(Guid tabGuid)
        {
            _dispatcher.Invoke(() => { _estimateContext.CloseProgressWindow(tabGuid); });
        }

        public Guid OpenProgressWindow(EstimateProgressWindow options)
        {
            // Guid.Empty is only the starting value of the local. The returned id is what
            // CloseProgressWindow and UpdateProgressWindow take.
            var result = Guid.Empty;
            _dispatcher.Invoke(() => { result = _estimateContext.OpenProgressWindow(options); });
            return result;
        }

        public void UpdateProgressWindow(Guid tabId, EstimateProgressWindow options)
        {
            // Updates the window identified by tabId with the given options, in one dispatcher
            // call.
            _dispatcher.Invoke(() => { _estimateContext.UpdateProgressWindow(tabId, options); });
        }

        public bool CanSupportSageParallelRun()
        {
            var result = false;
            _dispatcher.Invoke(() => { result = _estimateContext.CanSupportSageParallelRun(); });
            return result;
        }

        public ICollection<SageTkoAssignment> GetAllTkoAssignments(string tkoSystemId)
        {
            ICollection<SageTkoAssignment> result = null;
            // tkoSystemId is forwarded unchanged, and the collection reference is returned as
            // given.
            _dispatcher.Invoke(() => { result = _estimateContext.GetAllTkoAssignments(tkoSystemId); });
            return result;
        }

        public bool CanSupportTakeoffIntegration()
        {
            var result = false;
            _dispatcher.Invoke(() => { result = _estimateContext.CanSupportTakeoffIntegration(); });
            return result;
        }

        public ICollection<string> GetAllBridgeProjects()
        {
            ICollection<string> result = null;
            // Returns the inner collection reference, or null if the inner call did not assign it.
            _dispatcher.Invoke(() => { result = _estimateContext.GetAllBridgeProjects(); });
            return result;
        }

        #region Class Members

        /// <summary>
        /// The wrapped context. Dispatched members reach it from inside lambdas, and the three
        /// direct members reach it from the caller's thread.
        /// </summary>
        private readonly IEstimateContext
            _estimateContext;

        /// <summary>
        /// Created once in the constructor from Application.Current.Dispatcher. Every dispatched
        /// member goes through its Invoke.
        /// </summary>
        private readonly IContext _dispatcher;

        #endregion
    }
}
