/*
 * Keeps each attachment's parent in step with the collection's parent assembly. Setting a non-null
 * parent pushes it to every current item, inserts give it to the new item, and removes and clears
 * set the affected items' parent to null. When no parent is set, items are added and removed
 * without their parent links being touched.
 */
using System;

namespace DorriVia.Data
{
    /// <summary>
    /// Entity collection for <see cref="AssemblyAttachmentEntity" /> objects.
    /// </summary>
    [EntityCollectionType(typeof (AssemblyAttachmentEntity))]
    public sealed class AssemblyAttachmentEntityCollection : EntityCollection<AssemblyAttachmentEntity>
    {
        private AssemblyEntity parentEntity;


        internal AssemblyEntity ParentEntity
        {
            get { return parentEntity; }
            set
            {
                parentEntity = value;

                // Assigning null stores null but leaves each existing item's parent as it was.
                if (value != null)
                {
                    foreach (AssemblyAttachmentEntity entity in this)
                    {
                        entity.ParentEntity = parentEntity;
                    }
                }
            }
        }


        protected override void InsertItem(int index, AssemblyAttachmentEntity item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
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
                // The item must be detached before the base removal, because this[index] no longer
                // refers to it afterward.
                this[index].ParentEntity = null;
            }

            base.RemoveItem(index);
        }


        protected override void ClearItems()
        {
            if (ParentEntity != null)
            {
                // Items are detached while they can still be enumerated, since the collection is
                // empty after base.ClearItems.
                foreach (AssemblyAttachmentEntity entity in this)
                {
                    entity.ParentEntity = null;
                }
            }

            base.ClearItems();
        }
    }
}
