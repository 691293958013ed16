using System;
using System.Collections .Generic;
using System.Linq;
using DorriVia.Data;

namespace DorriVia.Data
{
    /// <summary>
    /// An entity collection of <see cref="FormattedFieldListItemEntity"/> instances.
    /// </summary>
    [EntityCollectionType (typeof(FormattedFieldListItemEntity))]
    internal sealed class FormattedFieldListItemEntityCollection : EntityCollection<FormattedFieldListItemEntity>
    {
        /// <summary>
        /// When null, inserted items keep whatever parent they already have.
        /// </summary>
        private FormattedFieldEntity parentEntity;

        /// <summary>
        /// Gets or sets the parent <see cref="FormattedFieldEntity"/> instance of this collection.
        /// </summary>
        internal FormattedFieldEntity ParentEntity
        {
            get { return parentEntity; }
            set 
            {
                parentEntity = value;

                // Make sure any new entities added to this collection use the correct parent
                if (value != null)
                {
                    // Every existing item follows the new parent; setting null leaves the items
                    // attached to their old parent.
                    foreach (FormattedFieldListItemEntity entity in this)
                    {
                        entity.ParentEntity = parentEntity;
                    }
                }
            }
        }

        /// <summary>
        /// Performs a deep copy of the current <see cref="FormattedFieldListItemEntityCollection"/>.
        /// </summary>
        /// <param name="map">A Dictionary of maps between types and the Entity instances that have
        /// already been deep copied for those types.</param>
        /// <returns>A <see cref="FormattedFieldListItemEntityCollection" /> 
        /// instance containing the deep copy of the current <see cref="FormattedFieldListItemEntityCollection" />.</returns>
        internal FormattedFieldListItemEntityCollection DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            // The read-only flag is copied, and AddIgnoreReadOnly lets the items go into a
            // read-only copy.
            FormattedFieldListItemEntityCollection deepCopy = new FormattedFieldListItemEntityCollection  {IsReadOnlyInternal = IsReadOnlyInternal};

            // Each item is copied through the shared map, so an entity reached twice maps to one
            // copy.
            foreach (FormattedFieldListItemEntity entity in this.Select(entity => DeepCopy(entity, map)))
            {
                deepCopy.AddIgnoreReadOnly(entity);
            }

            // The parent is set after the items are added, so every copied item ends up pointing
            // at the copied parent.
            deepCopy.ParentEntity = DeepCopy(ParentEntity, map);

            return deepCopy;
        }

        /// <summary>
        /// Inserts an item into the collection. 
        /// </summary>
        /// <param name="index">The index at which to insert <paramref name="item" />.</param>
        /// <param name="item">The item to insert.</param>
        /// <exception cref="ArgumentNullException"><paramref name="item" /> is null.</exception>
        protected override void InsertItem(int index, FormattedFieldListItemEntity item)
        {
            // Make sure parents are maintained and references are correct.
            if (item == null)
            {
                // A null item is refused because each item needs a parent entity and a key.
                throw new ArgumentNullException("item");
            }

            if (ParentEntity != null)
            {
                // An inserted item always takes this collection's parent, replacing any earlier
                // one.
                item.ParentEntity = ParentEntity;
            }

            base.InsertItem(index, item);
        }

        /// <summary>
        /// Removes the item at the specified index in the collection.
        /// </summary>
        /// <param name="index">The index of the item to remove.</param>
        protected override void RemoveItem(int index)
        {
            // Make sure the item's parent is set to null, when
            // removing it from the collection, because we don't
            // want to keep it referenced if it's removed. If it
            // gets added back in, it'll be added back in via the above
            // since this is inserted via OnInserted.
            if (ParentEntity != null)
            {
                // The parent is cleared before the base removal runs, while the item can still be
                // read by index; this also sets its key to 0.
                this[index].ParentEntity = null;
            }

            base.RemoveItem(index);
        }

        /// <summary>
        /// Removes all items from the collection.
        /// </summary>
        protected override void ClearItems()
        {
            if (ParentEntity != null)
            {
                // Only collections that have a parent detach their items; items in a parentless
                // collection keep their parent.
                foreach (FormattedFieldListItemEntity entity in this)
                {
                    entity.ParentEntity = null;
                }
            }

            base.ClearItems();
        }
    }
}
