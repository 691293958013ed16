namespace DorriVia.Data
{
	#region Using Directives

	using System;
	using System.Collections.Generic;

	#endregion Using Directives

	/// <summary>
	/// Provides methods for reading Work Breakdown System (WBS) entries from an Estimate.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class is the entry point into the SDK for reading WBS entries from an Estimate.
	/// </para>
	/// </remarks>
	/// <para>
	/// Example:
	/// <code language="c#">
	///	using System;
	///	using System.Collections.Generic;
	///
	///	using DorriVia.Data;
	///	#if WPF
	///		using Sage.Connections;
	///		using Sage.Extensions.WPF.ProgressPanel;
	///	#endif //WPF
	///
	///	namespace DorriVia.Data.SdkSamples
	///	{
	///		/// <summary>
	///		/// Demonstrates <see cref="WbsService"/> methods to read Wbss from an Estimate.
	///		/// </summary>
	///		/// <remarks>
	///		/// <para>
	///		/// The <see cref="WbsService"/> is the entry point into the SDK for reading Wbss from an
	///		/// Estimate.
	///		/// </para>
	///		/// </remarks>
	///		public sealed class WbsServiceSamples
	///		{
	///			/// <summary>
	///			/// Gets all rows in the Wbs table.
	///			/// </summary>
	///			/// <param name="connectionInfo">The connection information for the target Estimate.</param>
	///			/// <exception cref="System.Data.SqlClient.SqlException">
	///			/// A database error occurs while reading from the Estimate.
	///			/// </exception>
	///			public static void ReadWbss_Demo(EstimateConnectionInfo connectionInfo)
	///			{
	/// 			Console.WriteLine("Reading Wbss...");
	///
	///				WbsService service = // create service...
	///
	///	#if WPF
	///				WbsDefinitionEntityCollection wbss = Progress.Run((progress) =>
	///					service.ReadWbsDefinitions(
	///						new ProgressTracker("Reading Wbss...", progress)
	///					)
	///				);
	///	#else // !WPF
	///				WbsDefinitionEntityCollection wbss = service.ReadWbsDefinitions();
	///	#endif //WPF
	///
	///				foreach (var wbs in wbss)
	///				{
	///					Console.WriteLine("  {0}", wbs);
	///				}
	///			}
	///		}
	///	}
	/// </code>
	/// </para>
	public sealed class WbsService : EstimateServiceBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <c>WbsService</c> class with the specified
		/// <see cref="EstimateConnectionInfo"/> object.
		/// </summary>
		/// <param name="connectionInfo">
		/// An <see cref="EstimateConnectionInfo"/> object containing connection information for the target
		/// Estimate.
		/// </param>
		/// <exception cref="InvalidConnectionInfoException">
		/// <paramref name="connectionInfo"/> has an invalid value unique to a particular implementation.
		/// </exception>
		public WbsService(EstimateConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <c>WbsService</c> class with the specified
		/// <see cref="StandardDBConnectionInfo"/> object.
		/// </summary>
		/// <param name="connectionInfo">
		/// A <see cref="StandardDBConnectionInfo"/> object containing connection information for the target
		/// Standard Database.
		/// </param>
		/// <exception cref="InvalidConnectionInfoException">
		/// <paramref name="connectionInfo"/> has an invalid value unique to a particular implementation.
		/// </exception>
		public WbsService(StandardDBConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
		}

		/// <summary>
		/// Internal overload with the same type check as the Phase and Unit services. Only Estimate
		/// and Standard Database connections pass.
		/// </summary>
		internal WbsService(ConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
			if(!((connectionInfo is EstimateConnectionInfo) || (connectionInfo is StandardDBConnectionInfo)))
			{
				throw EntityService.CreateInvalidConnectionInfoTypeForServiceException(connectionInfo);
			}
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Gets all rows in the WbsDefinition table.
		/// </summary>
		/// <returns>
		/// A <see cref="WbsDefinitionEntityCollection"/> containing all rows in the WbsDefinition table.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Estimate.
		/// </exception>
		public WbsDefinitionEntityCollection ReadWbsDefinitions()
		{
			return UseStrategy((strategy) => strategy.ReadWbsDefinitions());
		}

		/// <summary>
		/// Gets a wbs defintion row by wbs index.
		/// </summary>
		/// <param name="wbsIndex">Specifies the wbs row to retrieve.</param>
		/// <returns>
		/// A <see cref="WbsDefinitionEntity"/> containing the wbs row, or a <c>null</c> reference if no such
		/// row exists.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Estimate.
		/// </exception>
		public WbsDefinitionEntity ReadWbsDefinition(int wbsIndex)
		{
			// Lookup by wbs index. A missing index returns null, as the documentation states.
			return UseStrategy((strategy) => strategy.ReadWbsDefinition(wbsIndex));
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Values for one WBS index. The parameterless overload returns every index's values keyed
		/// by index.
		/// </summary>
		internal WbsValueEntityCollection ReadWbsValues(int wbsIndex)
		{
		  return UseStrategy((strategy) => strategy.ReadWbsValues(wbsIndex));
		}

		internal IDictionary<int, WbsValueEntityCollection> ReadWbsValues()
		{
			// Keyed by wbs index, for example key 2 maps to the values of definition 2. This loads
			// all indexes in a single call.
			return UseStrategy((strategy) => strategy.ReadWbsValues());
		}

		/// <summary>
		/// Maps each given WBS value to the set of items that reference it.
		/// </summary>
		internal IDictionary<WbsValueEntity, ISet<ItemEntity>> ReadEntitiesReferencingWbsValues(IList<WbsValueEntity> entities)
		{
			return UseStrategy((strategy) => strategy.ReadEntitiesReferencingWbsValues(entities));
		}

		/// <summary>
		/// A write that goes through the read plumbing. The 0 return only satisfies UseStrategy's
		/// generic result type.
		/// </summary>
		internal void InsertMissingWbsValuesFromItems()
		{
		  UseStrategy((strategy) =>
		  {
		    strategy.InsertMissingWbsValuesFromItems();
		    return 0;
		  });
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// A fresh disposable factory is created per call, and the strategy must not be used after
		/// func returns.
		/// </summary>
		private TResult UseStrategy<TResult>(Func<IWbsServiceStrategy, TResult> func)
		{
			EntityReadCacheSet cacheSet = GetNonNullReadCache();

			using(IServiceStrategyFactory strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
			{
				IWbsServiceStrategy strategy = strategyFactory.CreateWbsServiceStrategy(ConnectionInfo,
					ReadOptions, cacheSet);
				return func(strategy);
			}
		}

		#endregion
	}
}
