/*
 * Reads and writes unit records in SQL Server through a shared helper, switching between
 * estimate-scoped and standard-database column layouts and queries according to the connection
 * info type. Instance reads build a command or call a stored procedure, then map each row through
 * ReadEntity. The static methods read units across many estimates in an estimate database and
 * attach connection info to each row. The nested writer policy sends inserts, updates and deletes
 * in batches through table-valued parameters, with a separate insert path for multi-estimate
 * databases.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data.SqlClient
{
  internal sealed class SqlUnitServiceStrategy : SqlServiceStrategy, IUnitServiceStrategy
  {
    internal SqlUnitServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache) : base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
    {
    }

    public UnitEntityCollection ReadUnits()
    {
      UnitEntityCollection entities = new UnitEntityCollection();
      // An estimate-scoped connection filters both the count and the select procedure by
      // @EstimateId. Otherwise every unit is counted and selected. The batch runs the count first
      // so the helper can set the collection's capacity before the rows arrive.
      bool isEstimate = ConnectionInfo is EstimateConnectionInfo;
      string queryText = isEstimate ? "SELECT COUNT(*) FROM [dbo].[Unit] WHERE [EstimateId] = @EstimateId" : "SELECT COUNT(*) FROM [dbo].[Unit]";
      queryText += ";";
      queryText += "EXECUTE [dbo].[est_Unit_Select] ";
      if (isEstimate)
      {
        queryText += "@EstimateId = @EstimateId";
      }
      queryText += ";";
      // The estimate id parameter is added in both cases, even though the unfiltered text never
      // references it.
      var parameters = new DbParameter[] { Helper.CreateEstimateIdParameter() };
      Helper.ReadMultipleFromCommandTextWithCount(queryText, parameters, entities, capacity => entities.Capacity = capacity, ReadEntity);
      // Names are sorted after reading, case-insensitively in the current culture, so the result
      // order does not depend on the procedure's output order.
      entities.ItemsList.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
      return entities;
    }

    public UnitEntity ReadUnit(string unitName)
    {
      // A null or empty name returns null without touching the database.
      if (string.IsNullOrEmpty(unitName))
      {
        return null;
      }
      var parameters = new DbParameter[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter("Name", unitName, 8) };
      return Helper.ReadSingleFromStoredProcedure("[dbo].[est_Unit_SelectByName]", parameters, ReadEntity);
    }

    public UnitEntity ReadUnitById(int unitId)
    {
      // Ids of 0 or below return null without a query.
      if (unitId < 1)
      {
        return null;
      }
      var parameters = new DbParameter[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter("UnitId", unitId) };
      return Helper.ReadSingleFromStoredProcedure("[dbo].[est_Unit_SelectById]", parameters, ReadEntity);
    }

    public ISet<UnitEntity> ReadReferencedUnits(IList<UnitEntity> entities)
    {
      // An empty list returns an empty set without a query. A null list would throw when Count is
      // read.
      if (entities.Count == 0)
      {
        return new HashSet<UnitEntity>();
      }
      var referencedIds = new HashSet<int>();
      // The SortedSet removes duplicate ids, so entities with ids 5, 3 and 5 send only {3, 5} in
      // the table parameter.
      var usedUnitIds = new SortedSet<int>(entities.Select(e => e.Id));
      UseIdentityTableParameter(usedUnitIds, idsParameter =>
      {
        var parameters = new DbParameter[] { idsParameter, Helper.CreateEstimateIdParameter() };
        // The procedure returns the referenced ids in its first column. The callback's 0 only
        // satisfies the delegate's return type and is discarded.
        Helper.ReadMultipleFromStoredProcedure("[dbo].[est_Unit_SelectReferencedByIdentitiesTable]", parameters, referencedIds, reader => reader.GetInt32(0));
        return 0;
      });
      HashSet<UnitEntity> referencedUnits = new HashSet<UnitEntity>();
      // The caller's own instances are returned, matched by Id against the ids the procedure
      // reported.
      foreach (UnitEntity entity in entities)
      {
        if (referencedIds.Contains(entity.Id))
        {
          referencedUnits.Add(entity);
        }
      }
      return referencedUnits;
    }

    public int ReadUnitCount()
    {
      return Helper.ReadEntityCount("Unit");
    }

    internal static IList<UnitEntity> ReadUnitsFromAllEstimates(EstimateDBConnectionInfo estimateDBConnectionInfo)
    {
      // Passing null parameters reads units from every estimate without a filter.
      return ReadUnitsMultiEstimate(estimateDBConnectionInfo, "[dbo].[est_Unit_SELECT_AllEstimates]", null);
    }

    internal static IList<UnitEntity> ReadUnitsFromEstimates(EstimateDBConnectionInfo estimateDBConnectionInfo, ISet<int> estimateIds)
    {
      var helper = new SqlCrudHelper(estimateDBConnectionInfo);
      // The list built inside the callback is returned to the caller through
      // UseIdentityTableParameter.
      return helper.UseIdentityTableParameter(estimateIds, parameter => ReadUnitsMultiEstimate(estimateDBConnectionInfo, "[dbo].[est_Unit_SelectByEstimateIds]", new DbParameter[] { parameter }));
    }

    private static IList<UnitEntity> ReadUnitsMultiEstimate(EstimateDBConnectionInfo estimateDBConnectionInfo, string storedProcedureName, IEnumerable<DbParameter> parameters)
    {
      var helper = new SqlCrudHelper(estimateDBConnectionInfo);
      var entities = new List<UnitEntity>();
      helper.ReadMultipleFromStoredProcedure(storedProcedureName, parameters, entities, (reader, ordinalMap) =>
      {
        // Rows can come from different estimates, so connection info is built per row from the
        // reader and its ordinal map. Unlike ReadEntity, no ReadOptions are set here.
        EstimateConnectionInfo connectionInfo = ReadEstimateConnectionInfo(estimateDBConnectionInfo, reader, ordinalMap);
        return new UnitEntity(UnitValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = connectionInfo };
      });
      return entities;
    }

    private UnitEntity ReadEntity(IDataRecord reader)
    {
      // The column layout is chosen on each call from the connection info type, matching the query
      // that ReadUnits built.
      return new UnitEntity((ConnectionInfo is EstimateConnectionInfo) ? UnitValues.EstimateDBRead(reader) : UnitValues.StandardDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
    }

    internal sealed class UnitEntityWriterPolicy : SqlEntityWriterPolicy<UnitEntity>
    {
      public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
      {
        if (helper.ConnectionInfo is EstimateDBConnectionInfo)
        {
          // Estimate databases use only the multi-estimate insert procedure, with an empty string
          // passed as the second procedure name.
          InsertOrUpdateEntitiesMultiEstimate(context, helper, transaction, entitiesInfo, "[dbo].[est_Unit_MultiEstInsert]", string.Empty, UnitValues.MultiEstimateCreateTableValuedParameterColumns, (entity, rowId, estimateId, rows) => entity.CurrentValues.MultiEstimateAddTableValuedParameterRow(rowId, estimateId, rows), (entity, id) => entity.Id = id);
        }
        else
        {
          // When two or more entities have modified names, the batch bounds become 0 and
          // int.MaxValue. Otherwise they are 20 and the default maximum.
          var twoOrMoreNamesModified = TwoOrMoreNamesModified(entitiesInfo);
          var minimumInsertOrUpdateBatchSize = twoOrMoreNamesModified ? 0 : 20;
          var maximumInsertOrUpdateBatchSize = twoOrMoreNamesModified ? int.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;
          InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_Unit_BulkUpdate]", "[dbo].[est_Unit_BulkInsert]", UnitValues.EstimateDBCreateTableValuedParameterColumns, UnitValues.StandardDBCreateTableValuedParameterColumns, (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows), (entity, id) => entity.Id = id, minimumInsertOrUpdateBatchSize, maximumInsertOrUpdateBatchSize);
        }
      }

      public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
      {
        // Deletes are batched by Id with a minimum batch size of 5.
        DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_Unit_BulkDelete]", 5, DefaultMaximumInsertOrUpdateBatchSize);
      }

      internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, UnitEntity entity)
      {
        // A single entity is written using either the estimate or the standard parameter builder.
        InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "Unit", entity.CurrentValues.EstimateDBCreateInsertUpdateParameters, entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
      }

      protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, UnitEntity entity)
      {
        if (helper == null)
        {
          throw new ArgumentNullException("helper");
        }
        if (entity == null)
        {
          throw new ArgumentNullException("entity");
        }

        // An Id of 0 or below skips the delete call.
        if (entity.Id > 0)
        {
          var parameters = new DbParameter[] { helper.CreateEstimateIdParameter(), helper.CreateParameter("UnitId", entity.Id) };
          helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_Unit_Delete]", parameters);
        }
      }

      /// <summary>
      /// Counting stops at the second name-modified entity. Each Entity is cast to UnitEntity, so
      /// any other entity type throws InvalidCastException.
      /// </summary>
      private static bool TwoOrMoreNamesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
      {
        var count = 0;
        foreach (EntityWriteInfo entityInfo in entitiesInfo)
        {
          UnitEntity entity = (UnitEntity)entityInfo.Entity;
          if (entity.IsNameModified)
          {
            count++;
            if (count >= 2)
            {
              return true;
            }
          }
        }
        return false;
      }
    }
  }
}
