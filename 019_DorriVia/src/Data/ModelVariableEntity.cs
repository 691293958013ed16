namespace DorriVia.Data
{
	/// <summary>
	/// Model Variable entity.
	/// </summary>
	/// <remarks>
	/// The SODATA name of this entity is "ModelVariableEntity".
	/// </remarks>
    [EntityCollectionType(typeof(ModelVariableEntityCollection))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "OK for now.")]
    public sealed class ModelVariableEntity : Entity, System.IEquatable<ModelVariableEntity>
    {
        #region Private fields

        /// <summary>
        /// Upper bound for Name, which is checked in TryValidateProperty together with a non-empty
        /// rule.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal const int MaximumNameLength = 70;
        private ModelLineEntity parentEntity;
        private Data.EntityValues.ModelVariableValues originalValues;

        #endregion

        #region Construction

        /// <summary>
        /// New variables start AddPending and take their Id from NextPseudoInt32Id, not from a
        /// stored record.
        /// </summary>
        internal ModelVariableEntity() : this(new Data.EntityValues.ModelVariableValues(), Data.EntityState.AddPending)
        {
            this.Id = NextPseudoInt32Id;
        }

        internal ModelVariableEntity(Data.EntityValues.ModelVariableValues values, Data.EntityState entityState) : base(entityState)
        {
            this.CurrentValues = values;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the model variable name.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public string Name
        {
            get { return this.CurrentValues.Name; }
            // OriginalValues is read while the arguments are built, before SetPropertyValue
            // writes. So the first edit snapshots the pre-edit values.
            internal set { SetPropertyValue(nameof(this.Name), ref this.CurrentValues.Name, value, this.OriginalValues.Name); }
        }

        /// <summary>
        /// Gets or sets the model variable quantity indicator.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public bool IsQuantity
        {
            get { return this.CurrentValues.IsQuantity; }
            // Name and IsQuantity together form the key returned by GetNameKey. The same name with
            // a different IsQuantity is a different key.
            internal set { this.SetPropertyValue(nameof(this.IsQuantity), ref this.CurrentValues.IsQuantity, value, this.OriginalValues.IsQuantity); }
        }

		#endregion

		#region Public relationship entities

		/// <summary>
		/// Gets or sets the parent entity.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Key]
		public ModelLineEntity ParentEntity
		{
			get { return this.parentEntity; }

			internal set
			{
				// Read before parentEntity is replaced, because the ParentId getter recomputes the
				// id from whatever parent is attached at that moment.
				var oldParentId = this.ParentId;
				this.ParentId = ModelLineEntity.GetKey(value);
				bool parentModified = (ModelLineEntity.GetKey(value) != oldParentId);
				this.parentEntity = value;

				// Only an Unchanged entity is promoted to Modified. AddPending and delete states
				// are kept, and an unchanged parent id leaves the state alone.
				if (parentModified && this.EntityStateNoUpdate == EntityState.Unchanged)
				{
					this.EntityState = EntityState.Modified;
				}
			}
		}

		#endregion

		#region Public and internal properties

		/// <summary>
		/// Gets a value indicating if the model variable is visible in the Model Line Variables list.
		/// </summary>
		public bool ShowVariable
        {
            get { return this.CurrentValues.ShowVariable; }
            internal set { this.SetPropertyValue(nameof(this.ShowVariable), ref this.CurrentValues.ShowVariable, value, this.OriginalValues.ShowVariable); }
        }

        /// <summary>
        /// Gets a value that is the Edit Sequence order. That is the order that the variable appears in the Model Line Variables list.
        /// </summary>
        public int EditSequence
        {
            get { return this.CurrentValues.EditSequence; }
            internal set { this.SetPropertyValue(nameof(this.EditSequence), ref this.CurrentValues.EditSequence, value, this.OriginalValues.EditSequence); }
        }

        internal string Default
        {
            get
            {
                return this.CurrentValues.Default;
            }
            set
            {
                this.SetPropertyValue(nameof(this.Default), ref this.CurrentValues.Default, value, this.OriginalValues.Default);
            }
        }

        internal bool IsDefaultAFormula
        {
            get { return this.CurrentValues.IsDefaultAFormula; }
            set { this.SetPropertyValue(nameof(this.IsDefaultAFormula), ref this.CurrentValues.IsDefaultAFormula, value, this.OriginalValues.IsDefaultAFormula); }
        }

        internal int ParentId
        {
            get
            {
                // With a parent attached, its key overwrites the stored ModelLineId on every read.
                // Without one, the stored value is returned.
                if (this.ParentEntity != null)
                {
                    this.CurrentValues.ModelLineId = ModelLineEntity.GetKey(this.parentEntity);
                }

                return this.CurrentValues.ModelLineId;
            }

            set { this.CurrentValues.ModelLineId = value; }
        }

        internal int ModelId
        {
            get
            {
                if (this.parentEntity != null)
                {
                    // A deleted or delete-pending parent yields 0. The 0 is stored, so it is still
                    // returned after that parent is detached.
                    this.CurrentValues.ModelId = this.parentEntity.IsEntityStateDeletedOrDeletePending ? 0 : this.parentEntity.ParentId;
                }

                return this.CurrentValues.ModelId;
            }

            set { this.CurrentValues.ModelId = value; }
        }

        internal override EntityDBTypes EntityDBTypes => EntityDBTypes.StandardDBAndEstimate;

        #endregion

        #region Protected, private, and internal properties

        internal Data.EntityValues.ModelVariableValues CurrentValues { get; private set; }

        internal Data.EntityValues.ModelVariableValues OriginalValues
        {
            get
            {
                // Lazy snapshot. Null means no setter has run since construction or since
                // SetOriginalValuesToNull.
                if (this.originalValues == null)
                {
                    this.OriginalValues = this.CurrentValues.ShallowCopy();
                }

                return this.originalValues;
            }

            private set { this.originalValues = value; }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // No snapshot means no edit went through a setter, so the values count as
                // unchanged.
                if (this.originalValues == null)
                {
                    return true;
                }

                // Parent-derived ids are refreshed first, so a parent change is part of the
                // comparison.
                this.SerializeToCurrentValues();
                return this.CurrentValues.ValuesEqual(this.OriginalValues);
            }
        }

        internal long Id
        {
            get { return this.CurrentValues.Id; }
            set { this.CurrentValues.Id = value; }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get { return this.Id > 0; }
        }

        private bool IsParentEntityIdValid
        {
            get
            {
                if (this.parentEntity != null)
                {
                    return !this.parentEntity.IsEntityStateDeletedOrDeletePending;
                }

                return this.ModelId > 0;
            }
        }

        #endregion

        #region Public methods

        public override void Delete()
        {
            // Variables cannot be deleted one by one; this always throws.
            throw CreateDeleteNotSupportedException();
        }

        /// <summary>
        /// Determines whether the specified <see cref="ModelVariableEntity"/> is equal to the current <see cref="ModelVariableEntity"/>.
        /// If the connection info, ID, or ID values of the entities are not equal, then the entities are not considered equal.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the specified <see cref="ModelVariableEntity"/> is equal to the
        /// current <see cref="ModelVariableEntity"/>; otherwise, <b>false</b>.
        /// </returns>
        public bool Equals(ModelVariableEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (this == other)
            {
                return true;
            }

            // Distinct instances match only with a compatible connection and the same positive Id.
            // An Id of 0 or below never matches here.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id > 0;
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="ModelVariableEntity"/>.
        /// If the connection info, ID, or ID values of the entities are not equal, then the entities are not considered equal.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the specified <see cref="Object"/> is equal to the
        /// current <see cref="ModelVariableEntity"/>; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var other = obj as ModelVariableEntity;
            return other != null && this.Equals(other);
        }

        /// <summary>
        /// Gets the unique hash code for this session-based entity.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // The hash follows Id, which Rollback and SetInvalidIdentity change. Do not keep the
            // entity in a hashed collection across those calls.
            return this.ComputeHashCode(this.Id);
        }

        /// <summary>
        /// Returns a string representing the current object.
        /// </summary>
        /// <returns>The string describing the object.</returns>
        public override string ToString()
        {
            // Carries no field values, so all variables print the same text.
            return "<" + this.GetType().Name + ">";
        }

        #endregion

        #region Internal static methods

        internal static System.Tuple<string, bool> GetNameKey(ModelVariableEntity entity)
        {
            // Null, deleted and delete-pending variables all map to the same (empty, false) key
            // and compare equal to each other as keys. A live variable gives, for example,
            // ("Length", true).
            if (entity != null && !entity.IsEntityStateDeletedOrDeletePending)
            {
                return System.Tuple.Create(entity.Name, entity.IsQuantity);
            }

            return new System.Tuple<string, bool>(string.Empty, false);
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Do a deep copy of the entity.
        /// </summary>
        /// <param name="map">Maintains a dictionary of types to dictionary of entity mapping to entity.</param>
        /// <returns>The copy of the entity.</returns>
        internal override Entity DeepCopy(System.Collections.Generic.IDictionary<System.Type, System.Collections.Generic.IDictionary<Entity, Entity>> map)
        {
            // The copy gets its own values object, no connection and a fresh identity. Edits to it
            // never reach the source's values.
            ModelVariableEntity copyOfThis = this.CreateDeepCopy<ModelVariableEntity>(map);

            // No connection info.
            copyOfThis.ConnectionInfo = null;

            // Shallow copy values.
            copyOfThis.CurrentValues = this.CurrentValues.ShallowCopy();

            // No original values (rely on current values only).
            copyOfThis.OriginalValues = null;

            // Invalid identity (forces an add).
            copyOfThis.SetInvalidIdentity();

            return copyOfThis;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // The callback goes through the ParentEntity setter, so a substituted parent also
            // updates ParentId and the entity state.
            visitor.VisitEntity(this.parentEntity, e => { this.ParentEntity = e; });
        }

        // Gets the data for rollback.
        internal override object GetDataForRollback()
        {
            // Only Id is saved, boxed as long. Rollback must unbox it as long, because any other
            // type throws InvalidCastException.
            return this.Id;
        }

        // Rolls back to previous data.
        internal override void Rollback(object rollbackData)

        {
            this.Id = (long)rollbackData;
        }

        // Sets an invalid identity so the entity will be added when written.
        internal override void SetInvalidIdentity()
        {
            this.Id = NextPseudoInt32Id;
        }

        // Ensure current values are set from current references.
        internal override void SerializeToCurrentValues()
        {
            // Both ids are read through their getters, so the stored values reflect the attached
            // parent before values are compared.
            this.CurrentValues.ModelLineId = this.ParentId;
            this.CurrentValues.ModelId = this.ModelId;
        }

        internal override void SetOriginalValuesToNull()
        {
            this.OriginalValues = null;
        }

        #endregion

        #region Protected and private methods

        /// <summary>
        /// Gets entity property validation.
        /// </summary>
        /// <param name="propertyName">The name of the property to be validated.</param>
        /// <param name="results">The results of the validation.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, System.Collections.Generic.ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results)
        {
            // With a parent attached, it must not be deleted or delete pending; without one,
            // ModelId must be positive. Name must be non-empty and at most 70 characters.
            Validation.ValueValidator.TryValidatePropertyMustBeTrue(propertyName, nameof(this.ParentEntity), this.IsParentEntityIdValid, () => Resources.ValidationStrings.InvalidNullItem, results);
            Validation.StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(this.Name), MaximumNameLength, this.Name, results);
        }

        #endregion

        #region Internal static methods

        internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
        {
            // Null options mean the parent is not read along with the variable.
            return readOptions != null && readOptions.ShouldReadWith(typeof(ModelVariableEntity), typeof(ModelLineEntity), nameof(ParentEntity));
        }

        #endregion
    }
}
