using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data {
    /// <summary>
    /// A named collection of image data.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public sealed class ModelImageEntity : Entity, IEquatable<ModelImageEntity> {
        /// <summary>
        /// The maximum length of the image name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumNameLength = 260;

        private ModelLineImageValues originalValues;

        internal ModelImageEntity() : this(new ModelLineImageValues(), EntityState.AddPending) {
            // New entities get a pseudo Id so they can be told apart before they are written.
            this.Id = NextPseudoInt32Id;
        }

        internal ModelImageEntity(ModelLineImageValues values, EntityState entityState)
            : base(entityState) {
            this.CurrentValues = values;
        }
        #region Public Properties

        /// <summary>
        /// Gets the key of the <see cref="ModelImageEntity"/>. This is the name of the image data.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", Justification = "Makes sense in the context of this model.")]
        [Key]
        public string Name {
            get { return this.CurrentValues.Name; }
            internal set {
                // Null is stored as an empty string, so Name never reads back as null; validation
                // still rejects the empty value.
                value = value ?? String.Empty;
                this.SetPropertyValue("Name", ref this.CurrentValues.Name, value, this.OriginalValues.Name);
            }
        }

        /// <summary>
        /// Gets image data of the <see cref="ModelImageEntity"/>.
        /// </summary>
        public byte[] ImageData {
            get { return this.CurrentValues.ImageData; }
            internal set { this.SetPropertyValue("ImageData", ref this.CurrentValues.ImageData, value, this.OriginalValues.ImageData); }
        }
        #endregion
        #region Internal Properties
        internal override EntityDBTypes EntityDBTypes {
            get { return EntityDBTypes.StandardDBAndEstimate; }
        }

        internal ModelLineImageValues CurrentValues { get; private set; }

        internal ModelLineImageValues OriginalValues {
            get {
                if (this.originalValues == null) {
                    // The snapshot is taken lazily on first read, so a property setter captures
                    // the values as they were just before the first change.
                    this.OriginalValues = this.CurrentValues.ShallowCopy();
                }

                return this.originalValues;
            }

            private set { this.originalValues = value; }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues {
            get {
                // No snapshot means no setter has run since the last reset, so the values count as
                // unchanged without comparing them.
                if (this.originalValues == null) {
                    return true;
                }

                this.SerializeToCurrentValues();

                return this.CurrentValues.ValuesEqual(this.OriginalValues);
            }
        }

        internal int Id {
            get { return this.CurrentValues.Id; }
            set { this.CurrentValues.Id = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten {
            // A positive Id marks a stored row; a new entity gets a pseudo Id from
            // NextPseudoInt32Id, which HasBeenWritten treats as unwritten.
            get { return this.Id > 0; }
        }
        #endregion

        #region Public Methods
        public override void Delete() {
            // Image entities cannot be deleted through this API; Delete always throws.
            throw CreateDeleteNotSupportedException();
        }
        #endregion

        #region Equality Methods
        /// <summary>
        /// Indicates whether this <see cref="ModelImageEntity"/> compares equal to the specified object.
        /// </summary>
        /// <param name="other">
        /// The <see cref="ModelImageEntity"/> to compare with this <see cref="ModelImageEntity"/> instance.</param>
        /// <returns>
        /// True if the objects are equal, otherwise false.
        /// </returns>
        public bool Equals(ModelImageEntity other) {
            if (other == null) {
                return false;
            }
            else if (ReferenceEquals(this, other)) {
                return true;
            }

            // Two distinct entities are equal only when they share a compatible connection and the
            // same written identity; entities with Id zero or below (not yet written or
            // pseudo-identified) equal only themselves.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && (this.Id == other.Id) && (this.Id > 0);
        }

        /// <summary>Determines whether the specified Object is equal to the current Object.</summary>
        /// <param name="obj">The Object to compare with the current Object. </param>
        /// <returns>True if the specified Object is equal to the current Object; otherwise, false.</returns>
        public override bool Equals(object obj) {
            ModelImageEntity castObject = obj as ModelImageEntity;
            return castObject != null && this.Equals(castObject);
        }

        /// <summary>
        /// Serves as a hash function for the current <see cref="ModelImageEntity"/>.
        /// </summary>
        /// <returns>
        /// A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.
        /// </returns>
        public override int GetHashCode() {
            // The hash uses only Id, matching the Id comparison in Equals.
            return this.ComputeHashCode(this.Id);
        }
        #endregion

        #region Other Public Methods
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString() {
            return "<" + this.GetType().Name + ">";
        }
        #endregion

        #region Internal Methods
        internal static int GetKey(ModelImageEntity entity) {
            // Deleted or delete-pending entities, and null, yield the key 0.
            if (entity != null && !entity.IsEntityStateDeletedOrDeletePending) {
                return entity.Id;
            }

            return 0;
        }

        internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map) {
            ModelImageEntity result = this.CreateDeepCopy<ModelImageEntity>(map);
            // The copy is detached from the source's connection and given a fresh pseudo identity
            // below, so it is never equal to the source.
            result.ConnectionInfo = null;

            result.CurrentValues = this.CurrentValues.ShallowCopy();
            // The shallow copy shares the byte array, so it is cloned here; without this, editing
            // the copy's image bytes would change the source entity too. A null array stays null.
            result.CurrentValues.ImageData = result.CurrentValues.ImageData?.ToArray();

            // The copy starts with no original snapshot, so it reads as unchanged until a property
            // is first set.
            result.OriginalValues = null;

            result.SetInvalidIdentity();
            return result;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor) {}

        /// <summary>
        /// Only the Id is captured because it is the one value a write may change here; Rollback
        /// restores it from this boxed int.
        /// </summary>
        internal override object GetDataForRollback() {
            return this.Id;
        }

        internal override void Rollback(object rollbackData) {
            this.Id = (int)rollbackData;
        }

        internal override void SetInvalidIdentity() {
            this.Id = NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues() {}

        internal override void SetOriginalValuesToNull() {
            this.OriginalValues = null;
        }

        internal override void OnBeforeInsertOrUpdate(EntityWriteContext context) {
            base.OnBeforeInsertOrUpdate(context);

            // The insert time is stamped only on entities being added or modified, using the
            // shared write time of the context.
            if (this.EntityStateNoUpdate == EntityState.AddPending || this.EntityStateNoUpdate == EntityState.Modified) {
                this.CurrentValues.InsertedAt = context.WriteDateTime;
            }
        }
        #endregion

        #region Private Methods - Validation
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "The base class does not allow null, and this method is only called by the base method.")]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results) {
            // Name must be non-null, non-empty and at most MaximumNameLength (260) characters.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "Name", MaximumNameLength, this.Name, results);
        }
        #endregion
    }
}
