using System;
using System.Collections.Generic;
using System.Linq;

namespace DorriVia.Data
{
    /// <summary>
    /// Collection of ModelFieldEntity Entity.
    /// </summary>
    [EntityCollectionType(typeof(ModelFieldEntity))]
    public sealed class ModelFieldEntityCollection : EntityCollection<ModelFieldEntity>
    {
        #region Fields

        ModelLineEntity parentEntity;

        #endregion

        #region Properties

        internal ModelLineEntity ParentEntity
        {
            get { return parentEntity; }
            set
            {
                // Assigning null clears only the collection's link, and entities already in it
                // keep their parent. A non-null parent is pushed to every entity, and any
                // Unchanged entity whose parent key changes becomes Modified.
                parentEntity = value;
                if (value != null)
                {
                    foreach (var entity in this)
                    {
                        entity.ParentEntity = parentEntity;
                    }
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Deletes all the entities in the collection.
        /// </summary>
        /// <remarks>
        /// This method is not supported.
        /// </remarks>
        public override void DeleteAll()
        { throw new NotSupportedException(); }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns a deep copy of the entity collection.
        /// </summary>
        /// <param name="map">Dictionary that keeps track of entity mappings - used to avoid circular links</param>
        /// <returns>A deep copy of the entity collection instance</returns>
        internal ModelFieldEntityCollection DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            var copy = new ModelFieldEntityCollection
            {
                IsReadOnlyInternal = IsReadOnlyInternal
            };

            // This query is deferred, so each entity is copied through the shared map only as the
            // loop below enumerates it.
            var entityCopies = from entity in this
                               select Entity.DeepCopy<ModelFieldEntity>(entity, map);

            foreach (var entityCopy in entityCopies)
            {
                // AddIgnoreReadOnly lets the copy accept items even when the read-only flag copied
                // above is set.
                copy.AddIgnoreReadOnly(entityCopy);
            }

            // The parent is assigned after the items are added so that its setter hands the copied
            // parent to every copied entity.
            copy.ParentEntity = Entity.DeepCopy(ParentEntity, map);
            return copy;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Inserts an element into the <see cref="EntityCollection{T}"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The object to insert. The value can be null for reference types.</param>
        protected override void InsertItem(int index, ModelFieldEntity item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // An item inserted into a parented collection takes the collection's parent and loses
            // any parent it had before.
            if (ParentEntity != null)
            {
                item.ParentEntity = ParentEntity;
            }

            base.InsertItem(index, item);
        }

        /// <summary>
        /// Removes the element at the specified index of the <see cref="EntityCollection{T}"/>.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItem(int index)
        {
            if (ParentEntity != null)
            {
                // The item is detached before the base removal, while the index still refers to
                // it.
                this[index].ParentEntity = null;
            }

            base.RemoveItem(index);
        }

        /// <summary>
        /// Removes all elements from the <see cref="EntityCollection{T}"/>.
        /// </summary>
        protected override void ClearItems()
        {
            if (ParentEntity != null)
            {
                // The items are detached before clearing, because afterwards this loop would find
                // nothing.
                foreach (var entity in this)
                {
                    entity.ParentEntity = null;
                }
            }

            base.ClearItems();
        }
        #endregion
    }
}
