using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

#pragma warning disable 1591 // Disable missing XML comment warnings for this auto-generated file.

namespace DorriVia.Data
{
	/// <summary>
	/// A collection class that supports a collection of <see cref="TakeoffAuditDimensionEntity"/> objects.
	/// </summary>
	[EntityCollectionType(typeof(TakeoffAuditDimensionEntity))]
	internal sealed class TakeoffAuditDimensionEntityCollection : EntityCollection<TakeoffAuditDimensionEntity>
	{
		private TakeoffAuditActionEntity parentEntity;

		/// <summary>
		/// Gets or sets the parent entity for the collection.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Generated code cannot change.")]
		internal TakeoffAuditActionEntity ParentEntity
		{
			get { return this.parentEntity; }
			set
			{
				// The field is assigned first so the loop hands out the new parent. Assigning null
				// leaves every existing child pointing at the old parent.
				this.parentEntity = value;

				if (value != null)
				{
					foreach (var childEntity in this)
					{
						childEntity.ParentEntity = this.parentEntity;
					}
				}
			}
		}

		/// <summary>
		/// Inserts the specific item at the given index.
		/// </summary>
		/// <param name="index">The zero based index where the value should be inserted.</param>
		/// <param name="item">A <see cref="TakeoffAuditDimensionEntity"/>
		/// value.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Generated code cannot change.")]
		protected override void InsertItem(int index, TakeoffAuditDimensionEntity item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (this.ParentEntity != null)
			{
				// Items are only re-parented while the collection has a parent. Otherwise the
				// inserted item's own parent is left as is.
				item.ParentEntity = this.ParentEntity;
			}

			base.InsertItem(index, item);
		}

		/// <summary>
		/// Removes the item from the collection
		/// </summary>
		/// <param name="index">The zero based index of the value to remove</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Generated code cannot change.")]
		protected override void RemoveItem(int index)
		{
			if (this.ParentEntity != null)
			{
				// This reads the item at the index before base.RemoveItem shifts the list, so the
				// detached item is the one being removed.
				this[index].ParentEntity = null;
			}

			base.RemoveItem(index);
		}

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Generated code cannot change.")]
		protected override void ClearItems()
		{
			if (this.ParentEntity != null)
			{
				// The loop must run before base.ClearItems, because the items are gone afterwards
				// and would keep their parent link.
				foreach (TakeoffAuditDimensionEntity item in this)
				{
					item.ParentEntity = null;
				}
			}

			base.ClearItems();
		}
	}
}
