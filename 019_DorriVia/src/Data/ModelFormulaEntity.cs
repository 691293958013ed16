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
    /// Provides a strongly typed model formula entity.
    /// </summary>
    [EntityCollectionType(typeof(ModelFormulaEntityCollection))]
    internal sealed class ModelFormulaEntity : Entity, IEquatable<ModelFormulaEntity>
    {
        #region Fields

        /// <summary>
        /// The maximum name length.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumNameLength = 20;

        /// <summary>
        /// The maximum length of a formula.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumFormulaLength = 420;

        ModelEntity parentEntity;
        ModelFormulaValues originalValues;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelFormulaEntity"/> class.
        /// </summary>
        internal ModelFormulaEntity()
            : this(new ModelFormulaValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelFormulaEntity"/> class.
        /// </summary>
        /// <param name="values">The values to use for the entity.</param>
        /// <param name="entityState">The state of the entity.</param>
        internal ModelFormulaEntity(ModelFormulaValues values, EntityState entityState)
            : base(entityState)
        {
            CurrentValues = values;
        }

        #endregion  

        #region Properties
        
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <remarks>
        /// A maximum length of <see cref="MaximumNameLength"/> characters is
        /// allowed.
        /// </remarks>
        public string Name
        {
            get { return CurrentValues.Name; }
#if !PUBLICSDK
            internal set
#endif
            {
                SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name);
            }
        }

        /// <summary>
        /// Gets or sets the parent entity.
        /// </summary>
        [Key]
        public ModelEntity ParentEntity
        {
            get { return parentEntity; }
#if !PUBLICSDK
            internal set
#endif
            {
                var oldParentId = ParentId;
                ParentId = ModelEntity.GetKey(value);
                var parentIdChanged = (ModelEntity.GetKey(value) != oldParentId);

                parentEntity = value;

                if (parentIdChanged && EntityStateNoUpdate == EntityState.Unchanged)
                {
                    EntityState = EntityState.Modified;
                }
            }
        }

        #region Internal Fields/Properties

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        internal int Number
        {
            get { return CurrentValues.Number; }
            set { SetPropertyValue(nameof(Number), ref CurrentValues.Number, value, OriginalValues.Number); }
        }

        internal ModelVariableKind ReturnType
        {
            get { return (ModelVariableKind)CurrentValues.ReturnType; }
            set { SetPropertyValue(nameof(ReturnType), ref CurrentValues.ReturnType, (int)value, OriginalValues.ReturnType); }
        }

        internal string Formula
        {
            get { return CurrentValues.Formula; }
#if !PUBLICSDK
            set
#endif
            {
                SetPropertyValue(nameof(Formula), ref CurrentValues.Formula, value, OriginalValues.Formula);
            }
        }

        internal int ParentId
        {
            get
            {
                if (ParentEntity != null)
                {
                    CurrentValues.ModelId = ModelEntity.GetKey(parentEntity);
                }
                return CurrentValues.ModelId;
            }
            set
            {
                CurrentValues.ModelId = value;
            }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get
            {
                return EntityDBTypes.StandardDBAndEstimate;
            }
        }

        internal ModelFormulaValues CurrentValues { get; private set; }
        internal ModelFormulaValues OriginalValues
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

        #endregion

        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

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

                return ParentId > 0;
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
        /// Determines whether the specified <see cref="ModelFormulaEntity"/> is equal
        /// to the current <see cref="ModelFormulaEntity"/>.
        /// </summary>
        /// <param name="other">The <see cref="ModelFormulaEntity"/> to compare with the current <see cref="ModelFormulaEntity"/>.</param>
        /// <returns><see langword="true"/> if the specified <see cref="ModelFormulaEntity"/> is equal
        /// to the current <see cref="ModelFormulaEntity"/>; otherwise, <see langword="false"/>.</returns>
        public bool Equals(ModelFormulaEntity other)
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
        /// to the current <see cref="ModelFormulaEntity"/>.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="ModelFormulaEntity"/>.</param>
        /// <returns><see langword="true"/> if the specified <see cref="Object"/> is equal
        /// to the current <see cref="ModelFormulaEntity"/>; otherwise, <see langword="false"/>.</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ModelFormulaEntity);
        }

        /// <summary>
        /// Serves as a hash function for a <see cref="ModelFormulaEntity"/> object.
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
            return "<" + GetType().Name + "> Name='" + Name + "'";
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
            var copy = CreateDeepCopy<ModelFormulaEntity>(map);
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
            Id = (int)rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            Id = NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues()
        {
            CurrentValues.ModelId = ParentId;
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
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(Name), MaximumNameLength, Name, results);

            StringValidator.TryValidatePropertyLength(propertyName, nameof(Formula), MaximumFormulaLength, Formula, results);
            //Min Value of 1 because zero is for unset values on SQL
            ValueValidator.TryValidatePropertyMustBeTrue(propertyName, nameof(ReturnType),
                CurrentValues.ReturnType >= (int)ModelVariableKind.Boolean &&
                CurrentValues.ReturnType <= (int)ModelVariableKind.String,
                () => ValidationStrings.ModelVariableTypeOutOfRangeMsg,
                results
            );

        }

        #endregion

        #region Internal Static Methods

        internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
        {
            return readOptions != null &&
                readOptions.ShouldReadWith(typeof(ModelFormulaEntity), typeof(ModelEntity), nameof(ParentEntity));
        }

        #endregion

        #endregion
    }
}
