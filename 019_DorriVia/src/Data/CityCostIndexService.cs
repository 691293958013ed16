using System;

namespace DorriVia.Data
{
    /// <summary>A service for reading City Cost Index data from a designated Standard or Estimate database.</summary>
    public sealed class CityCostIndexService : EstimateServiceBase
    {
        public CityCostIndexService(EstimateConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
        }

        public CityCostIndexService(StandardDBConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
        }

        /// <summary>
        /// The base class accepts any ConnectionInfo, so this internal overload checks the type
        /// itself. Only estimate and standard database connections are allowed, and any other type
        /// throws before the service can be used.
        /// </summary>
        internal CityCostIndexService(ConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
            if (!(connectionInfo is EstimateConnectionInfo) && !(connectionInfo is StandardDBConnectionInfo))
                throw EntityService.CreateInvalidConnectionInfoTypeForServiceException(connectionInfo);
        }

        /// <summary>
        /// Reads and returns a <see cref="CityCostIndexEntityCollection"/> containing all the <see cref="CityCostIndexEntity"/> objects in the database.
        /// </summary>
        /// <returns>An <see cref="CityCostIndexEntityCollection"/> containing all <see cref="CityCostIndexEntity"/> objects read from the database, 
        /// or <c>null</c> if not found.</returns>
        public CityCostIndexEntityCollection ReadCityCostIndexes()
        {
            return UseStrategy(strategy => strategy.ReadCityCostIndexes());
        }

        /// <summary>
        /// Reads and returns a <see cref="CityCostIndexEntity"/> with the specified city.
        /// </summary>
        /// <param name="city">The name of the city where the cost index is being calculated.</param>
        /// <returns>A <see cref="CityCostIndexEntity"/> with the specified city, or <c>null</c> if not found.</returns>
        public CityCostIndexEntity ReadCityCostIndex(string city)
        {
            // Unlike the name lookups in the other services, the city is passed through
            // unformatted. Matching therefore depends on the caller's exact text.
            return UseStrategy(strategy => strategy.ReadCityCostIndex(city));
        }

        /// <summary>
        /// Reads and returns the number of <see cref="CityCostIndexEntity"/> objects.
        /// </summary>
        /// <returns>Number of <see cref="CityCostIndexEntity"/> objects.</returns>
        public Int32 ReadCityCostIndexCount()
        {
            return UseStrategy(strategy => strategy.ReadCityCostIndexCount());
        }

        /// <summary>
        /// Reads and returns a <see cref="CityCostIndexDetailEntityCollection"/> containing all the <see cref="CityCostIndexDetailEntity"/>s that are part of the 
        /// City Cost Index identified by <paramref name="cityCostIndexId"/>.
        /// </summary>
        /// <param name="cityCostIndexId">The identity of the <see cref="CityCostIndexEntity"/> to read.</param>
        /// <returns>The <see cref="CityCostIndexDetailEntityCollection"/> containing all the <see cref="CityCostIndexDetailEntity"/>s that are part 
        /// of the City Cost Index identified by the given <paramref name="cityCostIndexId"/>, or <c>null</c> if not found.</returns>
        internal CityCostIndexDetailEntityCollection ReadCityCostIndexDetails(Int32 cityCostIndexId)
        {
            return UseStrategy(strategy => strategy.ReadCityCostIndexDetails(cityCostIndexId));
        }

        /// <summary>
        /// Each call creates and disposes its own factory, while the read cache persists across
        /// calls. Results must not depend on the factory still being alive after the delegate
        /// returns.
        /// </summary>
        private TResult UseStrategy<TResult>(Func<ICityCostIndexServiceStrategy, TResult> func)
        {
            EntityReadCacheSet readCacheSet = GetNonNullReadCache();
            using (IServiceStrategyFactory factory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                ICityCostIndexServiceStrategy strategy = factory.CreateCityCostIndexServiceStrategy(ConnectionInfo, ReadOptions, readCacheSet);
                return func(strategy);
            }
        }
    }
}
