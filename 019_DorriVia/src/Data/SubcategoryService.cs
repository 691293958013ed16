using System;
using System.Collections.Generic;
using System.Linq;

namespace DorriVia.Data
{
    /// <summary>
    /// Supports reading of SubcategoryEntity information.
    /// </summary>
    /// <remarks>
    /// SubcategoryService provides access to all the SubcategoryEntity information.
    /// </remarks>
    public sealed class SubcategoryService : EstimateServiceBase
    {
        /// <summary>
        /// Create a SubcategoryService instance that will connect using the specified EstimateConnectionInfo  instance and read options.
        /// </summary>
        /// <param name="connectionInfo">The EstimateConnectionInfo instance to use.</param>
        public SubcategoryService(EstimateConnectionInfo connectionInfo)
            : base(connectionInfo)
        { }

        /// <summary>
        /// Create a SubcategoryService instance that will connect using the specified StandardDBConnectionInfo  instance and read options.
        /// </summary>
        /// <param name="connectionInfo">The StandardDBConnectionInfo instance to use.</param>
        public SubcategoryService(StandardDBConnectionInfo connectionInfo)
            : base(connectionInfo) { }

        /// <summary>
        /// Internal constructor accepts either connection type for callers that already hold the
        /// base type.
        /// </summary>
        internal SubcategoryService(ConnectionInfo connectionInfo)
            : base(connectionInfo) { }

        /// <summary>
        /// Reads the SubcategoryEntity information from the DB into a collection.
        /// </summary>
        /// <returns>An EntityCollection with all the SubcategoryEntities read.</returns>
        public SubcategoryEntityCollection ReadSubcategories()
        {
            return UseStrategy(strategy => strategy.ReadSubcategories());
        }

        /// <summary>
        /// Gets an SubcategoryEntity by subcategory name.
        /// </summary>
        /// <param name="subcategoryName">The subcategory name.</param>
        /// <returns>A SubcategoryEntity.</returns>
        public SubcategoryEntity ReadSubcategory(string subcategoryName)
        {
            return UseStrategy(strategy => strategy.ReadSubcategory(subcategoryName));
        }

        /// <summary>
        /// Reads the count of the collection of SubcategoryEntity information from the DB.
        /// </summary>
        /// <returns>An int of the number of all the SubcategoryEntities read.</returns>
        public int ReadSubcategoryCount()
        {
            return UseStrategy(strategy => strategy.ReadSubcategoryCount());
        }

        internal SubcategoryEntity ReadSubcategoryById(int subcategoryId)
        {
            return UseStrategy(strategy => strategy.ReadSubcategoryById(subcategoryId));
        }

        internal IDictionary<SubcategoryEntity, ISet<Entity>> ReadEntitiesReferencingSubcategories(
            IList<SubcategoryEntity> entities)
        {
            return UseStrategy(strategy => strategy.ReadEntitiesReferencingSubcategories(entities));
        }

        /// <summary>
        /// Every call creates and disposes its own strategy factory, so no connection is held
        /// between reads.
        /// </summary>
        private TResult UseStrategy<TResult>(Func<ISubcategoryServiceStrategy, TResult> func)
        {
            // A shared read cache is used so repeated lookups through this service can reuse
            // entities already read.
            EntityReadCacheSet readCaches = GetNonNullReadCache();

            using (IServiceStrategyFactory serviceStrategyFactory = this.ConnectionInfo.CreateServiceStrategyFactory())
            {
                ISubcategoryServiceStrategy strategy =
                    serviceStrategyFactory.CreateSubcategoryServiceStrategy(this.ConnectionInfo, this.ReadOptions,
                        readCaches);
                // The result is returned before the factory is disposed; func must not defer work
                // that needs the factory.
                return func.Invoke(strategy);
            }
        }
    }
}
