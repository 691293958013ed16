/*
 * Loads standard-database models and their numbered lines through stored procedures, and defines
 * how those entities are written back. Each read has Helper run a procedure and ReadModel or
 * ReadModelLine map each row to an Unchanged entity. That entity carries this strategy's
 * ConnectionInfo and ReadOptions, and results are sorted before related data attaches. The model
 * list query and the all-lines query take no parameters, and reads of the lines of one model pass
 * only the model id. ReadModelById goes through a single-entity ReadRelatedEntities overload that
 * also loads lines when ReadOptions asks. The nested writer policies fill the standard-database
 * builder slots of the shared upsert helpers and run line deletes inside a caller-supplied
 * SqlTransaction.
 */
using DorriVia.Data.EntityValues;
using DorriVia.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Sage.Platform;


namespace DorriVia.Data.SqlClient
{
  internal sealed class SqlStandardDBModelServiceStrategy : SqlModelServiceStrategy, IStandardDBModelServiceStrategy
  {
    internal SqlStandardDBModelServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, StandardDBConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
      : base(serviceStrategyFactory, connectionInfo, readOptions, readCache) { }

    /// <summary>
    /// Narrows the base ConnectionInfo to the standard-database type the constructor accepts;
    /// ReadModel and ReadModelLine copy it onto each entity.
    /// </summary>
    internal StandardDBConnectionInfo ConnectionInfo => (StandardDBConnectionInfo) base.ConnectionInfo;

    public StandardDBModelEntityCollection ReadModels()
    {
      var entities = new StandardDBModelEntityCollection();

      // Null parameters: no estimate id or other filter is passed to this procedure.
      Helper.ReadMultipleFromStoredProcedure(ReadModelsStoredProcedureName, null, entities, ReadModel);

      // Case-insensitive ordinal sort by Name: names "b", "A", "c" order as A, b, c.
      entities.ItemsList.Sort((x, y) => String.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase));
      ReadRelatedEntities(entities);
      return entities;
    }

    public StandardDBModelEntity ReadModelById(int modelId)
    {
      // Ids of zero or below return null without any query.
      if (modelId <= 0)
      {
        return null;
      }

      // This read passes the estimate id alongside the model id, whereas the list read passes no
      // parameters.
      var parameters = new DbParameter[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter(ModelIdParameterName, modelId) };
      StandardDBModelEntity entity = Helper.ReadSingleFromStoredProcedure(ReadModelByModelIdStoredProcedureName, parameters,
        ReadModel);
      // Resolves to the single-entity overload below, which reads this model's lines by model id
      // when ReadOptions asks.
      ReadRelatedEntities(entity);
      return entity;
    }

    public void ReadModelLinesByModel(StandardDBModelEntity model)
    {
      // Null or unsaved models (Id zero or below) are left untouched.
      if (model == null || model.Id <= 0)
      {
        return;
      }

      // Only the model id is passed, and lines are read here whatever ReadOptions says.
      var parameters = new DbParameter[] { Helper.CreateParameter(ModelIdParameterName, model.Id) };
      var modelLines = new StandardDBModelLineEntityCollection();
      Helper.ReadMultipleFromStoredProcedure(ReadModelLinesByModelIdStoredProcedureName, parameters, modelLines, ReadModelLine);
      OrderByNumber(modelLines);
      ReadBaseRelatedEntities(new StandardDBModelEntity [] { model });
      // Set after the base related entities load, replacing any earlier Lines collection.
      model.Lines = modelLines;
    }

    private static void OrderByNumber(StandardDBModelLineEntityCollection collection)
    {
      // Ascending by Number, e.g. numbers 5, 2, 9 become 2, 5, 9.
      collection.ItemsList.Sort((x, y) => x.Number.CompareTo(y.Number));
    }

    /// <summary>
    /// Rows become Unchanged entities carrying this strategy's ConnectionInfo and ReadOptions.
    /// </summary>
    private StandardDBModelEntity ReadModel(IDataRecord reader) => new StandardDBModelEntity(StandardDBModelValues.StandardDbRead(reader), EntityState.Unchanged)
      {
        ConnectionInfo = ConnectionInfo,
        ReadOptions = ReadOptions
      };

    private StandardDBModelLineEntity ReadModelLine(IDataRecord reader) => new StandardDBModelLineEntity(StandardDBModelLineValues.StandardDbRead(reader), EntityState.Unchanged)
      {
        ConnectionInfo = ConnectionInfo,
        ReadOptions = ReadOptions
      };

    private void ReadRelatedEntities(ICollection<StandardDBModelEntity> entities)
    {
      // An empty list returns at once, with no dictionary built and no query run.
      if (entities.Count == 0)
      {
        return;
      }

      // Keyed by model Id so each line row can be routed to its parent.
      Dictionary<int, StandardDBModelEntity> collection = entities.ToDictionarySetCapacity(e => e.Id);

      if (StandardDBModelEntity.ShouldReadWithLines(ReadOptions))
      {
        // Every model first gets an empty collection, so models with no lines end with an empty
        // Lines and the callback always has a collection to add to.
        foreach (StandardDBModelEntity entity in entities)
        {
          entity.Lines = new StandardDBModelLineEntityCollection();
        }

        // A single unfiltered call reads all lines. Rows whose ModelId matches no model in the
        // dictionary are dropped, and the reset callback empties every model's Lines whenever the
        // helper invokes it.
        Helper.ReadMultipleFromStoredProcedure(ReadModelLinesStoredProcedureName, null, collection, ReadModelLine, (c, v) =>
        {
          StandardDBModelEntity e;
          if (c.TryGetValue(v.CurrentValues.ModelId, out e))
          {
            e.Lines.Add(v);
          }
        },
        c =>
        {
          foreach (var item in c.Values)
          {
            item.Lines.Clear();
          }
        });

        // Lines arrive in procedure order and are sorted by Number per model afterwards.
        foreach (StandardDBModelEntity entity in entities)
        {
          OrderByNumber(entity.Lines);
        }
      }

      ReadBaseRelatedEntities(entities);
    }

