using System;
using System.Collections .Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation ;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents a formatted field list item entity class.
    /// </summary>
    [EntityCollectionType (typeof(FormattedFieldListItemEntityCollection))]
    internal sealed class FormattedFieldListItemEntity : Entity, IEquatable<FormattedFieldListItemEntity>
    {
        /// <summary>
        /// The field is used in preference to the property where only the stored reference is
        /// needed.
        /// </summary>
        private FormattedFieldEntity parentEntity;
        private FormattedFieldListItemValues originalValues;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormattedFieldListItemEntity"/> class.
        /// </summary>
        public FormattedFieldListItemEntity() : this(new FormattedFieldListItemValues (), EntityState.AddPending)
        {
            // A negative pseudo Id marks the item as unsaved; see HasBeenWritten and Equals.
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormattedFieldListItemEntity"/> class.
        /// </summary>
        /// <param name="values">A <see cref="FormattedFieldListItemValues"/> instance containing the names-value pairs for FormattedFieldListItemEntity.</param>
        /// <param name="entityState">The EntityState of the current instance.</param>
        /// <remarks>This constructor is ONLY to be used when reading FormattedFieldListItemEntity instances.</remarks>
        internal FormattedFieldListItemEntity(FormattedFieldListItemValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }

        /// <summary>
        /// Gets or sets the value of this list item.
        /// </summary>
        [Key]
        public string Value
        {
            get { return CurrentValues.Value; }
            set
            {
                // Value is part of the key and is also checked against the parent's
                // MaximumListItemValueLength during validation.
                SetPropertyValue("Value", ref CurrentValues.Value, value, OriginalValues.Value);
            }
        }

        /// <summary>
        /// Gets or sets the ordinality of this item, which may be used to determine a sort order amongst all the list items of a parent.
        /// </summary>
        public int Ordinality
        {
            get { return CurrentValues.Ordinality; }
            set
            {
                SetPropertyValue("Ordinality", ref CurrentValues.Ordinality, value, OriginalValues.Ordinality);
            }
        }

        /// <summary>
        /// Gets or sets the parent <see cref="FormattedFieldEntity"/> instance of this instance.
        /// </summary>
        internal FormattedFieldEntity ParentEntity
        {
            get { return parentEntity; }
            set
            {
                // Get the anticipated change to the parent entity
                int parentId = ParentId;
                // The key is 0 when the new parent is null, deleted or delete-pending, so
                // detaching changes the key only when the old parent was stored.
                ParentId = FormattedFieldEntity.GetKey(value);

                // The state changes only when the key changes; reparenting to another object with
                // the same Id leaves the state as it was.
                bool invalidateEntityState = ((CurrentValues.FormattedFieldId == parentId) == false);

                // Set the new parent entity instance
                parentEntity = value;

                // Check to see if being assigned a parent caused us to transition to a modified state
                if (invalidateEntityState == true)
                {
                    // Add-pending and delete-pending items keep their state; only an unchanged
                    // item becomes Modified.
                    if (EntityStateNoUpdate == EntityState.Unchanged)
                    {
                        // If the current new primary identity does not match the original, the whole instance gets
                        // marked as Modified because we're overloading the identity cascade and DB value match together
                        EntityState = EntityState.Modified;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the unique identifier for the <see cref="FormattedFieldListItemEntity"/>.
        /// </summary>
        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

        /// <summary>
        /// Gets or sets the unique parent identifier for the <see cref="FormattedFieldListItemEntity"/>.
        /// </summary>
        internal int ParentId
        {
            get
            {
                // Make sure we always keep the key up to date
                if (ParentEntity != null)
                {
                    // The key always follows the parent, so once the parent is saved and gets a
                    // real Id, the item reports it without being reassigned.
                    CurrentValues.FormattedFieldId = FormattedFieldEntity.GetKey(ParentEntity);
                }

                return CurrentValues.FormattedFieldId;
            }

            set
            {
                CurrentValues.FormattedFieldId = value;
            }
        }

        /// <summary>
        /// Gets whether this entity instance exists in the standard DB, the estimate DB, or both.
        /// </summary>
        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.StandardDBAndEstimate ; }
        }

        /// <summary>
        /// Gets or sets the current property values for the <see cref="FormattedFieldListItemEntity"/>.
        /// </summary>
        internal FormattedFieldListItemValues CurrentValues { get; private set; }

        /// <summary>
        /// Gets or sets the original property values (e.g. the values as they were originally read)
        /// for the <see cref="FormattedFieldListItemEntity"/>.
        /// </summary>
        internal FormattedFieldListItemValues OriginalValues
        {
            get
            {
                if (originalValues == null)
                {
                    // Need to keep the original values around to keep track of properties that have been modified.
                    OriginalValues = CurrentValues.ShallowCopy();
                }

                return originalValues;
            }
            private set { originalValues = value; }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // If we haven't ever set original values yet, then nothing has been modified
                if (originalValues == null)
                {
                    return true;
                }

                // Make sure all properties are serialized to their "current" equivalent values
                SerializeToCurrentValues ();

                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="FormattedFieldListItemEntity"/> has ever been written or not.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // Pseudo identifiers are never positive, so only a stored row has Id > 0.
            get { return Id > 0; }
        }

        /// <summary>
        /// Marks this entity to be deleted the next time changes are saved.
        /// </summary>
        public override void Delete()
        {
            SetDeletePending();
        }

        #region IEquatable<FormattedFieldListItemEntity> Members

        /// <summary>
        /// Indicates whether the current <see cref="FormattedFieldListItemEntity"/> is equal to another <see cref="FormattedFieldListItemEntity"/>.
        /// </summary>
        /// <param name="other">An <see cref="FormattedFieldListItemEntity" /> to compare with this <see cref="FormattedFieldListItemEntity" />.</param>
        public bool Equals(FormattedFieldListItemEntity other)
        {
            if (other == null)
            {
                return false;
            }

            // Does a direct reference check on the instances and returns true if they're the same
            if (object.ReferenceEquals(this, other) == true)
            {
                return true;
            }

            // Ids are only considered equal if the entities are considered read-compatible and the Id values are the same.
            return
                IsCompatibleConnectionInfo (other.ConnectionInfo) == true &&
                Id  == other.Id && Id  > 0;
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            FormattedFieldListItemEntity other = obj as FormattedFieldListItemEntity;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Serves as a hash code for this <see cref="FormattedFieldListItemEntity"/>, suitable for use in hashing algorithms and
        /// data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for this <see cref="FormattedFieldListItemEntity"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash depends only on Id, so changing Id while the item is in a hashed set leaves
            // it in the wrong bucket.
            return ComputeHashCode(Id);
        }
        #endregion

        /// <summary>
        /// Returns a string that represents the current <see cref="FormattedFieldListItemEntity"/>.
        /// </summary>
        public override string ToString()
        {
            // Value is added without quotes, so a null Value gives an empty text after the equals
            // sign.
            return string.Concat("<", GetType().Name, "> Value=", Value);
        }

        /// <summary>
        /// Performs a deep copy of the current <see cref="FormattedFieldListItemEntity"/>.
        /// </summary>
        /// <param name="map">A Dictionary of maps between types and the Entity instances that have already been deep copied for those types.</param>
        /// <returns>An <see cref="Entity"/> instance containing the deep copy of the current <see cref="FormattedFieldListItemEntity"/>.</returns>
        internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            FormattedFieldListItemEntity deepCopy = CreateDeepCopy<FormattedFieldListItemEntity>(map);

            deepCopy.CurrentValues = CurrentValues.ShallowCopy();
            // The baseline is the source's current values with Id 0, so the copy counts as
            // unsaved.
            deepCopy.OriginalValues = CurrentValues.ShallowCopy();
            deepCopy.OriginalValues.Id = 0;
            deepCopy.SetInvalidIdentity();
            // The map returns the parent's existing copy when one exists, so the item and the
            // copied collection point to the same new parent.
            deepCopy.ParentEntity = DeepCopy(ParentEntity, map);
            return deepCopy;
        }

        /// <summary>
        /// Invokes the visitor with any related entities that also need to be visited.
        /// </summary>
        /// <param name="visitor">A <see cref="EntityVisitor" /> instance.</param>
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // The field is passed so visiting never triggers a load; the callback reassigns
            // through the setter to keep the key in step.
            visitor.VisitEntity(parentEntity, e => ParentEntity = e);
        }

        /// <summary>
        /// Gets a value that, when passed to Rollback(object), can cause this instance to roll back its state
        /// to the moment when this method was originally called.
        /// </summary>
        internal override object GetDataForRollback()
        {
            // Only Id is captured, because a failed write may have replaced the pseudo Id with a
            // stored one.
            return Id;    // Returned value must be serializable
        }

        /// <summary>
        /// Rolls back internal property values and state associated with this instance using the provided value.
        /// </summary>
        /// <param name="rollbackData">This is the value that was returned by GetDataForRollback().</param>
        internal override void Rollback(object rollbackData)
        {
            Id = (int) rollbackData;
        }

        /// <summary>
        /// Sets any internal property values and state associated with this Entity instance to a known, invalid value
        /// to prepare the instance for assignment to an entirely different entity instance.
        /// </summary>
        internal override void SetInvalidIdentity()
        {
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Serializes any properties using non-foundation types (such as enumerations) to their
        /// foundation equivalent types (such as integer) within the CurrentValues.
        /// </summary>
        internal override void SerializeToCurrentValues()
        {
            // Writes the key derived from the parent into the values before the original and
            // current values are compared.
            CurrentValues.FormattedFieldId = ParentId;
        }

        /// <summary>
        /// Sets the OriginalValues of the current instance to null.
        /// </summary>
        internal override void SetOriginalValuesToNull()
        {
            OriginalValues   = null;
        }

        /// <summary>
        /// Tries to validate the property with the given name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // ParentEntity cannot be null
            ValueValidator.TryValidatePropertyParentEntity(propertyName, "ParentEntity", ParentEntity, ParentId, results);

            // With no parent, the general 260 limit applies instead of the tighter limit for the
            // target.
            int maximumLength = ((ParentEntity != null) ? ParentEntity.MaximumListItemValueLength : 260);
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "Value", maximumLength, Value, results);
        }

        internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
        {
            // A null options object means the parent is not read with the item.
            return(readOptions != null) && (readOptions.ShouldReadWith(typeof(FormattedFieldListItemEntity), typeof(FormattedFieldEntity), "ParentEntity"));
        }
    }
}
