using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DorriVia.Data;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
   /// <summary>
   /// The root of a takeoff audit trail. It has no parent entity, and its only child collection is
   /// Actions, which is read lazily on first access once the audit has an id above zero.
   /// </summary>
   internal sealed class TakeoffAuditEntity : Entity, IEquatable<TakeoffAuditEntity>
   {
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      internal const int MaximumLastModifiedByLength = 128;

      private TakeoffAuditActionEntityCollection actions;
      private TakeoffAuditValues originalValues;

      internal static bool ShouldReadWithActions(EntityReadOptions readOptions)
      {
         return (readOptions != null) && readOptions.ShouldReadWith(typeof(TakeoffAuditEntity), typeof(TakeoffAuditActionEntityCollection), nameof(Actions));
      }

      #region constructors
      internal TakeoffAuditEntity() :
         this(new TakeoffAuditValues(), EntityState.AddPending)
      {
         // since this is an add-pending entity, set a pseudo-random primary key value
         // to ensure that the GetHashCode method returns a unique value, for example, when this entity is added to a hash set
         Id = NextPseudoInt32Id;
      }

      /// <summary>Initializes a new instance of the <see cref="TakeoffAuditEntity" /> class.</summary>
      internal TakeoffAuditEntity(TakeoffAuditValues values, EntityState entityState)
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

      #region 2nd-level relations
      /// <summary>Gets or sets the audit type.</summary>
      /// <value>The audit type.</value>
      public TakeoffAuditType AuditType
      {
         [DebuggerNonUserCode]
         get { return (TakeoffAuditType)CurrentValues.TakeoffType; }
         // The public AuditType maps to the TakeoffType column and is stored as an int.
         [DebuggerNonUserCode]
         internal set { this.SetPropertyValue(nameof(AuditType), ref CurrentValues.TakeoffType, (int)value, OriginalValues.TakeoffType); }
      }

      /// <summary>Gets or sets the detail level.</summary>
      /// <value>The detail level.</value>
      public TakeoffAuditDetailLevel DetailLevel
      {
         [DebuggerNonUserCode]
         get { return (TakeoffAuditDetailLevel)CurrentValues.AuditTrailDetailLevel; }
         // Unlike the other columns, this setter is public, and it marks the entity as changed.
         [DebuggerNonUserCode]
         set { this.SetPropertyValue(nameof(DetailLevel), ref CurrentValues.AuditTrailDetailLevel, (int)value, OriginalValues.AuditTrailDetailLevel); }
      }

      /// <summary>Gets or sets the last modified by.</summary>
      /// <value>The last modified by.</value>
      public string LastModifiedBy
      {
         [DebuggerNonUserCode]
         get { return CurrentValues.AuditName; }
         // Bypasses change tracking, and a null value is stored as an empty string.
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
      /// <summary>Gets the actions collection.</summary>
      /// <value>The actions collection.</value>
      public TakeoffAuditActionEntityCollection Actions
      {
         get
         {
            // Reads through a fresh read cache and a service factory that is disposed right after
            // the read.
            if (IsActionsReadPending)
            {
               var readCacheSet = new EntityReadCacheSet(ConnectionInfo, ReadOptions);

               using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
               {
                  ReadActions(serviceStrategyFactory, readCacheSet);
               }
            }

            // An empty collection created for an unsaved audit, or when lazy reading is off, stays
            // in place and stops any later lazy read.
            EnsureActionsExists();
            return actions;
         }
         [DebuggerNonUserCode]
         internal set
         {
            actions = value;

            if (actions != null)
            {
               actions.ParentEntity = this;
            }
         }
      }

      /// <summary>Gets a value indicating whether the actions collection can be read from the database.</summary>
      public bool IsActionsReadPending
      {
         [DebuggerNonUserCode]
         get { return (Id > 0) && (actions == null) && IsLazyReadingEnabled; }
      }
      #endregion

      internal override EntityDBTypes EntityDBTypes
      {
         get { return EntityDBTypes.Estimate; }
      }

      internal TakeoffAuditValues CurrentValues
      {
         [DebuggerNonUserCode]
         get;
      }

      internal TakeoffAuditValues OriginalValues
      {
         [DebuggerNonUserCode]
         get
         {
            // The baseline is a lazy shallow copy, re-taken from the current values after
            // SetOriginalValuesToNull.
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
      public bool Equals(TakeoffAuditEntity other)
      {
         if (other == null)
         {
            return false;
         }
         if (ReferenceEquals(this, other))
         {
            return true;
         }

         // An id of zero or less is equal only by reference, so two distinct unsaved audits never
         // compare equal.
         return (IsCompatibleConnectionInfo(other.ConnectionInfo)) && (Id == other.Id) && (Id > 0);
      }

      /// <summary>Returns whether this object is equal to the specified object, by comparing their entity type and primary keys.</summary>
      /// <param name="obj">The other object.</param>
      /// <returns><value>true</value> if this object is equal to the specified object, <value>false</value> otherwise.</returns>
      public override bool Equals(object obj)
      {
         TakeoffAuditEntity other = obj as TakeoffAuditEntity;
         return (other != null) && Equals(other);
      }

      /// <summary>Computes the hash code for this object.</summary>
      /// <returns>Returns the hash code.</returns>
      public override int GetHashCode()
      {
         // The hash follows Id, which changes on SetInvalidIdentity and Rollback.
         return this.ComputeHashCode(Id);
      }

      /// <summary>Gets the string representation of this entity.</summary>
      /// <returns>The string representation of this entity.</returns>
      public override string ToString()
      {
         return "<" + GetType().Name + "> AuditType=" + AuditType + ", LastModifiedBy='" + LastModifiedBy + "'";
      }

      public override void Delete()
      {
         // Always throws, so audits cannot be deleted through the entity.
         throw CreateDeleteNotSupportedException();
      }

      #region static members
      internal static int GetKey(TakeoffAuditEntity entity)
      {
         // Returns 0 for a null, deleted or delete-pending audit, and actions store this 0 as
         // their parent key.
         return ((entity != null) && (!entity.IsEntityStateDeletedOrDeletePending)) ? entity.Id : 0;
      }
      #endregion

      #region internal methods overriding the base class methods
      internal override void VisitRelatedEntities(EntityVisitor visitor)
      {
         // The field is visited rather than the property, so visiting never triggers a lazy read
         // of actions.
         visitor.VisitEntities(actions);
      }

      internal override object GetDataForRollback()
      {
         // Captures the id and stamps that a write assigns, so that Rollback can restore them
         // after a failed write.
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

      /// <summary>
      /// Left empty because the audit has no parent key to sync from a related entity.
      /// </summary>
      internal override void SerializeToCurrentValues()
      {
      }

      internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
      {
         if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
         {
            return false;
         }

         // The earlier collection is captured so the helper call receives both it and any
         // collection read below.
         TakeoffAuditActionEntityCollection actionsBefore = actions;

         // Reads eagerly only when a cache is available, actions are still pending, and the
         // options request them.
         if ((readCache != null) && (IsActionsReadPending) && (ShouldReadWithActions(readOptions)))
         {
            ReadActions(serviceStrategyFactory, readCache);
         }

         ReadRelatedEntities(serviceStrategyFactory, visitedEntities, actionsBefore, actions, readCaches);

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
            EnsureActionsExists();
         }
      }
      #endregion

      #region protected methods overriding the Entity base class methods
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override void OnEntityStateChanged()
      {
         base.OnEntityStateChanged();

         // The state change is passed to the actions collection only if it is already loaded.
         this.SetDeletedAndClearIfNeeded(actions);
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
      {
         // Only LastModifiedBy is validated here, up to MaximumLastModifiedByLength (128)
         // characters.
         StringValidator.TryValidatePropertyLength(propertyName, nameof(LastModifiedBy), MaximumLastModifiedByLength, LastModifiedBy, results);
      }
      #endregion

      #region private methods
      private void ReadActions(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
      {
         IEstimateItemServiceStrategy serviceStrategy = serviceStrategyFactory.CreateEstimateItemServiceStrategy(ConnectionInfo, ReadOptions, readCache);
         // The setter re-parents the collection that was read, so each action's ParentEntity ends
         // up pointing to this audit.
         Actions = serviceStrategy.ReadTakeoffAuditActions(Id);
      }

      private void EnsureActionsExists()
      {
         if (actions == null)
         {
            Actions = new TakeoffAuditActionEntityCollection() { ParentEntity = this };
         }
      }
      #endregion

      #region nested types
      private sealed class RollbackData
      {
         internal int Id { get; set; }
         internal DateTime? LastModifiedAt { get; set; }
         internal string LastModifiedBy { get; set; }
      }
      #endregion
   }
}
