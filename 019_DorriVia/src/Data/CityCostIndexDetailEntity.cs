using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
	/// <summary>
	/// <para>Stores the multipliers a user enters for a city cost index.</para>
	/// <para>Cannot be instantiated directly outside of this assembly.</para>
	/// </summary>
	/// <see cref="IService.ReadCityCostIndexes" />
	/// <see cref="ICityCostIndexService.ReadCityCostIndexDetails" />
	/// <see cref="ICityCostIndexService.ReadCityCostIndexesDetails" />
	/// <see cref="CityCostIndexEntity" />
	[EntityCollectionType(typeof(CityCostIndexDetailEntityCollection))]
    public sealed class CityCostIndexDetailEntity : Entity, IEquatable<CityCostIndexDetailEntity>
    {
		/// <summary>
		/// The maximum supported value for the <see cref="EquipmentFactor" /> property.
		/// </summary>
		/// <value>A value slightly less than 100 billion.</value>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const double MaximumEquipmentFactor = 99999999999.0;

        /// <summary>
        /// The maximum supported percent (in whole percentage points) for the <see cref="EquipmentProductivityFactor" /> property.
        /// </summary>
        /// <value>A percent value slightly less than 100 billion.</value>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const double MaximumEquipmentProductivityFactor = 99999999999.0;

		/// <summary>
		/// The maximum supported value for the <see cref="LaborFactor" /> property.
		/// </summary>
		/// <value>A value slightly less than 100 billion.</value>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const double MaximumLaborFactor = 99999999999.0;

        /// <summary>
        /// The maximum supported percent (in whole percentage points) for the <see cref="LaborProductivityFactor" /> property.
        /// </summary>
        /// <value>A percent value slightly less than 100 billion.</value>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const double MaximumLaborProductivityFactor = 99999999999.0;

		/// <summary>
		/// The maximum supported value for the <see cref="MaterialFactor" /> property.
		/// </summary>
		/// <value>A value slightly less than 100 billion.</value>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const double MaximumMaterialFactor = 99999999999.0;

		/// <summary>
		/// The maximum supported value for the <see cref="OtherFactor" /> property.
		/// </summary>
		/// <value>A value slightly less than 100 billion.</value>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const double MaximumOtherFactor = 99999999999.0;

		/// <summary>
		/// The maximum supported value for the <see cref="SubcontractorFactor" /> property.
		/// </summary>
		/// <value>A value slightly less than 100 billion.</value>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const double MaximumSubcontractorFactor = 99999999999.0;

        private CityCostIndexEntity parentEntity;

        private EntityValues.CityCostIndexDetailValues originalValues;

		internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
		{
			// With null options the parent is never read along with the detail.
			return readOptions != null && readOptions.ShouldReadWith(typeof(CityCostIndexDetailEntity), typeof(CityCostIndexEntity), "ParentEntity");
		}

        internal CityCostIndexDetailEntity()
			: this(new EntityValues.CityCostIndexDetailValues(), EntityState.AddPending)
        {
            // A detail created here starts AddPending and has a pseudo id until it is given
            // another one.
            Id = NextPseudoInt32Id;
        }

		internal CityCostIndexDetailEntity(EntityValues.CityCostIndexDetailValues values, EntityState entityState)
			: base(entityState)
		{
			// The passed values object is used as is. Later changes through this entity write into
			// that same object.
			CurrentValues = values;
		}

		/// <summary>
        /// <para>Gets or sets the <see cref="CityCostIndexEntity" /> to which this entity belongs.</para>
		/// </summary>
		/// <value>The <see cref="CityCostIndexEntity" /> to which this entity belongs.</value>
		/// <exception cref="System.ArgumentNullException">Associated with establishing NOT NULL constraints.</exception>
		/// <exception cref="ValueValidationException">On initialization, change, or additional validation using DataAnnotation attributes.</exception>
		public CityCostIndexEntity ParentEntity
        {
            get
            {
                return parentEntity;
            }
            internal set
            {
                // This read goes through the ParentId getter, which recomputes the key from the
                // parent held before this assignment.
                int originalParentId = ParentId;
                ParentId = CityCostIndexEntity.GetKey(value);
                bool hasChanged = CityCostIndexEntity.GetKey(value) != originalParentId;

                // From here on the ParentId getter derives the key from this parent, not from the
                // value stored above.
                parentEntity = value;

                // Only an Unchanged entity is moved to Modified. An AddPending entity keeps its
                // state, so it is still treated as new.
                if (hasChanged && EntityStateNoUpdate == EntityState.Unchanged)
                {
                    EntityState = EntityState.Modified;
                }
            }
        }

		/// <summary>
		/// <para>Gets the material factor that determines how material estimates are affected.</para>
		/// </summary>
		/// <value>The material factor that determines how material estimates are affected. It can range from 0.0 to 99999999999.0. The default value is 0.0.</value>
		/// <exception cref="ValueValidationException">On initialization, change, or additional validation using DataAnnotation attributes.</exception>
		/// <remarks>
		/// <para>This property corresponds to the <c>MatFactor</c> column of the underlying database table.</para>
		/// </remarks>
		public double MaterialFactor
        {
            get
            {
                return CurrentValues.MatFactor;
            }
            internal set
            {
				// OriginalValues.MatFactor is evaluated before SetPropertyValue writes through the
				// ref. The first change of any property therefore snapshots every value as it
				// stood beforehand, and the other setters rely on the same order.
				SetPropertyValue("MaterialFactor", ref CurrentValues.MatFactor, value, OriginalValues.MatFactor);
            }
        }

		/// <summary>
		/// <para>Gets the labor factor that determines how labor estimates are affected.</para>
		/// </summary>
		/// <value>The labor factor that determines how labor estimates are affected. It can range from 0.0 to 99999999999.0. The default value is 0.0.</value>
		/// <exception cref="ValueValidationException">On initialization, change, or additional validation using DataAnnotation attributes.</exception>
		/// <remarks>
		/// <para>This property corresponds to the <c>LabFactor</c> column of the underlying database table.</para>
		/// </remarks>
		public double LaborFactor
        {
            get
            {
                return CurrentValues.LabFactor;
            }
            internal set
            {
				SetPropertyValue("LaborFactor", ref CurrentValues.LabFactor, value, OriginalValues.LabFactor);
            }
        }

		/// <summary>
		/// <para>Gets the subcontract factor that determines how subcontract estimates are affected.</para>
		/// </summary>
		/// <value>The subcontractor factor that determines how subcontractor estimates are affected.  It can range from 0.0 to 99999999999.0. The default value is 0.0.</value>
		/// <exception cref="ValueValidationException">On initialization, change, or additional validation using DataAnnotation attributes.</exception>
		/// <remarks>
		/// <para>This property corresponds to the <c>SubFactor</c> column of the underlying database table.</para>
		/// </remarks>
		public double SubcontractorFactor
        {
            get
            {
                return CurrentValues.SubFactor;
            }
            internal set
            {
				SetPropertyValue("SubcontractorFactor", ref CurrentValues.SubFactor, value, OriginalValues.SubFactor);
            }
        }

		/// <summary>
		/// <para>Gets the equipment factor that determines how equipment estimates are affected.</para>
		/// </summary>
		/// <value>The equipment factor that determines how equipment estimates are affected. It can range from 0.0 to 99999999999.0. The default value is 0.0.</value>
		/// <exception cref="ValueValidationException">On initialization, change, or additional validation using DataAnnotation attributes.</exception>
		/// <remarks>
		/// <para>This property corresponds to the <c>EqpFactor</c> column of the underlying database table.</para>
		/// </remarks>
		public double EquipmentFactor
        {
            get
            {
                return CurrentValues.EqpFactor;
            }
            internal set
            {
				SetPropertyValue("EquipmentFactor", ref CurrentValues.EqpFactor, value, OriginalValues.EqpFactor);
            }
        }

		/// <summary>
		/// <para>Gets the other factor that determines how "other" estimates are affected.</para>
		/// </summary>
		/// <value>The "other" factor that determines how "other" estimates are affected. It can range from 0.0 to 99999999999.0. The default value is 0.0.</value>
		/// <exception cref="ValueValidationException">On initialization, change, or additional validation using DataAnnotation attributes.</exception>
		/// <remarks>
		/// <para>This property corresponds to the <c>OthFactor</c> column of the underlying database table.</para>
		/// </remarks>
		public double OtherFactor
        {
            get
            {
                return CurrentValues.OthFactor;
            }
            internal set
            {
				SetPropertyValue("OtherFactor", ref CurrentValues.OthFactor, value, OriginalValues.OthFactor);
            }
        }

		/// <summary>
		/// <para>Gets the factor that is multiplied with the quantity of the estimate.</para>
		/// </summary>
		/// <value>The factor that is multiplied with the quantity of the estimate. It can range from 0.0 to 99999999999.0 which represents 0% to 9,999,999,999,900%. The default value is 0.0, which represents 0%.</value>
		/// <exception cref="ValueValidationException">On initialization, change, or additional validation using DataAnnotation attributes.</exception>
		/// <remarks>
		/// <para>This property allows the user to adjust the total manhours of an estimate without changing its quantity, which represents what is to be built as part of the project. Think of it as a secondary/override quantity.</para>
		/// <para>If the city is matched for a given estimate, the user can raise or lower the manhour production by this whole percent only for estimates without an Override Hours value entered. If this value is not changed, then the estimate will remain in sync any time the base estimates are changed. If this value IS changed (e.g., +10%), the estimate will no longer remain in sync with the default production rate.</para>
		/// <para>If an estimate has an Override Hours value entered, those hours will always be maintained, and this percent adjustment will have no effect.</para>
		/// <para>This property corresponds to the <c>LaborProdFactorAdj</c> column of the underlying database table.</para>
		/// </remarks>
		public double EquipmentProductivityFactorAdjustment
		{
			get
			{
				return CurrentValues.EqpProductivityFactor;
			}
			internal set
			{
				// This property uses the EqpProductivityFactor field, the same one
				// EquipmentProductivityFactor uses. A change through either property is seen by
				// both, and both compare against the same original value.
				this.SetPropertyValue("EquipmentProductivityFactorAdjustment", ref CurrentValues.EqpProductivityFactor, value, OriginalValues.EqpProductivityFactor);
			}
		}

		/// <summary>
        /// <para>Gets the factor that is multiplied with the quantity of the estimate.</para>
        /// </summary>
        /// <value>The factor that is multiplied with the quantity of the estimate. It can range from 0.0 to 99999999999.0 which represents 0% to 9,999,999,999,900%. The default value is 0.0, which represents 0%.</value>
        /// <exception cref="ValueValidationException">On initialization, change, or additional validation using DataAnnotation attributes.</exception>
        /// <remarks>
        /// <para>This property allows the user to adjust the total manhours of an estimate without changing its quantity, which represents what is to be built as part of the project. Think of it as a secondary/override quantity.</para>
        /// <para>If the city is matched for a given estimate, the user can raise or lower the manhour production by this whole percent only for estimates without an Override Hours value entered. If this value is not changed, then the estimate will remain in sync any time the base estimates are changed. If this value IS changed (e.g., +10%), the estimate will no longer remain in sync with the default production rate.</para>
        /// <para>If an estimate has an Override Hours value entered, those hours will always be maintained, and this percent adjustment will have no effect.</para>
        /// <para>This property corresponds to the <c>LaborProdFactorAdj</c> column of the underlying database table.</para>
        /// </remarks>
        public double EquipmentProductivityFactor
		{
			get
			{
				return CurrentValues.EqpProductivityFactor;
			}
			internal set
			{
				this.SetPropertyValue("EquipmentProductivityFactor", ref CurrentValues.EqpProductivityFactor, value, OriginalValues.EqpProductivityFactor);
			}
		}

		/// <summary>
		/// <para>Gets the factor that is multiplied with the quantity of the estimate.</para>
		/// </summary>
		/// <value>The factor that is multiplied with the quantity of the estimate. It can range from 0.0 to 99999999999.0 which represents 0% to 9,999,999,999,900%. The default value is 0.0, which represents 0%.</value>
		/// <exception cref="ValueValidationException">On initialization, change, or additional validation using DataAnnotation attributes.</exception>
		/// <remarks>
		/// <para>This property allows the user to adjust the total manhours of an estimate without changing its quantity, which represents what is to be built as part of the project. Think of it as a secondary/override quantity.</para>
		/// <para>If the city is matched for a given estimate, the user can raise or lower the manhour production by this whole percent only for estimates without an Override Hours value entered. If this value is not changed, then the estimate will remain in sync any time the base estimates are changed. If this value IS changed (e.g., +10%), the estimate will no longer remain in sync with the default production rate.</para>
		/// <para>If an estimate has an Override Hours value entered, those hours will always be maintained, and this percent adjustment will have no effect.</para>
		/// <para>This property maps to the <c>LaborProdFactorAdj</c> column in the underlying database table.</para>
		/// </remarks>
		public double LaborProductivityFactorAdjustment
		{
			get
			{
				return CurrentValues.LabProductivityFactor;
			}
			internal set
			{
				// This property uses the LabProductivityFactor field, the same one
				// LaborProductivityFactor uses. A change through either property is seen by both,
				// and both compare against the same original value.
				this.SetPropertyValue("LaborProductivityFactorAdjustment", ref CurrentValues.LabProductivityFactor, value, OriginalValues.LabProductivityFactor);
			}
		}

		/// <summary>
        /// <para>Gets the factor that is multiplied with the quantity of the estimate.</para>
        /// </summary>
        /// <value>The factor that is multiplied with the quantity of the estimate. It can range from 0.0 to 99999999999.0 which represents 0% to 9,999,999,999,900%. The default value is 0.0, which represents 0%.</value>
        /// <exception cref="ValueValidationException">On initialization, change, or additional validation using DataAnnotation attributes.</exception>
        /// <remarks>
        /// <para>This property allows the user to adjust the total manhours of an estimate without changing its quantity, which represents what is to be built as part of the project. Think of it as a secondary/override quantity.</para>
        /// <para>If the city is matched for a given estimate, the user can raise or lower the manhour production by this whole percent only for estimates without an Override Hours value entered. If this value is not changed, then the estimate will remain in sync any time the base estimates are changed. If this value IS changed (e.g., +10%), the estimate will no longer remain in sync with the default production rate.</para>
        /// <para>If an estimate has an Override Hours value entered, those hours will always be maintained, and this percent adjustment will have no effect.</para>
        /// <para>This property maps to the <c>LaborProdFactorAdj</c> column in the underlying database table.</para>
        /// </remarks>
        public double LaborProductivityFactor
		{
			get
			{
				return CurrentValues.LabProductivityFactor;
			}
			internal set
			{
				this.SetPropertyValue("LaborProductivityFactor", ref CurrentValues.LabProductivityFactor, value, OriginalValues.LabProductivityFactor);
			}
		}

		/// <summary>
		/// <para>Gets the value that determines from which phase the adjustments in this entity apply.</para>
		/// </summary>
		/// <value>The value that determines from which phase the adjustments in this entity apply.</value>
		/// <exception cref="ValueValidationException">On initialization, change, or additional validation using DataAnnotation attributes.</exception>
		public string StartPhaseCode
        {
            get
            {
                return CurrentValues.StartPhaseCode;
            }
            internal set
            {
				SetPropertyValue("StartPhaseCode", ref CurrentValues.StartPhaseCode, value, OriginalValues.StartPhaseCode);
            }
        }

		/// <summary>
		/// <para>Gets the value that determines to which phase the adjustments in this entity apply.</para>
		/// </summary>
		/// <value>The value that determines to which phase the adjustments in this entity apply.</value>
		/// <exception cref="ValueValidationException">On initialization, change, or additional validation using DataAnnotation attributes.</exception>
		public string EndPhaseCode
        {
            get
            {
                return CurrentValues.EndPhaseCode;
            }
            internal set
            {
				SetPropertyValue("EndPhaseCode", ref CurrentValues.EndPhaseCode, value, OriginalValues.EndPhaseCode);
            }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get
            {
                // Detail rows are used both in the standard database and in estimates.
                return EntityDBTypes.StandardDBAndEstimate;
            }
        }

        internal EntityValues.CityCostIndexDetailValues CurrentValues { get; private set; }

        internal EntityValues.CityCostIndexDetailValues OriginalValues
        {
            get
            {
                // The snapshot is taken on first access. The setters trigger this access before
                // they write.
                if (originalValues == null)
                {
                    OriginalValues = CurrentValues.ShallowCopy();
                }

                return originalValues;
            }
            private set
            {
                originalValues = value;
            }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // A missing snapshot means no property has been set since the originals were last
                // cleared, so nothing can differ.
                if (originalValues == null)
                {
                    return true;
                }

                // The parent's key is copied into CurrentValues first, so a replaced or newly
                // keyed parent shows up as a difference.
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal int Id
        {
            get
            {
                return CurrentValues.Id;
            }
            set
            {
                CurrentValues.Id = value;
            }
        }

        internal int ParentId
        {
            get
            {
                // Every read copies the parent's current key into the stored id, so the detail
                // carries the parent's positive Id once the parent has one. GetKey yields 0 when
                // the parent is deleted or delete-pending, and the stored id then becomes 0.
                if (ParentEntity != null)
                {
                    CurrentValues.CityCostIndexId = CityCostIndexEntity.GetKey(ParentEntity);
                }

                return CurrentValues.CityCostIndexId;
            }
            set
            {
                CurrentValues.CityCostIndexId = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get
            {
                // Only a positive Id counts as stored.
                return Id > 0;
            }
        }

        /// <summary>
        /// <para>Cannot delete a detail directly. Deleting its <c>Parent</c> will delete, i.e., cascade delete, the detail.</para>
        /// </summary>
        /// <remarks>
        /// <para>Immediately throws this exception.</para>
        /// </remarks>
        /// <exception cref="System.NotSupportedException">You cannot call this method if this is a dependent entity. A dependent entity can be deleted only via its parent, i.e., delete the parent to get the child removed (via cascaded delete).</exception>
        public override void Delete()
        {
            // A detail is removed only by deleting its parent, which cascades the delete to it.
            throw CreateDeleteNotSupportedException();
        }

        /// <summary>
        /// <para>Determines whether this entity is equivalent to the specified entity.</para>
        /// <para>Compatible connections and identical, non-zero primary keys indicate equality.</para>
        /// </summary>
        /// <param name="other">The entity to compare to this entity.</param>
        /// <returns>True if the entities are equivalent. False otherwise.</returns>
        public bool Equals(CityCostIndexDetailEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Requiring Id > 0 keeps two distinct entities without a positive Id from comparing
            // equal. Two such entities are equal only when they are the same reference.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        /// <summary>
        /// <para>Determines whether this entity is equivalent to the specified object.</para>
        /// </summary>
        /// <param name="obj">The object to compare to this entity.</param>
        /// <returns>True if the object is an entity equivalently defined by this entity. False otherwise.</returns>
        /// <seealso cref="Equals(CityCostIndexDetailEntity)" />
        /// <seealso cref="GetHashCode" />
        public override bool Equals(object obj)
        {
            CityCostIndexDetailEntity other = obj as CityCostIndexDetailEntity;
            return other != null && Equals(other);
        }

        /// <summary>
        /// <para>Serves as a hash function for this entity.</para>
        /// <para>This method implements the required contract for using this entity with hashing algorithms and data strutures such as a hash table.</para>
        /// </summary>
        /// <returns>Returns a hash code for this entity.</returns>
        public override int GetHashCode()
        {
            // The hash follows Id, which changes whenever Id is assigned, including through
            // Rollback and SetInvalidIdentity. An entity held in a hashed collection must be
            // re-added after such a change.
            return ComputeHashCode(Id);
        }

        /// <summary>
        /// <para>Returns the String representation of this entity.</para>
        /// </summary>
        /// <returns>Returns String that provides a useful description of this entity.</returns>
        public override string ToString()
        {
            return "<" + GetType().Name + "> StartPhaseCode='" + StartPhaseCode + "', EndPhaseCode='" + EndPhaseCode + "'";
        }

        internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            CityCostIndexDetailEntity detailEntity = CreateDeepCopy<CityCostIndexDetailEntity>(map);
            // The copy gets its own value objects. Its originals equal the source's current values
            // but with Id 0, and it then receives a fresh pseudo identity instead of the source's
            // Id.
            detailEntity.CurrentValues = CurrentValues.ShallowCopy();
            detailEntity.OriginalValues = CurrentValues.ShallowCopy();
            detailEntity.OriginalValues.Id = 0;
            detailEntity.SetInvalidIdentity();
            // The parent is copied through the same map, and the copy is attached to that copied
            // parent rather than to the source's parent.
            detailEntity.ParentEntity = DeepCopy(ParentEntity, map);
            return detailEntity;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
			// The field is passed so visiting never goes through the getter. The callback assigns
			// through the setter, so the foreign key follows any replacement parent.
			visitor.VisitEntity(parentEntity, entity => { ParentEntity = entity; });
        }

        internal override object GetDataForRollback()
        {
            // Only the Id is captured. Rollback restores exactly this value and leaves every other
            // property as it is.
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
            CurrentValues.CityCostIndexId = ParentId;
        }

        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			// The parent check compares ParentEntity against the stored ParentId.
			ValueValidator.TryValidatePropertyParentEntity(propertyName, "ParentEntity", ParentEntity, ParentId, results);
			PriceValidator.TryValidateProperty(propertyName, "MaterialFactor", MaterialFactor, results);
			PriceValidator.TryValidateProperty(propertyName, "LaborFactor", LaborFactor, results);
			PriceValidator.TryValidateProperty(propertyName, "SubcontractorFactor", SubcontractorFactor, results);
			PriceValidator.TryValidateProperty(propertyName, "EquipmentFactor", EquipmentFactor, results);
			PriceValidator.TryValidateProperty(propertyName, "OtherFactor", OtherFactor, results);
			// The productivity factors are checked with the same validator as the cost factors.
			// The Adjustment properties share these fields, so these checks cover them too.
			PriceValidator.TryValidateProperty(propertyName, "EquipmentProductivityFactor", EquipmentProductivityFactor, results);
			PriceValidator.TryValidateProperty(propertyName, "LaborProductivityFactor", LaborProductivityFactor, results);
			// Phase codes go through the length check with a limit of 20 characters. This is a
			// different call from the not-null-or-empty check the parent applies to City.
			StringValidator.TryValidatePropertyLength(propertyName, "StartPhaseCode", 20, StartPhaseCode, results);
			StringValidator.TryValidatePropertyLength(propertyName, "EndPhaseCode", 20, EndPhaseCode, results);
		}
	}
}
