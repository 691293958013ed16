/*
 * Keeps the Company of each PersonEntity equal to the Company that owns the collection. Setting
 * Company pushes it onto every member. Inserting a person stamps it, and removing or clearing sets
 * the member's Company to null first. All of this happens only while the collection has a Company,
 * and null items are rejected.
 */
using System;

namespace DorriVia.Data
{
    /// <summary>
    /// A collection of <see cref="PersonEntity"/> objects that keeps each item's Company set to
    /// the collection's Company.
    /// </summary>
    [EntityCollectionType(typeof(PersonEntity))]
    public sealed class PersonEntityCollection : EntityCollection<PersonEntity>
    {
        private CompanyEntity parentEntity;

        internal CompanyEntity Company
        {
            get { return parentEntity; }
            set
            {
                // Assigning null stores null but leaves each member's Company as it is.
                parentEntity = value;
                if (value != null)
                {
                    foreach (PersonEntity entity in this)
                    {
                        entity.Company = value;
                    }
                }
            }
        }

        protected override void InsertItem(int index, PersonEntity item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // Without a Company, inserted persons keep their own.
            if (Company != null)
            {
                item.Company = Company;
            }

            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            if (Company != null)
            {
                // The person is detached while it is still at index, before the base removes it.
                this[index].Company = null;
            }

            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            if (Company != null)
            {
                // Each member is detached before the base empties the list.
                foreach (PersonEntity entity in this)
                {
                    entity.Company = null;
                }
            }

            base.ClearItems();
        }
    }
}
