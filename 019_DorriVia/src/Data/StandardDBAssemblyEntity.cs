/*
 * Specializes an assembly entity for the standard database by narrowing ConnectionInfo and the
 * value objects to their standard-database types and adding a collection of variables owned by the
 * assembly. The Variables getter reads that collection through a formula service strategy on first
 * access, while ReadRelatedEntities reads it eagerly when the read options name it. Changing Id
 * pushes the new value into each loaded variable's AssemblyId, so the variables keep pointing at
 * their assembly. CopyToEstimateAssemblyEntity reads every related entity first, then builds an
 * add-pending estimate assembly from a shallow copy of the current values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
   /// <inheritdoc cref="AssemblyEntity" />
   [EntityCollectionType(typeof(StandardDBAssemblyEntityCollection))]
   public sealed class StandardDBAssemblyEntity : AssemblyEntity, IEquatable<StandardDBAssemblyEntity>
   {
      /// <summary>
      /// Gets the standard database connection information.
      /// </summary>
      public new StandardDBConnectionInfo ConnectionInfo
      {
         get
         {
            // The cast requires the base connection info to be a StandardDBConnectionInfo; any
            // other type makes this getter throw an InvalidCastException.
            return (StandardDBConnectionInfo) base.ConnectionInfo;
         }

         internal set
         {
            base.ConnectionInfo = value;
         }
      }

      /// <inheritdoc cref="AssemblyEntity.Name" />
      [Key]
      public new string Name
      {
         get
         {
            return base.Name;
         }

         set
         {
            base.Name = value;
         }
      }

      /// <inheritdoc cref="AssemblyEntity.IsGroup" />
      public new bool IsGroup
      {
         get
         {
            return base.IsGroup;
         }

         set
         {
            base.IsGroup = value;
         }
      }

      /// <inheritdoc cref="AssemblyEntity.Unit" />
      public new UnitEntity Unit
      {
         get
         {
            return base.Unit;
         }

         set
         {
            base.Unit = value;
         }
      }

      /// <inheritdoc cref="AssemblyEntity.Variables" />
      public new VariableEntityCollection Variables
      {
         get
         {
            if (IsVariablesReadPending)
            {
               // A lazy read builds its own read cache from this entity's connection and read
               // options, and disposes the service strategy factory as soon as the read ends.
               EntityReadCacheSet readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
               using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
               {
                  ReadVariables(serviceStrategyFactory, readCache);
               }
            }

            EnsureVariablesExist();

            return variables;
         }

         internal set
         {
            variables = value;
            if (variables != null)
            {
               // Every collection assigned here, including the empty one made by
               // EnsureVariablesExist and the one read from the service, is parented to this
               // assembly and marked read-only internally.
               variables.ParentEntity = this;
               variables.IsReadOnlyInternal = true;
            }
         }
      }

      /// <inheritdoc cref="AssemblyEntity.IsVariablesReadPending" />
      public new bool IsVariablesReadPending
      {
         get
         {
            // A read is pending only when the Id is positive, no collection is held and lazy
            // reading is enabled, so an entity without a positive Id never reads variables from
            // the service.
            return Id > 0 && variables == null && IsLazyReadingEnabled;
         }
      }

      internal new StandardDBAssemblyValues CurrentValues
      {
         get
         {
            return (StandardDBAssemblyValues) base.CurrentValues;
         }

         set
         {
            base.CurrentValues = value;
         }
      }

      internal new StandardDBAssemblyValues OriginalValues
      {
         get
         {
            return (StandardDBAssemblyValues) base.OriginalValues;
         }

         set
         {
            base.OriginalValues = value;
         }
      }

      internal override EntityDBTypes EntityDBTypes
      {
         get
         {
            return EntityDBTypes.StandardDB;
         }
      }

      internal override int Id
      {
         get
         {
            return base.Id;
         }

         set
         {
            // The guard skips all work when the Id does not change. When it does, each loaded
            // variable gets the new AssemblyId; if variables are not loaded yet, none are touched.
            if (Id != value)
            {
               base.Id = value;

               if (variables != null)
               {
                  foreach (VariableEntity variable in variables)
                  {
                     variable.AssemblyId = value;
                  }
               }
            }
         }
      }

      internal override bool AreCurrentValuesEqualToOriginalValues
      {
         get
         {
            // With no original values captured, the entity counts as unchanged without any
            // comparison.
            if (AreOriginalValuesNull)
            {
               return true;
            }
            else
            {
               // Current values are serialized first so that pending property edits take part in
               // the comparison.
               SerializeToCurrentValues();
               return CurrentValues.ValuesEqual(OriginalValues);
            }
         }
      }

      /// <summary>
      /// Constructs a new <see cref="StandardDBAssemblyEntity"/>.
      /// </summary>
      internal StandardDBAssemblyEntity()
         : this(new StandardDBAssemblyValues(), EntityState.AddPending)
      {
         // A new entity gets a pseudo Id before the name overload sets Name.
         Id = NextPseudoInt32Id;
      }

      /// <summary>
      /// Constructs a new <see cref="StandardDBAssemblyEntity"/> with the specified name.
      /// </summary>
      /// <param name="name">The name.</param>
      internal StandardDBAssemblyEntity(string name)
         : this()
      {
         Name = name;
      }

      internal StandardDBAssemblyEntity(StandardDBAssemblyValues values, EntityState entityState)
         : base(entityState)
      {
         CurrentValues = values;
      }

      /// <inheritdoc />
      public bool Equals(StandardDBAssemblyEntity other)
      {
         if (other == null)
         {
            return false;
         }

         if (ReferenceEquals(this, other))
         {
            return true;
         }

         // Two distinct instances are equal only with compatible connections, matching Ids and a
         // positive Id; two instances sharing a non-positive Id are unequal even though
         // GetHashCode gives them the same hash.
         return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
      }

      /// <inheritdoc />
      public override bool Equals(object obj)
      {
         return Equals(obj as StandardDBAssemblyEntity);
      }

      /// <inheritdoc />
      public override int GetHashCode()
      {
         return ComputeHashCode(Id);
      }

      internal static string GetNameKey(StandardDBAssemblyEntity entity)
      {
         // Null, deleted and delete-pending entities all yield the empty string as their name key.
         if (entity == null || entity.IsEntityStateDeletedOrDeletePending)
         {
            return string.Empty;
         }
         else
         {
            return entity.Name;
         }
      }

      internal EstimateAssemblyEntity CopyToEstimateAssemblyEntity(IServiceStrategyFactory serviceStrategyFactory, IDictionary<Type, IDictionary<Entity, Entity>> map, IDictionary<ConnectionInfo, EntityReadCacheSet> caches)
      {
         // ReadWithAll makes the read below load every related entity, so the estimate copy is
         // built from the full graph instead of whatever was loaded so far.
         EntityReadOptions readOptions = new EntityReadOptions
         {
            ReadWithAll = true
         };

         ReadRelatedEntities(serviceStrategyFactory, readOptions, caches);

         StandardDBAssemblyValues sourceValues = CurrentValues;
         EstimateAssemblyValues targetValues = sourceValues.ShallowCopyToEstimate();
         // The audit date of the copy is the current local time, not UTC.
         targetValues.AuditDate = DateTime.Now;

         EstimateAssemblyEntity targetEntity = new EstimateAssemblyEntity(targetValues, EntityState.AddPending);
         // CopyTo receives the caller's map, keyed by entity type and then by source entity.
         CopyTo(serviceStrategyFactory, targetEntity, map);

         // After the copy, the target is given a fresh pseudo identity and flagged as taken off.
         targetEntity.SetInvalidIdentity();
         targetEntity.IsTakenOff = true;

         return targetEntity;
      }

      internal EstimateAssemblyEntity CopyToEstimateAssemblyEntity(IServiceStrategyFactory serviceStrategyFactory, IDictionary<Type, IDictionary<Entity, Entity>> map)
      {
         // This overload makes a new, empty cache dictionary on each call, so reads done here are
         // not shared with any other call.
         Dictionary<ConnectionInfo, EntityReadCacheSet> caches = new Dictionary<ConnectionInfo, EntityReadCacheSet>();
         return CopyToEstimateAssemblyEntity(serviceStrategyFactory, map, caches);
      }

      /// <inheritdoc />
      internal override void VisitRelatedEntities(EntityVisitor visitor)
      {
         base.VisitRelatedEntities(visitor);

         // The field is visited rather than the property, so visiting never triggers a lazy read
         // of variables.
         visitor.VisitEntities(variables);
      }

      /// <inheritdoc />
      internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
      {
         // When the base read reports false, the method stops before touching variables.
         if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
         {
            return false;
         }

         // The collection held before any read is kept so the recursive read below receives both
         // the old and the possibly replaced collection.
         VariableEntityCollection oldVariables = variables;
         // An eager read needs a read cache from the base, a pending read and read options that
         // name Variables.
         if (readCache != null && IsVariablesReadPending && ShouldReadWithVariables(readOptions))
         {
            ReadVariables(serviceStrategyFactory, readCache);
         }

         ReadRelatedEntities(serviceStrategyFactory, visitedEntities, oldVariables, variables, readCaches);

         return true;
      }

      /// <inheritdoc />
      internal override void CopyCurrentValuesToOriginalValues()
      {
         // The original values become a shallow copy of the current ones, taken at this moment.
         OriginalValues = CurrentValues.ShallowCopy();
      }

      /// <inheritdoc />
      internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
      {
         base.OnBeforeInsertOrUpdate(context);

         // Only a new entity gets an empty variables collection before insert; existing entities
         // are left as they are.
         if (EntityStateNoUpdate == EntityState.AddPending)
         {
            EnsureVariablesExist();
         }
      }

      internal void EnumerateLoadedItems(Action<StandardDBItemEntity> action)
      {
         // When details are still pending, the method returns at once without calling the action,
         // so only details already held are walked.
         if (IsDetailsReadPending)
         {
            return;
         }

         foreach (AssemblyDetailEntity detail in Details)
         {
            // Each detail is tested against three kinds: an item detail, a select-at-takeoff
            // detail with a default item, and an item table detail. Other kinds are skipped, items
            // pending a read or null are skipped, and an item referenced by several details is
            // passed to the action once per reference.
            StandardDBAssemblyItemDetailEntity itemDetail = detail as StandardDBAssemblyItemDetailEntity;
            if (itemDetail != null)
            {
               if (!itemDetail.IsItemEntityReadPending && itemDetail.ItemEntity != null)
               {
                  action(itemDetail.ItemEntity);
               }
            }

            StandardDBAssemblySelectAtTakeoffDetailEntity selectDetail = detail as StandardDBAssemblySelectAtTakeoffDetailEntity;
            if (selectDetail != null)
            {
               if (!selectDetail.IsDefaultItemEntityReadPending && selectDetail.DefaultItemEntity != null)
               {
                  action(selectDetail.DefaultItemEntity);
               }
            }

            StandardDBAssemblyItemTableDetailEntity tableDetail = detail as StandardDBAssemblyItemTableDetailEntity;
            if (tableDetail != null)
            {
               // An item table detail is walked only when both its table and that table's details
               // are loaded.
               if (!tableDetail.IsItemTableReadPending && tableDetail.ItemTable != null && !tableDetail.ItemTable.IsDetailsReadPending)
               {
                  foreach (ItemTableDetailEntity tableDetailEntity in tableDetail.ItemTable.Details)
                  {
                     if (!tableDetailEntity.IsItemEntityReadPending && tableDetailEntity.ItemEntity != null)
                     {
                        action(tableDetailEntity.ItemEntity);
                     }
                  }
               }
            }
         }
      }

      /// <inheritdoc />
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override void OnEntityStateChanged()
      {
         base.OnEntityStateChanged();

         this.SetDeletedAndClearIfNeeded(variables);
      }

      private void ReadVariables(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
      {
         IFormulaServiceStrategy strategy = serviceStrategyFactory.CreateFormulaServiceStrategy(ConnectionInfo, ReadOptions, readCache);
         // The service reads variables for this entity, and the setter then parents the collection
         // and marks it read-only.
         Variables = strategy.ReadVariables(this);
      }

      private void EnsureVariablesExist()
      {
         if (variables == null)
         {
            Variables = new VariableEntityCollection
            {
               ParentEntity = this
            };
         }
      }

      internal static bool ShouldReadWithVariables(EntityReadOptions readOptions)
      {
         // Null read options mean variables are never read eagerly.
         return readOptions != null && readOptions.ShouldReadWith(typeof(StandardDBAssemblyEntity), typeof(VariableEntityCollection), nameof(Variables));
      }

      private VariableEntityCollection variables;
   }
}
