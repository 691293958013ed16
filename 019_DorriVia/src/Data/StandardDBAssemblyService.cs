namespace DorriVia.Data
{
	#region Using Directives

	using System;
	using System.Collections.Generic;

	#endregion Using Directives

	/// <summary>
	/// Service for performing read operations on Standard Database Assemblies.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class is the entry point into the SDK for reading Assemblies from the Assembly table of the
	/// Standard Database.
	/// </para>
	/// </remarks>
	/// <example>
	/// <c>StandardDBAssemblyService</c> can be used to read Assemblies from the Standard Database.  For example:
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
	/// 	/// Demonstrates <see cref="StandardDBAssemblyService"/> methods to read Standard DB Assemblies.
	/// 	/// </summary>
	/// 	/// <remarks>
	/// 	/// <para>
	/// 	/// The <see cref="StandardDBAssemblyService"/> is the entry point into the SDK for reading
	/// 	/// Assemblies from the Assembly table of the Standard Database.
	/// 	/// </para>
	/// 	/// </remarks>
	/// 	public sealed class StandardDBAssemblyServiceSamples
	/// 	{
	/// 		/// <summary>
	/// 		/// Gets all rows in the Assembly table.
	/// 		/// </summary>
	/// 		/// <param name="standardDBConnectionInfo">The connection information for the target Standard Database.</param>
	/// 		/// <exception cref="System.Data.SqlClient.SqlException">
	/// 		/// A database error occurs while reading from the Standard Database.
	/// 		/// </exception>
	/// 		public static void ReadAssemblies_Demo(StandardDBConnectionInfo standardDBConnectionInfo)
	/// 		{
	///  			Console.WriteLine("Reading Assemblies...");
	///
	/// 			StandardDBAssemblyService service = // create service...
	///
	/// #if WPF
	/// 			StandardDBAssemblyEntityCollection assemblies = Progress.Run((progress) =>
	/// 				service.ReadAssemblies(
	/// 					new ProgressTracker("Reading Assemblies...", progress)
	/// 				)
	/// 			);
	/// #else // !WPF
	/// 			StandardDBAssemblyEntityCollection assemblies = service.ReadAssemblies();
	/// #endif //WPF
	///
	/// 			Console.WriteLine($"{assemblies.Count} Assemblies");
	///
	/// 			foreach (var assembly in assemblies)
	/// 			{
	/// 				Console.WriteLine($"  {assembly}");
	/// 			}
	/// 		}
	/// 	}
	/// }
	/// </code>
	/// </example>
	/// <seealso cref="StandardDBService"/>
	/// <seealso cref="StandardDBModelService"/>
	/// <seealso cref="StandardDBAssemblyEntity"/>
	/// <seealso cref="StandardDBModelEntity"/>
	public sealed class StandardDBAssemblyService : AssemblyService
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <c>StandardDBAssemblyService</c> class with the specified
		/// <see cref="StandardDBConnectionInfo"/> object.
		/// </summary>
		/// <param name="connectionInfo">
		/// A <see cref="StandardDBConnectionInfo"/> object containing connection information for the target
		/// Standard Database.
		/// </param>
		/// <exception cref="InvalidConnectionInfoException">
		/// <paramref name="connectionInfo"/> has an invalid value unique to a particular implementation.
		/// </exception>
		public StandardDBAssemblyService(StandardDBConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
			// The connection info is validated before it is stored, so an invalid value throws
			// from the constructor rather than at the first read.
			ValidationCache.Validate(connectionInfo);

			// This is typed as StandardDBConnectionInfo so UseStrategy can hand the factory the
			// specific type without a cast. The base class also receives the same object.
			this.ConnectionInfo = connectionInfo;
		}

		#endregion

		#region Private/Internal Properties

		/// <summary>
		/// Get-only auto property, assigned once in the constructor and never changed afterwards.
		/// </summary>
		internal StandardDBConnectionInfo ConnectionInfo
		{
			get;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets all rows in the Assembly table.
		/// </summary>
		/// <returns>
		/// A <see cref="StandardDBAssemblyEntityCollection"/> object containing the rows in the Assembly	table.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the Standard Database.
		/// </exception>
		public StandardDBAssemblyEntityCollection ReadAssemblies()
		{
			return UseStrategy((strategy) => strategy.ReadAssemblies());
		}

		/// <summary>
		/// Gets all Standard Database Assemblies that reference the specified Group Assembly.
		/// </summary>
		/// <param name="groupAssemblyName">Name of the Group Assembly whose referencing Assemblies to retrieve.</param>
		/// <returns>
		/// A <see cref="StandardDBAssemblyEntityCollection"/> containing the Standard Database Assemblies that
		/// reference the specified Group Assembly.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the Standard Database.
		/// </exception>
		public StandardDBAssemblyEntityCollection ReadAssembliesInGroup(string groupAssemblyName)
		{
			// The name is normalised with AssemblyEntity.FormatName before the lookup. This keeps
			// differently formatted input matching the stored assembly names.
			groupAssemblyName = AssemblyEntity.FormatName(groupAssemblyName);

			// The lambda captures the reassigned, formatted name, not the caller's original
			// string.
			return UseStrategy((strategy) => strategy.ReadAssembliesInGroup(groupAssemblyName));
		}

		/// <summary>
		/// Gets the Assembly with the specified name in the Standard Database, or <c>null</c> if there is no
		/// such Assembly in the referenced Standard Database.
		/// </summary>
		/// <param name="assemblyName">Name of the Assembly to retrieve.</param>
		/// <returns>The Assembly with the specified name, or <c>null</c> if it does not exist.</returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the Standard Database.
		/// </exception>
		public StandardDBAssemblyEntity ReadAssembly(string assemblyName)
		{
			// Same normalisation as ReadAssembliesInGroup. Single-assembly lookups and group
			// lookups must format names the same way or they will disagree.
			assemblyName = AssemblyEntity.FormatName(assemblyName);

			return UseStrategy((strategy) => strategy.ReadAssembly(assemblyName));
		}

		/// <summary>
		/// Reads a <see cref="StandardDBAssemblyEntityCollection"/> with the specified assembly names.
		/// </summary>
		/// <param name="assemblyNames">The assembly names.</param>
		/// <returns>
		/// A <see cref="StandardDBAssemblyEntityCollection"/> containing the specified assemblies. The
		/// collection will contain loaded assemblies for any names that exist and <c>null</c> objects for
		/// those that do not exist.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the Standard Database.
		/// </exception>
		public StandardDBAssemblyEntityCollection ReadAssembliesByName(IEnumerable<string> assemblyNames)
		{
			// Unlike the single-name reads, these names are not passed through FormatName here.
			// They go to the strategy as the caller supplied them.
			return UseStrategy((strategy) => strategy.ReadAssembliesByName(assemblyNames));
		}

		/// <summary>
		/// Gets the Assembly with the specified name in the Standard Database if it is defined as a Group
		/// Assembly (i.e. it has a non-empty NumUp field).
		/// </summary>
		/// <param name="assemblyName">Name of the Assembly to retrieve.</param>
		/// <returns>
		/// The Assembly with the specified name if it exists and is defined as a Group Assembly, otherwise
		/// <c>null</c>.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the Standard Database.
		/// </exception>
		public StandardDBAssemblyEntity ReadGroupAssembly(string assemblyName)
		{
			// Formatted like ReadAssembly, so a name that ReadAssembly finds is looked up the same
			// way here. A non-group assembly still returns null.
			assemblyName = AssemblyEntity.FormatName(assemblyName);

			return UseStrategy((strategy) => strategy.ReadGroupAssembly(assemblyName));
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Lookup by integer id, which needs no name formatting.
		/// </summary>
		internal StandardDBAssemblyEntity ReadAssemblyById(int assemblyId)
		{
			return UseStrategy((strategy) => strategy.ReadAssemblyById(assemblyId));
		}

		/// <summary>
		/// Reads the detail rows belonging to one assembly id. An unknown id is left to the
		/// strategy to handle.
		/// </summary>
		internal AssemblyDetailEntityCollection ReadAssemblyDetails(int assemblyId)
		{
			return UseStrategy((strategy) => strategy.ReadAssemblyDetails(assemblyId));
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Same pattern as the other services: the cache comes first, then a fresh disposable
		/// factory, and the strategy lives only for the duration of func.
		/// </summary>
		private TResult UseStrategy<TResult>(Func<IStandardDBAssemblyServiceStrategy, TResult> func)
		{
			EntityReadCacheSet cacheSet = GetNonNullReadCache();

			using(IServiceStrategyFactory strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
			{
				// The typed ConnectionInfo property, not the base one, is passed so the factory
				// can build the Standard Database assembly strategy.
				IStandardDBAssemblyServiceStrategy strategy =
					strategyFactory.CreateStandardDBAssemblyServiceStrategy(ConnectionInfo, ReadOptions, cacheSet);

				return func(strategy);
			}
		}

		#endregion
	}
}
