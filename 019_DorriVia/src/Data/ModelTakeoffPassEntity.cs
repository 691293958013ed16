namespace DorriVia.Data
{
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.ComponentModel.DataAnnotations;
   using DorriVia.Data.EntityValues;
   using DorriVia.Data.Validation;
   using DorriVia.Resources;

   /// <summary>
   /// Represents a takeoff pass of a model line.
   /// </summary>
   [EntityCollectionType(typeof(ModelTakeoffPassEntityCollection))]
   public sealed class ModelTakeoffPassEntity : Entity, IEquatable<ModelTakeoffPassEntity>
   {
      /// <summary>
      /// Cached parent line; ParentId and ModelId are derived from it whenever it is loaded.
      /// </summary>
      private ModelLineEntity parentEntity;
      private ModelTakeoffPassValues originalValues;

      /// <summary>
      /// Creates a <see cref="ModelTakeoffPassEntity"/> for a new row.
      /// </summary>
      internal ModelTakeoffPassEntity()
         : this(new ModelTakeoffPassValues(), EntityState.AddPending)
      {
         // Assign a temporary negative value as the Id
         // since it needs to be keyable before the DB
         // assigns a value for the row.
         this.Id = Entity.NextPseudoInt32Id;
      }

      /// <summary>
      /// Creates a <see cref="ModelTakeoffPassEntity"/> from existing values.
      /// </summary>
      /// <param name="values">The existing values.</param>
      /// <param name="entityState">The state of the entity</param>
      internal ModelTakeoffPassEntity(ModelTakeoffPassValues values, EntityState entityState)
         : base(entityState)
      {
         this.CurrentValues = values;
      }

      /// <summary>
      /// Gets the connection information associated with this instance,
      /// or throws an exception if this instance does not have any
      /// associated connection.
      /// </summary>
      /// <exception cref="InvalidOperationException">This instance does not have
      /// any associated connection.</exception>
      public new EstimateConnectionInfo ConnectionInfo
      {
         get
         {
            return (EstimateConnectionInfo)base.ConnectionInfo;
         }

         internal set // for unit testing
         {
            base.ConnectionInfo = value;
         }
      }

      /// <summary>
      /// Gets the number of the pass
      /// </summary>
      public int Number
      {
         get
         {
            return this.CurrentValues.PassNumber;
         }

         internal set
         {
            this.SetPropertyValue("Number", ref this.CurrentValues.PassNumber,
               value, this.OriginalValues.PassNumber);
         }
      }

      /// <summary>
      /// Gets a note stored in the model
      /// </summary>
      public string Note
      {
         get
         {
            return this.CurrentValues.Note;
         }

         internal set
         {
            this.SetPropertyValue("Note", ref this.CurrentValues.Note,
               value, this.OriginalValues.Note);
         }
      }

      /// <summary>
      /// Gets a value indicating whether the pass was modified without saving.
      /// </summary>
      public bool Changed
      {
         get
         {
            return this.CurrentValues.Changed;
         }

         internal set
         {
            this.SetPropertyValue("Changed", ref this.CurrentValues.Changed,
               value, this.OriginalValues.Changed);
         }
      }

      /// <summary>
      /// Gets the line entity that contains this instance.
      /// </summary>
      [Key]
      public ModelLineEntity ParentEntity
      {
         get
         {
            return this.parentEntity;
         }

         internal set
         {
            int oldParentId = this.ParentId;
            this.ParentId = ModelLineEntity.GetKey(value);
            bool changed = ModelLineEntity.GetKey(value) != oldParentId;

            this.parentEntity = value;

            if (changed && (EntityState.Unchanged == this.EntityStateNoUpdate))
            {
               this.EntityState = EntityState.Modified;
            }
         }
      }

      /// <summary>
      /// Gets the assembly.
      /// </summary>
      public EstimateAssemblyEntity Assembly
      {
         get
         {
            // A referenced assembly that has since been deleted is dropped here, so a pending read
            // may load it afresh.
            this.AssemblyNoLazyLoad = Entity.CheckEntityDeleted(this.AssemblyNoLazyLoad);

            if (this.IsAssemblyReadPending)
            {
               // Each lazy load opens its own strategy factory and cache and disposes the factory
               // after one read.
               var readCacheSet = new EntityReadCacheSet(this.ConnectionInfo, this.ReadOptions);
               using (var serviceStrategyFactory = this.ConnectionInfo.CreateServiceStrategyFactory())
               {
                  this.ReadAssembly(serviceStrategyFactory, readCacheSet);
               }
            }

            return this.AssemblyNoLazyLoad;
         }

         internal set
         {
            var assemblyNoLazyLoad = this.AssemblyNoLazyLoad;
            // Updates the cached entity and the AssemblyId column together and marks the change
            // against the original ID.
            this.SetPropertyValue("Assembly", ref assemblyNoLazyLoad, value,
               ref this.CurrentValues.AssemblyId, () => this.OriginalValues.AssemblyId,
               AssemblyEntity.GetKey(value));
            this.AssemblyNoLazyLoad = assemblyNoLazyLoad;

            // Links loaded item entities under the assembly to this pass's model; unread details
            // are skipped so no lazy read is triggered.
            if (this.AssemblyNoLazyLoad != null && !this.AssemblyNoLazyLoad.IsDetailsReadPending)
            {
               // The model is two levels up (line, then model) and is null when the line is not
               // loaded.
               var model = (EstimateModelEntity)this.ParentEntity?.ParentEntity;
               foreach (var aDetail in this.AssemblyNoLazyLoad.Details)
               {
                  var itemDetail = aDetail as EstimateAssemblyItemDetailEntity;
                  if (itemDetail != null && !itemDetail.IsItemEntityReadPending && itemDetail.ItemEntity != null)
                  {
                     itemDetail.ItemEntity.Model = model;
                  }

                  var tableDetail = aDetail as EstimateAssemblyItemTableDetailEntity;
                  if (tableDetail != null && !tableDetail.IsItemsReadPending)
                  {
                     SetModelOnItems(tableDetail.Items, model);
                  }

                  var selectDetail = aDetail as EstimateAssemblySelectAtTakeoffDetailEntity;
                  if (selectDetail != null && !selectDetail.IsItemsReadPending)
                  {
                     SetModelOnItems(selectDetail.Items, model);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Gets a value indicating whether the <see cref="Assembly"/> property
      /// currently has not been loaded, but has a pending read.
      /// </summary>
      public bool IsAssemblyReadPending
      {
         get
         {
            // A load is pending only while an ID is stored, nothing is cached, and lazy reading is
            // on.
            return (this.AssemblyId > 0) && (this.AssemblyNoLazyLoad == null) && this.IsLazyReadingEnabled;
         }
      }

      /// <summary>
      /// Gets the item.
      /// </summary>
      public EstimateItemEntity Item
      {
         get
         {
            this.ItemNoLazyLoad = Entity.CheckEntityDeleted(this.ItemNoLazyLoad);

            if (this.IsItemReadPending)
            {
               var readCacheSet = new EntityReadCacheSet(this.ConnectionInfo, this.ReadOptions);
               using (var serviceStrategyFactory = this.ConnectionInfo.CreateServiceStrategyFactory())
               {
                  this.ReadItem(serviceStrategyFactory, readCacheSet);
               }
            }

            return this.ItemNoLazyLoad;
         }

         internal set
         {
            var itemNoLazyLoad = this.ItemNoLazyLoad;
            this.SetPropertyValue("Item", ref itemNoLazyLoad, value,
               ref this.CurrentValues.ItemId, () => this.OriginalValues.ItemId,
               ItemEntity.GetKey(value));
            this.ItemNoLazyLoad = itemNoLazyLoad;

            if (this.ItemNoLazyLoad != null)
            {
               // Attaches the item to this pass's model, or clears the link when the line or model
               // is not loaded.
               this.ItemNoLazyLoad.Model = (EstimateModelEntity)this.ParentEntity?.ParentEntity;
            }
         }
      }

      /// <summary>
      /// Gets a value indicating whether the <see cref="Item"/> property
      /// currently has not been loaded, but has a pending read.
      /// </summary>
      public bool IsItemReadPending
      {
         get
         {
            return (this.ItemId > 0) && (this.ItemNoLazyLoad == null) && this.IsLazyReadingEnabled;
         }
      }

      /// <summary>
      /// Gets the collection of field value entities contained in this instance.
      /// </summary>
      public ModelFieldValueEntityCollection FieldValues
      {
         get
         {
            if (this.IsFieldValuesReadPending)
            {
               // The read is keyed by model, line and pass IDs, so the parent links must resolve
               // before the first access.
               this.FieldValues = this.UseStrategy(strategy => strategy.ReadModelFieldValuesByModelTakeoffPassId(
                  this.ModelId, this.ParentId, this.Id));
            }

            // Always returns a collection: an empty one is created when there is nothing to read,
            // such as an unsaved pass.
            this.EnsureFieldValuesExist();

            return this.FieldValuesNoLazyLoad;
         }

         internal set
         {
            this.FieldValuesNoLazyLoad = value;
            if (this.FieldValuesNoLazyLoad != null)
            {
               // Child collections are read-only to callers; internal code adds items through
               // AddIgnoreReadOnly.
               this.FieldValuesNoLazyLoad.IsReadOnlyInternal = true;
               // Setting the parent re-parents every member, so a loaded or copied collection is
               // linked to this pass.
               this.FieldValuesNoLazyLoad.ParentEntity = this;
            }
         }
      }

      /// <summary>
      /// Gets a value indicating whether the <see cref="FieldValues"/> property
      /// currently has not been loaded, but has a pending read.
      /// </summary>
      public bool IsFieldValuesReadPending
      {
         get
         {
            // Unsaved passes (ID 0 or negative) have no rows to read; a non-estimate connection
            // also disables the lazy read.
            return (this.Id > 0) && (this.FieldValuesNoLazyLoad == null) && this.IsLazyReadingEnabled &&
               base.ConnectionInfo is EstimateConnectionInfo;
         }
      }

      /// <summary>
      /// Gets the collection of variable pass entities contained in this instance.
      /// </summary>
      public ModelVariablePassEntityCollection VariablePasses
      {
         get
         {
            if (this.IsVariablePassesReadPending)
            {
               this.VariablePasses = this.UseStrategy(strategy => strategy.ReadModelVariablePassesByModelTakeoffPassId(
                  this.ModelId, this.ParentId, this.Id));
            }

            this.EnsureVariablePassesExist();

            return this.VariablePassesNoLazyLoad;
         }

         internal set
         {
            this.VariablePassesNoLazyLoad = value;
            if (this.VariablePassesNoLazyLoad != null)
            {
               this.VariablePassesNoLazyLoad.IsReadOnlyInternal = true;
               this.VariablePassesNoLazyLoad.ParentEntity = this;
            }
         }
      }

      /// <summary>
      /// Gets a value indicating whether the <see cref="VariablePasses"/> property
      /// currently has not been loaded, but has a pending read.
      /// </summary>
      public bool IsVariablePassesReadPending
      {
         get
         {
            return (this.Id > 0) && (this.VariablePassesNoLazyLoad == null) && this.IsLazyReadingEnabled &&
               base.ConnectionInfo is EstimateConnectionInfo;
         }
      }

      internal EstimateAssemblyEntity AssemblyNoLazyLoad
      {
         get;
         private set;
      }

      internal EstimateItemEntity ItemNoLazyLoad
      {
         get;
         private set;
      }

      internal ModelFieldValueEntityCollection FieldValuesNoLazyLoad
      {
         get;
         private set;
      }

      internal ModelVariablePassEntityCollection VariablePassesNoLazyLoad
      {
         get;
         private set;
      }

      internal int AssemblyId
      {
         get
         {
            if (this.AssemblyNoLazyLoad != null)
            {
               // The cached entity overrides the stored ID, and a deleted assembly's key becomes
               // 0.
               this.CurrentValues.AssemblyId =
                  AssemblyEntity.GetKey(this.AssemblyNoLazyLoad);
            }

            return this.CurrentValues.AssemblyId;
         }

         set
         {
            this.CurrentValues.AssemblyId = value;
         }
      }

      internal int ItemId
      {
         get
         {
            if (this.ItemNoLazyLoad != null)
            {
               this.CurrentValues.ItemId = ItemEntity.GetKey(this.ItemNoLazyLoad);
            }

            return this.CurrentValues.ItemId;
         }

         set
         {
            this.CurrentValues.ItemId = value;
         }
      }

      /// <summary>
      /// Gets the ID of the parent estimate line.
      /// </summary>
      internal int ParentId
      {
         get
         {
            if (this.ParentEntity != null)
            {
               this.CurrentValues.ModelLineId =
                  ModelLineEntity.GetKey(this.parentEntity);
            }

            return this.CurrentValues.ModelLineId;
         }

         set
         {
            this.CurrentValues.ModelLineId = value;
         }
      }

      /// <summary>
      /// Gets the ID of the parent estimate.
      /// </summary>
      internal int ModelId
      {
         get
         {
            if (this.parentEntity != null)
            {
               // A deleted or delete-pending line clears the model ID to 0.
               this.CurrentValues.ModelId = this.parentEntity.IsEntityStateDeletedOrDeletePending ? default(int)
                  : this.parentEntity.ParentId;
            }

            return this.CurrentValues.ModelId;
         }

         set
         {
            this.CurrentValues.ModelId = value;
         }
      }

      internal override EntityDBTypes EntityDBTypes
      {
         get
         {
            return EntityDBTypes.Estimate;
         }
      }

      internal ModelTakeoffPassValues CurrentValues
      {
         get;
         private set;
      }

      internal ModelTakeoffPassValues OriginalValues
      {
         get
         {
            if (this.originalValues == null)
            {
               this.OriginalValues = this.CurrentValues.ShallowCopy();
            }

            return this.originalValues;
         }

         private set
         {
            this.originalValues = value;
         }
      }

      internal override bool AreCurrentValuesEqualToOriginalValues
      {
         get
         {
            // No snapshot means nothing has been written since load or save, so no comparison is
            // made.
            if (this.originalValues == null)
               return true;

            this.SerializeToCurrentValues();
            return this.CurrentValues.ValuesEqual(this.OriginalValues);
         }
      }

      internal int Id
      {
         get
         {
            return this.CurrentValues.Id;
         }

         set
         {
            this.CurrentValues.Id = value;
         }
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override bool HasBeenWritten
      {
         get
         {
            // Positive IDs come from the database; temporary ones are negative.
            return this.Id > 0;
         }
      }

      private bool IsParentEntityIdValid
      {
         get
         {
            if (this.parentEntity != null)
            {
               return !this.parentEntity.IsEntityStateDeletedOrDeletePending;
            }
            else
            {
               // Without a loaded line, a positive stored line ID is enough to pass validation.
               return this.ParentId > 0;
            }
         }
      }

      /// <summary>
      /// Marks the entity to be deleted.
      /// </summary>
      /// <exception cref="NotSupportedException">This entity does not support being deleted.</exception>
      /// <remarks>Entities of type <see cref="ModelTakeoffPassEntity"/> do not support being deleted.</remarks>
      public override void Delete()
      {
         throw Entity.CreateDeleteNotSupportedException();
      }

      /// <summary>
      /// Determines whether this instance has the same value as another.
      /// </summary>
      /// <param name="other">The object to compare to.</param>
      /// <returns><see langword="true"/> if this instance and <paramref name="other"/> have the same value;
      /// <see langword="false"/> otherwise.</returns>
      public bool Equals(ModelTakeoffPassEntity other)
      {
         if (other == null)
            return false;
         if (object.ReferenceEquals(this, other))
            return true;

         if (!this.IsCompatibleConnectionInfo(other.ConnectionInfo))
            return false;
         // Equal only on the same positive database ID and a compatible connection; unsaved
         // instances equal only themselves.
         if (this.Id != other.Id)
            return false;
         if (this.Id <= 0)
            return false;
         return true;
      }

      /// <summary>
      /// Determines whether this instance has the same value as another.
      /// </summary>
      /// <param name="obj">The object to compare to.</param>
      /// <returns><see langword="true"/> if this instance and <paramref name="obj"/> have the same value;
      /// <see langword="false"/> otherwise.</returns>
      public override bool Equals(object obj)
      {
         var other = obj as ModelTakeoffPassEntity;
         return other == null ? false : this.Equals(other);
      }

      /// <summary>
      /// Computes the hash code of this instance.
      /// </summary>
      /// <returns>The hash code of this instance.
      /// The hash code will be the same value for any two instances p and q such that
      /// <c>p.Equals(q)</c> is <see langword="true"/>. However, two instances with the 
      /// same hash code are not necessarily equal.</returns>
      /// <remarks>Instances that can never be equal will never have the same hash code.</remarks>
      public override int GetHashCode()
      {
         return this.ComputeHashCode(this.Id);
      }

      /// <summary>
      /// Gets a string describing this instance.
      /// </summary>
      /// <returns>A string describing this instance.</returns>
      /// <remarks>Use this string only for informational purposes like for display.
      /// You must not use the value of this string in any programmatic way (e.g. do
      /// not parse it or expect it to remain the same from version to version).</remarks>
      public override string ToString()
      {
         return "<" + this.GetType().Name + ">" +
            " Number='" + this.Number.ToString() + '\'';
      }

      internal static int GetKey(ModelTakeoffPassEntity entity)
      {
         // Deleted or delete-pending passes report key 0 so that children drop their link.
         return entity == null || entity.IsEntityStateDeletedOrDeletePending ? default(int) : entity.Id;
      }

      internal static bool ShouldReadWithItem(EntityReadOptions readOptions)
      {
         return readOptions != null &&
            readOptions.ShouldReadWith(typeof(ModelTakeoffPassEntity), typeof(EstimateItemEntity),
            nameof(ModelTakeoffPassEntity.Item));
      }

      internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
      {
         var copy = this.CreateDeepCopy<ModelTakeoffPassEntity>(map);

         // The copy is detached from any connection; the reads below still run on this instance
         // before copying.
         copy.ConnectionInfo = null;

         copy.CurrentValues = this.CurrentValues.ShallowCopy();
         copy.OriginalValues = null;

         copy.SetInvalidIdentity();

         // Reading FieldValues and VariablePasses here can trigger lazy loads on the source before
         // the children are copied.
         copy.FieldValues = this.FieldValues.DeepCopy(map);
         copy.VariablePasses = this.VariablePasses.DeepCopy(map);

         return copy;
      }

      internal override void VisitRelatedEntities(EntityVisitor visitor)
      {
         visitor.VisitEntity(this.parentEntity, e => this.ParentEntity = e);
         // Assembly and item are visited through the cached fields so that no lazy read is
         // triggered.
         visitor.VisitEntity(this.AssemblyNoLazyLoad, e => this.Assembly = e);
         visitor.VisitEntity(this.ItemNoLazyLoad, e => this.Item = e);
         visitor.VisitEntities(this.VariablePassesNoLazyLoad);
         visitor.VisitEntities(this.FieldValuesNoLazyLoad);
      }

      internal override object GetDataForRollback()
      {
         return this.Id;
      }

      internal override void Rollback(object rollbackData)
      {
         // Restores the temporary ID if a write is rolled back.
         this.Id = (int)rollbackData;
      }

      internal override void SetInvalidIdentity()
      {
         // Assign a temporary negative value as the Id
         // since it needs to be keyable before the DB
         // assigns a value for the row.
         this.Id = Entity.NextPseudoInt32Id;
      }

      internal override void SerializeToCurrentValues()
      {
         // The line and model IDs are refreshed from the loaded parent chain before the write.
         this.CurrentValues.ModelLineId = this.ParentId;

         this.CurrentValues.ModelId = this.ModelId;

         // Reassigning the cached references recomputes the foreign-key columns from their current
         // keys; nothing is loaded.
         Entity.ExecuteIfNotNull(this.AssemblyNoLazyLoad, () => this.Assembly = this.AssemblyNoLazyLoad);
         Entity.ExecuteIfNotNull(this.ItemNoLazyLoad, () => this.Item = this.ItemNoLazyLoad);
      }

      internal override void SetOriginalValuesToNull()
      {
         this.OriginalValues = null;
      }

      internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
      {
         base.OnBeforeInsertOrUpdate(context);

         // For the default state, empty child collections are created so the children are present
         // during the write.
         if (default(EntityState) == this.EntityStateNoUpdate)
         {
            this.EnsureFieldValuesExist();
            this.EnsureVariablePassesExist();
         }
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override void OnEntityStateChanged()
      {
         base.OnEntityStateChanged();

         // Let the children entities know what state "we" (the parent entity) are in...
         this.SetDeletedAndClearIfNeeded(this.FieldValuesNoLazyLoad);
         // Passes the new state to any loaded children; children that were never read are skipped.
         this.SetDeletedAndClearIfNeeded(this.VariablePassesNoLazyLoad);
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
      {
         ValueValidator.TryValidatePropertyMustBeTrue(
            propertyName, "ParentEntity", this.IsParentEntityIdValid,
            () => ValidationStrings.InvalidNullItem, results);
      }

      private static void SetModelOnItems(IEnumerable<EstimateItemEntity> items, EstimateModelEntity model)
      {
         foreach (var item in items)
         {
            item.Model = model;
         }
      }

      private void ReadAssembly(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
      {
         var strategy = serviceStrategyFactory.CreateEstimateAssemblyServiceStrategy(this.ConnectionInfo, this.ReadOptions, readCache);
         // The read uses the stored column, not the AssemblyId getter, because nothing is cached
         // yet.
         this.Assembly = strategy.ReadAssemblyById(this.CurrentValues.AssemblyId);
      }

      private void ReadItem(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
      {
         var strategy = serviceStrategyFactory.CreateEstimateItemServiceStrategy(this.ConnectionInfo, this.ReadOptions, readCache);
         this.Item = strategy.ReadItemById(this.CurrentValues.ItemId);
      }

      private TResult UseStrategy<TResult>(Func<IModelServiceStrategy, TResult> func)
      {
         // The strategy is used only inside this block, so func must fully materialize its result
         // before the factory is disposed.
         using (var serviceStrategyFactory = this.ConnectionInfo.CreateServiceStrategyFactory())
         {
            var readCache = new EntityReadCacheSet(this.ConnectionInfo, this.ReadOptions);
            var strategy = serviceStrategyFactory.CreateModelServiceStrategy(
               this.ConnectionInfo, this.ReadOptions, readCache);
            return func(strategy);
         }
      }

      private void EnsureFieldValuesExist()
      {
         if (this.FieldValuesNoLazyLoad == null)
         {
            this.FieldValues = new ModelFieldValueEntityCollection();
         }
      }

      private void EnsureVariablePassesExist()
      {
         if (this.VariablePassesNoLazyLoad == null)
         {
            this.VariablePasses = new ModelVariablePassEntityCollection();
         }
      }

      internal static bool ShouldReadWithAssembly(EntityReadOptions readOptions)
      {
         return readOptions != null &&
            readOptions.ShouldReadWith(typeof(ModelTakeoffPassEntity), typeof(EstimateAssemblyEntity),
            nameof(ModelTakeoffPassEntity.Assembly));
      }

      internal static bool ShouldReadWithFieldValues(EntityReadOptions readOptions)
      {
         return readOptions != null &&
            readOptions.ShouldReadWith(typeof(ModelTakeoffPassEntity), typeof(ModelFieldValueEntityCollection),
            nameof(ModelTakeoffPassEntity.FieldValues));
      }

      internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
      {
         return readOptions != null &&
            readOptions.ShouldReadWith(typeof(ModelTakeoffPassEntity), typeof(ModelLineEntity),
            nameof(ModelTakeoffPassEntity.ParentEntity));
      }

      internal static bool ShouldReadWithVariablePasses(EntityReadOptions readOptions)
      {
         return readOptions != null &&
            readOptions.ShouldReadWith(typeof(ModelTakeoffPassEntity), typeof(ModelVariablePassEntityCollection),
            nameof(ModelTakeoffPassEntity.VariablePasses));
      }
   }
}
