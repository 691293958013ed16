using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// Entity used for maintaining assembly attachment data.
    /// </summary>
    [EntityCollectionType(typeof (AssemblyAttachmentEntityCollection))]
    public sealed class AssemblyAttachmentEntity : Entity, IEquatable<AssemblyAttachmentEntity>
    {
        /// <summary>
        /// The maximum length that can be assigned to the <see cref="Name" /> property for validation purposes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = 100;


        /// <summary>
        /// Cached parent. When it is null, AssemblyId falls back to the stored value, and a lazy
        /// read may fill the cache.
        /// </summary>
        private AssemblyEntity parentEntity;
        /// <summary>
        /// This snapshot is taken on the first access to OriginalValues. While it is null, the
        /// entity reports its values as unchanged.
        /// </summary>
        private AssemblyAttachmentValues originalValues;


        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyAttachmentEntity" /> class.
        /// </summary>
        public AssemblyAttachmentEntity() : this(new AssemblyAttachmentValues(), EntityState.AddPending)
        {
            // Identity is required for the HashCode.
            Id = NextPseudoInt32Id;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyAttachmentEntity" /> class.
        /// </summary>
        public AssemblyAttachmentEntity(string name, string data) : this()
        {
            Name = name;
            Data = data;
        }


        /// <summary>
        /// The other constructors call this one, and it also wraps values that were already read.
        /// The state passed in is kept as given.
        /// </summary>
        internal AssemblyAttachmentEntity(AssemblyAttachmentValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }


        /// <summary>
        /// Gets or sets the parent entity.
        /// </summary>
        /// <remarks>
        /// <para>When lazy reading is enabled and the parent entity has not been read, it is read
        /// using the value of the AssemblyId property.</para>
        /// <para>Setting this property value updates the AssemblyId property. If the state of this
        /// entity is EntityState.Unchanged and the identity of the parent changes, the state of this
        /// entity is set to EntityState.Modified.</para>
        /// </remarks>
        [Key]
        public AssemblyEntity ParentEntity
        {
            get
            {
                // The service depends on the connection type. An estimate connection uses the
                // estimate service. Any other connection is cast to StandardDBConnectionInfo, so
                // an unrelated type throws InvalidCastException.
                if (IsParentEntityReadPending)
                {
                    var estimateConnectionInfo = ConnectionInfo as EstimateConnectionInfo;
                    if (estimateConnectionInfo != null)
                    {
                        var service = new EstimateAssemblyService(estimateConnectionInfo);
                        parentEntity = service.ReadAssemblyById(AssemblyId);
                    }
                    else
                    {
                        var service = new StandardDBAssemblyService((StandardDBConnectionInfo)ConnectionInfo);
                        parentEntity = service.ReadAssemblyById(AssemblyId);
                    }

                    // Re-syncs AssemblyId with the entity that was actually read.
                    AssemblyId = AssemblyEntity.GetKey(parentEntity);
                }

                return parentEntity;
            }

            internal set
            {
                // The old id is captured first, so a parent swap that keeps the same key does not
                // mark this entity Modified.
                int assemblyId = AssemblyId;

                AssemblyId = AssemblyEntity.GetKey(value);

                bool idModified = CurrentValues.AssemblyId != assemblyId;

                parentEntity = value;

                // Only Unchanged moves to Modified. AddPending and other states stay as they are.
                if (idModified && EntityStateNoUpdate == EntityState.Unchanged)
                {
                    EntityState = EntityState.Modified;
                }
            }
        }


        /// <summary>
        /// This member supports the SDK infrastructure and is not intended to be used directly from your code.
        /// Determines whether the <see cref="ParentEntity"/> property is read pending.
        /// </summary>
        /// <value>true if the property [is lazy reading pending]; otherwise, false.</value>
        public bool IsParentEntityReadPending
        {
            // A read happens only when all four conditions hold: a positive Id, a positive stored
            // AssemblyId, no cached parent, and lazy reading enabled.
            get { return Id > 0 && AssemblyId > 0 && parentEntity == null && IsLazyReadingEnabled; }
        }


        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <remarks>
        /// Setting this property value causes some validation of appropriate assignment. If the state of this
        /// entity is EntityState.Unchanged, the value is set and the state of this entity is set
        /// to EntityState.Modified if appropriate.
        /// </remarks>
        [Key]
        public string Name
        {
            get { return CurrentValues.Name; }
            set { SetPropertyValue("Name", ref CurrentValues.Name, value, OriginalValues.Name); }
        }


        /// <summary>
        /// Gets or sets the attachment data.
        /// </summary>
        /// <value>The data.</value>
        public string Data
        {
            get { return CurrentValues.Data; }
            set { SetPropertyValue("Data", ref CurrentValues.Data, value, OriginalValues.Data); }
        }


        internal int AssemblyId
        {
            get
            {
                // A cached parent takes priority over the stored id. Every read writes the
                // parent's key back into CurrentValues.
                if (parentEntity != null)
                {
                    CurrentValues.AssemblyId = AssemblyEntity.GetKey(parentEntity);
                }

                return CurrentValues.AssemblyId;
            }
            set { CurrentValues.AssemblyId = value; }
        }


        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.StandardDBAndEstimate; }
        }


        internal bool IsNameModified
        {
            get
            {
                // This is true only while the state is Modified. An AddPending entity with a
                // changed name reports false.
                return EntityStateNoUpdate == EntityState.Modified && CurrentValues.Name != OriginalValues.Name;
            }
        }


        internal AssemblyAttachmentValues CurrentValues { get; }


        internal AssemblyAttachmentValues OriginalValues
        {
            get
            {
                if (originalValues == null)
                {
                    // The snapshot holds the values as they are on first access. Setters read
                    // OriginalValues before assigning, so it captures the values from before the
                    // change.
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
                // No snapshot means nothing has been assigned through the setters. The entity
                // counts as unchanged, and no copy is made.
                if (originalValues == null)
                {
                    return true;
                }

                // The parent's key is pushed into CurrentValues first, so the comparison sees the
                // current parent id.
                SerializeToCurrentValues();

                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }


        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // Whether the entity has been written is inferred from a positive Id alone.
            get { return Id > 0; }
        }


        private bool IsParentEntityIdValid
        {
            get
            {
                // When a parent is cached, it must not be deleted or delete-pending. Without a
                // cached parent, a positive stored AssemblyId is enough.
                return parentEntity != null ? !parentEntity.IsEntityStateDeletedOrDeletePending : AssemblyId > 0;
            }
        }


        public override void Delete()
        {
            SetDeletePending();
        }


        public bool Equals(AssemblyAttachmentEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Two distinct instances are equal only with compatible connections and the same
            // positive Id. An instance with Id 0 or less equals only itself.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }


        public override bool Equals(object obj)
        {
            var other = obj as AssemblyAttachmentEntity;
            return other != null && Equals(other);
        }


        public override int GetHashCode()
        {
            // The hash uses only Id. Rollback and SetInvalidIdentity change Id, which moves the
            // entity's hash while it sits in a hashed set.
            return this.ComputeHashCode(Id);
        }


        public override string ToString()
        {
            return "<" + GetType().Name + "> Name='" + Name + "'";
        }


        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            visitor.VisitEntity(parentEntity, e => ParentEntity = e);
        }


        internal override object GetDataForRollback()
        {
            // Only the Id is saved, so Rollback restores nothing else.
            return Id;
        }


        internal override void Rollback(object rollbackData)
        {
            Id = (int)rollbackData;
        }


        internal override void SetInvalidIdentity()
        {
            Id = NextPseudoInt32Id;
        }


        internal override void SerializeToCurrentValues()
        {
            // Reading AssemblyId syncs it from the cached parent before it is stored.
            CurrentValues.AssemblyId = AssemblyId;
        }


        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            ValueValidator.TryValidatePropertyMustBeTrue(
                propertyName,
                "ParentEntity", IsParentEntityIdValid, () => ValidationStrings.InvalidNullItem, results);

            StringValidator.TryValidatePropertyNotNullEmptyLength(
                propertyName,
                "Name", MaximumNameLength, Name, results);
        }


        internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
        {
            // Null options mean the parent is not read with the attachment.
            return readOptions != null &&
                readOptions.ShouldReadWith(typeof(AssemblyAttachmentEntity), typeof(AssemblyEntity), "ParentEntity");
        }
    }
}
