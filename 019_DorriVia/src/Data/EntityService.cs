using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Transactions;
using DorriVia.Resources;
 
namespace DorriVia.Data
{
    /// <summary>
    /// Provides read and write services for Data types;
    /// </summary>
    /// <remarks>
    /// The root exception type for all <see cref="EntityService"/>-derived classes is 
    /// <see cref="EntityServiceException"/>. Throughout the library, other exception
    /// types may also be thrown for more specific issues.
    /// </remarks>
    public abstract class EntityService
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityService"/> class.
        /// </summary>
        /// <param name="connectionInfo">A <see cref="ConnectionInfo"></see></param>
        internal EntityService(ConnectionInfo connectionInfo)
        {
            // Validation runs before the field is set, so a service never holds connection info
            // that failed the check.
            ValidationCache.Validate(connectionInfo);
            ConnectionInfo = connectionInfo;
        }

        #endregion

        #region Methods


        /// <summary>
        /// Gets the default <see cref="RetryInfo"/> that's applied when entity writes are retried due to
        /// database deadlocks.
        /// </summary>
        /// <remarks>The default value is a <see cref="RetryInfo"/> with: a maximum number of retries of 10;
        /// an initial retry delay of one second, each subsequent retry delay is multiplied by 1; and a
        /// maximum delay cap of three seconds. This results in about one retry per second.</remarks>
		public static RetryInfo DefaultDeadlockRetryInfo
        {
            get
            {
                // A new instance is built on every read, so a caller that changes the returned
                // object cannot alter the default for later reads.
                return new RetryInfo(
                    10,
                    TimeSpan.FromSeconds(1),
                    TimeSpan.FromSeconds(3),
                    1.0);
            }
        }


        /// <summary>
        /// Shared by every service in the process; a change through DeadlockRetryInfo affects
        /// writes on all connections at once.
        /// </summary>
        static RetryInfo deadlockRetryInfo = DefaultDeadlockRetryInfo;

        /// <summary>
        /// Gets or sets the <see cref="RetryInfo"/> that's applied when entity writes are retried due to
        /// database deadlocks.
        /// </summary>
        /// <remarks>
        /// <para>This value applies to all entity services. Use this property to specify a custom retry
        /// behavior for writes that fail due to detected deadlocks occurring in the database. The default
        /// value is that provided by the static <see cref="DefaultDeadlockRetryInfo"/> property.
        /// To restore the default behavior, set this property to <c>null</c>; that is, <c><see
        /// cref="DeadlockRetryInfo"/> = <see langword="null"/></c></para>
        /// </remarks>
		public static RetryInfo DeadlockRetryInfo
		{
			get { return deadlockRetryInfo; }
			set
			{
				// Null maps back to a fresh default, so the getter never returns null and retry
				// code needs no null check.
				deadlockRetryInfo = value ?? DefaultDeadlockRetryInfo;
			}
		}

        /// <summary>
        /// Gets or sets the options that guide the service's behavior when reading entities.
        /// </summary>
        public EntityReadOptions ReadOptions
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the connection information object that's associated with the service.
        /// </summary>
        internal ConnectionInfo ConnectionInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the entity read cache that the service is associated with
        /// when it reads entities.
        /// </summary>
        internal EntityReadCacheSet ReadCache
        {
            get;
            set;
        }

        /// <summary>
        /// Creates a new Entity or updates an existing Entity in the the Estimate Database. In the parameter is
        /// null, no action will be taken.
        /// </summary>
        /// <param name="entity">An Entity with correct values that will be written to the Database or ignored if entity populate is false.</param>
        /// <exception cref="ValidationException">Thrown when the supplied entity is empty or null, or it failed validation.</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when a local or distributed non-empty transaction is in effect.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when the <paramref name="entity"/> parameter is <c>null</c>.</exception>
        /// <exception cref="EntityServiceException">Thrown when the connection information is not valid.</exception>
        /// <exception cref="InvalidOperationException">
        ///   Thrown if a <see cref="TransactionScope"/> is in effect or if the underlying <see
        ///   cref="EntityService"/> is a <see cref="CustomEngineEntityService"/>, which disallows entity
        ///   writes.</exception>
        public void WriteEntity(Entity entity)
        {
            // The factory is created and disposed per call, so no strategy or its resources
            // outlive a single write.
            using (var strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                var strategy = CreateEntityStrategy(strategyFactory);
                strategy.WriteEntity(entity);
            }
        }

