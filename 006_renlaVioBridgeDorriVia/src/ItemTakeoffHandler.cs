/*
 * Manages an item takeoff against an estimating database that is reached through COM iterators,
 * keeping one assignment pass per takeoff pass in _passCollection. The last pass in that list is
 * always the open pass; the earlier ones are completed passes. A variable change on the open pass
 * is written straight into Context.ItemTakeoff. A change on an earlier pass, or any change in edit
 * mode, clears the takeoff and replays every pass through ReSubmitItemPassCollection. GetVariables
 * builds each pass's variable list: Quantity first, then one variable per item that has no
 * variable definitions, then the takeoff's variable values in display order. The items without
 * definitions are cached in _noFormulaItemVariables, keyed by their 1-based position in the
 * takeoff array, and that cache is shared by GetVariables, UpdateResourceVariableValue, AddPass
 * and the replay. Initialize must have run, as it does in the constructor and in Clear, so that
 * the list always holds the open pass.
 */
using DevExpress.Xpf.Core;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.DorriVia.Resources;
using renlaVio.Bridge.DorriVia.Properties;
using renlaVio.Bridge.DorriVia.ViewModels;
using static renlaVio.Domain.RVar;
using renlaVio.Bridge.DorriVia.SQL;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Waf.Applications.Services;

using Interop.PEDataObj;
using DevExpress.Xpf.Editors.Helpers;

namespace renlaVio.Bridge.DorriVia {
    #region Item Takeoff Handler

    /// <summary>
    /// Keeps a list of AssignmentPass objects in step with Context.ItemTakeoff. Every list position
    /// up to Count - 2 matches a pass already closed in the takeoff, and the last position is the
    /// pass still being entered.
    /// </summary>
    public class ItemTakeoffHandler : TakeoffHandler {

        #region Fields

        /// <summary>
        /// Set by OnNewResourceRequested and cleared only by Clear, so it stays true across Close.
        /// </summary>
        private bool _resourceAdded;
        /// <summary>
        /// When true, every variable change goes through the replay path, and the pass index is
        /// shifted down by the number of deleted positions below it. Close and Clear reset it to
        /// false.
        /// </summary>
        private bool _isEditMode;
        /// <summary>
        /// Initialize always seeds this list with one pass whose sequence id is 1. AddPass appends
        /// to it and DeletePass removes from it. Positions in the list are the pass indexes that
        /// the public methods take.
        /// </summary>
        private readonly Collection<AssignmentPass> _passCollection;
        /// <summary>
        /// Key is the 1-based position in TakeoffItemArray of an item with no variable definitions.
        /// The value's Description doubles as the variable name, and its Quantity is the cached
        /// value pushed back into the takeoff.
        /// </summary>
        private readonly Dictionary<int, NoFormulaItem> _noFormulaItemVariables = new Dictionary<int, NoFormulaItem>();
        /// <summary>
        /// Read by the AddPass error path and rewritten by DeletePass; only Clear empties it.
        /// </summary>
        private readonly Collection<ItemPassInfo> _itemPassInfoCollection = new Collection<ItemPassInfo>();
        /// <summary>
        /// Quantity value given to the next pass. Initialize and Close set it to 1, every accepted
        /// Quantity assignment overwrites it, and AddPass writes it to the takeoff before closing a
        /// pass.
        /// </summary>
        private double _itemQuantity;
        /// <summary>
        /// DeletePass adds the list position of each deleted pass here; Close and Clear empty it.
        /// </summary>
        private List<int> _deletedPassIdCollection = new List<int>();
        /// <summary>
        /// Last sequence id handed out. The seed pass uses 1 and AddPass pre-increments, so added
        /// passes get 2, 3 and so on, and ids are not reused after a delete until Initialize runs.
        /// </summary>
        private int _passId = 1;
        /// <summary>
        /// List positions of deleted passes at the time of deletion. In edit mode, each entry below
        /// the requested index lowers it by one; for example, entries [1, 3] and passIndex 4 give
        /// index 2.
        /// </summary>
        private List<int> _deletedPassIndexCollection = new List<int>();

        #endregion

        #region Constructor

