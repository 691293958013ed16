using System;
using System.Collections.Generic;

namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="CityCostIndexDetailEntity"/> objects that keeps each item's parent set to the
    /// collection's parent.
    /// </summary>
    [EntityCollectionType(typeof(CityCostIndexDetailEntity))]
    public sealed class CityCostIndexDetailEntityCollection : EntityCollection<CityCostIndexDetailEntity>
    {
        private CityCostIndexEntity parentEntity;

        internal CityCostIndexEntity ParentEntity
        {
            get { return parentEntity; }
            set
            {
                parentEntity = value;
                if (value != null)
                {
                    foreach (CityCostIndexDetailEntity entity in this)
                    {
                        entity.ParentEntity = value;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the collection and its items through the shared copy map; the copy keeps the
        /// read-only flag, and its parent is the copy of this collection's parent.
        /// </summary>
        internal CityCostIndexDetailEntityCollection DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            var deepCopy = new CityCostIndexDetailEntityCollection { IsReadOnlyInternal = IsReadOnlyInternal };
            foreach (CityCostIndexDetailEntity entity in this)
            {
                deepCopy.AddIgnoreReadOnly(DeepCopy(entity, map));
            }
            deepCopy.ParentEntity = DeepCopy(ParentEntity, map);
            return deepCopy;
        }

        protected override void InsertItem(int index, CityCostIndexDetailEntity item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (ParentEntity != null)
            {
                item.ParentEntity = ParentEntity;
            }

            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            if (ParentEntity != null)
            {
                this[index].ParentEntity = null;
            }

            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            if (ParentEntity != null)
            {
                foreach (CityCostIndexDetailEntity entity in this)
                {
                    entity.ParentEntity = null;
                }
            }

            base.ClearItems();
        }
    }
}
