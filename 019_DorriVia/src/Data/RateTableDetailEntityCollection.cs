/*
 * Keeps each item's ParentEntity pointing at the rate table that owns the collection. Items take
 * the owner when they are inserted or when the owner is assigned, and they lose it when removed or
 * cleared. Both happen only while the collection has a non-null owner.
 */
using System;

namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="RateTableDetailEntity"/> objects that keeps each item's ParentEntity set to
    /// the collection's ParentEntity.
    /// </summary>
    [EntityCollectionType(typeof(RateTableDetailEntity))]
    public sealed class RateTableDetailEntityCollection : EntityCollection<RateTableDetailEntity>
    {
        private RateTableEntity parentEntity;

        internal RateTableEntity ParentEntity
        {
            get { return parentEntity; }
            set
            {
                parentEntity = value;
                // Assigning null stores null but leaves current items pointing at the old owner.
                // Only a non-null owner is pushed down to every item.
                if (value != null)
                {
                    foreach (RateTableDetailEntity entity in this)
                    {
                        entity.ParentEntity = value;
                    }
                }
            }
        }

        protected override void InsertItem(int index, RateTableDetailEntity item)
        {
            if (item == null)
            {
                // Null items are refused, so every stored item can be given a parent.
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
                // The item is read before base.RemoveItem runs, since afterwards this index refers
                // to another item or lies past the end.
                this[index].ParentEntity = null;
            }

            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            if (ParentEntity != null)
            {
                foreach (RateTableDetailEntity entity in this)
                {
                    entity.ParentEntity = null;
                }
            }

            base.ClearItems();
        }
    }
}
