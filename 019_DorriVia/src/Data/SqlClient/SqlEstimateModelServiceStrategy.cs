/*
 * Loads estimate models and their numbered lines from the estimate database through stored
 * procedures, and defines how those entities are written back. Each read builds a parameter array
 * and lets Helper run the procedure. ReadModel or ReadModelLine maps each row, and the results are
 * sorted before related data attaches. ReadModels pulls every line of the estimate in one call and
 * routes each row to its model by ModelId, while ReadModelLinesByModel fetches the lines of one
 * model. The nested writer policies pass bulk and single upserts and line deletes to stored
 * procedures inside a caller-supplied SqlTransaction, and they refuse model deletes.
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
  internal sealed class SqlEstimateModelServiceStrategy : SqlModelServiceStrategy, IEstimateModelServiceStrategy
  {
    internal SqlEstimateModelServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
      : base(serviceStrategyFactory, connectionInfo, readOptions, readCache) { }

    /// <summary>
    /// Narrows the base ConnectionInfo to the estimate type the constructor accepts; ReadModel and
    /// ReadModelLine copy it onto every entity they create.
    /// </summary>
    internal EstimateConnectionInfo ConnectionInfo => (EstimateConnectionInfo) base.ConnectionInfo;

    public EstimateModelEntityCollection ReadModels()
    {
      var entities = new EstimateModelEntityCollection();
      // The estimate id is the only parameter, so the procedure is filtered to the current
      // estimate alone.
      var parameters = new DbParameter[] { Helper.CreateEstimateIdParameter() };

      Helper.ReadMultipleFromStoredProcedure(ReadModelsStoredProcedureName, parameters, entities, ReadModel);

      // Case-insensitive ordinal sort by Name, done before related data loads: names "beta",
      // "Alpha", "Gamma" end up as Alpha, beta, Gamma.
      entities.ItemsList.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase));
      ReadRelatedEntities(entities);
      return entities;
    }

    public EstimateModelEntity ReadModelById(int modelId)
    {
      // Ids of zero or below return null without running any query.
      if (modelId <= 0)
      {
        return null;
      }

      var parameters = new DbParameter[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter(ModelIdParameterName, modelId) };
      EstimateModelEntity entity = Helper.ReadSingleFromStoredProcedure(ReadModelByModelIdStoredProcedureName, parameters, ReadModel);
      // Unlike ReadModels, only base related entities load here; Lines is not set whatever
      // ReadOptions says.
      ReadBaseRelatedEntities(entity);
      return entity;
    }

    public void ReadModelLinesByModel(EstimateModelEntity model)
    {
      // Null models and unsaved ones (Id zero or below) are left untouched.
      if (model == null || model.Id <= 0)
      {
        return;
      }

      var parameters = new DbParameter[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter(ModelIdParameterName, model.Id) };
      var modelLines = new EstimateModelLineEntityCollection();
      // Lines are always fetched here, filtered by both estimate id and model id, regardless of
      // ReadOptions.
      Helper.ReadMultipleFromStoredProcedure(ReadModelLinesByModelIdStoredProcedureName, parameters, modelLines, ReadModelLine);
      OrderByNumber(modelLines);
      ReadBaseRelatedEntities(new[] { model });
      // Assigned after the base related entities load, replacing any previous Lines collection on
      // the model.
      model.Lines = modelLines;
    }

    private static void OrderByNumber(EstimateModelLineEntityCollection collection)
    {
      // Ascending by Number, so lines numbered 3, 1, 2 become 1, 2, 3.
      collection.ItemsList.Sort((x, y) => x.Number.CompareTo(y.Number));
    }

    /// <summary>
    /// Each row becomes an entity in the Unchanged state that carries this strategy's
    /// ConnectionInfo and ReadOptions.
    /// </summary>
    private EstimateModelEntity ReadModel(IDataRecord reader) => new EstimateModelEntity(EstimateModelValues.EstimateDbRead(reader), EntityState.Unchanged)
      {
        ConnectionInfo = ConnectionInfo,
        ReadOptions = ReadOptions
      };

    private EstimateModelLineEntity ReadModelLine(IDataRecord reader) => new EstimateModelLineEntity(EstimateModelLineValues.EstimateDbRead(reader), EntityState.Unchanged)
      {
        ConnectionInfo = ConnectionInfo,
        ReadOptions = ReadOptions
      };

    private void ReadRelatedEntities(ICollection<EstimateModelEntity> entities)
    {
      // Empty input returns at once, skipping the dictionary and every query.
      if (entities.Count == 0)
      {
        return;
      }

      // Indexes the models by Id so each line row can find its parent without scanning the list.
      Dictionary<int, EstimateModelEntity> collection = entities.ToDictionarySetCapacity(e => e.Id);

      // Lines load only when ReadOptions asks for them; otherwise only base related entities are
      // read.
      if (EstimateModelEntity.ShouldReadWithLines(ReadOptions))
      {
        // Every model gets an empty Lines collection first, so models with no matching rows end
        // with an empty collection and the callback below always has a target.
        foreach (EstimateModelEntity entity in entities)
        {
          entity.Lines = new EstimateModelLineEntityCollection();
        }

        var adders = new DbParameter[] { Helper.CreateEstimateIdParameter() };
        // One call reads every line of the estimate. The first callback adds each row to the model
        // whose Id equals its ModelId and drops rows with no such model, and the second empties
        // every model's Lines whenever the helper invokes it.
        Helper.ReadMultipleFromStoredProcedure(ReadModelLinesStoredProcedureName, adders, collection, ReadModelLine, (c, v) =>
          {
            EstimateModelEntity e;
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

        // Rows are added in procedure order, so each model's lines are sorted by Number
        // afterwards.
        foreach (EstimateModelEntity entity in entities)
        {
          OrderByNumber(entity.Lines);
        }
      }

      ReadBaseRelatedEntities(entities);
    }

    #region EntityWriterPolicy

    internal sealed class EstimateModelEntityWriterPolicy : SqlEntityWriterPolicy<EstimateModelEntity>
    {
      public override void UpsertEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction,
        ICollection<EntityWriteInfo> entitiesInfo)
      {
        // Fills the first slot of each builder pair with the estimate-database column and row
        // builders and leaves the second slot null; the last lambda writes each generated id back
        // onto its entity.
        UpsertEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_Model_BulkUpdate]", "[dbo].[est_Model_BulkInsert]",
          EstimateModelValues.EstimateDbCreateTableValuedParameterColumns, null,
          (entity, rowId, rows) => entity.CurrentValues.EstimateDbAddTableValuedParameterRow(rowId, rows), null,
          (entity, id) => entity.Id = id);
      }

      internal override void Upsert(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, EstimateModelEntity entity)
      {
        Upsert(context, helper, transaction,
          id => entity.Id = id,
          entity, "Model",
          entity.CurrentValues.EstimateDbCreateInsertUpdateParameters, null);
      }

      /// <summary>
      /// Models cannot be deleted through this policy; any attempt throws.
      /// </summary>
      protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, EstimateModelEntity entity)
      {
        throw new System.NotSupportedException();
      }
    }

    internal sealed class EstimateModelLineEntityWriterPolicy : SqlEntityWriterPolicy<EstimateModelLineEntity>
    {
      public override void UpsertEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction,
        ICollection<EntityWriteInfo> entitiesInfo)
      {
        UpsertEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_ModelLine_BulkUpdate]", "[dbo].[est_ModelLine_BulkInsert]",
          EstimateModelLineValues.EstimateDbCreateTableValuedParameterColumns, null,
          (entity, rowId, rows) => entity.CurrentValues.EstimateDbAddTableValuedParameterRow(rowId, rows), null,
          (entity, id) => entity.Id = id);
      }

      public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction,
        ICollection<EntityWriteInfo> entitiesInfo)
      {
        // Line deletes go out as one bulk procedure call keyed by each entity's Id.
        this.DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_ModelLine_BulkDelete]");
      }

      // Bulk save (upsert) is on the parent collection, the Insert\Update code paths should never be called on the individual entity (E.G. dbContext.Save(EstimateModelLineEntity))
      internal override void Upsert(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, EstimateModelLineEntity entity)
      {
        Upsert(context, helper, transaction,
          id => entity.Id = id,
          entity, "ModelLine",
          entity.CurrentValues.EstimateDbCreateInsertUpdateParameters, null);
      }

      // Items\lines can be added in a "call stack oddity" way through the collection (classic aspx EditModel form) that never add the parent that in turn contains the added items
      // This is an issue because the task is started with this disconnected entity that has a ParentId of 0 so it never gets written to DB, so discard the entity
      // later on in the pipeline when this problem is discovered instead of failing.
      internal override bool GetIsEntityWritable(EstimateModelLineEntity entity)
      {
        // A null entity also counts as not writable, so no exception is thrown.
        return entity != null && entity.ParentId > 0;
      }

      protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, EstimateModelLineEntity entity)
      {
        if (helper == null)
        {
          throw new System.ArgumentNullException(nameof(helper));
        }
        if (entity == null)
        {
          throw new System.ArgumentNullException(nameof(entity));
        }
        // Lines with Id zero or below were never saved, so no procedure runs for them.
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
