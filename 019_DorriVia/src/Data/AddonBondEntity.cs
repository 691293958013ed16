using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents an addon bond.
    /// </summary>
    [EntityCollectionType(typeof(AddonBondEntityCollection))]
    public sealed class AddonBondEntity : Entity, IEquatable<AddonBondEntity>
    {
        private AddonEntity parentEntity;
        private AddonBondValues originalValues;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddonBondEntity"/> class.
        /// </summary>
        public AddonBondEntity()
            : this(new AddonBondValues(), EntityState.AddPending)
        {
            // A new bond gets a pseudo Id from NextPseudoInt32Id, so it counts as unwritten until
            // it is saved; HasBeenWritten checks for Id > 0.
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddonBondEntity"/> class.
        /// </summary>
        internal AddonBondEntity(AddonBondValues values, EntityState entityState)
            : base(entityState)
        {
            CurrentValues = values;
        }

        /// <summary>
        /// Gets or sets Ordinality.
        /// </summary>
        public int Ordinality
        {
            get { return CurrentValues.Ordinality; }
            set
            {
                // The original value is passed so that SetPropertyValue can compare with it.
                // Reading OriginalValues takes a snapshot first if none exists, before
                // CurrentValues changes.
                SetPropertyValue("Ordinality", ref CurrentValues.Ordinality, value, OriginalValues.Ordinality);
            }
        }

        /// <summary>
        /// Gets or sets Percent.
        /// </summary>
        public double Percent
        {
            get { return CurrentValues.Percent; }
            set
            {
                SetPropertyValue("Percent", ref CurrentValues.Percent, value, OriginalValues.Percent);
            }
        }

        /// <summary>
        /// Gets or sets Amount.
        /// </summary>
        public double Amount
        {
            get { return CurrentValues.Amount; }
            set
            {
                SetPropertyValue("Amount", ref CurrentValues.Amount, value, OriginalValues.Amount);
            }
        }

        internal AddonEntity ParentEntity
        {
            get { return parentEntity; }
            set
            {
                // The old Id is read through ParentId, which goes back to the old parentEntity
                // because parentEntity is only replaced afterward.
                var oldParentId = ParentId;
                ParentId = AddonEntity.GetKey(value);
                var parentChanged = AddonEntity.GetKey(value) != oldParentId;
                parentEntity = value;
                // Only an Unchanged entity is set to Modified; AddPending or DeletePending states
                // are left alone when the parent changes.
                if (parentChanged && EntityStateNoUpdate == EntityState.Unchanged)
                    EntityState = EntityState.Modified;
            }
        }

        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

        internal int ParentId
        {
            get
            {
                // When a parent is attached, its key replaces the stored AddonId on every read, so
                // the key stays current after the parent is saved.
                if (ParentEntity != null)
                    CurrentValues.AddonId = AddonEntity.GetKey(ParentEntity);
                return CurrentValues.AddonId;
            }
            set { CurrentValues.AddonId = value; }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.StandardDBAndEstimate; }
        }

        internal AddonBondValues CurrentValues { get; private set; }

        /// <summary>
        /// Gets OriginalValues.
        /// </summary>
        internal AddonBondValues OriginalValues
        {
            // The original snapshot is taken lazily on first access, so changes made before that
            // point become part of the baseline.
            get { return originalValues ?? (OriginalValues = CurrentValues.ShallowCopy()); }
            private set { originalValues = value; }
        }

        /// <summary>
        /// Gets whether <see cref="Entity.CurrentValues"/> are equal to <see cref="OriginalValues"/>.
        /// </summary>
        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // With no snapshot taken, nothing has been changed through the setters, so the
                // values count as equal without comparing.
                if (originalValues == null)
                    return true;

                // AddonId is refreshed from the parent before the comparison, so a parent key
                // change is detected.
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get { return Id > 0; }
        }

        /// <summary>
        /// Sets the <see cref="Entity.EntityState"/> to <see cref="EntityState.DeletePending"/>.
        /// </summary>
        public override void Delete()
        {
            SetDeletePending();
        }

        /// <summary>
        /// Determines whether the specified entity is equal to the current entity.
        /// </summary>
        /// <param name="other">The entity to compare this entity to.</param>
        /// <returns><see langword="true"/> if the specified entity is equal to the current entity; otherwise, <see langword="false"/>.</returns>
        public bool Equals(AddonBondEntity other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Unsaved entities (Id 0 or less) are equal only to themselves, so two new bonds never
            // match.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns><see langword="true"/> if the specified object is equal to the current object; otherwise, <see langword="false"/>.</returns>
        public override bool Equals(object obj)
        {
            var other = obj as AddonBondEntity;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current entity.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                return ComputeHashCode(Id);
            }
        }

        public override string ToString()
        {
            return "<" + GetType().Name + "> Ordinality=" + Ordinality.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>Makes a deep copy of this instance.</summary>
        /// <param name="map">A map/assoc-array containing the deep copies based on <see cref="Entity"/> type.</param>
        /// <returns>A deep copy of this instance.</returns>
        internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            var copy = CreateDeepCopy<AddonBondEntity>(map);
            // The copy's original values are taken from the current values, so the copy starts
            // with no pending changes. Its original Id is then cleared and it gets a fresh pseudo
            // Id, so it is saved as a new row.
            copy.CurrentValues = CurrentValues.ShallowCopy();
            copy.OriginalValues = CurrentValues.ShallowCopy();
            copy.OriginalValues.Id = 0;
            copy.SetInvalidIdentity();
            // The parent copy is taken from the shared map, so bonds of the same addon share one
            // copied parent.
            copy.ParentEntity = DeepCopy(ParentEntity, map);

            return copy;
        }

        /// <summary>
        /// Visits any related entities.
        /// </summary>
        /// <param name="visitor">Visitor to use to visit related entities.</param>
        /// <remarks>
        /// <para>
        /// Implementation should use the <see cref="EntityVisitor.VisitEntity{TEntity}(TEntity,Action{TEntity})"/> method
        /// with a lambda expression to assign the actual parent/child property. For example:</para>
        /// <code>
        /// visitor.VisitEntity(parent, e => ParentEntity = e);
        /// </code>
        /// <para>
        /// It is safe to operate under the assumption that all code inside the lambda that is passed to VisitEntity will execute
        /// once and only once without regard to whether a deep Entity graph or shallow Entity graph is being visited. In other words,
        /// <see cref="EntityVisitor.VisitEntity{TEntity}(TEntity,Action{TEntity})" /> and <see cref="EntityVisitor.VisitCollection{TEntity}(EntityCollection{TEntity},Action)" />
        /// handle their own null cases as appropriate, so it is not safe to assume that the setter/adder of parent/child properties will be called even once with a null value.
        /// </para>
        /// </remarks>
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            visitor.VisitEntity(parentEntity, e => ParentEntity = e);
        }

        /// <summary>Gets data for <see cref="Rollback"/>; or null if no rollback data is needed.</summary>
        /// <returns>Data for <see cref="Rollback"/>; or null if no rollback data is needed.</returns>
        internal override object GetDataForRollback()
        {
            // Only the Id is kept for rollback, because saving may replace a pseudo Id with a
            // stored one.
            return Id;
        }

        /// <summary>Use <paramref name="rollbackData"/> to rollback the entity.</summary>
        /// <param name="rollbackData">The rollback data; or null.</param>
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
            CurrentValues.AddonId = ParentId;
        }

        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            ValueValidator.TryValidatePropertyParentEntity(propertyName, "ParentEntity", ParentEntity, ParentId, results);
        }

        internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(AddonBondEntity), typeof(AddonEntity), "ParentEntity");
        }
    }
}
