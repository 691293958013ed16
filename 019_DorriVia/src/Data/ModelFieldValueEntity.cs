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
   /// Represents the value of a model field within a model takeoff pass.
   /// </summary>
   [EntityCollectionType(typeof(ModelFieldValueEntityCollection))]
   public sealed class ModelFieldValueEntity : Entity, IEquatable<ModelFieldValueEntity>
   {
      /// <summary>
      /// The maximum amount of text that can be stored as the model field's answer.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public const int MaximumAnswerLength = 50;

      /// <summary>
      /// The maximum productivity percentage that can be stored as the model field's productivity.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public const double MaximumProductivityPercent = 999.9;

      /// <summary>
      /// The minimum productivity percentage that can be stored as the model field's productivity
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public const double MinimumProductivityPercent = -99.9;

      /// <summary>
      /// Cached parent reference; ParentId and the derived line and model IDs are refreshed from it
      /// whenever it is set.
      /// </summary>
      private ModelTakeoffPassEntity parentEntity;
      /// <summary>
      /// Snapshot for change tracking, created lazily on the first property write and compared with
      /// CurrentValues.
      /// </summary>
      private ModelFieldValueValues originalValues;

      /// <summary>
      /// Creates a <see cref="ModelFieldValueEntity"/> for a new row.
      /// </summary>
      internal ModelFieldValueEntity()
         : this(new ModelFieldValueValues(), EntityState.AddPending)
      {
         // Assign a temporary negative value as the Id
         // since it needs to be keyable before the DB
         // assigns a value for the row.
         this.Id = Entity.NextPseudoInt32Id;
      }

      /// <summary>
      /// Creates a <see cref="ModelFieldValueEntity"/> from existing values.
      /// </summary>
      /// <param name="values">The existing values.</param>
      /// <param name="entityState">The state of the entity</param>
      internal ModelFieldValueEntity(ModelFieldValueValues values, EntityState entityState)
         : base(entityState)
      {
         // The values object is kept, not copied, so later property writes change the caller's
         // instance.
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
      /// Gets the field kind determining the type of the value of the field.
      /// </summary>
      public ModelFieldKind FieldKind
      {
         get
         {
            return (ModelFieldKind)this.CurrentValues.FieldType;
         }

         internal set
         {
            // FieldKind is stored as its integer code in the FieldType column; the cast in the
            // getter must match this conversion.
            this.SetPropertyValue("FieldKind", ref this.CurrentValues.FieldType, (int)value, this.OriginalValues.FieldType);
         }
      }

      /// <summary>
      /// Gets a value indicating whether the answer is manually (<see langword="true"/>)
      /// or automatically (<see langword="false"/>) set.
      /// </summary>
      public bool IsAnswerManual
      {
         get
         {
            return this.CurrentValues.HaveAnswer;
         }

         internal set
         {
            this.SetPropertyValue("IsAnswerManual", ref this.CurrentValues.HaveAnswer,
               value, this.OriginalValues.HaveAnswer);
         }
      }

      /// <summary>
      /// Gets a value reflecting the answer of the field.
      /// </summary>
      public string Answer
      {
         get
         {
            return this.CurrentValues.Answer;
         }

         internal set
         {
            // Null is normalized to an empty string, so Answer never reads as null after a write
            // and comparison with the original is not tripped by null.
            value = value ?? string.Empty;

            this.SetPropertyValue("Answer", ref this.CurrentValues.Answer,
               value, this.OriginalValues.Answer);
         }
      }

      /// <summary>
      /// Gets the model takeoff pass entity that contains this instance.
      /// </summary>
      [Key]
      public ModelTakeoffPassEntity ParentEntity
      {
         get
         {
            return this.parentEntity;
         }

         internal set
         {
            // The old ID is captured before the field changes so that a re-parent to a different
            // key marks an Unchanged row Modified.
            int oldParentId = this.ParentId;
            // A null or deleted parent yields key 0, which counts as a change only if the previous
            // key was nonzero.
            this.ParentId = ModelTakeoffPassEntity.GetKey(value);
            bool changed = ModelTakeoffPassEntity.GetKey(value) != oldParentId;

            this.parentEntity = value;

            // Only Unchanged moves to Modified; AddPending and delete states are left as they are.
            if (changed && (EntityState.Unchanged == this.EntityStateNoUpdate))
            {
               this.EntityState = EntityState.Modified;
            }
         }
      }

      /// <summary>
      /// Gets the ID of the parent takeoff pass.
      /// </summary>
      internal int ParentId
      {
         get
         {
            // The stored column is refreshed from the live parent, so the parent's current
            // (possibly temporary negative) ID wins over a stale stored value.
            if (this.ParentEntity != null)
            {
               this.CurrentValues.ModelTakeoffPassId =
                  ModelTakeoffPassEntity.GetKey(this.parentEntity);
            }

            return this.CurrentValues.ModelTakeoffPassId;
         }

         set
         {
            this.CurrentValues.ModelTakeoffPassId = value;
         }
      }

      /// <summary>
      /// Gets the ID of the parent estimate line.
      /// </summary>
      internal int ModelLineId
      {
         get
         {
            // A deleted or delete-pending pass clears the line ID to 0; with no parent the last
            // stored value is kept.
            if (this.parentEntity != null)
            {
               this.CurrentValues.ModelLineId =
                  this.parentEntity.IsEntityStateDeletedOrDeletePending ? default(int) : this.parentEntity.ParentId;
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
            // Reaches two levels up (pass, then line); both must be loaded, otherwise the stored
            // ModelId is returned unchanged.
            if (this.parentEntity?.ParentEntity != null)
            {
               this.CurrentValues.ModelId = this.parentEntity.ParentEntity.IsEntityStateDeletedOrDeletePending ? default(int)
                  : this.parentEntity.ParentEntity.ParentId;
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

      internal ModelFieldValueValues CurrentValues
      {
         get;
         private set;
      }

      internal ModelFieldValueValues OriginalValues
      {
         get
         {
            if (this.originalValues == null)
            {
               // The first access snapshots the current values, so it must happen before
               // CurrentValues is modified to capture the prior state.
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
            // No snapshot means no property has been written since load or save, so the entity
            // counts as unchanged without comparing.
            if (this.originalValues == null)
               return true;

            // Parent-derived IDs are copied into CurrentValues first so that re-parenting shows up
            // in the comparison.
            this.SerializeToCurrentValues();
            return this.CurrentValues.ValuesEqual(this.OriginalValues);
         }
      }

      internal long Id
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
            // Temporary IDs are negative and the database assigns positive ones, so a positive ID
            // means the row exists in storage.
            return this.Id > 0;
         }
      }

      private bool IsParentEntityIdValid
      {
         get
         {
            // With a loaded parent, validity depends only on that parent not being deleted;
            // without one, on a stored model ID.
            if (this.parentEntity != null)
            {
               return !this.parentEntity.IsEntityStateDeletedOrDeletePending;
            }
            else
            {
               // This checks ModelId rather than ParentId, so an entity read without its parent is
               // accepted as long as the model ID is positive.
               return this.ModelId > 0;
            }
         }
      }

      /// <summary>
      /// Marks the entity to be deleted.
      /// </summary>
      /// <exception cref="NotSupportedException">This entity does not support being deleted.</exception>
      /// <remarks>Entities of type <see cref="ModelFieldValueEntity"/> do not support being deleted.</remarks>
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
      public bool Equals(ModelFieldValueEntity other)
      {
         if (other == null)
            return false;
         if (object.ReferenceEquals(this, other))
            return true;

         if (!this.IsCompatibleConnectionInfo(other.ConnectionInfo))
            return false;
         // Identity is by database ID on a compatible connection; unsaved rows (ID 0 or negative)
         // equal only themselves.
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
         var other = obj as ModelFieldValueEntity;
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
         // Hashes the ID alone, consistent with Equals; the hash changes when a temporary ID is
         // replaced on save.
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
            " IsAnswerManual='" + this.CurrentValues.HaveAnswer.ToString() + '\'';
      }

      internal static long GetKey(ModelFieldValueEntity entity)
      {
         // Deleted or delete-pending entities report key 0 so that referrers stop pointing at
         // them.
         return entity == null || entity.IsEntityStateDeletedOrDeletePending ? default(long) : entity.Id;
      }

      internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
      {
         var copy = this.CreateDeepCopy<ModelFieldValueEntity>(map);

         // The copy is detached from any connection and is given a new temporary ID below, so it
         // is written as a new row.
         copy.ConnectionInfo = null;

         // Values are copied so the copy and the source can be edited independently; clearing
         // OriginalValues restarts change tracking on the copy.
         copy.CurrentValues = this.CurrentValues.ShallowCopy();
         copy.OriginalValues = null;

         copy.SetInvalidIdentity();

         return copy;
      }

      internal override void VisitRelatedEntities(EntityVisitor visitor)
      {
         // Only the parent link is traversed; field values hold no other entity references.
         visitor.VisitEntity(this.parentEntity, e => this.ParentEntity = e);
      }

      internal override object GetDataForRollback()
      {
         // Only the ID is saved for rollback, so a failed write can restore the temporary ID the
         // database replaced.
         return this.Id;
      }

      internal override void Rollback(object rollbackData)
      {
         this.Id = (long)rollbackData;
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
         // Pushes the parent-derived IDs into the value columns before a write or comparison; each
         // getter refreshes from the loaded parents.
         this.CurrentValues.ModelTakeoffPassId = this.ParentId;
         this.CurrentValues.ModelLineId = this.ModelLineId;
         this.CurrentValues.ModelId = this.ModelId;
      }

      internal override void SetOriginalValuesToNull()
      {
         this.OriginalValues = null;
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
      {
         // Reports an InvalidNullItem error on ParentEntity when the parent is missing, deleted,
         // or has no positive model ID.
         ValueValidator.TryValidatePropertyMustBeTrue(
            propertyName, "ParentEntity", this.IsParentEntityIdValid,
            () => ValidationStrings.InvalidNullItem, results);
      }

      internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
      {
         return readOptions != null &&
            readOptions.ShouldReadWith(typeof(ModelFieldValueEntity), typeof(ModelTakeoffPassEntity),
            nameof(ModelFieldValueEntity.ParentEntity));
      }
   }
}
