/*
 * Reads phase records from SQL Server and writes phase changes back, with one branch for estimate
 * connections and one for the standard database. The read methods pick SQL text or stored
 * procedures depending on whether ConnectionInfo is an EstimateConnectionInfo. Each row becomes a
 * PhaseEntity through ReadPhaseEntity, collections are sorted by phase code, and units are
 * attached from the shared read cache when the read options ask for them. The nested writer policy
 * checks estimate changes against phases that are still referenced before it writes. In the
 * standard branch, phases whose code changed go through one bulk procedure together with the item
 * rows that carry that code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using DorriVia.Data.EntityValues;
using DorriVia.Resources;

namespace DorriVia.Data.SqlClient
{
    /// <summary>
    /// Every query here is chosen by the connection type captured in the base class, so one
    /// instance reads only estimate-scoped rows or only standard-database rows.
    /// </summary>
    internal sealed class SqlPhaseServiceStrategy : SqlServiceStrategy, IPhaseServiceStrategy
    {
        internal SqlPhaseServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, ConnectionInfo connectionInfo,
            EntityReadOptions readOptions, EntityReadCacheSet readCache)
            : base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
        {
        }

        public PhaseEntityCollection ReadPhases()
        {
            // Estimate databases hold phases for many estimates, so only this mode filters on
            // @EstimateId; the standard text has no such filter.
            var isEstimate = ConnectionInfo is EstimateConnectionInfo;

            // Instead of executing count of rows separately first and then SELECT
            // (2/3 DB roundtrips) the count is added to the front to be only 1 roundtrip

            var commandText = isEstimate
                ? "SELECT COUNT(*) FROM [dbo].[Phase] WHERE [EstimateId] = @EstimateId"
                : "SELECT COUNT(*) FROM [dbo].[Phase]";
            // The semicolon splits the batch into two result sets, the count first and then the
            // procedure's rows, which the count-aware helper reads in that order.
            commandText += ";";

            commandText += "EXECUTE [dbo].[est_Phase_Select]";
            if (isEstimate)
            {
                // The procedure is only told the estimate in estimate mode; for an estimate
                // connection the batch becomes "SELECT COUNT(*) ... WHERE [EstimateId] =
                // @EstimateId;EXECUTE [dbo].[est_Phase_Select] @EstimateId = @EstimateId;".
                commandText += " @EstimateId = @EstimateId";
            }
            commandText += ";";

            // The estimate parameter is created in both modes, but only the estimate text refers
            // to it.
            var parameters = new[] { Helper.CreateEstimateIdParameter() };

            var entities = new PhaseEntityCollection();
            // The callback receives the capacity from the count result and sets it on the
            // collection before rows are added, so the list is sized once rather than growing as
            // rows arrive.
            Helper.ReadMultipleFromCommandTextWithCount(commandText, parameters, entities,
                capacity =>
                {
                    entities.Capacity = capacity;
                }, ReadPhaseEntity);

            // Sorting happens in memory after the read, so the order callers see comes from
            // OrderPhases and not from the procedure.
            OrderPhases(entities);
            // Units are resolved after sorting; because the sort key is only PhaseCode, resolving
            // first or second gives the same result.
            ReadRelatedEntities(entities);
            return entities;
        }

        public PhaseEntity ReadPhase(string phaseCode)
        {
            // A null or empty code returns null before any database call.
            if (string.IsNullOrEmpty(phaseCode)) return null;
            var commandText = ConnectionInfo is EstimateConnectionInfo
                ? @"
SELECT
    [PhaseId],
    [PhaseCode],
    [Description],
    [UnitName],
    [IsGroup],
    [JcCostCode],
    [Note]
FROM
    [dbo].[Phase]
WHERE
    [EstimateId] = @EstimateId
    AND [PhaseCode] = @PhaseCode " // format intentional
                : @"
SELECT
    [PhaseId],
    [PhaseCode],
    [Description],
    [UnitName],
    [IsGroup],
    [JcCostCode],
    [Note]
FROM
    [dbo].[Phase]
WHERE
    [PhaseCode] = @PhaseCode "; // format intentional

            // The code parameter has size 20, and the same size is used wherever a phase code is
            // sent in this class.
            var parameters = new[]
            {
                Helper.CreateEstimateIdParameter(),
                Helper.CreateParameter("PhaseCode", phaseCode, 20)
            };
            // A missing row gives a null entity, which ReadRelatedEntities(PhaseEntity) tolerates,
            // so null is what the caller gets back.
            var entity = Helper.ReadSingleFromCommandText(commandText, parameters, ReadPhaseEntity);

            ReadRelatedEntities(entity);
            return entity;
        }

        public PhaseEntityCollection ReadGroupPhases(bool isGroup)
        {
            // Both texts end in an open WHERE clause ("... AND " or "WHERE ") that the next lines
            // close, so they cannot be run on their own.
            var commandText = ConnectionInfo is EstimateConnectionInfo
                ? @"
SELECT
    [PhaseId],
    [PhaseCode],
    [Description],
    [UnitName],
    [IsGroup],
    [JcCostCode],
    [Note]
FROM
    [dbo].[Phase]
WHERE
    [EstimateId] = @EstimateId  AND "
                : @"
SELECT
    [PhaseId],
    [PhaseCode],
    [Description],
    [UnitName],
    [IsGroup],
    [JcCostCode],
    [Note]
FROM
    [dbo].[Phase]  WHERE ";

            // Closing the clause gives "[EstimateId] = @EstimateId AND [IsGroup] = @IsGroup;" in
            // estimate mode and "WHERE [IsGroup] = @IsGroup;" otherwise.
            commandText += " [IsGroup] = @IsGroup";
            commandText += ";";

            // Passing isGroup = true returns group headers, and false returns the ordinary phases.
            var parameters = new[]
            {
                Helper.CreateEstimateIdParameter(),
                Helper.CreateParameter("IsGroup", isGroup)
            };

            var phases = new PhaseEntityCollection();
            Helper.ReadMultipleFromCommandText(commandText, parameters, phases, ReadPhaseEntity);

            OrderPhases(phases);
            ReadRelatedEntities(phases);
            return phases;
        }

        /// <summary>
        /// The stored procedure works out group membership in the database from the given code; it
        /// gets the estimate parameter in both modes.
        /// </summary>
        public PhaseEntityCollection ReadPhasesInGroup(string groupPhaseCode)
        {
            var parameters = new[]
            {
                Helper.CreateEstimateIdParameter(),
                Helper.CreateParameter("GroupPhaseCode", groupPhaseCode, 20)
            };

            var phases = new PhaseEntityCollection();
            // No count comes first here, so the collection grows as rows are read.
            Helper.ReadMultipleFromStoredProcedure("[dbo].[est_Phase_SelectInGroupPhase]", parameters, phases, ReadPhaseEntity);

            ReadRelatedEntities(phases);
            OrderPhases(phases);
            return phases;
        }

        /// <summary>
        /// These are the phases the writer policy protects: their IDs block code, group-flag and
        /// delete changes on estimate connections.
        /// </summary>
        public PhaseEntityCollection ReadReferencedPhases()
        {
            var parameters = new[]
            {
                Helper.CreateEstimateIdParameter()
            };

            var phases = new PhaseEntityCollection();
            Helper.ReadMultipleFromStoredProcedure("[dbo].[est_Phase_SelectReferenced]", parameters, phases, ReadPhaseEntity);

            ReadRelatedEntities(phases);
            OrderPhases(phases);
            return phases;
        }

        /// <summary>
        /// Empty input gives null without a database call.
        /// </summary>
        public PhaseEntity ReadGroupPhase(string phaseCode)
        {
            if (string.IsNullOrEmpty(phaseCode)) return null;

            // This takes two round trips: one scalar query finds the group code, and ReadPhase
            // then loads the full group row.
            var groupPhase = GetGroupPhase(phaseCode);
            if (!string.IsNullOrEmpty(groupPhase))
            {
                // A phase with no group comes back as null or DBNull from the scalar; the "as
                // string" cast turns both into null, which ends in the null return below.
                return ReadPhase(groupPhase);
            }
            return null;
        }

        public PhaseEntity ReadLastNonGroupPhase()
        {
            var parameters = new[]
            {
                Helper.CreateEstimateIdParameter()
            };

            // The procedure defines which phase counts as last; only its single row is mapped.
            var entity = Helper.ReadSingleFromStoredProcedure("[dbo].[est_Phase_SelectLastNonGroup]", parameters, ReadPhaseEntity);
            ReadRelatedEntities(entity);
            return entity;
        }

        public int ReadPhaseCount()
        {
            // This is a separate count query and is not tied to the count built into ReadPhases.
            return Helper.ReadEntityCount("Phase");
        }

        private static void OrderPhases(PhaseEntityCollection entities)
        {
            // The comparison uses the current culture and ignores case, so the order is lexical,
            // not numeric: "a10" sorts before "A2" because '1' comes before '2', and "ab" ties
            // with "AB".
            entities.ItemsList.Sort((x, y) => string.Compare(x.PhaseCode, y.PhaseCode, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Each entity is marked Unchanged so that a later write sees no changes until a property
        /// is set, and it carries the strategy's connection and read options so its own later reads
        /// use the same settings.
        /// </summary>
        private PhaseEntity ReadPhaseEntity(IDataRecord reader)
        {
            // The column layout read from the record depends on the connection type, matching the
            // estimate and standard SELECT lists above.
            return new PhaseEntity(ConnectionInfo is EstimateConnectionInfo ? PhaseValues.EstimateDBRead(reader) : PhaseValues.StandardDBRead(reader),
                                   EntityState.Unchanged)
                   {
                       ConnectionInfo = ConnectionInfo,
                       ReadOptions = ReadOptions
                   };
        }

        /// <summary>
        /// Whatever the procedure returns is cast to string; a non-string value would also become
        /// null.
        /// </summary>
        private string GetGroupPhase(string phaseCode)
        {
            var parameters = new[]
            {
                Helper.CreateEstimateIdParameter(),
                Helper.CreateParameter("PhaseCode", phaseCode, 20)
            };

            return Helper.ExecuteCommand("[dbo].[est_Phase_SelectGroupPhase]", CommandType.StoredProcedure,
                                         parameters, command => command.ExecuteScalar()) as string;
        }

        private void ReadRelatedEntities(PhaseEntity entity)
        {
            if (entity == null) return;

            // Units are only loaded when the read options request them, which avoids extra lookups
            // otherwise.
            if (PhaseEntity.ShouldReadWithUnit(ReadOptions))
            {
                // The unit is found by its name through the shared cache, so many phases that
                // share a unit name need only one resolution.
                entity.Unit = ReadCache.UnitByNameCache.Resolve(ServiceStrategyFactory, entity.UnitName);
            }
        }

        /// <summary>
        /// Unlike the single-entity overload there is no null check, so the collection must not be
        /// null; every caller here passes a newly created one.
        /// </summary>
        private void ReadRelatedEntities(PhaseEntityCollection entities)
        {
            if (PhaseEntity.ShouldReadWithUnit(ReadOptions))
            {
                foreach (var entity in entities)
                {
                    // Each entity is resolved on its own, with the cache absorbing repeated names.
                    entity.Unit = ReadCache.UnitByNameCache.Resolve(ServiceStrategyFactory, entity.UnitName);
                }
            }
        }

        /// <summary>
        /// Internal Use Only: This type is meant to provide optimized
        /// database CRUD operations that are not normally necessary for
        /// direct public use. End users normally do not need to create
        /// instances of this type. Instead most end users should only
        /// need to create instances of entity services such as the
        /// UnitService type to partake in CRUD operations.
        /// </summary>
        internal sealed class PhaseEntityWriterPolicy : SqlEntityWriterPolicy<PhaseEntity>
        {
            // This type is immutable. No actual fields and treated as one.

            /// <summary>
            /// Inserts or updates the specified entities.
            /// </summary>
            /// <param name="context">The entity write context.</param>
            /// <param name="helper">The database helper instance.</param>
            /// <param name="transaction">The database transaction instance.</param>
            /// <param name="allEntities">The entities that should be written.</param>
            /// <param name="entitiesInfo">The entities that are targeted by this write policy.</param>
            public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction,
                                                        IDictionary<Type, ISet<EntityWriteInfo>> allEntities, ICollection<EntityWriteInfo> entitiesInfo)
            {
                // The null checks run before any database work, so a bad argument fails before
                // anything is written.
                if (context == null) throw new ArgumentNullException("context");

                if (helper == null) throw new ArgumentNullException("helper");

                if (entitiesInfo == null) throw new ArgumentNullException("entitiesInfo");

                if (allEntities == null) throw new ArgumentNullException("allEntities");

                if (helper.ConnectionInfo is EstimateConnectionInfo)
                {
                    // This verification runs before anything is written, so a rejected change
                    // leaves the database unchanged by this call.
                    VerifyNoModifiedReferencedPhases(helper, entitiesInfo);
                    // Example: if two entities changed their phase code, the minimum batch size is
                    // 0 and the maximum is int.MaxValue; if only one changed, 20 and the default
                    // maximum are used.
                    var hasTwoOrMorePhaseCodesModified = TwoOrMorePhaseCodesModified(entitiesInfo);
                    // When there is exactly one or zero phase code modified, then we want items and phase table updated separately.
                    var batchMinimumSize = hasTwoOrMorePhaseCodesModified ? 0 : 20;
                    // When there are more than one phase code modified, we want all phase codes updated and items in one batch.
                    var batchMaximumSize = hasTwoOrMorePhaseCodesModified ? int.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;
                    InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_Phase_BulkUpdate]",
                                           "[dbo].[est_Phase_BulkInsert]", PhaseValues.EstimateDBCreateTableValuedParameterColumns,// format intentional
                                           PhaseValues.StandardDBCreateTableValuedParameterColumns,
                                           (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                                           (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                                           (entity, id) => entity.Id = id,
                                           batchMinimumSize,
                                           batchMaximumSize);
                }
                else
                {
                    // Phases whose code changed go into updatePhases for BulkUpdate; all the rest
                    // go into insertOrUpdatePhases for the generic path.
                    GetUpdateBatchCollections(e => e.IsPhaseCodeModified, entitiesInfo, out var updatePhases, out var insertOrUpdatePhases);

                    // The code-change procedure only runs when at least one phase code changed.
                    if (updatePhases.Count > 0)
                    {
                        BulkUpdate(context, helper, transaction, allEntities, updatePhases);
                    }

                    // The remaining entities always use the standard column set and row writer,
                    // passed next to the estimate ones that the shared routine takes as arguments.
                    InsertOrUpdateEntities(context, helper, transaction, insertOrUpdatePhases, "[dbo].[est_Phase_BulkUpdate]",
                                           "[dbo].[est_Phase_BulkInsert]", PhaseValues.EstimateDBCreateTableValuedParameterColumns,// format intentional
                                           PhaseValues.StandardDBCreateTableValuedParameterColumns,
                                           (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
                                           (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
                                           (entity, id) => entity.Id = id,
                                           20,
                                           DefaultMaximumInsertOrUpdateBatchSize);
                }
            }

            /// <summary>
            /// Deletes the specified entities.
            /// </summary>
            /// <param name="helper">The database helper instance.</param>
            /// <param name="transaction">The database transaction instance.</param>
            /// <param name="entitiesInfo">The entities that should be deleted.</param>
            public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Referenced phases can only be blocked from deletion on estimate connections; the
                // standard branch deletes without this check.
                if (helper.ConnectionInfo is EstimateConnectionInfo)
                {
                    VerifyNoDeletePendingReferencedPhases(helper, entitiesInfo);
                }

                // Entities are deleted in bulk by Id, with a minimum batch size of 5 rather than
                // the 20 used for writes.
                DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_Phase_BulkDelete]",
                               5, DefaultMaximumInsertOrUpdateBatchSize);
            }

            /// <summary>
            /// Perform the actual writing/insert/update of an entity.
            /// </summary>
            /// <param name="context">The entity write context.</param>
            /// <param name="helper">The database helper instance.</param>
            /// <param name="transaction">The database transaction instance.</param>
            /// <param name="entity">The entity that should be written.</param>
            internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, PhaseEntity entity)
            {
                // The table name "Phase" and both parameter builders are passed, and the shared
                // routine picks one; the new Id is stored back on the entity through the callback.
                InsertOrUpdate(context, helper, transaction, i => entity.Id = i, entity, "Phase",
                               entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                               entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
            }

            /// <summary>
            /// Perform the actual write of deleting an entity.
            /// </summary>
            /// <param name="helper">The database helper instance.</param>
            /// <param name="transaction">The database transaction instance.</param>
            /// <param name="entity">The entity that should be deleted.</param>
            /// <exception cref="ArgumentNullException">
            /// <para><paramref name="helper"/> is null.</para>
            /// <para>- or - </para>
            /// <para><paramref name="entity"/> is null.</para>
            /// </exception>
            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, PhaseEntity entity)
            {
                if (helper == null) throw new ArgumentNullException("helper");

                if (entity == null) throw new ArgumentNullException("entity");

                // Delete() must ensure that it only run when the entity has a valid ID.
                // Otherwise it might delete many objects in the DB because the WHERE clause might be reduced to only
                // delete by EstimateID - which would be catastrophic.

                if (entity.Id <= 0) return;

                // The delete is limited to both the estimate and the phase Id.
                var parameters = new[]
                {
                    helper.CreateEstimateIdParameter(),
                    helper.CreateParameter("PhaseId", entity.Id)
                };

                helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_Phase_Delete]", parameters);
            }

            /// <summary>
            /// Only code or group-flag changes on Modified entities are checked, because other
            /// edits to a referenced phase are allowed. Every entry is cast to PhaseEntity.
            /// </summary>
            private static void VerifyNoModifiedReferencedPhases(SqlCrudHelper helper, IEnumerable<EntityWriteInfo> entitiesInfo)
            {
                var modifiedPhaseIds = new HashSet<int>();
                foreach (var entityInfo in entitiesInfo)
                {
                    var entity = (PhaseEntity)entityInfo.Entity;
                    if (entity.EntityStateNoUpdate == EntityState.Modified &&
                        (entity.CurrentValues.PhaseCode != entity.OriginalValues.PhaseCode ||
                         entity.CurrentValues.IsGroup != entity.OriginalValues.IsGroup))
                    {
                        modifiedPhaseIds.Add(entity.Id);
                    }
                }

                // With nothing to check, the extra read of referenced phases is skipped.
                if (modifiedPhaseIds.Count == 0) return;

                // The referenced set is read through a new PhaseService on the same connection
                // info, not through the transaction passed to the writer.
                var phaseService = new PhaseService(helper.ConnectionInfo);
                var referencedPhaseIds = phaseService.ReadReferencedPhases().Select(e => e.Id);
                // One overlap is enough to reject the whole write with NotSupportedException.
                if (modifiedPhaseIds.Overlaps(referencedPhaseIds))
                {
                    throw new NotSupportedException(Strings.ModifyReferencedPhaseCodeErrorMsg);
                }
            }

            private static void VerifyNoDeletePendingReferencedPhases(SqlCrudHelper helper, IEnumerable<EntityWriteInfo> entitiesInfo)
            {
                // New entities with Id 0 can be collected here too; they only fail the check if a
                // referenced phase has the same Id.
                var deletePendingPhaseIds = new HashSet<int>();
                foreach (var entityInfo in entitiesInfo)
                {
                    var entity = (PhaseEntity)entityInfo.Entity;
                    if (entity.EntityStateNoUpdate == EntityState.DeletePending)
                    {
                        deletePendingPhaseIds.Add(entity.Id);
                    }
                }

                if (deletePendingPhaseIds.Count == 0) return;

                var phaseService = new PhaseService(helper.ConnectionInfo);
                var referencedPhaseIds = phaseService.ReadReferencedPhases().Select(e => e.Id);
                if (deletePendingPhaseIds.Overlaps(referencedPhaseIds))
                {
                    throw new NotSupportedException(Strings.DeleteReferencedPhaseCodeErrorMsg);
                }
            }

            /// <summary>
            /// The loop stops at the second modified code, so large batches are not scanned in full
            /// once the answer is known.
            /// </summary>
            private static bool TwoOrMorePhaseCodesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
            {
                var modifiedPhaseCount = 0;
                foreach (var entityInfo in entitiesInfo)
                {
                    if (((PhaseEntity)entityInfo.Entity).IsPhaseCodeModified)
                    {
                        modifiedPhaseCount++;
                        if (modifiedPhaseCount >= 2) return true;
                    }
                }
                return false;
            }

            private static void BulkUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction,
                                           IDictionary<Type, ISet<EntityWriteInfo>> allEntities, ICollection<EntityWriteInfo> updatePhases)
            {
                var unique = new HashSet<int>();
                // The Id filter keeps the first entry for each phase; ToList runs the filter once,
                // because running it again would find every Id already in the set and drop all
                // rows.
                updatePhases = updatePhases.Where(e => unique.Add(((PhaseEntity)e.Entity).Id)).ToList();

                // Items are taken from the whole write set, not just the phase entries, so their
                // changed phase codes are sent in the same procedure call.
                var updateItemsInfo = GetItemUpdatePhaseCodeItemCodeEntities(context, allEntities);
                // The item table is created first and disposed last; if the phase table fails, the
                // outer using still disposes the item table.
                using (var inputItemTable = CreateTableParameter<StandardDBItemEntity>(context, updateItemsInfo, StandardDBItemValues.CreateTableValuedParameterColumns, // format intentional
                                                                 (entity, rowId, rows) => entity.CurrentValues.AddTableValuedParameterRow(rowId, rows)))
                {
                    using (var inputPhaseTable = CreateTableParameter(context, updatePhases, PhaseValues.StandardDBCreateTableValuedParameterColumns, // format intentional
                                                                      GetPhaseEntityAddRowAction(false)))
                    {
                        // The two structured parameters send the phase rows and the item rows
                        // together in one call.
                        var parameters = new[]
                        {
                            helper.CreateEstimateIdParameter(),
                            helper.CreateStructuredParameter("InputPhaseTable", inputPhaseTable),
                            helper.CreateStructuredParameter("InputItemTable", inputItemTable)
                        };

                        helper.ExecuteCommand(transaction, "[dbo].[est_Phase_BulkUpdatePhaseCode]", CommandType.StoredProcedure,
                                              parameters, // format intentional
                                              command =>
                                              {
                                                  // An empty result means success; a row means a phase
                                                  // could not be updated.
                                                  using (var reader = command.ExecuteReader())
                                                  {
                                                      if (reader.Read())
                                                      {
                                                          var phases = updatePhases.Select(e => (PhaseEntity)e.Entity).ToList();
                                                          // The first column is the row index assigned in
                                                          // CreateTableParameter, counted from 0 in
                                                          // updatePhases order; for example, a returned 2
                                                          // names the third phase after the duplicates were
                                                          // removed.
                                                          var entityId = reader.GetInt32(0);
                                                          // The exception is thrown inside the command
                                                          // callback, so the write fails and no success value
                                                          // is returned.
                                                          throw CreateEntityDeletedException(phases[entityId]);
                                                      }
                                                  }
                                                  // The value returned only stands for success;
                                                  // BulkUpdate does not use it.
                                                  return 1;
                                              });
                    }
                }
            }

            private static DataTable CreateTableParameter<TEntity>(EntityWriteContext context, ICollection<EntityWriteInfo> entitiesInfo,
                                                                   Func<DataColumn[]> createColumnsFunction, Action<TEntity, int, DataRowCollection> addRowAction) where TEntity : Entity
            {
                var table = new DataTable();

                try
                {
                    // The invariant locale keeps culture-sensitive DataTable behaviour from
                    // depending on the thread culture.
                    table.Locale = CultureInfo.InvariantCulture;
                    table.Columns.AddRange(createColumnsFunction());
                    // The capacity hint equals the number of entities, because each one adds
                    // exactly one row.
                    table.MinimumCapacity = entitiesInfo.Count;

                    var rowId = 0;
                    foreach (var entityInfo in entitiesInfo)
                    {
                        var entity = (TEntity)entityInfo.Entity;
                        // The entity's pre-write hook runs before its values are copied, so
                        // anything it changes ends up in the row.
                        entity.BeforeInsertOrUpdate(context);
                        addRowAction(entity, rowId, table.Rows);
                        // Row IDs start at 0 and follow enumeration order, which lets BulkUpdate
                        // map a returned index back to an entity.
                        rowId++;
                    }
                }
                catch
                {
                    // On any failure the partly filled table is disposed before the exception is
                    // rethrown, because the caller never receives it.
                    table.Dispose();
                    throw;
                }

                return table;
            }

            private static Action<PhaseEntity, int, DataRowCollection> GetPhaseEntityAddRowAction(bool isEstimate)
            {
                // isEstimate is captured when the delegate is built, so the branch is fixed for
                // every row; BulkUpdate passes false, which selects the standard row layout.
                return (entity, rowId, rows) =>
                {
                    if (isEstimate)
                    {
                        entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows);
                    }
                    else
                    {
                        entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows);
                    }
                };
            }

            private static ICollection<EntityWriteInfo> GetItemUpdatePhaseCodeItemCodeEntities(EntityWriteContext context,
                                                                                               IDictionary<Type, ISet<EntityWriteInfo>> allEntities)
            {
                // If the write set has no item type, the result is an empty list, so BulkUpdate
                // still sends an empty item table.
                if (!allEntities.TryGetValue(typeof(StandardDBItemEntity), out var entitiesInfo))
                {
                    // Return an empty list
                    return new List<EntityWriteInfo>();
                }

                var items = new List<EntityWriteInfo>();
                foreach (var entityInfo in entitiesInfo)
                {
                    var entity = (StandardDBItemEntity)entityInfo.Entity;
                    // Only modified items whose phase or item code changed are included, and their
                    // pre-write hook runs as they are collected.
                    if (entity.EntityStateNoUpdate == EntityState.Modified &&
                        entity.IsPhaseCodeItemCodeModified)
                    {
                        entity.BeforeInsertOrUpdate(context);
                        items.Add(entityInfo);
                    }
                }
                return items;
            }
        }
    }
}
