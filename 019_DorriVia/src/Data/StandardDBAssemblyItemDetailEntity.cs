/*
 * Represents an assembly item detail in a StandardDB store and can copy it into an estimate
 * detail. Its accessors narrow the connection, parent assembly and item to their StandardDB types.
 * Equality follows the same rule as the other StandardDB entities. The copy method passes one
 * shared type-to-entity map through every nested copy.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.Data;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
    [EntityCollectionType(typeof(AssemblyDetailEntityCollection))]
    public sealed class StandardDBAssemblyItemDetailEntity : AssemblyItemDetailEntity, IEquatable<StandardDBAssemblyItemDetailEntity>
    {
        internal StandardDBAssemblyItemDetailEntity() : base() { }

        internal StandardDBAssemblyItemDetailEntity(AssemblyDetailValues values, EntityState entityState)
            : base(values, entityState) { }

        public new StandardDBConnectionInfo ConnectionInfo
        {
            get { return (StandardDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        public new StandardDBAssemblyEntity ParentEntity
        {
            get { return (StandardDBAssemblyEntity)base.ParentEntity; }
            internal set { base.ParentEntity = value; }
        }

        public new StandardDBItemEntity ItemEntity
        {
            get { return (StandardDBItemEntity)this.ItemEntityInternal; }
            internal set { this.ItemEntityInternal = value; }
        }

        #region IEquatable<StandardDBAssemblyItemDetailEntity> Members

        public bool Equals(StandardDBAssemblyItemDetailEntity other)
        {
            if (other == null)
                return false;

            if (object.ReferenceEquals(this, other))
                return true;

            // Distinct instances are equal only with a compatible connection and the same positive
            // Id; two unsaved details with Id 0 compare unequal.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id > 0;
        }

        #endregion

        #region Copy to Estimate Methods

        /// <summary>
        /// Builds an AddPending estimate detail from a shallow copy of the current values and
        /// deep-copies phase and takeoff unit through the same map. The item is copied only when it
        /// is a StandardDBItemEntity. A null item or an item of another type leaves the result's
        /// item unset.
        /// </summary>
        internal EstimateAssemblyItemDetailEntity CopyToEstimateAssemblyItemDetail(IServiceStrategyFactory serviceStrategyFactory,
            IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            EstimateAssemblyItemDetailEntity result = new EstimateAssemblyItemDetailEntity(this.CurrentValues.ShallowCopy(), EntityState.AddPending)
            {
                PhaseInternal = DeepCopy(this.PhaseInternal, map),
                SelectAtTakeoffUnitInternal = DeepCopy(this.SelectAtTakeoffUnitInternal, map)
            };

            StandardDBItemEntity standardDBItem = this.ItemEntityInternal as StandardDBItemEntity;
            if (standardDBItem != null)
                result.ItemEntity = standardDBItem.CopyToEstimateItemEntity(serviceStrategyFactory, map);

            // The result gets the next pseudo id rather than this detail's Id.
            result.Id = Entity.NextPseudoInt32Id;

            return result;
        }

        #endregion
    }
}
