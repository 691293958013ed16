using System;


namespace DorriVia.Data
{
    /// <summary>
    /// Represents a detail line item within an Assembly, including up-links to Assembly and Item.
    /// </summary>
    [EntityCollectionType(typeof(AssemblyDetailEntityCollection))]
    public sealed class EstimateAssemblyItemDetailEntity : AssemblyItemDetailEntity,
        IEquatable<EstimateAssemblyItemDetailEntity>
    {
        #region constructors

        internal EstimateAssemblyItemDetailEntity() : base(new EntityValues.AssemblyDetailValues(), EntityState.AddPending)
        {
            // New lines start AddPending and take a pseudo Id rather than a stored one.
            this.Id = Entity.NextPseudoInt32Id;
        }

        internal EstimateAssemblyItemDetailEntity(EntityValues.AssemblyDetailValues values, EntityState entityState) : base(values, entityState)
        {
        }

        #endregion

        #region public properties

        /// <summary>
        /// ConnectionInfo related to the datastore used to manage this entity.
        /// </summary>
        public new EstimateConnectionInfo ConnectionInfo
        {
            // The cast throws InvalidCastException if the base holds some other connection type.
            get => (EstimateConnectionInfo)base.ConnectionInfo;
            internal set => base.ConnectionInfo = value;
        }

        /// <summary>
        /// The parent Assembly.
        /// </summary>
        public new EstimateAssemblyEntity ParentEntity
        {
            get => (EstimateAssemblyEntity)base.ParentEntity;
            internal set => base.ParentEntity = value;
        }

        /// <summary>
        /// The related Detail Item entity.
        /// </summary>
        public new EstimateItemEntity ItemEntity
        {
            get => (EstimateItemEntity)this.ItemEntityInternal;
            internal set => this.ItemEntityInternal = value;
        }
        #endregion

        #region public methods

        public bool Equals(EstimateAssemblyItemDetailEntity other)
        {
            if (other == null)
            {
                return false;
            }

            // This check comes before the Id test so that an unsaved line still equals itself.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Only saved identifiers above zero count, so lines with a zero or negative Id equal
            // nothing but themselves, even across compatible stores.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id > 0;
        }

        #endregion
    }
}
