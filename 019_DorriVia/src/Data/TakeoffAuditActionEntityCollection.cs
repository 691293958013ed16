using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

#pragma warning disable 1591 // Disable missing XML comment warnings for this auto-generated file.

namespace DorriVia.Data
{
	/// <summary>
	/// A collection class that supports a collection of <see cref="TakeoffAuditActionEntity"/> objects.
	/// </summary>
	[EntityCollectionType(typeof(TakeoffAuditActionEntity))]
	internal sealed class TakeoffAuditActionEntityCollection : EntityCollection<TakeoffAuditActionEntity>
	{
		private TakeoffAuditEntity parentEntity;

		/// <summary>
		/// Gets or sets the parent entity for the collection.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Generated code cannot change.")]
		internal TakeoffAuditEntity ParentEntity
		{
			get { return this.parentEntity; }
			set
			{
				// The field is stored before the loop so each child receives the new parent.
				// Setting null does not detach existing children; they keep the previous parent.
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
		/// <param name="item">A <see cref="TakeoffAuditActionEntity"/>
		/// value.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Generated code cannot change.")]
		protected override void InsertItem(int index, TakeoffAuditActionEntity item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (this.ParentEntity != null)
			{
				// With no parent set, the inserted item keeps whatever parent it already had.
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
				// The item is detached before the base removal, while the index still refers to
				// it.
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
				// Children are detached before the base clears the list, since afterwards they can
				// no longer be reached.
				foreach (TakeoffAuditActionEntity item in this)
				{
					item.ParentEntity = null;
				}
			}

			base.ClearItems();
		}
	}
}
