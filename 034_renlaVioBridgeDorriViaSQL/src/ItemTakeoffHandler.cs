/*
 * Links an assignment's numbered passes to one shared item takeoff session. Each pass keeps its
 * own list of resource variables: a Quantity multiplier, one variable per item without a formula,
 * and the session's formula variables. Only the current pass lives in the session, so a change to
 * an earlier pass clears the session and replays every pass through ReSubmitItemPassCollection,
 * applying each stored value again. Takeoff writes the items to the estimate and serialises passes
 * and item-to-pass links into a context string. LoadAssignment reads that string back in edit
 * mode, and the two Patch methods relink items across a merge through a GUID attachment.
 */
using DevExpress.Xpf.Editors.Helpers;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.DorriVia.SQL;
using renlaVio.Bridge.DorriVia.SQL.Properties;
using renlaVio.Bridge.DorriVia.SQL.Resources;
using renlaVio.Bridge.UILib;
using renlaVio.Domain;
using CommonServiceLocator;
using DorriVia.Data;
using DorriVia.Takeoff;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Waf.Applications.Services;
using System.Windows.Forms;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Holds one AssignmentPass per pass in _passCollection. The last entry is the pass still open
    /// in the session and is read live through GetVariables. Earlier entries keep the variable
    /// values that are applied again when the session is replayed.
    /// </summary>
    public class ItemTakeoffHandler : TakeoffHandler
    {
        /// <summary>
        /// When true, GetVariables evaluates the session before reading it. The setter methods set
        /// it. GetResourceVariableCollection(int) evaluates only while it is false, so on the
        /// last-pass path exactly one of the two evaluates.
        /// </summary>
        private bool _evaluateVariables;
        /// <summary>
        /// Set by every path that adds a resource or one-time item and exposed through
        /// ResourceAdded. Only Clear resets it.
        /// </summary>
        private bool _resourceAdded;
        /// <summary>
        /// Set only by LoadAssignment. While it is true, OnNewResourceRequested adds no
        /// ItemPassInfo, incoming pass indexes are shifted past deleted passes, and Takeoff updates
        /// existing estimate items instead of writing the session.
        /// </summary>
        private bool _isEditMode;
        /// <summary>
        /// Created once in the constructor. Initialize clears it and reseeds it with a single pass,
        /// so it is never left empty by this class.
        /// </summary>
        private readonly Collection<AssignmentPass> _passCollection;
        /// <summary>
        /// Name of the item attachment whose data is the GUID stored in ItemPassInfo.ItemGuid.
        /// PatchAssignmentContextAfterMerge looks items up by this name and GUID.
        /// </summary>
        private const string ItemRecordIdParamaterName = "ItemRecordId";
        /// <summary>
        /// True only while DeleteItem replays the session. It makes ReSubmitItemPassCollection drop
        /// pass variables whose names GetVariables no longer produces.
        /// </summary>
        private bool _reloadAllVariables;

        /// <summary>
        /// Keyed by item position in the session item list. Each value holds the description, used
        /// as the variable name, and the entered quantity of an item whose database entry has no
        /// formula. Entries are added lazily while variables are built, and DeleteItem re-keys them
        /// 0..n-1.
        /// </summary>
        private readonly Dictionary<int, NoFormulaItem> _noFormulaItemVariables = new Dictionary<int, NoFormulaItem>();
        /// <summary>
        /// One link per added item, appended in the order items enter the session. Takeoff pairs
        /// entry i with session item i, so the two orders must stay aligned.
        /// </summary>
        private readonly Collection<ItemPassInfo> _itemPassInfoCollection = new Collection<ItemPassInfo>();
        /// <summary>
        /// Replaced by LoadAssignment with the saved context's list and copied back out by Takeoff.
        /// Clear and Close empty it.
        /// </summary>
        private List<int> _deletedPassIdCollection = new List<int>();
        /// <summary>
        /// Last PassSequenceId handed out. AddPass pre-increments it, so the first pass has 1 and
        /// added passes get 2, 3 and so on.
        /// </summary>
        private int _passId = 1;
        /// <summary>
        /// Positions removed by DeletePass. In edit mode, a caller's pass index is reduced by the
        /// number of recorded positions below it; for example, with [1] recorded, pass index 3 maps
        /// to 2.
        /// </summary>
        private List<int> _deletedPassIndexCollection = new List<int>();


        /// <summary>
        /// Initialize seeds the pass list, so a new handler starts with exactly one pass whose
        /// sequence id is 1.
        /// </summary>
        public ItemTakeoffHandler(SageEstimateContext context) : base(context)
        {
            _passCollection = new Collection<AssignmentPass>();
            Initialize();
        }

        public override bool ResourceAdded
        {
            get
            {
                return _resourceAdded;
            }
        }

        /// <summary>
        /// Splits the id into phase and item code with Helper and looks up the database item. It
        /// wraps the item in a mapping described as "phase item-code description" and passes it to
        /// OnNewResourceRequested, which registers it and appends it to pass passIndex. Throws when
        /// the item is not found.
        /// </summary>
        public override EstMapping AddResource(string resourceId, int passIndex)
        {
            string phase = Helper.GetPhase(resourceId);
            string itemCode = Helper.GetItemCode(resourceId);

            var item = Context.GetItem(phase, itemCode);

            if (item == null)
            {
                throw new Exception(string.Format("The item with Item Code '{0}' used in the assignment no longer exists in the Sage database. This item may have been renamed or deleted.", itemCode.Trim()));
            }

            var estMappItem = new EstMappingItem(Context, item.Phase.PhaseCode, item.ItemCode, string.Format("{0} {1} {2}", item.Phase.PhaseCode.Trim(), item.ItemCode.Trim(), item.Description));

            // On return the item is already in the session and in the pass's item list, and the
            // variable lists of this pass and all later passes have been rebuilt.
            OnNewResourceRequested(passIndex, estMappItem);

            return estMappItem;
        }

        /// <summary>
        /// Builds a flat variable list for every item in the session. Quantity comes first. A
        /// formula-less item contributes one variable named after its description, and a formula
        /// item contributes the variables a throwaway session evaluates for it. ItemIdx numbers the
        /// entries from a counter that starts at 0, so Quantity and the first following entry both
        /// get 0. Example: items [A without formula, B with two variables] give Quantity(0), A(0),
        /// B1(1), B2(2).
        /// </summary>
        public override ICollection<EstResVariable> GetAllResourceVariableCollection()
        {
            var quantityVariable = new EstResVariable { Just = Justify.Right, Type = RVar.VarType.Double, DisplayFormatString = "N3", Name = "Quantity", RestrictCaching = true, Uom = "each", DefaultValueExists = true, ItemIdx = 0 };
            // The default comes from the session's current QuantityMultiplier, which
            // UpdateResourceVariableValue sets when Quantity is assigned.
            quantityVariable.Value.SetDouble(Context.ItemTakeoffSession.QuantityMultiplier);
            quantityVariable.MaxValue.SetDouble(9.99999999E+06);

            var collection = new Collection<EstResVariable>
                                 {
                                     quantityVariable
                                 };



            EstimateItemEntityCollection items = Context.ItemTakeoffSession.GetItems();
            int counter = 0;

            for (int iCount = 0; iCount < items.Count; iCount++)
            {
                EstimateItemEntity item = items[iCount];
                // Rows whose item code is "|" are skipped, but iCount still advances. Keys in
                // _noFormulaItemVariables therefore stay equal to positions in the full item list.
                if (item.ItemCode != "|")
                {
                    StandardDBItemEntity standardDBItemEntity = Context.GetItem(item.Phase.PhaseCode, item.ItemCode);
                    if (standardDBItemEntity != null)
                    {
                        if (standardDBItemEntity.Formula == null)
                        {

                            // Only the first sighting records the item. Later calls reuse the
                            // stored description and quantity, so a quantity set through
                            // UpdateResourceVariableValue survives a rebuild.
                            if (_noFormulaItemVariables.Keys.All(key => key != iCount))
                            {
                                _noFormulaItemVariables.Add(iCount, new NoFormulaItem { Description = item.Description, Quantity = item.TakeoffQuantity });
                            }
                            var noFormulaVar = new EstResVariable
                            {
                                Just = Justify.Right,
                                Type = RVar.VarType.Double,
                                DisplayFormatString = "N3",
                                RestrictCaching = true,
                                Name = _noFormulaItemVariables[iCount].Description,
                                Uom = standardDBItemEntity.TakeoffUnit.Name,
                                AffectsDisplayOrder = true,
                                DefaultValueExists = true
                            };
                            var defaultValue = _noFormulaItemVariables[iCount].Quantity;
                            noFormulaVar.Value.SetDouble(defaultValue);
                            noFormulaVar.MaxValue.SetDouble(9.99999999E+06);
                            noFormulaVar.ItemIdx = counter++;
                            collection.Add(noFormulaVar);
                        }
                        else
                        {
                            // Formula items are evaluated in a separate cache and session that
                            // hold only this one item, then disposed. Their variables therefore do
                            // not come from Context.ItemTakeoffSession.
                            using (TakeoffSessionCache takeoffSessionCache = new TakeoffSessionCache(Context.EstimateConnectionInfo, Context.StandardDbEntities))
                            {
                                using (ItemTakeoffSession takeoffSession = new ItemTakeoffSession(takeoffSessionCache))
                                {
                                    takeoffSession.AddItem(standardDBItemEntity);
                                    takeoffSession.EvaluateVariables();
                                    foreach (TakeoffVariable takeoffVariable in takeoffSession.TakeoffVariables)
                                    {
                                        var variable = new EstResVariable { Just = Justify.Right };
                                        InitializeVariable(variable, takeoffVariable.Variable);
                                        // A variable that appears in a formula condition is
                                        // flagged, so callers know that changing it can change
                                        // which variables are shown.
                                        variable.AffectsDisplayOrder = takeoffVariable.InFormulaCondition;
                                        variable.ItemIdx = counter++;
                                        collection.Add(variable);
                                    }
                                }
                            }
                        }
                    }
                }

            }


            return collection;
        }

        /// <summary>
        /// Builds the variable list for the session's current state, which callers store as a
        /// pass's ResourceVariableCollection. It holds Quantity, then one variable per formula-less
        /// item built as in GetAllResourceVariableCollection, then the session's evaluated formula
        /// variables. Unlike GetAllResourceVariableCollection, formula variables here carry their
        /// current session values, and their ItemIdx is their DisplayOrder.
        /// </summary>
        private ICollection<EstResVariable> GetVariables()
        {

            TakeoffVariableCollection takeoffVariableCollection = null;
            // Evaluation happens only when a setter asked for it, which avoids a second evaluation
            // right after a caller has evaluated.
            if (_evaluateVariables)
            {
                Context.ItemTakeoffSession.EvaluateVariables();
            }
            if (Context.ItemTakeoffSession.TakeoffVariables.Count > 0)
            {
                takeoffVariableCollection = Context.ItemTakeoffSession.TakeoffVariables;
            }

            var quantityVariable = new EstResVariable { Just = Justify.Right, Type = RVar.VarType.Double, DisplayFormatString = "N3", Name = "Quantity", RestrictCaching = true, Uom = "each", DefaultValueExists = true };
            quantityVariable.Value.SetDouble(Context.ItemTakeoffSession.QuantityMultiplier);
            quantityVariable.MaxValue.SetDouble(9.99999999E+06);
            var variableCollection = new Collection<EstResVariable> { quantityVariable };

            EstimateItemEntityCollection items = Context.ItemTakeoffSession.GetItems();

            for (int iCount = 0; iCount < items.Count; iCount++)
            {
                EstimateItemEntity item = items[iCount];
                if (item.ItemCode != "|")
                {
                    StandardDBItemEntity standardDBItemEntity = Context.GetItem(item.Phase.PhaseCode, item.ItemCode);
                    // Formula items add nothing in this loop; their variables come from the shared
                    // session's TakeoffVariables below.
                    if (standardDBItemEntity != null && standardDBItemEntity.Formula == null)
                    {
                        if (_noFormulaItemVariables.Keys.All(key => key != iCount))
                        {
                            _noFormulaItemVariables.Add(iCount, new NoFormulaItem { Description = item.Description, Quantity = item.TakeoffQuantity });
                        }
                        var noFormulaVar = new EstResVariable
                        {
                            Just = Justify.Right,
                            Type = RVar.VarType.Double,
                            DisplayFormatString = "N3",
                            RestrictCaching = true,
                            Name = _noFormulaItemVariables[iCount].Description,
                            Uom = standardDBItemEntity.TakeoffUnit.Name,
                            AffectsDisplayOrder = true,
                            DefaultValueExists = true
                        };
                        var defaultValue = _noFormulaItemVariables[iCount].Quantity;
                        noFormulaVar.Value.SetDouble(defaultValue);
                        noFormulaVar.MaxValue.SetDouble(9.99999999E+06);
                        variableCollection.Add(noFormulaVar);
                    }
                }

            }

            if (takeoffVariableCollection != null && takeoffVariableCollection.Any())
            {
                var collection = takeoffVariableCollection.Where(item => item != null).ToArray();
                if (collection.Any())
                {
                    // Variables with a null or negative DisplayOrder are left out, and the rest
                    // are sorted by it. For example, orders 2, -1 and 0 yield the variables
                    // ordered 0 then 2.
                    collection.Where(item => item != null && item.DisplayOrder != null && item.DisplayOrder >= 0).OrderBy(item => item.DisplayOrder).ToList().ForEach(item =>
                                                                                       {
                                                                                           var variable = new EstResVariable { ItemIdx = item.DisplayOrder ?? 0, Just = Justify.Right, AffectsDisplayOrder = item.InFormulaCondition };

                                                                                           InitializeVariable(variable, item.Variable);
                                                                                           variable.Value.SetDouble(0);
                                                                                           // The value is the session's evaluated value, or 0
                                                                                           // when it has none.
                                                                                           variable.Value.SetDouble(item.Value ?? 0);
                                                                                           variableCollection.Add(variable);
                                                                                       });
                }
            }
            return variableCollection;
        }

        /// <summary>
        /// Records the new resource and registers it, which adds it to the session. It then appends
        /// the item to pass currentPassIndex using its position in the session list. The variable
        /// lists of that pass and every later pass are rebuilt, and if the pass is not the last,
        /// the session is replayed so the item sits in the earlier pass. Returns false only when
        /// Register fails, after _resourceAdded and any new link have already been recorded.
        /// </summary>
        public override bool OnNewResourceRequested(int currentPassIndex, SageEstMapping newResource)
        {
            _resourceAdded = true;

            if (!_isEditMode)
            {
                // The link stores a one-based pass number. Takeoff later matches it against each
                // pass's PassSequenceId and renumbers it.
                var passInfo = new ItemPassInfo
                {
                    PassIndex = currentPassIndex,
                    ResourceId = newResource.EstResId,
                    PassSequenceId = currentPassIndex + 1
                };

                _itemPassInfoCollection.Add(passInfo);
            }

            bool registerSuccessful = newResource.Register();

            if (!registerSuccessful)
            {
                return false;
            }

            Context.ItemTakeoffSession.EvaluateVariables();
            // The registered item is taken to be the last one in the session, so count is its
            // zero-based position. For example, three items after registering give 2.
            var count = Context.ItemTakeoffSession.GetItems().Count - 1;

            if (!_isEditMode)
            {
                // In edit mode, LoadAssignment supplied the links, so only the pass's item row is
                // added.
                _itemPassInfoCollection.Last().ItemSequenceId = count;
            }

            // The item row takes the notes current at the time it is added.
            // ReSubmitItemPassCollection later gives these notes back to AddItemResource.
            _passCollection[currentPassIndex].ItemCollection.Add(new SageEstItem { EstItemIndex = count, Notes = Context.Notes });

            // Later passes are refreshed as well, because each variable list depends on the full
            // session item set, which just grew.
            for (int i = currentPassIndex; i < _passCollection.Count; i++)
            {
                _passCollection[i].ResourceVariableCollection = GetVariables();
            }

            // Adding into an earlier pass means the live session state is out of date. The session
            // is rebuilt pass by pass with the new item included.
            if (currentPassIndex != _passCollection.Count - 1)
            {
                ReSubmitItemPassCollection();
            }

            return true;
        }

        /// <summary>
        /// Lists a single resource's variables before it is added, without using the shared
        /// session. Quantity always comes first. For an item code of "___", the code AddOneTimeItem
        /// builds ids with, only Quantity is returned. Returns null when the database item is not
        /// found, so callers must tell null apart from a Quantity-only list.
        /// </summary>
        public override ICollection<EstResVariable> GetResourceVariableCollection(string resourceId)
        {
            string phase = Helper.GetPhase(resourceId);
            string itemCode = Helper.GetItemCode(resourceId);

            var collection = new Collection<EstResVariable>();
            // Unlike in GetVariables, no value or default is assigned to this Quantity; only its
            // cap is set.
            var quantityVariable = new EstResVariable { Just = Justify.Right, Type = RVar.VarType.Double, DisplayFormatString = "N3", Name = "Quantity", RestrictCaching = true, Uom = "each" };
            quantityVariable.MaxValue.SetDouble(9.99999999E+06);
            collection.Add(quantityVariable);

            if (itemCode == "___")
            {
                return collection;
            }

            var item = Context.GetItem(phase, itemCode);
            if (item == null)
            {
                return null;
            }

            // A formula item gets the variables a temporary session evaluates. An item without a
            // formula gets a single variable named after its description, in its takeoff unit.
            if (item.Formula != null)
            {
                using (TakeoffSessionCache takeoffSessionCache = new TakeoffSessionCache(Context.EstimateConnectionInfo, Context.StandardDbEntities))
                {
                    using (ItemTakeoffSession takeoffSession = new ItemTakeoffSession(takeoffSessionCache))
                    {
                        takeoffSession.AddItem(item);
                        takeoffSession.EvaluateVariables();
                        foreach (TakeoffVariable takeoffVariable in takeoffSession.TakeoffVariables)
                        {
                            var variable = new EstResVariable { Just = Justify.Right };
                            InitializeVariable(variable, takeoffVariable.Variable);
                            variable.AffectsDisplayOrder = takeoffVariable.InFormulaCondition;
                            collection.Add(variable);
                        }
                    }
                }
            }
            else
            {
                var noFormulaVar = new EstResVariable
                {
                    Just = Justify.Right,
                    Type = RVar.VarType.Double,
                    RestrictCaching = true,
                    DisplayFormatString = "N3",
                    Name = item.Description,
                    Uom = item.TakeoffUnit.Name,
                    ItemIdx = 0
                };

                collection.Add(noFormulaVar);

            }

            return collection;
        }

        /// <summary>
        /// For the last pass the list is built live from the session. Earlier passes return the
        /// list stored when they were last rebuilt.
        /// </summary>
        public override ICollection<EstResVariable> GetResourceVariableCollection(int passIndex)
        {

            // When the flag is set, GetVariables does the evaluation itself. The last-pass path
            // therefore evaluates once either way.
            if (!_evaluateVariables)
            {
                Context.ItemTakeoffSession.EvaluateVariables();
            }
            var actualPassIndex = passIndex;

            if (_isEditMode)
            {
                if (_deletedPassIndexCollection != null && _deletedPassIndexCollection.Any())
                {
                    // Example: with deletions recorded at [0, 2], pass index 3 has two recorded
                    // positions below it and maps to 1.
                    actualPassIndex -= _deletedPassIndexCollection.Count(a => a < actualPassIndex);
                }
            }


            if (actualPassIndex == this._passCollection.Count - 1)
            {
                return GetVariables();
            }

            return _passCollection[actualPassIndex].ResourceVariableCollection;
        }

        /// <summary>
        /// Applies each value in order straight to pass passIndex, with no replay. The first
        /// invalid number or rejected assignment stops the loop and returns that variable's name,
        /// and values applied before it stay applied. When all succeed, evaluation is forced and
        /// the pass's list is rebuilt. The success result carries an empty variable name.
        /// </summary>
        internal override UpdateVariableResult SavePassVariableCollection(int passIndex, List<ModifiedVariableInput> variableCollection)
        {
            bool result = true;
            string error = string.Empty;
            double doubleValue;

            var pass = _passCollection[passIndex];
            foreach (var modifiedVariable in variableCollection)
            {
                // Empty or non-numeric text fails with E003 before anything changes. The parse
                // uses the current culture, as double.TryParse does without a provider.
                if (string.IsNullOrEmpty(modifiedVariable.NewValue) || !double.TryParse(modifiedVariable.NewValue, out doubleValue))
                {
                    error = Messages.E003;
                    return new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = error };
                }

                result = UpdateResourceVariableValue(modifiedVariable.VariableName, modifiedVariable.NewValue, passIndex, out error);

                if (result)
                {
                    // The pass's own list also takes the value. This keeps the value for names
                    // UpdateResourceVariableValue assigns nowhere else.
                    var variable = pass.ResourceVariableCollection.FirstOrDefault(resourceVariable => string.Equals(modifiedVariable.VariableName, resourceVariable.Name));
                    if (variable != null)
                    {
                        variable.Value.SetDouble(double.Parse(modifiedVariable.NewValue));
                    }
                }
                else
                {
                    return new UpdateVariableResult(modifiedVariable.VariableName, result) { Error = error };
                }


            }

            // The values changed, so the next GetVariables must evaluate before it reads the
            // session.
            _evaluateVariables = true;

            pass.ResourceVariableCollection = GetVariables();


            return new UpdateVariableResult(string.Empty, result) { Error = error };
        }

        /// <summary>
        /// Sets one variable of one pass. Because &amp;&amp; binds tighter than ||, the replay
        /// branch runs in edit mode or for any pass but the last. It rebuilds the session, applies
        /// the value in the callback for the matching pass, and carries it into later passes.
        /// Otherwise the value goes straight into the live session. A COMException during the
        /// replay sets FaultedState.
        /// </summary>
        public override UpdateVariableResult SetResourceVariableValue(ModifiedVariableInput modifiedVariable, int passIndex, bool evaluateVariables)
        {
            var result = true;
            var error = string.Empty;
            // The caller decides whether GetVariables evaluates. A variable that affects display
            // order forces evaluation below.
            _evaluateVariables = evaluateVariables;

            double doubleValue;
            if (string.IsNullOrEmpty(modifiedVariable.NewValue) || !double.TryParse(modifiedVariable.NewValue, out doubleValue))
            {
                error = Messages.E003;
                return new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = error };
            }

            if ((passIndex != (_passCollection.Count - 1)) && !_isEditMode || _isEditMode)
            {
                string variableAssignmentError = string.Empty;
                try
                {
                    var actualPassIndex = passIndex;

                    if (_isEditMode)
                    {
                        if (_deletedPassIndexCollection.Any())
                        {
                            actualPassIndex -= _deletedPassIndexCollection.Count(a => a < actualPassIndex);
                        }

                    }
                    // The callback runs after the pass's stored values have been applied again and
                    // before the session closes that pass. A value changed there therefore carries
                    // into the following passes.
                    ReSubmitItemPassCollection(Context.GetItems(), (index, pass) =>
                    {
                        if (actualPassIndex == index)
                        {
                            // The session is evaluated first so the pass's variables reflect the
                            // items just replayed before the new value is checked.
                            Context.ItemTakeoffSession.EvaluateVariables();
                            var variable = pass.ResourceVariableCollection.FirstOrDefault(resourceVariable => string.Equals(modifiedVariable.VariableName, resourceVariable.Name));

                            if (variable != null)
                            {
                                if (UpdateResourceVariableValue(variable.Name, modifiedVariable.NewValue, index, out variableAssignmentError))
                                {
                                    variable.Value.SetDouble(double.Parse(modifiedVariable.NewValue));
                                    if (variable.AffectsDisplayOrder)
                                    {
                                        // Changing this variable can change which variables are
                                        // shown, so the next GetVariables must evaluate.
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
                    });
                    // Holds the callback's assignment error. It stays empty when no variable of
                    // that name is found in the pass.
                    error = variableAssignmentError;
                }
                catch (COMException exception)
                {
                    // ClearItemTakeoffSession has already run by the time of any failure, so the
                    // session may be only partly rebuilt. The flag records that, and the message
                    // is returned for this variable.
                    FaultedState = true;
                    Context.Logger.LogError(exception);
                    error = exception.Message;
                    return new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = error };
                }

            }
            else
            {
                // Last pass outside edit mode: the value is assigned directly to the live session.
                result = UpdateResourceVariableValue(modifiedVariable.VariableName, modifiedVariable.NewValue, passIndex, out error);

                if (result)
                {
                    var pass = _passCollection[passIndex];
                    var variable = pass.ResourceVariableCollection.FirstOrDefault(resourceVariable => string.Equals(modifiedVariable.VariableName, resourceVariable.Name));
                    if (variable != null)
                    {
                        variable.Value.SetDouble(double.Parse(modifiedVariable.NewValue));
                        if (variable.AffectsDisplayOrder)
                        {
                            _evaluateVariables = true;
                        }
                        pass.ResourceVariableCollection = GetVariables();
                    }
                }
            }
            return new UpdateVariableResult(modifiedVariable.VariableName, result) { Error = error };
        }

        /// <summary>
        /// Batch form of the single-value setter. Every value is validated first; if any is
        /// invalid, each bad name is reported with E003 and nothing is applied. It then follows the
        /// same replay or direct path and records a result per variable. Sucess becomes false on
        /// any failure, and the first error text is copied into result.Error at the end.
        /// </summary>
        public override PassVariableUpdateResult SetResourceVariableValue(ModifiedVariableInputCollection modifiedVariables, int passIndex)
        {
            var result = new PassVariableUpdateResult();
            result.Sucess = true;
            var error = string.Empty;
            _evaluateVariables = true;
            // Each value must be non-empty and parse as a double in the current culture.
            var invalidVariables =  modifiedVariables.Where(a => string.IsNullOrEmpty(a.NewValue) || !double.TryParse(a.NewValue, out double doubleValue)).ToList();
            if (invalidVariables.Any())
            {
                result.Sucess = false;
                foreach (var item in invalidVariables)
                {
                    result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(item.VariableName, false) { Error = Messages.E003 });
                }
                return result;
            }
            

            if ((passIndex != (_passCollection.Count - 1)) && !_isEditMode || _isEditMode)
            {
                string variableAssignmentError = string.Empty;
                EstResVariable currentVariable = null;
                try
                {
                    var actualPassIndex = passIndex;

                    if (_isEditMode)
                    {
                        if (_deletedPassIndexCollection.Any())
                        {
                            actualPassIndex -= _deletedPassIndexCollection.Count(a => a < actualPassIndex);
                        }

                    }

                    ReSubmitItemPassCollection(Context.GetItems(), (index, pass) =>
                    {
                        if (actualPassIndex == index)
                        {
                            Context.ItemTakeoffSession.EvaluateVariables();
                            TakeoffVariableCollection takeoffVariables = Context.ItemTakeoffSession.TakeoffVariables;
                            // Values are applied in input order. Each success rebuilds the pass's
                            // list, so later names are looked up in the rebuilt list.
                            foreach (var modifiedVariable in modifiedVariables)
                            {
                                TakeoffVariable standardTakeoffVariable = null;
                                if (takeoffVariables.Any())
                                    standardTakeoffVariable = takeoffVariables.FirstOrDefault(a => string.Equals(a.Name, modifiedVariable.VariableName));

                                // A name missing from the pass's list gets no result entry in the
                                // replay path.
                                currentVariable = pass.ResourceVariableCollection.FirstOrDefault(resourceVariable => string.Equals(modifiedVariable.VariableName, resourceVariable.Name));

                                if (currentVariable != null)
                                {
                                    if (UpdateResourceVariableValue(currentVariable.Name, modifiedVariable.NewValue, index, out variableAssignmentError))
                                    {
                                        currentVariable.Value.SetDouble(double.Parse(modifiedVariable.NewValue));
                                        pass.ResourceVariableCollection = GetVariables();
                                        result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(modifiedVariable.VariableName, true));
                                        if (standardTakeoffVariable != null && standardTakeoffVariable.InFormulaCondition)
                                        {
                                            Context.ItemTakeoffSession.EvaluateVariables();
                                        }
                                    }
                                    else
                                    {
                                        result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(modifiedVariable.VariableName, false) { Error = variableAssignmentError});
                                        result.Sucess = false;
                                    }

                                }
                            }
                        }
                    });
                }
                catch (COMException exception)
                {
                    FaultedState = true;
                    Context.Logger.LogError(exception);
                    var exceptionText = exception.Message;
                    result.Error = exception.Message;
                    result.Sucess = false;
                    // currentVariable is the last variable looked up before the exception, so that
                    // name is the one reported as failed.
                    if (currentVariable != null)
                    {
                        result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(currentVariable.Name, false) { Error = exceptionText});
                    }

                    return result;
                }

            }
            else
            {


                // Direct path for the last pass outside edit mode. Each failure carries the error
                // returned for that variable.
                foreach (var modifiedVariable in modifiedVariables)
                {
                    var updated = UpdateResourceVariableValue(modifiedVariable.VariableName, modifiedVariable.NewValue, passIndex, out error);
                    if (updated)
                    {
                        var pass = _passCollection[passIndex];
                        var variable = pass.ResourceVariableCollection.FirstOrDefault(resourceVariable => string.Equals(modifiedVariable.VariableName, resourceVariable.Name));
                        if (variable != null)
                        {
                            variable.Value.SetDouble(double.Parse(modifiedVariable.NewValue));
                            pass.ResourceVariableCollection = GetVariables();
                        }

                        result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(modifiedVariable.VariableName, updated));
                    }
                    else
                    {
                        result.ModifiedVariableInfoCollection.Add(new UpdateVariableResult(modifiedVariable.VariableName, updated) { Error = error });
                        result.Sucess = false;
                    }
                }
            }

            // Gives the overall result the first per-variable error text when no exception text is
            // already set.
            if (!result.Sucess && string.IsNullOrEmpty(result.Error))
            {
                var update = result.ModifiedVariableInfoCollection.FirstOrDefault(a => !string.IsNullOrEmpty(a.Error));

                if (update != null)
                {
                    result.Error = update.Error;
                }
            }


            return result;
        }

        /// <summary>
        /// Routes one value by name. "Quantity" (any case) sets the pass's Quantity and the session
        /// multiplier once AssignOk accepts it. A name matching a formula-less item's description
        /// updates the stored quantity and recomputes each such item's session quantity. Any other
        /// name is assigned to the session takeoff variable of that name. A name found nowhere
        /// returns true and changes nothing.
        /// </summary>
        private bool UpdateResourceVariableValue(string variableName, string value, int passIndex, out string error)
        {
            bool result = true;
            error = string.Empty;

            if (string.IsNullOrEmpty(value) || !double.TryParse(value, out var doubleValue))
            {
                error = Messages.E003;
                return false;
            }

            if (string.Equals(variableName, "Quantity", StringComparison.CurrentCultureIgnoreCase))
            {
                // The pass quantity stored here is the multiplier used when formula-less
                // quantities are summed below.
                var takeoffVariable = _passCollection[passIndex].ResourceVariableCollection.First(a => a.Name == variableName);
                if (takeoffVariable.AssignOk(doubleValue, out error))
                {
                    _passCollection[passIndex].Quantity = doubleValue;
                    Context.ItemTakeoffSession.QuantityMultiplier = doubleValue;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Check all takeoff items with no formula
                if (_noFormulaItemVariables.Values.Any(item => item.Description == variableName))
                {
                    var noFomulaVariable = new EstResVariable { Type = RVar.VarType.Double };

                    // A scratch variable with the same cap checks the range through AssignOk
                    // before any state changes.
                    noFomulaVariable.MaxValue.SetDouble(9.99999999E+06);
                    if (noFomulaVariable.AssignOk(doubleValue, out error) == false)
                    {
                        return false;
                    }
                    // Every entry with this description is updated, so items that share a
                    // description share one variable and one quantity.
                    _noFormulaItemVariables.Where(item => item.Value.Description == variableName).ToList().ForEach(a =>
                    {
                        a.Value.Quantity = doubleValue;
                    });



                    EstimateItemEntityCollection items = Context.ItemTakeoffSession.GetItems();

                    for (int iCount = 0; iCount < items.Count; iCount++)
                    {
                        EstimateItemEntity item = items[iCount];
                        if (item.ItemCode != "|")
                        {
                            if (_noFormulaItemVariables.ContainsKey(iCount))
                            {
                                double quantity = 0.0;
                                // The loop stops before the last pass and skips removed passes,
                                // summing stored value times pass Quantity. Example: passes 0 and
                                // 1 hold 4 and 2 with quantities 3 and 1, so the item gets 4×3 +
                                // 2×1 = 14.
                                for (int i = 0; i < _passCollection.Count - 1; i++)
                                {
                                    var passVariableList = _passCollection[i].ResourceVariableCollection.Where(a => a.Name == _noFormulaItemVariables[iCount].Description).ToList();

                                    if (passVariableList.Any() && !_passCollection[i].IsRemoved)
                                    {
                                        quantity += passVariableList.FirstOrDefault().Value.GetDouble() * _passCollection[i].Quantity;
                                    }
                                }

                                // The total goes into the session item at the same position. The
                                // loop counter is the dictionary key, so the two match.
                                Context.ItemTakeoffSession.ChangrenlaVioQuantity(item, quantity);
                            }
                        }
                    }

                    // Updated after the sum, so the pass list of passIndex holds the new value
                    // from here on.
                    foreach (var variable in _passCollection[passIndex].ResourceVariableCollection.Where(a => a.Name == variableName))
                    {
                        variable.Value.SetDouble(doubleValue);
                    }
                    return true;
                }
                else
                {
                    var takeoffVariable = this.Context.ItemTakeoffSession.TakeoffVariables.FirstOrDefault(variable => variable.Name == variableName);
                    if (takeoffVariable != null)
                    {
                        // IsAssignOK reports rejection only through error. An empty or whitespace
                        // error counts as accepted, and only then is the value stored.
                        takeoffVariable.IsAssignOK(doubleValue, takeoffVariable.Variable, out error);

                        if (string.IsNullOrWhiteSpace(error))
                        {
                            takeoffVariable.Value = doubleValue;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// Adds an item that may not exist in the database. A selected row fills phase and group
        /// phase, and for an item row also the description. With supressUI, a one-time item is
        /// added directly in all five cost categories. Otherwise a dialog either saves a new
        /// database item and adds it as a normal item, or adds a one-time item with the chosen
        /// categories. result is null unless one of those branches fills it, and error is always
        /// returned empty.
        /// </summary>
        public override ItemResource AddOneTimeItem(EstRowData selectedResource, string phase, string description, string unit, double quantity, int passIndex, bool supressUI, out string error)
        {
            error = string.Empty;
            ItemResource result = null;
            string groupPhase = string.Empty;

            if (selectedResource != null)
            {
                // An item row also provides the description; a phase row provides only phase and
                // group phase.
                if (selectedResource is EstRowDataItem)
                {
                    EstRowDataItem item = selectedResource as EstRowDataItem;
                    phase = item.PhaseCode.Trim();
                    description = item.Desc;
                    groupPhase = item.GroupPhaseCode;
                }
                else if (selectedResource is EstRowDataIPhase)
                {
                    EstRowDataIPhase phaseItem = selectedResource as EstRowDataIPhase;
                    phase = phaseItem.PhaseCode.Trim();
                    groupPhase = phaseItem.GroupPhaseCode;
                }
            }


            if (supressUI)
            {
                var settingsInfo = Context.EstimateService.ReadGeneralSettingsInfo();
                // The phase suffix from the general settings is passed to
                // PhaseEntity.FormatPhaseCode to build the full phase code.
                int phaseSuffix = settingsInfo.PhaseSuffix;

                var costCateogy = new List<CostCategory>() { CostCategory.Labor, CostCategory.Material, CostCategory.Subcontract, CostCategory.Equipment, CostCategory.Other };
                EstimateItemEntity item = Context.ItemTakeoffSession.AddOnetimeItem(costCateogy);
                item.TakeoffQuantity = 1.0; //set default one time item quantity to 1.0 if we don't have specific quantity need to add
                // Only a positive quantity overrides the default of 1.0; zero or a negative value
                // keeps 1.0.
                if (quantity > 0.0)
                {
                    item.TakeoffQuantity = quantity;
                }
                string completeFormattedPhasecode = PhaseEntity.FormatPhaseCode(phase, phaseSuffix);
                item.Phase = new PhaseEntity(completeFormattedPhasecode);
                // An empty unit falls back to Context.DefaultUnit, and the unit used is registered
                // through AddDefaultUnit before it is assigned.
                if (string.IsNullOrEmpty(unit))
                {
                    unit = Context.DefaultUnit;
                }
                Context.AddDefaultUnit(unit);
                item.TakeoffUnit = new UnitEntity(unit);
                item.Description = description;





                // An empty ResourceId with OneTimeItem set marks the link as a one-time item.
                // GroupPhase is kept for AddAndSubstituteItem, which reads it when the item has
                // none.
                var passInfo = new ItemPassInfo
                {
                    OneTimeItem = true,
                    PassIndex = passIndex,
                    ResourceId = string.Empty,
                    PassSequenceId = passIndex + 1,
                    GroupPhase = groupPhase
                };

                _itemPassInfoCollection.Add(passInfo);


                // The new item is taken to be the last in the session, as in
                // OnNewResourceRequested.
                var count = Context.ItemTakeoffSession.GetItems().Count - 1;

                _itemPassInfoCollection.Last().ItemSequenceId = count;

                _passCollection[passIndex].ItemCollection.Add(new SageEstItem { EstItemIndex = count, Notes = Context.Notes, IsOneTimeItem = true });



                // The id uses "___" as its item code, which GetResourceVariableCollection(string)
                // treats as a one-time item.
                string resourceId = Helper.CreateItemId(item.Phase.PhaseCode, "___");
                string resourceDescription = string.Format("{0} ___ {1}", item.Phase.PhaseCode.Trim(), description);

                result = new ItemResource { ResourceId = resourceId, Description = resourceDescription, IsOnetimeItem = true };
                _resourceAdded = true;

                // An existing list is kept so values already entered for the pass are not
                // replaced.
                if (!_passCollection[passIndex].ResourceVariableCollection.Any())
                {
                    _passCollection[passIndex].ResourceVariableCollection = GetVariables();
                }
            }
            else
            {
                // The dialog service, view and view model are resolved through ServiceLocator, and
                // the view model is loaded with the context before the prefill.
                var windowService = ServiceLocator.Current.GetInstance<IModalDialogService>();
                var view = ServiceLocator.Current.GetInstance<IOneTimeItemView>();
                var viewModel = ServiceLocator.Current.GetInstance<OneTimeItemViewModel>();
                viewModel.Load(Context);
                if (!string.IsNullOrWhiteSpace(phase))
                {
                    viewModel.OneTimeItem.Phase = phase.Trim();
                    viewModel.OneTimeItem.GroupPhase = groupPhase.Trim();
                }

                if (!string.IsNullOrWhiteSpace(description))
                {
                    viewModel.OneTimeItem.Description = description;
                }
                windowService.ShowDialog(view, viewModel, data =>
                {

                    // Any dialog result other than true leaves result null and adds nothing.
                    if (view.DialogResult != true)
                    {
                        return;
                    }

                    // The new database item is added to the session and initialised with
                    // InitItems. Unlike AddResource, it is not registered through
                    // OnNewResourceRequested.
                    if (viewModel.SaveToEstimatingDatabase)
                    {
                        StandardDBItemEntity item = viewModel.NewDbItem;
                        EstimateItemEntity newItem = Context.ItemTakeoffSession.AddItem(item);
                        Context.InitItems(newItem);
                        string itemId = Helper.CreateItemId(item.Phase.PhaseCode, item.ItemCode);
                        var passInfo = new ItemPassInfo
                        {
                            OneTimeItem = false,
                            PassIndex = passIndex,
                            ResourceId = itemId,
                            PassSequenceId = passIndex + 1
                        };

                        _itemPassInfoCollection.Add(passInfo);

                        var count = Context.ItemTakeoffSession.GetItems().Count - 1;
                        _itemPassInfoCollection.Last().ItemSequenceId = count;

                        _passCollection[passIndex].ItemCollection.Add(new SageEstItem { EstItemIndex = count, Notes = Context.Notes, IsOneTimeItem = false });


                        _resourceAdded = true;

                        _passCollection[passIndex].ResourceVariableCollection = GetVariables();

                        // The dialog quantity goes into the new variable and into any stored
                        // formula-less entry with the same description, so later rebuilds keep it.
                        var insertedRow = _passCollection[passIndex].ResourceVariableCollection.FirstOrDefault(a => a.Name == item.Description);
                        insertedRow?.Value.SetDouble(viewModel.OneTimeItem.Quantity);

                        _noFormulaItemVariables?.Values
                            .Where(a => a.Description == item.Description)
                            .ToList().ForEach(a => a.Quantity = viewModel.OneTimeItem.Quantity);




                        string resourceDescription = string.Format("{0} {1} {2}", item.Phase.PhaseCode.Trim(), item.ItemCode.Trim(), item.Description);
                        result = new ItemResource(itemId, resourceDescription, newItem.Description, false) { IsOnetimeItem = false };
                    }
                    else
                    {
                        // Same steps as the supressUI branch, but phase, unit, description,
                        // quantity, categories and group phase come from the dialog.
                        int phaseSuffix = Context.EstimateService.ReadGeneralSettingsInfo().PhaseSuffix;

                        EstimateItemEntity item = Context.ItemTakeoffSession.AddOnetimeItem(viewModel.Categories);

                        item.TakeoffQuantity = viewModel.OneTimeItem.Quantity;
                        string completeFormattedPhasecode = PhaseEntity.FormatPhaseCode(viewModel.OneTimeItem.Phase, phaseSuffix);
                        item.Phase = new PhaseEntity(completeFormattedPhasecode);
                        item.TakeoffUnit = new UnitEntity(viewModel.OneTimeItem.Unit.Id);
                        item.Description = viewModel.OneTimeItem.Description;


                        string resourceId = Helper.CreateItemId(item.Phase.PhaseCode, "___");

                        var passInfo = new ItemPassInfo
                        {
                            OneTimeItem = true,
                            PassIndex = passIndex,
                            ResourceId = string.Empty,
                            PassSequenceId = passIndex + 1,
                            GroupPhase = viewModel.OneTimeItem.GroupPhase
                        };

                        _itemPassInfoCollection.Add(passInfo);


                        var count = Context.ItemTakeoffSession.GetItems().Count - 1;

                        _itemPassInfoCollection.Last().ItemSequenceId = count;

                        _passCollection[passIndex].ItemCollection.Add(new SageEstItem { EstItemIndex = count, Notes = Context.Notes, IsOneTimeItem = true });

                        string resourceDescription = string.Format("{0} ___ {1}", item.Phase.PhaseCode.Trim(), viewModel.OneTimeItem.Description);

                        result = new ItemResource { ResourceId = resourceId, Description = resourceDescription, IsOnetimeItem = true };
                        _resourceAdded = true;

                        if (!_passCollection[passIndex].ResourceVariableCollection.Any())
                        {
                            _passCollection[passIndex].ResourceVariableCollection = GetVariables();
                        }
                    }
                });
            }




            return result;
        }

        /// <summary>
        /// Used during replay to add a database item to the session again, with the quantity and
        /// notes stored for it in a pass. GetItem must find the item; nothing here handles a null
        /// result.
        /// </summary>
        private void AddItemResource(string estItemId, double quantity, string notes)
        {
            string phase = Helper.GetPhase(estItemId);
            string itemCode = Helper.GetItemCode(estItemId);
            StandardDBItemEntity rateLibraryItem = Context.GetItem(phase, itemCode);
            if (rateLibraryItem.IsTakeoffUnitReadPending)
            {
                var takeoffUnit = rateLibraryItem.TakeoffUnit;
            }
            EstimateItemEntity estimateItem = Context.ItemTakeoffSession.AddItem(rateLibraryItem);

            estimateItem.Note = notes;
            estimateItem.TakeoffQuantity = quantity;

        }

        /// <summary>
        /// Rebuilds the session from scratch. For each non-removed pass it adds that pass's items
        /// again in the order of items, evaluates, applies the stored variable values, and for
        /// passes before the last runs the callback, resets formula-less quantities and closes the
        /// pass. The callback is therefore never invoked for the last pass. Afterwards each item's
        /// default variable values, except Quantity, are written back by position.
        /// </summary>
        private void ReSubmitItemPassCollection(IEnumerable<EstMapItem> items = null, Action<int, AssignmentPass> onPassSubmiting = null)
        {
            if (items == null)
            {
                // Without an explicit list, the context's current item list is replayed.
                items = Context.GetItems();
            }

            // Everything in the session is dropped here. A later failure leaves only the passes
            // replayed so far.
            Context.ClearItemTakeoffSession();
            for (int passIndex = 0; passIndex < _passCollection.Count; passIndex++)
            {
                var pass = _passCollection[passIndex];
                if (!pass.IsRemoved)
                {
                    foreach (var item in items)
                    {
                        // An item belongs to this pass when the pass has a row whose EstItemIndex
                        // equals the item's Index.
                        var itemRow = pass.ItemCollection.FirstOrDefault(estItem => estItem.EstItemIndex == item.Index);
                        if (itemRow != null)
                        {
                            if (!itemRow.IsOneTimeItem)
                            {
                                AddItemResource(item.EstItemId, itemRow.QuantityGenerated, itemRow.Notes);
                            }
                            else
                            {
                                var phase = Helper.GetPhase(item.EstItemId);
                                var settingsInfo = Context.EstimateService.ReadGeneralSettingsInfo();
                                int phaseSuffix = settingsInfo.PhaseSuffix;

                                var costCateogy = new List<CostCategory>();
                                // Categories are split on ';' and unknown names are ignored. For
                                // example, "Labor;Other" gives Labor and Other.
                                foreach (string category in item.Categories.Split(';').ToList())
                                {
                                    if (category == "Labor")
                                    {
                                        costCateogy.Add(CostCategory.Labor);
                                    }
                                    else if (category == "Material")
                                    {
                                        costCateogy.Add(CostCategory.Material);
                                    }
                                    else if (category == "Subcontract")
                                    {
                                        costCateogy.Add(CostCategory.Subcontract);
                                    }
                                    else if (category == "Equipment")
                                    {
                                        costCateogy.Add(CostCategory.Equipment);
                                    }
                                    else if (category == "Other")
                                    {
                                        costCateogy.Add(CostCategory.Other);
                                    }
                                }
                                EstimateItemEntity estimateItem = Context.ItemTakeoffSession.AddOnetimeItem(costCateogy);
                                string completeFormattedPhasecode = PhaseEntity.FormatPhaseCode(phase, phaseSuffix);
                                estimateItem.Phase = new PhaseEntity(completeFormattedPhasecode);

                                estimateItem.TakeoffUnit = new UnitEntity(item.Unit);
                                estimateItem.TakeoffQuantity = item.QuantityGenerated;
                                estimateItem.Description = item.Description;
                            }
                        }
                    }

                    Context.ItemTakeoffSession.EvaluateVariables();
                    // During DeleteItem, variables whose names GetVariables no longer produces are
                    // removed from the pass.
                    if (_reloadAllVariables)
                    {
                        ICollection<EstResVariable> nonFormulaItems = GetVariables();
                        pass.ResourceVariableCollection = pass.ResourceVariableCollection.Where(a => nonFormulaItems.Any(b => a.Name == b.Name)).ToList();
                    }

                    // Applying the stored values again restores the pass quantity, formula-less
                    // quantities and formula inputs. Assignment errors are ignored here.
                    foreach (var variable in pass.ResourceVariableCollection)
                    {
                        string variableAssignmentError = string.Empty;
                        // Values are formatted with the current culture, which
                        // UpdateResourceVariableValue parses them with.
                        UpdateResourceVariableValue(variable.Name, variable.Value.GetDouble().ToString("R", CultureInfo.CurrentCulture), passIndex, out variableAssignmentError);
                    }

                    // The last pass stays open in the session; only earlier passes are closed with
                    // AddPass.
                    if (passIndex < this._passCollection.Count - 1)
                    {
                        if (onPassSubmiting != null)
                        {
                            onPassSubmiting(passIndex, pass);
                        }
                        foreach (var variable in pass.ResourceVariableCollection)
                        {
                            // Before the pass closes, each formula-less item's session quantity
                            // goes back to its stored quantity. The next pass then starts from
                            // that value, not from the per-pass sum.
                            if (_noFormulaItemVariables.Values.Any(item => item.Description == variable.Name))
                            {
                                EstimateItemEntityCollection takeoffCollection = Context.ItemTakeoffSession.GetItems();
                                for (int i = 0; i < takeoffCollection.Count; i++)
                                {
                                    EstimateItemEntity takeoffItem = takeoffCollection[i];
                                    if (takeoffItem.ItemCode != "|")
                                    {
                                        if (_noFormulaItemVariables.ContainsKey(i))
                                        {
                                            takeoffItem.TakeoffQuantity = _noFormulaItemVariables[i].Quantity;
                                        }
                                    }
                                }

                            }

                        }
                        Context.ItemTakeoffSession.AddPass();
                    }
                }
            }

            // The position counter advances for every entry in items, so writes land at session
            // positions only when items matches the session's order.
            var estItemIndex = 0;
            foreach (var i in items)
            {
                foreach (var takeoffVariable in i.VariableCollection)
                {
                    if (takeoffVariable.Name != "Quantity")
                    {
                        string assignmentError = string.Empty;
                        Context.SetItemVariableValue(estItemIndex, takeoffVariable.Name, takeoffVariable.DfltVar.GetString(), out assignmentError);
                    }
                }
                estItemIndex++;
            }
        }

        /// <summary>
        /// Parses the saved context and enters edit mode. Each saved item is added again by its
        /// sequence number, the saved variable values are applied, and passes are opened as it
        /// goes. Each saved link's description, location, alternate, quantity, unit and WBS values
        /// are then written into the item rows by position. An item missing from the estimate
        /// returns false; any exception clears all state and returns false.
        /// </summary>
        public override bool LoadAssignment(string context, out string error)
        {
            error = string.Empty;
            // Clear sets edit mode off, so it is set on again after the reset.
            Clear();
            _isEditMode = true;
            try
            {
                var assignmentContext = new SageAssignmentContext();
                var reader = new RStringReader(ref context);
                assignmentContext.StreamIn(reader);

                // The list from the parsed context is used directly as the handler's list, not
                // copied.
                _deletedPassIdCollection = assignmentContext.DeletedPassIdCollection;
                _itemPassInfoCollection.Clear();
                foreach (var itemPass in assignmentContext.ItemPassInfoCollection)
                {
                    _itemPassInfoCollection.Add(itemPass);
                }

                _passCollection.Clear();
                _passCollection.Add(new AssignmentPass());
                // The counter restarts at 1, matching the first pass, because AddPass increments it
                // before assigning, so the passes added here are numbered from 2.
                _passId = 1;

                var passIndex = 0;
                // Once a pass with items is seen, each following pass is rebuilt even when empty,
                // so gaps between passes are kept. Leading empty passes are skipped. Example:
                // saved passes [empty, items, empty, items] become local passes 0, 1 and 2.
                bool isFirstItem = false;

                for (int iCount = 0; iCount < assignmentContext.AssignmentPassCollection.Count; iCount++)
                {
                    List<ItemPassInfo> passItemCollection = _itemPassInfoCollection.Where(item => item.PassIndex == iCount).ToList();
                    if (isFirstItem || passItemCollection.Any())
                    {

                        foreach (var itemPassCollection in passItemCollection)
                        {
                            isFirstItem = true;
                            // The link's ItemSequenceId locates the item in the estimate. If it is
                            // gone, the method returns at once and keeps what was loaded so far.
                            EstimateItemEntity savedItem = Context.EstimateItemService.ReadItemBySequenceNumber(itemPassCollection.ItemSequenceId);
                            if (savedItem == null)
                            {
                                error = "The item is deleted in the source ESTIMATE.";
                                return false;
                            }



                            if (itemPassCollection.OneTimeItem)
                            {

                                // A one-time item is rebuilt from the saved estimate item, with
                                // its applicable categories. The unit is matched by name among the
                                // estimate's units and is null when there is no match.
                                var categories = savedItem.AllCategories.Where(a => a.IsCategoryApplicable).Select(a => a.Category).ToList();

                                EstimateItemEntity estimateItem = Context.ItemTakeoffSession.AddOnetimeItem(categories);

                                estimateItem.Phase = savedItem.Phase;
                                UnitEntity unitEntity = Context.EstimateService.ReadEntities().Units.FirstOrDefault(a => a.Name == savedItem.TakeoffUnit.Name);
                                estimateItem.TakeoffUnit = unitEntity;
                                estimateItem.Note = string.Empty;
                                estimateItem.TakeoffQuantity = savedItem.TakeoffQuantity;
                                estimateItem.Description = savedItem.Description;

                                var count = Context.ItemTakeoffSession.GetItems().Count - 1;
                                _passCollection[passIndex].ItemCollection.Add(new SageEstItem { EstItemIndex = count, Notes = Context.Notes, IsOneTimeItem = true });

                            }
                            else
                            {
                                // A database item goes through AddResource. In edit mode this adds
                                // no link, because the links were loaded above.
                                AddResource(itemPassCollection.ResourceId, passIndex);
                            }
                        }

                        if (!_passCollection[passIndex].ResourceVariableCollection.Any())
                        {
                            _passCollection[passIndex].ResourceVariableCollection = GetVariables();
                        }


                        var pass = assignmentContext.AssignmentPassCollection[iCount];
                        var editedPass = _passCollection[passIndex];
                        // The local pass is numbered by its local position, which can differ from
                        // iCount when leading passes were skipped.
                        editedPass.PassSequenceId = passIndex + 1;
                        foreach (var variable in pass.ResourceVariableCollection)
                        {
                            var editedVariable = editedPass.ResourceVariableCollection.FirstOrDefault(item => item.Name == variable.Name);
                            if (editedVariable != null)
                            {
                                // The value is applied to the local pass, passIndex, which can
                                // lag behind iCount, the saved pass index, when leading empty
                                // passes were skipped.
                                UpdateResourceVariableValue(variable.Name, variable.Value.GetDouble().ToString("R", CultureInfo.CurrentCulture), passIndex, out error);
                                editedPass.ResourceVariableCollection.FirstOrDefault(item => item.Name == variable.Name).Value.SetDouble(variable.Value.GetDouble());
                                if (editedVariable.AffectsDisplayOrder)
                                {

                                    // A variable that affects display order forces evaluation and
                                    // a rebuild, so dependent variables appear in the pass list.
                                    Context.ItemTakeoffSession.EvaluateVariables();
                                    editedPass.ResourceVariableCollection = GetVariables();
                                }

                            }
                        }
                        Context.ItemTakeoffSession.EvaluateVariables();

                        // Another pass is opened unless the local index equals the last saved
                        // index.
                        if (passIndex != (assignmentContext.AssignmentPassCollection.Count - 1))
                        {
                            AddPass(out error);
                        }

                        passIndex++;
                    }

                }

                int index = -1;
                var notes = string.Empty;
                // index counts saved links and is used as the item row position. The links are
                // therefore taken to be in item order.
                foreach (var passItem in assignmentContext.ItemPassInfoCollection)
                {
                    index++;
                    EstimateItemEntity savedItem = null;
                    savedItem = Context.EstimateItemService.ReadItemBySequenceNumber(passItem.ItemSequenceId);
                    Context.SetItemVariableValue(index, "Description", savedItem.Description, out error);

                    notes = savedItem.Note;
                    if (!string.IsNullOrEmpty(savedItem.Note))
                    {
                        if (!string.IsNullOrEmpty(savedItem.Note))
                        {
                            // A note that starts as RTF is turned into plain text through a
                            // Windows Forms RichTextBox.
                            if (savedItem.Note.StartsWith(@"{\rtf1", StringComparison.Ordinal))
                            {
                                using (var rtfBox = new RichTextBox())
                                {
                                    rtfBox.Rtf = savedItem.Note;
                                    notes = rtfBox.Text;

                                }
                            }
                        }
                    }


                    if (savedItem.Location != null)
                    {
                        Context.SetItemVariableValue(index, "Location", savedItem.Location.Name, out error);
                    }

                    if (savedItem.Alternate != null)
                    {
                        Context.SetItemVariableValue(index, "Alternate", savedItem.Alternate.Name, out error);
                    }
                    // The quantity text uses the invariant culture.
                    Context.SetItemVariableValue(index, "Quantity", savedItem.TakeoffQuantity.ToString(CultureInfo.InvariantCulture), out error);
                    Context.SetItemVariableValue(index, "Unit", savedItem.TakeoffUnit.Name, out error);

                    var wbsDefinitionEntityCollection = Context.GetWbsEstimateDbDefinitionCollection();

                    // Every WBS definition gets a value. It is matched by description with an
                    // ordinal comparison and is an empty string when the item has none.
                    for (int i = 0; i < wbsDefinitionEntityCollection.Count; i++)
                    {
                        var definition = wbsDefinitionEntityCollection[i];
                        string wbsName = definition.Description;

                        var wbsValue = savedItem.WbsValues.FirstOrDefault(wbs => string.Equals(wbs.ParentEntity.Description, wbsName, StringComparison.Ordinal));

                        string defaultVariable = string.Empty;
                        if (wbsValue != null)
                        {
                            defaultVariable = wbsValue.Value;
                        }

                        Context.SetItemVariableValue(index, definition.Description, defaultVariable, out error);

                    }

                }

                // notes is overwritten for every link, so Context.Notes ends up with the last
                // saved item's note.
                Context.Notes = notes;

                return true;
            }
            catch (Exception exception)
            {
                Clear();
                error = exception.Message;
                return false;
            }
        }

        /// <summary>
        /// The new pass's list is a snapshot of the current session variables. Formula-less session
        /// quantities are reset to their stored values before the session opens the next pass. Only
        /// a COMException is caught and logged; other exceptions propagate.
        /// </summary>
        public override bool AddPass(out string error)
        {
            try
            {
                error = string.Empty;
                var pass = new AssignmentPass();
                pass.ResourceVariableCollection = GetVariables();

                if (_noFormulaItemVariables.Any())
                {
                    foreach (var variable in pass.ResourceVariableCollection)
                    {
                        if (_noFormulaItemVariables.Values.Any(item => item.Description == variable.Name))
                        {
                            EstimateItemEntityCollection takeoffCollection = Context.ItemTakeoffSession.GetItems();
                            for (int i = 0; i < takeoffCollection.Count; i++)
                            {
                                EstimateItemEntity takeoffItem = takeoffCollection[i];
                                if (takeoffItem.ItemCode != "|")
                                {
                                    if (_noFormulaItemVariables.ContainsKey(i))
                                    {
                                        takeoffItem.TakeoffQuantity = _noFormulaItemVariables[i].Quantity;
                                    }
                                }
                            }

                        }
                    }
                }

                // The session pass is opened before the local pass is appended, so a COMException
                // here leaves _passCollection unchanged.
                Context.ItemTakeoffSession.AddPass();
                pass.PassSequenceId = ++_passId;
                _passCollection.Add(pass);

                return true;
            }
            catch (COMException exception)
            {
                Context.Logger.LogError(exception);

                error = exception.Message;

                return false;
            }
        }

        /// <summary>
        /// Builds and returns the serialised context. It holds pass ids, deleted pass ids, the
        /// passes and the item links renumbered by pass position. In edit mode the session's edits
        /// are copied into the existing estimate items. Otherwise the whole session is written and
        /// each item is tagged with a GUID and its sequence number. All state is cleared on
        /// success, and each failure is mapped to a message.
        /// </summary>
        public override AssignmentResult Takeoff()
        {
            AssignmentResult result = new AssignmentResult();
            SageAssignmentContext assignmentContext = new SageAssignmentContext();

            // Outside edit mode removed passes are left out of the id list; in edit mode every
            // position is listed.
            if (!_isEditMode)
            {
                for (int i = 0; i < _passCollection.Count; i++)
                {
                    if (!_passCollection[i].IsRemoved)
                    {
                        assignmentContext.PassIdCollection.Add(i.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
            }
            else
            {
                for (int i = 0; i < _passCollection.Count; i++)
                {
                    assignmentContext.PassIdCollection.Add(i.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }

            foreach (var id in _deletedPassIdCollection)
            {
                assignmentContext.DeletedPassIdCollection.Add(id);
            }

            var writer = new RStringWriter();

            try
            {
                var updatedItemPassInfoCollection = new Collection<ItemPassInfo>();

                // Links are matched to passes by PassSequenceId, then rewritten to the pass
                // position and position + 1. Example: passes with ids 1 and 3 turn links for id 3
                // into PassIndex 1 and PassSequenceId 2. Links that match no pass are not saved.
                for (int i = 0; i < _passCollection.Count; i++)
                {
                    var pass = _passCollection[i];
                    foreach (var itemPass in _itemPassInfoCollection)
                    {
                        if (itemPass.PassSequenceId == pass.PassSequenceId)
                        {
                            itemPass.PassIndex = i;
                            itemPass.PassSequenceId = i + 1;

                            updatedItemPassInfoCollection.Add(itemPass);
                        }
                    }

                    assignmentContext.AssignmentPassCollection.Add(pass);
                }

                foreach (var itemPass in updatedItemPassInfoCollection)
                {
                    assignmentContext.ItemPassInfoCollection.Add(itemPass);
                }


                EstimateItemEntityCollection takeoffItems = null;
                if (this._isEditMode)
                {
                    takeoffItems = Context.ItemTakeoffSession.GetItems();
                    // An empty session in edit mode sets every linked estimate item's quantity to
                    // 0 and writes it.
                    if (!takeoffItems.Any())
                    {
                        foreach (var itemPass in _itemPassInfoCollection)
                        {
                            var createdItem = Context.EstimateItemService.ReadItemBySequenceNumber(itemPass.ItemSequenceId);
                            if (createdItem != null)
                            {
                                createdItem.TakeoffQuantity = 0;
                                Context.WriteItemEntity(createdItem);
                            }

                        }
                    }

                    for (int iCount = 0; iCount < takeoffItems.Count; iCount++)
                    {
                        EstimateItemEntity takeoffItem = takeoffItems[iCount];
                        // Session item iCount is paired with link iCount, which relies on the two
                        // lists sharing order and length.
                        ItemPassInfo itemPassInfo = _itemPassInfoCollection[iCount];
                        EstimateItemEntity editedItem = Context.EstimateItemService.ReadItemBySequenceNumber(itemPassInfo.ItemSequenceId);
                        if (editedItem != null)
                        {
                            editedItem.Note = Context.Notes ?? string.Empty;
                            editedItem.Description = takeoffItem.Description;
                            editedItem.TakeoffQuantity = takeoffItem.TakeoffQuantity;
                            var estimatingProduct = Context.EstimateService;
                            EstimateEntities entitites = estimatingProduct.ReadEntities();
                            // Unit, location and alternate reuse the estimate's entity with the
                            // same name, or a new entity when none exists.
                            UnitEntity unitEntity = entitites.Units.FirstOrDefault(u => u.Name == takeoffItem.TakeoffUnit.Name);
                            if (unitEntity == null)
                            {
                                unitEntity = new UnitEntity(takeoffItem.TakeoffUnit.Name);
                            }
                            editedItem.TakeoffUnit = unitEntity;

                            LocationEntity locationEntity = null;
                            if (takeoffItem.Location != null)
                            {
                                locationEntity = entitites.Locations.FirstOrDefault(u => u.Name == takeoffItem.Location.Name);
                                if (locationEntity == null)
                                {
                                    locationEntity = new LocationEntity(takeoffItem.Location.Name);
                                }
                            }

                            editedItem.Location = locationEntity;


                            AlternateEntity alternateEntity = null;
                            if (takeoffItem.Alternate != null)
                            {
                                alternateEntity = entitites.Alternates.FirstOrDefault(u => u.Name == takeoffItem.Alternate.Name);
                                if (alternateEntity == null)
                                {
                                    alternateEntity = new AlternateEntity(takeoffItem.Alternate.Name);
                                }
                            }
                            editedItem.Alternate = alternateEntity;


                            //copying wbs values of item in session to item in the Database.
                            foreach (var wbsDefinition in Context.GetWbsEstimateDbDefinitionCollection())
                            {
                                WbsValueEntity newWbsValue = takeoffItem.WbsValues.FirstOrDefault(wv => wv.WbsIndex == wbsDefinition.WbsIndex);
                                if (newWbsValue != null)
                                {
                                    //add the value to the definition if there is a new value that doesn't exist
                                    WbsValueEntity newWbsDefinitionValue = wbsDefinition.Values.FirstOrDefault(a => a.Value == newWbsValue.Value);
                                    if (newWbsDefinitionValue == null)
                                    {
                                        newWbsDefinitionValue = new WbsValueEntity(newWbsValue.Value);
                                        wbsDefinition.Values.Add(newWbsDefinitionValue);
                                    }
                                    //update the item value with the new value if there is one
                                    WbsValueEntity oldWbsValue = editedItem.WbsValues.FirstOrDefault(a => a.WbsIndex == wbsDefinition.WbsIndex);
                                    // When the old and new values match ignoring case, only the
                                    // local variable changes and the item keeps its entry.
                                    // Otherwise any old entry is removed and the definition's
                                    // value is added.
                                    if (oldWbsValue != null && !string.IsNullOrEmpty(newWbsDefinitionValue.Value) &&
                                        string.Equals(oldWbsValue.Value, newWbsDefinitionValue.Value, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        oldWbsValue = newWbsDefinitionValue;
                                    }
                                    else
                                    {
                                        editedItem.WbsValues.Remove(oldWbsValue);
                                        editedItem.WbsValues.Add(newWbsDefinitionValue);
                                    }
                                }
                            }


                            Context.WriteItemEntity(editedItem);
                        }
                    }

                    // The session is emptied once its edits are written to the estimate items.
                    Context.ClearItemTakeoffSession();

                }
                else
                {
                    takeoffItems = Context.ItemTakeoffSession.GetItems();
                    for (int iCount = 0; iCount < takeoffItems.Count; iCount++)
                    {
                        EstimateItemEntity takeoffItem = takeoffItems[iCount];
                        // Every item gets the current notes. Attachments are added only to items
                        // that have none.
                        takeoffItem.Note = Context.Notes ?? string.Empty;

                        if (takeoffItem.Attachments == null || !takeoffItem.Attachments.Any())
                        {
                            Context.AddAttachments(takeoffItem);
                        }
                    }
                    Context.WriteItemTakeoffSessionEntities();

                    // The session items are read again after the write, and each one's
                    // SequenceNumber is stored in the link at the same position.
                    takeoffItems = Context.ItemTakeoffSession.GetItems();
                    for (int iCount = 0; iCount < takeoffItems.Count; iCount++)
                    {
                        EstimateItemEntity takeoffItem = takeoffItems[iCount];
                        var guid = Guid.NewGuid().ToString();
                        var attachments = takeoffItem.Attachments;
                        // The GUID goes into both the ItemRecordId attachment and the link, which
                        // lets PatchAssignmentContextAfterMerge find the item after a merge.
                        if (attachments.FirstOrDefault(attachment => attachment.Name == ItemRecordIdParamaterName) == null)
                        {
                            attachments.Add(new ItemAttachmentEntity(ItemRecordIdParamaterName, guid));
                        }
                        _itemPassInfoCollection[iCount].ItemGuid = guid;
                        _itemPassInfoCollection[iCount].ItemSequenceId = takeoffItem.SequenceNumber;
                    }


                }

                // Clear empties the handler's lists. assignmentContext holds its own references to
                // the passes and links, so it can still be streamed.
                Clear();

                result.IsSuccess = true;
                assignmentContext.StreamOut(writer);
                result.Context = writer.GetText();

                return result;


            }
            catch (EstimateLockException sageException)
            {
                // A lock exception is reported with a fixed message.
                Context.Logger.LogError(sageException);
                result.IsSuccess = false;
                result.Error = "The estimate cannot be saved. It was exclusively opened by another user.";
                return result;
            }
            catch (global::DorriVia.EstimatingAutomationException estimatingException)
            {
                Context.Logger.LogError(estimatingException);

                result.IsSuccess = false;

                result.Error = estimatingException.Message;

                return result;
            }
            catch (EstimateEngineException engineException)
            {
                // Unlike the other handlers, this one returns the engine's message without logging
                // it.
                result.IsSuccess = false;

                result.Error = engineException.Message;

                return result;
            }
            catch (Exception sageException)
            {
                Context.Logger.LogError(sageException);

                result.IsSuccess = false;

                result.Error = "An unknown error occurred when trying to save the estimate. Please contact IT support.";

                return result;
            }
        }

        /// <summary>
        /// For each database item created during the session, copies the description and takeoff
        /// unit from the saved item with the same phase code and item code, and updates the
        /// database entry. Then empties the list.
        /// </summary>
        private void UpdateNewDbItems(EstimateItemEntityCollection savedItems)
        {
            if (Context.NewDbItemCollection == null || !Context.NewDbItemCollection.Any())
            {
                return;
            }

            foreach (var dbItem in Context.NewDbItemCollection)
            {
                var item = savedItems.FirstOrDefault(a => a.Phase.PhaseCode == dbItem.Phase.PhaseCode && a.ItemCode == dbItem.ItemCode);
                if (item != null)
                {
                    dbItem.Description = item.Description;
                    dbItem.TakeoffUnit = item.TakeoffUnit;
                    Context.UpdateStandardDbItem(dbItem);
                }

            }

            Context.NewDbItemCollection?.Clear();
        }

        /// <summary>
        /// Finds the pass by sequence id, taking the last match, and returns false if there is
        /// none. Unless it is the last pass, its item rows move to the front of the next pass and
        /// their links are retargeted. The pass is marked removed, the session is replayed without
        /// it, and it is dropped from the list with its position recorded. When one pass remains,
        /// item rows with a generated quantity above 0.01 in magnitude get a quantity of 0.
        /// </summary>
        public override bool DeletePass(int passSequenceId)
        {
            var updatePass = _passCollection.LastOrDefault(rec => rec.PassSequenceId == passSequenceId);
            if (updatePass == null)
            {
                return false;
            }

            var foundIndex = _passCollection.IndexOf(updatePass);
            var items = _passCollection[foundIndex].ItemCollection;
            if (items != null && items.Any() && foundIndex != _passCollection.Count - 1)
            {
                var tempCollection = _passCollection[foundIndex + 1].ItemCollection.ToList();
                foreach (var item in items)
                {
                    // Each Insert(0) places the item before the previous one, so the order is
                    // reversed. Example: items [a, b] and a next pass of [c] become [b, a, c].
                    tempCollection.Insert(0, item);
                }
                foreach (var itemPassInfo in _itemPassInfoCollection)
                {
                    if (itemPassInfo.PassSequenceId == passSequenceId)
                    {
                        itemPassInfo.PassIndex = foundIndex + 1;
                        itemPassInfo.PassSequenceId = _passCollection[foundIndex + 1].PassSequenceId;
                    }
                }
                _passCollection[foundIndex + 1].ItemCollection = tempCollection;
            }

            // The flag must be set before the replay so ReSubmitItemPassCollection skips this
            // pass. The pass leaves the list only afterwards.
            _passCollection[foundIndex].IsRemoved = true;

            ReSubmitItemPassCollection();
            _passCollection.RemoveAt(foundIndex);
            _deletedPassIndexCollection.Add(foundIndex);

            if (_passCollection.Count == 1)
            {
                var takeoffItems = Context.GetItems();
                var estItemIndex = 0;
                foreach (var i in takeoffItems)
                {
                    if (i.LineType == LineType.Item)
                    {
                        // Only item lines count; the position counter advances for every line, so
                        // it tracks positions in the full item list.
                        if (Math.Abs(i.QuantityGenerated) > 0.01)
                        {
                            string assignmentError = string.Empty;
                            Context.SetItemVariableValue(estItemIndex, "Quantity", "0", out assignmentError);
                        }
                    }
                    estItemIndex++;
                }
            }
            return true;
        }

        /// <summary>
        /// Resets the mode, fault flag, deletion records and formula-less entries. Unlike Clear, it
        /// keeps the passes, item links and _resourceAdded.
        /// </summary>
        public override void Close()
        {
            _isEditMode = false;
            this.FaultedState = false;
            _deletedPassIdCollection.Clear();
            this.FaultedState = false;
            _noFormulaItemVariables.Clear();
            _deletedPassIndexCollection?.Clear();
        }

        /// <summary>
        /// Full reset. Links and formula-less entries are emptied, the pass list goes back to a
        /// single pass with id 1, and _resourceAdded is cleared.
        /// </summary>
        public override void Clear()
        {
            this.FaultedState = false;
            _deletedPassIdCollection.Clear();
            _isEditMode = false;
            _noFormulaItemVariables.Clear();
            _itemPassInfoCollection.Clear();
            _deletedPassIndexCollection?.Clear();
            this.Initialize();
            _resourceAdded = false;

        }

        /// <summary>
        /// Returns the pass list to one pass with sequence id 1 and restarts the counter, so the
        /// next AddPass hands out 2.
        /// </summary>
        private void Initialize()
        {
            this._isEditMode = false;
            this.FaultedState = false;
            _passCollection.Clear();
            _passId = 1;
            _passCollection.Add(new AssignmentPass { PassSequenceId = _passId });


        }

        /// <summary>
        /// Always returns an empty string with no error.
        /// </summary>
        public override string GetCurrentAssemblyFullName(out string error)
        {
            error = string.Empty;
            return string.Empty;
        }

        /// <summary>
        /// Always returns an empty string with no error.
        /// </summary>
        public override string GetCurrentAssemblyName(out string error)
        {
            error = string.Empty;
            return string.Empty;
        }

        /// <summary>
        /// Turns the session item at itemIndex into a new database item under newItemCode, copying
        /// its applicable categories, unit, description, phase and group phase. On success the item
        /// rows and links are retargeted and a formula-less variable is added to the passes. The
        /// session is then replayed, the old quantity applied again, and the new item queued in
        /// NewDbItemCollection. Returns null for an empty code, a database error (its text kept in
        /// error) or an exception (generic message).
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
                EstimateItemEntity itemToSaveToEstimatingDatabase = Context.ItemTakeoffSession.GetItems()[itemIndex];

                var costCateogy = new List<CostCategory>();

                if (itemToSaveToEstimatingDatabase.MaterialCategory.IsApplicable)
                {
                    costCateogy.Add(CostCategory.Material);
                }

                if (itemToSaveToEstimatingDatabase.LaborCategory.IsApplicable)
                {
                    costCateogy.Add(CostCategory.Labor);
                }

                if (itemToSaveToEstimatingDatabase.EquipmentCategory.IsApplicable)
                {
                    costCateogy.Add(CostCategory.Equipment);
                }

                if (itemToSaveToEstimatingDatabase.OtherCategory.IsApplicable)
                {
                    costCateogy.Add(CostCategory.Other);
                }

                if (itemToSaveToEstimatingDatabase.SubcontractCategory.IsApplicable)
                {
                    costCateogy.Add(CostCategory.Subcontract);
                }

                string groupPhase = itemToSaveToEstimatingDatabase.GroupPhase?.PhaseCode;
                if (string.IsNullOrEmpty(groupPhase))
                {
                    // With no group phase on the item, the link whose ItemSequenceId equals
                    // itemIndex supplies it. Here ItemSequenceId is compared as a session
                    // position.
                    var pass = _itemPassInfoCollection.FirstOrDefault(a => a.ItemSequenceId == itemIndex);
                    if (pass != null)
                    {
                        groupPhase = pass.GroupPhase;
                    }
                }

                var phase = Context.GetPhaseEntity(itemToSaveToEstimatingDatabase.Phase.PhaseCode);
                var groupPhaseEntity = Context.GetGroupPhaseEntity(groupPhase);

                StandardDBItemEntity item = Context.AddItemToStandardDatabase(newItemCode, groupPhaseEntity, phase,
                    itemToSaveToEstimatingDatabase.TakeoffUnit.Name, costCateogy, itemToSaveToEstimatingDatabase.Description, out error);
                double oldTakeOffQuantity = itemToSaveToEstimatingDatabase.TakeoffQuantity;
                string estItemId = string.Empty;


                if (string.IsNullOrEmpty(error))
                {
                    estItemId = Helper.CreateItemId(item.Phase.PhaseCode, item.ItemCode);
                    var items = Context.GetItems();
                    var updatedItems = new List<EstMapItem>();

                    foreach (var estitem in items)
                    {
                        if (estitem.Index == itemIndex)
                        {
                            estitem.EstItemId = estItemId;
                            estitem.IsOneTimeItem = false;
                        }
                        updatedItems.Add(estitem);
                    }

                    // The item is keyed by its position, as the variable builders key formula-less
                    // items.
                    if (_noFormulaItemVariables.All(a => a.Key != itemIndex))
                    {
                        _noFormulaItemVariables.Add(itemIndex, new NoFormulaItem { Description = itemToSaveToEstimatingDatabase.Description, Quantity = itemToSaveToEstimatingDatabase.TakeoffQuantity });
                    }

                    bool updated = false;
                    foreach (var pass in _passCollection)
                    {
                        var itemRow = pass.ItemCollection.FirstOrDefault(a => a.EstItemIndex == itemIndex);
                        if (itemRow != null)
                        {
                            itemRow.IsOneTimeItem = false;
                            updated = true;
                        }

                        // updated is never reset, so the variable is added to the pass holding the
                        // item and to every pass after it.
                        if (updated)
                        {
                            var noFormulaVar = new EstResVariable
                            {
                                Just = Justify.Right,
                                Type = RVar.VarType.Double,
                                DisplayFormatString = "N3",
                                RestrictCaching = true,
                                Name = itemToSaveToEstimatingDatabase.Description,
                                Uom = item.TakeoffUnit.Name,
                                AffectsDisplayOrder = true,
                                DefaultValueExists = true
                            };
                            noFormulaVar.Value.SetDouble(itemToSaveToEstimatingDatabase.TakeoffQuantity);
                            noFormulaVar.MaxValue.SetDouble(9.99999999E+06);

                            pass.ResourceVariableCollection.Add(noFormulaVar);
                        }
                    }

                    foreach (var itemPass in _itemPassInfoCollection)
                    {
                        if (itemPass.ItemSequenceId == itemIndex)
                        {
                            itemPass.OneTimeItem = false;
                            itemPass.ResourceId = estItemId;
                        }
                    }

                    ReSubmitItemPassCollection(updatedItems);

                    // The old quantity is written back with current-culture formatting through the
                    // item's Quantity variable.
                    Context.SetItemVariableValue(itemIndex, "Quantity", oldTakeOffQuantity.ToString(), out error);
                    Context.NotifyItemUpdateEvent(itemToSaveToEstimatingDatabase.GroupPhase?.PhaseCode + itemToSaveToEstimatingDatabase.Phase.PhaseCode);
                    var resourceDescription =
                        string.Format(
                            "{0} {1} {2}",
                            item.Phase.PhaseCode.Trim(),
                            item.ItemCode.Trim(),
                            item.Description);


                    Context.NewDbItemCollection.Add(item);
                    // OldResourceId carries the "___" id the item had as a one-time item, so the
                    // caller can replace that id.
                    return new ItemResource(estItemId, resourceDescription, itemToSaveToEstimatingDatabase.Description, false){OldResourceId = Helper.CreateItemId(itemToSaveToEstimatingDatabase.Phase.PhaseCode, "___")};
                }

                return null;
            }
            catch (Exception exception)
            {
                Context.Logger.LogError(exception);
                error = "An error occured when creating the new item. Please try again by reloading the assignment.";
                return null;
            }
        }

        /// <summary>
        /// Removes item itemIndex from every pass and its link, and returns null when no link
        /// exists. A formula-less item's entry is removed and the rest are re-keyed. The session is
        /// then replayed without the item, dropping vanished variables, and item positions above
        /// itemIndex shift down by one. Returns the item's id rebuilt from phase and item code.
        /// </summary>
        internal override string DeleteItem(int itemIndex)
        {
            string estimatingItemId = null;

            foreach (var passItems in _passCollection)
            {
                passItems.ItemCollection = new Collection<SageEstItem>(passItems.ItemCollection.Where(a => a.EstItemIndex != itemIndex).ToList());
            }

            var itemPassInfoItem = _itemPassInfoCollection.FirstOrDefault(a => a.ItemSequenceId == itemIndex);

            var indexOfItemPassInfoItem = -1;

            if (itemPassInfoItem != null)
            {
                indexOfItemPassInfoItem = _itemPassInfoCollection.IndexOf(itemPassInfoItem);
                _itemPassInfoCollection.RemoveAt(indexOfItemPassInfoItem);
            }
            else
            {
                return null;
            }


            var items = Context.GetItems();

            var item = items.FirstOrDefault(a => a.Index == itemIndex);

            if (item != null)
            {
                var phase = Helper.GetPhase(item.EstItemId);
                var itemCode = Helper.GetItemCode(item.EstItemId);
                StandardDBItemEntity dbItem = Context.GetItem(phase, itemCode);
                estimatingItemId = Helper.CreateItemId(phase, itemCode);

                if (dbItem != null && dbItem.Formula == null && _noFormulaItemVariables.ContainsKey(itemIndex))
                {
                    _noFormulaItemVariables.Remove(itemIndex);
                    // The remaining entries are re-keyed 0..n-1 in enumeration order; for example,
                    // keys 0, 2 and 3 left after removing 1 become 0, 1 and 2.
                    var dict = new Dictionary<int, NoFormulaItem>();
                    var count = 0;
                    foreach (var noFormulaEntry in _noFormulaItemVariables)
                    {
                        dict.Add(count, noFormulaEntry.Value);
                        count++;
                    }
                    _noFormulaItemVariables.Clear();
                    foreach (var reKeyedEntry in dict)
                    {
                        _noFormulaItemVariables.Add(reKeyedEntry.Key, reKeyedEntry.Value);
                    }

                }
            }



            // Set only for this replay, so that passes drop variables of the deleted item. It is
            // cleared again once positions have been shifted.
            _reloadAllVariables = true;
            ReSubmitItemPassCollection(items.Where(a => a.Index != itemIndex));

            foreach (var pass in _passCollection)
            {
                foreach (var sageItem in pass.ItemCollection)
                {
                    // Positions above the deleted one shift down by one to match the shorter
                    // session list; for example, rows at 3 and 5 after deleting 2 become 2 and 4.
                    if (sageItem.EstItemIndex > itemIndex)
                    {
                        sageItem.EstItemIndex -= 1;
                    }
                }
            }

            foreach (var iPass in _itemPassInfoCollection)
            {
                if (iPass.ItemSequenceId > itemIndex)
                {
                    iPass.ItemSequenceId -= 1;
                }
            }


            _reloadAllVariables = false;

            return estimatingItemId;
        }


        /// <summary>
        /// True when the first pass has at least one item row.
        /// </summary>
        internal override bool IsAnyItemAddedInFirstPass()
        {
            return _passCollection.Any() && _passCollection.FirstOrDefault().ItemCollection.Any();
        }

        /// <summary>
        /// Before a merge, gives each linked estimate item an ItemRecordId attachment if it has
        /// none. It stores a new GUID in the link and writes the item. Linking starts at the first
        /// pass that has items. A missing item returns failure with the unchanged context text;
        /// success returns the rewritten context.
        /// </summary>
        public override AssignmentResult PatchAssignmentContextBeforeMerge(string context, bool isItem)
        {
            var result = new AssignmentResult();
            result.Context = context;
            result.IsSuccess = true;
            var writer = new RStringWriter();
            // Clear runs first, so the handler's own state is emptied whatever the outcome.
            Clear();

            try
            {
                var assignmentContext = new SageAssignmentContext();

                var reader = new RStringReader(ref context);
                assignmentContext.StreamIn(reader);

                var updatedItemPassInfoCollection = new Collection<ItemPassInfo>();

                foreach (var itemPass in assignmentContext.ItemPassInfoCollection)
                {
                    updatedItemPassInfoCollection.Add(itemPass);
                }

                var isResourceAdded = false;
                for (int iCount = 0; iCount < assignmentContext.AssignmentPassCollection.Count; iCount++)
                {
                    List<ItemPassInfo> passItemCollection = updatedItemPassInfoCollection.Where(item => item.PassIndex == iCount).ToList();
                    if (isResourceAdded || passItemCollection.Any())
                    {

                        foreach (var itemPassCollection in passItemCollection)
                        {
                            isResourceAdded = true;
                            EstimateItemEntity savedItem = null;

                            savedItem = Context.EstimateItemService.ReadItemBySequenceNumber(itemPassCollection.ItemSequenceId);
                            if (savedItem == null)
                            {
                                result.Error = "The item is deleted in the source ESTIMATE.";
                                result.IsSuccess = false;
                                return result;
                            }

                            // A fresh GUID is generated for every link, even when the item already
                            // has the attachment.
                            var guid = Guid.NewGuid().ToString();
                            var attachments = savedItem.Attachments;
                            if (attachments.FirstOrDefault(attachment => attachment.Name == ItemRecordIdParamaterName) == null)
                            {
                                attachments.Add(new ItemAttachmentEntity(ItemRecordIdParamaterName, guid));
                            }
                            itemPassCollection.ItemGuid = guid;
                            Context.WriteItemEntity(savedItem);
                        }

                    }
                }

                result.IsSuccess = true;

                assignmentContext.StreamOut(writer);

                result.Context = writer.GetText();

                return result;
            }
            catch (Exception ex)
            {
                Clear();
                result.Error = ex.Message;
                result.IsSuccess = false;
                return result;
            }
        }

        /// <summary>
        /// After a merge, finds each link's item among the context's estimate items that have
        /// attachments, by an ItemRecordId attachment whose data equals the link's GUID. The link
        /// is rewritten to that item's SequenceNumber. Any link whose item is not found fails the
        /// whole call with the unchanged context.
        /// </summary>
        public override AssignmentResult PatchAssignmentContextAfterMerge(string context, bool isItem)
        {
            var result = new AssignmentResult();
            result.Context = context;
            result.IsSuccess = true;
            var writer = new RStringWriter();
            Clear();

            try
            {
                var assignmentContext = new SageAssignmentContext();

                var reader = new RStringReader(ref context);
                assignmentContext.StreamIn(reader);

                var updatedItemPassInfoCollection = new Collection<ItemPassInfo>();

                foreach (var itemPass in assignmentContext.ItemPassInfoCollection)
                {
                    updatedItemPassInfoCollection.Add(itemPass);
                }

                var isResourceAdded = false;
                var items = Context.EstimateItemEntityCollection;
                for (int iCount = 0; iCount < assignmentContext.AssignmentPassCollection.Count; iCount++)
                {
                    List<ItemPassInfo> passItemCollection = updatedItemPassInfoCollection.Where(item => item.PassIndex == iCount).ToList();
                    if (isResourceAdded || passItemCollection.Any())
                    {
                        var mergedItems = items.Where(a => a.Attachments != null);
                        foreach (var item in passItemCollection)
                        {
                            isResourceAdded = true;
                            EstimateItemEntity savedItem = null;

                            savedItem = mergedItems.FirstOrDefault(a => a.Attachments.FirstOrDefault(attachment => attachment.Name == ItemRecordIdParamaterName && attachment.Data == item.ItemGuid) != null);
                            if (savedItem == null)
                            {
                                result.Error = "The item is deleted in the source ESTIMATE.";
                                result.IsSuccess = false;
                                return result;
                            }

                            item.ItemSequenceId = savedItem.SequenceNumber;
                        }

                    }
                }

                result.IsSuccess = true;

                assignmentContext.StreamOut(writer);

                result.Context = writer.GetText();

                return result;
            }
            catch (Exception ex)
            {
                Clear();
                result.Error = ex.Message;
                result.IsSuccess = false;
                return result;
            }
        }

        /// <summary>
        /// Returns the database item's note, turning RTF into plain text. The lookup result is used
        /// without a null check.
        /// </summary>
        internal override string GetResourceDefaultNotes(string resourceId, bool isItem)
        {
            string phase = Helper.GetPhase(resourceId);
            string itemCode = Helper.GetItemCode(resourceId);
            var item = Context.GetItem(phase, itemCode);
            var notes = item.Note;
            if (!string.IsNullOrEmpty(item.Note) && item.Note.StartsWith(@"{\rtf1", StringComparison.Ordinal))
            {
                using (var rtfBox = new RichTextBox())
                {
                    rtfBox.Rtf = item.Note;
                    notes = rtfBox.Text;

                }
            }
            return notes;
        }
    }
}
