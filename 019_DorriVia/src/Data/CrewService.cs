using System;
using System.Collections.Generic;

namespace DorriVia.Data
{
    /// <summary>
    /// A service to manage <see cref="CrewEntity"/> objects, <see cref="CrewResourceEntity"/> objects and <see cref="RateTableEntity"/> objects.
    /// </summary>
    /// <remarks>
    /// This service is not thread-safe, so a single instance of this class should not be used 
    /// to perform operations concurrently without external synchronization.
    /// Instead, one instance of this class should be created for each intended concurrent operation.
    /// </remarks>
    public sealed class CrewService : EstimateServiceBase
    {
        public CrewService(EstimateConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
        }

        public CrewService(StandardDBConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
        }

        /// <summary>
        /// This mirrors the two public constructors for callers that hold only the base type. Any
        /// connection that is neither an estimate nor a standard database connection is rejected
        /// with an exception.
        /// </summary>
        internal CrewService(ConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
            if (!(connectionInfo is EstimateConnectionInfo) && !(connectionInfo is StandardDBConnectionInfo))
                throw EntityService.CreateInvalidConnectionInfoTypeForServiceException(connectionInfo);
        }

        /// <summary>
        /// Reads and returns a <see cref="CrewEntityCollection"/> containing all <see cref="CrewEntity"/> objects. 
        /// </summary>
        /// <returns><see cref="CrewEntityCollection"/> containing all <see cref="CrewEntity"/> objects, or <c>null</c> if not found.</returns>
        public CrewEntityCollection ReadCrews()
        {
            return UseStrategy(strategy => strategy.ReadCrews());
        }

        /// <summary>
        /// Reads and returns a <see cref="CrewEntity"/> with the specified name.
        /// </summary>
        /// <param name="crewName">The name of crew to read.</param>
        /// <returns><see cref="CrewEntity"/> with the specified name, or <c>null</c> if not found.</returns>
        public CrewEntity ReadCrew(String crewName)
        {
            // The name is normalised before being captured, so the strategy compares it against
            // names stored in the same format.
            crewName = CrewEntity.FormatName(crewName);
            return UseStrategy(strategy => strategy.ReadCrew(crewName));
        }

        /// <summary>
        /// Reads and returns the number of <see cref="CrewEntity"/> objects. 
        /// </summary>
        /// <returns>Number of <see cref="CrewEntity"/> objects.</returns>
        public Int32 ReadCrewCount()
        {
            return UseStrategy(strategy => strategy.ReadCrewCount());
        }

        /// <summary>
        /// Reads and returns a <see cref="CrewResourceEntityCollection"/> containing all <see cref="CrewResourceEntity"/> objects.
        /// </summary>
        /// <returns><see cref="CrewResourceEntityCollection"/> containing all <see cref="CrewResourceEntity"/> objects, or <c>null</c> if not found.</returns>
        public CrewResourceEntityCollection ReadCrewResources()
        {
            return UseStrategy(strategy => strategy.ReadCrewResources());
        }

        /// <summary>
        /// Reads all the <see cref="CrewResourceEntity"/> objects with the specified <see cref="CostCategory"/> and returns them in a <see cref="CrewResourceEntityCollection"/>.
        /// </summary>
        /// <param name="category">The <see cref="CostCategory"/> for the <see cref="CrewResourceEntity"/> objects to read.</param>
        /// <returns><see cref="CrewResourceEntityCollection"/> containing all <see cref="CrewResourceEntity"/> objects within the specified category, or <c>null</c> if not found.</returns>
        public CrewResourceEntityCollection ReadCrewResources(CostCategory category)
        {
            return UseStrategy(strategy => strategy.ReadCrewResources(category));
        }

        /// <summary>
        /// Reads and returns a <see cref="CrewResourceEntity"/> with the specified name.
        /// </summary>
        /// <param name="crewResourceName">The name of the crew resource to read.</param>
        /// <returns><see cref="CrewResourceEntity"/> with the specified name, or <c>null</c> if not found.</returns>
        public CrewResourceEntity ReadCrewResource(String crewResourceName)
        {
            // Crew resource names are formatted the same way as crew names before the lookup.
            crewResourceName = CrewResourceEntity.FormatName(crewResourceName);
            return UseStrategy(strategy => strategy.ReadCrewResource(crewResourceName));
        }

