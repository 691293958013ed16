using System;
using System.Collections.Generic;
using System.Linq;

namespace DorriVia.Data
{
    /// <summary>
    /// Collection of ModelFormulaEntity Entity.
    /// </summary>
    [EntityCollectionType(typeof(ModelFormulaEntity))]
    internal sealed class ModelFormulaEntityCollection : EntityCollection<ModelFormulaEntity>
    {
        #region Fields

        ModelEntity parentEntity;

        #endregion

        #region Properties

        internal ModelEntity ParentEntity
        {
            get { return parentEntity; }
            set
            {
                // A null value unlinks only the collection, and entities already held keep their
                // parent. A non-null value is assigned to every entity, and any Unchanged entity
                // whose parent key changes becomes Modified.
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
        internal ModelFormulaEntityCollection DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            var copy = new ModelFormulaEntityCollection
            {
                IsReadOnlyInternal = IsReadOnlyInternal
            };

            // This query is deferred, so each entity is copied through the shared map only as the
            // loop below enumerates it.
            var entityCopies = from entity in this
                               select Entity.DeepCopy<ModelFormulaEntity>(entity, map);

            foreach (var entityCopy in entityCopies)
            {
                // AddIgnoreReadOnly lets items be added even when the copied read-only flag is
                // set.
                copy.AddIgnoreReadOnly(entityCopy);
            }

            // The parent is set last so that its setter reassigns the copied parent to all the
            // copied entities.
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
        protected override void InsertItem(int index, ModelFormulaEntity item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // Inserted items adopt the collection's parent and replace any parent they already
            // had.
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
                // The item is unlinked before the base removal, while the index still points at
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
                // The items are unlinked first, because once the base clears the list this loop
                // would see no items.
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
