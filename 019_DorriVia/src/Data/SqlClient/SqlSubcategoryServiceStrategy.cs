/*
 * Reads and writes subcategory rows through SQL Server, for either an estimate connection (every
 * query filtered by EstimateId) or a standard database connection. Each read builds command text,
 * lets Helper map each row through ReadEntity, and then resolves units through the shared read
 * cache when the read options ask for them. ReadEntitiesReferencingSubcategories loads items and
 * addons through sibling strategies from the same factory and points their subcategory references
 * at the caller's instances. The nested writer policy picks batch sizes and stored procedures for
 * bulk and single-row inserts, updates and deletes.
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
  internal sealed class SqlSubcategoryServiceStrategy : SqlServiceStrategy, ISubcategoryServiceStrategy
  {
    internal SqlSubcategoryServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
      : base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
    {
    }


    public SubcategoryEntityCollection ReadSubcategories()
    {
      // The count query lets Helper size the collection before any rows arrive, and it is scoped
      // by EstimateId only on estimate connections.
      var selectCountCommand = 
        ConnectionInfo is EstimateConnectionInfo
          ? "SELECT COUNT(*) FROM [dbo].[Subcategory] WHERE [EstimateId] = @EstimateId"
          : "SELECT COUNT(*) FROM [dbo].[Subcategory]";
      // Both statements are joined into one batch, so each needs its terminator; the count result
      // set comes first, then the item rows.
      selectCountCommand += ";";

      var selectItemsCommand = "EXECUTE [dbo].[est_Subcategory_Select]";
      if (ConnectionInfo is EstimateConnectionInfo)
      {
        selectItemsCommand += " @EstimateId = @EstimateId";
      }
      selectItemsCommand += ";";

      // The EstimateId parameter is always supplied, but the standard-database command text never
      // references @EstimateId.
      var parameters = new DbParameter[]
      {
        Helper.CreateEstimateIdParameter()
      };

      var entities = new SubcategoryEntityCollection();
      Helper.ReadMultipleFromCommandTextWithCount(
        selectCountCommand + selectItemsCommand,
        parameters,
        entities,
        capacity =>
        {
        // Called with the count from the first result set, before the item rows are read.
        entities.Capacity = capacity;
      },
      ReadEntity);

      // Sorting happens here on the client by Name (current culture, case-insensitive), so the
      // final order does not depend on the order the procedure returns.
      entities.ItemsList.Sort(
        (x, y) =>
        {
          return String.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase);
      }
      );

      ReadRelatedEntities(entities);
      return entities;
    }


    public SubcategoryEntity ReadSubcategory(string subcategoryName)
    {
      // A null or empty name returns null without touching the database.
      if (string.IsNullOrEmpty(subcategoryName))
      {
        return null;
      }

      var commandText = ConnectionInfo is EstimateConnectionInfo
        ? @"
SELECT
    [SubcategoryId],
    [Description],
    [UnitName]
FROM
    [dbo].[Subcategory]
WHERE
    [EstimateId] = @EstimateId
    AND [Description] = @Description "
        : @"
SELECT
    [SubcategoryId],
    [Description],
    [UnitName]
FROM
    [dbo].[Subcategory]
WHERE
    [Description] = @Description ";

      // The Description parameter is declared with a size of 20.
      var parameters = new DbParameter[]
      {
        Helper.CreateEstimateIdParameter(),
        Helper.CreateParameter("Description", subcategoryName, 20)
      };

      var entity = Helper.ReadSingleFromCommandText(commandText, parameters, ReadEntity);
      // The single-entity overload returns early on null, so a missing row passes through as null.
      ReadRelatedEntities(entity);
      return entity;
    }


    public SubcategoryEntity ReadSubcategoryById(int subcategoryId)
    {
      // Ids of zero or below return null without a query.
      if (subcategoryId <= 0)
      {
        return null;
      }

      var commandText = ConnectionInfo is EstimateConnectionInfo
        ? @"
SELECT
    [SubcategoryId],
    [Description],
    [UnitName]
FROM
    [dbo].[Subcategory]
WHERE
    [EstimateId] = @EstimateId
    AND [SubcategoryId] = @SubcategoryId "
        : @"
SELECT
    [SubcategoryId],
    [Description],
    [UnitName]
FROM
    [dbo].[Subcategory]
WHERE
    [SubcategoryId] = @SubcategoryId ";

      var parameters = new DbParameter[]
      {
        Helper.CreateEstimateIdParameter(),
        Helper.CreateParameter("SubcategoryId", subcategoryId)
      };

      var entity = Helper.ReadSingleFromCommandText(commandText, parameters, ReadEntity);
      ReadRelatedEntities(entity);
      return entity;
    }


    public IDictionary<SubcategoryEntity, ISet<Entity>> ReadEntitiesReferencingSubcategories(IList<SubcategoryEntity> entities)
    {
      // An empty list returns an empty dictionary and makes no database calls.
      if (entities.Count == 0)
      {
        return new Dictionary<SubcategoryEntity, ISet<Entity>>();
      }

      // When ReadOptions is set, this mutates that same shared instance rather than a copy.
      var readOptions = ReadOptions ?? new EntityReadOptions();
      readOptions.ReadWithType(typeof(SubcategoryEntity));
      // The SortedSet removes duplicate ids before they go into the identity table parameter.
      var identities = new SortedSet<int>(entities.Select(e => e.Id));
      var relatedEntities = new List<Entity>(ReadItemEntitiesReferencingSubcategorySimple(identities, readOptions));
      relatedEntities.AddRange(ReadAddonEntitiesReferencingSubcategorySimple(identities, readOptions));

      // Replace subcategory reference in related entities with a reference to the subcategory entity with the same id.
      var sucategoryByIdDictionary = entities.ToDictionarySetCapacity(e => e.Id);
      var subcategoryDictionary = new Dictionary<SubcategoryEntity, ISet<Entity>>(entities.Count);
      // Each related entity is either an ItemEntity or is cast to AddonEntity; any other type
      // would make the cast throw.
      foreach (var subcategoryEntity in relatedEntities)
      {
        var itemEntity = subcategoryEntity as ItemEntity;
        if (itemEntity != null)
        {
          // An item can reference several subcategories. For example, with ids 3 and 7 requested
          // and an item whose categories point to 3, 3 and 7, the item ends up once in each set,
          // because the HashSet drops the repeat.
          foreach (var itemCostCategory in itemEntity.AllCategories)
          {
            SubcategoryEntity se;
            if (itemCostCategory.Subcategory != null && sucategoryByIdDictionary.TryGetValue(itemCostCategory.Subcategory.Id, out se))
            {
              ISet<Entity> itemEntitySet;
              if (!subcategoryDictionary.TryGetValue(se, out itemEntitySet))
              {
                itemEntitySet = new HashSet<Entity>();
                subcategoryDictionary.Add(se, itemEntitySet);
              }
              // Re-pointing the reference makes every matched item share the caller's subcategory
              // instance instead of a separately read copy.
              itemCostCategory.Subcategory = se;
              itemEntitySet.Add(itemEntity);
            }
          }
        }
        else
        {
          var addonEntity = (AddonEntity)subcategoryEntity;
          {
            SubcategoryEntity se;
            if (addonEntity.Subcategory != null && sucategoryByIdDictionary.TryGetValue(addonEntity.Subcategory.Id, out se))
            {
              ISet<Entity> itemEntitySet;
              if (!subcategoryDictionary.TryGetValue(se, out itemEntitySet))
              {
                itemEntitySet = new HashSet<Entity>();
                subcategoryDictionary.Add(se, itemEntitySet);
              }
              addonEntity.Subcategory = se;
              itemEntitySet.Add(addonEntity);
            }
          }
        }
      }
      // Only subcategories that at least one item or addon references appear as keys.
      return subcategoryDictionary;
    }


    public int ReadSubcategoryCount()
    {
      return Helper.ReadEntityCount("Subcategory");
    }


    private SubcategoryEntity ReadEntity(IDataRecord reader)
    {
      // The values reader depends on the connection kind. The entity starts as Unchanged and
      // carries this strategy's connection and read options.
      var resultValues =
        ConnectionInfo is EstimateConnectionInfo
          ? SubcategoryValues.EstimateDBRead(reader)
          : SubcategoryValues.StandardDBRead(reader);
      var resultEntity = new SubcategoryEntity(resultValues, EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
      return resultEntity;
    }


    private IEnumerable<Entity> ReadItemEntitiesReferencingSubcategorySimple(ISet<int> identities, EntityReadOptions readOptions)
    {
      SqlItemServiceStrategy sqlItemServiceStrategy;
      var estimateConnectionInfo = ConnectionInfo as EstimateConnectionInfo;
      if (estimateConnectionInfo != null)
      {
        // The item strategy shares this strategy's read cache. The cast exposes ReadItems, which
        // takes a procedure name and parameters.
        sqlItemServiceStrategy = (SqlItemServiceStrategy)ServiceStrategyFactory.CreateEstimateItemServiceStrategy(estimateConnectionInfo, readOptions, ReadCache);
      }
      else
      {
        sqlItemServiceStrategy = (SqlItemServiceStrategy)ServiceStrategyFactory.CreateStandardDBItemServiceStrategy((StandardDBConnectionInfo)ConnectionInfo, readOptions, ReadCache);
      }

      // The identities are packed into a table-valued parameter that is handed to the delegate,
      // whose result is returned.
      return UseIdentityTableParameter(identities, idsParameter =>
      {
        DbParameter[] parameters =
        {
          idsParameter,
          Helper.CreateEstimateIdParameter()
        };

        return sqlItemServiceStrategy.ReadItems("[dbo].[est_Subcategory_SelectItemsReferencedByIdentitiesTable]", parameters);
      });
    }


    private IEnumerable<Entity> ReadAddonEntitiesReferencingSubcategorySimple(ISet<int> identities, EntityReadOptions readOptions)
    {
      return UseIdentityTableParameter<IEnumerable<Entity>>(identities, idsParameter =>
      {
        DbParameter[] parameters =
        {
          idsParameter,
          Helper.CreateEstimateIdParameter()
        };
        var estimateConnectionInfo = ConnectionInfo as EstimateConnectionInfo;
        // Both connection kinds run the same procedure name; only the strategy that maps addon
        // rows differs.
        return estimateConnectionInfo != null
          ? ((SqlEstimateServiceStrategy)ServiceStrategyFactory.CreateEstimateServiceStrategy(estimateConnectionInfo, readOptions, ReadCache))
            .ReadAddonEntities("[dbo].[est_Subcategory_SelectAddonsReferencedByIdentitiesTable]", parameters) as IEnumerable<Entity>
          : ((SqlStandardDBServiceStrategy)ServiceStrategyFactory.CreateStandardDBServiceStrategy((StandardDBConnectionInfo)ConnectionInfo, readOptions, ReadCache))
            .ReadAddonEntities("[dbo].[est_Subcategory_SelectAddonsReferencedByIdentitiesTable]", parameters);
      });
    }


    private void ReadRelatedEntities(ICollection<SubcategoryEntity> entities)
    {
      // Units are looked up by name through the shared cache, and only when the read options
      // request them.
      if (SubcategoryEntity.ShouldReadWithUnit(ReadOptions))
      {
        var unitByNameCache = ReadCache.UnitByNameCache;
        foreach (var entity in entities)
        {
          entity.Unit = unitByNameCache.Resolve(ServiceStrategyFactory, entity.UnitName);
        }
      }
    }


    private void ReadRelatedEntities(SubcategoryEntity entity)
    {
      if (entity == null)
      {
        return;
      }

      if (SubcategoryEntity.ShouldReadWithUnit(ReadOptions))
      {
        entity.Unit = ReadCache.UnitByNameCache.Resolve(ServiceStrategyFactory, entity.UnitName);
      }
    }


    internal sealed class SubcategoryEntityWriterPolicy : SqlEntityWriterPolicy<SubcategoryEntity>
    {
      public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
      {
        // When two or more entities in this write have modified names, a minimum batch size of 0
        // and a maximum of int.MaxValue are passed instead of 20 and the default maximum.
        var namesModified = TwoOrMoreNamesModified(entitiesInfo);
        var minBatchSize = namesModified ? 0 : 20;
        var maxBatchSize = namesModified ? int.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;
        InsertOrUpdateEntities(
          context, helper, transaction, entitiesInfo,
          "[dbo].[est_Subcategory_BulkUpdate]",
          "[dbo].[est_Subcategory_BulkInsert]",
          SubcategoryValues.EstimateDBCreateTableValuedParameterColumns,
          SubcategoryValues.StandardDBCreateTableValuedParameterColumns,
          (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
          (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
          (entity, id) => entity.Id = id,
          minBatchSize,
          maxBatchSize);
      }


      public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
      {
        // Deletes are keyed by Id, and the batch bounds passed are 5 and the default maximum.
        DeleteEntities(
          helper, transaction, entitiesInfo,
          e => e.Id,
          "[dbo].[est_Subcategory_BulkDelete]",
          5, DefaultMaximumInsertOrUpdateBatchSize);
      }


      internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, SubcategoryEntity entity)
      {
        // The callback writes the generated id back onto the entity after the insert.
        InsertOrUpdate(
          context, helper, transaction,
          id => entity.Id = id,
          entity, "Subcategory",
          entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
          entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
      }


      protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, SubcategoryEntity entity)
      {
        if (helper == null)
        {
          throw new ArgumentNullException("helper");
        }
        if (entity == null)
        {
          throw new ArgumentNullException("entity");
        }
        // An entity with no positive id issues no delete, so calling this is a no-op for it.
        if (entity.Id > 0)
        {
          var parameters = new DbParameter[]
          {
            helper.CreateEstimateIdParameter(),
            helper.CreateParameter("SubcategoryId", entity.Id)
          };
          helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_Subcategory_Delete]", parameters);
        }
      }


      /// <summary>
      /// Counting stops as soon as a second modified name is found. A single modification returns
      /// false, and an entry whose Entity is not a SubcategoryEntity makes the cast throw.
      /// </summary>
      private static bool TwoOrMoreNamesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
      {
        var nameModifiedCount = 0;
        foreach (var entityInfo in entitiesInfo)
        {
          var subcategoryEntity = (SubcategoryEntity)entityInfo.Entity;
          if (subcategoryEntity.IsNameModified && (++nameModifiedCount >= 2))
          {
            return true;
          }
        }
        return false;
      }
    }
  }
}
