using System;
using System.Collections.Generic;

namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="CrewDetailEntity"/> objects that keeps each item's parent set to the
    /// collection's parent.
    /// </summary>
    [EntityCollectionType(typeof(CrewDetailEntity))]
    public sealed class CrewDetailEntityCollection : EntityCollection<CrewDetailEntity>
    {
        private CrewEntity parentEntity;

        internal CrewEntity ParentEntity
        {
            get { return parentEntity; }
            set
            {
                parentEntity = value;
                if (value != null)
                {
                    foreach (CrewDetailEntity entity in this)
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
        internal CrewDetailEntityCollection DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            var deepCopy = new CrewDetailEntityCollection { IsReadOnlyInternal = IsReadOnlyInternal };
            foreach (CrewDetailEntity entity in this)
            {
                deepCopy.AddIgnoreReadOnly(DeepCopy(entity, map));
            }
            deepCopy.ParentEntity = DeepCopy(ParentEntity, map);
            return deepCopy;
        }

        protected override void InsertItem(int index, CrewDetailEntity item)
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
                foreach (CrewDetailEntity entity in this)
                {
                    entity.ParentEntity = null;
                }
            }

            base.ClearItems();
        }
    }
}