        /// <summary>
        /// Reads and returns a <see cref="RateTableEntityCollection"/> containing all <see cref="RateTableEntity"/> objects.
        /// </summary>
        /// <returns><see cref="RateTableEntityCollection"/> containing all <see cref="RateTableEntity"/> objects, or <c>null</c> if not found.</returns>
        public RateTableEntityCollection ReadRateTables()
        {
            return UseStrategy(strategy => strategy.ReadRateTables());
        }

        /// <summary>
        /// Reads all the <see cref="RateTableEntity"/> objects with the specified <see cref="CostCategory"/> and returns them in a <see cref="RateTableEntityCollection"/>.
        /// </summary>
        /// <param name="category">The <see cref="CostCategory"/> for the <see cref="RateTableEntity"/> objects to read.</param>
        /// <returns><see cref="RateTableEntityCollection"/> containing all <see cref="RateTableEntity"/> objects with the specified <see cref="CostCategory"/>, or <c>null</c> if not found.</returns>
        public RateTableEntityCollection ReadRateTables(CostCategory category)
        {
            return UseStrategy(strategy => strategy.ReadRateTables(category));
        }

        /// <summary>
        /// Reads and returns a <see cref="RateTableEntity"/> with the specified <paramref name="rateTableName"/> and <paramref name="category"/>.
        /// </summary>
        /// <param name="rateTableName">The name of the rate table to read.</param>
        /// <param name="category">The <see cref="CostCategory"/> of the rate table to read.</param>
        /// <returns><see cref="RateTableEntity"/> with the specified <paramref name="rateTableName"/> and <paramref name="category"/>, or <c>null</c> if not found.</returns>
        public RateTableEntity ReadRateTable(String rateTableName, CostCategory category)
        {
            // Only the name is formatted. The category is passed as given, and the rate table is
            // found by the name and category together.
            rateTableName = RateTableEntity.FormatName(rateTableName);
            return UseStrategy(strategy => strategy.ReadRateTable(rateTableName, category));
        }

        /// <summary>
        /// Reads and returns the number of <see cref="RateTableEntity"/> objects.
        /// </summary>
        /// <returns>Number of <see cref="RateTableEntity"/> objects.</returns>
        public Int32 ReadRateTableCount()
        {
            return UseStrategy(strategy => strategy.ReadRateTableCount());
        }

        /// <summary>
        /// Reads and returns a <see cref="RateTableColumnHeadingEntityCollection"/> containing all <see cref="RateTableColumnHeadingEntity"/> objects 
        /// that are not part of any rate tables.
        /// </summary>
        /// <returns><see cref="RateTableColumnHeadingEntityCollection"/> containing all <see cref="RateTableColumnHeadingEntity"/> objects 
        /// that are not part of any rate tables, or <c>null</c> if not found.</returns>
        public RateTableColumnHeadingEntityCollection ReadNoRateTableColumnHeadings()
        {
            return UseStrategy(strategy => strategy.ReadNoRateTableColumnHeadings());
        }

        /// <summary>
        /// Reads rate tables with the specified identities from the service.
        /// </summary>
        /// <param name="rateTableIdentities">Enumerable containing identities of the rate tables to read.</param>
        /// <returns>Dictionary of <see cref="RateTableEntity"/> keyed by its identity.  The dictionary may be empty if no rate tables were found.</returns>
        internal IDictionary<Int32, RateTableEntity> ReadRateTables(IEnumerable<Int32> rateTableIdentities)
        {
            // The identities sequence is enumerated by the strategy while the factory is still
            // open. A lazily evaluated sequence therefore runs inside this call.
            return UseStrategy(strategy => strategy.ReadRateTables(rateTableIdentities));
        }

        /// <summary>
        /// Reads and returns a <see cref="CrewEntity"/> with the specified crew identity.
        /// </summary>
        /// <param name="crewId">The identity of the <see cref="CrewEntity"/> to read.</param>
        /// <returns>A <see cref="CrewEntity"/> with the specified <paramref name="crewId"/>, or <c>null</c> if not found.</returns>
        internal CrewEntity ReadCrewById(Int32 crewId)
        {
            return UseStrategy(strategy => strategy.ReadCrewById(crewId));
        }

