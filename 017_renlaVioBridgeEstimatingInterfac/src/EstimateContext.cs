using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using renlaVio.Domain;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Base class that each estimating engine derives from; it is exported through
    /// ExportEstimatingEngineAttribute and supplies defaults so an engine overrides only what it
    /// supports.
    /// </summary>
    public abstract class EstimateContext : IEstimateContext, IRStreamable
    {
        public string Notes { get; set; }
        /// <summary>
        /// This property determines whether to use default items as given
        /// in the assembly without prompting the user to remove/add items
        /// when selection of items at takeoff is not supported by the estimating system.
        /// </summary>
        public bool UseDefaultForSelectAtTakeoffItems { get; set; }

        #region Properties
        /// <summary>
        /// Gets a value indicating whether the estimating system supports <see cref="WriteZeroQuantityItems"/> 
        /// property.
        /// The return value will not be relevant when the <see cref="WriteZeroQuantityItems"/> returns null.
        /// Virtual member with default value as null.
        /// </summary>
        public virtual bool? WriteZeroQuantityItems { get { return null; } }
        public virtual bool CanEditAssignments { get { return true; } }
        public virtual bool CanQueryAllWbsCodes { get { return false; } }
        public virtual bool CanAddItemsDuringAssemblyTakeoff { get { return false; } }
        public virtual bool CanSubmitSelectAtTakeoffAssembliesInFullAutoMode { get { return false; } }
        #endregion

        public virtual bool HasSelectAtTakeoffItems()
        {
            return false;
        }

        /// <summary>
        /// Only one notification handler is kept; registering again replaces the previous one, and
        /// passing null silences notifications.
        /// </summary>
        public void RegisterNotification(Action<string> handler)
        {
            _handler = handler;
        }

        /// <summary>
        /// Null or empty messages are dropped, and nothing happens when no handler has been
        /// registered.
        /// </summary>
        protected void Notify(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                _handler?.Invoke(message);
            }
        }


        /// <summary>
        /// Registers a listener to add dependent items passed as parameter with the 
        /// specific pass, if exists, to the estimating system.
        /// This will be invoked for an assembly.
        /// </summary>
        /// <param name="handler">Function to add dependent items</param>
        public void RegisterResourceItemUpdateListener(Action<string> handler)
        {
            // Like the notification handler, a later registration replaces the earlier listener
            // instead of adding to it.
            _itemUpdateListener = handler;
        }

        /// <summary>
        /// Invokes registered resource item update listener, if any, to process <paramref name="parentResourceId"/>
        /// provided that the id is not null or empty.
        /// </summary>
        /// <param name="parentResourceId">Resource id to be processed as single item.</param>
        protected void NotifyItemUpdateEvent(string parentResourceId)
        {
            // An empty id is ignored, so the listener only ever receives a non-empty resource id.
            if (!string.IsNullOrEmpty(parentResourceId))
            {
                _itemUpdateListener?.Invoke(parentResourceId);
            }
        }
        /// <summary>
        /// Gets a value indicating whether there are any select at takeoff items in this estimate,
        /// This option is used to support the elimination of user prompt dialog box to choose items
        /// in case items lack selection support.
        /// </summary>
        public virtual bool HasSelectAtTakeoffItems(out bool hasDefaultItemsSpecified)
        {
            hasDefaultItemsSpecified = false;
            return false;
        }

        /// <summary>
        /// When overriden in the derived class, Gets a value indicating whether there are any select-at-takeoff 
        /// items in the assembly identified by <paramref name="assemblyId"/>, and
        /// whether default check boxes are chosen to create resulting estimating line items in takeoff when executed.
        /// </summary>
        /// <param name="assemblyId">Assembly identifier.</param>
        /// <param name="hasDefaultItemsSpecified">
        /// On success, it is set to true to indicate that default items are chosen, else it will be set to false.
        /// </param>
        public virtual bool HasSelectAtTakeoffItems(string assemblyId, out bool hasDefaultItemsSpecified)
        {
            hasDefaultItemsSpecified = false;
            return false;
        }

        

        #region Protected methods
        protected EstimateContext()
        {
        }
        #endregion

        #region Public methods shared by all engines
        /// <summary>
        /// Gets a value indicating whether the add/remove of resource items during takeoff
        /// is supported in the estimating system. 
        /// </summary>
        /// <value>
        /// True if the item selection is supported, otherwise false.
        /// Virtual instance member with default implementation set to returns false.
        /// </value>
        public virtual bool CanSelectItemsAtTakeoff
        {
            get { return false; }
        }

        /// <summary>
        /// Checks the availability of the estimate identified by id <paramref name="estimateId"/> in the DB to
        /// determine whether it is in use or have obsolete or unsupported version of schema.
        /// This method overload doesn't validate whether the estimate is locked in the estimate DB.
        /// </summary>
        /// <param name="estimateId">
        /// The id of the estimate to check.
        /// </param>
        /// <param name="error">
        /// On return, set to a non-null string detailing the reason for the restriction.
        /// </param>
        /// <returns>
        /// True when the estimate <paramref name="estimateId"/> is accessible, else false.
        /// </returns>
        public virtual bool CanAccessEstimate(string estimateId, out string error)
        {
            // Engines that are asked about access must override this; the base gives no answer and
            // throws.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Indicates if assembly takeoff is supported for the current context.
        /// Implementation defaults to true.
        /// </summary>
        /// <returns>True if assembly takeoff is supported, false otherwise.</returns>
        public virtual bool IsAssemblyTakeoffSupported()
        {
            return true;
        }

        /// <summary>
        /// Determines if a new pass can be added in the loaded estimate.
        /// Implementation defaults to true.
        /// </summary>
        /// <param name="error">Specific reason why a pass cannot be added</param>
        /// <returns>True if a pass can be added, false otherwise.</returns>
        public virtual bool CanAddPass(out string error)
        {
            error = string.Empty;
            return true;
        }

        public virtual void Close(Action<string> reportStatus, bool openEstimateAtSource, out string error)
        {
            error = string.Empty;
        }

        /// <summary>
        /// Builds the extension definition text for one assembly (isItem false) or one line item
        /// (isItem true), with one Chk or Num entry per variable definition.
        /// </summary>
        public string GetResourceStream(string resourceId, bool isItem)
        {
            // Names written so far, compared case-insensitively, so that no two variables in one
            // stream share a name.
            List<string> variableCollection = new List<string>();

            if (!isItem)
            {
                var assembly = GetResourceAssembly(resourceId);
                RStringWriter writer = new RStringWriter();
                writer.ObjectBegin("StdExt");
                writer.WriteString("Base", "Fmla");
                // Description is trimmed, so a null description on the assembly throws here.
                writer.WriteString("Desc", assembly.Description.Trim());
                
                writer.WriteString("ID", "1");
                writer.ObjectBegin("Var");
                writer.WriteString("UomLn", "LFt");
                writer.WriteBoolean("CalcByGrp", false);
                // A new Guid is made on every call, so calling twice for the same resource gives
                // different text.
                writer.WriteString("Guid", Guid.NewGuid().ToString().ToUpperInvariant());
                
                
                foreach (var variable in assembly.VariableDefinition)
                {
                    // The raw name is kept as the visible description, while the formatted name
                    // becomes the identifier.
                    string variableDescription = variable.Name;
                    // This writes the formatted name back onto the variable definition object
                    // itself, not a copy made here.
                    variable.Name = FormatExtensionVariableName(variable.Name);
                    string updatedValue = variable.Name;

                    //NOTE: This loop (and if part within) adds 1 as a suffix, so the variable name can be units as unit1 
                    //to resolve conflict with either a list item or a checkbox
                    if (variableCollection.Count(a => string.Equals(a, variable.Name, StringComparison.InvariantCultureIgnoreCase)) != 0)
                    {
                        int index = 1;
                        variable.Name = string.Format("{0}{1}", updatedValue, index);
                        while (variableCollection.Any(a => string.Equals(a, variable.Name, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            index += 1;
                            variable.Name = string.Format("{0}{1}", updatedValue, index);
                        }
                    }

                    //Add the new variable
                    variableCollection.Add(variable.Name);
                    //Write it to return value
                    bool isCheckBox = variable.Type == RVar.VarType.Bool;
                    writer.ObjectBegin(isCheckBox ? "Chk" : "Num");
                    writer.WriteString("Desc", variableDescription);
                    writer.WriteString("Name", variable.Name);
                    writer.WriteString("Notes", variable.Help);
                    writer.WriteBoolean("Hide", false);
                    writer.WriteBoolean("Req", false);
                    if (isCheckBox)
                    {
                        writer.WriteBoolean("Dflt", variable.Value.GetBoolean());
                    }
                    else
                    {
                        writer.WriteString("Uom", variable.Uom);
                        // The decimal count is fixed at 3, which matches the "#.###" format used
                        // for Dflt, Min and Max below.
                        writer.WriteInteger("Dec", 3);
                        // Dflt, Min and Max are written only when the value is a double; any other
                        // type leaves that field out.
                        if (variable.Value.Type == RVar.VarType.Double)
                        {
                            var doubleValue = variable.Value.GetDouble();
                            // "#.###" rounds to three decimals and drops trailing zeros, e.g. 2.50
                            // gives "2.5"; zero gives an empty string because the pattern has no
                            // required digit.
                            string value = doubleValue.ToString("#.###");
                            writer.WriteString("Dflt", value);
                        }
                        if (variable.MinValue.Type == RVar.VarType.Double)
                        {
                            var doubleValue = variable.MinValue.GetDouble();
                            string value = doubleValue.ToString("#.###");
                            writer.WriteString("Min", value);
                        }
                        if (variable.MaxValue.Type == RVar.VarType.Double)
                        {
                            var doubleValue = variable.MaxValue.GetDouble();
                            string value = doubleValue.ToString("#.###");
                            writer.WriteString("Max", value);
                        }
                    }
                    writer.ObjectEnd();
                }
                // The first close ends the "Var" object and the second ends "StdExt"; removing
                // either leaves the text unbalanced.
                writer.ObjectEnd();
                writer.ObjectEnd();
                return writer.GetText();
            }
            else
            {
                // Same layout as the assembly branch, but the source is the line item; any change
                // to one branch has to be made in the other as well.
                var resourceItem = GetResourceItem(resourceId);
                RStringWriter writer = new RStringWriter();
                writer.ObjectBegin("StdExt");
                writer.WriteString("Base", "Fmla");
                writer.WriteString("Desc", resourceItem.Description.Trim());
                
                writer.WriteString("ID", "1");
                writer.ObjectBegin("Var");
                writer.WriteString("UomLn", "LFt");
                writer.WriteBoolean("CalcByGrp", false);
                writer.WriteString("Guid", Guid.NewGuid().ToString().ToUpperInvariant());
                

                foreach (var variable in resourceItem.VariableDefinition)
                {
                    string variableDescription = variable.Name;
                    variable.Name = FormatExtensionVariableName(variable.Name);
                    string updatedValue = variable.Name;

                    //NOTE: This loop (and if part within) adds 1 as a suffix, so the variable name can be units as unit1 
                    //to resolve conflict with either a list item or a checkbox
                    if (variableCollection.Count(a => string.Equals(a, variable.Name, StringComparison.InvariantCultureIgnoreCase)) != 0)
                    {
                        int index = 1;
                        variable.Name = string.Format("{0}{1}", updatedValue, index);
                        while (variableCollection.Any(a => string.Equals(a, variable.Name, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            index += 1;
                            variable.Name = string.Format("{0}{1}", updatedValue, index);
                        }
                    }

                    //Add the new variable
                    variableCollection.Add(variable.Name);
                    //Write it to return value
                    bool isCheckBox = variable.Type == RVar.VarType.Bool;
                    writer.ObjectBegin(isCheckBox ? "Chk" : "Num");
                    writer.WriteString("Desc", variableDescription);
                    writer.WriteString("Name", variable.Name);
                    writer.WriteString("Notes", variable.Help);
                    writer.WriteBoolean("Hide", false);
                    writer.WriteBoolean("Req", false);
                    if (isCheckBox)
                    {
                        writer.WriteBoolean("Dflt", variable.Value.GetBoolean());
                    }
                    else
                    {
                        writer.WriteString("Uom", variable.Uom);
                        writer.WriteInteger("Dec", 3);
                        if (variable.Value.Type == RVar.VarType.Double)
                        {
                            var doubleValue = variable.Value.GetDouble();
                            string value = doubleValue.ToString("#.###");
                            writer.WriteString("Dflt", value);
                        }
                        if (variable.MinValue.Type == RVar.VarType.Double)
                        {
                            var doubleValue = variable.MinValue.GetDouble();
                            string value = doubleValue.ToString("#.###");
                            writer.WriteString("Min", value);
                        }
                        if (variable.MaxValue.Type == RVar.VarType.Double)
                        {
                            var doubleValue = variable.MaxValue.GetDouble();
                            string value = doubleValue.ToString("#.###");
                            writer.WriteString("Max", value);
                        }
                    }
                    writer.ObjectEnd();
                }
                writer.ObjectEnd();
                writer.ObjectEnd();
                return writer.GetText();
            }
        }

        /// <summary>
        /// Only the first id in the collection is used, because both branches return from inside
        /// the loop; an empty collection throws.
        /// </summary>
        public string GetResourceVariableStream(List<string> resourceIdCollection, bool isItem, string name, string codeSuffix = "")
        {
            foreach (var resourceId in resourceIdCollection)
            {
                var variableCollection = new List<string>();
                if (!isItem)
                {
                    var assembly = GetResourceAssembly(resourceId);
                    RStringWriter writer = new RStringWriter();
                    writer.ObjectBegin("StdExt");
                    writer.WriteString("Base", "Fmla");
                    
                    // The description is the id, the suffix, six spaces and then the name; a
                    // two-character suffix drops to five spaces, e.g. "A12" + "XY" + 5 spaces +
                    // name.
                    string description = string.Format("{0}{1}      {2}", assembly.Id, codeSuffix, name);
                    if (codeSuffix.Length == 2)
                    {
                        description = string.Format("{0}{1}     {2}", assembly.Id, codeSuffix, name);
                    }
                    writer.WriteString("Desc", description);
                    
                    writer.WriteString("ID", "1");
                    writer.ObjectBegin("Var");
                    writer.WriteString("UomLn", "LFt");
                    writer.WriteBoolean("CalcByGrp", false);
                    writer.WriteString("Guid", Guid.NewGuid().ToString().ToUpperInvariant());
                    writer.ObjectEnd();
                    writer.ObjectEnd();
                    return writer.GetText();
                }
                else
                {
                    var resourceItem = GetResourceItem(resourceId);
                    RStringWriter writer = new RStringWriter();
                    writer.ObjectBegin("StdExt");
                    writer.WriteString("Base", "Fmla");
                    
                    // For items the code is made of the phase code and the item code joined by an
                    // underscore, e.g. "03_100".
                    string description = string.Format("{0}_{1}{2}      {3}", resourceItem.PhaseCode, resourceItem.ItemCode, codeSuffix, name);
                    if (codeSuffix.Length == 2)
                    {
                        description = string.Format("{0}_{1}{2}     {3}", resourceItem.PhaseCode, resourceItem.ItemCode, codeSuffix, name);
                    }
                    writer.WriteString("Desc", description);
                    
                    writer.WriteString("ID", "1");
                    writer.ObjectBegin("Var");
                    writer.WriteString("UomLn", "LFt");
                    // The item branch sets CalcByGrp to true, while the assembly branch writes
                    // false.
                    writer.WriteBoolean("CalcByGrp", true);
                    
                    writer.WriteString("Guid", Guid.NewGuid().ToString().ToUpperInvariant());
                    writer.ObjectEnd();
                    writer.ObjectEnd();
                    return writer.GetText();
                }
            }
            throw new Exception("The variable is not found");
        }

        /// <summary>
        /// Gets a value indicating whether a line item, identified by its sequential number <paramref name="rowId"/>, 
        /// can be edited in takeoff.
        /// </summary>
        /// <param name="rowId">1-based ordered index of item.</param>
        /// <returns>Default Implementation returns false.</returns>
        public virtual bool CanEditItem(int rowId)
        {
            return false;
        }

        /// <summary>
        /// Opens the assembly or line item identified by piece of text <paramref name="context"/>.
        /// </summary>
        /// <param name="isItem">True when opening line item, else false when opening assembly.</param>
        /// <param name="context">Identifies the assembly or line item to open.</param>
        /// <param name="error">On success, it is set to null. On error, it is set to the error message.</param>
        /// <returns>Default Implementation throws System.NotImplementedException</returns>
        public virtual bool LoadAssignment(bool isItem, string context, out string error)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Set the bridgeId, fileExtension and description in teakoff source of estimate.
        /// These details will be saved in Tszki table of standard estimate database.
        /// </summary>
        public virtual void SetTakeoffSourceDetails(string assignmentId, string bridgeId, string fileExtension, string description)
        {
        }

        /// <summary>
        /// Substitutes an Item in the estimating system.
        /// </summary>
        /// <param name="itemIndex">One based index of the item to substitute.</param>
        /// <param name="resourceId">Item code to substitute.</param>
        /// <returns>True on success, false otherwise.</returns>
        public virtual bool SubstituteItem(int itemIndex, string resourceId)
        {
            return false;
        }

        /// <summary>
        /// Returns list of field names supported by the estimating system.
        /// Implementation returns empty list.
        /// </summary>
        /// <returns>Returns list of field names.</returns>
        public virtual List<string> GetWbsFieldNames ()
        {
            return new List<string>();
        }
        
        /// <summary>
        /// Returns list of resource sort options.
        /// Implementation returns empty list.
        /// </summary>
        /// <param name="isItem">Set to true when asking about sort options
        /// to sort items, otherwise set to false.</param>
        /// <returns>Returns list of resource sort options.</returns>
        public virtual List<string> GetResourceSortOptions(bool isItem)
        {
            return new List<string>();
        }

        public virtual EstimateBackupConfig GetBackupConfiguration(string estimateProjectId)
        {
            throw new NotImplementedException();
        }

        public virtual EstimateBackupConfigWindow GetBackupConfigurationWindow (IEnumerable<string> estimateProjectIdCollection)
        {
            throw new NotImplementedException();
        }

        public virtual EstimateMergeConfigWindow GetMergeConfigurationWindow(IEnumerable<string> estimateProjectIdCollection)
        {
            throw new NotImplementedException();
        }

        public virtual EstimateBackupConfig ReadBackupStream(RStrmIn reader)
        {
            throw new NotImplementedException();
        }

        public virtual RestoreConfigWindow GetRestoreConfigurationWindow(IEnumerable<EstimateBackupConfig> backupConfigCollection)
        {
            throw new NotImplementedException();
        }

        public virtual RestoreParametersConfigWindow GetRestoreParamatersConfigurationWindow(IEnumerable<EstimateBackupConfig> backupConfigCollection)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// By default backup is reported as unsupported, with an empty error text.
        /// </summary>
        public virtual bool CanSupportBackup(out string error)
        {
            error = string.Empty;
            return false;
        }

        /// <summary>
        /// Formats the variable name to remove spaces between consecutive words.
        /// Only Alphanumeric characters are included in the formatted string.
        /// </summary>
        /// <param name="input">The variable name.</param>
        /// <returns>
        /// The formatted string.
        /// </returns>
        /// <remarks>
        /// The formatted string cannot be EXACTLY count, length, area or perimiter.
        /// If platform has variables with these names, you need to override this method to handle special cases
        /// </remarks>
        public string FormatExtensionVariableName(string input)
        {
            // These reserved names are matched against the lowercased result, so "Area" becomes
            // "Area_".
            var defaultValuesCollection = new List<string> { "count", "area", "length", "perimeter" };
            if (string.IsNullOrEmpty(input))
            {
                // Null or empty input gives an empty string and is not checked against the
                // reserved names.
                return string.Empty;
            }
            // Runs of whitespace are collapsed and the ends trimmed, so leading spaces never cause
            // a capital letter.
            input = Regex.Replace(input, @"\s+", " ").Trim();
            StringBuilder sb = new StringBuilder();
            bool toUpper = false;
            foreach (char ch in input)
            {
                if (char.IsLetterOrDigit(ch))
                {
                    var c = ch;
                    if (toUpper)
                    {
                        c = char.ToUpper(c);
                        toUpper = false;
                    }
                    sb.Append(c);
                }
                else if (char.IsWhiteSpace(ch))
                {
                    toUpper = true;
                }
            }
            var result = sb.ToString();
            if (defaultValuesCollection.Contains(result.ToLower()))
            {
                result = String.Format("{0}_", result);
            }
            return result;
        }

        /// <summary>
        /// Saves the modified variables of the specified pass in the estimating system.
        /// </summary>
        /// <param name="passIndex">1-based pass identifier.</param>
        /// <param name="variableCollection">Collection of modified variables.</param>
        /// <returns>The result of the variable update.</returns>
        public virtual UpdateVariableResult SavePassVariableCollection(int passIndex, List<ModifiedVariableInput> variableCollection)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Null from the base means that no merge took place.
        /// </summary>
        public virtual string MergeEstimates(List<string> estimateProjectIdCollection, object mergeConfig)
        {
            return null;
        }

        public virtual void DeleteEstimate(string estimateId)
        {
        }

        #endregion

        #region Abstract and virtual methods

        /// <summary>
        /// Gets the name of the standard database of the estimating system.
        /// </summary>
        /// <param name="estimateId">Identifies the estimate/database to validate.</param>
        public abstract string GetStandardDatabaseName (string estimateId);

        // Pure virtual member with no body, needs to be overriden by derived class per integration
        public abstract bool IsInitialized { get; }

        // Pure virtual member with no body, needs to be overriden by derived class per integration
        public abstract bool FaultedState { get; }

        /// <summary>
        /// Stores projectId from
        /// Domain Attachment project context
        /// as an associating link for the Engine/Estimating system/database
        /// </summary>
        /// <param name="estimateId">Project Id from Attachment context</param>
        public abstract void SetEstimateProjectId(string estimateId);

        /// <summary>
        /// Returns the project Id stored in the estimating database.
        /// </summary>
        /// <returns>Returns the empty string when the estimate does not have association, 
        /// else returns its project id.
        /// </returns>
        public abstract string GetEstimateProjectId();

        /// <summary>
        /// Gets the name of the estimate associated with the estimate context.
        /// </summary>
        public abstract string GetEstimateProjectName();

        /// <summary>
        /// Gets the name and version of the loaded estimating system or
        /// just the application name when loaded data source context is legacy eb5.
        /// </summary>
        /// <returns>
        /// Application display name when <see cref="IsInitialized"/> is true, else null.
        /// </returns>
        public abstract string GetApplicationDisplayName(bool includeVersion = false);

        /// <summary>
        /// Activates the resource search window if the estimating system supports searching.
        /// </summary>
        public abstract void ActivateResourceSearch();

        /// <summary>
        /// Closes the resource search window if it is activated.
        /// </summary>
        public abstract void CloseResourceSearch();

        public abstract ItemResource AddOneTimeItem(EstRowData selectedResource, bool isItem, string phase, string description,
            string unit, double quantity, int passIndex, bool supressUI, out string error);
        public abstract bool AddItem(out string error);
        public abstract ItemResource AddAndSubstituteItem (string newItemCode, int itemIndex, out string error);
        public abstract string DeleteItem(int itemIndex);
        public abstract bool AddPass(out string error);
        public abstract EstMapping AddResource(string resourceId, int passIndex, bool isItem);
        public abstract void Clear();
        public abstract bool DeletePass(int passSequenceId);
        public abstract EstResourceAssembly GetResourceAssembly(string assemblyId);

        public abstract string GetResourceAssemblyName(string assemblyId);

        public abstract string GetResourceAssemblyFullName(string assemblyId);

        public abstract EstResourceItem GetResourceItem(string itemId);
        public abstract string GetResourceItemDescription(string itemId);
        public abstract string GetCurrentAssemblyName(out string error);
        public abstract string GetCurrentAssemblyFullName(out string error);
        public abstract EstResSchema GetItemDetailSchema();

        public abstract ICollection<EstMapItem> GetItems();

        public abstract ProjectSettings GetProjectSettingsWindow(OperationMode operationMode);

        public abstract Task<EstRowDataCollection> GetResourceRootNodeCollection(bool isItems, string sortOrder = "");

        public abstract Task<EstRowDataCollection> GetResourceRootNodeCollection(bool isItems, string searchText, string sortOrder = "");

        public abstract ICollection<EstResVariable> GetResourceVariableCollection(bool isItem, string resourceId);

        public abstract ICollection<EstResVariable> GetResourceVariableCollection(int passIndex);
        public abstract ICollection<EstResVariable> GetAllResourceVariableCollection();

        public abstract bool IsActive();

        public abstract bool IsResourceAvailable(string estResId, bool isItem);

        /// <summary>
        /// Reads the data from the standard database
        /// </summary> 
        /// <returns>True on success, else false with the error message set.</returns>
        public abstract bool Load(out string error, out bool editConnection);
        public abstract bool Load(string projectId, out string error, out bool editConnection);

        public abstract string SaveCurrentAssemblyName(string assemblyId, string description);

        public abstract bool SetItemVariableValue(int rowIndex, string variableName, string variableValue, out string error);

        /// <summary>
        /// Sets the actual construction quantity value of the specified variable owned by the specific pass.
        /// The varibale, if any, specified above the pass in the estimate is used as default value of the variable.
        /// </summary>
        /// <param name="modifiedVariable">Modified variable</param>
        /// <param name="passIndex">1-based Pass Id</param>

        public abstract UpdateVariableResult SetResourceVariableValue(ModifiedVariableInput modifiedVariable, int passIndex, bool evaluateVariables);

        /// <summary>
        /// Sets actual construction quantity value of their associated variables to the specified resource id passed as parameter.
        /// The varibale, if any, specified above the pass in the estimate is used as default value of the variable.
        /// Variables marked with flag <see cref="ModifiedVariableInfoCollection.IsTakeoffUnit"/> in the held collection
        /// are not added to the estimate when applicable - these variables are not part of the estimate resource collection.
        /// </summary>
        /// <param name="modifiedVariables">Identifies the resource, its variables, owner pass id and their values.</param>
        /// <returns>
        /// Returns an eumeration containing the modified variables.
        /// </returns>

        public abstract PassVariableUpdateResult SetResourceVariableValue(ModifiedVariableInputCollection modifiedVariables, int passIndex);

        public abstract void StreamIn (RStrmIn reader);

        public abstract void StreamOut(RStrmOut writer);

        public abstract AssignmentResult Takeoff ();
        public abstract bool Reconnect();

        /// <summary>
        /// Method to check if any item is added in first pass, and item is selected at takeoff.
        /// </summary>
        public abstract bool IsAnyItemAddedInFirstPass();

        public abstract Task<string> ImportEstimate(string filePath, EstimateBackupConfig backupConfig);
        public abstract void CleanupAssignmentReference(IEnumerable<string> projectIdCollection);
        public abstract void UpdateAssignmentReference(Dictionary<string, string> attachments);
        public abstract void ExportEstimate(string filePath, string estimateId);
        public abstract bool EstimateExists(string estimateName);
        public abstract bool EstimateExists(string estimateName, string branchId);
        #endregion

        #region Private variables
        private Action<string> _handler = null;
        private Action<string> _itemUpdateListener = null;
        #endregion

        /// <summary>
        /// The default hands the context back unchanged and marks the result as successful; engines
        /// override this when contexts have to change across a merge.
        /// </summary>
        public virtual AssignmentResult PatchAssignmentContextBeforeMerge(string context, bool isItem)
        {
            return new AssignmentResult { Context = context, IsSuccess = true };
        }

        public virtual AssignmentResult PatchAssignmentContextAfterMerge(string context, bool isItem)
        {
            return new AssignmentResult { Context = context, IsSuccess = true };
        }

        /// <summary>
        /// Gets a value indicating whether the estimating system supports Merge estimate feature.
        /// Default implementation is set to false
        /// </summary>
        /// <param name="estimateId">Identifies the estimate/database to validate.</param>
        /// <param name="error">Error message that identifies the specific reason.
        /// Default implementation sets a message that merge is not supported.
        /// </param>
        /// <returns>
        /// <para>when the estimate is accessible, else false.</para>
        /// <para>If returns false, need to set error parameter to specific error message</para>
        /// </returns>
        public virtual bool CanMergeEstimate(string estimateId, out string error)
        {
            // Merge is unsupported by default, and a non-empty error text always comes with the
            // false result.
            error = "Merge operation is not supported.";
            return false;
        }

        public virtual string GetResourceDefaultNotes(string resourceId, bool isItem)
        {
            return String.Empty;
        }

        /// <summary>
        /// This returns a null Task rather than a completed one, so awaiting the base
        /// implementation throws.
        /// </summary>
        public virtual Task<CurrentEstimateInfo> GetEstimateInfo()
        {
            return null;
        }

        /// <summary>
        /// Null from the base means that no lock was taken for bulk takeoff.
        /// </summary>
        public virtual EstimateLockInfo InitiateBulkTakeoffMode()
        {
            return null;
        }

        public virtual void EndBulkTakeoffMode(EstimateLockInfo lockInfo)
        {
        }

        public virtual void OpenEstimateInParallel(Action<string> reportStatus, out string error)
        {
            error = string.Empty;
        }

        public virtual bool CanOpenEstimate { get { return false; } }

        public virtual void CloseProgressWindow(Guid tabGuid)
        {

        }

        public virtual Guid OpenProgressWindow(EstimateProgressWindow options)
        {
            // Guid.Empty from the base means that no progress window was opened.
            return Guid.Empty;
        }

        public virtual void UpdateProgressWindow(Guid tabId, EstimateProgressWindow options)
        {

        }

        //virtual to support legacy engines
        public virtual bool CanSupportSageParallelRun()
        {
            return false;
        }

        //virtual to support legacy engines
        public virtual ICollection<SageTkoAssignment> GetAllTkoAssignments(string tkoSystemId)
        {
            return new List<SageTkoAssignment>();
        }

        //virtual to support legacy engines
        public virtual ICollection<string> GetAllBridgeProjects()
        {
            return new List<string>();
        }

        //virtual to support legacy engines
        public virtual bool CanSupportTakeoffIntegration()
        {
            return false;
        }

        public virtual bool CanSubstituteItem { get { return false; } }

        public virtual bool CanDeleteItem { get { return false; } }
    }

    /// <summary>
    /// The MEF export contract is EstimateContext, so an engine class tagged with this attribute is
    /// discovered as an estimating engine together with its id and display name.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ExportEstimatingEngineAttribute : ExportAttribute, IEstimatingEngineMetadata
    {
        /// <summary>
        /// Instantiates an instance of ExportEstimatingEngineAttribute with the specified
        /// metadata values.
        /// </summary>
        public ExportEstimatingEngineAttribute(string applicationId, string description)
            : base(typeof(EstimateContext))
        {
            _applicationId = applicationId;
            _description = description;
        }

        private readonly string _applicationId;
        /// <summary>
        /// Gets a value indicating the estimating system application id
        /// </summary>
        public string ApplicationId
        {
            get { return _applicationId; }
        }

        private readonly string _description;
        /// <summary>
        /// Gets a value indicating the estimating system application descriptive name.
        /// </summary>
        public string ApplicationDisplayName
        {
            get { return _description; }
        }
    }
}
