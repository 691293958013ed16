namespace DorriVia.Data.SqlClient
{
  using Sage;
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Globalization;
  using System.Linq;
  using System.Reflection;

  /// <summary>
  /// SQL entity writer class.
  /// </summary>
  internal static class SqlEntityWriter
  {
    /// <summary>
    /// Write entity to storage.
    /// </summary>
    /// <param name="serviceStrategyFactory">
    /// Service strategy factory.
    /// </param>
    /// <param name="connectionInfo">
    /// Database connection information.
    /// </param>
    /// <param name="entity">
    /// Entity to be written.
    /// </param>
    internal static void WriteEntity(
      SqlServiceStrategyFactory serviceStrategyFactory, ConnectionInfo connectionInfo, Entity entity)
    {
      if (entity == null)
      {
        throw new ArgumentNullException("entity");
      }

      // A single entity is written with the lock check on and restricted to the destination
      // estimate.
      IList<Entity> entities = new Collection<Entity> { entity };
      WriteEntities(serviceStrategyFactory, connectionInfo, entities);
    }

    /// <summary>
    /// Write entities to storage.
    /// </summary>
    /// <param name="serviceStrategyFactory">
    /// Service strategy factory.
    /// </param>
    /// <param name="connectionInfo">
    /// Database connection information.
    /// </param>
    /// <param name="entities">
    /// Entities to be written.
    /// </param>
    /// <typeparam name="TEntity">
    /// Class deriving from <see cref="Entity"/>.
    /// </typeparam>
    internal static void WriteEntities<TEntity>(
      SqlServiceStrategyFactory serviceStrategyFactory, ConnectionInfo connectionInfo, IList<TEntity> entities)
      where TEntity : Entity
    {
      // Defaults: the estimate lock is checked, and all entities must belong to the destination.
      WriteEntities(serviceStrategyFactory, connectionInfo, entities, false, false);
    }

    /// <summary>
    /// Write entity container to storage.
    /// </summary>
    /// <param name="serviceStrategyFactory">
    /// Service strategy factory.
    /// </param>
    /// <param name="connectionInfo">
    /// The connection info.
    /// </param>
    /// <param name="container">
    /// Entity container to be written.
    /// </param>
    internal static void WriteEntities(
      SqlServiceStrategyFactory serviceStrategyFactory, ConnectionInfo connectionInfo, IEntityContainer container)
    {
      WriteEntities(serviceStrategyFactory, connectionInfo, container, false, false);
    }

    /// <summary>
    /// Write entities to storage.
    /// </summary>
    /// <param name="serviceStrategyFactory">
    /// Service strategy factory.
    /// </param>
    /// <param name="connectionInfo">
    /// Database connection information.
    /// </param>
    /// <param name="entities">
    /// Entities to be written.
    /// </param>
    /// <param name="skipLockCheck">
    /// If set to <c>true</c> skip the estimate lock check.
    /// </param>
    /// <param name="allowMultiEstimateWrite">
    /// If set to <c>true</c> allow a write operation over multiple estimates.
    /// </param>
    /// <typeparam name="TEntity">
    /// Class deriving from <see cref="Entity"/>.
    /// </typeparam>
    internal static void WriteEntities<TEntity>(
      SqlServiceStrategyFactory serviceStrategyFactory,
      ConnectionInfo connectionInfo,
      IList<TEntity> entities,
      bool skipLockCheck,
      bool allowMultiEstimateWrite)
      where TEntity : Entity
    {
      if (entities == null)
      {
        throw new ArgumentNullException("entities");
      }

      IEntityContainer container = new EntityListVisitor<TEntity>(entities);
      WriteEntities(serviceStrategyFactory, connectionInfo, container, skipLockCheck, allowMultiEstimateWrite);
    }

    /// <summary>
    /// Create a collection of entity type SQL policy types for writing.
    /// </summary>
    /// <returns>
    /// Dictionary of entity types and the SQL policy types used to write them.
    /// </returns>
    internal static IDictionary<Type, Type> CreatePolicies()
    {
      Dictionary<Type, Type> entityPolicyMap = new Dictionary<Type, Type>(50);
      Type policyType = typeof(ISqlEntityWriterPolicy);
      // Every concrete ISqlEntityWriterPolicy in this assembly is instantiated once to read its
      // EntityType. Two policies for the same entity type make Add throw. Because this runs from
      // the static field initializer, that surfaces as a TypeInitializationException on first use
      // of SqlEntityWriter.
      foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
      {
        if (policyType.IsAssignableFrom(type) && !type.IsAbstract)
        {
          ISqlEntityWriterPolicy policy = CreateEntityWriterPolicy(type);
          entityPolicyMap.Add(policy.EntityType, type);
        }
      }

      return entityPolicyMap;
    }

    /// <summary>
    /// Write entities to storage.
    /// </summary>
    /// <param name="serviceStrategyFactory">
    /// Service strategy factory.
    /// </param>
    /// <param name="connectionInfo">
    /// Database connection information.
    /// </param>
    /// <param name="container">
    /// Entity container to be written.
    /// </param>
    /// <param name="skipLockCheck">
    /// If set to <c>true</c> skip the estimate lock check.
    /// </param>
    /// <param name="allowMultiEstimateWrite">
    /// If set to <c>true</c> allow a write operation over multiple estimates.
    /// </param>
    private static void WriteEntities(
      SqlServiceStrategyFactory serviceStrategyFactory,
      ConnectionInfo connectionInfo,
      IEntityContainer container,
      bool skipLockCheck,
      bool allowMultiEstimateWrite)
    {
      if (container == null)
      {
        throw new ArgumentNullException("container");
      }

      // The order of these steps matters. Duplicates are checked only among the entities the
      // caller supplied. Generated subcontractors and the sequence counter are added next. The
      // recalculation decision comes last because it may set a flag on a totals entity already in
      // the map.
      IDictionary<Type, ISet<EntityWriteInfo>> entitiesToWrite =
        CollectEntities(allowMultiEstimateWrite, connectionInfo, container);
      VerifyEntitiesUnique(entitiesToWrite);
      AddAncillaryEstimateSubcontractEntities(serviceStrategyFactory, connectionInfo, entitiesToWrite);
      SetEstimateItemSequenceNumbers(serviceStrategyFactory, connectionInfo, entitiesToWrite);
      bool setRecalculate = GetSetEstimateRecalculate(connectionInfo, entitiesToWrite);
      // With nothing to write and no flag to set, return before the lock check, so no connection
      // or transaction is opened.
      if (entitiesToWrite.Count == 0 && !setRecalculate)
      {
        return;
      }

      SqlCrudHelper helper = new SqlCrudHelper(serviceStrategyFactory, connectionInfo);
      // The lock is validated once, before the retry loop, not on each attempt.
      if (!skipLockCheck)
      {
        helper.ValidateEstimateLock();
      }

      // The whole transaction is run again when a deadlock is detected. A failed attempt disposes
      // its transaction and, for catchable exceptions, restores every entity from its captured
      // rollback data before rethrowing, so the next attempt starts from the pre-write entity
      // values.
      EntityService.DeadlockRetryInfo.PerformActionWithRetry(
        () => WriteEntities(serviceStrategyFactory, helper, setRecalculate, entitiesToWrite),
        SqlCrudHelper.IsDeadlockException);

      // Entity states change only after the write succeeds. If the retries are exhausted, the
      // exception propagates and states stay pending. The container is revisited only when a
      // delete occurred, so that deleted entities are dropped from it.
      if (SetEntitiesStateByIteration(connectionInfo, entitiesToWrite.Values))
      {
        SetEntitiesStateByVisiting(container);
      }
    }

    /// <summary>
    /// Write entities to storage.
    /// </summary>
    /// <param name="serviceStrategyFactory">
    /// Service strategy factory.
    /// </param>
    /// <param name="helper">
    /// Helper class for performing CRUD operations.
    /// </param>
    /// <param name="setRecalculate">
    /// If set to <c>true</c> set the estimate recalculate flag.
    /// </param>
    /// <param name="entitiesToWrite">
    /// Entities to be written to the database.
    /// </param>
    private static void WriteEntities(
      SqlServiceStrategyFactory serviceStrategyFactory,
      SqlCrudHelper helper,
      bool setRecalculate,
      IDictionary<Type, ISet<EntityWriteInfo>> entitiesToWrite)
    {
      if (serviceStrategyFactory == null)
      {
        throw new ArgumentNullException("serviceStrategyFactory");
      }

      bool turnOffConstraints = GetTurnOffConstraints(helper, entitiesToWrite);
      EntityWriteContext context = new EntityWriteContext(ConnectionInfoNavigator.GetInstanceConnectionInfo(helper.ConnectionInfo));
      // Only the transaction is disposed in this method; the connection comes from the factory and
      // is left open.
      System.Data.SqlClient.SqlConnection connection = serviceStrategyFactory.GetOrCreateOpenConnection(helper.ConnectionInfo);
      System.Data.SqlClient.SqlTransaction transaction = null;
      try
      {
        // Get a SQL connection to optionally turn off constraints and/or set estimate recalculate.
        transaction = connection.BeginTransaction();
        if (turnOffConstraints)
        {
          TurnOffPhaseItemConstraints(helper, transaction);
        }

        // Deletes run first, in reverse dependency order, so child rows are removed before their
        // parents. Inserts and updates follow in forward order, so parents exist before their
        // children are written. Deleting first also frees key values that new rows in the same
        // batch may reuse.
        DeleteEntities(helper, transaction, entitiesToWrite);
        InsertOrUpdateEntities(context, helper, transaction, entitiesToWrite);
        // Re-enabling runs after all item writes, so the rebuild and the checks see the final
        // rows. If those rows break uniqueness or a foreign key, the statement fails and the whole
        // transaction is undone.
        if (turnOffConstraints)
        {
          TurnOnPhaseItemConstraints(helper, transaction);
        }

        // Runs inside the same transaction, so the recalculation flag is committed or discarded
        // together with the entity writes.
        SetRecalculate(helper, transaction, setRecalculate);
        transaction.Commit();
        transaction.Dispose();
      }
      catch (Exception ex)
      {
      // Attempt to rollback.  If any exception occurs, then simply rethrow the original exception.
        try
        {
          if (transaction != null)
          {
            // Dispose on an uncommitted SqlTransaction performs the rollback.
            transaction.Dispose();
          }
        }
        catch
        {
        }

        // Exceptions that ExceptionHelper does not class as catchable are rethrown without
        // restoring entities. OutOfMemoryException is the exception to this and still gets its
        // identities rolled back.
        if (!(ex is OutOfMemoryException) && !ExceptionHelper.IsCatchableExceptionType(ex))
        {
          throw;
        }

        RollbackIdentities(entitiesToWrite);
        throw;
      }
    }

    /// <summary>
    /// Turn off all phase item constraints.
    /// </summary>
    /// <param name="helper">
    /// SQL Crud helper class.
    /// </param>
    /// <param name="transaction">
    /// SQL transaction.
    /// </param>
    private static void TurnOffPhaseItemConstraints(SqlCrudHelper helper, System.Data.SqlClient.SqlTransaction transaction)
    {
      // The two unique Item indexes are disabled and the two phase foreign keys stop checking.
      // This keeps the intermediate states of a batch that changes phase codes on both phases and
      // items from being rejected.
      const string TurnOffPhaseItemConstraints =
        "\r\n    ALTER INDEX [UIX_Item_PhaseCode_ItemCode_Include_PriceLinks] ON [Item] DISABLE" +
        "\r\n    ALTER INDEX [UIX_Item_PriceUpdateCode_PhaseCode_ItemCode] ON [Item] DISABLE" +
        "\r\n    ALTER TABLE [Item] NOCHECK CONSTRAINT [FK_Item_PhaseCode]" +
        "\r\n    ALTER TABLE [Item] NOCHECK CONSTRAINT [FK_Item_GroupPhase]" +
        "\r\n";
      using (System.Data.SqlClient.SqlCommand command = helper.ConnectionInfo.CreateCommand(transaction.Connection))
      {
        command.Transaction = transaction;
        command.CommandText = TurnOffPhaseItemConstraints;
        command.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Turn on all phase item constraints.
    /// </summary>
    /// <param name="helper">
    /// SQL Crud helper class.
    /// </param>
    /// <param name="transaction">
    /// SQL transaction.
    /// </param>
    private static void TurnOnPhaseItemConstraints(SqlCrudHelper helper, System.Data.SqlClient.SqlTransaction transaction)
    {
      // REBUILD re-enables the disabled indexes and fails on duplicate keys. WITH CHECK CHECK
      // revalidates existing rows and leaves each constraint trusted. The ItemTableDetail and
      // AssemblyDetail foreign keys to Item are revalidated as well.
      const string TurnOnPhaseItemConstraints =
        "\r\n    ALTER INDEX [UIX_Item_PhaseCode_ItemCode_Include_PriceLinks] ON [Item] REBUILD" +
        "\r\n    ALTER INDEX [UIX_Item_PriceUpdateCode_PhaseCode_ItemCode] ON [Item] REBUILD" +
        "\r\n    ALTER TABLE [Item] WITH CHECK CHECK CONSTRAINT [FK_Item_PhaseCode]" +
        "\r\n    ALTER TABLE [Item] WITH CHECK CHECK CONSTRAINT [FK_Item_GroupPhase]" +
        "\r\n    ALTER TABLE [ItemTableDetail] WITH CHECK CHECK CONSTRAINT [FK_ItemTableDetail_Item]" +
        "\r\n    ALTER TABLE [AssemblyDetail] WITH CHECK CHECK CONSTRAINT [FK_AssemblyDetail_Item]" +
        "\r\n";
      using (System.Data.SqlClient.SqlCommand command = helper.ConnectionInfo.CreateCommand(transaction.Connection))
      {
        command.Transaction = transaction;
        command.CommandText = TurnOnPhaseItemConstraints;
        command.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Gets a value indicating whether constraints should be turned off for unique phase item performance.
    /// </summary>
    /// <param name="helper">
    /// SQL Crud helper class.
    /// </param>
    /// <param name="entities">
    /// Entities to be written to the database.
    /// </param>
    /// <returns>
    /// True if constraints should be turned off, otherwise false.
    /// </returns>
    private static bool GetTurnOffConstraints(
      SqlCrudHelper helper, IDictionary<Type, ISet<EntityWriteInfo>> entities)
    {
      // Suspension applies only to standard-database writes that carry both phases and items,
      // where some item with a changed phase code originally pointed at a phase that is itself
      // renamed or deleted. Example: phase 01 is renamed to 02 while its items move to 02 in the
      // same save.
      if (!(helper.ConnectionInfo is StandardDBConnectionInfo))
      {
        return false;
      }

      ISet<EntityWriteInfo> phaseEntities;
      if (!entities.TryGetValue(typeof(PhaseEntity), out phaseEntities))
      {
        return false;
      }

      ISet<EntityWriteInfo> itemEntities;
      if (!entities.TryGetValue(typeof(StandardDBItemEntity), out itemEntities))
      {
        return false;
      }

      IEnumerable<StandardDBItemEntity> modifiedItemEntities = itemEntities
        .Select(e => e.Entity)
        .OfType<StandardDBItemEntity>()
        .Where(i => i.IsPhaseCodeModified);
      List<PhaseEntity> modifiedPhaseEntities = phaseEntities
        .Select(e => e.Entity)
        .OfType<PhaseEntity>()
        .Where(p => p.IsPhaseCodeModified || p.EntityStateNoUpdate == EntityState.DeletePending)
        .ToList();
      foreach (StandardDBItemEntity itemEntity in modifiedItemEntities)
      {
        string originalPhaseCode = itemEntity.OriginalValues.PhaseCode;
        if (modifiedPhaseEntities.Any(p => p.OriginalValues.PhaseCode == originalPhaseCode))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Performs server side operations for setting the recal that the estimate requires
    /// calculation after changes.
    /// </summary>
    /// <param name="helper">
    /// Helper class for performing CRUD operations.
    /// </param>
    /// <param name="transaction">
    /// SQL transaction.
    /// </param>
    /// <param name="recalculate">
    /// If set to true, i.e. the estimate requires recalculation.
    /// </param>
    private static void SetRecalculate(
      SqlCrudHelper helper, System.Data.SqlClient.SqlTransaction transaction, bool recalculate)
    {
      if (!recalculate)
      {
        return;
      }

      // The procedure is keyed by the estimate id that the helper supplies.
      System.Data.Common.DbParameter[] paramList = new[] 
      {
        helper.CreateEstimateIdParameter()
      };
      helper.ExecuteNonReaderStoredProcedure(
        transaction, "[dbo].[est__Totals_UpdateSetRequiresRecalculation]", paramList);
    }

    /// <summary>
    /// Roll back identities.
    /// </summary>
    /// <param name="entitiesToWrite">
    /// Entities to be written to the database.
    /// </param>
    private static void RollbackIdentities(IDictionary<Type, ISet<EntityWriteInfo>> entitiesToWrite)
    {
      // Restores every entity in the map, including generated subcontractors and the
      // sequence-number entity, from the data captured when each was added to the map.
      foreach (ISet<EntityWriteInfo> list in entitiesToWrite.Values)
      {
        foreach (EntityWriteInfo info in list)
        {
          info.Entity.Rollback(info.RollbackData);
        }
      }
    }

    /// <summary>
    /// Insert or update entities.
    /// </summary>
    /// <param name="context">
    /// Entity write context containing metadata for the write operation.
    /// </param>
    /// <param name="helper">
    /// Helper class for performing CRUD operations.
    /// </param>
    /// <param name="transaction">
    /// SQL transaction.
    /// </param>
    /// <param name="entitiesToWrite">
    /// Entities to be written to the database.
    /// </param>
    private static void InsertOrUpdateEntities(
      EntityWriteContext context,
      SqlCrudHelper helper,
      System.Data.SqlClient.SqlTransaction transaction,
      IDictionary<Type, ISet<EntityWriteInfo>> entitiesToWrite)
    {
      // Types are written in EntityDependencyOrder. A type in the map that is missing from that
      // order, or has no registered policy, is skipped without error. The policy also receives the
      // whole map, so it can see related entity sets.
      foreach (Type entityType in EntityDependencyOrder.Order)
      {
        ISet<EntityWriteInfo> entityInfos;
        Type policyType;
        if (entitiesToWrite.TryGetValue(entityType, out entityInfos) &&
          WriterPolicyTypeMap.TryGetValue(entityType, out policyType))
        {
          ISqlEntityWriterPolicy policy = CreateEntityWriterPolicy(policyType);
          policy.InsertOrUpdateEntities(context, helper, transaction, entitiesToWrite, entityInfos);
        }
      }
    }

    /// <summary>
    /// Create an instance of an SQL policy type.
    /// </summary>
    /// <param name="policyType">
    /// Policy type.
    /// </param>
    /// <returns>
    /// An instance of the SQL policy type.
    /// </returns>
    private static ISqlEntityWriterPolicy CreateEntityWriterPolicy(Type policyType)
    {
      // Passing true lets policies with non-public parameterless constructors be created; a policy
      // type without a parameterless constructor fails here.
      return (ISqlEntityWriterPolicy)Activator.CreateInstance(policyType, true);
    }

    /// <summary>
    /// Delete entities.
    /// </summary>
    /// <param name="helper">
    /// Helper class for performing CRUD operations.
    /// </param>
    /// <param name="transaction">
    /// SQL transaction.
    /// </param>
    /// <param name="entitiesToWrite">
    /// Entities to be written to the database.
    /// </param>
    private static void DeleteEntities(
      SqlCrudHelper helper, System.Data.SqlClient.SqlTransaction transaction, IDictionary<Type, ISet<EntityWriteInfo>> entitiesToWrite)
    {
      // Process delete in reverse dependency order to respect constraints
      IList<Type> order = EntityDependencyOrder.Order;
      for (int index = order.Count - 1; index >= 0; index--)
      {
        Type entityType = order[index];
        ISet<EntityWriteInfo> entityInfos;
        Type policyType;
        if (entitiesToWrite.TryGetValue(entityType, out entityInfos) &&
          WriterPolicyTypeMap.TryGetValue(entityType, out policyType))
        {
          ISqlEntityWriterPolicy policy = CreateEntityWriterPolicy(policyType);
          policy.DeleteEntities(helper, transaction, entityInfos);
        }
      }
    }

    /// <summary>
    /// Visit entities and set their state based on the visited state.
    /// </summary>
    /// <param name="container">
    /// Entity container.
    /// </param>
    private static void SetEntitiesStateByVisiting(IEntityContainer container)
    {
      EntityVisitor visitor = new EntityVisitor(context =>
        {
          Entity entity = context.Current;
          // Runs after SetEntitiesStateByIteration, so rows just deleted are now in the Deleted
          // state. Setting Current to null removes them from the caller's container. Ignored
          // entities are left in place.
          if (!Entity.GetIsIgnore(entity) && entity.EntityStateNoUpdate == EntityState.Deleted)
          {
            context.Current = null;
          }
        });
      container.VisitEntities(visitor);
    }

    /// <summary>
    /// Set entities state by iterative approach for those needing state change depending on the values.
    /// </summary>
    /// <param name="connectionInfo">
    /// Database connection information.
    /// </param>
    /// <param name="entitiesInfo">
    /// Entities information.
    /// </param>
    /// <returns>
    /// True if a delete is found.
    /// </returns>
    private static bool SetEntitiesStateByIteration(ConnectionInfo connectionInfo, IEnumerable<ISet<EntityWriteInfo>> entitiesInfo)
    {
      bool deleteFound = false;
      foreach (ISet<EntityWriteInfo> entityList in entitiesInfo)
      {
        foreach (EntityWriteInfo entityInfo in entityList)
        {
          Entity entity = entityInfo.Entity;
          if (Entity.GetIsIgnore(entity))
          {
            continue;
          }

          // Only these three states change; ignored entities and any other state are left as they
          // are.
          if (entity.EntityStateNoUpdate == EntityState.AddPending ||
            entity.EntityStateNoUpdate == EntityState.Modified)
          {
            SetConnectionInfoAfterWrite(entity, connectionInfo);
            entity.EntityState = EntityState.Unchanged;
          }
          else if (entity.EntityStateNoUpdate == EntityState.DeletePending)
          {
            entity.EntityState = EntityState.Deleted;
            deleteFound = true;
          }
        }
      }

      return deleteFound;
    }

    /// <summary>
    /// Set the connection info after writing an entity.
    /// </summary>
    /// <param name="entity">
    /// Entity to be updated.
    /// </param>
    /// <param name="connectionInfo">
    /// The connection info instance.
    /// </param>
    private static void SetConnectionInfoAfterWrite(Entity entity, ConnectionInfo connectionInfo)
    {
      // An entity already bound to an estimate keeps that binding when the write went through the
      // estimate's database connection, which is the case allowMultiEstimateWrite permits.
      if (!(connectionInfo is EstimateDBConnectionInfo && entity.ConnectionInfo is EstimateConnectionInfo))
      {
        entity.SetConnectionInfoAfterWrite(connectionInfo);
      }
    }

    /// <summary>
    /// Collect entities of interest for the write operation.
    /// </summary>
    /// <param name="allowMultiEstimateWrite">
    /// If set to <c>true</c> allow multiple estimation entities to be written.
    /// </param>
    /// <param name="connectionInfo">
    /// Database connection information.
    /// </param>
    /// <param name="container">
    /// Entity container.
    /// </param>
    /// <returns>
    /// Map of entity type to entities.
    /// </returns>
    private static IDictionary<Type, ISet<EntityWriteInfo>> CollectEntities(
      bool allowMultiEstimateWrite, ConnectionInfo connectionInfo, IEntityContainer container)
    {
      Dictionary<Type, ISet<EntityWriteInfo>> collectedEntities = new Dictionary<Type, ISet<EntityWriteInfo>>();
      EntityVisitor visitor = new EntityVisitor(context => VisitToCollectEntities(
          allowMultiEstimateWrite, collectedEntities, connectionInfo, context));
      container.VisitEntities(visitor);
      return collectedEntities;
    }

    /// <summary>
    /// Visitor callback for collecting entities of interest for the write operation.
    /// </summary>
    /// <param name="collectedEntities">
    /// Collected entities.
    /// </param>
    /// <param name="allowMultiEstimateWrite">
    /// If set to <c>true</c> allow a write operation over multiple estimates.
    /// </param>
    /// <param name="connectionInfo">
    /// Service connection information.
    /// </param>
    /// <param name="context">
    /// Entity visitor context.
    /// </param>
    private static void VisitToCollectEntities(
      bool allowMultiEstimateWrite,
      IDictionary<Type, ISet<EntityWriteInfo>> collectedEntities,
      ConnectionInfo connectionInfo,
      EntityVisitorContext context)
    {
      Entity entity = context.Current;
      // Compatibility is checked for every visited entity, including unchanged ones. An unchanged
      // entity from another data store therefore still fails the whole write.
      entity.ValidateWriteCompatible(allowMultiEstimateWrite, connectionInfo);
      if (!ConnectionInfoCompatible(allowMultiEstimateWrite, entity.ConnectionInfo, connectionInfo))
      {
        throw CreateDifferentDataStoresException(entity, connectionInfo);
      }

      if (!Entity.IsWritePendingEntityState(entity.EntityState))
      {
        return;
      }

      // Entities are grouped by their write-as type, so different runtime types that share one
      // write type go to the same set and policy.
      Type entityRequestType = entity.GetEntityWriteAsType();
      ISet<EntityWriteInfo> entities;
      if (!collectedEntities.TryGetValue(entityRequestType, out entities))
      {
        entities = new HashSet<EntityWriteInfo>();
        collectedEntities.Add(entityRequestType, entities);
      }

      // Rollback data is captured here, before sequence numbers are assigned or anything is
      // written. If the set already holds an equal entry, the duplicate is dropped and not
      // validated again. Entities pending deletion are not validated.
      EntityWriteInfo entityWriteInfo = new EntityWriteInfo
      {
        Entity = entity,
        RollbackData = entity.GetDataForRollback()
      };
      if (entities.Add(entityWriteInfo))
      {
        if (entity.EntityStateNoUpdate == EntityState.AddPending ||
          entity.EntityStateNoUpdate == EntityState.Modified)
        {
          entity.Validate();
        }
      }
    }

    /// <summary>
    /// Check that the entity connection info is compatible with the service connection info.
    /// </summary>
    /// <param name="allowMultiEstimateWrite">
    /// If set to <c>true</c> allow a write operation over multiple estimates.
    /// </param>
    /// <param name="entityConnectionInfo">
    /// Connection info for the entity.
    /// </param>
    /// <param name="destinationConnectionInfo">
    /// Connection info for the destination.
    /// </param>
    /// <returns>
    /// True if compatible, otherwise false.
    /// </returns>
    private static bool ConnectionInfoCompatible(
      bool allowMultiEstimateWrite,
      ConnectionInfo entityConnectionInfo,
      ConnectionInfo destinationConnectionInfo)
    {
      // An entity with no connection info yet is accepted for any destination.
      if (entityConnectionInfo == null)
      {
        return true;
      }

      if (entityConnectionInfo.Equals(destinationConnectionInfo))
      {
        return true;
      }

      // With multi-estimate writes, an entity bound to any estimate is accepted when that
      // estimate's database is the destination.
      if (allowMultiEstimateWrite)
      {
        EstimateConnectionInfo connectionInfo = entityConnectionInfo as EstimateConnectionInfo;
        if (connectionInfo != null)
        {
          return connectionInfo.DBConnectionInfo.Equals(destinationConnectionInfo);
        }
      }

      return false;
    }

    /// <summary>
    /// Verify that each entity instance is unique amongst the collection in terms of rows affected.
    /// </summary>
    /// <param name="collectedEntities">
    /// All entities to be updated.
    /// </param>
    private static void VerifyEntitiesUnique(
      IDictionary<Type, ISet<EntityWriteInfo>> collectedEntities)
    {
      // The nullable Max overload returns null for an empty map instead of throwing, which gives
      // 0. If no set has more than one entry, there is nothing to compare.
      int max = collectedEntities.Values.Max(
        c => c == null ? default(int?) : c.Count).GetValueOrDefault();
      if (max <= 1)
      {
        return;
      }

      // Within one type's set, two entries whose entities compare equal would write one row twice;
      // both entities are reported. One dictionary, sized for the largest set, is reused for each
      // type.
      Dictionary<Entity, Entity> entities = new Dictionary<Entity, Entity>(max);
      foreach (ISet<EntityWriteInfo> entityInfos in collectedEntities.Values)
      {
        entities.Clear();
        foreach (EntityWriteInfo info in entityInfos)
        {
          Entity entity;
          if (!entities.TryGetValue(info.Entity, out entity))
          {
            entities.Add(info.Entity, info.Entity);
          }
          else
          {
            throw new DatabaseRowChangedMultipleTimesException(
              new List<Entity> { entity, info.Entity },
              DorriVia.Resources.Strings.DatabaseRowChangedMultipleTimesExceptionMsg);
          }
        }
      }
    }

    /// <summary>
    /// Add all "ancillary" entities that are required to support standalone and integrated data scenarios.
    /// </summary>
    /// <param name="serviceStrategyFactory">
    /// Service strategy factory.
    /// </param>
    /// <param name="connectionInfo">
    /// Database connection information.
    /// </param>
    /// <param name="entities">
    /// Entity map to be updated by this method.
    /// </param>
    private static void AddAncillaryEstimateSubcontractEntities(
      IServiceStrategyFactory serviceStrategyFactory,
      ConnectionInfo connectionInfo,
      IDictionary<Type, ISet<EntityWriteInfo>> entities)
    {
      if (!(connectionInfo is EstimateConnectionInfo))
      {
        return;
      }

      if (serviceStrategyFactory == null)
      {
        throw new ArgumentNullException("serviceStrategyFactory");
      }

      // When the estimate info itself is being written, no subcontractors are added.
      if (entities.ContainsKey(typeof(EstimateInfoEntity)))
      {
        return;
      }

      // A set, so a company referenced from several places is added once.
      HashSet<Guid> subcontractorIdentifiers = new HashSet<Guid>();
      EnumerateEntities(
        entities,
        typeof(GeneralSettingsInfoEntity),
        entity =>
          {
            GeneralSettingsInfoEntity settings = (GeneralSettingsInfoEntity)entity;
            subcontractorIdentifiers.Add(settings.CompanyId);
          });

      EnumerateEntities(
        entities,
        typeof(ProjectInfoEntity),
        entity =>
          {
            ProjectInfoEntity project = (ProjectInfoEntity)entity;
            subcontractorIdentifiers.Add(project.ArchitectCompanyId);
            subcontractorIdentifiers.Add(project.ClientCompanyId);
            subcontractorIdentifiers.Add(project.EngineerCompanyId);
          });

      EnumerateEntities(
        entities,
        typeof(EstimateItemEntity),
        entity =>
          {
            EstimateItemEntity estimateItem = (EstimateItemEntity)entity;
            subcontractorIdentifiers.Add(estimateItem.SubcontractorCompanyId);
            subcontractorIdentifiers.Add(estimateItem.VendorCompanyId);
          });

      // Guid.Empty means no company is referenced, so it is never turned into a subcontractor.
      subcontractorIdentifiers.Remove(Guid.Empty);
      MergeSubcontractors(serviceStrategyFactory, connectionInfo, subcontractorIdentifiers, entities);
    }

    /// <summary>
    /// Gets a value indicating whether an estimate totals entity should have it's 
    /// recalculate flag set or not.
    /// </summary>
    /// <param name="connectionInfo">
    /// The connection info instance.
    /// </param>
    /// <param name="entities">
    /// The entity map.
    /// </param>
    /// <returns>
    /// True if the set expression on the estimate totals DAC should be invoked.
    /// </returns>
    private static bool GetSetEstimateRecalculate(
      ConnectionInfo connectionInfo, IDictionary<Type, ISet<EntityWriteInfo>> entities)
    {
      if (connectionInfo as EstimateConnectionInfo == null)
      {
        return false;
      }

      bool requiresRecalculation = false;
      EnumerateEntities(
        entities,
        typeof(EstimateItemEntity),
        entity =>
          {
          EstimateItemEntity estimateItem = (EstimateItemEntity)entity;
            // Every item is checked; ignored items never trigger recalculation.
            requiresRecalculation |= (!estimateItem.Ignore && estimateItem.EstimateRequiresRecalculation);
          });

      if (!requiresRecalculation)
      {
        return false;
      }

      ISet<EntityWriteInfo> estimateTotalsSet;
      // If a totals entity is in the batch, its own flag carries the request and the stored
      // procedure is skipped. The set is not empty, because sets are only created when an entry is
      // added.
      if (entities.TryGetValue(typeof(TotalsInfoEntity), out estimateTotalsSet))
      {
        TotalsInfoEntity totalsEntity = (TotalsInfoEntity)estimateTotalsSet.First().Entity;
        totalsEntity.RequiresRecalculation = true;
        return false;
      }

      return true;
    }

    /// <summary>
    /// Set the item sequence numbers.
    /// </summary>
    /// <param name="serviceStrategyFactory">
    /// Service strategy factory.
    /// </param>
    /// <param name="connectionInfo">
    /// Database connection information.
    /// </param>
    /// <param name="entities">
    /// Entity map to be updated by this method.
    /// </param>
    private static void SetEstimateItemSequenceNumbers(
      IServiceStrategyFactory serviceStrategyFactory,
      ConnectionInfo connectionInfo,
      IDictionary<Type, ISet<EntityWriteInfo>> entities)
    {
      if (!(connectionInfo is EstimateConnectionInfo))
      {
        return;
      }

      if (serviceStrategyFactory == null)
      {
        throw new ArgumentNullException("serviceStrategyFactory");
      }

      NextItemSequenceNumberEntity nextSequenceNumberEntity = null;
      ISet<EntityWriteInfo> entityInfos;
      if (entities.TryGetValue(typeof(NextItemSequenceNumberEntity), out entityInfos))
      {
        EntityWriteInfo entityInfo = entityInfos.FirstOrDefault();
        nextSequenceNumberEntity = (NextItemSequenceNumberEntity)entityInfo?.Entity;
      }

      int nextSequenceNumber = nextSequenceNumberEntity == null ? 0 : nextSequenceNumberEntity.NextItemSequenceNumber;
      EnumerateEntities(
        entities,
        typeof(EstimateItemEntity),
        entity =>
          {
            EstimateItemEntity itemEntity = (EstimateItemEntity)entity;
            // Items that already have a positive sequence number keep it.
            if (itemEntity.SequenceNumber > 0)
            {
              return;
            }

            // The counter is read from the estimate only when the batch does not contain it and an
            // item first needs a number. Example: a stored next value of 40 with two new items
            // gives them 40 and 41 and leaves 42 as the next value.
            if (nextSequenceNumberEntity == null)
            {
              // Read the info
              EntityReadOptions options = new EntityReadOptions();
              EntityReadCacheSet cacheSet = new EntityReadCacheSet(connectionInfo, options);
              IEstimateServiceStrategy serviceStrategy = serviceStrategyFactory.CreateEstimateServiceStrategy(
                (EstimateConnectionInfo)connectionInfo, options, cacheSet);
              nextSequenceNumberEntity = serviceStrategy.ReadNextItemSequenceNumber();
              nextSequenceNumber = nextSequenceNumberEntity.NextItemSequenceNumber;
            }

            itemEntity.SequenceNumber = nextSequenceNumber;
            nextSequenceNumberEntity.NextItemSequenceNumber = ++nextSequenceNumber;
          });
      // A counter read here is added to the map, so the advanced value is written in the same
      // transaction. A counter that came with the batch is already in the map.
      if (nextSequenceNumberEntity != null && entityInfos == null)
      {
        EntityWriteInfo entityInfo = new EntityWriteInfo
          {
            Entity = nextSequenceNumberEntity,
            RollbackData = nextSequenceNumberEntity.GetDataForRollback()
          };
        entityInfos = new HashSet<EntityWriteInfo> { entityInfo };
        entities.Add(typeof(NextItemSequenceNumberEntity), entityInfos);
      }
    }

    /// <summary>
    /// Enumerate all entities of a given type.
    /// </summary>
    /// <param name="entityInfos">
    /// Entity infos.
    /// </param>
    /// <param name="entityType">
    /// Entity type.
    /// </param>
    /// <param name="action">
    /// Action to be taken for the entities.
    /// </param>
    private static void EnumerateEntities(
      IDictionary<Type, ISet<EntityWriteInfo>> entityInfos, Type entityType, Action<Entity> action)
    {
      ISet<EntityWriteInfo> entities;
      // Keys are exact write-as types, so entities stored under another type are not visited.
      if (!entityInfos.TryGetValue(entityType, out entities))
      {
        return;
      }
      foreach (EntityWriteInfo entityInfo in entities)
      {
        action.Invoke(entityInfo.Entity);
      }
    }

    /// <summary>
    /// Merge subcontractors with those currently associated with the estimate.
    /// </summary>
    /// <param name="serviceStrategyFactory">
    /// Service strategy factory.
    /// </param>
    /// <param name="connectionInfo">
    /// Current connection info.
    /// </param>
    /// <param name="subcontractorIdentifiers">
    /// Subcontractor identifiers.
    /// </param>
    /// <param name="entities">
    /// Entity map to be updated by this method.
    /// </param>
    private static void MergeSubcontractors(
      IServiceStrategyFactory serviceStrategyFactory,
      ConnectionInfo connectionInfo,
      ICollection<Guid> subcontractorIdentifiers,
      IDictionary<Type, ISet<EntityWriteInfo>> entities)
    {
      if (serviceStrategyFactory == null)
      {
        throw new ArgumentNullException("serviceStrategyFactory");
      }

      if (subcontractorIdentifiers == null || subcontractorIdentifiers.Count == 0)
      {
        return;
      }

      // Companies already stored as subcontractors of the estimate are removed, so only new ones
      // are created. This read happens before the lock check and outside the write transaction.
      EstimateConnectionInfo connInfo = connectionInfo as EstimateConnectionInfo;
      if (connInfo != null)
      {
        EntityReadCacheSet dummyCache = new EntityReadCacheSet(connInfo, null);
        IEnumerable<SubcontractorEntity> subcontractorEntities =
          serviceStrategyFactory.CreateSubcontractorServiceStrategy(connInfo, null, dummyCache)
            .ReadSubcontractors();
        foreach (SubcontractorEntity subcontractorEntity in subcontractorEntities)
        {
          subcontractorIdentifiers.Remove(subcontractorEntity.CompanyId);
        }
      }

      if (subcontractorIdentifiers.Count == 0)
      {
        return;
      }

      ISet<EntityWriteInfo> entityInfoList;
      // Generated entries join any subcontractors the caller supplied; each new entity carries
      // only its CompanyId.
      if (!entities.TryGetValue(typeof(SubcontractorEntity), out entityInfoList))
      {
        entityInfoList = new HashSet<EntityWriteInfo>();
        entities.Add(typeof(SubcontractorEntity), entityInfoList);
      }

      foreach (Guid guid in subcontractorIdentifiers)
      {
        SubcontractorEntity subcontractorEntity = new SubcontractorEntity
                                                    {
                                                      CompanyId = guid
                                                    };
        EntityWriteInfo entityWriteInfo = new EntityWriteInfo
                                            {
                                              Entity = subcontractorEntity,
                                              RollbackData = subcontractorEntity.GetDataForRollback()
                                            };

        entityInfoList.Add(entityWriteInfo);
      }
    }

    /// <summary>
    /// Create a different data stored exception instance.
    /// </summary>
    /// <param name="entity">
    /// Entity to be written.
    /// </param>
    /// <param name="serviceConnectionInfo">
    /// Service connection information.
    /// </param>
    /// <returns>
    /// Exception instance.
    /// </returns>
    private static Exception CreateDifferentDataStoresException(Entity entity, ConnectionInfo serviceConnectionInfo)
    {
      // Formatted with the current culture, naming the entity and both connections.
      return new InvalidOperationException(String.Format(
        CultureInfo.CurrentCulture,
        DorriVia.Resources.Strings.WriteEntityDifferentDataStoreErrorMsg,
        entity,
        ConnectionInfoRenderer.BuildDisplayString(entity.ConnectionInfo),
        ConnectionInfoRenderer.BuildDisplayString(serviceConnectionInfo)));
    }

    #region Private Types

    /// <summary>
    /// Built once, by reflection, when the class is first used; see CreatePolicies.
    /// </summary>
    private static readonly IDictionary<Type, Type> WriterPolicyTypeMap = SqlEntityWriter.CreatePolicies();

    /// <summary>
    /// Implement an entity container that holds a collection of entities of the same type.
    /// </summary>
    /// <typeparam name="TEntity">
    /// Class deriving from <see cref="Entity"/>.
    /// </typeparam>
    private sealed class EntityListVisitor<TEntity> : IEntityContainer
      where TEntity : Entity
    {
      /// <summary>
      /// Entity list.
      /// </summary>
      private readonly IList<TEntity> entities;

      /// <summary>
      /// Initializes a new instance of the <see cref="EntityListVisitor{T}"/> class.
      /// </summary>
      /// <param name="entities">
      /// Entities collection.
      /// </param>
      internal EntityListVisitor(IList<TEntity> entities)
      {
        this.entities = entities;
      }

      #region IEntityContainer Members

      /// <summary>
      /// Visit the entities collection.
      /// </summary>
      /// <param name="visitor">
      /// Entity visitor.
      /// </param>
      public void VisitEntities(IEntityVisitor visitor)
      {
        if (visitor == null)
        {
          throw new ArgumentNullException("visitor");
        }

        visitor.VisitEntities(this.entities);
      }

      #endregion
    }

    #endregion
  }
}
