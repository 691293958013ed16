namespace DorriVia.Data
{
	/// <summary>
	/// Model List Item entity.
	/// </summary>
	/// <remarks>
	/// The SODATA name of this entity is "ModelListItemEntity".
	/// </remarks>
    [EntityCollectionType(typeof(ModelListItemEntityCollection))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "OK for now.")]
    public sealed class ModelListItemEntity : Entity, System.IEquatable<ModelListItemEntity>
    {
        #region Private fields

        /// <summary>
        /// Upper bound for Value, checked in TryValidateProperty. A longer value is reported as a
        /// validation result, not rejected by the setter.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal const int MaximumValueLength = 20;
        /// <summary>
        /// Upper bound for Description, checked in TryValidateProperty the same way as Value.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal const int MaximumDescriptionLength = 100;
        private ModelLineEntity parentEntity;
        private Data.EntityValues.ModelListItemValues originalValues;

        #endregion

        #region Construction

        /// <summary>
        /// New items start AddPending and take their Id from NextPseudoInt32Id, not from a stored
        /// record.
        /// </summary>
        internal ModelListItemEntity() : this(new Data.EntityValues.ModelListItemValues(), Data.EntityState.AddPending)
        {
            this.Id = NextPseudoInt32Id;
        }

        internal ModelListItemEntity(Data.EntityValues.ModelListItemValues values, Data.EntityState entityState) : base(entityState)
        {
            this.CurrentValues = values;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the Model List Item number value.
        /// </summary>
        public int Number
        {
            get { return this.CurrentValues.Number; }
            // OriginalValues is read while the arguments are built, before SetPropertyValue
            // writes. So the first edit snapshots the values as they were before that edit.
            internal set { this.SetPropertyValue(nameof(this.Number), ref this.CurrentValues.Number, value, this.OriginalValues.Number); }
        }

        /// <summary>
        /// Gets the Model List Item value.
        /// </summary>
        public string Value
        {
            get { return this.CurrentValues.Value; }
            internal set { SetPropertyValue(nameof(this.Value), ref this.CurrentValues.Value, value, this.OriginalValues.Value); }
        }

        /// <summary>
        /// Gets the Model List Item description value.
        /// </summary>
        public string Description
        {
            get { return this.CurrentValues.Description; }
            internal set { SetPropertyValue(nameof(this.Description), ref this.CurrentValues.Description, value, this.OriginalValues.Description); }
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

		#region Internal properties

		internal int ParentId
		{
			get
			{
				// With a parent attached, its key overwrites the stored ModelLineId on every read.
				// Without one, the stored value, such as the loaded one, is returned.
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

		internal Data.EntityValues.ModelListItemValues CurrentValues { get; private set; }

		internal Data.EntityValues.ModelListItemValues OriginalValues
        {
            get
            {
                // Lazy snapshot. Null means no setter has run since construction or since
                // SetOriginalValuesToNull, and the first access copies the current values.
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
            // Only a positive Id counts as written.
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

        /// <summary>
        /// List items cannot be deleted one by one; this always throws.
        /// </summary>
        public override void Delete()
        {
            throw Entity.CreateDeleteNotSupportedException();
        }

        /// <summary>
        /// Determines whether the specified <see cref="ModelListItemEntity"/> is equal to the current <see cref="ModelListItemEntity"/>.
        /// If the connection info, ID, or ID values of the entities are not equal, then the entities are not considered equal.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the specified <see cref="ModelListItemEntity"/> is equal to the
        /// current <see cref="ModelListItemEntity"/>; otherwise, <b>false</b>.
        /// </returns>
        public bool Equals(ModelListItemEntity other)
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
        /// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="ModelListItemEntity"/>.
        /// If the connection info, ID, or ID values of the entities are not equal, then the entities are not considered equal.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the specified <see cref="Object"/> is equal to the
        /// current <see cref="ModelListItemEntity"/>; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var other = obj as ModelListItemEntity;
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
            // A null Value concatenates as empty, giving <ModelListItemEntity> Value=''.
            return "<" + this.GetType().Name + "> Value='" + this.CurrentValues.Value + "'";
        }

        #endregion

        #region Internal methods

        internal override Entity DeepCopy(System.Collections.Generic.IDictionary<System.Type, System.Collections.Generic.IDictionary<Entity, Entity>> map)
        {
            // The copy gets its own values object, no connection and a fresh identity. Writing it
            // adds a new record, and edits to it never reach the source's values.
            ModelListItemEntity copyOfThis = this.CreateDeepCopy<ModelListItemEntity>(map);

            // No connection info.
            copyOfThis.ConnectionInfo = null;

            // Shallow copy values.
            copyOfThis.CurrentValues = this.CurrentValues.ShallowCopy();

            // No original values (relies on current values only).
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
            // Only Id is saved, boxed as long. Rollback must unbox it as long, because unboxing to
            // any other type throws InvalidCastException.
            return this.Id;
        }

        // Rolls back to the previous data.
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

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, System.Collections.Generic.ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results)
        {
            // With a parent attached, it must not be deleted or delete pending. Without one, the
            // stored ModelId must be positive.
            Validation.ValueValidator.TryValidatePropertyMustBeTrue(propertyName, nameof(this.ParentEntity), this.IsParentEntityIdValid, () => Resources.ValidationStrings.InvalidNullItem, results);
            Validation.StringValidator.TryValidatePropertyLength(propertyName, nameof(this.Value), MaximumValueLength, this.Value, results);
            Validation.StringValidator.TryValidatePropertyLength(propertyName, nameof(this.Description), MaximumDescriptionLength, this.Description, results);
        }

        #endregion

        #region Internal static methods

        internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
        {
            // Null options mean the parent is not read along with the item.
            return readOptions != null && readOptions.ShouldReadWith(typeof(ModelListItemEntity), typeof(ModelLineEntity), nameof(ParentEntity));
        }

        #endregion
    }
}
