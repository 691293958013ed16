using System;

namespace DorriVia.Data
{
    /// <summary>A service for reading Assembly data from an estimate database.</summary>
    public sealed class EstimateAssemblyService : AssemblyService
    {
        /// <summary>
        /// Only an estimate connection is accepted here, which is what lets the ConnectionInfo
        /// property below cast it without checking.
        /// </summary>
        public EstimateAssemblyService(EstimateConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
        }

        /// <summary>
        /// This hides the base property so the strategy factory is handed the estimate-specific
        /// connection type. The cast cannot fail while the only constructor takes an
        /// EstimateConnectionInfo.
        /// </summary>
        internal EstimateConnectionInfo ConnectionInfo
        {
            get { return (EstimateConnectionInfo)base.ConnectionInfo; }
        }

        /// <summary>
        /// Reads and returns an <see cref="EstimateAssemblyEntityCollection"/> containing all the <see cref="EstimateAssemblyEntity"/> objects in the database.
        /// </summary>
        /// <returns>An <see cref="EstimateAssemblyEntityCollection"/> containing all <see cref="EstimateAssemblyEntity"/> objects read from the database, 
        /// or <c>null</c> if not found.</returns>
        public EstimateAssemblyEntityCollection ReadAssemblies()
        {
            return UseStrategy(strategy => strategy.ReadAssemblies());
        }

        /// <summary>
        /// Reads and returns an <see cref="EstimateAssemblyEntityCollection"/> containing all the <see cref="EstimateAssemblyEntity"/> objects within the specified group
        /// <paramref name="groupAssemblyName"/> in the database.
        /// </summary>
        /// <param name="groupAssemblyName">The name of the assembly group for reading the associated <see cref="EstimateAssemblyEntity"/> objects.</param>
        /// <returns>an <see cref="EstimateAssemblyEntityCollection"/> containing all the <see cref="EstimateAssemblyEntity"/> objects within the specified <paramref name="groupAssemblyName"/>
        /// , or <c>null</c> if not found.</returns>
        public EstimateAssemblyEntityCollection ReadAssembliesInGroup(string groupAssemblyName)
        {
            // The group name is normalised before it is captured by the lambda, so the strategy
            // always sees the formatted form. Lookups by name only match stored names when both
            // have gone through the same formatting.
            groupAssemblyName = AssemblyEntity.FormatName(groupAssemblyName);
            return UseStrategy(strategy => strategy.ReadAssembliesInGroup(groupAssemblyName));
        }

        /// <summary>
        /// Reads and returns an <see cref="EstimateAssemblyEntityCollection"/> containing all the <see cref="EstimateAssemblyEntity"/> objects within the given 
        /// <paramref name="assemblyName"/> in the database.
        /// </summary>
        /// <param name="assemblyName">The name of the assembly used for reading <see cref="EstimateAssemblyEntity"/> objects.</param>
        /// <returns>An <see cref="EstimateAssemblyEntityCollection"/> containing all the <see cref="EstimateAssemblyEntity"/> objects within the given <paramref name="assemblyName"/>, or <c>null</c> if not found.</returns>
        public EstimateAssemblyEntityCollection ReadAssemblies(string assemblyName)
        {
            // This is formatted the same way as the group name so that lookups by name use one
            // canonical form.
            assemblyName = AssemblyEntity.FormatName(assemblyName);
            return UseStrategy(strategy => strategy.ReadAssemblies(assemblyName));
        }

        /// <summary>
        /// Reads and returns an <see cref="EstimateAssemblyEntity"/> that is a group assembly and which has the specified 
        /// <paramref name="assemblyName"/>.
        /// </summary>
        /// <param name="assemblyName">The name of the group assembly to read.</param>
        /// <returns>An <see cref="EstimateAssemblyEntity"/> that is a group assembly and which has the specified <paramref name="assemblyName"/>, 
        /// or <c>null</c> if not found.</returns>
        public EstimateAssemblyEntity ReadGroupAssembly(string assemblyName)
        {
            // The group assembly name is normalised before the read, the same as in the other name
            // lookups.
            assemblyName = AssemblyEntity.FormatName(assemblyName);
            return UseStrategy(strategy => strategy.ReadGroupAssembly(assemblyName));
        }

        /// <summary>
        /// Reads and returns an <see cref="EstimateAssemblyEntity"/> with the specified assembly identity.
        /// </summary>
        /// <param name="assemblyId">The identity of the <see cref="EstimateAssemblyEntity"/> to read.</param>
        /// <returns>An <see cref="EstimateAssemblyEntity"/> with the specified <paramref name="assemblyId"/>, or <c>null</c> if not found.</returns>
        internal EstimateAssemblyEntity ReadAssemblyById(Int32 assemblyId)
        {
            return UseStrategy(strategy => strategy.ReadAssemblyById(assemblyId));
        }

        /// <summary>
        /// Reads and returns a <see cref="AssemblyDetailEntityCollection"/> containing all the <see cref="AssemblyDetailEntity"/>s that are part of the 
        /// assembly identified by <paramref name="assemblyId"/>.
        /// </summary>
        /// <param name="assemblyId">The identity of the <see cref="EstimateAssemblyEntity"/> to read.</param>
        /// <returns>The <see cref="AssemblyDetailEntityCollection"/> containing all the <see cref="AssemblyDetailEntity"/> objects that are part 
        /// of the assembly identified by the given <paramref name="assemblyId"/>, or <c>null</c> if not found.</returns>
        internal AssemblyDetailEntityCollection ReadAssemblyDetails(Int32 assemblyId)
        {
            return UseStrategy(strategy => strategy.ReadAssemblyDetails(assemblyId));
        }

        /// <summary>
        /// Sets the CombinedAssemblyId property for the given entity by extracting this value from the CombinedAssemblyName.
        /// </summary>
        /// <param name="entity">The <see cref="EstimateAssemblyEntity"/> to set.</param>
        internal void SetCombinedAssemblyId(EstimateAssemblyEntity entity)
        {
            // UseStrategy needs a result type, so this void operation returns a dummy zero. The
            // value is discarded.
            UseStrategy(strategy =>
            {
                strategy.SetCombinedAssemblyId(entity);
                return 0;
            });
        }

        /// <summary>
        /// Sets the CombinedAssemblyId property for each entity in the given collection by extracting the value from the CombinedAssemblyName.
        /// </summary>
        /// <param name="entities">List of <see cref="EstimateAssemblyEntity"/> to set.</param>
        internal void SetCombinedAssemblyId(System.Collections.Generic.IList<EstimateAssemblyEntity> entities)
        {
            // The whole list is handed to the strategy in one call, so every entity is processed
            // under one factory and one read cache.
            UseStrategy(strategy =>
            {
                strategy.SetCombinedAssemblyId(entities);
                return 0;
            });
        }

        /// <summary>
        /// A new strategy factory is created for each call and disposed once the delegate returns.
        /// Any result the delegate returns must be fully materialised before then, since the
        /// factory is gone afterwards. The read cache comes from the service instead, so cached
        /// entities are shared across calls.
        /// </summary>
        private TResult UseStrategy<TResult>(Func<IEstimateAssemblyServiceStrategy, TResult> func)
        {
            EntityReadCacheSet readCacheSet = GetNonNullReadCache();
            using (IServiceStrategyFactory factory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                IEstimateAssemblyServiceStrategy strategy = factory.CreateEstimateAssemblyServiceStrategy(ConnectionInfo, ReadOptions, readCacheSet);
                return func(strategy);
            }
        }
    }
}
