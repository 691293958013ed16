/*
 * Runs an assembly takeoff as a series of dimension passes on the context's
 * AssemblyTakeoffSession, and keeps a parallel list of AssignmentPass records holding each pass's
 * variable values, quantity multiplier and select-at-takeoff items. A variable edit on the newest
 * pass goes straight to the session. An edit to an earlier pass undoes the session's passes and
 * replays them from the stored records, applying the new value as its pass is replayed.
 * LoadAssignment switches to edit mode, where loaded passes stay in the session and each change or
 * deletion is expressed by appending a pass with the negated multiplier, plus a replacement pass
 * when editing. Takeoff writes the session to the estimate and serializes pass ids, deletions,
 * item quantity overrides and selections into a context string that LoadAssignment later reads
 * back.
 */
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.DorriVia.SQL;
using renlaVio.Bridge.DorriVia.SQL.Properties;
using renlaVio.Bridge.DorriVia.SQL.Resources;
using renlaVio.Domain;
using CommonServiceLocator;
using DorriVia.Data;
using DorriVia.Takeoff;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Waf.Applications.Services;
using System.Windows;
using System.Windows.Forms;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// In new mode _passCollection ends with the pass still being filled in, so the session holds
    /// one pass fewer than the collection has entries. In edit mode every entry stands for a pass
    /// already submitted to the session.
    /// </summary>
    public class AssemblyTakeoffHandler : TakeoffHandler
    {
        /// <summary>
        /// Number of passes LoadAssignment found in the session. Edit-mode replay starts at this
        /// collection index, so the loaded passes, which already sit in the session, are never
        /// undone. It is reset to zero when a resource is added, on Clear and after Takeoff.
        /// </summary>
        private int _passCountBeforeEdit;
        /// <summary>
        /// Set by OnNewResourceRequested whether or not registration succeeds. Outside edit mode,
        /// AddOneTimeItem and both assembly name getters refuse to work until it is true.
        /// </summary>
        private bool _resourceAdded;
        /// <summary>
        /// One record per pass, indexed in the same order the passes were submitted to the session.
        /// Replay reads each record's variables, Quantity and selections to rebuild the session
        /// pass at that position.
        /// </summary>
        private readonly Collection<AssignmentPass> _passCollection;
        /// <summary>
        /// Maps a loaded pass, by ActualPassSequenceId, to NewPassIndex, the collection index of
        /// the pass that now stands for it. IsNew false marks entries read back from a stored
        /// context, which get replaced on their next edit; IsNew true marks replacements made in
        /// this session.
        /// </summary>
        private readonly Collection<PassRevisionInfo> _modifiedPassInfoCollection = new Collection<PassRevisionInfo>();

        /// <summary>
        /// Set only by LoadAssignment and cleared by Clear and Close. It switches editing, deleting
        /// and saving to the append-reversal-and-replacement scheme.
        /// </summary>
        private bool _isEditMode;
        /// <summary>
        /// Pass count stored with the assignment on first takeoff. In edit mode DeletePass compares
        /// the number of deleted passes with it to tell when no original pass remains.
        /// </summary>
        private int _originalPassCount;
        /// <summary>
        /// When true, GetVariables evaluates the session before reading its variables, so values
        /// that depend on formula conditions are current.
        /// </summary>
        private bool _evaluateVariables;

        /// <summary>
        /// Attachment name under which the assembly stores its record id; LoadAssignment matches on
        /// it and Takeoff creates it when absent.
        /// </summary>
        private const string AssemblyRecordIdParamaterName = "AssemblyRecordId";
        private readonly IMessageService _messageService;
        /// <summary>
        /// Selections read from the stored context; in edit mode Takeoff writes this same list back
        /// rather than rebuilding it from the passes.
        /// </summary>
        private List<SelectAtTakeoffItem> _selectAtTakeoffItems;
        /// <summary>
        /// Holds collection indices of passes deleted in edit mode, not sequence ids.
        /// LoadAssignment reads it back to shift sequence ids and to drop the selections of deleted
        /// passes.
        /// </summary>
        private List<int> _deletedPassIdCollection = new List<int>();
        /// <summary>
        /// Last sequence id handed out. AddPass pre-increments it, so after Initialize the first
        /// new pass gets 2.
        /// </summary>
        private int _passId = 1;
        /// <summary>
        /// Item quantities the user typed over, keyed by phase and item code. After every replay
        /// they are written back onto the matching estimate items, which would otherwise show the
        /// regenerated quantities.
        /// </summary>
        private List<ItemInfo> _overridenItemCollection = new List<ItemInfo>();
        /// <summary>
        /// Set while DeletePass zeroes item quantities, so ChangrenlaVioQuantity does not record
        /// those zeroes as user overrides.
        /// </summary>
        private bool _resetQuantityOnDeletingPass;

        public AssemblyTakeoffHandler(SageEstimateContext context)
            : base(context)
        {
            _passCountBeforeEdit = 0;
            _passCollection = new Collection<AssignmentPass>();
            _overridenItemCollection = new List<ItemInfo>();
            // Initialize clears both _passCollection and _overridenItemCollection, so the
            // collection must be created on the line above before this call runs.
            this.Initialize();
            _messageService = ServiceLocator.Current.GetInstance<IMessageService>();
        }

        /// <summary>
        /// Wraps the standard-database assembly in a mapping labelled "Name Description" and
        /// registers it for the given pass. The mapping is returned even when registration fails.
        /// </summary>
        public override EstMapping AddResource(string resourceId, int passIndex)
        {
            StandardDBAssemblyEntity assembly = this.Context.ReadAssembly(resourceId);

            EstMappingAsm newResource = new EstMappingAsm(
                Context, assembly.Name, string.Format("{0} {1}", assembly.Name.Trim(), assembly.Description));

            OnNewResourceRequested(passIndex, newResource);

            return newResource;
        }

        /// <summary>
        /// The pass count before edit is reset because registering a new assembly starts a fresh
        /// takeoff, where replay counts from index zero. The resource is marked as added before
        /// Register runs, so a failed registration still unlocks AddOneTimeItem.
        /// </summary>
        public override bool OnNewResourceRequested(int currentPassIndex, SageEstMapping newResource)
        {
            _passCountBeforeEdit = 0;

            _resourceAdded = true;

            bool newResourceRegistered = newResource.Register();

            if (newResourceRegistered)
            {
                // Evaluating first lets GetVariables read the new assembly's default values into
                // the pass snapshot; currentPassIndex must already exist in _passCollection or the
                // indexer throws.
                this.Context.AssemblyTakeoffSession.EvaluateVariables();
                _passCollection[currentPassIndex].ResourceVariableCollection = GetVariables();
            }

            return newResourceRegistered;
        }

        /// <summary>
        /// Builds the variable list shown for the current pass from the live session state:
        /// Quantity first, then displayed takeoff variables. AddPass, the setters and replay all
        /// use it to snapshot a pass's values.
        /// </summary>
        private ICollection<EstResVariable> GetVariables()
        {
            TakeoffVariableCollection takeoffVariables = null;

            if (_evaluateVariables)
            {
                Context.AssemblyTakeoffSession.EvaluateVariables();
            }

            // takeoffVariables stays null when the assembly has no takeoff variables, and then the
            // result holds only Quantity.
            if (Context.AssemblyTakeoffSession.TakeoffVariables.Count > 0)
            {
                takeoffVariables = Context.AssemblyTakeoffSession.TakeoffVariables;
            }

            // Quantity reflects the session's QuantityMultiplier, so the same value is both the
            // pass's Quantity variable and the multiplier replay sets before submitting.
            EstResVariable quantityVariable = new EstResVariable
            {
                Just = Justify.Right,
                Type = RVar.VarType.Double,
                DisplayFormatString = "N3",
                Name = "Quantity",
                RestrictCaching = true,
                Uom = "each",
                DefaultValueExists = true,
            };
            quantityVariable.Value.SetDouble(Context.AssemblyTakeoffSession.QuantityMultiplier);
            // Values above this bound fail AssignOk in UpdateResourceVariableValue.
            quantityVariable.MaxValue.SetDouble(9999999.99);
            Collection<EstResVariable> variableCollection = new Collection<EstResVariable> { quantityVariable };

            if (takeoffVariables != null && takeoffVariables.Any())
            {
                var assignmentVariableList = takeoffVariables
                    .Where(item => item != null)
                    .ToArray();

                if (assignmentVariableList.Any())
                {
                    // Only variables with a DisplayOrder of zero or more are listed, sorted by it;
                    // hidden ones are left out. For example, display orders 2, null, 0 and -1 give
                    // two variables, in the order 0 then 2.
                    var formulaVariableList = assignmentVariableList.Where(item => item != null && item.DisplayOrder.HasValue && item.DisplayOrder.Value >= 0).OrderBy(item => item.DisplayOrder).ToList();
                    formulaVariableList.ForEach(item =>
                    {
                        EstResVariable variable = new EstResVariable
                        {
                            ItemIdx = item.DisplayOrder.Value,
                            Just = Justify.Right,
                            AffectsDisplayOrder = item.InFormulaCondition
                        };

                        // InitializeVariable copies type, range and formatting from the assembly
                        // variable. The value is set afterwards, with a missing takeoff value
                        // written as 0.
                        InitializeVariable(variable, item.Variable);

                        variable.Value.SetDouble(item.Value ?? 0);

                        variableCollection.Add(variable);
                    });
                }
            }

            return variableCollection;
        }

        /// <summary>
        /// Lists an assembly's variables without touching the current session. A separate cache and
        /// session are opened for it and disposed before returning, and a null is returned for an
        /// unknown assembly.
        /// </summary>
        public override ICollection<EstResVariable> GetResourceVariableCollection(string resourceId)
        {

            StandardDBAssemblyEntity assembly = Context.ReadAssembly(resourceId);
            if (assembly == null)
            {
                return null;
            }

            Collection<EstResVariable> variableCollection = new Collection<EstResVariable>();

            // This Quantity variable gets no value and no DefaultValueExists flag, unlike the one
            // in GetVariables.
            EstResVariable quantityVariable = new EstResVariable
            {
                Just = Justify.Right,
                Type = RVar.VarType.Double,
                DisplayFormatString = "N3",
                Name = "Quantity",
                RestrictCaching = true,
                Uom = "each",

            };
            quantityVariable.MaxValue.SetDouble(9999999.99);
            variableCollection.Add(quantityVariable);

            using (TakeoffSessionCache cache = new TakeoffSessionCache(Context.EstimateConnectionInfo, Context.StandardDbEntities))
            {
                int idx = 0;
                using (AssemblyTakeoffSession session = new AssemblyTakeoffSession(assembly, cache))
                {
                    session.EvaluateVariables();
                    // Every takeoff variable is listed here, with no DisplayOrder filter. ItemIdx
                    // is a running count from 0, so the first takeoff variable gets 0 even though
                    // Quantity sits ahead of it in the collection.
                    foreach (TakeoffVariable variable in session.TakeoffVariables)
                    {
                        EstResVariable estVariable = new EstResVariable { Just = Justify.Right, AffectsDisplayOrder = variable.InFormulaCondition };
                        estVariable.ItemIdx = idx++;
                        InitializeVariable(estVariable, variable.Variable);
                        estVariable.Value.SetDouble(variable.Value ?? 0);
                        variableCollection.Add(estVariable);
                    }
                }
            }

            return variableCollection;
        }

        public override ICollection<EstResVariable> GetAllResourceVariableCollection()
        {
            // Reads the variables of the assembly the current session was opened on, by name,
            // through the isolated session above.
            return GetResourceVariableCollection(Context.AssemblyTakeoffSession.Assembly.Name);
        }


        /// <summary>
        /// Returns the stored variables of a pass, or the live session values for the last entry.
        /// In edit mode a loaded pass that was since replaced is redirected to its replacement.
        /// </summary>
        public override ICollection<EstResVariable> GetResourceVariableCollection(int passIndex)
        {
            // The session is evaluated here only while _evaluateVariables is false; when it is
            // true GetVariables evaluates on its own, though only on the last-pass path.
            if (!_evaluateVariables)
            {
                Context.AssemblyTakeoffSession.EvaluateVariables();
            }
            // The last entry always reflects the live session rather than its stored snapshot.
            if (passIndex == _passCollection.Count - 1)
            {
                return GetVariables();
            }

            // Sequence ids count from 1, so index 1 is looked up as sequence id 2.
            var currentPassSequenceId = passIndex + 1;

            if (_isEditMode)
            {
                var modifyinfo = _modifiedPassInfoCollection.FirstOrDefault(pass => pass.ActualPassSequenceId == currentPassSequenceId);
                if (modifyinfo != null)
                {
                    // For example, a request for index 1 with a revision entry of sequence id 2
                    // and NewPassIndex 5 returns the variables stored at index 5.
                    passIndex = modifyinfo.NewPassIndex;
                }
            }

            // A redirected index beyond the collection raises PassNotFoundException instead of an
            // indexer error.
            if (passIndex > _passCollection.Count - 1)
            {
                throw new PassNotFoundException();
            }


            return _passCollection[passIndex].ResourceVariableCollection;
        }

        /// <summary>
        /// Applies several values to one pass in order and stops at the first value that fails to
        /// parse or is rejected. Values applied before that failure stay in place in the session
        /// and in the snapshot.
        /// </summary>
        internal override UpdateVariableResult SavePassVariableCollection(int passIndex, List<ModifiedVariableInput> variableCollection)
        {
            bool result = true;
            string error = string.Empty;
            double doubleValue;

            AssignmentPass pass = _passCollection[passIndex];
            foreach (var modifiedVariable in variableCollection)
            {
                // Parsing uses the current culture, matching UpdateResourceVariableValue; an empty
                // string counts as invalid.
                if (string.IsNullOrEmpty(modifiedVariable.NewValue) || !double.TryParse(modifiedVariable.NewValue, out doubleValue))
                {
                    error = Messages.E003;
                    return new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = error };
                }

                result = UpdateResourceVariableValue(modifiedVariable.VariableName, modifiedVariable.NewValue, passIndex, out error);
                if (result)
                {
                    // The stored snapshot is patched only when the variable already appears in it;
                    // unknown names change only the session.
                    EstResVariable resourceVariable = pass.ResourceVariableCollection.FirstOrDefault(resourceVariable => string.Equals(modifiedVariable.VariableName, resourceVariable.Name));
                    if (resourceVariable != null)
                    {
                        resourceVariable.Value.SetDouble(double.Parse(modifiedVariable.NewValue));
                    }
                }
                else
                {
                    return new UpdateVariableResult(modifiedVariable.VariableName, result) { Error = error };
                }
            }

            // Forces evaluation so the refreshed snapshot picks up values that depend on the ones
            // just set.
            this._evaluateVariables = true;
            pass.ResourceVariableCollection = GetVariables();

            return new UpdateVariableResult(string.Empty, result) { Error = error };
        }
        
        /// <summary>
        /// Sets one variable on one pass. A value on the newest entry is applied directly to the
        /// session. Any other pass, and every pass in edit mode, goes through a full replay that
        /// applies the value as that pass is rebuilt.
        /// </summary>
        public override UpdateVariableResult SetResourceVariableValue(ModifiedVariableInput modifiedVariable, int passIndex, bool evaluateVariables)
        {
            var result = true;
            var error = string.Empty;
            // The caller decides whether later GetVariables calls evaluate first; the replay below
            // may still turn it on.
            this._evaluateVariables = evaluateVariables;
            double doubleValue;
            if (string.IsNullOrEmpty(modifiedVariable.NewValue) || !double.TryParse(modifiedVariable.NewValue, out doubleValue))
            {
                error = Messages.E003;
                return new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = error };
            }

            // Sequence ids of loaded passes start at 1, so index 0 is matched as sequence id 1.
            var currentPassSequenceId = passIndex + 1;

            if (_isEditMode)
            {
                // Collects the selections of the edited pass from every record, so the reversal
                // and replacement passes below can carry the same items.
                var selectedItems = _passCollection.SelectMany(a => a.SelectAtTakeoffItemCollection)
                    .Where(a => a.PassId == currentPassSequenceId)
                    .ToList();

                // No revision entry yet means this loaded pass has never been edited: it is
                // cancelled with a negated pass and then re-added as a new pass that takes the
                // change.
                if (_modifiedPassInfoCollection.All(pass => pass.ActualPassSequenceId != currentPassSequenceId))
                {
                    // Loading the pass's stored dimension values into the session's takeoff
                    // variables makes the reversal pass repeat exactly what was taken off.
                    var variables = Context.AssemblyTakeoffSession.GetDimensionPassVariables(passIndex);
                    for (var i = 0; i < variables.Count; i++)
                    {
                        var variableName = variables[i].Name;
                        var variableValue = variables[i].Value;
                        var item = Context.AssemblyTakeoffSession.TakeoffVariables.FirstOrDefault(variable => string.Equals(variable.Name, variableName));
                        if (item != null)
                        {
                            item.Value = variableValue;
                        }
                    }

                    //Here we explicitly set a negative value because we want to remove the current pass.
                    // For example, an original multiplier of 12 becomes -12 here. Submitting that
                    // pass cancels the original pass's quantities in the estimate.
                    Context.AssemblyTakeoffSession.QuantityMultiplier = -1 * Context.AssemblyTakeoffSession.GetDimensionPassQuantityMultiplier(passIndex);

                    // AddPass snapshots the session variables and submits the session as a pass,
                    // so the entry it appends mirrors the reversal just submitted. The entry's
                    // Quantity is set to the negative multiplier below so replay reproduces it.
                    AddPass(out error);

                    var pass = _passCollection.Last();
                    // Fresh copies are attached so the loaded pass keeps its own selection
                    // objects; AddSelectAtTakeoffItemsForEditPass then retags the copies with the
                    // new entry's sequence id.
                    if (selectedItems.Any())
                    {
                        pass.SelectAtTakeoffItemCollection = new List<SelectAtTakeoffItem>();
                        foreach (var item in selectedItems)
                        {
                            pass.SelectAtTakeoffItemCollection.Add(new SelectAtTakeoffItem(item.Ordinal, item.PhaseCode, item.ItemCode));
                        }
                        this.AddSelectAtTakeoffItemsForEditPass(pass.SelectAtTakeoffItemCollection, pass);
                    }

                    pass.Quantity = Context.AssemblyTakeoffSession.QuantityMultiplier;

                    //Restore assigned value
                    for (var i = 0; i < variables.Count; i++)
                    {
                        var variableName = variables[i].Name;
                        var variableValue = variables[i].Value;
                        var item = Context.AssemblyTakeoffSession.TakeoffVariables.FirstOrDefault(variable => string.Equals(variable.Name, variableName));
                        if (item != null)
                        {
                            item.Value = variableValue;
                        }
                    }

                    //Here we explicitly set a positive value because we want to edit the current pass.
                    // Uses the original positive multiplier. This replacement pass is the one that
                    // receives the user's new value below.
                    Context.AssemblyTakeoffSession.QuantityMultiplier = Context.AssemblyTakeoffSession.GetDimensionPassQuantityMultiplier(passIndex);

                    // Appends the replacement pass. Its index, the last in the collection, is the
                    // one the revision entry and the replay callback refer to.
                    AddPass(out error);

                    pass = _passCollection.Last();
                    if (selectedItems.Any())
                    {
                        pass.SelectAtTakeoffItemCollection = new List<SelectAtTakeoffItem>();
                        foreach (var item in selectedItems)
                        {
                            pass.SelectAtTakeoffItemCollection.Add(new SelectAtTakeoffItem(item.Ordinal, item.PhaseCode, item.ItemCode));
                        }
                        this.AddSelectAtTakeoffItemsForEditPass(pass.SelectAtTakeoffItemCollection, pass);
                    }

                    pass.Quantity = Context.AssemblyTakeoffSession.QuantityMultiplier;
                    // Records that this loaded pass now lives at the last index.
                    // ActualPassSequenceId takes the loaded pass's own sequence id, which is the
                    // key that later lookups use.
                    this._modifiedPassInfoCollection.Add
                    (
                        new PassRevisionInfo
                        {
                            ActualPassIndex = passIndex,                            
                            NewPassIndex = _passCollection.Count - 1,
                            IsNew = true,
                            ActualPassSequenceId = currentPassSequenceId
                        }
                    );
                    // From here on passIndex points at the replacement, so the replay below
                    // applies the new value to it.
                    passIndex = _passCollection.Count - 1;
                }

                else
                {
                    // A revision entry exists for this sequence id, so First cannot fail here.
                    var lastPassModifyInfo = _modifiedPassInfoCollection.First(pass => pass.ActualPassSequenceId == currentPassSequenceId);
                    // An entry read back from the stored context, with IsNew false, points at a
                    // pass from an earlier session. That pass is itself reversed and replaced, as
                    // above, but through its NewPassIndex.
                    if (!lastPassModifyInfo.IsNew)
                    {                        
                        var variables = Context.AssemblyTakeoffSession.GetDimensionPassVariables(lastPassModifyInfo.NewPassIndex).ToList();
                        for (var i = 0; i < variables.Count; i++)
                        {
                            var variableName = variables[i].Name;
                            var variableValue = variables[i].Value;
                            var item = Context.AssemblyTakeoffSession.TakeoffVariables.FirstOrDefault(variable => string.Equals(variable.Name, variableName));
                            if (item != null)
                            {
                                item.Value = variableValue;
                            }
                        }

                        //Here we explicitly set a negative value because we want to remove the current pass.
                        Context.AssemblyTakeoffSession.QuantityMultiplier = -1 * Context.AssemblyTakeoffSession.GetDimensionPassQuantityMultiplier(lastPassModifyInfo.NewPassIndex);

                        AddPass(out error);
                        var reversalPass = _passCollection.Last();
                        if (selectedItems.Any())
                        {
                            reversalPass.SelectAtTakeoffItemCollection = new List<SelectAtTakeoffItem>();
                            foreach (var item in selectedItems)
                            {
                                reversalPass.SelectAtTakeoffItemCollection.Add(new SelectAtTakeoffItem(item.Ordinal, item.PhaseCode, item.ItemCode));
                            }
                            this.AddSelectAtTakeoffItemsForEditPass(reversalPass.SelectAtTakeoffItemCollection, reversalPass);
                        }

                        reversalPass.Quantity = Context.AssemblyTakeoffSession.QuantityMultiplier;

                        //Restore assigned value
                        for (var i = 0; i < variables.Count; i++)
                        {
                            var variableName = variables[i].Name;
                            var variableValue = variables[i].Value;
                            var item = Context.AssemblyTakeoffSession.TakeoffVariables.FirstOrDefault(variable => string.Equals(variable.Name, variableName));
                            if (item != null)
                            {
                                item.Value = variableValue;
                            }
                        }

                        //Here we explicitly set a positive value because we want to edit the current pass.
                        Context.AssemblyTakeoffSession.QuantityMultiplier = Context.AssemblyTakeoffSession.GetDimensionPassQuantityMultiplier(lastPassModifyInfo.NewPassIndex);

                        AddPass(out error);
                        var replacementPass = _passCollection.Last();
                        if (selectedItems.Any())
                        {
                            replacementPass.SelectAtTakeoffItemCollection = new List<SelectAtTakeoffItem>();
                            foreach (var item in selectedItems)
                            {
                                replacementPass.SelectAtTakeoffItemCollection.Add(new SelectAtTakeoffItem(item.Ordinal, item.PhaseCode, item.ItemCode));
                            }
                            this.AddSelectAtTakeoffItemsForEditPass(replacementPass.SelectAtTakeoffItemCollection, replacementPass);
                        }
                        replacementPass.Quantity = Context.AssemblyTakeoffSession.QuantityMultiplier;
                        // Marking the entry as new means later edits in this session go straight
                        // to the replacement instead of stacking further reversals.
                        lastPassModifyInfo.IsNew = true;
                        lastPassModifyInfo.NewPassIndex = _passCollection.Count - 1;
                        passIndex = _passCollection.Count - 1;
                    }
                    else
                    {
                        // Already replaced in this session: the edit targets the existing
                        // replacement pass.
                        passIndex = lastPassModifyInfo.NewPassIndex;
                    }
                }
            }

            // True in edit mode always, and outside it whenever the pass is not the last entry;
            // only a new-mode edit of the newest pass skips replay.
            if ((passIndex != _passCollection.Count - 1 && !this._isEditMode) || this._isEditMode)
            {
                var variableAssignmentError = string.Empty;
                try
                {
                    // Replay undoes the session's passes and resubmits them from the records; the
                    // callback runs for each replayed pass after its stored values are applied and
                    // before it is submitted.
                    this.ReSubmitAssemblyPassCollection
                    (
                        (index, pass) =>
                        {
                            var skipAssignment = false;
                            if (!_isEditMode)
                            {
                                skipAssignment = passIndex == index;
                            }
                            else
                            {
                                // Every branch above leaves passIndex equal to some entry's
                                // NewPassIndex, so First finds one and the comparison comes down
                                // to passIndex equal to index.
                                skipAssignment = _modifiedPassInfoCollection.First(item => item.NewPassIndex == passIndex).NewPassIndex == index;
                            }

                            if (skipAssignment)
                            {
                                //We should call this to set the Minimum, Actual, Maximum values of the variables and thus export the right value into estimate
                                Context.AssemblyTakeoffSession.EvaluateVariables();
                                // The new value is applied only when the pass lists the variable;
                                // hidden variables are not in its snapshot and are left alone
                                // here.
                                var resourceVariable = pass.ResourceVariableCollection.FirstOrDefault(resourceVariable => string.Equals(modifiedVariable.VariableName, resourceVariable.Name));
                                if (resourceVariable != null)
                                {
                                    if (UpdateResourceVariableValue(resourceVariable.Name, modifiedVariable.NewValue, index, out variableAssignmentError))
                                    {
                                        resourceVariable.Value.SetDouble(double.Parse(modifiedVariable.NewValue));
                                        // A variable used in a formula condition can change which
                                        // variables are shown, so later snapshots must be
                                        // evaluated first.
                                        if (resourceVariable.AffectsDisplayOrder)
                                        {
                                            this._evaluateVariables = true;
                                        }

                                        pass.ResourceVariableCollection = GetVariables();
                                    }
                                    else
                                    {
                                        result = false;
                                    }
                                }
                            }
                        }
                    );

                    // Only the last assignment error from the callback survives here.
                    error = variableAssignmentError;
                }
                catch (TakeoffVariableOutOfRangeException e)
                {
                    // The failed replay left the session part-way through, so every pass is
                    // rebuilt from the records before the error is reported.
                    ReSubmitAllPasses();
                    this.Context.Logger.LogError(e);
                    var variableNames = string.Join(", ", e.OutOfRangrenlaVioVariables.Select(a => a.Name));
                    // The exception lists the out-of-range variables by name, separated by commas,
                    // on a new line after the message.
                    throw new InvalidPassVariableException($"{"One or more variables are outside of the valid range - "}{Environment.NewLine}{variableNames}", e.OutOfRangrenlaVioVariables.Select(a => a.Name).ToList<string>());
                }
                catch (COMException e)
                {
                    // FaultedState tells the base handler that the session is no longer usable
                    // after this COM failure.
                    this.FaultedState = true;
                    this.Context.Logger.LogError(e);
                    error = e.Message;

                    return new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = error };
                }
            }
            else
            {
                // Newest pass outside edit mode: it is not yet in the session, so the value is
                // simply applied to the live variables.
                result = this.UpdateResourceVariableValue(modifiedVariable.VariableName, modifiedVariable.NewValue, passIndex, out error);
                if (result)
                {
                    var pass = this._passCollection[passIndex];
                    var resourceVariable = pass.ResourceVariableCollection
                        .FirstOrDefault(resourceVariable => string.Equals(modifiedVariable.VariableName, resourceVariable.Name));
                    if (resourceVariable != null)
                    {
                        resourceVariable.Value.SetDouble(double.Parse(modifiedVariable.NewValue));
                        if (resourceVariable.AffectsDisplayOrder)
                        {
                            this._evaluateVariables = true;
                        }

                        pass.ResourceVariableCollection = GetVariables();
                    }
                }
            }

            return new UpdateVariableResult(modifiedVariable.VariableName, result) { Error = error };
        }

        /// <summary>
        /// Applies several variable values to one pass in a single replay, and reports each
        /// variable's outcome in ModifiedVariableInfoCollection.
        /// </summary>
        public override PassVariableUpdateResult SetResourceVariableValue(ModifiedVariableInputCollection modifiedVariables, int passIndex)
        {
            var result = new PassVariableUpdateResult();
            result.Sucess = true;
            var error = string.Empty;
            // Always evaluate in GetVariables here, since several values change at once.
            this._evaluateVariables = true;
            double doubleValue;
            // All inputs are checked before anything is applied, so one bad value rejects the
            // whole set and lists every bad name with E003.
            var inputErrorVariableInfoColleciton = modifiedVariables.Where(a => string.IsNullOrEmpty(a.NewValue) || !double.TryParse(a.NewValue, out doubleValue)).ToList();
            if (inputErrorVariableInfoColleciton.Any())
            {
                result.Sucess = false;
                foreach (var inputErrorModifiedVariableInfo in inputErrorVariableInfoColleciton)
                {
                    result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(inputErrorModifiedVariableInfo.VariableName, false) { Error = Messages.E003 });
                }

                result.Error = "The value is not compatible with the expected value type (text vs. numeric, etc.)";
                return result;
            }

            // The edit-mode branches below follow the same reversal-and-replacement steps as the
            // single-variable overload.
            var currentPassSequenceId = passIndex + 1;

            if (_isEditMode)
            {
                var selectedItems = _passCollection.SelectMany(a => a.SelectAtTakeoffItemCollection)
                    .Where(a => a.PassId == currentPassSequenceId)
                    .ToList();

                // First edit of this loaded pass in this session: it is reversed and replaced, and
                // the replacement's index is recorded.
                if (_modifiedPassInfoCollection.All(pass => pass.ActualPassSequenceId != currentPassSequenceId))
                {
                    var variables = Context.AssemblyTakeoffSession.GetDimensionPassVariables(passIndex);
                    for (var i = 0; i < variables.Count; i++)
                    {
                        var variableName = variables[i].Name;
                        var variableValue = variables[i].Value;
                        var item = Context.AssemblyTakeoffSession.TakeoffVariables.FirstOrDefault(variable => string.Equals(variable.Name, variableName));
                        if (item != null)
                        {
                            item.Value = variableValue;
                        }
                    }

                    //Here we explicitly set a negative value because we want to remove the current pass.
                    Context.AssemblyTakeoffSession.QuantityMultiplier = -1 * Context.AssemblyTakeoffSession.GetDimensionPassQuantityMultiplier(passIndex);

                    AddPass(out error);

                    var pass = _passCollection.Last();
                    if (selectedItems.Any())
                    {
                        pass.SelectAtTakeoffItemCollection = new List<SelectAtTakeoffItem>();
                        foreach (var item in selectedItems)
                        {
                            pass.SelectAtTakeoffItemCollection.Add(new SelectAtTakeoffItem(item.Ordinal, item.PhaseCode, item.ItemCode));
                        }
                        this.AddSelectAtTakeoffItemsForEditPass(pass.SelectAtTakeoffItemCollection, pass);
                    }
                    pass.Quantity = Context.AssemblyTakeoffSession.QuantityMultiplier;

                    //Restore assigned value
                    for (var i = 0; i < variables.Count; i++)
                    {
                        var variableName = variables[i].Name;
                        var variableValue = variables[i].Value;
                        var item = Context.AssemblyTakeoffSession.TakeoffVariables.FirstOrDefault(variable => string.Equals(variable.Name, variableName));
                        if (item != null)
                        {
                            item.Value = variableValue;
                        }
                    }

                    //Here we explicitly set a positive value because we want to edit the current pass.
                    Context.AssemblyTakeoffSession.QuantityMultiplier = Context.AssemblyTakeoffSession.GetDimensionPassQuantityMultiplier(passIndex);

                    AddPass(out error);

                    pass = _passCollection.Last();
                    if (selectedItems.Any())
                    {
                        pass.SelectAtTakeoffItemCollection = new List<SelectAtTakeoffItem>();
                        foreach (var item in selectedItems)
                        {
                            pass.SelectAtTakeoffItemCollection.Add(new SelectAtTakeoffItem(item.Ordinal, item.PhaseCode, item.ItemCode));
                        }
                        this.AddSelectAtTakeoffItemsForEditPass(pass.SelectAtTakeoffItemCollection, pass);
                    }
                    pass.Quantity = Context.AssemblyTakeoffSession.QuantityMultiplier;

                    this._modifiedPassInfoCollection.Add
                    (
                        new PassRevisionInfo
                        {
                            ActualPassIndex = passIndex,                            
                            NewPassIndex = _passCollection.Count - 1,
                            IsNew = true,
                            ActualPassSequenceId = currentPassSequenceId
                        }
                    );
                    passIndex = _passCollection.Count - 1;
                }

                else
                {
                    // A revision entry exists, so First succeeds; IsNew tells whether it was
                    // created in this session.
                    var lastPassModifyInfo = _modifiedPassInfoCollection.First(pass => pass.ActualPassSequenceId == currentPassSequenceId);
                    if (!lastPassModifyInfo.IsNew)
                    {                        
                        var variables = Context.AssemblyTakeoffSession.GetDimensionPassVariables(lastPassModifyInfo.NewPassIndex).ToList();
                        for (var i = 0; i < variables.Count; i++)
                        {
                            var variableName = variables[i].Name;
                            var variableValue = variables[i].Value;
                            var item = Context.AssemblyTakeoffSession.TakeoffVariables.FirstOrDefault(variable => string.Equals(variable.Name, variableName));
                            if (item != null)
                            {
                                item.Value = variableValue;
                            }
                        }

                        //Here we explicitly set a negative value because we want to remove the current pass.
                        Context.AssemblyTakeoffSession.QuantityMultiplier = -1 * Context.AssemblyTakeoffSession.GetDimensionPassQuantityMultiplier(lastPassModifyInfo.NewPassIndex);

                        AddPass(out error);
                        var reversalPass = _passCollection.Last();
                        if (selectedItems.Any())
                        {
                            reversalPass.SelectAtTakeoffItemCollection = new List<SelectAtTakeoffItem>();
                            foreach (var item in selectedItems)
                            {
                                reversalPass.SelectAtTakeoffItemCollection.Add(new SelectAtTakeoffItem(item.Ordinal, item.PhaseCode, item.ItemCode));
                            }
                            this.AddSelectAtTakeoffItemsForEditPass(reversalPass.SelectAtTakeoffItemCollection, reversalPass);
                        }

                        reversalPass.Quantity = Context.AssemblyTakeoffSession.QuantityMultiplier;

                        //Restore assigned value
                        for (var i = 0; i < variables.Count; i++)
                        {
                            var variableName = variables[i].Name;
                            var variableValue = variables[i].Value;
                            var item = Context.AssemblyTakeoffSession.TakeoffVariables.FirstOrDefault(variable => string.Equals(variable.Name, variableName));
                            if (item != null)
                            {
                                item.Value = variableValue;
                            }
                        }

                        //Here we explicitly set a positive value because we want to edit the current pass.
                        Context.AssemblyTakeoffSession.QuantityMultiplier = Context.AssemblyTakeoffSession.GetDimensionPassQuantityMultiplier(lastPassModifyInfo.NewPassIndex);

                        AddPass(out error);
                        var replacementPass = _passCollection.Last();
                        if (selectedItems.Any())
                        {
                            replacementPass.SelectAtTakeoffItemCollection = new List<SelectAtTakeoffItem>();
                            foreach (var item in selectedItems)
                            {
                                replacementPass.SelectAtTakeoffItemCollection.Add(new SelectAtTakeoffItem(item.Ordinal, item.PhaseCode, item.ItemCode));
                            }
                            this.AddSelectAtTakeoffItemsForEditPass(replacementPass.SelectAtTakeoffItemCollection, replacementPass);
                        }
                        replacementPass.Quantity = Context.AssemblyTakeoffSession.QuantityMultiplier;
                        
                        lastPassModifyInfo.IsNew = true;
                        lastPassModifyInfo.NewPassIndex = _passCollection.Count - 1;
                        passIndex = _passCollection.Count - 1;
                    }
                    else
                        passIndex = lastPassModifyInfo.NewPassIndex;
                }
            }

            // Same condition as in the single-variable overload: replay unless this is the newest
            // pass outside edit mode.
            if ((passIndex != _passCollection.Count - 1 && !this._isEditMode) || this._isEditMode)
            {
                var variableAssignmentError = string.Empty;
                // Held outside the try so the COM handler can report which variable was being
                // applied when it failed.
                var currentVariable = default(EstResVariable);
                try
                {
                    this.ReSubmitAssemblyPassCollection
                    (
                        (index, pass) =>
                        {
                            var skipAssignment = false;
                            if (!_isEditMode)
                            {
                                skipAssignment = passIndex == index;
                            }
                            else
                            {
                                // passIndex equals some entry's NewPassIndex after the branches
                                // above, so this reduces to passIndex equal to index.
                                skipAssignment = _modifiedPassInfoCollection.First(item => item.NewPassIndex == passIndex).NewPassIndex == index;
                            }
                            
                            if (skipAssignment)
                            {
                                // Evaluating before the loop sets each variable's current range,
                                // so the assignments below are checked against the right bounds.
                                Context.AssemblyTakeoffSession.EvaluateVariables();
                                var takeoffVariables = Context.AssemblyTakeoffSession.TakeoffVariables;
                                foreach (var modifiedVariable in modifiedVariables)
                                {
                                    // Quantity is matched without regard to case, the same test
                                    // UpdateResourceVariableValue uses to route it to the
                                    // multiplier.
                                    var isQuantity = string.Equals(modifiedVariable.VariableName, "Quantity", StringComparison.CurrentCultureIgnoreCase);
                                    var assemblyTakeoffVarialbe = takeoffVariables.FirstOrDefault(a => string.Equals(a.Name, modifiedVariable.VariableName));
                                    // Names that are not takeoff variables, or have no display
                                    // order, are skipped without a result entry unless they are
                                    // Quantity.
                                    if ((assemblyTakeoffVarialbe == null || !assemblyTakeoffVarialbe.DisplayOrder.HasValue) && !isQuantity)
                                    {
                                        //Nothing to do since we don't have access to the value so we can use it.
                                        continue;
                                    }

                                    // The stored variable is patched only if the pass's snapshot
                                    // holds it; otherwise no result entry is added.
                                    currentVariable = pass.ResourceVariableCollection.FirstOrDefault(resourceVariable => string.Equals(modifiedVariable.VariableName, resourceVariable.Name));
                                    if (currentVariable != null)
                                    {
                                        if (UpdateResourceVariableValue(currentVariable.Name, modifiedVariable.NewValue, index, out variableAssignmentError))
                                        {
                                            currentVariable.Value.SetDouble(double.Parse(modifiedVariable.NewValue));
                                            result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(modifiedVariable.VariableName, true));

                                            if ((assemblyTakeoffVarialbe != null && assemblyTakeoffVarialbe.InFormulaCondition) || isQuantity)
                                            {
                                                /* Evaluate variables as needed - the condition of CA2 is true when:
                                                 * 1) the take off variable has In Formula Condition is checked
                                                 * 2) the modified variable is Quantity 
                                                 */
                                                this.Context.AssemblyTakeoffSession.EvaluateVariables();
                                            }
                                        }
                                        else
                                        {
                                            // A rejected value records its own error and marks the
                                            // whole result failed, but the remaining variables are
                                            // still applied.
                                            result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = variableAssignmentError });
                                            result.Sucess = false;
                                        }
                                    }
                                }

                                // The snapshot is rebuilt after all values are applied, so it
                                // reflects every change made on this pass.
                                pass.ResourceVariableCollection = GetVariables();
                            }
                        }
                    );
                }
                catch (TakeoffVariableOutOfRangeException e)
                {
                    // As in the single-variable overload, all passes are rebuilt from the records
                    // before InvalidPassVariableException is thrown.
                    this.ReSubmitAllPasses();
                    this.Context.Logger.LogError(e);
                    var variableNames = string.Join(", ", e.OutOfRangrenlaVioVariables.Select(a => a.Name));
                    throw new InvalidPassVariableException($"{"One or more variables are outside of the valid range - "}{Environment.NewLine}{variableNames}", e.OutOfRangrenlaVioVariables.Select(a => a.Name).ToList<string>());
                }
                catch (COMException e)
                {
                    // FaultedState marks the session unusable and the result carries the COM
                    // message; the per-variable entry uses the error variable set before the
                    // replay.
                    this.FaultedState = true;
                    this.Context.Logger.LogError(e);
                    result.Error = e.Message;
                    result.Sucess = false;
                    if (currentVariable != null)
                    {
                        result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(currentVariable.Name, false) { Error = error });
                    }

                    return result;
                }
            }
            else
            {
                // Newest pass outside edit mode: the values go straight to the session and the
                // pass snapshot, with no replay.
                var pass = this._passCollection[passIndex];
                foreach (var modifiedVariable in modifiedVariables)
                {
                    // Each variable is tried even after one fails; error holds the message of the
                    // latest call.
                    var updateVariableSucceeded = this.UpdateResourceVariableValue(modifiedVariable.VariableName, modifiedVariable.NewValue, passIndex, out error);
                    if (updateVariableSucceeded)
                    {
                        var resourceVariable = pass.ResourceVariableCollection.FirstOrDefault(resourceVariable => string.Equals(modifiedVariable.VariableName, resourceVariable.Name));
                        if (resourceVariable != null)
                        {
                            resourceVariable.Value.SetDouble(double.Parse(modifiedVariable.NewValue));
                        }
                        result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(modifiedVariable.VariableName, true));
                    }
                    else
                    {
                        result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = error });
                        result.Sucess = false;
                    }
                }

                pass.ResourceVariableCollection = GetVariables();
            }

            // When only per-variable errors exist, the first of them is lifted to the top-level
            // Error so callers that read only Error still see a reason.
            if (!result.Sucess && string.IsNullOrEmpty(result.Error))
            {
                var failedModifiedVariableInfo = result.ModifiedVariableInfoCollection.FirstOrDefault(a => !string.IsNullOrEmpty(a.Error));
                if (failedModifiedVariableInfo != null)
                {
                    result.Error = failedModifiedVariableInfo.Error;
                }
            }

            return result;
        }

        /// <summary>
        /// Writes one value into the live session for the given pass. Quantity becomes the pass's
        /// Quantity and the session multiplier; any other name is assigned to the matching takeoff
        /// variable after a range check.
        /// </summary>
        private bool UpdateResourceVariableValue(string variableName, string value, int passIndex, out string error)
        {
            bool result = true;
            error = string.Empty;

            double doubleValue;

            // Current-culture parsing matches the "R" strings produced during replay; for example,
            // in a culture with a comma decimal separator 2.5 is written and read back as "2,5".
            if (string.IsNullOrEmpty(value) || !double.TryParse(value, out doubleValue))
            {
                error = Messages.E003;
                return false;
            }

            if (string.Equals(variableName, "Quantity", StringComparison.CurrentCultureIgnoreCase))
            {
                // AssignOk checks the value against the Quantity variable's limits, such as the
                // 9999999.99 maximum, and fills error on failure; the lookup uses the exact name
                // given.
                if (_passCollection[passIndex].ResourceVariableCollection.First(a => a.Name == variableName).AssignOk(doubleValue, out error))
                {
                    _passCollection[passIndex].Quantity = doubleValue;

                    // The multiplier is what the next AddPass submits, so setting it here is what
                    // makes a Quantity change reach the session.
                    this.Context.AssemblyTakeoffSession.QuantityMultiplier = doubleValue;
                }
                else
                {
                    return false;
                }
            }
            else // TakeoffVariable
            {
                // A name that matches no takeoff variable returns true without changing anything.
                TakeoffVariable takeoffVariable = this.Context.AssemblyTakeoffSession.TakeoffVariables.FirstOrDefault
                (variable => variable.Name == variableName);

                if (takeoffVariable != null)
                {
                    // IsAssignOK reports failure only through error, so a blank error is treated
                    // as success.
                    takeoffVariable.IsAssignOK(doubleValue, takeoffVariable.Variable, out error);
                    if (string.IsNullOrWhiteSpace(error))
                    {
                        takeoffVariable.Value = doubleValue;
                    }
                    else
                        result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Adds an item to the current assembly through a modal dialog, either as a new
        /// standard-database item or as a one-time item. It returns the resulting resource, or null
        /// when no assembly is loaded or the dialog is not accepted.
        /// </summary>
        public override ItemResource AddOneTimeItem(EstRowData selectedResource, string phase, string description, string unit, double quantity, int passIndex, bool supressUI, out string error)
        {
            ItemResource newOneTimeItem = null;
            error = string.Empty;

            // Items need an assembly to attach to, so without an added resource the user gets
            // W003, with literal \n sequences turned into real line breaks.
            if (_resourceAdded == false)
            {
                error = string.Format(Messages.W003.Replace("\\n", Environment.NewLine));
                return null;
            }

            var modalDialogService = ServiceLocator.Current.GetInstance<IModalDialogService>();



            var view = ServiceLocator.Current.GetInstance<IOneTimeItemView>();
            var viewModel = ServiceLocator.Current.GetInstance<OneTimeItemViewModel>();
            viewModel.Load(Context);

            // The dialog is prefilled from the selected row: an item row gives phase and
            // description, a phase row gives only the phase. With no selected row, the phase
            // argument is used when it is not blank.
            if (selectedResource != null)
            {
                if (selectedResource is EstRowDataItem)
                {
                    EstRowDataItem selectedItem = selectedResource as EstRowDataItem;
                    viewModel.OneTimeItem.Phase = selectedItem.PhaseCode.Trim();
                    viewModel.OneTimeItem.Description = selectedItem.Desc;
                }
                else if (selectedResource is EstRowDataIPhase)
                {
                    EstRowDataIPhase selectedPhase = selectedResource as EstRowDataIPhase;
                    viewModel.OneTimeItem.Phase = selectedPhase.PhaseCode.Trim();
                }
            }
            else if (!string.IsNullOrWhiteSpace(phase))
            {
                viewModel.OneTimeItem.Phase = phase.Trim();
            }

            // newOneTimeItem is assigned inside this callback, so the method returns a non-null
            // value only if the dialog service runs the callback before ShowDialog returns.
            modalDialogService.ShowDialog
           (
               view, viewModel
                , (data =>
                {
                    // A closed or cancelled dialog leaves newOneTimeItem null.
                    if (view.DialogResult == null || !view.DialogResult.Value)
                    {
                        return;
                    }

                    if (viewModel.SaveToEstimatingDatabase)  // new item
                    {
                        // when SaveToEstimatingDatabase is true, the categories will be set based on 
                        // the selected StandardDB item. Thats why viewmodel.Categories is not used below.
                        EstimateItemEntity outItem = Context.AssemblyTakeoffSession.AddItem(viewModel.NewDbItem);
                        // The quantity typed in the dialog becomes the takeoff quantity of the
                        // added item.
                        outItem.TakeoffQuantity = viewModel.OneTimeItem.Quantity;

                        // The resource id is built from the phase and item codes, with
                        // CreateItemId, so it can be matched against estimate item ids later.
                        string newResourceId = Helper.CreateItemId(viewModel.NewDbItem.Phase.PhaseCode, viewModel.NewDbItem.ItemCode);
                        string newResourceName = string.Format("{0} {1} {2}", viewModel.NewDbItem.Phase.PhaseCode.Trim(), viewModel.NewDbItem.ItemCode.Trim(), viewModel.NewDbItem.Description);

                        newOneTimeItem = new ItemResource(newResourceId, newResourceName, outItem.Description, false)
                        {
                            IsOnetimeItem = false,
                        };

                    }
                    else
                    {
                        // The phase code is formatted with the estimate's phase suffix before
                        // being stored on the one-time item.
                        int phaseSuffix = Context.EstimateService.ReadGeneralSettingsInfo().PhaseSuffix;
                        EstimateItemEntity outItem = Context.AssemblyTakeoffSession.AddOnetimeItem(viewModel.Categories);
                        outItem.TakeoffQuantity = viewModel.OneTimeItem.Quantity;
                        string formatPhaseCode = PhaseEntity.FormatPhaseCode(viewModel.OneTimeItem.Phase, phaseSuffix);
                        outItem.Phase = new PhaseEntity(formatPhaseCode);
                        outItem.TakeoffUnit = new UnitEntity(viewModel.OneTimeItem.Unit.Id);
                        outItem.Description = viewModel.OneTimeItem.Description;

                        // One-time items get "|" as resource id; AddAndSubstituteItem later
                        // recognizes such an item by that code.
                        newOneTimeItem = new ItemResource()
                        {
                            IsOnetimeItem = true,
                            Description = viewModel.OneTimeItem.Description,
                            ResourceId = "|"
                        };
                    }
                })
           );

            return newOneTimeItem;
        }

        /// <summary>
        /// Submits the session's current state as a pass and appends a new record whose variables
        /// are a snapshot of that state. Outside edit mode the user is first asked for
        /// select-at-takeoff items, which are attached to the pass just submitted.
        /// </summary>
        public override bool AddPass(out string error)
        {
            try
            {
                error = string.Empty;
                List<SelectAtTakeoffItem> selectedItems = new List<SelectAtTakeoffItem>();
                // GetVariables runs before the session's AddPass, so the snapshot reflects the
                // values being submitted.
                AssignmentPass pass = new AssignmentPass
                {
                    ResourceVariableCollection = GetVariables(),
                };

                if (!_isEditMode)
                {
                    // Selections must be made before the session's AddPass, because
                    // SetSelectAtTakeoffPassItem applies them to the pass about to be submitted.
                    // The result is null when the assembly has none, but it is only read after
                    // HasSelectAtTakeoffItems is confirmed below.
                    selectedItems = SelectItemAtTakeoff(this.Context.UseDefaultForSelectAtTakeoffItems);
                }

                Context.AssemblyTakeoffSession.AddPass();
                // For example, after Initialize _passId is 1, so the first new record gets
                // sequence id 2.
                pass.PassSequenceId = ++_passId;
                _passCollection.Add(pass);

                if (!_isEditMode && this.Context.HasSelectAtTakeoffItems())
                {
                    // The previous last record is the pass just submitted; the selections belong
                    // to it, not to the new working record.
                    AssignmentPass newPass = _passCollection[_passCollection.Count - 2];
                    if (selectedItems.Any())
                    {
                        selectedItems.ForEach(a =>
                        {
                            // Sequence ids are consecutive outside edit mode, so the submitted
                            // pass has the new record's id minus one; for example, a new record 2
                            // tags the selections with 1.
                            a.PassId = pass.PassSequenceId - 1;
                        });
                        newPass.SelectAtTakeoffItemCollection = selectedItems;
                    }
                }

                return true;
            }
            catch (TakeoffVariableOutOfRangeException e)
            {
                this.Context.Logger.LogError(e);
                var variableNames = string.Join(", ", e.OutOfRangrenlaVioVariables.Select(a => a.Name));
                error = $"{"One or more variables are outside of the valid range - "}{Environment.NewLine}{variableNames}";
                return false;
            }
            catch (COMException e)
            {
                this.Context.Logger.LogError(e);
                error = e.Message;

                return false;
            }
        }

        public override void OnGetItemsCompleted()
        {
            base.OnGetItemsCompleted();
            // Refreshes the status line after the base class has loaded the items.
            NotifyTotals();
        }

        /// <summary>
        /// Shows assembly quantity, unit, total cost and cost per unit in the status message, and
        /// does nothing while no session, assembly or unit is available.
        /// </summary>
        void NotifyTotals()
        {
            if (this.Context.AssemblyTakeoffSession == null || this.Context.AssemblyTakeoffSession.Assembly == null || this.Context.AssemblyTakeoffSession.Assembly.Unit == null)
            {
                return;
            }

            double totAmount = this.Context.AssemblyTakeoffSession.Assembly.TotalAmount;
            double totUnitCost = this.Context.AssemblyTakeoffSession.Assembly.TotalUnitCost;
            // Quantity is shown with two decimals and both costs in the current culture's currency
            // format, for example "Quantity: 12.00 SF ... $1,234.00 ... $102.83 / SF".
            this.StatusMessage = string.Format
                    (
                        "Quantity: {0} {1}             Cost: {2}             {3} / {1}",
                        string.Format("{0:0.00}", this.Context.AssemblyTakeoffSession.Assembly.AssemblyQuantity),
                        this.Context.AssemblyTakeoffSession.Assembly.Unit.Name,
                        totAmount.ToString("C", System.Globalization.CultureInfo.CurrentCulture),
                        totUnitCost.ToString("C", System.Globalization.CultureInfo.CurrentCulture)
                    );
        }

        /// <summary>
        /// Removes the pass with the given sequence id. In edit mode a negated copy is submitted to
        /// cancel it; the session is then replayed without it, and if no pass remains every item
        /// quantity is set to zero.
        /// </summary>
        public override bool DeletePass(int passSequenceId)
        {
            // LastOrDefault picks the latest record when several share the sequence id.
            var currentPass = this._passCollection.LastOrDefault(rec => rec.PassSequenceId == passSequenceId);
            if(currentPass == null)
            {
                return false;
            }

            var passIndex = this._passCollection.IndexOf(currentPass);
            if (_isEditMode)
            {
                // By default the session pass is assumed to sit at sequence id minus one; a
                // revision entry redirects to the replacement pass.
                var actualPassIndex = passSequenceId - 1;
                if (_modifiedPassInfoCollection != null && _modifiedPassInfoCollection.Any())
                {
                    var passInfo = _modifiedPassInfoCollection
                        .FirstOrDefault(pass => pass.ActualPassSequenceId == currentPass.PassSequenceId);

                    if (passInfo != null)
                    {
                        actualPassIndex = passInfo.NewPassIndex;
                    }
                }

                var variables = Context.AssemblyTakeoffSession.GetDimensionPassVariables(actualPassIndex);
                // The reversal submits the deleted pass's own dimension values with the opposite
                // multiplier, so its quantities cancel out in the estimate.
                Context.AssemblyTakeoffSession.QuantityMultiplier = -1 * Context.AssemblyTakeoffSession.GetDimensionPassQuantityMultiplier(actualPassIndex);
                foreach (var deletedPassVariable in variables)
                {
                    var item = Context.AssemblyTakeoffSession.TakeoffVariables.FirstOrDefault(a => a.Name == deletedPassVariable.Name);
                    if (item != null)
                    {
                        item.Value = deletedPassVariable.Value;
                    }
                }

                var data = new List<SelectAtTakeoffItem>();
                // Besides returning copies, this also applies the deleted pass's selections to the
                // session, so the reversal submitted next uses the same items.
                data = GetSelectAtTakeoffItemsForEditPass(passSequenceId);
                var error = string.Empty;
                this.AddPass(out error);
                var reverseRecordPass = _passCollection.Last();
                this.AddSelectAtTakeoffItemsForEditPass(data, reverseRecordPass);

                // The collection index is stored, not the sequence id; LoadAssignment later
                // compares these indices with pass positions.
                this._deletedPassIdCollection.Add(passIndex);
            }

            // Replay skips records flagged IsRemoved, so this pass is not resubmitted.
            this._passCollection[passIndex].IsRemoved = true;
            // Outside edit mode the record must still be in the collection here: replay undoes
            // Count - 1 session passes, a count that includes the one being deleted.
            this.ReSubmitAssemblyPassCollection(null);

            bool isLastPass;
            if (!this._isEditMode)
            {
                this._passCollection.RemoveAt(passIndex);
                // Only the working record remaining means every submitted pass is gone.
                isLastPass = _passCollection.Count == 1;
            }
            else
            {
                // In edit mode the assembly is empty once as many passes were deleted as it
                // originally held.
                isLastPass = this._originalPassCount == _deletedPassIdCollection.Count;
            }

            if (isLastPass)
            {
                ICollection<EstMapItem> items = Context.GetItems();
                int index = 0;
                // The flag keeps ChangrenlaVioQuantity from recording these zeroes as user
                // overrides while the loop runs.
                _resetQuantityOnDeletingPass = true;
                foreach (EstMapItem item in items)
                {
                    // The index is 1-based and counts every line, not only item lines, because
                    // SetItemVariableValue addresses items by their position among all lines.
                    index++;
                    if (item.LineType == LineType.Item)
                    {
                        string error;
                        Context.SetItemVariableValue(index, "Quantity", "0", out error);
                    }
                }

                _resetQuantityOnDeletingPass = false;
            }

            return true;
        }

        /// <summary>
        /// Tags the given items with the pass's sequence id and attaches the same list to the pass.
        /// Nothing happens when the assembly has no select-at-takeoff details or the list is empty.
        /// </summary>
        private void AddSelectAtTakeoffItemsForEditPass(List<SelectAtTakeoffItem> selectedItems, AssignmentPass pass)
        {
            if (this.Context.HasSelectAtTakeoffItems() && selectedItems.Any())
            {
                selectedItems.ForEach(a =>
                {
                    a.PassId = pass.PassSequenceId;
                });
                pass.SelectAtTakeoffItemCollection = selectedItems;
            }
        }

        /// <summary>
        /// Copies the selections stored for a sequence id, in ordinal order of the active details,
        /// and sets each on the session as the selection for the next submitted pass.
        /// </summary>
        private List<SelectAtTakeoffItem> GetSelectAtTakeoffItemsForEditPass(int passSequenceId)
        {
            var result = new List<SelectAtTakeoffItem>();
            if (this.Context.HasSelectAtTakeoffItems())
            {
                var data = this._passCollection.SelectMany(a => a.SelectAtTakeoffItemCollection)
                    .Where(a => a.PassId == passSequenceId);

                foreach (var detail in this.Context.AssemblyTakeoffSession.GetActiveSelectAtTakeoffDetails()
                    .OrderBy(d => d.Ordinal))
                {
                    // Details with no stored selection for this pass are skipped and keep whatever
                    // the session already holds.
                    var selectedItem = data.FirstOrDefault(a => a.Ordinal == detail.Ordinal);
                    if (selectedItem != null)
                    {
                        result.Add(new SelectAtTakeoffItem()
                        {
                            Ordinal = detail.Ordinal,
                            ItemCode = selectedItem.ItemCode,
                            PhaseCode = selectedItem.PhaseCode
                        });
                        var item = this.Context.GetItem(selectedItem.PhaseCode, selectedItem.ItemCode);
                        this.Context.AssemblyTakeoffSession.SetSelectAtTakeoffPassItem(detail, item);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gathers one selection per active detail, in ordinal order, either by asking the user or
        /// from the context's default items. The result is null when the assembly has no
        /// select-at-takeoff details.
        /// </summary>
        private List<SelectAtTakeoffItem> SelectItemAtTakeoff(bool useDefault = false)
        {
            if (!this.Context.HasSelectAtTakeoffItems())
            {
                return null;
            }

            var result = new List<SelectAtTakeoffItem>();
            foreach (var detail in this.Context.AssemblyTakeoffSession.GetActiveSelectAtTakeoffDetails()
                    .OrderBy(d => d.Ordinal))
            {
                StandardDBItemEntity updatedItem = null;

                if (!useDefault)
                {
                    // The dialog overload already applies the chosen item to the session.
                    updatedItem = this.SelectItemAtTakeoff(detail);
                }
                else if (this.Context.SelectAtTakeoffDefaultItems.ContainsKey(detail.Ordinal))
                {
                    // Default items are applied to the session here, since no dialog runs; details
                    // without a default are left out of the result.
                    updatedItem = this.Context.SelectAtTakeoffDefaultItems[detail.Ordinal];
                    this.Context.AssemblyTakeoffSession.SetSelectAtTakeoffPassItem(detail, updatedItem);
                }

                // A cancelled dialog or a missing default adds nothing for that detail.
                if (updatedItem != null)
                    result.Add(new SelectAtTakeoffItem(detail.Ordinal, updatedItem.Phase.PhaseCode, updatedItem.ItemCode));
            }

            return result;

        }

        /// <summary>
        /// Shows the selection dialog for one detail until it is closed, and asks again when the
        /// user declines a unit-mismatch warning. It returns the item the view model holds when the
        /// dialog closes.
        /// </summary>
        private StandardDBItemEntity SelectItemAtTakeoff(EstimateAssemblySelectAtTakeoffDetailEntity estAssemblySelectAtTakeoffDetail)
        {
            var modalDialogService = ServiceLocator.Current.GetInstance<IModalDialogService>();
            var displaySelectionWindow = true;

            while (displaySelectionWindow)
            {
                var viewModel = ServiceLocator.Current.GetInstance<SelectItemAtTakeoffViewModel>();
                var view = viewModel.View as SelectItemAtTakeoffView;

                // An open resource search is closed while the modal dialog shows and reopened when
                // it closes.
                var resourceSearchActivated = this.Context.ResourceSearchActivated;
                if (resourceSearchActivated)
                {
                    this.Context.CloseResourceSearch();
                }

                viewModel.Initialize(estAssemblySelectAtTakeoffDetail, this.Context);
                modalDialogService.ShowDialog
                (
                    view, viewModel,
                    data =>
                     {
                        if (resourceSearchActivated)
                        {
                            this.Context.ActivateResourceSearch();
                        }

                        // Cleared first so any early return ends the loop; only a declined warning
                        // sets it again.
                        displaySelectionWindow = false;

                         if (view.DialogResult == null || !view.DialogResult.Value)
                         {
                             return;
                         }

                        if (viewModel.SelectedItem == null)
                        {
                            return;
                        }

                        // The warning applies only when both the default and the selected item
                        // have a takeoff unit and the unit names differ, ignoring case.
                        if (viewModel.DefaultItem != null &&
                                viewModel.DefaultItem != null &&
                                viewModel.DefaultItem.TakeoffUnit != null &&
                                viewModel.SelectedItem.TakeoffUnit != null &&
                                !string.Equals(viewModel.DefaultItem.TakeoffUnit.Name, viewModel.SelectedItem.TakeoffUnit.Name, StringComparison.InvariantCultureIgnoreCase))
                        {
                            var message = string.Format(Messages.W005, viewModel.SelectedItem.TakeoffUnit.Name, viewModel.DefaultItem.TakeoffUnit.Name);
                            // The warning is Yes/No; answering No reopens the dialog, with a fresh
                            // view model from the service locator, instead of accepting the item.
                            if (!_messageService.ShowWarning(System.Windows.Application.Current.MainWindow, message, "DorriVia", hint: "", setDefaultButton: true, messageBoxButton: MessageBoxButton.YesNo))
                            {
                                displaySelectionWindow = true;
                                return;
                            }
                        }

                        // Accepted selections become the session's item for this detail on the
                        // next submitted pass.
                        this.Context.AssemblyTakeoffSession.SetSelectAtTakeoffPassItem(estAssemblySelectAtTakeoffDetail, viewModel.SelectedItem);

                    }
                );

                // Returns once the dialog closes without a rejected warning. Otherwise the loop
                // shows the dialog again.
                if (!displaySelectionWindow)
                {
                    return viewModel.SelectedItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Rebuilds the session after a failed replay: every undoable change is undone, then each
        /// stored record except the last is resubmitted, and item quantity overrides are reapplied.
        /// </summary>
        private void ReSubmitAllPasses()
        {
            var index = 0;
            var passCount = this._passCollection.Count - 1;
            // Undoing until the audit count reaches zero, rather than a fixed number of times,
            // also clears a replay that stopped part-way.
            while (this.Context.AssemblyTakeoffSession.UndoableAuditActionCount > 0)
            {
                index++;
                this.Context.AssemblyTakeoffSession.UndoLastDimensionPassOrQuantityChange();
            }

            index = 0;
            // passCount is Count - 1 and the loop starts at index zero, so loaded passes are
            // resubmitted too, regardless of _passCountBeforeEdit.
            for (; index < passCount; index++)
            {
                var pass = _passCollection[index];

                //Deleted pass couldn't be caculated
                if (pass.IsRemoved)
                {
                    continue;
                }

                foreach (var variable in pass.ResourceVariableCollection)
                {
                    var error = string.Empty;
                    // "R" formatting round-trips the double through the current-culture parsing in
                    // UpdateResourceVariableValue; errors are ignored so one bad value does not
                    // stop the rebuild.
                    this.UpdateResourceVariableValue(variable.Name, variable.Value.GetDouble().ToString("R", CultureInfo.CurrentCulture), index, out error);
                }

                this.Context.AssemblyTakeoffSession.EvaluateVariables();

                // Always true inside this loop, since index never reaches Count - 1.
                if (index < _passCollection.Count - 1)
                {
                    // Set after the variables so the record's Quantity, not a value set while
                    // applying variables, is what gets submitted.
                    this.Context.AssemblyTakeoffSession.QuantityMultiplier = pass.Quantity;

                    if (this.Context.HasSelectAtTakeoffItems())
                    {
                        // always set selected Items to what they were before the edit
                        var selectedItems = pass.SelectAtTakeoffItemCollection;
                        foreach (var detail in this.Context.AssemblyTakeoffSession.GetActiveSelectAtTakeoffDetails()
                            .OrderBy(d => d.Ordinal))
                        {
                            foreach (var item in selectedItems.Where(a => a.Ordinal == detail.Ordinal))
                            {
                                var selectedItem = this.Context.GetItem(item.PhaseCode, item.ItemCode);
                                this.Context.AssemblyTakeoffSession.SetSelectAtTakeoffPassItem(detail, selectedItem);
                            }
                        }
                    }

                    this.Context.AssemblyTakeoffSession.AddPass();
                }
            }

            // Regenerating the passes resets item quantities, so each override is written again to
            // the estimate line whose id matches its phase and item code; the line index is
            // 1-based.
            if (_overridenItemCollection != null && _overridenItemCollection.Any())
            {
                var itemList = this.Context.GetItems().ToList();
                var estIteamIndex = 0;
                foreach (var item in itemList)
                {
                    estIteamIndex++;
                    foreach (var info in _overridenItemCollection)
                    {
                        if (string.Equals(Helper.CreateItemId(info.PhaseCode, info.ItemCode), item.EstItemId))
                        {
                            var error = string.Empty;
                            this.Context.SetItemVariableValue(estIteamIndex, "Quantity", info.Quantity.ToString(CultureInfo.InvariantCulture), out error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Undoes this session's submitted passes and resubmits them from their records, skipping
        /// removed ones. The optional callback can change a pass just before it is submitted;
        /// afterwards item quantity overrides are reapplied.
        /// </summary>
        private void ReSubmitAssemblyPassCollection(Action<int, AssignmentPass> onPassSubmiting = null)
        {
            var index = 0;
            int passCount;
            // Outside edit mode every record except the working one is replayed. In edit mode only
            // records appended after loading are, since loaded passes stay in the session; for
            // example, 5 loaded and 7 records gives 2.
            if (!_isEditMode)
            {
                passCount = this._passCollection.Count - 1;
            }
            else
            {
                passCount = this._passCollection.Count - this._passCountBeforeEdit;
            }


            // One undo per pass to be replayed; the session is expected to hold at least that many
            // changes.
            while (index < passCount)
            {
                index++;
                this.Context.AssemblyTakeoffSession.UndoLastDimensionPassOrQuantityChange();
            }

            index = 0;
            for (; index < passCount; index++)
            {
                // The offset maps the loop counter to the collection, so in edit mode the replay
                // starts at the first appended record.
                var pass = _passCollection[index + _passCountBeforeEdit];

                //Deleted pass couldn't be caculated
                if (pass.IsRemoved)
                {
                    continue;
                }

                // The clone lets the record's variables be restored if this pass turns out to be
                // out of range.
                var oldPassVarialbesCollection = pass.ResourceVariableCollection.Clone();

                try
                {

                    foreach (var variable in pass.ResourceVariableCollection)
                    {
                        var error = string.Empty;
                        // Stored values are pushed into the session one by one; Quantity also
                        // resets the record's Quantity and the multiplier through
                        // UpdateResourceVariableValue.
                        this.UpdateResourceVariableValue(variable.Name, variable.Value.GetDouble().ToString("R", CultureInfo.CurrentCulture), index + _passCountBeforeEdit, out error);
                    }

                    if (onPassSubmiting != null)
                    {
                        // The callback receives the collection index, the same numbering passIndex
                        // uses in the setters.
                        onPassSubmiting.Invoke(index + _passCountBeforeEdit, pass);
                    }

                    // Compares the loop counter, not the collection index, with the last
                    // collection index.
                    if (index < _passCollection.Count - 1)
                    {
                        // The multiplier is set from the record right before submitting, so it
                        // wins over any value set by the callback.
                        this.Context.AssemblyTakeoffSession.QuantityMultiplier = pass.Quantity;

                        if (this.Context.HasSelectAtTakeoffItems())
                        {
                            // always set selected Items to what they were before the edit
                            var selectedItems = pass.SelectAtTakeoffItemCollection;
                            foreach (var detail in this.Context.AssemblyTakeoffSession.GetActiveSelectAtTakeoffDetails()
                                .OrderBy(d => d.Ordinal))
                            {
                                foreach (var item in selectedItems.Where(a => a.Ordinal == detail.Ordinal))
                                {
                                    var selectedItem = this.Context.GetItem(item.PhaseCode, item.ItemCode);
                                    this.Context.AssemblyTakeoffSession.SetSelectAtTakeoffPassItem(detail, selectedItem);
                                }
                            }
                        }

                        this.Context.AssemblyTakeoffSession.AddPass();
                    }
                }
                catch (TakeoffVariableOutOfRangeException e)
                {
                    // Outside edit mode an out-of-range pass always restores its variables and
                    // rethrows. In edit mode the offending variables are first retried at their
                    // minimum value.
                    bool outOfRangeAssignedOldValue = this._isEditMode;
                    if (this._isEditMode)
                    {
                        try
                        {
                            foreach (var takeoffVariable in e.OutOfRangrenlaVioVariables)
                            {
                                var error = string.Empty;
                                // MinimumValue is formatted in the current culture, matching the
                                // parsing in UpdateResourceVariableValue; a rejected minimum
                                // throws into the catch below.
                                outOfRangeAssignedOldValue = UpdateResourceVariableValue(takeoffVariable.Name, takeoffVariable.Variable.MinimumValue.ToString(), index + _passCountBeforeEdit, out error);
                                if (!outOfRangeAssignedOldValue)
                                {
                                    throw e;
                                }
                            }

                            // After clamping, the snapshot is refreshed and the pass submitted, so
                            // the replay moves on to the next record without running the callback
                            // or restoring selections for this one.
                            pass.ResourceVariableCollection = GetVariables();
                            this.Context.AssemblyTakeoffSession.AddPass();
                        }
                        catch
                        {
                            outOfRangeAssignedOldValue = false;
                        }
                    }

                    // When clamping was not possible the record gets its pre-replay variables back
                    // before the exception leaves; the setters' handlers then rebuild all passes.
                    if (!outOfRangeAssignedOldValue)
                    {
                        pass.ResourceVariableCollection = oldPassVarialbesCollection;
                        throw e;
                    }
                }
            }

            // Item quantity overrides are written back after the passes are regenerated, as in
            // ReSubmitAllPasses.
            if (_overridenItemCollection != null && _overridenItemCollection.Any())
            {
                var itemList = this.Context.GetItems().ToList();
                var estIteamIndex = 0;
                foreach (var item in itemList)
                {
                    estIteamIndex++;
                    foreach (var info in _overridenItemCollection)
                    {
                        if (string.Equals(Helper.CreateItemId(info.PhaseCode, info.ItemCode), item.EstItemId))
                        {
                            var error = string.Empty;
                            this.Context.SetItemVariableValue(estIteamIndex, "Quantity", info.Quantity.ToString(CultureInfo.InvariantCulture), out error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses a stored assignment context, finds its assembly in the estimate, opens a session
        /// on it and rebuilds one record per existing dimension pass in edit mode. It returns false
        /// with the message on most failures, after clearing the handler, but lets
        /// PassNotFoundException propagate.
        /// </summary>
        public override bool LoadAssignment(string context, out string error)
        {
            error = string.Empty;

            // Clear leaves one fresh pass in the collection; it is dropped below once the
            // session's pass count is known.
            this.Clear();
            this._isEditMode = true;
            try
            {
                var assignmentContext = new SageAssignmentContext();

                // NOTE: StringReader cannot be used here (value changes not reflected for RstringReader)
                RStringReader reader = new RStringReader(ref context);

                assignmentContext.StreamIn(reader);

                // The lists from the context replace the handler's own, so later deletions and
                // overrides extend what was stored.
                this._overridenItemCollection = assignmentContext.OverridenItemCollection;
                this._deletedPassIdCollection = assignmentContext.DeletedPassIdCollection;
                this._originalPassCount = assignmentContext.OriginalPassCount;


                // The record id links the context to its assembly; without it and the assembly id
                // the assembly cannot be found.
                if (string.IsNullOrEmpty(assignmentContext.RecordId))
                {
                    throw new ArgumentException("recordId");
                }

                if (string.IsNullOrEmpty(assignmentContext.AssemblyId))
                {
                    throw new ArgumentException("AssemblyId");
                }

                // The assembly whose record-id attachment matches wins; otherwise one named after
                // AssemblyId that has no record-id attachment is used, so an assembly tagged with
                // another record id is not picked.
                var assemblies = this.Context.EstimateAssemblyService.ReadAssemblies(assignmentContext.AssemblyId);
                var assembly = assemblies.FirstOrDefault(a =>
                                                         a.Attachments.FirstOrDefault(attachment =>
                                                                                      attachment.Name ==
                                                                                      AssemblyRecordIdParamaterName &&
                                                                                      attachment.Data ==
                                                                                      assignmentContext.RecordId) !=
                                                         null);

                if (assembly == null)
                {
                    assembly =
                        assemblies.FirstOrDefault(
                                                  a =>
                                                  string.Equals(a.Name, assignmentContext.AssemblyId) &&
                                                  a.Attachments.All(at => at.Name != AssemblyRecordIdParamaterName));
                }
                if (assembly == null)
                {
                    throw new Exception("The assembly is deleted in the source ESTIMATE.");
                }

                // WriteZeroQuantityItems is read with .Value, so the context setting must be set
                // before loading.
                this.Context.AssemblyTakeoffSession = new AssemblyTakeoffSession(assembly, this.Context.TakeoffSessionCache)
                {
                    WriteZeroQuantityItems = this.Context.WriteZeroQuantityItems.Value
                };
                this.Context.Notes = this.Context.AssemblyTakeoffSession.Assembly.Note;
                // Notes stored as RTF, recognized by the {\rtf1 header, are converted to plain
                // text by loading them into a WinForms RichTextBox and reading its Text.
                if (this.Context.Notes.StartsWith(@"{\rtf1", StringComparison.Ordinal))
                {
                    using (var rtfTb = new RichTextBox())
                    {
                        rtfTb.Rtf = this.Context.Notes;
                        this.Context.Notes = rtfTb.Text;
                    }
                }
                this.Context.AssemblyTakeoffSession.LoadMissingItems();
                var hasPass = assignmentContext.SelectAtTakeoffItemCollection.Any();
                this._selectAtTakeoffItems = assignmentContext.SelectAtTakeoffItemCollection;
                // The number of passes already in the session fixes both the records rebuilt here
                // and the offset edit-mode replay starts from.
                var passCount = this.Context.AssemblyTakeoffSession.DimensionPassCount;
                _passCollection.Clear();
                _passCountBeforeEdit = passCount;
                // Reset so the loop can set it to each rebuilt pass's sequence id; AddPass later
                // continues from the last one.
                _passId = 0;
                var iCount = 0;
                while (iCount < passCount)
                {
                    var variableCollection = this.Context.AssemblyTakeoffSession.GetDimensionPassVariables(iCount);
                    var takeoffVariableCollection = this.Context.AssemblyTakeoffSession.TakeoffVariables;
                    // Each session pass's stored dimension values are copied into the takeoff
                    // variables and evaluated, so the record built below shows that pass's values.
                    foreach (var variable in takeoffVariableCollection)
                    {
                        var assemblyVariable = variableCollection.FirstOrDefault(a => a.Name == variable.Name);
                        if (assemblyVariable != null)
                        {
                            variable.Value = assemblyVariable.Value;
                        }
                    }

                    this.Context.AssemblyTakeoffSession.EvaluateVariables();

                    var pass = new AssignmentPass();
                    var passVariableCollection = new Collection<EstResVariable>();
                    var quantityVariable = new EstResVariable { Just = Justify.Right, Type = RVar.VarType.Double, DisplayFormatString = "N3", Name = "Quantity", RestrictCaching = true, Uom = "each" };
                    // The Quantity variable takes the pass's own multiplier rather than the
                    // session's current one.
                    quantityVariable.Value.SetDouble(this.Context.AssemblyTakeoffSession.GetDimensionPassQuantityMultiplier(iCount));
                    passVariableCollection.Add(quantityVariable);
                    // Same display-order filter and ordering as GetVariables, so loaded records
                    // match snapshots taken later.
                    takeoffVariableCollection.Where(item => item.DisplayOrder.HasValue && item.DisplayOrder.Value >= 0)
                        .OrderBy(item => item.DisplayOrder).ToList().ForEach(item =>
                                                                             {
                                                                                 EstResVariable variable =
                                                                                     new EstResVariable
                                                                                     {
                                                                                         ItemIdx = item.DisplayOrder.Value,
                                                                                         Just = Justify.Right,
                                                                                         AffectsDisplayOrder =
                                                                                             item.InFormulaCondition
                                                                                     };

                                                                                 this.InitializeVariable(variable,
                                                                                                   item.Variable);

                                                                                 variable.Value.SetDouble(item.Value ??
                                                                                                          0);

                                                                                 passVariableCollection.Add(variable);
                                                                             });

                    pass.ResourceVariableCollection = passVariableCollection;

                    // Sequence ids shift down by the number of deleted passes before this one, but
                    // passes at or after the original count keep their position-based id. For
                    // example, with 4 original passes and index 1 deleted, index 2 gets 2 + 1 - 1
                    // = 2 and index 4 gets 5.
                    var updatePassDeleted = this._deletedPassIdCollection.Count(a => a < iCount);
                    if (iCount > this._originalPassCount - 1)
                    {
                        updatePassDeleted = 0;
                    }
                    pass.PassSequenceId = _passId = iCount + 1 - updatePassDeleted;
                    if (hasPass)
                    {
                        // Stored selections are matched by position plus one and then retagged
                        // with the record's shifted sequence id, which is what later lookups use.
                        foreach (var item in assignmentContext.SelectAtTakeoffItemCollection.ToList().Where(a => a.PassId == iCount + 1))
                        {
                            pass.SelectAtTakeoffItemCollection.Add(new SelectAtTakeoffItem()
                            {
                                ItemCode = item.ItemCode,
                                PhaseCode = item.PhaseCode,
                                Ordinal = item.Ordinal,
                                PassId = item.PassId
                            });
                        }

                        if (pass.SelectAtTakeoffItemCollection != null)
                            foreach (var item in pass.SelectAtTakeoffItemCollection)
                            {
                                item.PassId = pass.PassSequenceId;
                            }
                    }

                    int passRevisionIndex = 0;
                    this._passCollection.Add(pass);
                    // Entries exist only for positions the stored context wrote a pass id for.
                    if (assignmentContext.PassIdCollection.Count > iCount)
                    {
                        if (_deletedPassIdCollection.Contains(iCount))
                        {
                            // Deleted passes keep no selections, so they are not carried into the
                            // next save.
                            pass.SelectAtTakeoffItemCollection?.Clear();
                        }
                        else
                        {
                            // Takeoff writes these ids with invariant formatting; a value that is
                            // not a number or does not fit Int16 throws here and makes the load
                            // fail.
                            passRevisionIndex = Convert.ToInt16(assignmentContext.PassIdCollection[iCount]);
                            // An entry is recorded unless the stored id equals the index minus one
                            // and no deletion precedes it; for example, index 2 with stored "2"
                            // gives a revision entry with NewPassIndex 2 and IsNew false.
                            if (passRevisionIndex != iCount - 1 || updatePassDeleted != 0)
                            {
                                this._modifiedPassInfoCollection.Add
                                (
                                    new PassRevisionInfo
                                    {
                                        ActualPassIndex = iCount,
                                        ActualPassSequenceId = _passId,
                                        NewPassIndex = passRevisionIndex,
                                        IsNew = false
                                    }
                                );
                            }
                        }
                    }

                    iCount++;
                }


                // Override quantities are refreshed from each matching item's current generated
                // quantity, and overrides with no matching item keep their stored value.
                if (_overridenItemCollection != null && _overridenItemCollection.Any())
                {
                    ICollection<EstMapItem> items = this.Context.GetItems();

                    foreach (var a in _overridenItemCollection)
                    {
                        var id = Helper.CreateItemId(a.PhaseCode, a.ItemCode);
                        var itemResource = items.FirstOrDefault(item => string.Equals(id, item.EstItemId));
                        if (itemResource != null)
                        {
                            a.Quantity = itemResource.QuantityGenerated;
                        }
                    }
                }

                // An assembly with no dimension passes cannot be edited, so this specific
                // exception is raised and passed on to the caller.
                if (_passCollection.Count == 0)
                {
                    throw new PassNotFoundException();
                }

                return true;
            }
            catch (Exception e)
            {
                if (e is PassNotFoundException)
                {
                    throw;
                }
                // Any other failure resets the handler to a new, empty takeoff before reporting
                // the message.
                this.Clear();
                error = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the handler to new mode with one empty working pass; Initialize restores the
        /// pass collection, overrides and faulted state.
        /// </summary>
        public override void Clear()
        {
            this._originalPassCount = 0;
            this._passCountBeforeEdit = 0;
            this._isEditMode = false;
            this.Initialize();
            this._modifiedPassInfoCollection.Clear();
            // Cleared so a new assembly must be added before one-time items can be.
            this._resourceAdded = false;//used in code to indicate whether a resource has been added
            _deletedPassIdCollection.Clear();
        }

        /// <summary>
        /// Leaves exactly one record with sequence id 1, the working pass that every new-mode
        /// method expects at the end of the collection.
        /// </summary>
        private void Initialize()
        {
            this.FaultedState = false;
            this._passCollection.Clear();
            _overridenItemCollection.Clear();
            _passId = 1;
            _passCollection.Add(new AssignmentPass { PassSequenceId = _passId });
        }

        /// <summary>
        /// Empties the collections without adding the working pass, so Clear or LoadAssignment must
        /// run before passes are indexed again. _modifiedPassInfoCollection, _passCountBeforeEdit
        /// and _resourceAdded are left as they are.
        /// </summary>
        public override void Close()
        {
            this._isEditMode = false;
            this._originalPassCount = 0;
            this._passCollection.Clear();
            this._deletedPassIdCollection.Clear();
            this._overridenItemCollection.Clear();
            this.FaultedState = false;
        }

        /// <summary>
        /// Returns the index a pass is stored under in the saved context: the replacement index
        /// from the first revision entry for that position, otherwise the position itself, always
        /// with invariant formatting for LoadAssignment to parse.
        /// </summary>
        private string GetPassId(int passIndex)
        {
            var passInfoId = this._modifiedPassInfoCollection.FirstOrDefault(item => item.ActualPassIndex == passIndex);
            if (passInfoId != null)
            {
                return passInfoId.NewPassIndex.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            return passIndex.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes the session's entities to the estimate and returns the serialized assignment
        /// context that LoadAssignment reads back. Handler state is cleared only on success; each
        /// failure returns IsSuccess false with a message and leaves the passes in place.
        /// </summary>
        public override AssignmentResult Takeoff()
        {
            var result = new AssignmentResult();

            var assignmentContext = new SageAssignmentContext();

            // Save pass context
            if (!this._isEditMode)
            {
                // Outside edit mode removed records are skipped, and the working record is
                // included.
                for (int index = 0; index < this._passCollection.Count; index++)
                {
                    if (!this._passCollection[index].IsRemoved)
                    {
                        assignmentContext.PassIdCollection.Add(GetPassId(index));
                    }

                }

            }
            else
            {
                // In edit mode every record, including reversals, replacements and removed ones,
                // gets an id, so positions line up with the session's passes on the next load.
                for (int index = 0; index < this._passCollection.Count; index++)
                {
                    assignmentContext.PassIdCollection.Add(GetPassId(index));
                }
            }

            foreach (var passId in this._deletedPassIdCollection)
            {
                assignmentContext.DeletedPassIdCollection.Add(passId);
            }

            foreach (var item in this._overridenItemCollection)
            {
                assignmentContext.OverridenItemCollection.Add(item);
            }

            // Outside edit mode the working record is not a pass, so it is not counted; in edit
            // mode the count from the first takeoff is kept.
            if (!this._isEditMode)
            {
                assignmentContext.OriginalPassCount = this._passCollection.Count - 1;
            }
            else
            {
                assignmentContext.OriginalPassCount = this._originalPassCount;
            }

            // Save into Stringwriter
            RStringWriter writer = new RStringWriter();
            try
            {
                // A fresh id is used only when the assembly has no record-id attachment yet;
                // otherwise the existing one is reused, so later loads keep finding this assembly.
                string recordId = Guid.NewGuid().ToString();
                this.Context.AssemblyTakeoffSession.Assembly.Note = Context.Notes;

                var attachments = this.Context.AssemblyTakeoffSession.Assembly.Attachments;

                var attachment = attachments.FirstOrDefault(
                    attachment => attachment.Name == AssemblyRecordIdParamaterName);
                if (attachment == null)
                {
                    attachments.Add(new AssemblyAttachmentEntity(AssemblyRecordIdParamaterName, recordId));
                }
                else
                {
                    recordId = attachment.Data;
                }

                assignmentContext.RecordId = recordId;
                assignmentContext.AssemblyId = this.Context.AssemblyTakeoffSession.Assembly.Name;

                // This write is what raises the lock, automation and validation exceptions handled
                // below.
                this.Context.WriteAssemblyTakeoffSessionEntities();
                this._passCountBeforeEdit = 0;

                if (this.Context.HasSelectAtTakeoffItems())
                {
                    if (!_isEditMode)
                    {
                        foreach (var pass in this._passCollection)
                        {
                            foreach (var da in pass.SelectAtTakeoffItemCollection)
                            {
                                assignmentContext.SelectAtTakeoffItemCollection.Add(da);
                            }
                        }
                    }
                    else
                    {
                        // In edit mode the list read at load time is written back unchanged.
                        assignmentContext.SelectAtTakeoffItemCollection = this._selectAtTakeoffItems;
                    }
                }

                // Clear runs before streaming out, which is safe because the context object
                // already holds everything that gets written.
                this.Clear();
                result.IsSuccess = true;
                assignmentContext.StreamOut(writer);
                result.Context = writer.GetText();

                return result;
            }
            catch (global::DorriVia.Data.EstimateLockException e)
            {
                this.Context.Logger.LogError(e);
                result.IsSuccess = false;
                result.Error = "The estimate cannot be saved. It was exclusively opened by another user.";
                return result;
            }
            catch (global::DorriVia.EstimatingAutomationException e)
            {
                this.Context.Logger.LogError(e);
                result.IsSuccess = false;
                result.Error = e.Message;
                return result;
            }
            catch (EntityValidationException e)
            {
                this.Context.Logger.LogError(e);
                result.IsSuccess = false;
                result.Error = "An unknown error occurred when trying to save the estimate. Please contact IT support.";
                // Outside edit mode, a validation failure whose inner message is exactly "The
                // maximum length is 20." gets a specific message naming the item when it can be
                // found.
                if (!this._isEditMode && e.InnerException != null && !string.IsNullOrEmpty(e.InnerException.Message) && e.InnerException.Message == "The maximum length is 20.")
                {
                    var invalidEntity = e.InvalidEntity.ToString();
                    var itemNumber = string.Empty;
                    // The item number is cut out of the entity's text; for example "...
                    // ItemSourceName='AB12' ..." splits to "AB12' ...", and splitting that on the
                    // quote gives AB12.
                    var itemSourceNameSplit = invalidEntity.Split(new string[] { "ItemSourceName='" }, StringSplitOptions.None);
                    if (itemSourceNameSplit.Length > 1)
                    {
                        itemSourceNameSplit = itemSourceNameSplit[1].Split('\'');
                        if (itemSourceNameSplit.Length > 1)
                        {
                            itemNumber = itemSourceNameSplit[0];
                        }
                    }

                    if (!string.IsNullOrEmpty(itemNumber))
                    {
                        result.Error = $"This version of the DorriVia SDK currently limits Item Table DESCRIPTIONS to 20 characters." +
                                       Environment.NewLine + "You will either need to upgrade to a later version of DorriVia, " +
                                       $"OR you can edit the Sage Database and reduce the Item Table DESCRIPTION for '{itemNumber}' to a maximum of 20 characters.";
                    }
                    else
                    {
                        result.Error = $"This version of the DorriVia SDK currently limits Item Table DESCRIPTIONS to 20 characters." +
                                       Environment.NewLine + "You will either need to upgrade to a later version of DorriVia, " +
                                       $"OR you can edit the Sage Database and reduce the Item Table DESCRIPTION to a maximum of 20 characters.";
                    }
                }

                return result;
            }
            catch (EstimateEngineException e)
            {
                result.IsSuccess = false;
                result.Error = e.Message;
                return result;
            }
            catch (Exception e)
            {
                this.Context.Logger.LogError(e);
                result.IsSuccess = false;
                result.Error = "An unknown error occurred when trying to save the estimate. Please contact IT support.";
                return result;
            }
        }

        /// <summary>
        /// Returns "Name Description" for the loaded assembly in edit mode or once a resource was
        /// added; otherwise it returns an empty string and a "No assembly is selected." error.
        /// </summary>
        public override string GetCurrentAssemblyFullName(out string error)
        {
            error = string.Empty;

            if (this._isEditMode || (!this._isEditMode && this._resourceAdded == true))
            {
                return string.Format("{0} {1}", this.Context.AssemblyTakeoffSession.Assembly.Name, this.Context.AssemblyTakeoffSession.Assembly.Description.Trim());
            }
            else
            {
                // In this branch _resourceAdded is always false, so the error is always set.
                if (this._resourceAdded == false)
                {
                    error = "No assembly is selected.";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Same gating as GetCurrentAssemblyFullName, but returns only the trimmed description.
        /// </summary>
        public override string GetCurrentAssemblyName(out string error)
        {
            error = string.Empty;

            if (this._isEditMode || (!this._isEditMode && this._resourceAdded == true))
            {
                return this.Context.AssemblyTakeoffSession.Assembly.Description.Trim();
            }
            else
            {
                if (this._resourceAdded == false)
                {
                    error = "No assembly is selected.";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Records a user-entered item quantity as an override keyed by item and phase code,
        /// replacing any earlier value; replay later writes it back onto the item.
        /// </summary>
        public override void ChangrenlaVioQuantity(EstimateItemEntity estimateItem, double quantity)
        {
            if (_resetQuantityOnDeletingPass)
            {
                return;
            }

            // Both codes are compared exactly, so codes that differ only in padding or case create
            // separate overrides.
            var itemInfo = this._overridenItemCollection.FirstOrDefault(a => a.ItemCode == estimateItem.ItemCode
            && a.PhaseCode == estimateItem.Phase.PhaseCode);
            if (itemInfo != null)
            {
                itemInfo.Quantity = quantity;
            }
            else
            {
                this._overridenItemCollection.Add(new ItemInfo
                {
                    ItemCode = estimateItem.ItemCode,
                    PhaseCode = estimateItem.Phase.PhaseCode,
                    Quantity = quantity,
                });
            }

        }

        /// <summary>
        /// Replaces a one-time item, found by its position in the assembly, with a new
        /// standard-database item using the given code and the one-time item's phase, unit,
        /// categories and description. It returns the new resource, or null with an error.
        /// </summary>
        public override ItemResource AddAndSubstituteItem(string newItemCode, int itemIndex, out string error)
        {
            error = string.Empty;
            if (string.IsNullOrEmpty(newItemCode))
            {
                error = "The Item code cannot be empty";
                return null;
            }

            try
            {
                var estimateItem = this.Context.GetAssemblyItemByIndex(itemIndex);
                // Only one-time items, whose code is "|", can be replaced; any other item throws
                // and ends in the generic error below.
                if (estimateItem.ItemCode != "|")
                {
                    throw new InvalidOperationException();
                }
                // The new item gets exactly the cost categories that apply to the one-time item,
                // in a fixed order: material, labor, equipment, other, subcontract.
                var categoryCollection = new List<CostCategory>();
                if (estimateItem.MaterialCategory.IsApplicable)
                {
                    categoryCollection.Add(CostCategory.Material);
                }
                if (estimateItem.LaborCategory.IsApplicable)
                {
                    categoryCollection.Add(CostCategory.Labor);
                }
                if (estimateItem.EquipmentCategory.IsApplicable)
                {
                    categoryCollection.Add(CostCategory.Equipment);
                }
                if (estimateItem.OtherCategory.IsApplicable)
                {
                    categoryCollection.Add(CostCategory.Other);
                }
                if (estimateItem.SubcontractCategory.IsApplicable)
                {
                    categoryCollection.Add(CostCategory.Subcontract);
                }

                // The group phase comes from the first standard-database item in the same phase
                // that has one; if there is none the next dereference throws and the generic error
                // is returned.
                StandardDBItemEntity sourceItem = this.Context.StandardDBItemCollection
                    .Where(a => a.Phase != null && a.GroupPhase != null && a.Phase.PhaseCode == estimateItem.Phase.PhaseCode)
                    .FirstOrDefault();

                PhaseEntity parentPhase = null;
                PhaseEntity groupPhase = null;
                parentPhase = this.Context.GetPhaseEntity(estimateItem.Phase.PhaseCode);
                groupPhase = sourceItem.GroupPhase;

                StandardDBItemEntity newItem = Context.AddItemToStandardDatabase(newItemCode, groupPhase, parentPhase, estimateItem.TakeoffUnit.Name, categoryCollection, estimateItem.Description, out error);
                string newItemResourceId = string.Empty;

                // A non-empty error from AddItemToStandardDatabase skips the substitution and
                // returns null with that error.
                if (string.IsNullOrEmpty(error))
                {
                    var originalEstimateItem = this.Context.GetAssemblyItemByIndex(itemIndex);
                    newItemResourceId = Helper.CreateItemId(newItem.Phase.PhaseCode, newItem.ItemCode);
                    this.Context.AssemblyTakeoffSession.SubstituteItem(originalEstimateItem, newItem);
                    // The notification key is the group phase code, when present, concatenated
                    // with the phase code.
                    this.Context.NotifyItemUpdateEvent(estimateItem.GroupPhase?.PhaseCode + estimateItem.Phase.PhaseCode);

                    string newItemName = string.Format("{0} {1} {2}", newItem.Phase.PhaseCode.Trim(), newItem.ItemCode.Trim(), newItem.Description);

                    this.Context.NewDbItemCollection.Add(newItem);
                    // OldResourceId pairs the phase with "___" so the caller can find the replaced
                    // one-time entry.
                    return new ItemResource(newItemResourceId, newItemName, estimateItem.Description, false)
                    {
                        OldResourceId = Helper.CreateItemId(estimateItem.Phase.PhaseCode, "___")
                    };
                }
            }
            catch (Exception ex)
            {
                this.Context.Logger.LogError(ex);
                error = "An error occured when creating the new item. Please try again by reloading the assignment.";
            }

            return null;
        }

        /// <summary>
        /// Returns the assembly's note as plain text, converting RTF content as LoadAssignment
        /// does; isItem does not change the lookup.
        /// </summary>
        internal override string GetResourceDefaultNotes(string resourceId, bool isItem)
        {
            StandardDBAssemblyEntity standardDBAssemblyEntity = this.Context.GetAssembly(resourceId);
            string notes = standardDBAssemblyEntity.Note;
            if (standardDBAssemblyEntity.Note.StartsWith(@"{\rtf1", StringComparison.Ordinal))
            {
                using (RichTextBox rtfTb = new RichTextBox())
                {
                    rtfTb.Rtf = standardDBAssemblyEntity.Note;
                    notes = rtfTb.Text;
                }
            }
            return notes;
        }
    }
}
