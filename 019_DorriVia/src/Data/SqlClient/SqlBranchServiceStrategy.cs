using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data.SqlClient
{
    /// <summary>
    /// Sql Estimate DB service strategy for branches.
    /// </summary>
    internal sealed class SqlBranchServiceStrategy : SqlServiceStrategy, IBranchServiceStrategy
    {
        /// <summary>
        /// Entity policy used for the Write function
        /// </summary>
        internal sealed class BranchEntityWriterPolicy : SqlEntityWriterPolicy<BranchEntity>
        {
            /// <summary>
            /// Inserts or Updates a collection of branches.
            /// </summary>
            /// <param name="context">The write context to get provider objects from.</param>
            /// <param name="helper">The sql crud helper to use.</param>
            /// <param name="transaction">The transaction to perform the write under.</param>
            /// <param name="allEntities">Complete dictionary of all entities to be written by their type.  Each element is a HashSet of EntityWriteInfo.</param>
            /// <param name="entitiesInfo">The specific entities to be written.</param>
            /// <exception cref="ArgumentNullException">
            /// Thrown if <paramref name="entitiesInfo"/> is <paramref name="null"/>.
            /// </exception>
            public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, IDictionary<Type, ISet<EntityWriteInfo>> allEntities, ICollection<EntityWriteInfo> entitiesInfo)
            {
                if (entitiesInfo == null)
                {
                    throw new ArgumentNullException("entitiesInfo");
                }

                // Cache the path length of all the entities to save time sorting them.
                var pathDepthMap = new Dictionary<Entity, int>(entitiesInfo.Count);
                // An entity listed more than once gets only one map entry. The sorted list still
                // keeps every listed entry.
                foreach (var ei in entitiesInfo)
                {
                    var branch = (BranchEntity)ei.Entity;
                    if (!pathDepthMap.ContainsKey(branch))
                    {
                        int pathLength = BranchEntity.GetBranchPathDepth(branch);
                        pathDepthMap.Add(branch, pathLength);
                    }
                }

                // Sort all entities so that we process parents first.
                var sortedEntitiesInfo = new List<EntityWriteInfo>(entitiesInfo);
                // Parents sort before their children because depth in the tree rises down the
                // path. For example, depth 1 sorts before depth 2, whatever order the entities
                // arrived in. Depths are looked up from the map, so each entity's path is walked
                // only once rather than on every comparison.
                sortedEntitiesInfo.Sort((x, y) => CompareBranchesForInsertOrUpdate(pathDepthMap, x.Entity, y.Entity));

                foreach (var ei in sortedEntitiesInfo)
                {
                    var entity = ei.Entity;
                    // Entities in any state other than AddPending or Modified are passed over
                    // here. Deletes go through Delete.
                    if (entity.EntityStateNoUpdate == EntityState.AddPending || entity.EntityStateNoUpdate == EntityState.Modified)
                    {
                        this.InsertOrUpdateEntity(context, helper, transaction, ei.Entity);
                    }
                }
            }

            /// <summary>
            /// Performs an insert or update operation with an entity.
            /// </summary>
            /// <param name="context">The write context to get provider objects from.</param>
            /// <param name="helper">The sql crud helper to use.</param>
            /// <param name="transaction">The transaction to perform the write under.</param>
            /// <param name="entity">The entity to be inserted or updated.</param>
            /// <exception cref="ArgumentNullException">
            /// Thrown if <paramref name="helper"/> or <paramref name="entity" /> is <paramref name="null"/>.
            /// </exception>
            internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, BranchEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException("helper");
                }
                if (entity == null)
                {
                    throw new ArgumentNullException("entity");
                }

                // If an ancestor is DeletePending or Deleted, we must skip the current entity.
                if (IsParentDeletePendingOrDeleted(entity))
                {
                    return;
                }

                entity.BeforeInsertOrUpdate(context);
                // The choice between insert and update is read after BeforeInsertOrUpdate. Any
                // state change made there therefore decides which procedure runs.
                bool isInsert = entity.EntityStateNoUpdate == EntityState.AddPending;
                string commandName = isInsert ? "[Security].[Branch_INSERT]" : "[Security].[Branch_UPDATE]";
                // The ID is set before the parameters are built, so an insert always sends a
                // non-empty ID. An entity that already has an ID keeps it.
                entity.Id = entity.Id == Guid.Empty ? Guid.NewGuid() : entity.Id;
                var parameters = entity.CurrentValues.EstimateDBCreateInsertUpdateParameters(isInsert);

                int ret = helper.ExecuteCommand(
                    transaction,
                    commandName,
                    System.Data.CommandType.StoredProcedure,
                    parameters,
                    command => command.ExecuteNonQuery());

                // An update that affects no rows means the record no longer exists.
                if (!isInsert && ret < 1)
                {
                    throw CreateEntityDeletedException(entity);
                }
            }

            /// <summary>
            /// Deletes a single branch.
            /// </summary>
            /// <param name="helper">Sql crud helper object.</param>
            /// <param name="transaction">The transaction to perform the write under.</param>
            /// <param name="entity">The entity to delete.</param>
            /// <exception cref="ArgumentNullException">
            /// Thrown if <paramref name="helper"/> or <paramref name="entity" /> is <paramref name="null"/>.
            /// </exception>
            protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, BranchEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException("helper");
                }
                if (entity == null)
                {
                    throw new ArgumentNullException("entity");
                }

                // An entity with an empty ID has nothing to delete, so no command is sent for it.
                if (entity.Id != Guid.Empty)
                {
                    // If an ancestor is DeletePending or Deleted, we must skip the current entity.
                    if (IsParentDeletePendingOrDeleted(entity))
                    {
                        return;
                    }

                    var parameters = new[]
                    {
                        helper.CreateParameter("ID", entity.Id)
                    };

                    helper.ExecuteNonReaderStoredProcedure(transaction, "[Security].[Branch_DELETE]", parameters);
                }
            }

            private static int CompareBranchesForInsertOrUpdate(IDictionary<Entity, int> depthMap, Entity entity1, Entity entity2)
            {
                // Sort on the depth of the branch in the tree.  This ensures that parents are saved before children, but can still reparent the child (in the event
                // that the child itself will also be saved later in the tree.
                int pathComparison = depthMap[entity1].CompareTo(depthMap[entity2]);
                if (pathComparison == 0)
                {
                    // Entity state no Update is used here so we do not trigger a pull of the EntityState property value
                    // if it does not already exist (may happen after a paging read of a file that is not locked).
                    return -entity1.EntityStateNoUpdate.CompareTo(entity2.EntityStateNoUpdate);
                }

                return pathComparison;
            }

            /// <summary>
            /// Is the parent branch of the argument branch DeletePending? If the parent has
            /// a DeletePending track state, that means it has a child that's DeletePending
            /// and it too will cascade delete. In SQL, the child will vanish and there
            /// will be no need to explicitly DELETE the child. If we then execute
            /// the INSERT INTO EXCEPT SELECT FROM statement, but with the child's ID
            /// as the input ID, because the child was DeletePending, it's already gone and
            /// the INSERT will fail with a primary key error.  This test is used to
            /// determine whether to execute the INSERT statement (we do that only when
            /// the parent isn't DeletePending).
            /// </summary>
            /// <param name="entity">The entity to test.</param>
            /// <returns>True if the argument entity has any ancestor that is DeletePending or Deleted.</returns>
            private static bool IsParentDeletePendingOrDeleted(BranchEntity entity)
            {
                // This walks every ancestor up to the root, not just the direct parent. The
                // entity's own state is never checked. A cycle in ParentEntity would keep this
                // loop running forever.
                while (entity != null)
                {
                    // This reads EntityState, not EntityStateNoUpdate, so it may pull the property
                    // value.
                    if (entity.ParentEntity != null && (entity.ParentEntity.EntityState == EntityState.DeletePending ||
                                                        entity.ParentEntity.EntityState == EntityState.Deleted))
                    {
                        return true;
                    }
                    entity = entity.ParentEntity;
                }

                return false;
            }
        }

        internal SqlBranchServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, EstimateDBConnectionInfo connectionInfo)
            : base(serviceStrategyFactory, connectionInfo, new EntityReadOptions(), new EntityReadCacheSet(connectionInfo, new EntityReadOptions()))
        {
        }

        /// <summary>
        /// Connection information of the data source where references will be read;
        /// </summary>
        public new EstimateDBConnectionInfo ConnectionInfo
        {
            get { return (EstimateDBConnectionInfo)base.ConnectionInfo; }
        }

        /// <summary>
        /// Reads the branches.
        /// </summary>
        /// <returns>A dictionary of the retrieved branches keyed by their id, never returns null.</returns>
        public IDictionary<Guid, BranchEntity> ReadBranches()
        {
            var collection = new Dictionary<Guid, BranchEntity>();

            Helper.ReadMultipleFromStoredProcedure(
                "[Security].[Branch_SELECT_Simple]",
                null,
                collection,
                this.ReadBranch,
                (branchCollection, entity) =>
                {
                    // Only branches with BranchType 2 are kept. Rows of any other type are dropped
                    // before parents are linked.
                    if (entity.CurrentValues.BranchType == 2)
                    {
                        // A duplicate ID from the query makes Dictionary.Add throw.
                        branchCollection.Add(entity.Id, entity);
                    }
                },
                activationCollection => activationCollection.Clear());

            // Resolve the parents assuming that they are in this data base.
            foreach (var branch in collection.Values)
            {
                if (branch.CurrentValues.ParentBranchID != Guid.Empty)
                {
                    BranchEntity parentEntity;
                    // TryGetValue leaves parentEntity null when the parent is not in the
                    // collection. The branch then ends up with no parent, including when the
                    // parent was filtered out by type.
                    collection.TryGetValue(branch.CurrentValues.ParentBranchID, out parentEntity);
                    branch.ParentEntity = parentEntity;
                }
            }

            // After all the branches are read, sort the children in name order
            foreach (var branch in collection.Values)
            {
                // Names are compared ignoring case under the current culture. The child order can
                // therefore differ between machines with different culture settings.
                branch.ChildBranches.ItemsList.Sort((entity1, entity2) => string.Compare(entity1.Name, entity2.Name, StringComparison.CurrentCultureIgnoreCase));
            }

            return collection;
        }

        /// <summary>
        /// Reads a branch from a data record.
        /// </summary>
        /// <param name="cols">Data record supplied from the DB query.</param>
        /// <returns>A new BranchEntity.</returns>
        private BranchEntity ReadBranch(IDataRecord cols)
        {
            var values = new BranchValues { ID = cols.GetGuid(0) };

            if (!cols.IsDBNull(1))
            {
                // The cast assumes the record comes from a SqlDataReader. Any other IDataRecord
                // implementation makes it throw InvalidCastException.
                var sqlBinaryValue = ((SqlDataReader)cols).GetSqlBinary(1);
                values.RowVersion = sqlBinaryValue.IsNull ? null : sqlBinaryValue.Value;
            }

            // Trailing spaces are trimmed from the name, for example "Site A   " becomes "Site A".
            // Column 2 must not be null, or GetString throws.
            values.Name = cols.GetString(2).TrimEnd();

            if (!cols.IsDBNull(3))
            {
                // A NULL parent column leaves ParentBranchID at its default value. ReadBranches
                // treats that value as meaning no parent.
                values.ParentBranchID = cols.GetGuid(3);
            }

            values.BranchType = cols.GetInt32(4);
            values.IsExpanded = cols.GetBoolean(5);

            // Entities that have just been read are marked Unchanged. InsertOrUpdateEntities
            // therefore skips them until they are modified.
            return new BranchEntity(values, EntityState.Unchanged)
            {
                ConnectionInfo = this.ConnectionInfo,
                ReadOptions = ReadOptions
            };
        }
    }
}
