namespace DorriVia.Data {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using DorriVia.Data.EntityValues;
    using DorriVia.Data.Validation;
    using DorriVia.Resources;

    /// <summary>
    /// An item attachment entity - this is unique to Estimating at the moment.
    /// </summary>
    /// <remarks>An attachment or annotation to a material or labor item.</remarks>
    [EntityCollectionType(typeof(ItemAttachmentEntityCollection))]
    public sealed class ItemAttachmentEntity : Entity, IEquatable<ItemAttachmentEntity> {
        /// <summary>
        /// The maximum length of a name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const Int32 MaximumNameLength = 100;

        /// <summary>
        /// The item this attachment belongs to.
        /// </summary>
        private ItemEntity parentEntity;

        /// <summary>
        /// The original values of this entity.
        /// </summary>
        private ItemAttachmentValues originalValues;

        /// <summary>
        /// Returns true if the given entity read options indicate that the parent entity should be read.
        /// </summary>
        /// <param name="readOptions">The entity read options.</param>
        /// <returns>True if the parent entity will be read.</returns>
        internal static Boolean ShouldReadWithParentEntity(EntityReadOptions readOptions) {
            // Null options mean the parent is not read with the attachment. The string must match
            // the ParentEntity property name.
            return readOptions != null && readOptions.ShouldReadWith(typeof(ItemAttachmentEntity), typeof(ItemEntity), "ParentEntity");
        }

        /// <summary>
        /// Initializes a new pending instance of this entity.
        /// </summary>
        public ItemAttachmentEntity()
          : this(new ItemAttachmentValues(), EntityState.AddPending) {
            // A new attachment carries a pseudo id until it is written. HasBeenWritten accepts
            // only ids above zero.
            this.Id = Entity.NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes a new instance of this entity with the given name and data.
        /// </summary>
        /// <param name="name">The name of the attachment.</param>
        /// <param name="data">The data content of the attachment.</param>
        public ItemAttachmentEntity(String name, String data)
          : this() {
            // Name and Data go through the tracked setters on an AddPending entity.
            this.Name = name;
            this.Data = data;
        }

        /// <summary>
        /// Initializes an entity from existing values.
        /// </summary>
        /// <param name="values">The values to base this entity on.</param>
        /// <param name="entityState">The entity state of this entity.</param>
        internal ItemAttachmentEntity(ItemAttachmentValues values, EntityState entityState)
          : base(entityState) {
            this.CurrentValues = values;
        }

        /// <summary>
        /// Gets or sets the parent item entity.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public ItemEntity ParentEntity {
            get {
                if (this.IsParentEntityReadPending) {
                    // EntityDBTypes covers both database kinds, so the item service is chosen by
                    // connection type.
                    EstimateConnectionInfo estimateConnectionInfo = this.ConnectionInfo as EstimateConnectionInfo;
                    if (estimateConnectionInfo != null) {
                        EstimateItemService service = new EstimateItemService(estimateConnectionInfo);
                        // This assigns the field, not the property, so loading the parent never
                        // marks the attachment Modified.
                        this.parentEntity = service.ReadItemById(this.ItemId);
                    } else {
                        // Any non-estimate connection is cast to StandardDBConnectionInfo, so any
                        // other type throws InvalidCastException here.
                        StandardDBItemService service = new StandardDBItemService((StandardDBConnectionInfo)this.ConnectionInfo);
                        this.parentEntity = service.ReadItemById(this.ItemId);
                    }
                    // ItemId is refreshed from the loaded parent's key.
                    this.ItemId = ItemEntity.GetKey(this.parentEntity);
                }

                return this.parentEntity;
            }
            internal set {
                // This setter does not use SetPropertyValue. It compares only item ids and moves
                // the state to Modified only from Unchanged. Swapping in another object with the
                // same id, for example 12 to 12, leaves the state alone.
                Int32 oldItemId = this.ItemId;
                this.ItemId = ItemEntity.GetKey(value);
                Boolean hasChanged = ItemEntity.GetKey(value) != oldItemId;

                this.parentEntity = value;
                if (hasChanged && this.EntityStateNoUpdate == EntityState.Unchanged) {
                    this.EntityState = EntityState.Modified;
                }
            }
        }

