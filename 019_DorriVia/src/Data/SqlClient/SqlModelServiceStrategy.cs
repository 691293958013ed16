/*
 * Reads assembly models, their lines and the parts attached to each line from SQL Server, for
 * either an estimate or a standard database, and holds the writer policies that save models and
 * lines. Whether the connection info is an EstimateConnectionInfo decides, row by row, which
 * column reader builds the values. The same check gates the estimate-only reads (estimate model
 * lists, takeoff passes, field values, variable passes and values), which return empty collections
 * for a standard database, and the delete, which throws. Model reads go through
 * ReadRelatedEntities, which fetches lines, attachments and formulas only as the read options ask.
 * ReadRelatedModelEntities loads all of these plus each line's parts. Ids of zero or less count as
 * never saved and are skipped without a query.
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
    /// <summary>
    /// Reads assembly models and their parts, in an estimate or in a standard database. One
    /// class serves both: every read sends the estimate id parameter, which is null (and so left
    /// out) for a standard database, and picks the estimate or standard database column reader.
    /// </summary>
    /// <remarks>
    /// Written for this tree: the earlier estimate and standard database model strategies were
    /// built on a model entity split (EstimateModelLineEntity, StandardDBModelLineEntity) that
    /// the model layer no longer has.
    /// </remarks>
    internal sealed class SqlModelServiceStrategy : SqlServiceStrategy, IModelServiceStrategy
    {
        internal SqlModelServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, ConnectionInfo connectionInfo,
            EntityReadOptions readOptions, EntityReadCacheSet readCache)
            : base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
        {
        }

        /// <summary>
        /// True for an estimate connection. Any other ConnectionInfo is treated as a standard
        /// database.
        /// </summary>
        private bool IsEstimate => ConnectionInfo is EstimateConnectionInfo;

        #region Models

        public ModelEntity ReadModelById(int modelId)
        {
            // Ids of zero or below are never stored, so no query is made.
            if (modelId <= 0)
            {
                return null;
            }

            // The model id goes after the estimate id, which Parameters always puts first.
            var parameters = Parameters(Helper.CreateParameter("ModelId", modelId));
            // Both branches call the same procedure and differ only in the row reader. The cast
            // gives the conditional a common type, so the StandardDBModelEntity branch converts to
            // ModelEntity.
            ModelEntity model = IsEstimate
                ? (ModelEntity)Helper.ReadSingleFromStoredProcedure(StandardDBEstimateDBNames.ModelSelectByModelIdStoredProcName, parameters, ReadEstimateModel)
                : Helper.ReadSingleFromStoredProcedure(StandardDBEstimateDBNames.ModelSelectByModelIdStoredProcName, parameters, ReadStandardDBModel);
            // If no row is found and the helper returns null, ReadRelatedEntities returns at once
            // and null is passed back.
            ReadRelatedEntities(model);
            return model;
        }

        /// <summary>
        /// Reads the attachments, formulas and lines of the model, and the parts of each line,
        /// onto the model passed in.
        /// </summary>
        public void ReadRelatedModelEntities(ModelEntity entity)
        {
            if (entity == null || entity.Id <= 0)
            {
                return;
            }

            // Unlike ReadRelatedEntities, this ignores the read options and always loads
            // attachments and formulas, replacing what the model held.
            entity.Attachments = ReadModelAttachmentsByModelId(entity.Id);
            entity.Formulas = ReadModelFormulasByModelId(entity.Id);
            // Lines are read and assigned to the model first, so the loop below walks the lines
            // just read.
            ReadModelLinesByModel(entity);
            // A null LinesNoLazyLoad is treated as an empty sequence, so nothing is read for the
            // lines.
            foreach (ModelLineEntity line in entity.LinesNoLazyLoad ?? Enumerable.Empty<ModelLineEntity>())
            {
                // A line without a positive id has no stored parts to look up.
                if (line.Id <= 0)
                {
                    continue;
                }
                // Each per-line read sends both the model id and the line id after the estimate
                // id.
                line.Fields = ReadModelFieldsByModelLineId(entity.Id, line.Id);
                line.ListItems = ReadModelListItemsByModelLineId(entity.Id, line.Id);
                line.Variables = ReadModelVariablesByModelLineId(entity.Id, line.Id);
                if (IsEstimate)
                {
                    // Takeoff passes exist only in estimates.
                    line.TakeoffPasses = ReadModelTakeoffPassesByModelLineId(entity.Id, line.Id);
                }
            }
        }

        public StandardDBModelEntityCollection ReadStandardDBModels()
        {
            var models = new StandardDBModelEntityCollection();
            // No parameters are sent, not even the estimate id, and the standard database row
            // reader is used whatever the connection is.
            Helper.ReadMultipleFromStoredProcedure(StandardDBEstimateDBNames.ModelSelectStoredProcName, null, models, ReadStandardDBModel);
            // Sorting happens before the related reads, so those reads run in name order.
            SortByName(models.ItemsList);
            ReadRelatedEntities(models);
            return models;
        }

        public StandardDBModelEntity ReadStandardDBModel(string modelName)
        {
            if (string.IsNullOrEmpty(modelName))
            {
                return null;
            }

            // Only the name is sent, without the estimate id, and rows are read as standard
            // database models.
            var parameters = new[] { Helper.CreateParameter("Name", modelName) };
            StandardDBModelEntity model = Helper.ReadSingleFromStoredProcedure(StandardDBEstimateDBNames.ModelSelectByNameStoredProcName, parameters, ReadStandardDBModel);
            ReadRelatedEntities(model);
            return model;
        }

        public EstimateModelEntityCollection ReadEstimateModels()
        {
            // All three estimate list reads share ReadEstimateModels, which returns an empty
            // collection for a standard database without querying.
            return ReadEstimateModels(StandardDBEstimateDBNames.ModelSelectStoredProcName, Parameters());
        }

        public EstimateModelEntityCollection ReadEstimateModelsWithNoAssembliesOrItems()
        {
            return ReadEstimateModels(EstimateDBNames.ModelSelectNoAssembliesItemsStoredProcName, Parameters());
        }

        public EstimateModelEntityCollection ReadEstimateModelsByName(string modelName)
        {
            // A null name is sent as an empty string rather than returning early as
            // ReadStandardDBModel does.
            return ReadEstimateModels(StandardDBEstimateDBNames.ModelSelectByNameStoredProcName, Parameters(Helper.CreateParameter("Name", modelName ?? string.Empty)));
        }

        public void ReadModelLinesByModel(ModelEntity model)
        {
            if (model == null || model.Id <= 0)
            {
                return;
            }

            // The collection is filled in full and then assigned, replacing any lines the model
            // already had.
            var lines = new ModelLineEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(StandardDBEstimateDBNames.ModelLineSelectByModelIdStoredProcName,
                Parameters(Helper.CreateParameter("ModelId", model.Id)), lines, ReadModelLine);
            // Sorted ascending by line number, e.g. 3, 1, 2 becomes 1, 2, 3.
            lines.ItemsList.Sort((x, y) => x.Number.CompareTo(y.Number));
            model.Lines = lines;
        }

        /// <summary>
        /// Deletes the models and the data only they use (lines, fields, passes and so on).
        /// Models of other estimates, and models never saved, are skipped.
        /// </summary>
        public void DeleteModelsAndModelOnlyData(IEnumerable<EstimateModelEntity> models)
        {
            if (models == null)
            {
                throw new ArgumentNullException(nameof(models));
            }
            // This check comes after the null check, so a null argument gives
            // ArgumentNullException even on a standard database.
            if (!IsEstimate)
            {
                throw new NotSupportedException();
            }

            // ToList enumerates the caller's sequence once before any delete runs, dropping null
            // entries and unsaved models. Each remaining model gets its own procedure call.
            foreach (EstimateModelEntity model in models.Where(m => m != null && m.Id > 0).ToList())
            {
                Helper.ExecuteNonReaderStoredProcedure(EstimateDBNames.ModelDeleteModelOnlyDataStoredProcName,
                    Parameters(Helper.CreateParameter("ModelId", model.Id)));
            }
        }

        #endregion Models

        #region Model parts

        public ModelAttachmentEntityCollection ReadModelAttachments()
        {
            var attachments = new ModelAttachmentEntityCollection();
            // Reads every attachment in the estimate or database, not only those of one model.
            Helper.ReadMultipleFromStoredProcedure(StandardDBEstimateDBNames.ModelAttachmentSelectStoredProcName, Parameters(), attachments, ReadModelAttachment);
            return attachments;
        }

        public ModelAttachmentEntityCollection ReadModelAttachmentsByModelId(int modelId)
        {
            var attachments = new ModelAttachmentEntityCollection();
            // A non-positive model id gives an empty collection with no query.
            if (modelId > 0)
            {
                Helper.ReadMultipleFromStoredProcedure(StandardDBEstimateDBNames.ModelAttachmentSelectByModelIdStoredProcName,
                    Parameters(Helper.CreateParameter("ModelId", modelId)), attachments, ReadModelAttachment);
            }
            return attachments;
        }

        public int ReadModelAttachmentCount()
        {
            object count = Helper.ReadScalarFromStoredProcedure(StandardDBEstimateDBNames.ModelAttachmentSelectCountStoredProcName, Parameters());
            // A null or DBNull scalar counts as zero. Any other value is converted with the
            // invariant culture, so a boxed long 7 becomes 7.
            return count == null || count is DBNull ? 0 : Convert.ToInt32(count, System.Globalization.CultureInfo.InvariantCulture);
        }

        public ModelFormulaEntityCollection ReadModelFormulasByModelId(int modelId)
        {
            var formulas = new ModelFormulaEntityCollection();
            if (modelId > 0)
            {
                Helper.ReadMultipleFromStoredProcedure(StandardDBEstimateDBNames.ModelFormulaSelectByModelIdStoredProcName,
                    Parameters(Helper.CreateParameter("ModelId", modelId)), formulas,
                    reader => Set(new ModelFormulaEntity(IsEstimate ? ModelFormulaValues.EstimateDBRead(reader) : ModelFormulaValues.StandardDBRead(reader), EntityState.Unchanged)));
            }
            return formulas;
        }

        public ModelFieldEntityCollection ReadModelFieldsByModelLineId(int modelId, int modelLineId)
        {
            var fields = new ModelFieldEntityCollection();
            // Only the line id is checked. The model id is sent as given, even if it is zero.
            if (modelLineId > 0)
            {
                Helper.ReadMultipleFromStoredProcedure(StandardDBEstimateDBNames.ModelFieldSelectByModelLineIdStoredProcName,
                    LineParameters(modelId, modelLineId), fields,
                    reader => Set(new ModelFieldEntity(IsEstimate ? ModelFieldValues.EstimateDBRead(reader) : ModelFieldValues.StandardDBRead(reader), EntityState.Unchanged)));
            }
            return fields;
        }

        public ModelListItemEntityCollection ReadModelListItemsByModelLineId(int modelId, int modelLineId)
        {
            var listItems = new ModelListItemEntityCollection();
            if (modelLineId > 0)
            {
                Helper.ReadMultipleFromStoredProcedure(StandardDBEstimateDBNames.ModelListItemSelectByModelLineIdStoredProcName,
                    LineParameters(modelId, modelLineId), listItems,
                    reader => Set(new ModelListItemEntity(IsEstimate ? ModelListItemValues.EstimateDBRead(reader) : ModelListItemValues.StandardDBRead(reader), EntityState.Unchanged)));
            }
            return listItems;
        }

        public ModelVariableEntityCollection ReadModelVariablesByModelLineId(int modelId, int modelLineId)
        {
            var variables = new ModelVariableEntityCollection();
            if (modelLineId > 0)
            {
                Helper.ReadMultipleFromStoredProcedure(StandardDBEstimateDBNames.ModelVariableSelectByModelLineIdStoredProcName,
                    LineParameters(modelId, modelLineId), variables, ReadModelVariable);
            }
            return variables;
        }

        public ModelImageEntity ReadModelLineImageById(int modelLineImageId)
        {
            // A non-positive image id returns null without a query.
            if (modelLineImageId <= 0)
            {
                return null;
            }

            return Helper.ReadSingleFromStoredProcedure(StandardDBEstimateDBNames.ModelLineImageSelectByIdStoredProcName,
                Parameters(Helper.CreateParameter("ModelLineImageId", modelLineImageId)),
                reader => Set(new ModelImageEntity(IsEstimate ? ModelLineImageValues.EstimateDBRead(reader) : ModelLineImageValues.StandardDBRead(reader), EntityState.Unchanged)));
        }

        public ModelVariableEntity ReadModelVariableByNameIsQuantity(int modelId, int modelLineId, string name, bool isQuantity)
        {
            // A non-positive line id or a null or empty name returns null. The model id is not
            // checked.
            if (modelLineId <= 0 || string.IsNullOrEmpty(name))
            {
                return null;
            }

            var parameters = Parameters(
                Helper.CreateParameter("ModelId", modelId),
                Helper.CreateParameter("ModelLineId", modelLineId),
                Helper.CreateParameter("Name", name),
                Helper.CreateParameter("IsQuantity", isQuantity));
            // The same row reader as ReadModelVariablesByModelLineId builds the single matching
            // variable.
            return Helper.ReadSingleFromStoredProcedure(EstimateDBNames.ModelVariableSelectByNameIsQuantityStoredProcName, parameters, ReadModelVariable);
        }

        public ModelTakeoffPassEntityCollection ReadModelTakeoffPassesByModelLineId(int modelId, int modelLineId)
        {
            var passes = new ModelTakeoffPassEntityCollection();
            // Takeoff passes exist only in estimates.
            if (IsEstimate && modelLineId > 0)
            {
                Helper.ReadMultipleFromStoredProcedure(EstimateDBNames.ModelTakeoffPassSelectByModelLineIdStoredProcName,
                    LineParameters(modelId, modelLineId), passes,
                    reader => Set(new ModelTakeoffPassEntity(ModelTakeoffPassValues.EstimateDBRead(reader), EntityState.Unchanged)));
            }
            return passes;
        }

        public ModelFieldValueEntityCollection ReadModelFieldValuesByModelTakeoffPassId(int modelId, int modelLineId, int modelTakeoffPassId)
        {
            var values = new ModelFieldValueEntityCollection();
            // Only the pass id is checked. The model and line ids are sent as given.
            if (IsEstimate && modelTakeoffPassId > 0)
            {
                var parameters = Parameters(
                    Helper.CreateParameter("ModelId", modelId),
                    Helper.CreateParameter("ModelLineId", modelLineId),
                    Helper.CreateParameter("ModelTakeoffPassId", modelTakeoffPassId));
                Helper.ReadMultipleFromStoredProcedure(EstimateDBNames.ModelFieldValueSelectByModelTakeoffPassIdStoredProcName, parameters, values,
                    reader => Set(new ModelFieldValueEntity(ModelFieldValueValues.EstimateDBRead(reader), EntityState.Unchanged)));
            }
            return values;
        }

        public ModelVariablePassEntityCollection ReadModelVariablePassesByModelTakeoffPassId(int modelId, int modelLineId, int modelTakeoffPassId)
        {
            var passes = new ModelVariablePassEntityCollection();
            if (IsEstimate && modelTakeoffPassId > 0)
            {
                var parameters = Parameters(
                    Helper.CreateParameter("ModelId", modelId),
                    Helper.CreateParameter("ModelLineId", modelLineId),
                    Helper.CreateParameter("ModelTakeoffPassId", modelTakeoffPassId));
                Helper.ReadMultipleFromStoredProcedure(EstimateDBNames.ModelVariablePassSelectByModelTakeoffPassIdStoredProcName, parameters, passes,
                    reader => Set(new ModelVariablePassEntity(ModelVariablePassValues.EstimateDBRead(reader), EntityState.Unchanged)));
            }
            return passes;
        }

        public ModelVariableValueEntityCollection ReadModelVariableValuesByModelVariablePassId(int modelId, int modelLineId, int modelTakeoffPassId, int modelVariablePassId)
        {
            var values = new ModelVariableValueEntityCollection();
            // Only the variable pass id is checked. The three outer ids are passed through
            // unchanged.
            if (IsEstimate && modelVariablePassId > 0)
            {
                var parameters = Parameters(
                    Helper.CreateParameter("ModelId", modelId),
                    Helper.CreateParameter("ModelLineId", modelLineId),
                    Helper.CreateParameter("ModelTakeoffPassId", modelTakeoffPassId),
                    Helper.CreateParameter("ModelVariablePassId", modelVariablePassId));
                Helper.ReadMultipleFromStoredProcedure(EstimateDBNames.ModelVariableValueSelectByModelVariablePassIdStoredProcName, parameters, values,
                    reader => Set(new ModelVariableValueEntity(ModelVariableValueValues.EstimateDBRead(reader), EntityState.Unchanged)));
            }
            return values;
        }

        #endregion Model parts

        #region Helpers

        /// <summary>
        /// The estimate id parameter (null for a standard database, and then skipped) followed by
        /// the given parameters.
        /// </summary>
        private DbParameter[] Parameters(params DbParameter[] parameters)
        {
            // The array is one slot longer than the given parameters because the estimate id
            // always comes first. For example, two given parameters make an array of three.
            var all = new DbParameter[parameters.Length + 1];
            all[0] = Helper.CreateEstimateIdParameter();
            // Copying from index 1 keeps the caller's order after the estimate id.
            parameters.CopyTo(all, 1);
            return all;
        }

        private DbParameter[] LineParameters(int modelId, int modelLineId)
        {
            return Parameters(Helper.CreateParameter("ModelId", modelId), Helper.CreateParameter("ModelLineId", modelLineId));
        }

        /// <summary>
        /// Returns the same entity, so it can wrap a constructor call inside a row reader lambda.
        /// </summary>
        private TEntity Set<TEntity>(TEntity entity) where TEntity : Entity
        {
            entity.ConnectionInfo = ConnectionInfo;
            entity.ReadOptions = ReadOptions;
            return entity;
        }

        private EstimateModelEntityCollection ReadEstimateModels(string storedProcedureName, DbParameter[] parameters)
        {
            var models = new EstimateModelEntityCollection();
            // A standard database gets an empty collection, and the procedure named by the caller
            // is never run.
            if (!IsEstimate)
            {
                return models;
            }
            Helper.ReadMultipleFromStoredProcedure(storedProcedureName, parameters, models, ReadEstimateModel);
            SortByName(models.ItemsList);
            ReadRelatedEntities(models);
            return models;
        }

        /// <summary>
        /// Ordinal case-insensitive ordering: "beam" and "Beam" compare equal.
        /// </summary>
        private static void SortByName<TModel>(List<TModel> models) where TModel : ModelEntity
        {
            // For example, "wall", "Beam", "column" becomes "Beam", "column", "wall".
            models.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase));
        }

        private void ReadRelatedEntities<TModel>(IEnumerable<TModel> models) where TModel : ModelEntity
        {
            // Each model is handled separately, so a model with a non-positive id is passed over
            // without stopping the rest.
            foreach (TModel model in models)
            {
                ReadRelatedEntities(model);
            }
        }

        /// <summary>
        /// Reads the lines, attachments and formulas the read options ask for; the rest stay
        /// for lazy reading.
        /// </summary>
        private void ReadRelatedEntities(ModelEntity model)
        {
            if (model == null || model.Id <= 0)
            {
                return;
            }
            // Each part is read only when its read-options check passes. A part that is not read
            // keeps whatever value the model already held.
            if (ModelEntity.ShouldReadWithLines(ReadOptions))
            {
                ReadModelLinesByModel(model);
            }
            if (ModelEntity.ShouldReadWithAttachments(ReadOptions))
            {
                model.Attachments = ReadModelAttachmentsByModelId(model.Id);
            }
            if (ModelEntity.ShouldReadWithFormulas(ReadOptions))
            {
                model.Formulas = ReadModelFormulasByModelId(model.Id);
            }
        }

        private EstimateModelEntity ReadEstimateModel(IDataRecord reader)
        {
            // The estimate column reader is always used, since this reader serves estimate model
            // reads only.
            return Set(new EstimateModelEntity(EstimateModelValues.EstimateDBRead(reader), EntityState.Unchanged));
        }

        private StandardDBModelEntity ReadStandardDBModel(IDataRecord reader)
        {
            // The standard database column reader is always used here, whatever IsEstimate says.
            return Set(new StandardDBModelEntity(StandardDBModelValues.StandardDBRead(reader), EntityState.Unchanged));
        }

        private ModelLineEntity ReadModelLine(IDataRecord reader)
        {
            // The column reader is picked from IsEstimate for each row.
            return Set(new ModelLineEntity(IsEstimate ? ModelLineValues.EstimateDBRead(reader) : ModelLineValues.StandardDBRead(reader), EntityState.Unchanged));
        }

        private ModelAttachmentEntity ReadModelAttachment(IDataRecord reader)
        {
            return Set(new ModelAttachmentEntity(IsEstimate ? ModelAttachmentValues.EstimateDBRead(reader) : ModelAttachmentValues.StandardDBRead(reader), EntityState.Unchanged));
        }

        private ModelVariableEntity ReadModelVariable(IDataRecord reader)
        {
            return Set(new ModelVariableEntity(IsEstimate ? ModelVariableValues.EstimateDBRead(reader) : ModelVariableValues.StandardDBRead(reader), EntityState.Unchanged));
        }

        #endregion Helpers

        #region EntityWriterPolicy

        /// <summary>
        /// Saves estimate models. Models cannot be deleted one at a time; see
        /// <see cref="DeleteModelsAndModelOnlyData"/>.
        /// </summary>
        internal sealed class EstimateModelEntityWriterPolicy : SqlEntityWriterPolicy<EstimateModelEntity>
        {
            public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                // The estimate column set and row builder are given, and the standard database
                // slots are null. The last lambda sets each entity's Id from the id the base hands
                // it.
                InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_Model_BulkUpdate]", "[dbo].[est_Model_BulkInsert]",
                    EstimateModelValues.EstimateDBCreateTableValuedParameterColumns, null,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), null,
                    (entity, id) => entity.Id = id);
            }

            internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, EstimateModelEntity entity)
            {
                // Single-entity path: the "Model" name and the estimate parameter builder go to
                // the base, and the lambda stores the id it is given.
                InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "Model",
                    entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
            }

            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, EstimateModelEntity entity)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Saves standard database models.
        /// </summary>
        internal sealed class StandardDBModelEntityWriterPolicy : SqlEntityWriterPolicy<StandardDBModelEntity>
        {
            public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Same procedure names as the estimate policy, but only the standard database
                // column set and row builder are given, with the estimate slots null.
                InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_Model_BulkUpdate]", "[dbo].[est_Model_BulkInsert]",
                    null, StandardDBModelValues.StandardDBCreateTableValuedParameterColumns,
                    null, (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id);
            }

            internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, StandardDBModelEntity entity)
            {
                // Null stands in the estimate builder slot, so only the standard database builder
                // is given.
                InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "Model",
                    null, entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
            }

            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, StandardDBModelEntity entity)
            {
                // Like estimate models, standard database models have no single-entity delete
                // here.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Saves model lines of either database kind.
        /// </summary>
        internal sealed class ModelLineEntityWriterPolicy : SqlEntityWriterPolicy<ModelLineEntity>
        {
            public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction,
                ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Both column sets and both row builders are given, so lines of either database
                // kind use the same bulk procedures.
                InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_ModelLine_BulkUpdate]", "[dbo].[est_ModelLine_BulkInsert]",
                    ModelLineValues.EstimateDBCreateTableValuedParameterColumns, ModelLineValues.StandardDBCreateTableValuedParameterColumns,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id);
            }

            public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Bulk deletes send each line's Id to the bulk delete procedure.
                DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_ModelLine_BulkDelete]");
            }

            internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ModelLineEntity entity)
            {
                InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "ModelLine",
                    entity.CurrentValues.EstimateDBCreateInsertUpdateParameters, entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
            }

            /// <summary>
            /// A line added through a collection whose model was never saved has no parent id;
            /// it is skipped rather than failing the write.
            /// </summary>
            internal override bool GetIsEntityWritable(ModelLineEntity entity)
            {
                // A null entity also counts as not writable, so it is skipped rather than
                // throwing.
                return entity != null && entity.ParentId > 0;
            }

            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, ModelLineEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException(nameof(helper));
                }
                if (entity == null)
                {
                    throw new ArgumentNullException(nameof(entity));
                }
                // A line with no positive id was never saved, so nothing is sent.
                if (entity.Id > 0)
                {
                    // Built from the helper argument, since the nested policy holds no strategy
                    // instance of its own.
                    var parameters = new[] { helper.CreateEstimateIdParameter(), helper.CreateParameter("ModelLineId", entity.Id) };
                    // Runs on the passed transaction, so the delete commits or rolls back with the
                    // rest of that write.
                    helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_ModelLine_Delete]", parameters);
                }
            }
        }

        #endregion EntityWriterPolicy
    }
}
