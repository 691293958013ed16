/*
 * Keeps each table detail in the collection pointed at the item table that owns it. Insert sets
 * the parent, and remove and clear null it, only while an owner is assigned. DeleteAll is refused
 * outright.
 */
using System;

namespace DorriVia.Data
{
	[EntityCollectionType(typeof(ItemTableDetailEntity))]
	public sealed class ItemTableDetailEntityCollection : EntityCollection<ItemTableDetailEntity>
	{
		ItemTableEntity parentEntity;

		internal ItemTableEntity ParentEntity
		{
			get
			{
				return parentEntity;
			}
			set
			{
				parentEntity = value;

				// Setting null only clears the field; held items keep the parent they had.
				if (value != null)
					foreach (var e in this)
						e.ParentEntity = parentEntity;
			}
		}

		public override void DeleteAll()
		{
			throw new NotSupportedException();
		}

		#region IList overrides to implement parent functionality

		protected override void InsertItem(int index, ItemTableDetailEntity item)
		{
			if (item == null) throw new ArgumentNullException("item");
			if (ParentEntity != null)
				item.ParentEntity = ParentEntity;
			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			if (ParentEntity != null)
				this[index].ParentEntity = null;
			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			if (ParentEntity != null)
			{
				foreach (ItemTableDetailEntity item in this)
				{
					item.ParentEntity = null;
				}
			}
			base.ClearItems();
		}

		#endregion
	}
}
