/*
 * Sets out what a takeoff handler tied to one SageEstimateContext must do for passes, resource
 * variables, items and assemblies, and gives default virtual behaviour for the optional hooks.
 * TakeoffHandlerFactory hands out one handler, of item or assembly kind, created on first use.
 * Initialize picks the kind and must run before Current, which otherwise throws; it clears both
 * existing handlers but keeps them. Close closes and drops both handlers, and Clear clears and
 * drops them; after either, Initialize must run again.
 */
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;
using DorriVia.Data;
using System;
using System.Collections.Generic;

namespace renlaVio.Bridge.DorriVia.SQL
{
    public abstract class TakeoffHandler
    {
        public string StatusMessage { get; set; }
        public SageEstimateContext Context { get; }
        /// <summary>
        /// Only subclasses can set the faulted flag; callers can only read it.
        /// </summary>
        public bool FaultedState { get; protected set; }
        protected TakeoffHandler(SageEstimateContext context)
        {
            Context = context;
        }

        public abstract AssignmentResult Takeoff();
        public abstract EstMapping AddResource(string resourceId, int passIndex);
        public abstract bool OnNewResourceRequested(int currentPassIndex, SageEstMapping newResource);
        public abstract ICollection<EstResVariable> GetAllResourceVariableCollection();
        public abstract ICollection<EstResVariable> GetResourceVariableCollection(int passIndex);
        public abstract ICollection<EstResVariable> GetResourceVariableCollection(string resourceId);
        public abstract UpdateVariableResult SetResourceVariableValue(ModifiedVariableInput modifiedVariable, int passIndex, bool evaluateVariables);
        public abstract PassVariableUpdateResult SetResourceVariableValue(ModifiedVariableInputCollection modifiedVariables, int passIndex);

        public abstract ItemResource AddOneTimeItem(EstRowData selectedResource, string phase, string description, string unit, double quantity,
            int passIndex, bool supressUI, out string error);
        public abstract bool DeletePass(int passSequenceId);
        public abstract bool AddPass(out string error);
        public abstract bool LoadAssignment(string context, out string error);
        public abstract void Clear();
        public abstract string GetCurrentAssemblyFullName(out string error);

        public abstract string GetCurrentAssemblyName(out string error);

        public abstract void Close();

        internal abstract UpdateVariableResult SavePassVariableCollection(int passIndex, List<ModifiedVariableInput> variableCollection);
        public abstract ItemResource AddAndSubstituteItem(string newItemCode, int itemIndex, out string error);
        internal abstract string GetResourceDefaultNotes(string resourceId, bool isItem);

        /// <summary>
        /// Only item takeoffs delete items; the base deletes nothing and returns no resource id.
        /// </summary>
        internal virtual string DeleteItem(int itemIndex)
        {
            return null;
        }

        /// <summary>
        /// The base reports true, so a handler that does not override this counts as having an item
        /// in its first pass.
        /// </summary>
        internal virtual bool IsAnyItemAddedInFirstPass()
        {
            return true;
        }

        public virtual bool ResourceAdded => false;

        /// <summary>
        /// Both patch hooks return the context unchanged and report success, whatever isItem is,
        /// unless overridden.
        /// </summary>
        public virtual AssignmentResult PatchAssignmentContextBeforeMerge(string context, bool isItem)
        {
            return new AssignmentResult() { Context = context, IsSuccess = true };
        }

        public virtual AssignmentResult PatchAssignmentContextAfterMerge(string context, bool isItem)
        {
            return new AssignmentResult() { Context = context, IsSuccess = true };
        }

        /// <summary>
        /// Copies a variable definition onto a variable. Value, minimum and maximum are first set
        /// as doubles; a boolean definition then gets the Bool type, a Yes/No drop-down with ids
        /// "1" and "0", and a boolean value. Uom stays unchanged when the definition has no unit.
        /// </summary>
        protected void InitializeVariable(EstResVariable variable, VariableEntity variableDefinition)
        {
            variable.Name = variableDefinition.Name;
            variable.DefaultValueExists = variableDefinition.UseDefault;
            variable.Help = variableDefinition.VariableHelp;
            if (variableDefinition.Unit != null)
            {
                variable.Uom = variableDefinition.Unit.Name;
            }
            variable.Value.SetDouble(variableDefinition.DefaultValue);
            variable.MinValue.SetDouble(variableDefinition.MinimumValue);
            variable.MaxValue.SetDouble(variableDefinition.MaximumValue);
            if (variableDefinition.IsBoolean)
            {
                variable.Type = RVar.VarType.Bool;
                variable.VariableFieldType = FieldType.DropDownList;
                variable.EstDropDownItemCollection.Add(new EstDropDownItem() { Name = "Yes", Id = "1" });
                variable.EstDropDownItemCollection.Add(new EstDropDownItem() { Name = "No", Id = "0" });
                // Only a default of exactly 1 becomes true: 1 gives Yes, while 0 or 2 gives No.
                variable.Value.SetBoolean(variableDefinition.DefaultValue == 1 ? true : false);
            }
            else
            {
                variable.Type = RVar.VarType.Double;

                //Set default display format
                variable.DisplayFormatString = "N3";
            }
        }

        public virtual void ChangrenlaVioQuantity(EstimateItemEntity estimateItem, double quantity)
        {

        }

        public virtual void OnGetItemsCompleted()
        {

        }
    }

    /// <summary>
    /// Holds at most one item handler and one assembly handler for a single context and gives out
    /// the one that matches the kind chosen in Initialize.
    /// </summary>
    public class TakeoffHandlerFactory
    {
        private ItemTakeoffHandler _itemTakeoffHandler;
        private AssemblyTakeoffHandler _assemblyTakeoffHandler;
        private bool _isInitialized;
        private bool _isItems;
        private readonly SageEstimateContext _context;

        public TakeoffHandlerFactory(SageEstimateContext context)
        {
            // Checking for null here means every handler the factory creates gets a non-null
            // context.
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            _context = context;
        }

        public void Initialize(bool isItems)
        {
            // Both handlers are cleared, whichever kind is chosen, and both instances are kept for
            // reuse.
            _itemTakeoffHandler?.Clear();
            _assemblyTakeoffHandler?.Clear();

            _isItems = isItems;
            _isInitialized = true;
        }

        public TakeoffHandler Current
        {
            get
            {
                if (!_isInitialized)
                {
                    throw new InvalidOperationException("Not Initialized");
                }

                // Creates the handler of the chosen kind on first access and returns that same
                // instance until Close or Clear drops it.
                return _isItems ? _itemTakeoffHandler ?? (_itemTakeoffHandler = new ItemTakeoffHandler(_context)) : _assemblyTakeoffHandler ?? (_assemblyTakeoffHandler = new AssemblyTakeoffHandler(_context));
            }
        }

        public bool Initalized
        {
            get { return _isInitialized; }
        }

        public bool IsItems
        {
            get { return _isItems; }
        }

        /// <summary>
        /// Calls Close on both handlers, while Clear below calls their Clear; both methods drop the
        /// handlers and require Initialize again.
        /// </summary>
        public void Close()
        {
            _itemTakeoffHandler?.Close();
            _assemblyTakeoffHandler?.Close();

            _itemTakeoffHandler = null;
            _assemblyTakeoffHandler = null;

            _isInitialized = false;
        }

        public void Clear()
        {
            _isInitialized = false;
            _itemTakeoffHandler?.Clear();
            _assemblyTakeoffHandler?.Clear();
            _itemTakeoffHandler = null;
            _assemblyTakeoffHandler = null;
        }
    }
}
