using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DorriVia.Data;
using Sage.Platform.EventLogging;

namespace DorriVia.Catalog
{
    /// <summary>
    /// Base for catalog services over one entity type; every read and write goes through the
    /// repository passed to the constructor.
    /// </summary>
    internal class CatalogServiceBase<TEntity> where TEntity : CatalogEntity
    {
        [SuppressMessage( "Microsoft.Design", "CA1805:DoNotInitializeUnnecessarily",
            Justification = "Explicity documents the initial value." )]
        private static bool hasRegisteredSettingsException = false;

        protected CatalogServiceBase( CatalogRepositoryBase<TEntity> repository )
        {
            Repository = repository ?? throw new ArgumentNullException( nameof( repository ) );
            // Checks the connection at construction so a bad catalog connection fails here rather
            // than on the first read or write.
            ValidationCache.Validate( Repository.ConnectionInfo );
        }

        /// <summary>
        /// Gets an object used to synchronize access to this service.
        /// </summary>
        protected object SyncRoot { get; } = new Object();

        /// <summary>
        /// Gets the repository of entities for this catalog service.
        /// </summary>
        protected CatalogRepositoryBase<TEntity> Repository { get; }

        /// <summary>
        /// Gets the <see cref="EstimateDBConnectionInfo"/> of the <see cref="Repository"/>.
        /// </summary>
        protected EstimateDBConnectionInfo ConnectionInfo => Repository.ConnectionInfo;

        /// <summary>
        /// Logs the exception to the event log once per process.
        /// </summary>
        /// <param name="exception">The exception to log.</param>
        protected static void LogSettingsException( Exception exception )
        {
            // The flag is static and shared by all services of the same entity type, and it is not
            // locked, so two threads may each log once.
            if (!hasRegisteredSettingsException)
            {
                EventLogger.LogException( "Sage Catalog", exception );
                hasRegisteredSettingsException = true;
            }
        }

        /// <summary>
        /// Reads from the catalog, and adds all entities to a collection.
        /// </summary>
        /// <param name="collection">The collection to which each entity will be added.</param>
        /// <remarks>
        /// The collection is first cleared of all items prior to adding the catalog entities.
        /// </remarks>
        protected void ReadEntities( IList<TEntity> collection )
        {
            if (collection == null) throw new ArgumentNullException( nameof( collection ) );
            // Clearing first makes the collection mirror the catalog exactly; an empty catalog
            // leaves it empty.
            collection.Clear();
            foreach (var entity in Repository.All()) { collection.Add( entity ); }
        }

        /// <summary>
        /// Writes the state-changing entities in the collection to the database, setting the state of each entity to
        /// <see cref="DorriVia.Data.EntityState.Unchanged"/>.
        /// </summary>
        /// <param name="collection">The collection of state-changing entities to write to the database.</param>
        protected void WriteEntities( IEnumerable<TEntity> collection )
        {
            if (collection == null) throw new ArgumentNullException( nameof( collection ) );
            // Unchanged entities are filtered out here, so the Refresh branch in
            // ProcessEntityState is reached only by direct callers.
            foreach (TEntity entity in collection.Where( e => e.EntityState != DorriVia.Data.EntityState.Unchanged ))
            {
                ProcessEntityState( entity );
            }
        }

        /// <summary>
        /// Writes the state of the <paramref name="entity"/> to the database or refreshes the entity from the database.
        /// </summary>
        /// <param name="entity">The entity to process.</param>
        protected void ProcessEntityState( TEntity entity )
        {
            // Any state not listed falls through with no database call but is still marked
            // unchanged.
            switch (entity.EntityState)
            {
                case DorriVia.Data.EntityState.AddPending:
                    Repository.Insert( entity );
                    break;

                case DorriVia.Data.EntityState.Modified:
                    Repository.Update( entity );
                    break;

                case DorriVia.Data.EntityState.DeletePending:
                    Repository.Delete( entity );
                    break;

                case DorriVia.Data.EntityState.Unchanged:
                    Repository.Refresh( entity );
                    break;
            }
            // Runs only if the repository call returned; when it throws, the entity keeps its
            // pending state and can be written again.
            entity.SetStateUnchanged();
        }
    }
}
