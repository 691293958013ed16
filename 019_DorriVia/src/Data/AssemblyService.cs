using System;
using System.Data;

namespace DorriVia.Data
{
	/// <summary>
	/// API for manipulating assemblies.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Class representing logic for working with assemblies.
	/// </para>
	/// </remarks>
	/// <seealso cref="DorriVia.Data.EstimateServiceBase" />
	public abstract class AssemblyService : EstimateServiceBase
	{
		#region Constructors

		/// <summary>
		/// Constructs an instance with the specified connecton information.
		/// </summary>
		/// <param name="connectionInfo">The connection information used to connect to a <see cref="DorriVia.Data.EstimateDB"/>.</param>
		/// <seealso cref="DorriVia.Data.EstimateConnectionInfo" />
		/// <exception cref="InvalidCastException">Throws an <see cref="InvalidCastException"/> if the <paramref name="connectionInfo"/> can not be converted to <see cref="DorriVia.Data.EstimateConnectionInfo"/>.</exception>
		internal AssemblyService(ConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
			// Only these two connection types are accepted, because UseStrategy later casts
			// anything that is not an EstimateConnectionInfo to StandardDBConnectionInfo;
			// admitting a third type here would turn that cast into an InvalidCastException at
			// call time instead of failing at construction.
			if (!(connectionInfo is EstimateConnectionInfo) &&
				!(connectionInfo is StandardDBConnectionInfo))
			{
				// The check runs after the base constructor has already run, so the base class
				// receives the connection info before it is rejected.
				throw CreateInvalidConnectionInfoTypeForServiceException(connectionInfo);
			}
		}

		#endregion

		#region ReadAssemblyCount

		/// <summary>
		/// Counts the number of <see cref="DorriVia.Data.AssemblyEntity"/> objects.
		/// </summary>
		/// <returns>The assembly count.</returns>
		/// <exception cref="Sage.Platform.Data.DataException">Throws a <see cref="Sage.Platform.Data.DataException"/> if a <see cref="System.Data.Common.DbException"/> occurs.</exception>
		public int ReadAssemblyCount()
		{
			// Each public read opens and disposes its own strategy factory through UseStrategy, so
			// no connection state is shared between calls.
			return UseStrategy(strategy => strategy.ReadAssemblyCount());
		}
		#endregion

		#region ReadAssemblyAttachments

		/// <summary>
		/// Reads the <see cref="DorriVia.Data.AssemblyAttachmentEntity"/> objects.
		/// </summary>
		/// <returns>A collection of assembly attachments.</returns>
		/// <exception cref="Sage.Platform.Data.DataException">Throws a <see cref="Sage.Platform.Data.DataException"/> if a <see cref="System.Data.Common.DbException"/> occurs.</exception>
		public AssemblyAttachmentEntityCollection ReadAssemblyAttachments()
		{
			return UseStrategy(strategy => strategy.ReadAssemblyAttachments());
		}
		#endregion

		#region ReadAssemblyAttachmentCount

		/// <summary>
		/// Counts the number of <see cref="DorriVia.Data.AssemblyAttachmentEntity"/> objects.
		/// </summary>
		/// <returns>The assembly attachment count.</returns>
		/// <exception cref="Sage.Platform.Data.DataException">Throws a <see cref="Sage.Platform.Data.DataException"/> if a <see cref="System.Data.Common.DbException"/> occurs.</exception>
		public int ReadAssemblyAttachmentCount()
		{
			return UseStrategy(strategy => strategy.ReadAssemblyAttachmentCount());
		}
		#endregion

		#region ReadAssemblyAttachmentByAssemblyIdAndName

		/// <summary>
		/// Reads a single assembly attachment by id.
		/// </summary>
		/// <param name="assemblyId">Identifies which attachment should be read.</param>
		/// <param name="name">Identifies the name of the attachment to read.</param>
		/// <returns>A <see cref="DorriVia.Data.AssemblyAttachmentEntity"/> if a row is found otherwise null.</returns>
		/// <exception cref="Sage.Platform.Data.DataException">Throws a <see cref="Sage.Platform.Data.DataException"/> if a <see cref="System.Data.Common.DbException"/> occurs.</exception>
		internal AssemblyAttachmentEntity ReadAssemblyAttachmentByAssemblyIdAndName(int assemblyId, string name)
		{
			// Returns null when no attachment matches both the assembly id and the name.
			return UseStrategy(strategy => strategy.ReadAssemblyAttachmentByAssemblyIdAndName(assemblyId, name));
		}
		#endregion

		#region ReadAssemblyAttachmentsByAssemblyId

		/// <summary>
		/// Reads the <see cref="DorriVia.Data.AssemblyAttachmentEntity"/> objects by assembly id.
		/// </summary>
		/// <param name="assemblyId">The assembly identifier of the <see cref="DorriVia.Data.AssemblyAttachmentEntity"/> objects.</param>
		/// <returns>A collection of <see cref="DorriVia.Data.AssemblyAttachmentEntity"/> objects.</returns>
		/// <exception cref="Sage.Platform.Data.DataException">Throws a <see cref="Sage.Platform.Data.DataException"/> if a <see cref="System.Data.Common.DbException"/> occurs.</exception>
		internal AssemblyAttachmentEntityCollection ReadAssemblyAttachmentsByAssemblyId(int assemblyId)
		{
			return UseStrategy(strategy => strategy.ReadAssemblyAttachmentsByAssemblyId(assemblyId));
		}
		#endregion

		#region private helper

		/// <summary>
		/// Picks the strategy from the runtime type of ConnectionInfo, runs one operation and
		/// disposes the factory. The result must be fully materialised inside func, because
		/// anything read lazily after the using block ends would run against a disposed factory.
		/// </summary>
		private TResult UseStrategy<TResult>(Func<IAssemblyServiceStrategy, TResult> func)
		{
			// The read cache is fetched before the factory is opened and is handed to either
			// strategy, so both database kinds share the same cache and read options.
			var cache = GetNonNullReadCache();
			using (var factory = ConnectionInfo.CreateServiceStrategyFactory())
			{
				var estimateConnectionInfo = ConnectionInfo as EstimateConnectionInfo;
				if (estimateConnectionInfo != null)
				{
					var strategy = factory.CreateEstimateAssemblyServiceStrategy(estimateConnectionInfo, ReadOptions, cache);
					return func(strategy);
				}
				else
				{
					// A direct cast is used because the constructor has already limited
					// ConnectionInfo to one of the two types.
					var standardDBConnectionInfo = (StandardDBConnectionInfo)ConnectionInfo;
					var strategy = factory.CreateStandardDBAssemblyServiceStrategy(standardDBConnectionInfo, ReadOptions, cache);
					return func(strategy);
				}
			}
		}
		#endregion
	}
}
