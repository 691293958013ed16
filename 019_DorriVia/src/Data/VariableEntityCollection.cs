using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

#pragma warning disable 1591 // Disable missing XML comment warnings for this auto-generated file.

namespace DorriVia.Data
{
	/// <summary>
	/// A collection class that supports a collection of <see cref="VariableEntity"/> objects.
	/// </summary>
	[EntityCollectionType(typeof(VariableEntity))]
	public sealed class VariableEntityCollection : EntityCollection<VariableEntity>
	{
		private StandardDBAssemblyEntity parentEntity;

		/// <summary>
		/// Gets or sets the parent entity for the collection.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Generated code cannot change.")]
		internal StandardDBAssemblyEntity ParentEntity
		{
			get { return this.parentEntity; }
			set
			{
				// The parent is set before the loop so children receive the new assembly. Unlike
				// insert and remove, this runs even when the collection is read-only, and null
				// leaves children attached.
				this.parentEntity = value;

				if (value != null)
				{
					foreach (var childEntity in this)
					{
						childEntity.Assembly = this.ParentEntity;
					}
				}
			}
		}

		/// <summary>
		/// Inserts the specific item at the given index.
		/// </summary>
		/// <param name="index">The zero based index where the value should be inserted.</param>
		/// <param name="item">A <see cref="VariableEntity"/>
		/// value.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Generated code cannot change.")]
		protected override void InsertItem(int index, VariableEntity item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			// While the collection is read-only, an inserted item keeps its current Assembly.
			if (!this.IsReadOnlyInternal && this.ParentEntity != null)
			{
				item.Assembly = this.ParentEntity;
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
			if (!this.IsReadOnlyInternal && this.ParentEntity != null)
			{
				// The item is detached before base.RemoveItem shifts the list. In read-only state
				// the Assembly link is left in place.
				this[index].Assembly = null;
			}

			base.RemoveItem(index);
		}

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Generated code cannot change.")]
		protected override void ClearItems()
		{
			if (!this.IsReadOnlyInternal && this.ParentEntity != null)
			{
				// The Assembly links are reset before the base clears the list. Once the list is
				// empty, the items can no longer be reached to detach them.
				foreach (VariableEntity item in this)
				{
					item.Assembly = null;
				}
			}

			base.ClearItems();
		}
	}
}