        /// <summary>
        /// Reads and returns a <see cref="CrewDetailEntityCollection"/> containing all the <see cref="CrewDetailEntity"/>s that are part of the 
        /// crew identified by <paramref name="crewId"/>.
        /// </summary>
        /// <param name="crewId">The identity of the <see cref="CrewEntity"/> to read.</param>
        /// <returns>The <see cref="CrewDetailEntityCollection"/> containing all the <see cref="CrewDetailEntity"/> objects that are part 
        /// of the crew identified by the given <paramref name="crewId"/>, or <c>null</c> if not found.</returns>
        internal CrewDetailEntityCollection ReadCrewDetails(Int32 crewId)
        {
            return UseStrategy(strategy => strategy.ReadCrewDetails(crewId));
        }

        /// <summary>
        /// Reads and returns a <see cref="CrewResourceEntity"/> with the specified crew resource identity.
        /// </summary>
        /// <param name="crewResourceId">The identity of the <see cref="CrewResourceEntity"/> to read.</param>
        /// <returns>A <see cref="CrewResourceEntity"/> with the specified <paramref name="crewResourceId"/>, or <c>null</c> if not found.</returns>
        internal CrewResourceEntity ReadCrewResourceById(Int32 crewResourceId)
        {
            return UseStrategy(strategy => strategy.ReadCrewResourceById(crewResourceId));
        }

        /// <summary>
        /// Reads and returns a <see cref="RateTableDetailEntityCollection"/> containing all <see cref="RateTableDetailEntity"/> objects that are part of the 
        /// rate table identified by the given <paramref name="rateTableId"/>.
        /// </summary>
        /// <param name="rateTableId">The identity of the <see cref="RateTableEntity"/> to read.</param>
        /// <returns>The <see cref="RateTableDetailEntityCollection"/> containing all the <see cref="RateTableDetailEntity"/> objects that are part 
        /// of the rate table identified by the given <paramref name="rateTableId"/>, or <c>null</c> if not found.</returns>
        internal RateTableDetailEntityCollection ReadRateTableDetails(Int32 rateTableId)
        {
            return UseStrategy(strategy => strategy.ReadRateTableDetails(rateTableId));
        }

        /// <summary>
        /// Reads and returns a <see cref="RateTableColumnHeadingEntityCollection"/> containing all <see cref="RateTableColumnHeadingEntity"/> objects that are part of the 
        /// rate table identified by the given <paramref name="rateTableId"/>.
        /// </summary>
        /// <param name="rateTableId">The identity of the <see cref="RateTableEntity"/> to read.</param>
        /// <returns>The <see cref="RateTableColumnHeadingEntityCollection"/> containing all the <see cref="RateTableColumnHeadingEntity"/> objects that are part 
        /// of the rate table identified by the given <paramref name="rateTableId"/>, or <c>null</c> if not found.</returns>
        internal RateTableColumnHeadingEntityCollection ReadRateTableColumnHeadings(Int32 rateTableId)
        {
            return UseStrategy(strategy => strategy.ReadRateTableColumnHeadings(rateTableId));
        }

        /// <summary>
        /// Reads and returns a <see cref="RateTableEntity"/> with the specified rate table identity.
        /// </summary>
        /// <param name="rateTableId">The identity of the <see cref="RateTableEntity"/> to read.</param>
        /// <returns>A <see cref="RateTableEntity"/> with the specified <paramref name="rateTableId"/>, or <c>null</c> if not found.</returns>
        internal RateTableEntity ReadRateTableById(Int32 rateTableId)
        {
            return UseStrategy(strategy => strategy.ReadRateTableById(rateTableId));
        }

        /// <summary>
        /// The read cache is fetched inside the using block here, while the other services fetch it
        /// before creating the factory. Either order gives the strategy the same cache. Only the
        /// factory is disposed at the end of each call.
        /// </summary>
        private TResult UseStrategy<TResult>(Func<ICrewServiceStrategy, TResult> func)
        {
            using (IServiceStrategyFactory factory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                EntityReadCacheSet readCacheSet = GetNonNullReadCache();
                ICrewServiceStrategy strategy = factory.CreateCrewServiceStrategy(ConnectionInfo, ReadOptions, readCacheSet);
                return func(strategy);
            }
        }
    }
}
