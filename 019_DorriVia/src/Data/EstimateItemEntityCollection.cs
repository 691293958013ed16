/*
 * Ties each estimate item in the collection to the assembly detail that owns the collection.
 * Assigning an owner pushes it into every held item. Insert sets the parent on the new item, and
 * remove and clear null it before the base list changes, but only while an owner is set.
 */
using System;

namespace DorriVia.Data
{
	[EntityCollectionType(typeof(EstimateItemEntity))]
	public sealed class EstimateItemEntityCollection : EntityCollection<EstimateItemEntity>
	{
		AssemblyDetailEntity parentEntity;

		internal AssemblyDetailEntity ParentEntity
		{
			get
			{
				return parentEntity;
			}
			set
			{
				parentEntity = value;
				if (value != null)
				{
					// The assembly comes from the detail's own parent; if that parent is not an
					// EstimateAssemblyEntity, every item's Assembly becomes null.
					var parentAssembly = value.ParentEntity as EstimateAssemblyEntity;
					foreach (var e in this)
					{
						e.ParentEntity = value;
						e.Assembly = parentAssembly;
					}
				}
			}
		}

		protected override void InsertItem(int index, EstimateItemEntity item) 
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
				foreach (EstimateItemEntity item in this)
				{
					item.ParentEntity = null;
				}
			}
			base.ClearItems();
		}
	}
}