        /// <summary>
        /// Creates a new Entity or updates an existing Entity in the the Estimate Database. In the parameter is
        /// null, no action will be taken.
        /// </summary>
        /// <param name="entities">A collection of Entities with correct values that will be written to the Database or ignored if entity populate is false.</param>
        /// <exception cref="ValidationException">Thrown when the supplied entity is empty or null, or it failed validation.</exception>
        /// <exception cref="InvalidOperationException">
        ///   Thrown if a <see cref="TransactionScope"/> is in effect or if the underlying <see
        ///   cref="EntityService"/> is a <see cref="CustomEngineEntityService"/>, which disallows entity
        ///   writes.</exception>
        public void WriteEntities<TEntity>(IEnumerable<TEntity> entities)
            where TEntity : Entity
        {
            // The sequence is materialized once here, so a lazy query is enumerated a single time
            // before the strategy sees it; a null sequence is passed on as null rather than
            // rejected.
            var entityArray = entities == null ? null : entities.ToArray();
            using (var strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                var strategy = CreateEntityStrategy(strategyFactory);
                strategy.WriteEntities(entityArray);
            }
        }

        /// <summary>
        /// Creates a new Entity or updates an existing Entity in the the Estimate Database. In the parameter is
        /// null, no action will be taken.
        /// </summary>
        /// <param name="entities">A collection of Entities with correct values that will be written to the Database or ignored if entity populate is false.</param>
        /// <exception cref="ValidationException">Thrown when the supplied entity is empty or null, or it failed validation.</exception>
        /// <exception cref="InvalidOperationException">
        ///   Thrown if a <see cref="TransactionScope"/> is in effect or if the underlying <see
        ///   cref="EntityService"/> is a <see cref="CustomEngineEntityService"/>, which disallows entity
        ///   writes.</exception>
        public void WriteEntities<TEntity>(IList<TEntity> entities)
            where TEntity : Entity
        {
            // This overload takes the list as given with no copy, so changes to it made during the
            // write are visible to the strategy.
            using (var strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                var strategy = CreateEntityStrategy(strategyFactory);
                strategy.WriteEntities(entities);
            }
        }

        /// <summary>
        /// Replaces the only reference to <paramref name="oldEntity"/> with one to <paramref
        /// name="newEntity"/> within the specified <paramref name="entities"/> collection.
        /// </summary>
        /// <param name="entities">The collection of entities that contains the reference to <paramref
        /// name="oldEntity"/>. Any references to <paramref name="oldEntity"/> within this collection are
        /// replaced by references to <paramref name="newEntity"/>; all references are restored to their
        /// original values after the transform until the entity collection goes out of scope. It is the
        /// caller's responsibility to ensure there are no other references to <paramref name="oldEntity"/>
        /// within this collection.</param>
        /// <param name="oldEntity">The entity that will be replaced by <paramref name="newEntity"/>.</param>
        /// <param name="newEntity">The entity that will replace <paramref name="oldEntity"/>.</param>
        /// <exception cref="ArgumentException">
        ///   Thrown if any element of <paramref name="entities"/> is circular - that is, if it references
        ///   itself either directly or through other entities that it references.</exception>
        /// <exception cref="ArgumentNullException">
        ///   Thrown if the <paramref name="entities"/> or <paramref name="oldEntity"/> argument is <c>null</c>.</exception>
        internal static void ReplaceEntity(IList<Entity> entities, Entity oldEntity, Entity newEntity)
        {
            // Checked here because a null dictionary key would otherwise fail inside the
            // dictionary initializer with a less specific exception.
            if (oldEntity == null)
            {
                throw new ArgumentNullException("oldEntity");
            }

            // A single-entry map lets this reuse the bulk replacement path; newEntity may be null,
            // which then replaces the reference with null.
            ReplaceEntities(
                entities,
                new Dictionary<Entity, Entity>() { { oldEntity, newEntity } });
        }

        /// <summary>
        /// Replaces the references to entities within <paramref name="entities"/> in the key position of
        /// the specified <paramref name="oldToNewEntityMap"/> dictionary with references to the
        /// corresponding entities in the value position of the dictionary.
        /// </summary>
        /// <param name="entities">The collection of entities that contains the references to the entities
        /// keyed by <paramref name="oldToNewEntityMap"/>. Any references to these entities within this
        /// collection are replaced by references to their corresponding values within <paramref
        /// name="oldToNewEntityMap"/>; all references are restored to their original values after the
        /// transform until the entity collection goes out of scope. It is the caller's responsibility to
        /// ensure there are no other references to these entities within this collection.</param>
        /// <param name="oldToNewEntityMap">A mapping of entities to replace to their substitutes.</param>
        /// <exception cref="ArgumentException">
        ///   Thrown if any element of <paramref name="entities"/> is circular - that is, if it references
        ///   itself either directly or through other entities that it references.</exception>
        /// <exception cref="ArgumentNullException">
        ///   Thrown if the <paramref name="entities"/> or <paramref name="oldToNewEntityMap"/> argument is
        ///   <c>null</c>.</exception>
        internal static void ReplaceEntities(
            IList<Entity> entities, IDictionary<Entity, Entity> oldToNewEntityMap)
        {
            // The visitor swaps each visited reference whose old entity is a key in the map;
            // references not in the map are left as they are.
            var visitor = new EntityVisitor(context =>
            {
                Entity newEntity;
                // Lookup uses the dictionary's own comparer, so which entities count as a match
                // depends on how the caller built the map.
                if (oldToNewEntityMap.TryGetValue(context.Current, out newEntity))
                {
                    context.Current = newEntity;
                }
            });

            visitor.VisitEntities(entities);
        }

