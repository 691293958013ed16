using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using DorriVia.Data;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
   /// <summary>
   /// One measured dimension under an audit action. It has no children. Its Id is a long while its
   /// parent keys are ints, and it stores both the action key and the key of the action's parent
   /// audit.
   /// </summary>
   [EntityCollectionType(typeof(TakeoffAuditDimensionEntityCollection))]
   internal sealed class TakeoffAuditDimensionEntity : Entity, IEquatable<TakeoffAuditDimensionEntity>
   {
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      internal const int MaximumNameLength = 70;

      private TakeoffAuditActionEntity parentEntity;
      private TakeoffAuditDimensionValues originalValues;

      internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
      {
         return (readOptions != null) && readOptions.ShouldReadWith(typeof(TakeoffAuditDimensionEntity), typeof(TakeoffAuditActionEntity), nameof(ParentEntity));
      }

      #region constructors
      internal TakeoffAuditDimensionEntity() :
         this(new TakeoffAuditDimensionValues(), EntityState.AddPending)
      {
         // since this is an add-pending entity, set a pseudo-random primary key value
         // to ensure that the GetHashCode method returns a unique value, for example, when this entity is added to a hash set
         Id = NextPseudoInt32Id;
      }

      /// <summary>
      /// Chains to the parameterless constructor first, so the entity is add-pending with a pseudo
      /// id before Name is set through change tracking.
      /// </summary>
      internal TakeoffAuditDimensionEntity(string name) : this()
      {
         Name = name;
      }

      /// <summary>Initializes a new instance of the <see cref="TakeoffAuditDimensionEntity" /> class.</summary>
      internal TakeoffAuditDimensionEntity(TakeoffAuditDimensionValues values, EntityState entityState)
         : base(entityState)
      {
         CurrentValues = values;
      }
      #endregion

      #region 1st-level relations
      /// <summary>Gets or sets the takeoff audit action entity that is the parent of this takeoff audit dimension entity.</summary>
      /// <value>The takeoff audit action entity that is the parent of this takeoff audit dimension entity.</value>
      public TakeoffAuditActionEntity ParentEntity
      {
         [DebuggerNonUserCode]
         get { return parentEntity; }
         [DebuggerNonUserCode]
         internal set
         {
            // The old key must be read before reassignment. A null, deleted or delete-pending
            // action yields key 0, and only an Unchanged entity becomes Modified.
            int oldParentId = ParentId;
            ParentId = TakeoffAuditActionEntity.GetKey(value);
            bool parentKeysDiffer = (TakeoffAuditActionEntity.GetKey(value) != oldParentId);
            parentEntity = value;

            if ((parentKeysDiffer)
               && (EntityStateNoUpdate == EntityState.Unchanged))
            {
               EntityState = EntityState.Modified;
            }
         }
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
      /// <summary>Gets or sets the dimension type.</summary>
      /// <value>The dimension type.</value>
      public TakeoffAuditDimensionType DimensionType
      {
         [DebuggerNonUserCode]
         get { return (TakeoffAuditDimensionType)CurrentValues.DimensionType; }
         // The enum is stored as an int. Reading OriginalValues in the argument list snapshots the
         // pre-change values on the first change.
         [DebuggerNonUserCode]
         internal set { this.SetPropertyValue(nameof(DimensionType), ref CurrentValues.DimensionType, (int)value, OriginalValues.DimensionType); }
      }

      /// <summary>Gets or sets the name.</summary>
      /// <value>The name.</value>
      public string Name
      {
         [DebuggerNonUserCode]
         get { return CurrentValues.Name; }
         [DebuggerNonUserCode]
         internal set { this.SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name); }
      }

      /// <summary>Gets or sets the value.</summary>
      /// <value>The value.</value>
      public double Value
      {
         [DebuggerNonUserCode]
         get { return CurrentValues.Value; }
         [DebuggerNonUserCode]
         internal set { this.SetPropertyValue(nameof(Value), ref CurrentValues.Value, value, OriginalValues.Value); }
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
      #endregion

      internal override EntityDBTypes EntityDBTypes
      {
         get { return EntityDBTypes.Estimate; }
      }

      internal TakeoffAuditDimensionValues CurrentValues
      {
         [DebuggerNonUserCode]
         get;
      }

      internal TakeoffAuditDimensionValues OriginalValues
      {
         [DebuggerNonUserCode]
         get
         {
            // The baseline is a lazy shallow copy. Clearing it with SetOriginalValuesToNull makes
            // the current values the next baseline.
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
      /// <summary>
      /// Unlike the parent entities, the key here is a long. SetInvalidIdentity assigns an Int32
      /// pseudo id, which is widened to long.
      /// </summary>
      internal long Id
      {
         [DebuggerNonUserCode]
         get { return CurrentValues.Id; }
         [DebuggerNonUserCode]
         set { CurrentValues.Id = value; }
      }

      internal int ParentId
      {
         get
         {
            // if parent entity is available, then use it
            if (ParentEntity != null)
            {
               CurrentValues.TakeoffAuditActionId = TakeoffAuditActionEntity.GetKey(ParentEntity);
            }

            // use the value explicitly assigned to the property as the original value
            return CurrentValues.TakeoffAuditActionId;
         }
         [DebuggerNonUserCode]
         [ExcludeFromCodeCoverage]
         set { CurrentValues.TakeoffAuditActionId = value; }
      }

      /// <summary>
      /// Read-only: the key is taken from the grandparent audit. If the action or its parent is
      /// absent, the last stored value is kept.
      /// </summary>
      internal int TakeoffAuditId
      {
         get
         {
            // if parent entity is available, then use it
            if (ParentEntity?.ParentEntity != null)
            {
               CurrentValues.TakeoffAuditId = TakeoffAuditEntity.GetKey(ParentEntity.ParentEntity);
            }

            // use the value explicitly assigned to the property as the original value
            return CurrentValues.TakeoffAuditId;
         }
      }
      #endregion

      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override bool HasBeenWritten
      {
         [DebuggerNonUserCode]
         get { return Id > 0; }
      }

      public override void Delete()
      {
         // Always throws, so dimensions cannot be deleted through the entity.
         throw CreateDeleteNotSupportedException();
      }

      /// <summary>Returns whether this object is equal to the specified object, by comparing their entity type and primary keys.</summary>
      /// <param name="other">The other estimate entity.</param>
      /// <returns><value>true</value> if this object is equal to the specified object, <value>false</value> otherwise.</returns>
      public bool Equals(TakeoffAuditDimensionEntity other)
      {
         if (other == null)
         {
            return false;
         }
         if (ReferenceEquals(this, other))
         {
            return true;
         }

         // An id of zero or less is equal only by reference, so two distinct unsaved dimensions
         // never compare equal.
         return (IsCompatibleConnectionInfo(other.ConnectionInfo)) && (Id == other.Id) && (Id > 0);
      }

      /// <summary>Returns whether this object is equal to the specified object, by comparing their entity type and primary keys.</summary>
      /// <param name="obj">The other object.</param>
      /// <returns><value>true</value> if this object is equal to the specified object, <value>false</value> otherwise.</returns>
      public override bool Equals(object obj)
      {
         TakeoffAuditDimensionEntity other = obj as TakeoffAuditDimensionEntity;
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
      [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Double.ToString", Justification = "DisplayFormat attributes are suggested options that use InvariantCulture instead, and this is a {0} overload.")]
      public override string ToString()
      {
         // Uses the current culture, so the formatted Value varies by locale.
         return "<" + GetType().Name + "> DimensionType=" + DimensionType + ", Name='" + Name + "', Value=" + Value.ToString(CultureInfo.CurrentCulture);
      }

      #region internal methods overriding the base class methods
      internal override void VisitRelatedEntities(EntityVisitor visitor)
      {
         // Only the parent is visited, through a setter callback so the visitor can replace it.
         visitor.VisitEntity(ParentEntity, e => ParentEntity = e);
      }

      internal override object GetDataForRollback()
      {
         // Returns Id boxed as a long. Rollback unboxes it with (long), so any other boxed type
         // would throw InvalidCastException.
         return Id;
      }

      internal override void Rollback(object rollbackData)
      {
         Id = (long)rollbackData;
      }

      internal override void SetInvalidIdentity()
      {
         Id = NextPseudoInt32Id;
      }

      internal override void SerializeToCurrentValues()
      {
         // Both the audit key and the action key are synced before a comparison or a write,
         // because each getter refreshes its value from the related entities.
         CurrentValues.TakeoffAuditId = TakeoffAuditId;
         CurrentValues.TakeoffAuditActionId = ParentId;
      }

      /// <summary>Sets the original values to null.</summary>
      internal override void SetOriginalValuesToNull()
      {
         OriginalValues = null;
      }
      #endregion

      #region protected methods overriding the Entity base class methods
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
      {
         ValueValidator.TryValidatePropertyParentEntity(propertyName, nameof(ParentEntity), ParentEntity, ParentId, results);
         // Name must be non-null, non-empty and at most MaximumNameLength (70) characters.
         StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(Name), MaximumNameLength, Name, results);
      }
      #endregion
   }
}