    private void ReadRelatedEntities(StandardDBModelEntity entity)
    {
      // A null entity, such as from a failed ReadSingle, is returned from without any query.
      if (entity == null)
      {
        return;
      }

      if (StandardDBModelEntity.ShouldReadWithLines(ReadOptions))
      {
        // Unlike the list overload, this reads only the lines of one model, by its id.
        var adders = new DbParameter[] { Helper.CreateParameter(ModelIdParameterName, entity.Id) };
        var lines = new StandardDBModelLineEntityCollection();

        Helper.ReadMultipleFromStoredProcedure(ReadModelLinesByModelIdStoredProcedureName, adders, lines, ReadModelLine);
        OrderByNumber(lines);
        entity.Lines = lines;
      }

      // Base related entities load whether or not lines were read.
      ReadBaseRelatedEntities(entity);
    }

    #region EntityWriterPolicy

    internal sealed class StandardDBModelEntityWriterPolicy : SqlEntityWriterPolicy<StandardDBModelEntity>
    {
      public override void UpsertEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction,
        ICollection<EntityWriteInfo> entitiesInfo)
      {
        // Leaves the first slot of each builder pair null and fills the second with the
        // standard-database column and row builders; the last lambda stores each generated id on
        // its entity.
        UpsertEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_Model_BulkUpdate]", "[dbo].[est_Model_BulkInsert]",
          null, StandardDBModelValues.StandardDbCreateTableValuedParameterColumns,
          null, (entity, rowId, rows) => entity.CurrentValues.StandardDbAddTableValuedParameterRow(rowId, rows),
          (entity, id) => entity.Id = id);
      }

      internal override void Upsert(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, StandardDBModelEntity entity)
      {
        Upsert(context, helper, transaction,
          id => entity.Id = id,
          entity, "Model",
          null, entity.CurrentValues.StandardDbCreateInsertUpdateParameters);
      }

      protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, StandardDBModelEntity entity)
      {
        // Models cannot be deleted through this policy; every call throws.
        throw new System.NotSupportedException();
      }
    }

    internal sealed class StandardDBModelLineEntityWriterPolicy : SqlEntityWriterPolicy<StandardDBModelLineEntity>
    {
      public override void UpsertEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction,
        ICollection<EntityWriteInfo> entitiesInfo)
      {
        UpsertEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_ModelLine_BulkUpdate]", "[dbo].[est_ModelLine_BulkInsert]",
          null, StandardDBModelLineValues.StandardDbCreateTableValuedParameterColumns,
          null, (entity, rowId, rows) => entity.CurrentValues.StandardDbAddTableValuedParameterRow(rowId, rows),
          (entity, id) => entity.Id = id);
      }

      public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction,
        ICollection<EntityWriteInfo> entitiesInfo)
      {
        // All line deletes are sent in one bulk procedure call keyed by Id.
        this.DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_ModelLine_BulkDelete]");
      }

      // Bulk save (upsert) is on the parent collection, the Insert\Update code paths should never be called on the individual entity (E.G. dbContext.Save(StandardDBModelLineEntity))
      internal override void Upsert(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, StandardDBModelLineEntity entity)
      {
        Upsert(context, helper, transaction,
          id => entity.Id = id,
          entity, "ModelLine",
          null, entity.CurrentValues.StandardDbCreateInsertUpdateParameters);
      }

      // Items\lines can be added in a "call stack oddity" way through the collection (classic aspx EditModel form) that never add the parent that in turn contains the added items
      // This is an issue because the task is started with this disconnected entity that has a ParentId of 0 so it never gets written to DB, so discard the entity
      // later on in the pipeline when this problem is discovered instead of failing.
      internal override bool GetIsEntityWritable(StandardDBModelLineEntity entity)
      {
        // A null entity also yields false instead of throwing.
        return entity != null && entity.ParentId > 0;
      }

      protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, StandardDBModelLineEntity entity)
      {
        if (helper == null)
        {
          throw new System.ArgumentNullException(nameof(helper));
        }
        if (entity == null)
        {
          throw new System.ArgumentNullException(nameof(entity));
        }
        // Lines never saved (Id zero or below) produce no procedure call; saved ones are deleted
        // by estimate id and ModelLineId.
        if (entity.Id > 0)
        {
          var sqlParameters = new DbParameter[]
          {
            helper.CreateEstimateIdParameter(),
            helper.CreateParameter("ModelLineId", entity.Id)
          };
          helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_ModelLine_Delete]", sqlParameters);
        }
      }
    }

    #endregion // EntityWriterPolicy
  }
}