        #endregion

        #region Exception helpers

        // Creates the exception that reports a connection info type that the service doesn't accept.
        internal static Exception CreateInvalidConnectionInfoTypeForServiceException(ConnectionInfo connectionInfo)
        {
            // The message names the actual connection info type, for example a format with one
            // placeholder filled with the runtime type name.
            var expectedTypeFormat = Resources.Strings.InvalidConnectionTypeForServiceMsg;
            var actualTypeName = connectionInfo.GetType().Name;
            return new ArgumentException(
                string.Format(CultureInfo.CurrentCulture, expectedTypeFormat, actualTypeName));
        }

        #endregion

        #region Protected members

		/// <summary>
        /// Adds a collection of entities to this instance of an entity service.
        /// </summary>
        /// <param name="container">A <see cref="IEntityContainer"></see></param>
        /// <exception cref="ValidationException">Thrown when an entity in the container is empty or null, 
        /// or it failed validation.</exception>
        internal void WriteEntityContainer(IEntityContainer container)
        {
            // The container is handed whole to the strategy so all its entities go through one
            // write call under one factory.
            using (var strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                var strategy = CreateEntityStrategy(strategyFactory);
                strategy.WriteEntities(container);
            }
        }

        /// <summary>
        /// Uses the entity strategy associated with this service and executes the specified function.
        /// </summary>
        /// <typeparam name="TResult">The type of result that will be returned by the function.</typeparam>
        /// <param name="func">The function that will be executed.</param>
        /// <returns>The result of executing the specified function.</returns>
        internal TResult UseEntityStrategy<TResult>(Func<IEntityServiceStrategy, TResult> func)
        {
            // The strategy is only valid inside the using block; the function must not keep it or
            // return anything that uses it after disposal.
            using (var strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                var strategy = CreateEntityStrategy(strategyFactory);
                return func(strategy);
            }
        }

        /// <summary>
        /// Uses the entity strategy associated with this service and executes the specified action.
        /// </summary>
        /// <param name="action">The action that will be executed.</param>
        internal void UseEntityStrategy(Action<IEntityServiceStrategy> action)
        {
            // Same lifetime rule as the function overload: the strategy must not escape the
            // action.
            using (var strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                var strategy = CreateEntityStrategy(strategyFactory);
                action(strategy);
            }
        }

        /// <summary>
        /// Gets a non-null <see cref="EntityReadCacheSet"/> that the service should use to perform reads.
        /// </summary>
        /// <returns>A non-null <see cref="EntityReadCacheSet"/> that the service should use to perform
        /// reads.</returns>
        internal EntityReadCacheSet GetNonNullReadCache()
        {
            // Read once into a local so a concurrent change to ReadCache cannot switch the cache
            // between the null check and the return.
            var cache = ReadCache;
            if (cache == null)
            {
                // A cache built here is not stored back, so each call without an assigned
                // ReadCache gets a fresh cache and reads share nothing between calls.
                cache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
            }

            return cache;
        }

        #endregion

        #region Private members

        /// <summary>
        /// The checks run in a fixed order and the first matching connection info type wins; a type
        /// derived from two of these checked bases would take the earlier branch.
        /// </summary>
        private IEntityServiceStrategy CreateEntityStrategy(IServiceStrategyFactory serviceStrategyFactory)
        {
            // The cache is resolved before the type checks so every strategy kind receives a
            // non-null cache.
            var readCache = GetNonNullReadCache();
            var estimateConnectionInfo = ConnectionInfo as EstimateConnectionInfo;
            if (estimateConnectionInfo != null)
            {
                return serviceStrategyFactory.CreateEstimateServiceStrategy(
                   estimateConnectionInfo, ReadOptions, readCache);
            }

            var standardConnectionInfo = ConnectionInfo as StandardDBConnectionInfo;
            if (standardConnectionInfo != null)
            {
                return serviceStrategyFactory.CreateStandardDBServiceStrategy(
                   standardConnectionInfo, ReadOptions, readCache);
            }

            var addressBookConnectionInfo = ConnectionInfo as AddressBookDBConnectionInfo;
            if (addressBookConnectionInfo != null)
            {
                return serviceStrategyFactory.CreateAddressBookDBServiceStrategy(
                   addressBookConnectionInfo, ReadOptions, readCache);
            }

            var estimateDbConnectionInfo = ConnectionInfo as EstimateDBConnectionInfo;
            if (estimateDbConnectionInfo != null)
            {
                return serviceStrategyFactory.CreateSecurityServiceStrategy(
                   estimateDbConnectionInfo, ReadOptions, readCache);
            }

            // Reaching here means a connection info type passed validation but has no strategy
            // branch; a new connection type needs a branch added above.
            Debug.Assert(false, "Unrecognized entity service connection info type.");
            throw new InvalidOperationException();
        }

        #endregion
    }
}
