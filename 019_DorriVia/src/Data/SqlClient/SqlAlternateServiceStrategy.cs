/*
 * Reads and writes alternates and alternate statuses through SQL Server stored procedures, turning
 * each data record into an entity with the Unchanged state. Collection reads sort by name.
 * Alternate reads then attach the related status and unit from the shared read cache, as far as
 * the read options ask. Reverse-reference lookups send the requested IDs as a table-valued
 * identity parameter and load the referencing rows through a second strategy from the factory.
 * They then group those rows under the caller's own entity instances. Two nested writer policies
 * map each entity type to its bulk and single-row insert, update and delete procedures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using DorriVia.Data.EntityValues;
using Sage.Linq;

namespace DorriVia.Data.SqlClient
{
  /// <summary>
  /// Shares the connection info, read options, read cache and SQL helper with its base strategy;
  /// every read passes the estimate ID parameter built by that helper.
  /// </summary>
  internal sealed class SqlAlternateServiceStrategy : SqlServiceStrategy,
    IAlternateServiceStrategy
  {
    internal SqlAlternateServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory,
      ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
      : base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
    {
    }

    public AlternateEntityCollection ReadAlternates()
    {
      // Alternates exist only for estimate connections, so any other connection type yields an
      // empty collection without querying.
      if(!(ConnectionInfo is EstimateConnectionInfo))
        return new AlternateEntityCollection();
      var parameters = new[] {Helper.CreateEstimateIdParameter()};
      var result = new AlternateEntityCollection();
      Helper.ReadMultipleFromStoredProcedure("[dbo].[est_Alternate_Select]", parameters, result, ReadAlternateEntity);
      // Compares with the current culture ignoring case, so "alpha" sorts before "Beta" even
      // though uppercase letters precede lowercase ones in ordinal order.
      result.ItemsList.Sort((x, y) => String.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
      // Runs after sorting and attaches the status and unit to every alternate in one pass over
      // the finished collection.
      ReadRelatedEntities(result);
      return result;
    }

    public AlternateStatusEntityCollection ReadAlternateStatuses()
    {
      // Unlike alternates, statuses are read without a connection-type check.
      var parameters = new[] {Helper.CreateEstimateIdParameter()};
      var result = new AlternateStatusEntityCollection();
      Helper.ReadMultipleFromStoredProcedure("[dbo].[est_AlternateStatus_Select]", parameters, result, ReadAlternateStatusEntity);
      result.ItemsList.Sort((x, y) => String.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
      return result;
    }

    public AlternateEntity ReadAlternate(int alternateId)
    {
      // IDs of 0 or below, or a non-estimate connection, return null without a database call.
      if(!(ConnectionInfo is EstimateConnectionInfo) || alternateId < 1)
        return null;
      var parameters = new[]
        {
          Helper.CreateEstimateIdParameter(),
          Helper.CreateParameter("AlternateId", alternateId)
        };
      AlternateEntity result = Helper.ReadSingleFromStoredProcedure("[dbo].[est_Alternate_SelectById]", parameters, ReadAlternateEntity);
      // Related entities are attached only when a row was found; the one-element array adapts the
      // single entity to the collection-based helper.
      if(result != null)
        ReadRelatedEntities(new[] { result });
      return result;
    }

    public AlternateStatusEntity ReadAlternateStatus(int alternateStatusId)
    {
      if(alternateStatusId < 1)
        return null;
      var parameters = new[]
        {
          Helper.CreateEstimateIdParameter(),
          Helper.CreateParameter("AlternateStatusId", alternateStatusId)
        };
      return Helper.ReadSingleFromStoredProcedure("[dbo].[est_AlternateStatus_SelectById]", parameters, ReadAlternateStatusEntity);
    }

    /// <summary>
    /// Reads a dictionary that maps from the specified alternate entities to the set of estimate items that reference them.
    /// </summary>
    /// <param name="entities">The alternate entities that the estimate items reference.</param>
    /// <returns>A dictionary that maps from the specified alternate entities to the set of estimate items that reference them.</returns>
    public IDictionary<AlternateEntity, ISet<EstimateItemEntity>> ReadEntitiesReferencingAlternates(IList<AlternateEntity> entities)
    {
      // Empty when the connection is not an estimate connection or no entities were passed.
      IEnumerable<EstimateItemEntity> estimateItems = ReadEntitiesReferencingAlternateSimple(entities);
      // Keys the caller's entities by Id so each item's alternate, a separately read instance, can
      // be matched back to the caller's object.
      Dictionary<int, AlternateEntity> entityByIdMap = entities.ToDictionarySetCapacity(e => e.Id);
      var results = new Dictionary<AlternateEntity, ISet<EstimateItemEntity>>(entities.Count);
      foreach(EstimateItemEntity item in estimateItems)
      {
        // Items without an alternate, or whose alternate Id was not requested, are skipped.
        // Alternates that no item references therefore get no key at all rather than an empty set.
        if(item.Alternate != null && entityByIdMap.TryGetValue(item.Alternate.Id, out AlternateEntity entity))
        {
          if(!results.TryGetValue(entity, out ISet<EstimateItemEntity> itemList))
          {
            itemList = new HashSet<EstimateItemEntity>();
            results.Add(entity, itemList);
          }
          // Swaps in the caller's instance. If two items reference alternate 7, both end up in
          // results[entity7] and both point at that same entity7 object.
          item.Alternate = entity;
          itemList.Add(item);
        }
      }
      return results;
    }

    /// <summary>
    /// Reads a dictionary that maps from the specified alternate status entities to the set of alternates that reference them.
    /// </summary>
    /// <param name="entities">The alternate status entities that the alternates reference.</param>
    /// <returns>A dictionary that maps from the specified alternate status entities to the set of alternates that reference them.</returns>
    public IDictionary<AlternateStatusEntity, ISet<AlternateEntity>> ReadEntitiesReferencingAlternateStatuses(IList<AlternateStatusEntity> entities)
    {
      // Same grouping as ReadEntitiesReferencingAlternates, one level up: statuses are matched to
      // the alternates that reference them.
      IEnumerable<AlternateEntity> alternates = ReadEntitiesReferencingAlternateStatusSimple(entities);
      Dictionary<int, AlternateStatusEntity> entityByIdMap = entities.ToDictionarySetCapacity(e => e.Id);
      var results = new Dictionary<AlternateStatusEntity, ISet<AlternateEntity>>(entities.Count);
      foreach(AlternateEntity alternate in alternates)
      {
        // Alternates without a status, or with a status Id not in the request, are left out of the
        // result.
        if(alternate.AlternateStatus != null && entityByIdMap.TryGetValue(alternate.AlternateStatus.Id, out AlternateStatusEntity entity))
        {
          if(!results.TryGetValue(entity, out ISet<AlternateEntity> alternateList))
          {
            alternateList = new HashSet<AlternateEntity>();
            results.Add(entity, alternateList);
          }
          // Rewires the alternate to the caller's status instance, so both sides of the result
          // share one object per Id.
          alternate.AlternateStatus = entity;
          alternateList.Add(alternate);
        }
      }
      return results;
    }

    public int ReadAlternateCount()
    {
      // Non-estimate connections report zero alternates without querying.
      if(!(ConnectionInfo is EstimateConnectionInfo))
        return 0;
      return Helper.ReadEntityCount("Alternate");
    }

    public int ReadAlternateStatusCount()
    {
      // Counted for any connection type, matching ReadAlternateStatuses.
      return Helper.ReadEntityCount("AlternateStatus");
    }

    private AlternateEntity ReadAlternateEntity(IDataRecord reader)
    {
      // The cast relies on callers having checked for an estimate connection; any other connection
      // type would throw InvalidCastException here.
      return new AlternateEntity(AlternateValues.EstimateDBRead(reader), EntityState.Unchanged)
        {
          ConnectionInfo = (EstimateConnectionInfo)ConnectionInfo,
          ReadOptions = ReadOptions
        };
    }

    private AlternateStatusEntity ReadAlternateStatusEntity(IDataRecord reader)
    {
      // Keeps the connection info as is, since statuses can be read over any connection type.
      return new AlternateStatusEntity(AlternateStatusValues.EstimateDBRead(reader), EntityState.Unchanged)
        {
          ConnectionInfo = ConnectionInfo,
          ReadOptions = ReadOptions
        };
    }

    private void ReadRelatedEntities(ICollection<AlternateEntity> entities)
    {
      // Empty input returns before the read options are consulted.
      if(!entities.Any())
        return;
      // Each alternate's status is resolved through the shared read cache by its
      // AlternateStatusId; the factory is passed along with the Id.
      if(AlternateEntity.ShouldReadWithAlternateStatus(ReadOptions))
      {
        foreach(AlternateEntity alt in entities)
          alt.AlternateStatus = ReadCache.AlternateStatusCache.Resolve(ServiceStrategyFactory, alt.AlternateStatusId);
      }
      // Units are resolved by name, not by Id, through a separate cache in the same read cache
      // set.
      if(AlternateEntity.ShouldReadWithUnit(ReadOptions))
      {
        foreach(AlternateEntity alt in entities)
          alt.Unit = ReadCache.UnitByNameCache.Resolve(ServiceStrategyFactory, alt.UnitName);
      }
    }

    private IEnumerable<EstimateItemEntity> ReadEntitiesReferencingAlternateSimple(ICollection<AlternateEntity> entities)
    {
      if(!(ConnectionInfo is EstimateConnectionInfo) || !entities.Any())
        return Array.Empty<EstimateItemEntity>();
      const string spName = "[dbo].[est_Alternate_SelectReferencedByIdentitiesTable]";
      // When ReadOptions is non-null, ReadWithType is called on that same object this strategy
      // holds, not on a copy.
      var readOptions = ReadOptions ?? new EntityReadOptions();
      readOptions.ReadWithType(typeof(AlternateEntity));
      // The cast to the SQL estimate item strategy gives access to ReadItems with a custom
      // procedure; the new strategy shares this connection and read cache.
      var strategy = (SqlEstimateItemServiceStrategy)ServiceStrategyFactory.CreateEstimateItemServiceStrategy((EstimateConnectionInfo)ConnectionInfo, readOptions, ReadCache);
      // The SortedSet drops duplicate IDs and orders them. For example, IDs 5, 2, 5 are sent as 2,
      // 5.
      var ids = new SortedSet<int>(entities.Select(e => e.Id));
      return UseIdentityTableParameter(ids, idsParameter =>
        {
          var parameters = new[] {idsParameter, Helper.CreateEstimateIdParameter()};
          // ToList reads every row inside the callback, while the identity parameter is still in
          // use.
          return strategy.ReadItems(spName, parameters).Cast<EstimateItemEntity>().ToList();
        });
    }

    private IEnumerable<AlternateEntity> ReadEntitiesReferencingAlternateStatusSimple(ICollection<AlternateStatusEntity> entities)
    {
      if(!(ConnectionInfo is EstimateConnectionInfo) || !entities.Any())
        return Array.Empty<AlternateEntity>();
      const string spName = "[dbo].[est_AlternateStatus_SelectReferencedByIdentitiesTable]";
      var readOptions = ReadOptions ?? new EntityReadOptions();
      readOptions.ReadWithType(typeof(AlternateStatusEntity));
      // A second alternate strategy is built with the adjusted options. Its helper runs the query
      // and its ReadRelatedEntities attaches related entities under those options. The row
      // delegate on the next lines is still this instance's ReadAlternateEntity, so new entities
      // carry this instance's connection and ReadOptions.
      var strategy = (SqlAlternateServiceStrategy)ServiceStrategyFactory.CreateAlternateServiceStrategy((EstimateConnectionInfo)ConnectionInfo, readOptions, ReadCache);
      var ids = new SortedSet<int>(entities.Select(e => e.Id));
      return UseIdentityTableParameter(ids, idsParameter =>
        {
          var parameters = new[] {idsParameter, Helper.CreateEstimateIdParameter()};
          var result = new AlternateEntityCollection();
          strategy.Helper.ReadMultipleFromStoredProcedure(spName, parameters, result, ReadAlternateEntity);
          // Sorted by name in the same way as ReadAlternates, before related entities are
          // attached.
          result.ItemsList.Sort((x, y) => String.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
          strategy.ReadRelatedEntities(result);
          return result;
        });
    }

    #region AlternateEntityWriterPolicy Class

    /// <summary>
    /// Writes alternates to the estimate database only, through bulk table-valued procedures or
    /// single-row calls.
    /// </summary>
    internal sealed class AlternateEntityWriterPolicy : SqlEntityWriterPolicy<AlternateEntity>
    {
      public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
      {
        // The standard-database columns and row builder are passed as null, so only
        // estimate-database rows are built. The last delegate stores each generated Id back on its
        // entity.
        InsertOrUpdateEntities(context,
                               helper,
                               transaction,
                               entitiesInfo,
                               "[dbo].[est_Alternate_BulkUpdate]",
                               "[dbo].[est_Alternate_BulkInsert]",
                               AlternateValues.EstimateDBCreateTableValuedParameterColumns,
                               null,
                               (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                               null,
                               (entity, id) => entity.Id = id,
                               20,
                               DefaultMaximumInsertOrUpdateBatchSize);
      }

      public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
      {
        // Bulk deletes identify each row by the entity's Id.
        DeleteEntities(
          helper,
          transaction,
          entitiesInfo,
          e => e.Id,
          "[dbo].[est_Alternate_BulkDelete]",
          5,
          DefaultMaximumInsertOrUpdateBatchSize);
      }

      internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, AlternateEntity entity)
      {
        // Single-row writes use the "Alternate" entity name and only estimate-database parameters.
        InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "Alternate", entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
      }

      protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, AlternateEntity entity)
      {
        if(helper == null)
          throw new ArgumentNullException(nameof(helper));
        if(entity == null)
          throw new ArgumentNullException(nameof(entity));
        // Entities with an Id of 0 or less are skipped silently instead of calling the delete
        // procedure.
        if(entity.Id <= 0)
          return;
        var parameters = new[]
          {
            helper.CreateEstimateIdParameter(),
            helper.CreateParameter("AlternateId", entity.Id)
          };
        helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_Alternate_Delete]", parameters);
      }
    }

    #endregion

    #region AlternateStatusEntityWriterPolicy Class

    /// <summary>
    /// Unlike the alternate policy, this one supplies column sets and row builders for both the
    /// estimate and standard databases.
    /// </summary>
    internal sealed class AlternateStatusEntityWriterPolicy : SqlEntityWriterPolicy<AlternateStatusEntity>
    {
      public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
      {
        InsertOrUpdateEntities(context,
                               helper,
                               transaction,
                               entitiesInfo,
                               "[dbo].[est_AlternateStatus_BulkUpdate]",
                               "[dbo].[est_AlternateStatus_BulkInsert]",
                               AlternateStatusValues.EstimateDBCreateTableValuedParameterColumns,
                               AlternateStatusValues.StandardDBCreateTableValuedParameterColumns,
                               (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                               (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                               (entity, id) => entity.Id = id,
                               20,
                               DefaultMaximumInsertOrUpdateBatchSize);
      }

      public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
      {
        DeleteEntities(
          helper,
          transaction,
          entitiesInfo,
          e => e.Id,
          "[dbo].[est_AlternateStatus_BulkDelete]",
          5,
          DefaultMaximumInsertOrUpdateBatchSize);
      }

      internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, AlternateStatusEntity entity)
      {
        // Both estimate and standard parameter builders are passed, mirroring the bulk path above.
        InsertOrUpdate(context,
                       helper,
                       transaction,
                       id => entity.Id = id,
                       entity,
                       "AlternateStatus",
                       entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                       entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
      }

      protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, AlternateStatusEntity entity)
      {
        if(helper == null)
          throw new ArgumentNullException(nameof(helper));
        if(entity == null)
          throw new ArgumentNullException(nameof(entity));
        // An Id of 0 or less skips the delete silently, as in the alternate policy.
        if(entity.Id <= 0)
          return;
        var parameters = new[]
          {
            helper.CreateEstimateIdParameter(),
            helper.CreateParameter("AlternateStatusId", entity.Id)
          };
        helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_AlternateStatus_Delete]", parameters);
      }
    }

    #endregion
  }
}
