namespace DorriVia.Data
{
	#region Using Directives

	using System;

	#endregion Using Directives

	/// <summary>
	/// Provides methods for reading Phases from an Estimate.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class is the entry point into the SDK for reading Phases from an Estimate.
	/// </para>
	/// </remarks>
	/// <example>
	/// <c>PhaseService</c> can be used to read Phases from the target Estimate.  For example:
	/// <code language="c#">
	/// using System;
	/// using System.Collections.Generic;
	/// 
	/// using DorriVia.Data;
	/// #if WPF
	///		using Sage.Connections;
	///		using Sage.Extensions.WPF.ProgressPanel;
	/// #endif //WPF
	/// 
	/// namespace DorriVia.Data.SdkSamples
	/// {
	/// 	/// <summary>
	/// 	/// Demonstrates <see cref="PhaseService"/> methods to read Phases from an Estimate.
	/// 	/// </summary>
	/// 	/// <remarks>
	/// 	/// <para>
	/// 	/// The <see cref="PhaseService"/> is the entry point into the SDK for reading Phases from an Estimate.
	/// 	/// </para>
	/// 	/// </remarks>
	/// 	public sealed class PhaseServiceSamples
	/// 	{
	/// 		/// <summary>
	/// 		/// Gets all rows in the Phase table.
	/// 		/// </summary>
	/// 		/// <param name="connectionInfo">The connection information for the target Estimate.</param>
	/// 		/// <exception cref="System.Data.SqlClient.SqlException">
	/// 		/// A database error occurs while reading from the Estimate.
	/// 		/// </exception>
	/// 		public static void ReadPhases_Demo(EstimateConnectionInfo connectionInfo)
	/// 		{
	///  			Console.WriteLine("Reading Phases...");
	///  
	/// 			PhaseService service = // create service...
	/// 
	/// #if WPF
	/// 			PhaseEntityCollection phases = Progress.Run((progress) => 
	/// 				service.ReadPhases(
	/// 					new ProgressTracker("Reading Phases...", progress)
	/// 				)
	/// 			);
	/// #else // !WPF
	/// 			PhaseEntityCollection phases = service.ReadPhases();
	/// #endif //WPF
	/// 
	/// 			foreach (var phase in phases)
	/// 			{
	/// 				Console.WriteLine("  {0}", phase);
	/// 			}
	/// 		}
	/// 	}
	/// }
	/// </code>
	/// </example>
	public sealed class PhaseService : EstimateServiceBase
	{
		/// <summary>
		/// Initializes a new instance of the <c>PhaseService</c> class with the specified
		/// <see cref="EstimateConnectionInfo"/> object.
		/// </summary>
		/// <param name="connectionInfo">
		/// An <see cref="EstimateConnectionInfo"/> object containing connection information for the target
		/// Estimate.
		/// </param>
		/// <exception cref="InvalidConnectionInfoException">
		/// <paramref name="connectionInfo"/> has an invalid value unique to a particular implementation.
		/// </exception>
		public PhaseService(EstimateConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <c>PhaseService</c> class with the specified
		/// <see cref="StandardDBConnectionInfo"/> object.
		/// </summary>
		/// <param name="connectionInfo">
		/// A <see cref="StandardDBConnectionInfo"/> object containing connection information for the target
		/// Standard Database.
		/// </param>
		/// <exception cref="InvalidConnectionInfoException">
		/// <paramref name="connectionInfo"/> has an invalid value unique to a particular implementation.
		/// </exception>
		public PhaseService(StandardDBConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
		}

		/// <summary>
		/// Internal overload for callers that hold only the base ConnectionInfo type. The public
		/// overloads are typed to the two supported kinds, but this one accepts any subtype and
		/// checks it after construction.
		/// </summary>
		internal PhaseService(ConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
			// Only Estimate and Standard Database connections are accepted. Any other
			// ConnectionInfo subtype is rejected here, after the base constructor has already run,
			// so a strategy factory is never created for an unsupported kind.
			if (!((connectionInfo is EstimateConnectionInfo) || (connectionInfo is StandardDBConnectionInfo)))
			{
				throw EntityService.CreateInvalidConnectionInfoTypeForServiceException(connectionInfo);
			}
		}

		/// <summary>
		/// Gets all rows in the Phase table.
		/// </summary>
		/// <returns>
		/// A <see cref="PhaseEntityCollection"/> object containing the rows in the Phase table.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Estimate.
		/// </exception>
		public PhaseEntityCollection ReadPhases()
		{
			// Every read goes through UseStrategy, so each call creates and disposes its own
			// strategy factory. Nothing is held open between calls.
			return UseStrategy((strategy) => strategy.ReadPhases());
		}

		/// <summary>
		/// Gets the Phase with the specified phase code.
		/// </summary>
		/// <param name="phaseCode">Phase code to find.</param>
		/// <returns>
		/// <c>PhaseEntity</c> corresponding to the specified phase code.  Returns <c>null</c> if no phase
		/// exists with the specified phase code.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Estimate.
		/// </exception>
		public PhaseEntity ReadPhase (string phaseCode)
		  {
			// The phase code is passed through unchanged. No name formatting is applied here,
			// unlike the assembly lookups in StandardDBAssemblyService.
			return UseStrategy((strategy) => strategy.ReadPhase(phaseCode));
      }

		/// <summary>
		/// Gets all of the rows that are Groups in the Phase table.
		/// </summary>
		/// <returns>A <see cref="PhaseEntityCollection"/> object containing the Groups in the Phase table.</returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Estimate.
		/// </exception>
		public PhaseEntityCollection ReadGroupPhases()
		{
			// The same strategy method serves both group and non-group reads. True selects only
			// the rows that are Groups.
			return UseStrategy((strategy) => strategy.ReadGroupPhases(true));
		}

		/// <summary>
		/// Gets all rows in the Phase table that are not Groups.
		/// </summary>
		/// <returns>
		/// A <see cref="PhaseEntityCollection"/> object containing the rows in the Phase table that are not
		/// Groups.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Estimate.
		/// </exception>
		public PhaseEntityCollection ReadNonGroupPhases()
		{
			// False selects the complement of ReadGroupPhases. Together the two calls cover every
			// row that ReadPhases returns.
			return UseStrategy((strategy) => strategy.ReadGroupPhases(false));
		}

		/// <summary>
		/// Gets all rows in the Phase table that are in the specified Phase Group.
		/// </summary>
		/// <param name="groupPhaseCode">Phase Group code.</param>
		/// <returns>A <see cref="PhaseEntityCollection"/> containing the rows in the specified Phase Group.</returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Estimate.
		/// </exception>
		public PhaseEntityCollection ReadPhasesInGroup(string groupPhaseCode)
		{
			return UseStrategy((strategy) => strategy.ReadPhasesInGroup(groupPhaseCode));
		}

		/// <summary>
		/// Reads the specified Group Phase from the database.
		/// </summary>
		/// <param name="phaseCode">The group phase code.</param>
		/// <returns>The specified group phase.</returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Estimate.
		/// </exception>
		public PhaseEntity ReadGroupPhase(string phaseCode)
		  {
		  return UseStrategy((strategy) => strategy.ReadGroupPhase(phaseCode));
		  }

		/// <summary>
		/// Reads the last non-Group Phase from the database.
		/// </summary>
		/// <returns>The last non-Group Phase.</returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Estimate.
		/// </exception>
		public PhaseEntity ReadLastNonGroupPhase()
		{
			return UseStrategy((strategy) => strategy.ReadLastNonGroupPhase());
		}

		/// <summary>
		/// Gets a count of the number of rows in the Phase table.
		/// </summary>
		/// <returns>
		/// A count of the number of rows in the Phase table.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Estimate.
		/// </exception>
		public int ReadPhaseCount()
		{
			return UseStrategy((strategy) => strategy.ReadPhaseCount());
		}

		/// <summary>
		/// Internal-only read. The name suggests phases referenced elsewhere, but the selection is
		/// decided entirely by the strategy.
		/// </summary>
		internal PhaseEntityCollection ReadReferencedPhases()
		{
			return UseStrategy((strategy) => strategy.ReadReferencedPhases());
		}

		#region Private Methods

		/// <summary>
		/// Shared plumbing for every public read. It resolves the read cache, builds a phase
		/// strategy from a fresh factory and runs func against it. The factory is disposed when
		/// func returns or throws, so func must not keep the strategy for later use.
		/// </summary>
		private TResult UseStrategy<TResult>(Func<IPhaseServiceStrategy, TResult> func)
		{
			// The cache set is fetched before the factory is created, so every strategy this
			// service builds shares the same cache instance.
			EntityReadCacheSet cacheSet = GetNonNullReadCache();

			using(IServiceStrategyFactory strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
			{
				IPhaseServiceStrategy strategy = strategyFactory.CreatePhaseServiceStrategy(ConnectionInfo, ReadOptions, cacheSet);
				// The result is returned from inside the using block. Any lazily evaluated result
				// must therefore not depend on the factory after it is disposed.
				return func(strategy);
			}
		}

		#endregion
	}
}
