using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DorriVia.Data
{
    /// <summary>
    /// Provides a strongly typed model field entity.
    /// </summary>
    [EntityCollectionType(typeof(ModelFieldEntityCollection))]
    public sealed class ModelFieldEntity : Entity, IEquatable<ModelFieldEntity>
    {
        #region Fields

        /// <summary>
        /// Gets the maximum default value length for the <see cref="DefaultValue"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumDefaultValueLength = 420;

        ModelLineEntity parentEntity;
        ModelFieldValues originalValues;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelFieldEntity"/> class.
        /// </summary>
        internal ModelFieldEntity()
            : this(new ModelFieldValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelFieldEntity"/> class.
        /// </summary>
        /// <param name="values">The values to use for the entity.</param>
        /// <param name="entityState">The state of the entity.</param>
        internal ModelFieldEntity(ModelFieldValues values, EntityState entityState)
            : base(entityState)
        {
            CurrentValues = values;
        }

        #endregion  

        #region Properties

        /// <summary>
        /// Gets or sets the default formula or value.
        /// </summary>
        public string DefaultValue
        {
            get { return CurrentValues.DefaultValue; }
#if !PUBLICSDK
            internal set
#endif
            {
                value = value ?? string.Empty;
                SetPropertyValue(nameof(DefaultValue), ref CurrentValues.DefaultValue, value, OriginalValues.DefaultValue);
            }
        }
        
        /// <summary>
        /// Gets or sets a value that indicates whether the the default is a value or formula.
        /// </summary>
        public bool IsDefaultAFormula
        {
            get { return CurrentValues.IsDefaultAFormula; }
#if !PUBLICSDK
            internal set
#endif
            {
                SetPropertyValue(nameof(IsDefaultAFormula), ref CurrentValues.IsDefaultAFormula, value, OriginalValues.IsDefaultAFormula);
            }
        }
        
        /// <summary>
        /// Gets or sets the type of the ModelField Entity.
        /// </summary>
        public ModelFieldKind FieldKind
        {
            get { return (ModelFieldKind)CurrentValues.FieldType; }
#if !PUBLICSDK
            internal set
#endif
            {
                SetPropertyValue(nameof(FieldKind), ref CurrentValues.FieldType, (int)value, OriginalValues.FieldType);
            }
        }

        /// <summary>
        /// Gets or sets the parent entity.
        /// </summary>
        [Key]
        public ModelLineEntity ParentEntity
        {
            get { return parentEntity; }
#if !PUBLICSDK
            internal set
#endif
            {
                var oldParentId = ParentId;
                ParentId = ModelLineEntity.GetKey(value);
                var parentIdChanged = (ModelLineEntity.GetKey(value) != oldParentId);

                parentEntity = value;

                if (parentIdChanged && EntityStateNoUpdate == EntityState.Unchanged)
                {
                    EntityState = EntityState.Modified;
                }
            }
        }

        internal int ParentId
        {
            get
            {
                if (ParentEntity != null)
                {
                    CurrentValues.ModelLineId = ModelLineEntity.GetKey(parentEntity);
                }
                return CurrentValues.ModelLineId;
            }
            set { CurrentValues.ModelLineId = value; }
        }

        internal int ModelId
        {
            get
            {
                if (parentEntity != null)
                {
                    CurrentValues.ModelId = parentEntity.IsEntityStateDeletedOrDeletePending ? 0 : parentEntity.ParentId;
                }
                return CurrentValues.ModelId;
            }
            set
            {
                CurrentValues.ModelId = value;
            }
        }

        #region Internal Properties

        internal override EntityDBTypes EntityDBTypes
        {
            get
            {
                return EntityDBTypes.StandardDBAndEstimate;
            }
        }
        internal ModelFieldValues CurrentValues { get; private set; }
        internal ModelFieldValues OriginalValues
        {
            get { return originalValues ?? (OriginalValues = CurrentValues.ShallowCopy()); }
            private set { originalValues = value; }
        }
        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                if (originalValues == null)
                {
                    return true;
                }

                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal long Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

        #endregion

        #region Protected Properties

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get { return Id > 0; }
        }

        #endregion

        #region Private Properties

        private bool IsParentEntityIdValid
        {
            get
            {
                if (parentEntity != null)
                {
                    return parentEntity.IsEntityStateDeletedOrDeletePending == false;
                }

                return ModelId > 0;
            }
        }

        #endregion

        #endregion

        #region Methods

        #region Public methods

        /// <summary>
        /// Deletes the entity.
        /// </summary>
        /// <remarks>
        /// This method is not supported.
        /// </remarks>
        public override void Delete()
        {
            throw CreateDeleteNotSupportedException();
        }

        #region Object Members

        /// <summary>
        /// Determines whether the specified <see cref="ModelFieldEntity"/> is equal
        /// to the current <see cref="ModelFieldEntity"/>.
        /// </summary>
        /// <param name="other">The <see cref="ModelFieldEntity"/> to compare with the current <see cref="ModelFieldEntity"/>.</param>
        /// <returns><see langword="true"/> if the specified <see cref="ModelFieldEntity"/> is equal
        /// to the current <see cref="ModelFieldEntity"/>; otherwise, <see langword="false"/>.</returns>
        public bool Equals(ModelFieldEntity other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal
        /// to the current <see cref="ModelFieldEntity"/>.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="ModelFieldEntity"/>.</param>
        /// <returns><see langword="true"/> if the specified <see cref="Object"/> is equal
        /// to the current <see cref="ModelFieldEntity"/>; otherwise, <see langword="false"/>.</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ModelFieldEntity);
        }

        /// <summary>
        /// Serves as a hash function for a <see cref="ModelFieldEntity"/> object.
        /// </summary>
        /// <returns>A hash code for this instance that is suitable for use in hashing algorithms
        /// and data structures such as a hash table.</returns>
        public override int GetHashCode()
        {
            return ComputeHashCode(Id);
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </summary>
        /// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
        public override string ToString()
        {
            return "<" + GetType().Name + ">";
        }

        #endregion

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns a deep copy of the entity instance.
        /// </summary>
        /// <param name="map">Dictionary that keeps track of entity mappings - used to avoid circular links</param>
        /// <returns>A deep copy of the entity instance</returns>
        internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            var copy = CreateDeepCopy<ModelFieldEntity>(map);
            copy.ConnectionInfo = null;
            copy.CurrentValues = CurrentValues.ShallowCopy();
            copy.OriginalValues = null; //appropriate for an add || for a delete which will be converted back to an add
            copy.SetInvalidIdentity();
            return copy;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            visitor.VisitEntity(parentEntity, e => { ParentEntity = e; });
        }

        internal override object GetDataForRollback()
        {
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
            CurrentValues.ModelLineId = ParentId;
            CurrentValues.ModelId = ModelId;
        }

        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

        #endregion

        #region Protected Methods

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            ValueValidator.TryValidatePropertyMustBeTrue(propertyName, nameof(ParentEntity), IsParentEntityIdValid, () => ValidationStrings.InvalidNullItem, results);
        }

        #endregion

        #region Internal Static Methods

        internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
        {
            return readOptions != null &&
                readOptions.ShouldReadWith(typeof(ModelFieldEntity), typeof(ModelLineEntity), nameof(ParentEntity));
        }

        #endregion

        #endregion
    }
}