        /// <summary>
        /// The list must exist before Initialize runs, because Initialize clears it and seeds the
        /// open pass; it also clears Context.ItemTakeoff, so the base constructor has to have
        /// stored the context first.
        /// </summary>
        public ItemTakeoffHandler(SageEstimateContext context) : base(context) {
            _passCollection = new Collection<AssignmentPass>();
            Initialize();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Becomes true after the first OnNewResourceRequested call and stays true until Clear.
        /// </summary>
        public override bool ResourceAdded {
            get { return _resourceAdded; }
        }

        #endregion              

        #region Methods

        /// <summary>
        /// Splits the resource id into phase and item code, looks the item up in the database, and
        /// on a hit builds a mapping described as "phase code description" with the first two parts
        /// trimmed.
        /// </summary>
        public override EstMapping AddResource(string resourceId, int passIndex) {
            // The iterator buffer is filled with phase and code as the search key, EQ positions on
            // it, and after a successful Current the same buffer is read for the item's
            // Description.
            var iterator = Context.Database.DBItems.NewIterator(1);
            var item = ((IPEItem)iterator.Buffer);
            item.PhaseCode = Helper.GetPhase(resourceId);
            item.Code = Helper.GetItemCode(resourceId);
            iterator.EQ(null);

            var status = iterator.Current();
            if (eITERATOR_CONDITION.ITERATOR_RESULT_OK == status) {
                var estMapping = new EstMappingPEComItem(Context,
                           item.PhaseCode,
                           item.Code,
                           String.Format("{0} {1} {2}", item.PhaseCode.Trim(), item.Code.Trim(), item.Description)
                           );

                // Registers the mapping and sets the resource-added flag before handing the
                // mapping back.
                OnNewResourceRequested(passIndex, estMapping);
                return estMapping;

            }
            // Any iterator status other than OK is reported as a missing item through a plain
            // Exception.
            throw new Exception(string.Format("Item {0} not found", resourceId));
        }

        /// <summary>
        /// The flag is set before Register runs, so it is true even when registration returns
        /// false; currentPassIndex plays no part.
        /// </summary>
        public override bool OnNewResourceRequested(int currentPassIndex, SageEstMapping newResource) {
            _resourceAdded = true;
            return newResource.Register();
        }

        /// <summary>
        /// Rebuilds a pass's variable list from the current takeoff state. New passes inherit the
        /// latest Quantity, the cached quantities for items without definitions, and the takeoff's
        /// current variable values.
        /// </summary>
        private ICollection<EstResVariable> GetVariables() {
            bool affectsDispOrder = false;
            IPEArray variables = null;
            // An empty VariableValues array leaves variables null, and the method then returns
            // after the no-formula part.
            if (Context.ItemTakeoff.VariableValues.Count > 0) {
                variables = Context.ItemTakeoff.VariableValues;
            }
            // Only the extended takeoff interface exposes whether Quantity affects display order.
            affectsDispOrder = ((IPEItemTakeoffEx)(Context.ItemTakeoff)).QuantityAffectsDisplayOrder;


            // Carries _itemQuantity, so the newest accepted Quantity is what the next pass starts
            // with; the cap is 99999999.
            var quantityVariable = new EstResVariable {
                Just = Justify.Right,
                Type = VarType.Double,
                DisplayFormatString = "N3",
                Name = "Quantity",
                RestrictCaching = true,
                Uom = "each",
                DefaultValueExists = true
            };
            quantityVariable.Value.SetDouble(_itemQuantity);
            quantityVariable.MaxValue.SetDouble(99999999);
            quantityVariable.DefaultValueExists = true;
            quantityVariable.AffectsDisplayOrder = affectsDispOrder;

            var variableCollection = new Collection<EstResVariable> {
                quantityVariable
            };

            var selectFormulaVariables = Context.ItemTakeoff.TakeoffItemArray;

            // The takeoff array is 1-based, so iCount runs from 1 to Count inclusive, and that
            // value is also the cache key.
            for (int iCount = 1; selectFormulaVariables.Count >= iCount; iCount++) {
                var selectFormulaVariable = (IPRenlaVioItem)selectFormulaVariables[iCount];

                // Entries whose item code is "|" are passed over without a database lookup.
                if (selectFormulaVariable.ItemCode == "|") {
                    continue;
                }

                // Each entry is looked up in DBItems the same way as in AddResource; only found
                // items with zero variable definitions yield a variable.
                var iterator = Context.Database.DBItems.NewIterator(1);
                var item = (IPEItem)iterator.Buffer;
                item.PhaseCode = selectFormulaVariable.PhaseCode;
                item.Code = selectFormulaVariable.ItemCode;
                iterator.EQ(null);
                var status = iterator.Current();

                if (eITERATOR_CONDITION.ITERATOR_RESULT_OK == status) {
                    if (item.VariableDefinitions.Count == 0) {
                        // A position is cached only the first time it is seen. Later calls reuse
                        // the cached quantity, which UpdateResourceVariableValue may have changed,
                        // instead of rereading TakeoffQuantity.
                        if (_noFormulaItemVariables.Keys.All(key => key != iCount)) {
                            _noFormulaItemVariables.Add(iCount,
                            new NoFormulaItem {
                                Description = selectFormulaVariable.Description,
                                Quantity = selectFormulaVariable.TakeoffQuantity
                            });
                        }

                        // Named after the item's description. That name is the only thing
                        // UpdateResourceVariableValue and the replay use to recognise a no-formula
                        // variable, so items with equal descriptions are updated together.
                        var select = new EstResVariable {
                            Just = Justify.Right,
                            Type = VarType.Double,
                            RestrictCaching = true,
                            DisplayFormatString = "N3",
                            Name = _noFormulaItemVariables[iCount].Description,
                            Uom = selectFormulaVariable.TakeoffUnit,
                            AffectsDisplayOrder = true,
                            DefaultValueExists = true
                        };

                        var quantity = _noFormulaItemVariables[iCount].Quantity;
                        select.Value.SetDouble(quantity);
                        select.MaxValue.SetDouble(99999999);
                        variableCollection.Add(select);
                    }
                }
            }

            if (variables == null) {
                return variableCollection;
            }

            var variableCount = variables.Count;
            int i;
            // Slots are indexed by DisplayOrder - 1, so a value with DisplayOrder 3 lands in slot
            // 2; values with DisplayOrder 0 or below are left out.
            var variableArr = new IPEVariableValue[GetVariableCount(variables)];
            for (i = 0; i < variableCount; i++) {
                // VariableValues is 1-based, hence i + 1.
                var variable = (IPEVariableValue)variables[i + 1];
                var index = variable.DisplayOrder - 1;
                if (index >= 0) {
                    variableArr[index] = variable;
                }
            }

            // Any is true for any non-empty array even if every slot is null; the Where then drops
            // empty slots, and sorting by DisplayOrder fixes the final order.
            if (variableArr.Any()) {
                variableArr.Where(item => item != null).OrderBy(item => item.DisplayOrder).ToList().ForEach(item => {
                    var estVariable = new EstResVariable {
                        ItemIdx = item.DisplayOrder,
                        Just = Justify.Right,
                        AffectsDisplayOrder = item.AffectsDisplayOrder
                    };
                    // The definition is applied first and the takeoff's stored value is written
                    // afterwards, so the pass keeps the value currently in the takeoff.
                    InitializeVariable(estVariable, item.VariableDefinition);
                    estVariable.Value.SetDouble(0);
                    estVariable.Value.SetDouble(item.Value);
                    variableCollection.Add(estVariable);
                });
            }
            return variableCollection;
        }

        /// <summary>
        /// Describes the variables an item would bring: each of its definitions, then Quantity,
        /// then, for an item with no definitions, one variable named after its description with its
        /// takeoff unit. An unknown item gives an empty collection, and an IndexOutOfRangeException
        /// is logged and gives null, so callers must handle both.
        /// </summary>
        public override ICollection<EstResVariable> GetResourceVariableCollection(string resourceId) {
            try {
                var phase = Helper.GetPhase(resourceId);
                var item = Helper.GetItemCode(resourceId);

                var iterator = Context.Database.DBItems.NewIterator(1);

                var estItem = (IPEItem)iterator.Buffer;
                estItem.PhaseCode = phase;
                estItem.Code = item;
                iterator.EQ(null);
                var status = iterator.Current();

                if (eITERATOR_CONDITION.ITERATOR_RESULT_OK == status) {
                    var variablesDefinitions = estItem.VariableDefinitions;
                    int variableCount = variablesDefinitions.Count;

                    var variableCollection = new Collection<EstResVariable>();

                    for (int i = 0; i < variableCount; i++) {
                        // Variable definitions are 1-based, hence i + 1.
                        var variable = (IPEVariableDefinition)variablesDefinitions[i + 1];
                        var estVariable = new EstResVariable { Just = Justify.Right };

                        InitializeVariable(estVariable, variable);

                        variableCollection.Add(estVariable);
                    }

                    // Unlike the Quantity built in GetVariables, this one gets no value, no cap
                    // and no default flag.
                    var quantityVariable = new EstResVariable {
                        Just = Justify.Right,
                        Type = VarType.Double,
                        DisplayFormatString = "N3",
                        Name = "Quantity",
                        RestrictCaching = true,
                        Uom = "each",
                    };
                    quantityVariable.AffectsDisplayOrder = ((IPEItemTakeoffEx)Context.ItemTakeoff).QuantityAffectsDisplayOrder;


                    variableCollection.Add(quantityVariable);

                    // ItemIdx 0 keeps this variable apart from definition-based ones, which
                    // GetVariables numbers by display order.
                    if (variablesDefinitions.Count == 0) {
                        var noFormulaVariable = new EstResVariable {
                            Just = Justify.Right,
                            Type = VarType.Double,
                            DisplayFormatString = "N3",
                            RestrictCaching = true,
                            Name = estItem.Description,
                            Uom = estItem.TakeoffUnit,
                            ItemIdx = 0
                        };
                        variableCollection.Add(noFormulaVariable);
                    }
                    return variableCollection;
                }
                return new Collection<EstResVariable>();
            } catch (IndexOutOfRangeException ex) {
                Context.Logger.LogError(ex);
                return null;
            }

        }

        /// <summary>
        /// Looks up by list position, not sequence id; an index outside the list throws
        /// ArgumentOutOfRangeException from the Collection indexer.
        /// </summary>
        public override ICollection<EstResVariable> GetResourceVariableCollection(int passIndex) {
            return _passCollection[passIndex].ResourceVariableCollection;
        }

        /// <summary>
        /// Applies a batch of edits to one pass. The batch is all-or-nothing on parsing: if any
        /// value is empty or not a number in the current culture, each such variable is reported
        /// with E010 and nothing is written. Past that check, each variable succeeds or fails on
        /// its own.
        /// </summary>
        public override PassVariableUpdateResult SetResourceVariableValue(ModifiedVariableInputCollection modifiedVariables, int passIndex) {

            var result = new PassVariableUpdateResult { Sucess = true };
            var assignmentError = string.Empty;

            var invalidModifiedVariables = modifiedVariables
                .Where(a => string.IsNullOrEmpty(a.NewValue) ||
                    !double.TryParse(a.NewValue, out var _)).ToList();

            if (invalidModifiedVariables.Any()) {
                result.Sucess = false;
                foreach (var modifiedVariable in invalidModifiedVariables) {
                    result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(modifiedVariable.VariableName,
                        false) {
                        Error = Messages.E010
                    });
                }

                return result;
            }

            var variableAssignmentError = string.Empty;

            // && binds tighter than ||, so this path is taken when the pass is not the open one or
            // when edit mode is on. It rebuilds the whole takeoff.
            if (passIndex != _passCollection.Count - 1 && _isEditMode == false || _isEditMode) {
                // Declared outside the try so the COM catch below can name the variable that was
                // being handled.
                EstResVariable currentVariable = null;
                try {
                    //When edit mode active, we shouldn't iterate through deleted passes
                    //( for instance, user only deleted 3rd pass, we don't want to update 2nd pass )
                    int actualPassIndex = passIndex;

                    if (_isEditMode && _deletedPassIndexCollection.Any()) {
                        // Maps the caller's index to the current list position by discounting
                        // deleted passes that sat before it.
                        actualPassIndex -= _deletedPassIndexCollection.Count(a => a < actualPassIndex);
                    }

                    // Re-Submit rest of the pass collection with new value
                    ReSubmitItemPassCollection((index, pass) => {
                        // The callback runs for each completed pass during the replay, after that
                        // pass's items and stored variables are resubmitted and before the pass is
                        // closed. Only the pass at the mapped index gets the new values.
                        if (actualPassIndex != index) {
                            return;
                        }

                        foreach (var modifiedVariable in modifiedVariables) {
                            currentVariable =
                                pass.ResourceVariableCollection.FirstOrDefault(resourceVariable =>
                                    string.Equals(modifiedVariable.VariableName, resourceVariable.Name));
                            if (currentVariable == null) {
                                continue;
                            }

                            // The value is written to the takeoff while that pass is being
                            // rebuilt, so it takes effect before AddPass closes the pass; the
                            // pass's own copy is updated only on success.
                            if (UpdateResourceVariableValue(currentVariable.Name, modifiedVariable.NewValue, index,
                                out variableAssignmentError)) {
                                currentVariable.Value.SetDouble(double.Parse(modifiedVariable.NewValue));

                                // Update display order
                                pass.ResourceVariableCollection = GetVariables();

                                result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(
                                    modifiedVariable.VariableName, true));
                            } else {
                                result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(
                                    modifiedVariable.VariableName, false) {
                                    Error = variableAssignmentError
                                });
                                result.Sucess = false;
                            }
                        }
                    });
                    
                } catch (COMException ex) {
                    // A COM failure during the replay marks the handler faulted and fails the
                    // whole result, carrying the exception message.
                    FaultedState = true;
                    Context.Logger.LogError(ex);
                    result.Error = ex.Message;

                    if (currentVariable != null)
                        result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(currentVariable.Name,
                            false) {
                            Error = assignmentError
                        });

