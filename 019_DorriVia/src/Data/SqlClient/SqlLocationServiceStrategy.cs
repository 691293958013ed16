/*
 * Reads and writes the location records of one estimate in SQL Server. Every query goes through
 * the inherited Helper with the estimate id parameter. Each row read becomes an unchanged
 * LocationEntity that carries this strategy's connection info and read options. To find which
 * estimate items refer to given locations, the work is handed to an estimate-item strategy built
 * from the shared factory and read cache, and the results are then relinked to the caller's
 * location objects. The nested writer policy picks batch settings for bulk insert and update based
 * on how many names changed, and deletes by id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using Sage.Linq;

namespace DorriVia.Data.SqlClient {
	internal sealed class SqlLocationServiceStrategy : SqlServiceStrategy, ILocationServiceStrategy {
		#region Constructor

		internal SqlLocationServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache) :
			base(serviceStrategyFactory, connectionInfo, readOptions, readCache) {
		}

		internal new EstimateConnectionInfo ConnectionInfo => (EstimateConnectionInfo)base.ConnectionInfo;
		#endregion Constructor

		#region Public Methods

		public LocationEntityCollection ReadLocations() {
			DbParameter[] parameters = new DbParameter[] { Helper.CreateEstimateIdParameter() };
			LocationEntityCollection locations = new LocationEntityCollection();
			Helper.ReadMultipleFromStoredProcedure("[dbo].[est_Location_Select]", parameters, locations, ReadEntity);
			// The rows are sorted in memory after the read, by name, ignoring case, using the
			// current culture, so the order can differ between cultures.
			locations.ItemsList.Sort((x, y) => String.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
			return locations;
		}

		public LocationEntity ReadLocation(string locationName) {
			// A null or empty name returns null without running a query.
			if (String.IsNullOrEmpty(locationName)) {
				return null;
			}
			DbParameter[] parameters = new DbParameter[] {
				Helper.CreateEstimateIdParameter(),
				Helper.CreateParameter("Name", locationName, 50)
			};
			return Helper.ReadSingleFromCommandText(
@"
SELECT
    [LocationId],
    [Name]
FROM
    [dbo].[Location]
WHERE
    [EstimateId] = @EstimateId
    AND [Name] = @Name  ORDER BY  [Name]", parameters, ReadEntity);
		}

		/// <summary>
		/// Only locations with at least one referring item appear as keys, so a location nothing
		/// refers to is absent rather than mapped to an empty set. Items whose Location is null, or
		/// whose id is not among the given entities, are dropped.
		/// </summary>
		public IDictionary<LocationEntity, ISet<EstimateItemEntity>> ReadEntitiesReferencingLocations(IList<LocationEntity> entities) {
			IEnumerable<EstimateItemEntity> referrers = ReadEntitiesReferencingLocationSimple(entities);
			Dictionary<int, LocationEntity> referees = entities.ToDictionarySetCapacity(e => e.Id);
			var entityReferrers = new Dictionary<LocationEntity, ISet<EstimateItemEntity>>(entities.Count);
			foreach (EstimateItemEntity referrer in referrers) {
				LocationEntity key;
				if (referrer.Location != null && referees.TryGetValue(referrer.Location.Id, out key)) {
					ISet<EstimateItemEntity> refs;
					if (!entityReferrers.TryGetValue(key, out refs)) {
						refs = new HashSet<EstimateItemEntity>();
						entityReferrers.Add(key, refs);
					}
					// The item's Location is replaced with the caller's instance. For example, an
					// item read with a Location of Id 7 ends up pointing at the same object as the
					// dictionary key with Id 7.
					referrer.Location = key;
					refs.Add(referrer);
				}
			}
			return entityReferrers;
		}

		public int ReadLocationCount() {
			return Helper.ReadEntityCount(
@"Location"
			);
		}

		#endregion Public Methods

		#region Private Methods

		private LocationEntity ReadEntity(IDataRecord reader) {
			return new LocationEntity(EntityValues.LocationValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = this.ReadOptions };
		}

		/// <summary>
		/// An empty input returns an empty array and creates no item strategy.
		/// </summary>
		private IEnumerable<EstimateItemEntity> ReadEntitiesReferencingLocationSimple(ICollection<LocationEntity> entities) {
			if (entities.Count == 0) {
				return Array.Empty<EstimateItemEntity>();
			}
			// When ReadOptions is set, ReadWithType changes this strategy's own options object,
			// not a copy. A new object is created only when ReadOptions is null.
			EntityReadOptions readOptions = this.ReadOptions ?? new EntityReadOptions();
			readOptions.ReadWithType(typeof(LocationEntity));
			SqlEstimateItemServiceStrategy strategy = (SqlEstimateItemServiceStrategy)this.ServiceStrategyFactory.CreateEstimateItemServiceStrategy(ConnectionInfo, readOptions, ReadCache);
			// The SortedSet removes duplicate ids and orders them before they fill the identity
			// table parameter.
			SortedSet<int> ids = new SortedSet<int>(entities.Select(e => e.Id));
			return UseIdentityTableParameter(ids, idsParameter => {
				DbParameter[] parameters = new DbParameter[] { idsParameter, Helper.CreateEstimateIdParameter() };
				// ToList runs the read inside the callback, while the table parameter is still in
				// scope, rather than deferring it.
				return strategy.ReadItems("[dbo].[est_Location_SelectReferencedByIdentitiesTable]", parameters).Cast<EstimateItemEntity>().ToList();
			});
		}
		#endregion Private Methods

		#region Nested types

		#region LocationEntityWriterPolicy

		internal sealed class LocationEntityWriterPolicy : SqlEntityWriterPolicy<LocationEntity> {
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo) {
				bool twoOrMoreNamesModified = TwoOrMoreNamesModified(entitiesInfo);

				// If two or more names changed, the call uses ordinal 0 and an unlimited batch
				// size. Otherwise it uses ordinal 20 and the default batch size.
				int uniqueConstraintIndexOrdinal = twoOrMoreNamesModified ? 0 : 20;
				int maximumBatchSize = twoOrMoreNamesModified ? Int32.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_Location_BulkUpdate]", "[dbo].[est_Location_BulkInsert]", EntityValues.LocationValues.EstimateDBCreateTableValuedParameterColumns, EntityValues.LocationValues.EstimateDBCreateTableValuedParameterColumns, (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), (entity, id) => entity.Id = id, uniqueConstraintIndexOrdinal, maximumBatchSize);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo) {
				DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_Location_BulkDelete]", 5, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, LocationEntity entity) {
				InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "Location", entity.CurrentValues.EstimateDBCreateInsertUpdateParameters, null);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, LocationEntity entity) {
				if (helper == null) {
					throw new ArgumentNullException("helper");
				}
				if (entity == null) {
					throw new ArgumentNullException("entity");
				}
				// Entities with an Id of zero or less are skipped and no procedure runs.
				if (entity.Id > 0) {
					DbParameter[] parameters = new DbParameter[] {
						helper.CreateEstimateIdParameter(),
						helper.CreateParameter("LocationId", entity.Id)
					};
					helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_Location_Delete]", parameters);
				}
			}

			/// <summary>
			/// Counting stops at the second changed name. For example, in three entities where the
			/// first and third are renamed, it returns true on reaching the third.
			/// </summary>
			private static bool TwoOrMoreNamesModified(IEnumerable<EntityWriteInfo> entitiesInfo) {
				int numNamesModified = 0;
				foreach (EntityWriteInfo entityInfo in entitiesInfo) {
					LocationEntity entity = (LocationEntity)entityInfo.Entity;

					if (entity.IsNameModified) {
						++numNamesModified;

						if (numNamesModified >= 2) {
							return true;
						}
					}
				}

				return false;
			}
		}
		#endregion LocationEntityWriterPolicy
	}
	#endregion Nested types
}
