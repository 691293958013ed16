/*
 * Keeps the RateTable of each column heading equal to the RateTable that owns the collection.
 * Setting RateTable pushes it onto every heading. An insert stamps the new heading, and a removal
 * or clear sets the heading's RateTable to null before the base call. None of this happens while
 * the collection's RateTable is null, and null headings are rejected.
 */
using System;

namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="RateTableColumnHeadingEntity"/> objects that keeps each item's RateTable set to
    /// the collection's RateTable.
    /// </summary>
    [EntityCollectionType(typeof(RateTableColumnHeadingEntity))]
    public sealed class RateTableColumnHeadingEntityCollection : EntityCollection<RateTableColumnHeadingEntity>
    {
        private RateTableEntity parentEntity;

        internal RateTableEntity RateTable
        {
            get { return parentEntity; }
            set
            {
                // Assigning null stores null but leaves each heading's RateTable unchanged.
                parentEntity = value;
                if (value != null)
                {
                    foreach (RateTableColumnHeadingEntity entity in this)
                    {
                        entity.RateTable = value;
                    }
                }
            }
        }

        protected override void InsertItem(int index, RateTableColumnHeadingEntity item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // Without a RateTable, an inserted heading keeps its own.
            if (RateTable != null)
            {
                item.RateTable = RateTable;
            }

            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            if (RateTable != null)
            {
                // The heading is detached while it is still at index, before the base removes it.
                this[index].RateTable = null;
            }

            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            if (RateTable != null)
            {
                // Each heading is detached before the base clears the list.
                foreach (RateTableColumnHeadingEntity entity in this)
                {
                    entity.RateTable = null;
                }
            }

            base.ClearItems();
        }
    }
}
