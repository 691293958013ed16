/*
 * Represents a select-at-takeoff line of a standard-database assembly and exposes the base item
 * entity as a typed default item. The base class holds the item and its lazy-read state, and this
 * class casts and forwards them. It can also copy itself into a new estimate select-at-takeoff
 * detail that is pending add.
 */
using System;
using System.Collections.Generic;

namespace DorriVia.Data
{
    [EntityCollectionType(typeof(AssemblyDetailEntityCollection))]
    public sealed class StandardDBAssemblySelectAtTakeoffDetailEntity : AssemblySelectAtTakeoffDetailEntity, IEquatable<StandardDBAssemblySelectAtTakeoffDetailEntity>
    {
        /// <summary>
        /// Null options give false, so the default item is not read along with the detail.
        /// </summary>
        internal static bool ShouldReadWithDefaultItemEntity(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(StandardDBAssemblySelectAtTakeoffDetailEntity), typeof(StandardDBItemEntity), "DefaultItemEntity");
        }

        internal StandardDBAssemblySelectAtTakeoffDetailEntity() { }

        internal StandardDBAssemblySelectAtTakeoffDetailEntity(DorriVia.Data.EntityValues.AssemblyDetailValues values, EntityState entityState)
            : base(values, entityState) { }

        public new StandardDBAssemblyEntity ParentEntity
        {
            get { return (StandardDBAssemblyEntity)base.ParentEntity; }
            internal set { base.ParentEntity = value; }
        }

        public StandardDBConnectionInfo ConnectionInfo
        {
            get { return (StandardDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        public StandardDBItemEntity DefaultItemEntity
        {
            // This is a typed view of the base item slot, and the cast fails if that slot holds a
            // different item type.
            get { return (StandardDBItemEntity)ItemEntityInternal; }
            internal set { ItemEntityInternal = value; }
        }

        public bool IsDefaultItemEntityReadPending
        {
            // This reports the base class's lazy-read state unchanged.
            get { return IsItemEntityReadPendingInternal; }
        }

        public bool Equals(StandardDBAssemblySelectAtTakeoffDetailEntity other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Equality needs a compatible connection and the same positive Id; for example, two
            // new details both with Id 0 are unequal.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        internal EstimateAssemblySelectAtTakeoffDetailEntity CopyToEstimateAssemblySelectAtTakeoffDetail(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            // The default item is not set here; the copy starts from shallow-copied values, and
            // only the phase and unit are deep-copied through the map.
            EstimateAssemblySelectAtTakeoffDetailEntity resultEntity = new EstimateAssemblySelectAtTakeoffDetailEntity(CurrentValues.ShallowCopy(), EntityState.AddPending)
            {
                PhaseInternal = Entity.DeepCopy(PhaseInternal, map),
                SelectAtTakeoffUnitInternal = Entity.DeepCopy(SelectAtTakeoffUnitInternal, map),
                Id = NextPseudoInt32Id // New entities have pseudo-Ids
            };

            return resultEntity;
        }
     }
}
