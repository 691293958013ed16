namespace DorriVia.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Class that contains a collection of AssemblyDetailEntities.
    /// </summary>
    [EntityCollectionType(typeof(AssemblyDetailEntity))]
    public sealed class AssemblyDetailEntityCollection : EntityCollection<AssemblyDetailEntity>
    {
        private AssemblyEntity parentEntity;

        internal AssemblyDetailEntityCollection()
        {
        }

        internal AssemblyEntity ParentEntity
        {
            get
            {
                return this.parentEntity;
            }

            // Assigning null leaves the existing items' parents untouched. Only a non-null
            // assembly is pushed down to every item.
            set
            {
                this.parentEntity = value;
                if (value != null)
                {
                    foreach (AssemblyDetailEntity item in this)
                    {
                        item.ParentEntity = this.parentEntity;
                    }
                }
            }
        }

        internal AssemblyDetailEntityCollection DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            var ret = new AssemblyDetailEntityCollection
            {
                IsReadOnlyInternal = this.IsReadOnlyInternal
            };

            // Items are copied first and the parent last, so the ParentEntity setter reattaches
            // every copied item to the copied assembly. AddIgnoreReadOnly lets a read-only copy be
            // filled.
            foreach (AssemblyDetailEntity item in this.Select(entity => Entity.DeepCopy(entity, map)))
            {
                ret.AddIgnoreReadOnly(item);
            }

            ret.ParentEntity = Entity.DeepCopy(this.ParentEntity, map);
            return ret;
        }

        /// <summary>
        /// Inserts an element into the collection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The object to insert.</param>
        /// <exception cref="System.ArgumentNullException">item is null.</exception>
        protected override void InsertItem(int index, AssemblyDetailEntity item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // An inserted line takes the collection's assembly. If the collection has no assembly,
            // the line keeps whatever parent it had.
            if (this.ParentEntity != null)
            {
                item.ParentEntity = this.ParentEntity;
            }

            base.InsertItem(index, item);
        }

        /// <summary>
        /// Removes the element at the specified index of the collection.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItem(int index)
        {
            // The line is detached before removal, but only when the collection has an assembly.
            // Otherwise its parent is left as it was.
            if (this.ParentEntity != null)
            {
                this[index].ParentEntity = null;
            }

            base.RemoveItem(index);
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        protected override void ClearItems()
        {
            // Parents are cleared item by item before the base call empties the list, while the
            // items are still reachable.
            if (this.ParentEntity != null)
            {
                foreach (AssemblyDetailEntity item in this)
                {
                    item.ParentEntity = null;
                }
            }

            base.ClearItems();
        }
    }
}