                    result.Sucess = false;
                }

                return result;
            }

            // Open pass outside edit mode: each value goes straight into the takeoff with no
            // replay. Failing variables are flagged while the others in the batch are still
            // applied.
            foreach (var modifiedVariable in modifiedVariables) {

                var isOk = UpdateResourceVariableValue(modifiedVariable.VariableName, modifiedVariable.NewValue,
                    passIndex, out assignmentError);

                if (isOk) {
                    var currentPass = _passCollection[passIndex];

                    var variable =
                        currentPass
                            .ResourceVariableCollection.FirstOrDefault(
                                resourceVariable =>
                                    string.Equals(modifiedVariable.VariableName, resourceVariable.Name));

                    if (variable != null) {
                        variable.Value.SetDouble(double.Parse(modifiedVariable.NewValue));
                        // The list is rebuilt only when the changed variable can reorder the
                        // variables.
                        if (variable.AffectsDisplayOrder) {
                            currentPass.ResourceVariableCollection = GetVariables();
                        }
                    }

                    result.ModifiedVariableInfoCollection.Add(
                        new UpdateVariableResult(modifiedVariable.VariableName, true));
                } else {
                    result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(modifiedVariable.VariableName,
                        false) { Error = assignmentError });
                    result.Sucess = false;
                }
            }

            return result;

        }

        /// <summary>
        /// Single-variable form of the batch method, with the same parse check and the same two
        /// paths; evaluateVariables plays no part.
        /// </summary>
        public override UpdateVariableResult SetResourceVariableValue(ModifiedVariableInput modifiedVariable, int passIndex, bool evaluateVariables) {
            var result = true;
            double variableValue;

            var assignmentError = string.Empty;

            string variableAssignmentError = string.Empty;

            if (string.IsNullOrEmpty(modifiedVariable.NewValue) || !double.TryParse(modifiedVariable.NewValue, out variableValue)) {
                assignmentError = Messages.E010;
                return new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = assignmentError };
            }

            // Same routing as the batch form: replay for a completed pass or in edit mode, direct
            // write otherwise.
            if (passIndex != _passCollection.Count - 1 && _isEditMode == false || _isEditMode) {
                try {
                    //When edit mode active, we shouldn't iterate through deleted passes
                    //( for instance, user only deleted 3rd pass, we don't want to update 2nd pass )
                    int actualPassIndex = passIndex;

                    if (_isEditMode && _deletedPassIndexCollection.Any()) {
                        actualPassIndex -= _deletedPassIndexCollection.Count(a => a < actualPassIndex);
                    }

                    // Re-Submit rest of the pass collection with new value
                    ReSubmitItemPassCollection((index, pass) => {
                        if (actualPassIndex != index) {
                            return;
                        }

                        var currentVariable =
                            pass.ResourceVariableCollection.FirstOrDefault(resourceVariable =>
                                string.Equals(modifiedVariable.VariableName, resourceVariable.Name));

                        if (currentVariable == null) {
                            return;
                        }

                        if (UpdateResourceVariableValue(currentVariable.Name, modifiedVariable.NewValue, index,
                            out variableAssignmentError)) {
                            currentVariable.Value.SetDouble(double.Parse(modifiedVariable.NewValue));

                            // Update display order
                            pass.ResourceVariableCollection = GetVariables();
                        } else {
                            // A rejected value only flips the flag; the replay still finishes with
                            // the older value in place.
                            result = false;
                        }
                    });
                   
                } catch (COMException ex) {
                    FaultedState = true;
                    Context.Logger.LogError(ex);
                    assignmentError = ex.Message;
                    return new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = assignmentError };
                }

                // Reports the error from the replayed assignment, which is empty when it was
                // accepted or when no matching variable was found.
                assignmentError = variableAssignmentError;
                return new UpdateVariableResult(modifiedVariable.VariableName, result) { Error = assignmentError };
            }


            // Open-pass path: the takeoff is updated first, and the pass copy only after that
            // succeeds.
            result = UpdateResourceVariableValue(modifiedVariable.VariableName, modifiedVariable.NewValue,
                passIndex, out assignmentError);

            if (!result)
                return new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = assignmentError };

            var currentPass = _passCollection[passIndex];

            var updatedResourceVariable =
                currentPass
                    .ResourceVariableCollection.FirstOrDefault(
                        resourceVariable =>
                            string.Equals(modifiedVariable.VariableName, resourceVariable.Name));

            // A value accepted by the takeoff but absent from the pass list is still reported as a
            // success.
            if (updatedResourceVariable == null)
                return new UpdateVariableResult(modifiedVariable.VariableName, result) { Error = assignmentError };

            updatedResourceVariable.Value.SetDouble(double.Parse(modifiedVariable.NewValue));

            if (updatedResourceVariable.AffectsDisplayOrder)
                currentPass.ResourceVariableCollection = GetVariables();

            return new UpdateVariableResult(modifiedVariable.VariableName, result) { Error = assignmentError };
        }

        /// <summary>
        /// Routes a value by name. Quantity is matched case-insensitively and stored on the pass
        /// and in _itemQuantity. A no-formula description updates the cache and recomputes takeoff
        /// quantities. Any other name is matched against the takeoff's variable values. Exceptions
        /// become the error text with false.
        /// </summary>
        private bool UpdateResourceVariableValue(string variableName, string value, int passIndex,
            out string error) {
            double actualValue;
            var result = true;
            error = string.Empty;

            if (string.IsNullOrEmpty(value) || !double.TryParse(value, out actualValue)) {
                error = Messages.E010;
                return false;
            }

            try {
                if (String.Equals(variableName, "Quantity", StringComparison.CurrentCultureIgnoreCase)) {
                    // First uses an exact, case-sensitive name match, so a pass without that
                    // variable throws here, and the catch below turns that into false.
                    var isSucess = _passCollection[passIndex].ResourceVariableCollection.First(a => a.Name == variableName).AssignOk(actualValue, out error);

                    if (!isSucess) {
                        return false;
                    }

                    error = string.Empty;
                    // Updating _itemQuantity makes GetVariables and AddPass carry this Quantity
                    // into the next pass.
                    _passCollection[passIndex].Quantity = actualValue;
                    _itemQuantity = actualValue;
                    return true;
                }

                if (_noFormulaItemVariables.Values.Any(item => item.Description == variableName)) {

                    //Eğer geniş format variable ise validasyonunu yapalım.
                    EstResVariable tempEstResVar = new EstResVariable {
                        Type = VarType.Double
                    };
                    // A temporary double variable capped at 99999999 checks the range, the same
                    // cap GetVariables gives no-formula variables.
                    tempEstResVar.MaxValue.SetDouble(99999999);
                    if (!tempEstResVar.AssignOk(actualValue, out error)) {
                        return false;
                    }

                    // Every cached entry with this description gets the new value, not just one
                    // position.
                    _noFormulaItemVariables.Values.Where(item => item.Description == variableName).ToList().ForEach(a => a.Quantity = actualValue);

                    var selectFormulaVariables = Context.ItemTakeoff.TakeoffItemArray;

                    for (int iCount = 1; selectFormulaVariables.Count >= iCount; iCount++) {
                        var selectFormulaVariable = (IPRenlaVioItem)selectFormulaVariables[iCount];
                        if (_noFormulaItemVariables.ContainsKey(iCount)) {
                            double totalQuantity = 0;
                            // Sums over completed passes only, skipping removed ones, with each
                            // pass adding its stored value times its Quantity. For example, values
                            // 2 and 3 with quantities 4 and 1 give 2*4 + 3*1 = 11.
                            for (var i = 0; i < _passCollection.Count - 1; i++) {
                                var resourceVariableCollection = _passCollection[i].ResourceVariableCollection
                                    .Where(a => a.Name == _noFormulaItemVariables[iCount].Description);

                                if (resourceVariableCollection.Any() && !_passCollection[i].IsRemoved)
                                    totalQuantity += resourceVariableCollection.FirstOrDefault().Value.GetDouble() * _passCollection[i].Quantity;
                            }
                            // The total is written to the takeoff item at the same 1-based
                            // position as the cache key.
                            selectFormulaVariable.TakeoffQuantity = totalQuantity;

                        }
                    }
                    // The pass's own copy is updated after the totals are computed.
                    foreach (var resourceVariable in _passCollection[passIndex].ResourceVariableCollection
                                                                               .Where(a => a.Name == variableName)) {
                        resourceVariable.Value.SetDouble(actualValue);
                    }

                    return true;
                }

                // VariableValues is 1-based. IsAssignOK reports through its error string, so an
                // empty or whitespace error counts as accepted.
                var variables = Context.ItemTakeoff.VariableValues;
                var variableCount = variables.Count;
                for (var i = 1; i <= variableCount; i++) {
                    var variable = (IPEVariableValue)variables[i];
                    if (variable.VariableDefinition.Name != variableName) continue;
                    variable.IsAssignOK(actualValue, variable.VariableDefinition, out error);
                    if (String.IsNullOrWhiteSpace(error)) {
                        variable.Value = actualValue;
                        break;
                    }
                    // A rejected value clears the result but the loop keeps scanning; a name that
                    // matches no variable leaves the result true with an empty error.
                    result = false;
                }
                return result;
            } catch (Exception ex) {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Prefills a modal one-time-item dialog from the selected row, or from the given phase,
        /// and adds the item to the takeoff if the dialog is saved. It returns null when the dialog
        /// is cancelled or the COM add fails.
        /// </summary>
        public override ItemResource AddOneTimeItem(EstRowData selectedResource, string phase, string description,
            int passIndex, out string error) {
            ItemResource result = null;
            error = string.Empty;


            // Both the dialog service and a view model are taken from the service locator on every
            // call.
            var modalDialogService = ServiceLocator.Current.GetInstance<IModalDialogService>();
            var oneTimeItemViewModel = ServiceLocator.Current.GetInstance<OneTimeItemViewModel>();
            var oneTimeItemView = oneTimeItemViewModel.View as IOneTimeItemView;

            // The view model is loaded with the context before any of its OneTimeItem fields are
            // prefilled.
            oneTimeItemViewModel.Load(Context);

            if (selectedResource != null) {
                // An item row fills both phase and a "phase item description" text; a phase row
                // fills only the phase.
                if (selectedResource is EstRowDataPEComItem) {
                    var item = selectedResource as EstRowDataPEComItem;
                    oneTimeItemViewModel.OneTimeItem.Phase = item.Phase.Trim();
                    oneTimeItemViewModel.OneTimeItem.Description = String.Format("{0} {1} {2}", item.Phase.Trim(), item.Item.Trim(), item.Desc);
                } else if (selectedResource is EstRowDataPEComIPhase) {
                    var item = selectedResource as EstRowDataPEComIPhase;
                    oneTimeItemViewModel.OneTimeItem.Phase = item.Phase.Trim();
                }
            } else if (!String.IsNullOrWhiteSpace(phase)) {
                oneTimeItemViewModel.OneTimeItem.Phase = phase.Trim();
            }

            // The callback sets result only when the dialog was saved. Otherwise the method
            // returns null. The error is passed out after the dialog, as the callback cannot set it.
            var dialogError = string.Empty;
            modalDialogService.ShowDialog(oneTimeItemView, oneTimeItemViewModel, delegate {
                if (oneTimeItemViewModel.IsSaved) {
                    // Phase and item code are upper-cased before they form the resource id.
                    var estItemId =
                        Helper.CreateItemId(oneTimeItemViewModel.OneTimeItem.Phase.ToUpper(),
                            oneTimeItemViewModel.OneTimeItem.ItemCode.ToUpper());

                    result = new ItemResource {
                        ResourceId = estItemId,
                        Description = oneTimeItemViewModel.OneTimeItem.Description,
                        IsOnetimeItem = true
                    };

                    try {
                        Context.ItemTakeoff.AddOneTime(oneTimeItemViewModel.OneTimeItem.Phase,
                            oneTimeItemViewModel.OneTimeItem.ItemCode, oneTimeItemViewModel.OneTimeItem.Description,
                            oneTimeItemViewModel.OneTimeItem.Quantity, oneTimeItemViewModel.OneTimeItem.Unit, string.Empty);
                    } catch (COMException ex) {
                        // A failed add marks the handler faulted and nulls the result, so the
                        // caller gets null plus the message.
                        FaultedState = true;
                        dialogError = ex.Message;
                        Context.Logger.LogError(ex);
                        result = null;
                    }
                }
            });

            error = dialogError;
            return result;
        }

        /// <summary>
        /// Splits a composed item id back into phase and item code and adds it to the takeoff as a
        /// regular item.
        /// </summary>
        private void AddItemResource(string estItemId, double quantity, string notes) {
            var phase = Helper.GetPhase(estItemId);
            var item = Helper.GetItemCode(estItemId);
            Context.ItemTakeoff.Add(phase, item, quantity, notes);
        }


        /// <summary>
        /// Clears the takeoff and replays every pass still in the list that is not marked removed,
        /// in list order. For each pass it re-adds the pass's items and reapplies its stored
        /// variable values; completed passes then get the callback, the cached no-formula
        /// quantities and a closing AddPass, while the last pass is left open. Each item's default
        /// variable values, apart from Quantity, are then reapplied.
        /// </summary>
        private void ReSubmitItemPassCollection(Action<int, AssignmentPass> onPassSubmiting = null) {

            var index = 0;

            // The item list is read before the takeoff is cleared, and the replay is driven by
            // this list.
            var estItemCollection = Context.GetItems();

            Context.ItemTakeoff.Clear();

            while (index < _passCollection.Count) {
                var pass = _passCollection[index];
                if (!pass.IsRemoved) {
                    foreach (var item in estItemCollection) {

                        // A pass item matches a takeoff item by EstItemIndex equal to the item's
                        // Index; items not in this pass are skipped.
                        var currentPassItem = pass.ItemCollection.FirstOrDefault(estItem => estItem.EstItemIndex == item.Index);


                        if (currentPassItem == null) {
                            continue;
                        }

                        if (!currentPassItem.IsOneTimeItem)
                            AddItemResource(item.EstItemId, currentPassItem.QuantityGenerated, currentPassItem.Notes);
                        else {
                            var phase = Helper.GetPhase(item.EstItemId);
                            // One-time items are re-added with the phase from the item id and
                            // item.Categories in the item-code position.
                            Context.ItemTakeoff.AddOneTime(phase, item.Categories, item.Description, currentPassItem.QuantityGenerated, item.Unit, string.Empty);
                        }
                    }

                    foreach (var variable in pass.ResourceVariableCollection) {
                        string assignmentError;
                        // The round-trip format "R" in the current culture lets
                        // UpdateResourceVariableValue's culture-aware parse recover the same
                        // double.
                        UpdateResourceVariableValue(variable.Name, variable.Value.GetDouble().ToString("R", CultureInfo.CurrentCulture),
                            index, out assignmentError);
                    }

                    // Only passes before the last are closed, so the last pass stays open and
                    // never sees the callback.
                    if (index < _passCollection.Count - 1) {
                        onPassSubmiting?.Invoke(index, pass);

                        foreach (var variable in pass.ResourceVariableCollection) {
                            if (_noFormulaItemVariables.Values.Any(item => item.Description == variable.Name)) {
                                var selectFormulaVariables = Context.ItemTakeoff.TakeoffItemArray;

                                for (int iCount = 1; selectFormulaVariables.Count >= iCount; iCount++) {
                                    var selectFormulaVariable = (IPRenlaVioItem)selectFormulaVariables[iCount];

                                    if (_noFormulaItemVariables.ContainsKey(iCount)) {
                                        // Pushes the cached quantities back to their takeoff
                                        // positions before the pass is closed.
                                        selectFormulaVariable.TakeoffQuantity = _noFormulaItemVariables[iCount].Quantity;
                                    }
                                }
                            }
                        }

                        // Closes this pass in the takeoff with the pass's own Quantity.
                        Context.ItemTakeoff.AddPass(pass.Quantity);
                    }

                }
                index++;
            }

            // Item positions for SetItemVariableValue are 1-based and counted over every item in
            // the list.
            index = 1;
            foreach (var estItem in estItemCollection) {
                foreach (var estItemVariable in estItem.VariableCollection) {
                    if (estItemVariable.Name == "Quantity") {
                        //Item içindeki Quantity için farklı bir attribut var.
                        //Item a atanan değişkenler dışında Item a ilk takeoff sırasında girildiği
                        //için diğer paslara aktarmaya gerek yok. Pass collectionı kaybetmemek için her iki attribut
                        //da aynı değeri almak zorunda
                        continue;
                    }
                    string assignmentError;
                    // Each item's default value is passed back as a string through
                    // SetItemVariableValue.
                    Context.SetItemVariableValue(index, estItemVariable.Name, estItemVariable.DfltVar.GetString(), out assignmentError);
                }
                index++;
            }

        }

        /// <summary>
        /// Closes the open pass in the takeoff and starts a new open pass. The new pass's variables
        /// come from the current state, and the pass is appended only after AddPassEx succeeds, so
        /// a COM failure leaves the list unchanged.
        /// </summary>
        public override bool AddPass(out string error) {
            try {
                error = string.Empty;
                var pass = new AssignmentPass {
                    ResourceVariableCollection = GetVariables()
                };

                var itemTakeoff = (IPEItemTakeoffEx)Context.ItemTakeoff;

                // Restores the cached quantities of items without definitions into the takeoff
                // before the pass is closed.
                if (_noFormulaItemVariables.Any()) {
                    foreach (var variable in pass.ResourceVariableCollection) {
                        if (_noFormulaItemVariables.Values.Any(item => item.Description == variable.Name)) {
                            var selectFormulaVariables = Context.ItemTakeoff.TakeoffItemArray;

                            for (int iCount = 1; selectFormulaVariables.Count >= iCount; iCount++) {
                                var selectFormulaVariable = (IPRenlaVioItem)selectFormulaVariables[iCount];

                                if (_noFormulaItemVariables.ContainsKey(iCount)) {
                                    selectFormulaVariable.TakeoffQuantity = _noFormulaItemVariables[iCount].Quantity;
                                }
                            }
                        }
                    }
                }

                // The closing pass takes the most recently accepted Quantity, 1 if none has been
                // set since the last Initialize or Close.
                itemTakeoff.Quantity = _itemQuantity;
                itemTakeoff.AddPassEx();

                // Pre-increment, so the first added pass gets id 2.
                pass.PassSequenceId = ++_passId;

                _passCollection.Add(pass);

                return true;
            } catch (COMException ex) {
                Context.Logger.LogError(ex);
                // This message text is matched case-insensitively and replaced with an explanation
                // of what to do in Estimating.
                if (!string.IsNullOrWhiteSpace(ex.Message) && string.Equals(ex.Message, "Assembly error: Select at takeoff line cannot be processed", StringComparison.InvariantCultureIgnoreCase)) {
                    error = "This assembly contains one or more SELECT AT TAKEOFF items. There was no DEFAULT item specified in Estimating, so Bridge cannot process this assembly." + Environment.NewLine + Environment.NewLine + "Either specify a default Select At Takeoff item in Estimating, or add this takeoff to Estimating manually.";
                } else if (ex.ErrorCode == -2147219465) {
                    error = "Input is too large";
                } else if (ex.ErrorCode == -2147219163) {
                    error = Messages.E012;
                } else if (ex.ErrorCode == -2147219444) {
                    error =
                        string.Format(Messages.E013.Replace("\\n", Environment.NewLine));
                } else {
                    if (_itemPassInfoCollection != null) {
                        // All is true for an empty collection, so this message is also returned
                        // when no pass info has been recorded.
                        if (_itemPassInfoCollection.All(a => a.OneTimeItem)) {
                            error =
                                string.Format("Failed to add a pass. The takeoff session cannot contain only one-time item. ");
                            return false;
                        }
                    }

                    Context.Logger.LogError(ex);
                    error = ex.Message;
                }
                return false;
            }
        }

        /// <summary>
        /// Deletes a pass by sequence id and returns false if no pass has it. When the pass holds
        /// items and is not the open pass, its items move to the next pass and its pass info is
        /// redirected there. The deleted pass is marked removed, the takeoff is replayed without
        /// it, and only then is it taken out of the list.
        /// </summary>
        public override bool DeletePass(int passSequenceId) {
            var pass = _passCollection.FirstOrDefault(rec => rec.PassSequenceId == passSequenceId);

            if (pass == null) {
                return false;
            }
            var passIndex = _passCollection.IndexOf(pass);

            var itemReflectionCollection = _passCollection[passIndex].ItemCollection;

            if (itemReflectionCollection != null && itemReflectionCollection.Any() && passIndex != _passCollection.Count - 1) {

                var newItemCollection = _passCollection[passIndex + 1].ItemCollection.ToList();

                foreach (var sageEstItem in itemReflectionCollection) {
                    // Each Insert at 0 pushes earlier ones down, so deleted items [A, B] over next
                    // items [C] become [B, A, C].
                    newItemCollection.Insert(0, sageEstItem);
                };

                foreach (var passInfo in _itemPassInfoCollection) {
                    if (passInfo.PassSequenceId == passSequenceId) {
                        // Points the pass info at the following pass, using that pass's position
                        // before RemoveAt below moves it down by one.
                        passInfo.PassIndex = passIndex + 1;
                        passInfo.PassSequenceId = _passCollection[passIndex + 1].PassSequenceId;
                    }
                }

                _passCollection[passIndex + 1].ItemCollection = newItemCollection;
            }

            _deletedPassIdCollection.Add(passIndex);
            _deletedPassIndexCollection.Add(passIndex);

            // The removed flag must be set before the replay so ReSubmitItemPassCollection skips
            // this pass. RemoveAt comes after, so list positions stay unchanged while the replay
            // runs.
            _passCollection[passIndex].IsRemoved = true;

            ReSubmitItemPassCollection();

            _passCollection.RemoveAt(passIndex);


            // A count of 1 means only the open pass remains.
            if (_passCollection.Count == 1) {
                var estItems = Context.GetItems();
                int i = 1;
                foreach (var estItem in estItems) {
                    // Item lines whose generated quantity is larger than 0.01 in absolute value
                    // get Quantity "0". The position counter advances for every line, not only
                    // item lines.
                    if (estItem.LineType == LineType.Item && Math.Abs(estItem.QuantityGenerated) > 0.01) {
                        string error;
                        Context.SetItemVariableValue(i, "Quantity", "0", out error);
                    }
                    i++;
                }
            }
            return true;
        }

        /// <summary>
        /// Resets per-session state but keeps the pass list, the pass info and the takeoff
        /// contents; Clear does the full reset.
        /// </summary>
        public override void Close() {
            _deletedPassIdCollection.Clear();
            _deletedPassIndexCollection.Clear();
            FaultedState = false;
            _noFormulaItemVariables.Clear();
            _itemQuantity = 1;
            _isEditMode = false;
        }

        /// <summary>
        /// Full reset: besides what Close clears, it drops the pass info, empties the takeoff and
        /// passes through Initialize, and clears the resource-added flag.
        /// </summary>
        public override void Clear() {

            FaultedState = false;

            _deletedPassIdCollection.Clear();
            _deletedPassIndexCollection.Clear();
            _isEditMode = false;
            _noFormulaItemVariables.Clear();
            _itemPassInfoCollection.Clear();

            Initialize();
            _resourceAdded = false;
        }

        /// <summary>
        /// Empties the takeoff and seeds the list with a single open pass with sequence id 1 and
        /// Quantity 1.
        /// </summary>
        private void Initialize() {

            FaultedState = false;
            _itemQuantity = 1;

            Context.ItemTakeoff.Clear();

            _passCollection.Clear();
            _passId = 1;
            _passCollection.Add(new AssignmentPass { PassSequenceId = _passId });
        }

        /// <summary>
        /// Always returns an empty name with an empty error.
        /// </summary>
        public override string GetCurrentAssemblyName(out string error) {
            error = string.Empty;
            return string.Empty;
        }

        /// <summary>
        /// Always returns an empty full name with an empty error.
        /// </summary>
        public override string GetCurrentAssemblyFullName(out string error) {
            error = string.Empty;
            return string.Empty;
        }

        #endregion
    }
    #endregion
}
