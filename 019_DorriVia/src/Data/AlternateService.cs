using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// Alternate Service.
    /// </summary>
    public sealed class AlternateService : EstimateServiceBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AlternateService" /> class.
        /// </summary>
        /// <param name="connectionInfo">The database connection info.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Service constructor initializing fields in thread.")]
        public AlternateService(EstimateConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlternateService" /> class. Supplied with required connection 
        /// information this instance is capable of all estimate service requests.
        /// </summary>
        /// <param name="connectionInfo">The database connection info.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Service constructor initializing fields in thread.")]
        public AlternateService(StandardDBConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
        }

        #endregion Constructors

        #region internal Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AlternateService"/> class.
        /// </summary>
        /// <param name="connectionInfo">
        /// The connection information.
        /// </param>
        /// <exception cref="System.ArgumentException">
        ///     The connection information is invalid for instantiation of this service type.
        ///     Create <see cref="EstimateConnectionInfo"/>, or<see cref="StandardDBConnectionInfo" />.
        /// </exception>
        /// <remarks>
        /// This internal constructor is exposed only for testing purposes.  Do not use.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Service constructor initializing fields in thread.")]
        internal AlternateService(ConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
            // The base constructor has already run by this point. This overload accepts any
            // ConnectionInfo, so it rejects types other than the two that the public overloads
            // take.
            if (!(connectionInfo is EstimateConnectionInfo) && !(connectionInfo is StandardDBConnectionInfo))
            {
                throw EntityService.CreateInvalidConnectionInfoTypeForServiceException(connectionInfo);
            }
        }

        #endregion internal Constructors

        /// <summary>
        /// Reads all of the alternates in the estimate. <see cref="IAlternateServiceStrategy.ReadAlternates"/>
        /// </summary>
        /// <returns>AlternateEntityCollection.</returns>
        public AlternateEntityCollection ReadAlternates()
        {
            // Each call creates and disposes its own strategy factory. Nothing is kept between
            // calls except what the read cache holds.
            return UseStrategy(strategy => strategy.ReadAlternates());
        }

        /// <summary>
        /// Reads all of the alternate statuses in the estimate
        /// <see cref="IAlternateServiceStrategy.ReadAlternateStatuses"/>
        /// </summary>
        /// <returns> AlternateStatusEntityCollection.</returns>
        public AlternateStatusEntityCollection ReadAlternateStatuses()
        {
            return UseStrategy(strategy => strategy.ReadAlternateStatuses());
        }

        /// <summary>
        /// Reads the alternate count.  <see cref="IAlternateServiceStrategy.ReadAlternateCount"/>
        /// </summary>
        /// <returns>The count of all of the alternates in the estimate.</returns>
        public int ReadAlternateCount()
        {
            return UseStrategy(strategy => strategy.ReadAlternateCount());
        }

        /// <summary>
        /// Reads the alternate status count. <see cref="IAlternateServiceStrategy.ReadAlternateStatusCount"/> 
        /// </summary>
        /// <returns> The count of all of the alternate statuses in the estimate.</returns>
        public int ReadAlternateStatusCount()
        {
            return UseStrategy(strategy => strategy.ReadAlternateStatusCount());
        }

        /// <summary>
        /// Reads the alternate by id. <see cref="IAlternateServiceStrategy.ReadAlternate" />
        /// </summary>
        /// <param name="alternateId">The alternate identifier.</param>
        /// <returns> AlternateEntity The alternate with the specified id, or null if not found.</returns>
        internal AlternateEntity ReadAlternateById(int alternateId)
        {
            // Returns null when no alternate has this id.
            return UseStrategy(strategy => strategy.ReadAlternate(alternateId));
        }

        /// <summary>
        /// Reads the alternate status by id. <see cref="IAlternateServiceStrategy.ReadAlternateStatus"/>
        /// </summary>
        /// <param name="alternateStatusId">The alternate status identifier.</param>
        /// <returns> AlternateStatusEntity</returns>
        internal AlternateStatusEntity ReadAlternateStatusById(int alternateStatusId)
        {
            return UseStrategy(strategy => strategy.ReadAlternateStatus(alternateStatusId));
        }

        /// <summary>
        /// Reads the estimate items referencing AlternateEntitys.
        /// </summary>
        /// <param name="entities">The entities.</param>
        /// <returns>IDictionary&lt;AlternateEntity, ISet&lt;EstimateItemEntity&gt;&gt;.</returns>
        internal IDictionary<AlternateEntity, ISet<EstimateItemEntity>> ReadEntitiesReferencingAlternates(IList<AlternateEntity> entities)
        {
            // The result maps each given alternate to the estimate items that reference it.
            return UseStrategy(strategy => strategy.ReadEntitiesReferencingAlternates(entities));
        }

        /// <summary>
        /// Reads the entities referencing alternate status.
        /// </summary>
        /// <param name="entities">The entities.</param>
        /// <returns>IDictionary&lt;AlternateStatusEntity, ISet&lt;AlternateEntity&gt;&gt;.</returns>
        internal IDictionary<AlternateStatusEntity, ISet<AlternateEntity>> ReadEntitiesReferencingAlternateStatuses(IList<AlternateStatusEntity> entities)
        {
            // The result maps each given status to the alternates that reference it.
            return UseStrategy(strategy => strategy.ReadEntitiesReferencingAlternateStatuses(entities));
        }

        /// <summary>
        /// Executes the given Func with service strategy created from ConnectionInfo based on this Service class instance.
        /// </summary>
        /// <param name="func">The Func to execute with created strategy.</param>
        /// <returns>Result of executing given Func with service strategy.</returns>
        private TResult UseStrategy<TResult>(System.Func<IAlternateServiceStrategy, TResult> func)
        {
            // The factory is disposed as soon as func returns. Func must therefore finish all its
            // work before returning: a deferred result would run against a disposed factory.
            using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                // The strategy always receives a non-null read cache along with this service's
                // ReadOptions.
                EntityReadCacheSet readCache = GetNonNullReadCache();
                IAlternateServiceStrategy strategy = serviceStrategyFactory.CreateAlternateServiceStrategy(ConnectionInfo, ReadOptions, readCache);
                return func(strategy);
            }
        }
    }
}
