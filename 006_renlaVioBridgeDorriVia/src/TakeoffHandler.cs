/*
 * Sets out the operations a PECom takeoff handler must provide over a SageEstimateContext, plus a
 * factory that hands out one item or one assembly handler. Initialize sets the mode, and Current
 * throws until Initialize has run. Current then creates the handler for the current mode on first
 * access and returns that same instance afterwards. Initialize clears any existing handlers but
 * keeps them for reuse, while Close and Clear drop both handlers and reset the mode flag. The
 * virtual members fail or do nothing by default, so a subclass overrides only the steps it
 * supports.
 */
using System;
using System.Collections.Generic;
using Interop.PEDataObj;
using renlaVio.Bridge.DorriVia.SQL;
using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.DorriVia
{
    /// <summary>
    /// Base of the PECom item and assembly takeoff handlers, after the SQL engine's TakeoffHandler,
    /// bound to this engine's SageEstimateContext and its PEDataObj takeoff objects.
    /// </summary>
    public abstract class TakeoffHandler
    {
        public string StatusMessage { get; set; }
        public SageEstimateContext Context { get; }
        /// <summary>
        /// Only subclasses can set this flag.
        /// </summary>
        public bool FaultedState { get; protected set; }

        protected TakeoffHandler(SageEstimateContext context)
        {
            Context = context;
        }

        public abstract EstMapping AddResource(string resourceId, int passIndex);
        public abstract bool OnNewResourceRequested(int currentPassIndex, SageEstMapping newResource);
        public abstract ICollection<EstResVariable> GetResourceVariableCollection(int passIndex);
        public abstract ICollection<EstResVariable> GetResourceVariableCollection(string resourceId);
        public abstract UpdateVariableResult SetResourceVariableValue(ModifiedVariableInput modifiedVariable, int passIndex, bool evaluateVariables);
        public abstract PassVariableUpdateResult SetResourceVariableValue(ModifiedVariableInputCollection modifiedVariables, int passIndex);
        public abstract ItemResource AddOneTimeItem(EstRowData selectedResource, string phase, string description, int passIndex, out string error);
        public abstract bool DeletePass(int passSequenceId);
        public abstract bool AddPass(out string error);
        public abstract void Clear();
        public abstract void Close();
        public abstract string GetCurrentAssemblyFullName(out string error);
        public abstract string GetCurrentAssemblyName(out string error);

        /// <summary>
        /// Only the assembly handler writes a takeoff; the item handler of this engine has no
        /// takeoff step, so the base reports the takeoff as not done.
        /// </summary>
        public virtual AssignmentResult Takeoff()
        {
            // Any handler that does not override Takeoff reports failure with this message rather
            // than throwing.
            return new AssignmentResult { IsSuccess = false, Error = "This takeoff cannot be written to the PECom estimate." };
        }

        /// <summary>
        /// Only the assembly handler reloads a saved assignment; the base reports it as not loaded.
        /// </summary>
        public virtual bool LoadAssignment(string context, out string error)
        {
            error = "This assignment cannot be loaded from the PECom estimate.";
            return false;
        }

        public virtual bool ResourceAdded => false;

        public virtual void ChangrenlaVioQuantity(string phaseCode, string itemCode, double quantity)
        {
        }

        public virtual void OnGetItemsCompleted()
        {
        }

        /// <summary>
        /// Delegates to the context so that item and assembly handlers set up variables the same
        /// way.
        /// </summary>
        protected void InitializeVariable(EstResVariable variable, IPEVariableDefinition variableDefinition)
        {
            Context.InitializeVariable(variable, variableDefinition);
        }

        /// <summary>
        /// Number of slots needed to place each variable value at DisplayOrder - 1: the highest
        /// DisplayOrder in the 1-based COM array, or 0.
        /// </summary>
        protected static int GetVariableCount(IPEArray variables)
        {
            var count = 0;
            // The COM array is 1-based, so the loop runs from 1 to Count inclusive. For example,
            // DisplayOrders 2, 5 and 3 give 5, which is slots 0 to 4, and the variable with order
            // 5 goes at index 4. An empty array gives 0.
            for (var i = 1; i <= variables.Count; i++)
            {
                // The cast requires every element to be an IPEVariableValue.
                count = Math.Max(count, ((IPEVariableValue)variables[i]).DisplayOrder);
            }
            return count;
        }
    }

    public class TakeoffHandlerFactory
    {
        /// <summary>
        /// These handlers stay null until Current first asks for the handler of that mode.
        /// </summary>
        private ItemTakeoffHandler _itemTakeoffHandler;
        private AssemblyTakeoffHandler _assemblyTakeoffHandler;
        private bool _isInitialized;
        private bool _isItems;
        private readonly SageEstimateContext _context;

        public TakeoffHandlerFactory(SageEstimateContext context)
        {
            // A null context fails here, when the factory is built, instead of later when a
            // handler is created.
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            _context = context;
        }

        public void Initialize(bool isItems)
        {
            // Both handlers are cleared, not just the one for the previous mode. Neither carries
            // state into the new mode, and their instances are kept for reuse.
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
                // Example: after Initialize(true), the first Current creates an ItemTakeoffHandler
                // and later calls return the same one. After Initialize(false), Current creates or
                // returns the assembly handler instead.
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

        public void Close()
        {
            // Each handler is closed before its reference is dropped, so the next Initialize leads
            // Current to build fresh instances.
            _itemTakeoffHandler?.Close();
            _assemblyTakeoffHandler?.Close();

            _itemTakeoffHandler = null;
            _assemblyTakeoffHandler = null;

            _isInitialized = false;
        }

        public void Clear()
        {
            // Unlike Close, this calls Clear rather than Close on the handlers. The flag is reset
            // first, so Current throws until Initialize is called again.
            _isInitialized = false;
            _itemTakeoffHandler?.Clear();
            _assemblyTakeoffHandler?.Clear();
            _itemTakeoffHandler = null;
            _assemblyTakeoffHandler = null;
        }
    }
}
