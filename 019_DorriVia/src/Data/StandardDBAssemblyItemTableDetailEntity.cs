/*
 * Represents one item-table line of a standard-database assembly and loads its item table lazily
 * by name. ItemTableName in CurrentValues is the stored key, and the cached itemTable field is the
 * loaded entity. The ItemTable getter fills the field on first use, and the setter,
 * SerializeToCurrentValues and ItemTableNameInternal keep the key and the entity in step. It can
 * also copy itself into a new estimate detail that is pending add.
 */
using System;
using System.Collections.Generic;

namespace DorriVia.Data
{
    [EntityCollectionType(typeof(AssemblyDetailEntityCollection))]
    public sealed class StandardDBAssemblyItemTableDetailEntity : AssemblyItemTableDetailEntity, IEquatable<StandardDBAssemblyItemTableDetailEntity>
    {
        /// <summary>
        /// The loaded item table, or null until it is read or assigned; while it is set, its name
        /// key wins over the stored name.
        /// </summary>
        private ItemTableEntity itemTable;

        /// <summary>
        /// With null options this is false, so nothing is read along with the detail.
        /// </summary>
        internal static bool ShouldReadWithItemTable(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(StandardDBAssemblyItemTableDetailEntity), typeof(ItemTableEntity), "ItemTable");
        }

        internal StandardDBAssemblyItemTableDetailEntity() { }

        internal StandardDBAssemblyItemTableDetailEntity(DorriVia.Data.EntityValues.AssemblyDetailValues values, EntityState entityState)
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

        /* There is no calculation for amounts on AssemblyItemTableDetail so the following
         * properties and methods do not appear in this class
         *
         *  - Quantity
         *  - CalculateAmounts()
         */

        public new ItemTableEntity ItemTable
        {
            get
            {
                itemTable = Entity.CheckEntityDeleted(itemTable);

                // The read runs only when a name is stored, nothing is cached and lazy reading is
                // on, using a new service bound to this entity's connection.
                if (IsItemTableReadPending)
                {
                    StandardDBService service = new StandardDBService(ConnectionInfo);
                    // This assigns through the setter rather than the field, so
                    // CurrentValues.ItemTableName is rewritten from the loaded entity's key.
                    ItemTable = service.ReadItemTable(CurrentValues.ItemTableName);
                }

                return itemTable;
            }
            internal set
            {
                // The field and CurrentValues.ItemTableName are updated together, with the key
                // taken from the new entity.
                SetPropertyValue("ItemTable", ref itemTable, value, ref CurrentValues.ItemTableName, () => { return OriginalValues.ItemTableName; }, ItemTableEntity.GetNameKey(value));
            }
        }

        public bool IsItemTableReadPending
        {
            // For example, with name "A", no cached entity and lazy reading on, this is true;
            // after the getter loads the entity it is false.
            get { return !string.IsNullOrEmpty(ItemTableName) && itemTable == null && IsLazyReadingEnabled; }
        }

        internal override string ItemTableNameInternal
        {
            get
            {
                // The base name is refreshed from the cached entity first, so a replaced entity's
                // key is what callers see.
                if (itemTable != null)
                {
                    base.ItemTableNameInternal = ItemTableEntity.GetNameKey(itemTable);
                }

                return base.ItemTableNameInternal;
            }
            set { base.ItemTableNameInternal = value; }
        }

        public bool Equals(StandardDBAssemblyItemTableDetailEntity other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Ids must also be positive, so two different instances that both have Id 0 are not
            // equal.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        internal EstimateAssemblyItemTableDetailEntity CopyToEstimateAssemblyItemTableDetail(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            // Only the phase and unit are deep-copied through the shared map; the item table
            // travels as the name inside the shallow-copied values.
            EstimateAssemblyItemTableDetailEntity resultEntity = new EstimateAssemblyItemTableDetailEntity(CurrentValues.ShallowCopy(), EntityState.AddPending)
            {
                PhaseInternal = Entity.DeepCopy(PhaseInternal, map),
                SelectAtTakeoffUnitInternal = Entity.DeepCopy(SelectAtTakeoffUnitInternal, map),
                Id = NextPseudoInt32Id // New entities have pseudo-Ids
            };

            return resultEntity;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            base.VisitRelatedEntities(visitor);
            // A visitor can swap the related item table, and it goes through the setter so the
            // stored name follows.
            visitor.VisitEntity<ItemTableEntity>(itemTable, (ItemTableEntity e) => { ItemTable = e; });
        }

        internal override void SerializeToCurrentValues()
        {
            // Reassigning the cached entity to itself writes its key back into CurrentValues
            // before it is saved.
            Entity.ExecuteIfNotNull(itemTable, () => { ItemTable = itemTable; });
        }
    }
}
