using System;
using DorriVia.Resources;

namespace DorriVia.Data
{
	/// <summary>
	/// Provides methods to read and write formula related data
	/// for Estimate/StandardDB databases.
	/// </summary>
	/// <remarks>
	/// Note the Sdk doesn't support formula calculations. Formula related data
	/// can be read from the StandardDB, but cannot be written. Estimate/Assembly formula
	/// related data is handled by <see cref="CustomEngineEntityService"/>.
	/// </remarks>
	public sealed class FormulaService : EntityService
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FormulaService"/> class.
		/// </summary>
		/// <param name="connectionInfo">A <see cref="StandardDBConnectionInfo"></see></param>
		/// <exception cref="EntityServiceException">Thrown during instantiation if <paramref name="connectionInfo"/>
		/// is null  or cannot be validated, which prevents the <see cref="FormulaService"/> from being created. 
		/// This lets the caller know that the service cannot be used.</exception>
		/// <exception cref="ArgumentException">Thrown if the <paramref name="connectionInfo"/> is not a type
		/// compatible with this <see cref="EntityService"/>-derived type.</exception>
		/// <exception cref="InvalidOperationException">Thrown if the DorriVia Sdk is not initialized.</exception>
		public FormulaService(StandardDBConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
		}

		/// <summary>
		/// The constructor only accepts StandardDBConnectionInfo, so this cast always succeeds for
		/// this class.
		/// </summary>
		internal new StandardDBConnectionInfo ConnectionInfo
		{
			get { return (StandardDBConnectionInfo)base.ConnectionInfo; }
		}

		/// <summary>
		/// Reads all the formulas in the Database and returns an collection of FormulaEntity objects found.
		/// </summary>
		/// <returns>A collection of FormulaEntity objects.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public FormulaEntityCollection ReadFormulas()
		{
			// All reads go through UseStrategy, which opens and disposes a factory per call;
			// collections returned must not depend on the disposed factory.
			return UseStrategy(strategy => strategy.ReadFormulas());
		}

		/// <summary>
		/// Creates a FormulaEntity for the formula in the Database and returns it.
		/// </summary>
		/// <param name="formulaName">The name of the formula to read.</param>
		/// <returns>A FormulaEntity object with the loaded formula, or null if not found.</returns>
		/// <remarks>If a formula is not found, and does not throw an exception, null is returned.</remarks>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public FormulaEntity ReadFormula(string formulaName)
		{
			// A missing formula yields null rather than an exception.
			return UseStrategy(strategy => strategy.ReadFormula(formulaName));
		}

		/// <summary>
		/// Gets the count of formulas in the Database.
		/// </summary>
		/// <returns>The number of Formula records contained in the Database.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public int ReadFormulaCount()
		{
			return UseStrategy(strategy => strategy.ReadFormulaCount());
		}

		/// <summary>
		/// Reads all the variables in the Database and returns an collection of VariableEntity objects found.
		/// </summary>
		/// <returns>A collection of VariableEntity objects.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public VariableEntityCollection ReadVariables()
		{
			return UseStrategy(strategy => strategy.ReadVariables());
		}

		/// <summary>
		/// Reads the variables with the specified name in the Database and returns them.
		/// </summary>
		/// <param name="variableName">The name of the variable to read.</param>
		/// <returns>A VariableEntityCollection object with the loaded variables.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public VariableEntityCollection ReadVariables(string variableName)
		{
			return UseStrategy(strategy => strategy.ReadVariables(variableName));
		}

		/// <summary>
		/// Gets a collection of assembly variables that where not assigned to any master assembly.
		/// </summary>
		/// <returns>A collection of VariableEntity with the unassigned variables.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public VariableEntityCollection ReadUnassignedAssemblyVariables()
		{
			return UseStrategy(strategy => strategy.ReadUnassignedAssemblyVariables());
		}

		/// <summary>
		/// Gets the count of variables in the Database.
		/// </summary>
		/// <returns>The number of Variable records contained in the Database.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public int ReadVariableCount()
		{
			return UseStrategy(strategy => strategy.ReadVariableCount());
		}

		/// <summary>
		///  Creates a collection of variables used by the Assembly formula and returns it.
		///  If there are no variables associated to the assemblyEntity, an empty collection is returned.
		/// </summary>
		/// <param name="assembly">An assembly entity with Id set.</param>
		/// <returns>A VariableEntityCollection object filled with the variables used by an Assembly.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		internal VariableEntityCollection ReadVariables(StandardDBAssemblyEntity assembly)
		{
			return UseStrategy(strategy => strategy.ReadVariables(assembly));
		}

		/// <summary>
		/// Creates a collection of variables used by the Model formula and returns it.
		/// If there are no variables associated to the model, an empty collection is returned.
		/// </summary>
		/// <param name="model">A model entity with Id set.</param>
		/// <returns>A VariableEntityCollection object filled with the variables used by a Model.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		internal VariableEntityCollection ReadVariables(StandardDBModelEntity model)
		{
			return UseStrategy(strategy => strategy.ReadVariables(model));
		}
		/// <summary>
		/// Reads all the Formula Tables in the Database and returns an collection of FormulaTableEntity objects found.
		/// </summary>
		/// <returns>A collection of FormulaTableEntity objects. If there are no formula tables records, 
		/// an empty collection is returned</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		internal FormulaTableEntityCollection ReadFormulaTables()
		{
			return UseStrategy(strategy => strategy.ReadFormulaTables());
		}

		/// <summary>
		/// Reads all the Formula Tables in the Database but does NOT return the table data.  
		/// This method populats the collection with FormulaTableEntity objects found.
		/// </summary>
		/// <returns>A collection of FormulaTableEntity objects. If there are no formula tables records, 
		/// an empty collection is returned</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		internal FormulaTableEntityCollection ReadFormulaTableHeaders()
		{
			return UseStrategy(strategy => strategy.ReadFormulaTableHeaders());
		}

		/// <summary>
		/// Uses the formula strategy and execute the specified function.
		/// </summary>
		/// <typeparam name="TResult">The type of result that will be returned by the function.</typeparam>
		/// <param name="func">The function that will be executed.</param>
		/// <returns>The result of executing the specified function.</returns>
		private TResult UseStrategy<TResult>(Func<IFormulaServiceStrategy, TResult> func)
		{
			// The cache is resolved outside the using block, so a cache created here lives only
			// for this one call.
			var readCache = GetNonNullReadCache();
			using (var strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
			{
				// Always builds the formula strategy directly instead of going through the base
				// class type switch, which would pick the standard database strategy instead.
				var strategy =
					strategyFactory.CreateFormulaServiceStrategy(ConnectionInfo, ReadOptions, readCache);
				return func(strategy);
			}
		}
	}
}
