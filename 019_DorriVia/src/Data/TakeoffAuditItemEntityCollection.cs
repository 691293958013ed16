using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

#pragma warning disable 1591 // Disable missing XML comment warnings for this auto-generated file.

namespace DorriVia.Data
{
	/// <summary>
	/// A collection class that supports a collection of <see cref="TakeoffAuditItemEntity"/> objects.
	/// </summary>
	[EntityCollectionType(typeof(TakeoffAuditItemEntity))]
	internal sealed class TakeoffAuditItemEntityCollection : EntityCollection<TakeoffAuditItemEntity>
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
				// The parent is stored before the loop so children pick up the new value. Passing
				// null does not clear the links already held by children.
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
		/// <param name="item">A <see cref="TakeoffAuditItemEntity"/>
		/// value.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Generated code cannot change.")]
		protected override void InsertItem(int index, TakeoffAuditItemEntity item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (this.ParentEntity != null)
			{
				// An item inserted while the collection has no parent keeps its existing parent
				// link.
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
				// Detaching happens before base.RemoveItem, because after removal this index
				// points at the next item or is out of range.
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
				// Children are detached before the base empties the list. Once cleared, they
				// cannot be enumerated to reset their parent.
				foreach (TakeoffAuditItemEntity item in this)
				{
					item.ParentEntity = null;
				}
			}

			base.ClearItems();
		}
	}
}
