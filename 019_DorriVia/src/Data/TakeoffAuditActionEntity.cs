using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using DorriVia.Data;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
   /// <summary>
   /// One action in a takeoff audit trail. Its parent is a TakeoffAuditEntity, and it owns the
   /// dimension and item collections. Those collections are read from the database on first access,
   /// but only once the entity has an id above zero and lazy reading is enabled.
   /// </summary>
   [EntityCollectionType(typeof(TakeoffAuditActionEntityCollection))]
   internal sealed class TakeoffAuditActionEntity : Entity, IEquatable<TakeoffAuditActionEntity>
   {
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      internal const int MaximumLastModifiedByLength = 128;

      private TakeoffAuditDimensionEntityCollection dimensions;
      private TakeoffAuditItemEntityCollection items;
      private TakeoffAuditEntity parentEntity;
      private TakeoffAuditActionValues originalValues;

      /// <summary>
      /// A null options object means the related data is never read eagerly. The same rule holds
      /// for the other ShouldReadWith helpers.
      /// </summary>
      internal static bool ShouldReadWithDimensions(EntityReadOptions readOptions)
      {
         return (readOptions != null) && readOptions.ShouldReadWith(typeof(TakeoffAuditActionEntity), typeof(TakeoffAuditDimensionEntityCollection), nameof(Dimensions));
      }

      internal static bool ShouldReadWithItems(EntityReadOptions readOptions)
      {
         return (readOptions != null) && readOptions.ShouldReadWith(typeof(TakeoffAuditActionEntity), typeof(TakeoffAuditItemEntityCollection), nameof(Items));
      }

      internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
      {
         return (readOptions != null) && readOptions.ShouldReadWith(typeof(TakeoffAuditActionEntity), typeof(TakeoffAuditEntity), nameof(ParentEntity));
      }

      #region constructors
      internal TakeoffAuditActionEntity() :
         this(new TakeoffAuditActionValues(), EntityState.AddPending)
      {
         // since this is an add-pending entity, set a pseudo-random primary key value
         // to ensure that the GetHashCode method returns a unique value, for example, when this entity is added to a hash set
         Id = NextPseudoInt32Id;
      }

      /// <summary>Initializes a new instance of the <see cref="TakeoffAuditActionEntity" /> class.</summary>
      internal TakeoffAuditActionEntity(TakeoffAuditActionValues values, EntityState entityState)
         : base(entityState)
      {
         CurrentValues = values;
      }
      #endregion

      /// <summary>Gets or sets the connection information of this estimate entity.</summary>
      /// <value>The connection information of this estimate entity.</value>
      public new EstimateConnectionInfo ConnectionInfo
      {
         [DebuggerNonUserCode]
         get { return (EstimateConnectionInfo)base.ConnectionInfo; }
         [DebuggerNonUserCode]
         internal set { base.ConnectionInfo = value; }
      }

      #region 1st-level relations
      /// <summary>Gets or sets the takeoff audit entity that is the parent of this takeoff audit action entity.</summary>
      /// <value>The takeoff audit entity that is the parent of this takeoff audit action entity.</value>
      public TakeoffAuditEntity ParentEntity
      {
         [DebuggerNonUserCode]
         get { return parentEntity; }
         [DebuggerNonUserCode]
         internal set
         {
            // The old key must be captured before ParentId is reassigned. GetKey yields 0 for a
            // null parent or for one that is deleted or delete-pending.
            int oldParentId = ParentId;
            ParentId = TakeoffAuditEntity.GetKey(value);
            bool parentKeysDiffer = (TakeoffAuditEntity.GetKey(value) != oldParentId);
            parentEntity = value;

            // Only an Unchanged entity is promoted to Modified. Add-pending and deleted entities
            // keep their state when they are re-parented.
            if ((parentKeysDiffer)
               && (EntityStateNoUpdate == EntityState.Unchanged))
            {
               EntityState = EntityState.Modified;
            }
         }
      }
      #endregion

      #region 2nd-level relations
      /// <summary>Gets or sets the action type.</summary>
      /// <value>The action type.</value>
      public TakeoffAuditActionType ActionType
      {
         [DebuggerNonUserCode]
         get { return (TakeoffAuditActionType)CurrentValues.ActionType; }
         // OriginalValues is evaluated as an argument before SetPropertyValue runs. On the first
         // change, the lazy snapshot therefore still holds the value from before the change.
         [DebuggerNonUserCode]
         internal set { this.SetPropertyValue(nameof(ActionType), ref CurrentValues.ActionType, (int)value, OriginalValues.ActionType); }
      }

      /// <summary>Gets or sets the pass number.</summary>
      /// <value>The pass number.</value>
      public int PassNumber
      {
         [DebuggerNonUserCode]
         get { return CurrentValues.PassNumber; }
         [DebuggerNonUserCode]
         internal set { this.SetPropertyValue(nameof(PassNumber), ref CurrentValues.PassNumber, value, OriginalValues.PassNumber); }
      }

      /// <summary>Gets or sets the note.</summary>
      /// <value>The note.</value>
      public string Note
      {
         [DebuggerNonUserCode]
         get { return CurrentValues.Note; }
         [DebuggerNonUserCode]
         internal set { this.SetPropertyValue(nameof(Note), ref CurrentValues.Note, value, OriginalValues.Note); }
      }

      /// <summary>Gets or sets a number used to sequence takeoff rows in the display.</summary>
      /// <value>A number used to sequence takeoff rows in the display.</value>
      public int SequenceNumber
      {
         [DebuggerNonUserCode]
         get { return CurrentValues.SequenceNumber; }
         [DebuggerNonUserCode]
         internal set { this.SetPropertyValue(nameof(SequenceNumber), ref CurrentValues.SequenceNumber, value, OriginalValues.SequenceNumber); }
      }

      /// <summary>Gets or sets the last modified by.</summary>
      /// <value>The last modified by.</value>
      public string LastModifiedBy
      {
         [DebuggerNonUserCode]
         get { return CurrentValues.AuditName; }
         // This setter bypasses SetPropertyValue, so stamping the name does not by itself mark the
         // entity as changed. A null value is stored as an empty string.
         [DebuggerNonUserCode]
         internal set { CurrentValues.AuditName = value ?? string.Empty; }
      }

      /// <summary>Gets or sets the last modified at.</summary>
      /// <value>The last modified at.</value>
      public DateTime? LastModifiedAt
      {
         [DebuggerNonUserCode]
         get { return (CurrentValues.AuditDate == DateTime.MinValue) ? default(DateTime?) : CurrentValues.AuditDate; }
         [DebuggerNonUserCode]
         internal set { CurrentValues.AuditDate = value ?? DateTime.MinValue; }
      }
      #endregion

      #region collections and read-pending properties
      /// <summary>Gets the dimensions collection.</summary>
      /// <value>The dimensions collection.</value>
      public TakeoffAuditDimensionEntityCollection Dimensions
      {
         get
         {
            // The read uses a fresh read cache and a service factory that is disposed as soon as
            // this read finishes.
            if (IsDimensionsReadPending)
            {
               var readCacheSet = new EntityReadCacheSet(ConnectionInfo, ReadOptions);

               using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
               {
                  ReadDimensions(serviceStrategyFactory, readCacheSet);
               }
            }

            // For an unsaved entity, or when lazy reading is off, this creates an empty collection
            // and keeps it. A non-null field means IsDimensionsReadPending stays false from then
            // on, so no later lazy read happens.
            EnsureDimensionsExists();
            return dimensions;
         }
         [DebuggerNonUserCode]
         internal set
         {
            // Assigning null is allowed. It makes the collection read-pending again if the entity
            // has an id above zero.
            dimensions = value;

            if (dimensions != null)
            {
               dimensions.ParentEntity = this;
            }
         }
      }

      /// <summary>Gets a value indicating whether the dimensions collection can be read from the database.</summary>
      public bool IsDimensionsReadPending
      {
         [DebuggerNonUserCode]
         get { return (Id > 0) && (dimensions == null) && IsLazyReadingEnabled; }
      }

      /// <summary>Gets the items collection.</summary>
      /// <value>The items collection.</value>
      public TakeoffAuditItemEntityCollection Items
      {
         get
         {
            // Follows the same lazy-read rules as Dimensions. An empty collection created here
            // also stops any later read.
            if (IsItemsReadPending)
            {
               var readCacheSet = new EntityReadCacheSet(ConnectionInfo, ReadOptions);

               using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
               {
                  ReadItems(serviceStrategyFactory, readCacheSet);
               }
            }

            EnsureItemsExist();
            return items;
         }
         [DebuggerNonUserCode]
         internal set
         {
            items = value;

            if (items != null)
            {
               items.ParentEntity = this;
            }
         }
      }

      /// <summary>Gets a value indicating whether the items collection can be read from the database.</summary>
      public bool IsItemsReadPending
      {
         [DebuggerNonUserCode]
         get { return (Id > 0) && (items == null) && IsLazyReadingEnabled; }
      }
      #endregion

      internal override EntityDBTypes EntityDBTypes
      {
         get { return EntityDBTypes.Estimate; }
      }

      /// <summary>
      /// Assigned only in the constructors. Every column property reads and writes through this
      /// instance.
      /// </summary>
      internal TakeoffAuditActionValues CurrentValues
      {
         [DebuggerNonUserCode]
         get;
      }

      internal TakeoffAuditActionValues OriginalValues
      {
         [DebuggerNonUserCode]
         get
         {
            // The baseline is taken as a shallow copy on first access. After
            // SetOriginalValuesToNull, the next access re-snapshots the current values, which
            // makes them the new baseline.
            if (originalValues == null)
            {
               OriginalValues = CurrentValues.ShallowCopy();
            }

            return originalValues;
         }
         [DebuggerNonUserCode]
         private set { originalValues = value; }
      }

      internal override bool AreCurrentValuesEqualToOriginalValues
      {
         get
         {
            // if this entity is connected and has not yet been loaded, then the original values have not been initialized
            if (originalValues == null)
            {
               return true;
            }

            // The parent key is synced from the parent entity first. Otherwise a re-parented
            // entity could compare equal to its original values.
            SerializeToCurrentValues();
            return CurrentValues.ValuesEqual(OriginalValues);
         }
      }

      #region columns
      internal int Id
      {
         [DebuggerNonUserCode]
         get { return CurrentValues.Id; }
         [DebuggerNonUserCode]
         set { CurrentValues.Id = value; }
      }

      internal int ParentId
      {
         // This getter has a side effect. When a parent entity is set, its key overwrites any
         // explicitly assigned TakeoffAuditId, and a deleted parent writes 0.
         get
         {
            // if parent entity is available, then use it
            if (ParentEntity != null)
            {
               CurrentValues.TakeoffAuditId = TakeoffAuditEntity.GetKey(ParentEntity);
            }

            // use the value explicitly assigned to the property as the original value
            return CurrentValues.TakeoffAuditId;
         }
         [DebuggerNonUserCode]
         [ExcludeFromCodeCoverage]
         set { CurrentValues.TakeoffAuditId = value; }
      }
      #endregion

      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override bool HasBeenWritten
      {
         [DebuggerNonUserCode]
         get { return Id > 0; }
      }

      /// <summary>Returns whether this object is equal to the specified object, by comparing their entity type and primary keys.</summary>
      /// <param name="other">The other estimate entity.</param>
      /// <returns><value>true</value> if this object is equal to the specified object, <value>false</value> otherwise.</returns>
      public bool Equals(TakeoffAuditActionEntity other)
      {
         if (other == null)
         {
            return false;
         }
         if (ReferenceEquals(this, other))
         {
            return true;
         }

         // An entity whose id is zero or less equals only itself (through the reference check).
         // Two distinct unsaved entities therefore never compare equal.
         return (IsCompatibleConnectionInfo(other.ConnectionInfo)) && (Id == other.Id) && (Id > 0);
      }

      /// <summary>Returns whether this object is equal to the specified object, by comparing their entity type and primary keys.</summary>
      /// <param name="obj">The other object.</param>
      /// <returns><value>true</value> if this object is equal to the specified object, <value>false</value> otherwise.</returns>
      public override bool Equals(object obj)
      {
         TakeoffAuditActionEntity other = obj as TakeoffAuditActionEntity;
         return (other != null) && Equals(other);
      }

      /// <summary>Computes the hash code for this object.</summary>
      /// <returns>Returns the hash code.</returns>
      public override int GetHashCode()
      {
         // The hash follows Id. SetInvalidIdentity and Rollback both change Id, so the hash of an
         // entity inside a hash set can change while it is stored there.
         return this.ComputeHashCode(Id);
      }

      /// <summary>Gets the string representation of this entity.</summary>
      /// <returns>The string representation of this entity.</returns>
      [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Int32.ToString", Justification = "DisplayFormat attributes are suggested options that use InvariantCulture instead, and this is a {0} overload.")]
      public override string ToString()
      {
         // Uses the current culture, so the output varies by locale and is not meant for parsing.
         return "<" + GetType().Name + "> ActionType=" + ActionType + ", PassNumber=" + PassNumber.ToString(CultureInfo.CurrentCulture);
      }

      public override void Delete()
      {
         // Always throws, so audit actions cannot be deleted through the entity.
         throw CreateDeleteNotSupportedException();
      }

      #region static members
      /// <summary>
      /// Returns 0 for a null entity and for one that is deleted or delete-pending. Children store
      /// this 0 as their parent key.
      /// </summary>
      internal static int GetKey(TakeoffAuditActionEntity entity)
      {
         return ((entity != null) && (!entity.IsEntityStateDeletedOrDeletePending)) ? entity.Id : 0;
      }
      #endregion

      #region internal methods overriding the base class methods
      internal override void VisitRelatedEntities(EntityVisitor visitor)
      {
         // The parent is visited through the property with a setter callback, so the visitor can
         // substitute the parent instance. The collections are visited through their fields, so
         // visiting never triggers a lazy read.
         visitor.VisitEntity(ParentEntity, e => ParentEntity = e);
         visitor.VisitEntities(dimensions);
         visitor.VisitEntities(items);
      }

      /// <summary>
      /// Captures only the id and the audit stamps, which are the values a write assigns. Rollback
      /// restores exactly these three after a failed write.
      /// </summary>
      internal override object GetDataForRollback()
      {
         return new RollbackData
         {
            Id = Id,
            LastModifiedAt = LastModifiedAt,
            LastModifiedBy = LastModifiedBy
         };
      }

      internal override void Rollback(object rollbackData)
      {
         var data = (RollbackData)rollbackData;
         Id = data.Id;
         LastModifiedAt = data.LastModifiedAt;
         LastModifiedBy = data.LastModifiedBy;
      }

      internal override void SetInvalidIdentity()
      {
         Id = NextPseudoInt32Id;
      }

      internal override void SerializeToCurrentValues()
      {
         CurrentValues.TakeoffAuditId = ParentId;
      }

      /// <summary>
      /// If the base call returns false, nothing here is read.
      /// </summary>
      internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
      {
         if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
         {
            return false;
         }

         // The collections are captured before reading so the helper calls below receive both the
         // earlier and the newly read instances.
         TakeoffAuditDimensionEntityCollection dimensionsBefore = dimensions;
         TakeoffAuditItemEntityCollection itemsBefore = items;

         if (readCache != null)
         {
            // Reads eagerly only when the collection is still pending and the read options request
            // it.
            if ((IsDimensionsReadPending) && (ShouldReadWithDimensions(readOptions)))
            {
               ReadDimensions(serviceStrategyFactory, readCache);
            }

            if ((IsItemsReadPending) && (ShouldReadWithItems(readOptions)))
            {
               ReadItems(serviceStrategyFactory, readCache);
            }
         }

         ReadRelatedEntities(serviceStrategyFactory, visitedEntities, dimensionsBefore, dimensions, readCaches);
         ReadRelatedEntities(serviceStrategyFactory, visitedEntities, itemsBefore, items, readCaches);

         return true;
      }

      /// <summary>Sets the original values to null.</summary>
      internal override void SetOriginalValuesToNull()
      {
         OriginalValues = null;
      }

      internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
      {
         base.OnBeforeInsertOrUpdate(context);

         // update properties before saving changes if this entity is new (add-pending) or dirty (modified)
         if ((EntityStateNoUpdate == EntityState.AddPending) || (EntityStateNoUpdate == EntityState.Modified))
         {
            LastModifiedBy = context.GetLoginName();
            LastModifiedAt = context.WriteDateTime;
         }

         if (EntityStateNoUpdate == EntityState.Unchanged)
         {
            // if this entity is loaded, then load all required children entities too:
            // this ensures their keys are available while saving this entity
            EnsureDimensionsExists();
            EnsureItemsExist();
         }
      }
      #endregion

      #region protected methods overriding the Entity base class methods
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override void OnEntityStateChanged()
      {
         base.OnEntityStateChanged();

         // State changes are passed only to collections that are already loaded. Unread
         // collections are left untouched.
         this.SetDeletedAndClearIfNeeded(dimensions);
         this.SetDeletedAndClearIfNeeded(items);
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
      {
         // The parent check receives both the entity and its key. LastModifiedBy is limited to
         // MaximumLastModifiedByLength (128) characters.
         ValueValidator.TryValidatePropertyParentEntity(propertyName, nameof(ParentEntity), ParentEntity, ParentId, results);
         StringValidator.TryValidatePropertyLength(propertyName, nameof(LastModifiedBy), MaximumLastModifiedByLength, LastModifiedBy, results);
      }
      #endregion

      #region private methods
      private void ReadDimensions(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
      {
         IEstimateItemServiceStrategy serviceStrategy = serviceStrategyFactory.CreateEstimateItemServiceStrategy(ConnectionInfo, ReadOptions, readCache);
         // Assigning through the property setter re-parents the collection that was read.
         Dimensions = serviceStrategy.ReadTakeoffAuditDimensions(Id);
      }

      private void ReadItems(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
      {
         IEstimateItemServiceStrategy serviceStrategy = serviceStrategyFactory.CreateEstimateItemServiceStrategy(ConnectionInfo, ReadOptions, readCache);
         Items = serviceStrategy.ReadTakeoffAuditItems(Id);
      }

      private void EnsureDimensionsExists()
      {
         if (dimensions == null)
         {
            // The collection is given this parent both in its initializer and again by the
            // Dimensions setter.
            Dimensions = new TakeoffAuditDimensionEntityCollection() { ParentEntity = this };
         }
      }

      private void EnsureItemsExist()
      {
         if (items == null)
         {
            Items = new TakeoffAuditItemEntityCollection() { ParentEntity = this };
         }
      }
      #endregion

      #region nested types
      /// <summary>
      /// Holds the values written during a write so that Rollback can restore them. Rollback casts
      /// to this type, so GetDataForRollback must return it.
      /// </summary>
      private sealed class RollbackData
      {
         internal int Id { get; set; }
         internal DateTime? LastModifiedAt { get; set; }
         internal string LastModifiedBy { get; set; }
      }
      #endregion
   }
}
