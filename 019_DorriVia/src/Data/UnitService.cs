namespace DorriVia.Data
{
	#region Using Directives

	using System;
	using System.Collections.Generic;

	#endregion Using Directives

	/// <summary>
	/// Provides methods for reading Units of Measure from an Estimate.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class is the entry point into the SDK for reading Unit entries from an Estimate.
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
	///		/// Demonstrates <see cref="UnitService"/> methods to read Units from an Estimate.
	///		/// </summary>
	///		/// <remarks>
	///		/// <para>
	///		/// The <see cref="UnitService"/> is the entry point into the SDK for reading Units from an Estimate.
	///		/// </para>
	///		/// </remarks>
	///		public sealed class UnitServiceSamples
	///		{
	///			/// <summary>
	///			/// Gets all rows in the Unit table.
	///			/// </summary>
	///			/// <param name="connectionInfo">The connection information for the target Estimate.</param>
	///			/// <exception cref="System.Data.SqlClient.SqlException">
	///			/// A database error occurs while reading from the Estimate.
	///			/// </exception>
	///			public static void ReadUnits_Demo(EstimateConnectionInfo connectionInfo)
	///			{
	/// 			Console.WriteLine("Reading Units...");
	///
	///				UnitService service = // create service...
	///
	///	#if WPF
	///				UnitEntityCollection units = Progress.Run((progress) =>
	///					service.ReadUnits(
	///						new ProgressTracker("Reading Units...", progress)
	///					)
	///				);
	///	#else // !WPF
	///				UnitEntityCollection units = service.ReadUnits();
	///	#endif //WPF
	///
	///				foreach (var unit in units)
	///				{
	///					Console.WriteLine("  {0}", unit);
	///				}
	///			}
	///		}
	///	}
	/// </code>
	/// </para>
	public sealed class UnitService : EstimateServiceBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <c>UnitService</c> class with the specified
		/// <see cref="EstimateConnectionInfo"/> object.
		/// </summary>
		/// <param name="connectionInfo">
		/// An <see cref="EstimateConnectionInfo"/> object containing connection information for the target
		/// Estimate.
		/// </param>
		/// <exception cref="InvalidConnectionInfoException">
		/// <paramref name="connectionInfo"/> has an invalid value unique to a particular implementation.
		/// </exception>
		public UnitService(EstimateConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <c>UnitService</c> class with the specified
		/// <see cref="StandardDBConnectionInfo"/> object.
		/// </summary>
		/// <param name="connectionInfo">
		/// A <see cref="StandardDBConnectionInfo"/> object containing connection information for the target
		/// Standard Database.
		/// </param>
		/// <exception cref="InvalidConnectionInfoException">
		/// <paramref name="connectionInfo"/> has an invalid value unique to a particular implementation.
		/// </exception>
		public UnitService(StandardDBConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
		}

		/// <summary>
		/// Internal overload that takes the base type. It runs the same Estimate-or-Standard check
		/// as PhaseService and WbsService.
		/// </summary>
		internal UnitService(ConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
			// Other ConnectionInfo subtypes are rejected after base construction. The public
			// overloads cannot reach this path.
			if(!((connectionInfo is EstimateConnectionInfo) || (connectionInfo is StandardDBConnectionInfo)))
			{
				throw EntityService.CreateInvalidConnectionInfoTypeForServiceException(connectionInfo);
			}
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Gets all rows in the Unit table.
		/// </summary>
		/// <returns>
		/// A <see cref="UnitEntityCollection"/> containing all rows in the Unit table.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Estimate.
		/// </exception>
		public UnitEntityCollection ReadUnits()
		{
			return UseStrategy((strategy) => strategy.ReadUnits());
		}

		/// <summary>
		/// Gets the unit with the specified name, or <c>null</c> if it does not exist.
		/// </summary>
		/// <param name="unitName">Name of the unit to find.</param>
		/// <returns>
		/// The unit with the specified name, or <c>null</c> if it does not exist.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Estimate.
		/// </exception>
		public UnitEntity ReadUnit(string unitName)
		{
			// The unit name is passed unformatted. Whether matching ignores case or whitespace is
			// left to the strategy.
			return UseStrategy((strategy) => strategy.ReadUnit(unitName));
		}

		/// <summary>
		/// Gets a count of all rows in the Unit table.
		/// </summary>
		/// <returns>
		/// A count of all rows in the Unit table.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Estimate.
		/// </exception>
		public int ReadUnitCount()
		{
			return UseStrategy((strategy) => strategy.ReadUnitCount());
		}

		#endregion

		#region Internal Methods

		internal UnitEntity ReadUnitById(int unitId)
		{
			return UseStrategy((strategy) => strategy.ReadUnitById(unitId));
		}

		/// <summary>
		/// Returns a set, so duplicates in the input list collapse. The selection of referenced
		/// units is left to the strategy.
		/// </summary>
		internal ISet<UnitEntity> ReadReferencedUnits(IList<UnitEntity> entities)
		{
			return UseStrategy((strategy) => strategy.ReadReferencedUnits(entities));
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// This uses the base ConnectionInfo, which may be either an Estimate or a Standard
		/// Database, and the factory chooses the matching strategy.
		/// </summary>
		private TResult UseStrategy<TResult>(Func<IUnitServiceStrategy, TResult> func)
		{
			EntityReadCacheSet cacheSet = GetNonNullReadCache();

			using(IServiceStrategyFactory strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
			{
				IUnitServiceStrategy strategy = strategyFactory.CreateUnitServiceStrategy(ConnectionInfo,
					ReadOptions, cacheSet);
				return func(strategy);
			}
		}

		#endregion
	}
}
