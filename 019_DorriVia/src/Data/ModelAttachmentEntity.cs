using System;
using System.Collections .Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents a ModelAttachment entity.
    /// </summary>
    [EntityCollectionType(typeof(ModelAttachmentEntityCollection))]
    public sealed class ModelAttachmentEntity : Entity, IEquatable<ModelAttachmentEntity>
    {
        /// <summary>
        /// Gets the maximum length of the Name property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = 100;

        /// <summary>
        /// Kept separately from ModelId so the parent can be loaded lazily from the key alone.
        /// </summary>
        private ModelEntity parentEntity;
        private ModelAttachmentValues originalValues;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelAttachmentEntity"/> class.
        /// </summary>
        public ModelAttachmentEntity() : this(new ModelAttachmentValues(), EntityState.AddPending)
        {
            // A negative pseudo Id marks the attachment as unsaved until it is written.
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelAttachmentEntity" /> class with the specified
        /// name and data.
        /// </summary>
        /// <param name="name">A <see cref="String" /> that represents the name of the model attachment.</param>
        /// <param name="data">A <see cref="String" /> that represents the data associated with the model attachment.</param>
        public ModelAttachmentEntity(string name, string data) : this()
        {
            // Set through the properties after this(), so the change tracking and snapshot logic
            // run as for any edit.
            Name = name;
            Data = data;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelAttachmentEntity"/> class.
        /// </summary>
        /// <param name="values">A <see cref="ModelAttachmentValues"/> instance containing the names-value pairs for ModelEntity.</param>
        /// <param name="entityState">The EntityState of the current instance.</param>
        /// <remarks>This constructor is ONLY to be used when reading ModelAttachmentEntity instances.</remarks>
        internal ModelAttachmentEntity(ModelAttachmentValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }

        /// <summary>
        /// Gets or sets the ModelEntity parent instance of the Attachment.
        /// </summary>
        [Key]
        public ModelEntity ParentEntity
        {
            get
            {
                // Lazy load the parent entity instance, if necessary
                if (IsParentEntityReadPending == true)
                {
                    // Any connection that is not an estimate connection is cast to the standard
                    // database connection.
                    EstimateConnectionInfo estimateconnectionInfo = ConnectionInfo as EstimateConnectionInfo;

                    if (estimateconnectionInfo != null)
                    {
                        // Need to read from estimate DB
                        EstimateService estimateService = new EstimateService(estimateconnectionInfo);
                        // Each pending read creates its own service instance.
                        parentEntity = estimateService.ReadModelById(ModelId);
                    }
                    else
                    {
                        // Need to read from standard DB
                        StandardDBService standardDBService = new StandardDBService((StandardDBConnectionInfo) ConnectionInfo);
                        parentEntity = standardDBService.ReadModelById(ModelId);
                    }

                    // Also check the referential integrity of the entity collection
                    ModelId = ModelEntity.GetKey(parentEntity);
                }

                // When no read is pending this may still be null.
                return parentEntity;
            }
            // Writes the field and ModelId directly, so this setter never triggers a lazy read.
            internal set
            {
                int existingParentModelEntityId = ModelId;

                // Please note if the instance is null then the parent entity key is set 
                // to 0.
                ModelId = ModelEntity.GetKey(value);
                // The state changes only when the key differs; replacing the parent with another
                // object of the same Id leaves the state alone.
                bool invalidateEntityState = (ModelId != existingParentModelEntityId);

                // Set the new parent entity instance
                parentEntity = value;

                // Check to see if being assigned a parent caused us to transition to a modified state
                if (invalidateEntityState == true)
                {
                    // Add-pending and delete-pending attachments keep their state; only an
                    // unchanged attachment becomes Modified.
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
        /// Gets a value indicating whether the ModelEntity parent instance of this instance is a pending lazy read.
        /// </summary>
        public bool IsParentEntityReadPending
        {
            get
            {
                // Needs both a stored attachment and a stored parent key; an unsaved attachment
                // never loads its parent.
                return ((Id > 0) &&
                        (ModelId > 0) &&
                        (parentEntity == null) &&
                        (IsLazyReadingEnabled == true));
            }
        }

        /// <summary>
        /// Gets or sets the Name of the <see cref="ModelAttachmentEntity"/>.
        /// </summary>
        [Key]
        public string Name
        {
            get
            {
                return CurrentValues.Name;
            }
            set
            {
                SetPropertyValue("Name", ref CurrentValues.Name, value, OriginalValues.Name);
            }
        }

        /// <summary>
        /// Gets or sets the Data blob associated with the <see cref="ModelAttachmentEntity"/>.
        /// </summary>
        public string Data
        {
            get
            {
                return CurrentValues.Data;
            }
            set
            {
                SetPropertyValue("Data", ref CurrentValues.Data, value, OriginalValues.Data);
            }
        }

        /// <summary>
        /// Gets or sets the unique parent identifier for the <see cref="ModelAttachmentEntity"/>.
        /// </summary>
        internal int ModelId
        {
            get
            {
                // Make sure we always keep the key up to date
                if (parentEntity != null)
                {
                    // Follows the parent's key, which is 0 once the parent is deleted or
                    // delete-pending.
                    CurrentValues.ModelId = ModelEntity.GetKey(parentEntity);
                }

                return CurrentValues.ModelId;
            }
            set
            {
                CurrentValues.ModelId = value;
            }
        }

        /// <summary>
        /// Gets whether this entity instance exists in the standard DB, the estimate DB, or both.
        /// </summary>
        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.StandardDBAndEstimate; }
        }

        /// <summary>
        /// Gets a value indicating whether the Name of the <see cref="ModelAttachmentEntity"/> has been modified since it was read.
        /// </summary>
        internal bool IsNameModified
        {
            get
            {
                // Only a change of Name counts; a change to Data alone leaves this false.
                return (EntityStateNoUpdate == EntityState.Modified &&
                        CurrentValues.Name != OriginalValues.Name);
            }
        }

        /// <summary>
        /// Gets or sets the current property values for the <see cref="ModelAttachmentEntity"/>.
        /// </summary>
        internal ModelAttachmentValues CurrentValues { get; private set; }

        /// <summary>
        /// Gets or sets the original data values (e.g. the values as they were originally read)
        /// for the <see cref="ModelAttachmentEntity"/>.
        /// </summary>
        internal ModelAttachmentValues OriginalValues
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
                SerializeToCurrentValues();

                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        /// <summary>
        /// Gets or sets the unique identifier for the <see cref="ModelAttachmentEntity"/>.
        /// </summary>
        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="ModelAttachmentEntity"/> has ever been written or not.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get { return Id > 0; }
        }

        private bool IsParentEntityIdValid
        {
            get
            {
                // A parent object that is present is judged by its delete state; with no parent
                // object loaded, a positive stored key is enough.
                bool parentEntityValid = false;
                if (parentEntity != null)
                {
                    parentEntityValid = !parentEntity.IsEntityStateDeletedOrDeletePending;
                }
                else
                {
                    parentEntityValid = (ModelId > 0);
                }

                return parentEntityValid;
            }
        }

        /// <summary>
        /// Marks this entity to be deleted the next time changes are saved.
        /// </summary>
        public override void Delete()
        {
            SetDeletePending();
        }

        #region IEquatable<ModelAttachmentEntity> Members

        /// <summary>
        /// Indicates whether the current <see cref="ModelAttachmentEntity" /> is equal to another <see cref="ModelAttachmentEntity" />.
        /// </summary>
        /// <param name="other">A <see cref="ModelAttachmentEntity" /> to compare with this <see cref="ModelAttachmentEntity" />.</param>
        public bool Equals(ModelAttachmentEntity other)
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
                IsCompatibleConnectionInfo(other.ConnectionInfo) == true &&
                 Id == other.Id && Id > 0;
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
            ModelAttachmentEntity other = obj as ModelAttachmentEntity;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Serves as a hash code for this <see cref="ModelAttachmentEntity"/>, suitable for use in hashing algorithms and
        /// data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for this <see cref="ModelAttachmentEntity"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash depends only on Id, so changing Id while the attachment is in a hashed set
            // leaves it in the wrong bucket.
            return ComputeHashCode(Id);
        }
        #endregion

        /// <summary>
        /// Returns a string that represents the current <see cref="ModelAttachmentEntity"/>.
        /// </summary>
        /// <returns>
        /// A string that represents the current <see cref="ModelAttachmentEntity"/>.
        /// </returns>
        public override string ToString()
        {
            return string.Concat("<", GetType().Name, "> Name='", Name, "'");
        }

        /// <summary>
        /// Performs a deep copy of the current <see cref="ModelAttachmentEntity"/>.
        /// </summary>
        /// <param name="map">A Dictionary of maps between types and the Entity instances that have already been deep copied for those types.</param>
        /// <returns>An <see cref="Entity"/> instance containing the deep copy of the current <see cref="ModelAttachmentEntity"/>.</returns>
        internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            ModelAttachmentEntity deepCopy = CreateDeepCopy<ModelAttachmentEntity>(map);

            // The ConnectionInfo of the copy is cleared; it is assigned when the entity is submitted to an entity collection.
            // We won't persist the parent entity since the parent entity might not be the model 
            // that gets assigned since deep copy maps between old entities and newly (deep copied) entities.
            
            deepCopy.ConnectionInfo = null;
            // The copy's values still hold the source's ModelId until a parent is assigned, unlike
            // the other entities here, which copy the parent.
            deepCopy.CurrentValues = CurrentValues.ShallowCopy();
            // With no baseline the copy reports no modifications; the next setter call takes a new
            // snapshot.
            deepCopy.OriginalValues = null;
            deepCopy.SetInvalidIdentity();
            return deepCopy;
        }

        /// <summary>
        /// Invokes the visitor with any related entities that also need to be visited.
        /// </summary>
        /// <param name="visitor">A <see cref="EntityVisitor" /> instance.</param>
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // The callback goes through the setter, so ModelId and the entity state follow the
            // visited parent.
            visitor.VisitEntity(parentEntity, e => ParentEntity = e);
        }

        /// <summary>
        /// Gets a value that, when passed to Rollback(object), can cause this instance to roll back its state
        /// to the moment when this method was originally called.
        /// </summary>
        internal override object GetDataForRollback()
        {
            // Returned value must be serializable
            return(Id);
        }

        /// <summary>
        /// Rolls back internal property values and state associated with this instance using the provided value.
        /// </summary>
        /// <param name="rollbackData">This is the value that was returned by GetDataForRollback().</param>
        internal override void Rollback(object rollbackData)
        {
            // Restores only Id; Name, Data and the parent keep their values.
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
            // Forces the parent-derived key into the values before they are compared with the
            // originals.
            CurrentValues.ModelId = ModelId;
        }

        /// <summary>
        /// Sets the <see cref="OriginalValues" /> property to null after an entity write operation has completed.
        /// </summary>
        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

        /// <summary>
        /// Tries to validate the property with the given name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Fails when the attachment has no stored parent key and no live parent object.
            ValueValidator.TryValidatePropertyMustBeTrue(propertyName, "ParentEntity", IsParentEntityIdValid, () => ValidationStrings.InvalidNullItem, results);
            // Name must be neither null nor empty, and at most MaximumNameLength (100) characters
            // long.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "Name", MaximumNameLength, Name, results);
        }

        internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
        {
            // A null options object means the parent model is not read with the attachment.
            return (readOptions != null) && (readOptions.ShouldReadWith(typeof(ModelAttachmentEntity), typeof(ModelEntity), "ParentEntity"));
        }
    }
}