        /// <summary>
        /// True if the parent entity is read pending and lazy reading is enabled.
        /// </summary>
        public Boolean IsParentEntityReadPending {
            get {
                // A positive Id of its own is required, so a new unsaved attachment never reads
                // its parent lazily, even when ItemId is set.
                return this.Id > 0 && this.ItemId > 0 && this.parentEntity == null && this.IsLazyReadingEnabled;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public String Name {
            get {
                return this.CurrentValues.Name;
            }
            set {
                this.SetPropertyValue("Name", ref this.CurrentValues.Name, value, this.OriginalValues.Name);
            }
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        public String Data {
            get {
                return this.CurrentValues.Data;
            }
            set {
                this.SetPropertyValue("Data", ref this.CurrentValues.Data, value, this.OriginalValues.Data);
            }
        }

        /// <summary>
        /// Gets or sets the estimate item id.
        /// </summary>
        internal Int32 ItemId {
            get {
                if (this.parentEntity != null) {
                    // A loaded parent always overrides the stored id, and reading this property
                    // writes its key back into CurrentValues.
                    this.CurrentValues.ItemId = ItemEntity.GetKey(this.parentEntity);
                }
                return this.CurrentValues.ItemId;
            }
            set {
                this.CurrentValues.ItemId = value;
            }
        }

        /// <summary>
        /// Gets the entity DB types.
        /// </summary>
        internal override EntityDBTypes EntityDBTypes {
            get {
                return EntityDBTypes.StandardDBAndEstimate;
            }
        }

        /// <summary>
        /// Gets the value indicating whether the name of this entity has been modified.
        /// </summary>
        internal Boolean IsNameModified {
            get {
                return this.EntityStateNoUpdate == EntityState.Modified
                       && this.CurrentValues.Name != this.OriginalValues.Name;
            }
        }

        /// <summary>
        /// Strongly typed values backing the current modified state of this entity.
        /// </summary>
        internal ItemAttachmentValues CurrentValues {
            get;
        }

        /// <summary>
        /// Strongly typed values backing the original state of this entity.
        /// </summary>
        internal ItemAttachmentValues OriginalValues {
            get {
                if (this.originalValues == null) {
                    // The first read takes a shallow copy of the current values as the
                    // change-tracking baseline.
                    this.OriginalValues = this.CurrentValues.ShallowCopy();
                }
                return this.originalValues;
            }
            private set {
                this.originalValues = value;
            }
        }

        /// <summary>
        /// Determines whether the current entity values match the original values.
        /// </summary>
        /// <returns>True if the entity has not been modified.</returns>
        internal override Boolean AreCurrentValuesEqualToOriginalValues {
            get {
                if (this.originalValues == null) {
                    return true;
                }

                // Related entities are serialized first so the loaded parent's key is in
                // CurrentValues before the comparison.
                this.SerializeToCurrentValues();
                return this.CurrentValues.ValuesEqual(this.OriginalValues);
            }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        internal Int32 Id {
            get {
                return this.CurrentValues.Id;
            }
            set {
                this.CurrentValues.Id = value;
            }
        }

        /// <summary>
        /// True if this entity has been written to the database.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Boolean HasBeenWritten {
            get {
                return this.Id > 0;
            }
        }

        private Boolean IsParentEntityIdValid {
            get {
                // A loaded parent is valid unless it is deleted or delete pending. The stored
                // ItemId must be positive only when no parent is loaded.
                if (this.parentEntity != null) {
                    return !this.parentEntity.IsEntityStateDeletedOrDeletePending;
                }

                return this.ItemId > 0;
            }
        }

        /// <summary>
        /// Marks this entity as <see cref="Entity.IsDeletePending">pending delete</see> and updates the
        /// parent entity's collection of children if it is loaded (otherwise calls to parent entity's
        /// children property will return stale data, since the child just be marked delete pending
        /// during the next <see cref="EstimateService.SaveEntityGraph"/> call. 
        /// </summary>
        /// <exception cref="InvalidOperationException">This entity is pending add.</exception>
        public override void Delete() {
            // Unlike formulas and general settings, attachments can be deleted.
            this.SetDeletePending();
        }

        /// <summary>
        /// Returns true if these are equivalent entities.
        /// </summary>
        /// <param name="other">The other entity.</param>
        /// <returns>True if these entities are the same.</returns>
        public Boolean Equals(ItemAttachmentEntity other) {
            if (other == null) {
                return false;
            }

            if (ReferenceEquals(this, other)) {
                return true;
            }

            // Ids must be positive, so unsaved attachments are equal only when they are the same
            // instance.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id > 0;
        }

        /// <summary>
        /// Returns true if these are equivalent entities.
        /// </summary>
        /// <param name="obj">The other entity.</param>
        /// <returns>True if these indicate the same entity.</returns>
        public override Boolean Equals(Object obj) {
            ItemAttachmentEntity other = obj as ItemAttachmentEntity;
            return other != null && this.Equals(other);
        }

        /// <summary>
        /// Gets the hash code of this item.
        /// </summary>
        /// <returns>The hash code for this entity.</returns>
        public override Int32 GetHashCode() {
            // The hash depends on Id, which Rollback and SetInvalidIdentity reassign.
            return this.ComputeHashCode(this.Id);
        }

        /// <summary>
        /// Returns a debug string representing this entity.
        /// </summary>
        /// <returns>The string representing this entity.</returns>
        public override String ToString() {
            return "<" + this.GetType().Name + "> Name='" + this.Name + "'";
        }

        /// <summary>
        /// Visits the entities directly related to this entity.
        /// </summary>
        /// <param name="visitor">The visitor to accept.</param>
        internal override void VisitRelatedEntities(EntityVisitor visitor) {
            // The field is passed so visiting does not trigger a lazy read. The callback goes
            // through the setter, which can move the state to Modified.
            visitor.VisitEntity(this.parentEntity, e => this.ParentEntity = e);
        }

        /// <summary>
        /// Gets any data relevant to a rollback operation.
        /// </summary>
        /// <returns>The data required to restore back to this point.</returns>
        internal override Object GetDataForRollback() {
            // Only the Id is saved, so property values are not restored.
            return this.Id;
        }

        /// <summary>
        /// Rolls this object back to the point indicated by the given rollback data.
        /// </summary>
        /// <param name="rollbackData">The rollback data that was returned from a call to the 
        /// <see cref="GetDataForRollback"/> method.</param>
        internal override void Rollback(Object rollbackData) {
            this.Id = (Int32)rollbackData;
        }

        /// <summary>
        /// Causes this entity to take on an ID belonging to a non-existent state so that both this entity
        /// and the database are aware of the corruption.
        /// </summary>
        internal override void SetInvalidIdentity() {
            this.Id = Entity.NextPseudoInt32Id;
        }

        /// <summary>
        /// Serializes any related entities to the CurrentValues.
        /// </summary>
        internal override void SerializeToCurrentValues() {
            // The ItemId getter copies the loaded parent's key into CurrentValues, and this
            // assignment is what keeps the stored value in step.
            this.CurrentValues.ItemId = this.ItemId;
        }

        /// <summary>
        /// Sets the original values for this entity to null, so that this entity no longer remembers its original state.
        /// </summary>
        internal override void SetOriginalValuesToNull() {
            this.OriginalValues = null;
        }

        /// <summary>Tries to validate all business rules for this entity.</summary>
        /// <remarks>
        /// The <paramref name="propertyName"/> parameter is provided for cases where all business rules may not need to be validated,
        /// eg a field in a grid cell was modified, but all business rules need not be validated before the change is committed, only
        /// the rules that pertain to the edited field. A <c>null</c> value is a sentinel value indicating that all business rules should be validated.
        /// </remarks>
        /// <param name="propertyName">
        /// The name of the modified property that needs its own set of business rules validated, or <c>null</c> if all business rules should be validated.
        /// </param>
        /// <param name="results">
        /// A collection to store the <see cref="ValidationResult"/> entity instances populated by the call to this method
        /// (this method is additive and will not clear this collection before populating it with results).
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(String propertyName, ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results) {
            // The parent rule uses IsParentEntityIdValid. Name is required and limited to 100
            // characters.
            ValueValidator.TryValidatePropertyMustBeTrue(propertyName, "ParentEntity", this.IsParentEntityIdValid, () => ValidationStrings.InvalidNullItem, results);
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "Name", ItemAttachmentEntity.MaximumNameLength, this.Name, results);
        }
    }
}
