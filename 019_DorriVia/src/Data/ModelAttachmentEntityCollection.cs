using System;
using System.Collections .Generic;
using System.Linq;
using DorriVia.Data;

namespace DorriVia.Data
{
    /// <summary>
    /// An entity collection of <see cref="ModelAttachmentEntity"/> instances.
    /// </summary>
    [EntityCollectionType (typeof(ModelAttachmentEntity))]
    public sealed class ModelAttachmentEntityCollection : EntityCollection<ModelAttachmentEntity>
    {
        private ModelEntity parentEntity;

        /// <summary>
        /// Gets or sets the parent <see cref="ModelEntity"/> instance of this collection.
        /// </summary>
        internal ModelEntity ParentEntity
        {
            get { return parentEntity; }
            set 
            {
                parentEntity = value;

                // Make sure any new entities added to this collection use the correct parent
                if (value != null)
                {
                    // Every existing attachment follows the new parent; setting null leaves the
                    // attachments attached to their old parent.
                    foreach (ModelAttachmentEntity entity in this)
                    {
                        entity.ParentEntity = parentEntity;
                    }
                }
            }
        }

        /// <summary>
        /// Performs a deep copy of the current <see cref="ModelAttachmentEntityCollection"/>.
        /// </summary>
        /// <param name="map">A Dictionary of maps between types and the Entity instances that have
        /// already been deep copied for those types.</param>
        /// <returns>A <see cref="ModelAttachmentEntityCollection" /> 
        /// instance containing the deep copy of the current <see cref="ModelAttachmentEntityCollection" />.</returns>
        internal ModelAttachmentEntityCollection DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            // The read-only flag is copied, and AddIgnoreReadOnly lets the items go into a
            // read-only copy.
            ModelAttachmentEntityCollection deepCopy = new ModelAttachmentEntityCollection {IsReadOnlyInternal = IsReadOnlyInternal};

            // Attachment copies leave their parent unset, so it is supplied by the ParentEntity
            // assignment below.
            foreach (ModelAttachmentEntity entity in this.Select(entity => DeepCopy(entity, map)))
            {
                deepCopy.AddIgnoreReadOnly(entity);
            }

            // Assigning the copied parent makes each copied attachment take that parent and its
            // key.
            deepCopy.ParentEntity = DeepCopy(ParentEntity, map);

            return deepCopy;
        }

        /// <summary>
        /// Inserts an item into the collection. 
        /// </summary>
        /// <param name="index">The index at which to insert <paramref name="item" />.</param>
        /// <param name="item">The item to insert.</param>
        /// <exception cref="ArgumentNullException"><paramref name="item" /> is null.</exception>
        protected override void InsertItem(int index, ModelAttachmentEntity item)
        {
            // Make sure parents are maintained and references are correct.
            if (item == null)
            {
                // A null item is refused because each attachment needs a parent.
                throw new ArgumentNullException("item");
            }

            if (ParentEntity != null)
            {
                // An inserted attachment always takes this collection's parent, replacing any
                // earlier one.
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
                // read by index; this also sets ModelId to 0.
                this[index].ParentEntity = null;
            }

            base.RemoveItem(index);
        }

        /// <summary>
        /// Removes all items from the collection.
        /// </summary>
        protected override void ClearItems()
        {
            // The parent check is made for each item, but the result is the same: items are
            // detached only when the collection has a parent.
            foreach (ModelAttachmentEntity attachmentEntity in this)
            {
                if (ParentEntity != null)
                {
                    attachmentEntity.ParentEntity = null;
                }
            }

            base.ClearItems();
        }
    }
}
