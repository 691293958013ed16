/*
 * Reads assembly attachments through stored procedures, sorts them by name and, when the read
 * options ask for it, links each one to its parent assembly. It also fills the unit and
 * attachments of assemblies that subclasses read. Subclasses supply ReadAssemblies, the batch
 * parent lookup used for linking. Two nested writer policies pass per-database row builders,
 * procedure names and batch sizes to SqlEntityWriterPolicy for writing assembly details and
 * attachments. The runtime type of ConnectionInfo picks the value reader and strategy at each
 * step: EstimateConnectionInfo, or otherwise a cast to StandardDBConnectionInfo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data.SqlClient
{
    /// <summary>
    /// Shared base for the assembly strategies of both database types; the only abstract member is
    /// ReadAssemblies, which the many-attachments linking step depends on.
    /// </summary>
    internal abstract class SqlAssemblyServiceStrategy : SqlServiceStrategy, IAssemblyServiceStrategy
    {
        /// <summary>
        /// Returns parents keyed by assembly id; any requested id absent from the result leaves the
        /// matching attachment's ParentEntity null.
        /// </summary>
        public abstract IDictionary<int, AssemblyEntity> ReadAssemblies(ICollection<int> identities);

        internal SqlAssemblyServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, ConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            : base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
        {
        }

        /// <summary>
        /// Reads all attachments for the current estimate, since the estimate id parameter is the
        /// only filter, then sorts them and links parents.
        /// </summary>
        public AssemblyAttachmentEntityCollection ReadAssemblyAttachments()
        {
            var parameters = new[] { Helper.CreateEstimateIdParameter() };
            var results = new AssemblyAttachmentEntityCollection();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_AssemblyAttachment_Select]",
                parameters,
                results,
                ReadAssemblyAttachmentEntity);

            // Sorting is case-insensitive under the current culture, so "bolt" and "Bolt" sort as
            // equal whatever order the procedure returns.
            results.ItemsList.Sort((x, y) => String.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));

            // Parents are linked after sorting; linking sets ParentEntity only and does not
            // reorder the list.
            ReadRelatedEntities(results);

            return results;
        }

        public AssemblyAttachmentEntityCollection ReadAssemblyAttachmentsByAssemblyId(int assemblyId)
        {
            // A non-positive id returns an empty collection without touching the database, so an
            // assembly with Id 0 gets no attachments.
            if (assemblyId <= 0) { return new AssemblyAttachmentEntityCollection(); }

            var parameters = new[]
            {
                Helper.CreateEstimateIdParameter(),
                Helper.CreateParameter("AssemblyId", assemblyId)
            };
            var results = new AssemblyAttachmentEntityCollection();

            Helper.ReadMultipleFromStoredProcedure(
                "[dbo].[est_AssemblyAttachment_SelectByAssemblyId]",
                parameters,
                results,
                ReadAssemblyAttachmentEntity);

            results.ItemsList.Sort((x, y) => String.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));

            ReadRelatedEntities(results);

            return results;
        }

        public AssemblyAttachmentEntity ReadAssemblyAttachmentByAssemblyIdAndName(int assemblyId, string name)
        {
            // A null or empty name returns null without a query.
            if (String.IsNullOrEmpty(name)) { return null; }

            // The Name parameter is created with this size of 100.
            const int nameMaxLength = 100;
            var parameters = new[]
            {
                Helper.CreateEstimateIdParameter(),
                Helper.CreateParameter("AssemblyId", assemblyId),
                Helper.CreateParameter("Name", name, nameMaxLength)
            };

            var result = Helper.ReadSingleFromStoredProcedure(
                "[dbo].[est_AssemblyAttachment_SelectByAssemblyIdAndName]",
                parameters,
                ReadAssemblyAttachmentEntity);

            // The result is null when no row matches; the single-entity ReadRelatedEntities
            // returns early in that case.
            ReadRelatedEntities(result);

            return result;
        }

        public int ReadAssemblyCount()
        {
            // Both counts go through Helper.ReadEntityCount, keyed by the entity name string.
            return Helper.ReadEntityCount("Assembly");
        }

        public int ReadAssemblyAttachmentCount()
        {
            return Helper.ReadEntityCount("AssemblyAttachment");
        }

        /// <summary>
        /// For many assemblies, attachments are loaded once for the whole estimate and grouped by
        /// assembly id, instead of one query per assembly; units are resolved per assembly through
        /// the shared unit-by-name cache.
        /// </summary>
        protected void ReadBaseRelatedEntities(IEnumerable<AssemblyEntity> entities)
        {
            // Starts as an empty map so the loop below runs unchanged when attachments are not
            // requested.
            IDictionary<int, AssemblyAttachmentEntityCollection> attachments = new Dictionary<int, AssemblyAttachmentEntityCollection>();

            bool readWithAttachments = AssemblyEntity.ShouldReadWithAttachments(ReadOptions);
            if (readWithAttachments)
            {
                attachments = ReadAttachmentsByAssemblyId();
            }

            bool readWithUnit = AssemblyEntity.ShouldReadWithUnit(ReadOptions);

            foreach (AssemblyEntity assembly in entities)
            {
                if (readWithUnit)
                {
                    assembly.Unit = ReadCache.UnitByNameCache.Resolve(ServiceStrategyFactory, assembly.UnitName);
                }

                if (readWithAttachments)
                {
                    AssemblyAttachmentEntityCollection currentAttachments;
                    // An assembly with no attachments gets an empty collection rather than null,
                    // so Attachments is never null when attachments were requested.
                    if (!attachments.TryGetValue(assembly.Id, out currentAttachments))
                    {
                        currentAttachments = new AssemblyAttachmentEntityCollection();
                    }

                    assembly.Attachments = currentAttachments;
                }
            }
        }

        /// <summary>
        /// The single-assembly path queries attachments by this assembly's id only; an entity with
        /// Id 0 or less receives an empty collection.
        /// </summary>
        protected void ReadBaseRelatedEntities(AssemblyEntity entity)
        {
            if (entity == null) { return; }

            if (AssemblyEntity.ShouldReadWithUnit(ReadOptions))
            {
                entity.Unit = ReadCache.UnitByNameCache.Resolve(ServiceStrategyFactory, entity.UnitName);
            }

            if (AssemblyEntity.ShouldReadWithAttachments(ReadOptions))
            {
                entity.Attachments = ReadAssemblyAttachmentsByAssemblyId(entity.Id);
            }
        }

        /// <summary>
        /// A HashSet gathers the distinct assembly ids so each parent is requested once:
        /// attachments with AssemblyId 7, 7 and 9 pass {7, 9} to ReadAssemblies.
        /// </summary>
        private void ReadRelatedEntities(ICollection<AssemblyAttachmentEntity> entities)
        {
            if (!AssemblyAttachmentEntity.ShouldReadWithParentEntity(ReadOptions)) { return; }

            var identities = new HashSet<int>();

            foreach (AssemblyAttachmentEntity entity in entities)
            {
                identities.Add(entity.AssemblyId);
            }

            var parents = ReadAssemblies(identities);

            foreach (AssemblyAttachmentEntity entity in entities)
            {
                AssemblyEntity parent;
                // TryGetValue sets parent to null on a miss, so attachments whose parent was not
                // returned end with a null ParentEntity.
                parents.TryGetValue(entity.AssemblyId, out parent);

                entity.ParentEntity = parent;
            }
        }

        /// <summary>
        /// For one attachment, the parent is read through a new service strategy factory, disposed
        /// after the read, using fresh default read options and a new cache rather than this
        /// strategy's own.
        /// </summary>
        private void ReadRelatedEntities(AssemblyAttachmentEntity entity)
        {
            if (entity == null) { return; }

            if (!AssemblyAttachmentEntity.ShouldReadWithParentEntity(ReadOptions)) { return; }

            using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                var readOptions = new EntityReadOptions();
                var readCache = new EntityReadCacheSet(ConnectionInfo, readOptions);

                // DB type 'real'
                var estimateConnectionInfo = ConnectionInfo as EstimateConnectionInfo;
                if (estimateConnectionInfo != null)
                {
                    IEstimateAssemblyServiceStrategy estimateParentServiceStrategy =
                        serviceStrategyFactory.CreateEstimateAssemblyServiceStrategy(estimateConnectionInfo, readOptions, readCache);

                    entity.ParentEntity = estimateParentServiceStrategy.ReadAssemblyById(entity.AssemblyId);
                }

                // DB type 'standard'
                else
                {
                    // If ConnectionInfo is not an EstimateConnectionInfo, the cast below throws
                    // InvalidCastException unless it is a StandardDBConnectionInfo.
                    IStandardDBAssemblyServiceStrategy standardDbParentServiceStrategy =
                        serviceStrategyFactory.CreateStandardDBAssemblyServiceStrategy((StandardDBConnectionInfo)ConnectionInfo, readOptions, readCache);

                    entity.ParentEntity = standardDbParentServiceStrategy.ReadAssemblyById(entity.AssemblyId);
                }
            }
        }

        /// <summary>
        /// Builds an attachment from one row with the reader for the active database type; it
        /// starts as Unchanged and carries this strategy's connection and read options.
        /// </summary>
        private AssemblyAttachmentEntity ReadAssemblyAttachmentEntity(IDataRecord reader)
        {
            return new AssemblyAttachmentEntity(ConnectionInfo is EstimateConnectionInfo
                                                    ? AssemblyAttachmentValues.EstimateDBRead(reader)
                                                    : AssemblyAttachmentValues.StandardDBRead(reader), EntityState.Unchanged)
                   {
                       ConnectionInfo = ConnectionInfo,
                       ReadOptions = ReadOptions
                   };
        }

        /// <summary>
        /// Reads attachments through a separate strategy with default read options, adds them to
        /// this strategy's attachment cache, and groups them by AssemblyId: attachments A(1), B(1),
        /// C(2) give {1: [A, B], 2: [C]}.
        /// </summary>
        private IDictionary<int, AssemblyAttachmentEntityCollection> ReadAttachmentsByAssemblyId()
        {
            var readOptions = new EntityReadOptions();
            var readCache = new EntityReadCacheSet(ConnectionInfo, readOptions);
            IAssemblyServiceStrategy assemblyServiceStrategy;
            var estimateConnectionInfo = ConnectionInfo as EstimateConnectionInfo;

            if (estimateConnectionInfo != null)
            {
                assemblyServiceStrategy = ServiceStrategyFactory.CreateEstimateAssemblyServiceStrategy(
                    estimateConnectionInfo, readOptions, readCache);
            }
            else
            {
                assemblyServiceStrategy = ServiceStrategyFactory.CreateStandardDBAssemblyServiceStrategy(
                    (StandardDBConnectionInfo)ConnectionInfo, readOptions, readCache);
            }

            // Attachments come back name-sorted, and grouping keeps that order within each
            // assembly's collection.
            AssemblyAttachmentEntityCollection attachments = assemblyServiceStrategy.ReadAssemblyAttachments();
            ReadCache.AssemblyAttachmentCache.AddAll(attachments);

            var attachmentsMap = new Dictionary<int, AssemblyAttachmentEntityCollection>();
            foreach (AssemblyAttachmentEntity attachment in attachments)
            {
                AssemblyAttachmentEntityCollection filtered;
                if (!attachmentsMap.TryGetValue(attachment.AssemblyId, out filtered))
                {
                    filtered = new AssemblyAttachmentEntityCollection();
                    attachmentsMap.Add(attachment.AssemblyId, filtered);
                }

                filtered.Add(attachment);
            }

            return attachmentsMap;
        }

        /// <summary>
        /// Writer policy for assembly detail rows; it inserts and updates, and deleting a single
        /// entity is not supported.
        /// </summary>
        internal sealed class AssemblyDetailEntityWriterPolicy : SqlEntityWriterPolicy<AssemblyDetailEntity>
        {
            public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
            {
                // This minimum, with the default maximum, is passed to the base bulk method along
                // with the update and insert procedures.
                const int minimumBatchSize = 20;

                InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_AssemblyDetail_BulkUpdate]",
                    "[dbo].[est_AssemblyDetail_BulkInsert]",
                    AssemblyDetailValues.EstimateDBCreateTableValuedParameterColumns,
                    AssemblyDetailValues.StandardDBCreateTableValuedParameterColumns,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id,
                    minimumBatchSize,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, AssemblyDetailEntity entity)
            {
                InsertOrUpdate(
                    context,
                    helper,
                    transaction,
                    id => entity.Id = id,
                    entity,
                    "AssemblyDetail",
                    entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                    entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
            }

            /// <summary>
            /// Rows with a non-positive ParentId are never written. For standard DB entities whose
            /// item entity is already loaded, both PhaseCode and ItemCodeInternal must be
            /// non-empty; estimate DB entities or those without a loaded item pass. Example:
            /// standard DB, item loaded, PhaseCode "" gives false.
            /// </summary>
            internal override bool GetIsEntityWritable(AssemblyDetailEntity entity)
            {
                if (entity == null || entity.ParentId <= 0) { return false; }

                return !entity.IsStandardDB || entity.ItemEntityNoLazyLoad == null ||
                       (!String.IsNullOrEmpty(entity.PhaseCode) && !String.IsNullOrEmpty(entity.ItemCodeInternal));
            }

            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, AssemblyDetailEntity entity)
            {
                // Any single delete through this policy throws NotSupportedException.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Writer policy for attachment rows, covering bulk insert, update and delete plus single
        /// deletes.
        /// </summary>
        internal sealed class AssemblyAttachmentEntityWriterPolicy : SqlEntityWriterPolicy<AssemblyAttachmentEntity>
        {
            public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
            {
                // If either one of the names are changed the procedure must use a stricter comparison
                // to yield consistent behavior (use case sensitive varchar compare instead of ntext).
                bool namesModified = TwoOrMoreNamesModified(entitiesInfo);
                // When two or more names change, a minimum of 0 and a maximum of Int32.MaxValue
                // replace 20 and the default maximum in the call to the base method.
                int minimumBatchSize = namesModified ? 0 : 20;
                int maximumBatchSize = namesModified ? Int32.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;

                InsertOrUpdateEntities(
                    context,
                    helper,
                    transaction,
                    entitiesInfo,
                    "[dbo].[est_AssemblyAttachment_BulkUpdate]",
                    "[dbo].[est_AssemblyAttachment_BulkInsert]",
                    AssemblyAttachmentValues.EstimateDBCreateTableValuedParameterColumns,
                    AssemblyAttachmentValues.StandardDBCreateTableValuedParameterColumns,
                    (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                    (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                    (entity, id) => entity.Id = id,
                    minimumBatchSize,
                    maximumBatchSize);
            }

            public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Bulk deletes are keyed by attachment Id, with a minimum of 5 and the default
                // maximum passed to the base method.
                const int minimumBatchSize = 5;

                DeleteEntities(
                    helper,
                    transaction,
                    entitiesInfo,
                    e => e.Id,
                    "[dbo].[est_AssemblyAttachment_BulkDelete]",
                    minimumBatchSize,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, AssemblyAttachmentEntity entity)
            {
                InsertOrUpdate(
                    context,
                    helper,
                    transaction,
                    id => entity.Id = id,
                    entity,
                    "AssemblyAttachment",
                    entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                    entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
            }

            internal override bool GetIsEntityWritable(AssemblyAttachmentEntity entity)
            {
                // An attachment is writable only when it is non-null and belongs to an assembly
                // with a positive id.
                return entity != null && entity.AssemblyId > 0;
            }

            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, AssemblyAttachmentEntity entity)
            {
                // A null helper or entity throws, while an unsaved or unwritable attachment below
                // is skipped silently without a database call.
                if (helper == null) { throw new ArgumentNullException("helper"); }
                if (entity == null) { throw new ArgumentNullException("entity"); }

                if (entity.Id <= 0 || !GetIsEntityWritable(entity)) { return; }

                var parameters = new[]
                {
                    helper.CreateEstimateIdParameter(),
                    helper.CreateParameter("AssemblyAttachmentId", entity.Id)
                };

                helper.ExecuteNonReaderStoredProcedure(
                    transaction,
                    "[dbo].[est_AssemblyAttachment_Delete]",
                    parameters);
            }

            /// <summary>
            /// Counts attachments whose name is modified and stops at the second: flags false,
            /// true, true return true on the third item. Each Entity is cast to
            /// AssemblyAttachmentEntity, so any other entity type throws InvalidCastException.
            /// </summary>
            private static bool TwoOrMoreNamesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
            {
                const int requiredCnt = 2;
                int modifiedCnt = 0;
                foreach (EntityWriteInfo entityInfo in entitiesInfo)
                {
                    var asstAttachment = (AssemblyAttachmentEntity)entityInfo.Entity;
                    if (asstAttachment.IsNameModified)
                    {
                        modifiedCnt++;
                        if (modifiedCnt >= requiredCnt) 
                            return true;
                    }
                }
                return false;
            }
        }
    }
}
