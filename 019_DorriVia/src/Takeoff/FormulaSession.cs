namespace DorriVia.Takeoff
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DorriVia.Data;
    using DorriVia.Resources;
    using Sage.Linq;

    /// <summary>
    /// Represents an SDK formula session used of evaluating StandardDB variables.
    /// </summary>
    /// <remarks>
    /// This class is mainly used for previewing an item or assembly into an estimate, similar to the Takeoff Preview window.
    /// </remarks>
    public sealed class FormulaSession
    {
        /// <summary>
        /// Internally holds StandardDB items that are associated with a session for evaluating variables.
        /// </summary>
        private readonly StandardDBItemEntityCollection standardDBItems = new StandardDBItemEntityCollection { IsReadOnlyInternal = true };

        /// <summary>
        /// Initializes a new <see cref="FormulaSession"/> instance.
        /// </summary>
        /// <param name="standardDBConnectionInfo">Information about the current StandardDB connection.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="standardDBConnectionInfo"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Thrown if <paramref name="standardDBConnectionInfo"/> is not valid.
        /// </exception>
        public FormulaSession(StandardDBConnectionInfo standardDBConnectionInfo)
        {
            if (standardDBConnectionInfo == null)
            {
                throw new ArgumentNullException(nameof(standardDBConnectionInfo));
            }

            // Validation runs before the connection is stored, so a session never holds connection
            // info that failed validation.
            ValidationCache.Validate(standardDBConnectionInfo);

            this.StandardDBConnectionInfo = standardDBConnectionInfo;
        }

        /// <summary>
        /// Initializes a new <see cref="FormulaSession"/> instance.
        /// </summary>
        /// <param name="assembly">
        /// The assembly that will be analyzed and prepared for calculating variables.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="assembly"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Thrown if <paramref name="assembly"/> is an assembly group, is not associated with a StandardDB,
        /// is marked for deletion, or is not valid.
        /// </exception>
        public FormulaSession(StandardDBAssemblyEntity assembly)
            : this(FormulaSession.GetStandardDBConnectionInfo(assembly))
        {
            // The chained constructor has already rejected a null assembly. This check only keeps
            // the contract explicit if that call order changes.
            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            // Group assemblies are rejected because their details are not evaluated as one
            // assembly takeoff.
            if (assembly.IsGroup)
            {
                throw new ArgumentException(Strings.AssemblyTakeoffGroupsNotSupportedMsg, nameof(assembly));
            }

            assembly.Validate();

            this.Assembly = assembly;

            // Variables are evaluated right away, so TakeoffVariables is filled as soon as an
            // assembly session is built. Item sessions start empty until EvaluateVariables is
            // called.
            this.EvaluateVariables();
        }

        /// <summary>
        /// Gets StandardDB information associated with a take off items.
        /// </summary>
        public StandardDBConnectionInfo StandardDBConnectionInfo { get; }

        /// <summary>
        /// Gets variables with their evaluated values.
        /// </summary>
        public TakeoffVariableCollection TakeoffVariables { get; } = new TakeoffVariableCollection();

        /// <summary>
        /// Gets the assembly that is being analyzed and prepared for calculating variables.
        /// </summary>
        public StandardDBAssemblyEntity Assembly { get; }

        /// <summary>
        /// Adds an item to the list of items for calculating variables.
        /// </summary>
        /// <param name="item">The item to be added into the item list</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="item"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Thrown if <paramref name="item"/> is not associated with the current
        /// <see cref="StandardDBConnectionInfo"/>.
        /// </exception>
        public void AddItem(StandardDBItemEntity item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // Items are checked one at a time before being added, so a mismatch throws before the
            // collection changes.
            this.CheckSameStandardDB(item);

            this.standardDBItems.AddIgnoreReadOnly(item);
        }

        /// <summary>
        /// Adds a collection of items to the list of items for calculating variables.
        /// </summary>
        /// <param name="items">The items for evaluating formula variables.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="items"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Thrown if any of <paramref name="items"/> are not associated with the current
        /// <see cref="StandardDBConnectionInfo"/>.
        /// </exception>
        public void AddItems(IEnumerable<StandardDBItemEntity> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            // Every item is checked before any are added, so a bad item leaves the collection
            // unchanged. The sequence is enumerated twice, so a lazy source must give the same
            // items both times.
            foreach (StandardDBItemEntity item in items)
            {
                this.CheckSameStandardDB(item);
            }

            this.standardDBItems.AddRangeIgnoreReadOnly(items);
        }

        /// <summary>
        /// Calculates variables with associated active item in the collection.
        /// </summary>
        public void EvaluateVariables()
        {
            // Assembly sessions evaluate the assembly details and ignore items added with AddItem.
            // Item sessions evaluate only the added items.
            if (this.Assembly == null)
            {
                this.RunFormulaEngine(this.EvaluateItemVariables);
            }
            else
            {
                this.RunFormulaEngine(this.EvaluateAssemblyVariables);
            }
        }

        internal static void EvaluateAndUpdateAssemblyVariables(
            TakeoffVariableCollection takeoffVariables,
            IEnumerable<AssemblyDetailEntity> details,
            ISdkFormulaEngine formulaEngine,
            double estimateDuration,
            double estimateJobSize,
            double quantityMultiplier,
            bool writeZeroQuantityItems,
            string assemblyCalculation,
            double assemblyFactorIn,
            out double assemblyFactorOut,
            int standardDBAssemblyId)
        {
            // Null becomes empty, and trailing whitespace is trimmed so the engine gets a
            // consistent calculation string.
            assemblyCalculation = (assemblyCalculation ?? string.Empty).TrimEnd();

            // Get assembly detail formulas in detail line order and remove empty ones
            List<string> encodedFormulas = (from detail in details.OrderBy(detail => detail.Ordinal)
                                            select detail.FormattedCalculation
                                            into calculation
                                            where !string.IsNullOrEmpty(calculation)
                                            select calculation).ToList();

            // Get the variables
            TakeoffDimensions takeoffDimensions = formulaEngine.GetTakeoffVariables(
                encodedFormulas,
                takeoffVariables,
                estimateDuration,
                estimateJobSize,
                quantityMultiplier,
                writeZeroQuantityItems,
                assemblyFactorIn,
                assemblyCalculation,
                standardDBAssemblyId);

            // Update our list of takeoff variables
            FormulaSession.UpdateVariableCollection(takeoffVariables, takeoffDimensions.TakeoffVariableCollection);

            // Set the assembly factor
            assemblyFactorOut = takeoffDimensions.AssemblyFactor;
        }

        /// <summary>
        /// Merges in place so that existing variable objects, with any values already entered, are
        /// kept. Only DisplayOrder and InFormulaCondition come from the new set. Throws if the new
        /// set is null.
        /// </summary>
        internal static void UpdateVariableCollection(
            IList<TakeoffVariable> currentVariables,
            ICollection<TakeoffVariable> newVariables)
        {
            if (newVariables == null)
            {
                throw new ArgumentNullException(nameof(newVariables));
            }

            // if current variable does not exist in new set, remove it
            // if it does exist, update DisplayOrder & InFormulaCondition
            // if new variable is not on the current list, add it
            // (really O(n^2) seems to be too slow - so hash things)
            HashSet<string> uniqueVariables = new HashSet<string>();
            // Names that already existed are hashed once. The add and remove passes then avoid
            // nested scans.
            Dictionary<string, TakeoffVariable> uniqueNewVariables;
            foreach (TakeoffVariable currentVariable in currentVariables)
            {
                uniqueVariables.Add(currentVariable.Name);
            }

            // New variables whose name is not in the current list are appended. They are kept in
            // the removal pass below because their own name matches.
            foreach (TakeoffVariable newVariable in newVariables)
            {
                if (!uniqueVariables.Contains(newVariable.Name))
                {
                    currentVariables.Add(newVariable);
                }
            }

            // it is most common that the same variable exists in both new & old collections
            uniqueNewVariables = newVariables.ToDictionarySetCapacityIgnoreDuplicates(v => v.Name);
            // Walks backwards so RemoveAt does not shift indexes that have not been visited yet.
            // If names are duplicated in the new set, only one entry is used for the update.
            for (int index = currentVariables.Count - 1; index >= 0; index--)
            {
                TakeoffVariable currentVariable = currentVariables[index];
                uniqueNewVariables.TryGetValue(currentVariable.Name, out TakeoffVariable newVariable);
                // A current variable that no formula produces any more is dropped.
                if (newVariable == null)
                {
                    currentVariables.RemoveAt(index);
                }
                else
                {
                    // Update
                    currentVariable.DisplayOrder = newVariable.DisplayOrder;
                    currentVariable.InFormulaCondition = newVariable.InFormulaCondition;
                }
            }
        }

        /// <summary>
        /// Finds StandardDB information for a given assembly.
        /// </summary>
        /// <param name="assembly">The assembly that is associated with a StandardDB.</param>
        /// <returns>An instance of <see cref="StandardDBConnectionInfo"/>.</returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="assembly"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Thrown if <paramref name="assembly"/> is not associated with a StandardDB,
        /// or is marked for deletion.
        /// </exception>
        private static StandardDBConnectionInfo GetStandardDBConnectionInfo(StandardDBAssemblyEntity assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            // An assembly with no connection, a non-positive id or a New state has not been saved
            // to a StandardDB, so it has no database to open.
            if (assembly.ConnectionInfo == null || assembly.Id <= 0 || assembly.EntityStateNoUpdate == EntityState.AddPending)
            {
                throw new ArgumentException(Strings.AssemblyNotAssociatedWithStandardDBMsg, nameof(assembly));
            }

            if (assembly.IsEntityStateDeletedOrDeletePending)
            {
                throw new ArgumentException(Strings.AssemblyDeletedOrPendingDeleteMsg, nameof(assembly));
            }

            return assembly.ConnectionInfo;
        }

        /// <summary>
        /// Calculates and updates the variable values for the current item collection.
        /// </summary>
        /// <param name="formulaEngine">Performs calculation and creates variable collection.</param>
        private void EvaluateItemVariables(ISdkFormulaEngine formulaEngine)
        {
            // Items without a formula add no variables. The engine gets one encoded formula per
            // item that has one.
            List<string> encodedFormulas = (from item in this.standardDBItems
                                            where !string.IsNullOrEmpty(item.FormulaName)
                                            select FormulaEntity.EncodeFormula(item.FormulaName)).ToList();

            // Preview uses neutral values of 1 for duration, job size, multiplier and assembly
            // factor, includes zero-quantity items, and passes no assembly calculation or id.
            TakeoffDimensions takeoffDimensions = formulaEngine.GetTakeoffVariables(encodedFormulas, this.TakeoffVariables, 1, 1, 1, true, 1, string.Empty, 0);

            FormulaSession.UpdateVariableCollection(this.TakeoffVariables, takeoffDimensions.TakeoffVariableCollection);
        }

        /// <summary>
        /// Calculates and updates the variable values for the assembly.
        /// </summary>
        /// <param name="formulaEngine">Performs calculation and creates variable collection.</param>
        private void EvaluateAssemblyVariables(ISdkFormulaEngine formulaEngine)
        {
            // Get the variables
            FormulaSession.EvaluateAndUpdateAssemblyVariables(
                this.TakeoffVariables,
                this.Assembly.Details,
                formulaEngine,
                1,
                1,
                1,
                true,
                this.Assembly.Calculation,
                1,
                out double _,
                this.Assembly.Id);
        }

        /// <summary>
        /// A StandardDB proxy is opened for each evaluation and disposed right after. The engine
        /// must not be kept past the action.
        /// </summary>
        private void RunFormulaEngine(Action<ISdkFormulaEngine> action)
        {
            using (IStandardDBProxy standardDBProxy = DBService.BuildStandardDBProxy())
            {
                // Opened for formula evaluation only. It skips WBS mismatch checks and activation,
                // and does not record last use on close.
                standardDBProxy.Open(
                    this.StandardDBConnectionInfo,
                    OpenDBOptions.IgnoreDifferentWbsDefinitions | OpenDBOptions.BypassActivation | OpenDBOptions.SkipSetLastUsedOnClose);

                ISdkFormulaEngine formulaEngine = standardDBProxy.BuildSdkFormulaEngine();
                action(formulaEngine);
            }
        }

        private void CheckSameStandardDB(StandardDBItemEntity entity)
        {
            // An item with no connection info is accepted. It is treated as belonging to this
            // session's database.
            if (entity.ConnectionInfo != null && entity.ConnectionInfo != this.StandardDBConnectionInfo)
            {
                throw new ArgumentException(Strings.AddItemFromDifferentStandardDBErrorMsg);
            }
        }
    }
}
