using System;
using System.Collections.Generic;
using System.Linq;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>Represents a collection of <see cref="AddonBondEntity"/> objects.</summary>
    [EntityCollectionType(typeof(AddonBondEntity))]
    public sealed class AddonBondEntityCollection : EntityCollection<AddonBondEntity>
    {
        private AddonEntity parentEntity;

        internal AddonEntity ParentEntity
        {
            get { return parentEntity; }
            set
            {
                parentEntity = value;
                // Setting the parent to null only drops the collection's link; it does not detach
                // items, which keep their old parent.
                if (value == null)
                    return;
                foreach (var entity in this)
                    entity.ParentEntity = parentEntity;
            }
        }

        internal AddonBondEntityCollection DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            var copy = new AddonBondEntityCollection
            {
                IsReadOnlyInternal = IsReadOnlyInternal
            };

            foreach (var entity in this.Select(entity => Entity.DeepCopy(entity, map)))
                copy.AddIgnoreReadOnly(entity);
            // The parent is set after the items are added, so every copied bond is linked to the
            // copied parent.
            copy.ParentEntity = Entity.DeepCopy(ParentEntity, map);

            return copy;
        }

        /// <summary>
        /// Inserts the specified <paramref name="item"/> into the <see cref="EntityCollection{TEntity}"/>.
        /// </summary>
        /// <param name="index">The index to insert the item at.</param>
        /// <param name="item">The entity to insert.</param>
        /// <exception cref="ArgumentNullException"><paramref name="item"/> is <see langword="null"/>.</exception>
        protected override void InsertItem(int index, AddonBondEntity item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            // Items added before a parent is set get it later through the ParentEntity setter.
            if (ParentEntity != null)
                item.ParentEntity = ParentEntity;
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Removes an entity from the <see cref="EntityCollection{TEntity}"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the entity to remove.</param>
        protected override void RemoveItem(int index)
        {
            // Items are detached only when the collection has a parent, so removing an item from a
            // collection with no parent leaves that item's link as it was.
            if (ParentEntity != null)
                this[index].ParentEntity = null;
            base.RemoveItem(index);
        }

        /// <summary>
        /// Removes all entities from the <see cref="EntityCollection{TEntity}"/>.
        /// </summary>
        protected override void ClearItems()
        {
            if (ParentEntity != null)
            {
                foreach (var entity in this)
                    entity.ParentEntity = null;
            }
            base.ClearItems();
        }
    }
}
