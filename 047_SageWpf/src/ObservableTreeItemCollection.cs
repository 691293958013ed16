using System;
using System.Collections.Generic;

namespace Sage.Wpf
	{
	/// <summary>
	/// Provides an observable wrapper for tree-based items.
	/// </summary>
	/// <typeparam name="T">The base tree item object type (<see cref="BaseTreeItem"/>) used to populate this collection.</typeparam>
	public sealed class ObservableTreeItemCollection<T> : ExtendedObservableCollection<T> where T : BaseTreeItem
		{
		#region Properties

		/// <summary>
		/// Gets the parent for the base tree items in this collection.
		/// </summary>
		public BaseTreeItem Parent { get; }

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ObservableTreeItemCollection{T}" />
		/// class with no parent.
		/// </summary>
		public ObservableTreeItemCollection()
			{
			Parent = null;
			}

		/// <summary>
		/// Initializes a new instance of the <see cref="ObservableTreeItemCollection{T}" />
		/// class with a specified parent.
		/// </summary>
		/// <param name="parent">The parent of the base tree items in the collection.</param>
		public ObservableTreeItemCollection( BaseTreeItem parent )
			{
			// Parent is fixed for the collection's lifetime. Every inserted item is assigned this
			// parent, so a parentless collection gives its items a null Parent.
			Parent = parent;
			}

		/// <summary>
		/// Initializes a new instance of the <see cref="ObservableTreeItemCollection{T}" />
		/// class with an existing collection of base tree item objects (<see cref="T"/>).
		/// </summary>
		/// <param name="items">An enumerable collection of base tree items (<see cref="T"/>) to populate this collection.</param>
		public ObservableTreeItemCollection( IEnumerable<T> items )
			{
			if (items == null)
				{ throw new ArgumentNullException(nameof(items)); }

			// This constructor itself assigns no Parent or Index to the given items.
			Parent = null;
			foreach (T child in items)
				{
				Items.Add(child);
				}
			}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Overrides the <see cref="ExtendedObservableCollection{T}.OnInsertItem" /> method.
		/// </summary>
		/// <param name="item">The item being inserted into the collection.</param>
		protected override void OnInsertItem( T item )
			{
			// The base insert must run first so that Count already includes the new item. The
			// first item then gets Index 0 and the third gets 2.
			base.OnInsertItem(item);
			if (item != null)
				{
				item.Parent = Parent;
				item.Index = Count - 1;
				}
			}

		/// <summary>
		/// Overrides the <see cref="ExtendedObservableCollection{T}.OnRemoveItem" /> method.
		/// </summary>
		/// <param name="item">The item being removed from the collection.</param>
		protected override void OnRemoveItem( T item )
			{
			base.OnRemoveItem(item);
			RenumberItems();
			if (item != null)
				{
				// A removed item is detached: Parent becomes null and Index goes back to 0.
				item.Parent = null;
				item.Index = 0;
				}
			}

		/// <summary>
		/// Overrides the <see cref="ExtendedObservableCollection{T}.OnMoveItem" /> method.
		/// </summary>
		/// <param name="item">The item being moved to a new place in the collection.</param>
		/// <param name="oldIndex">The item's original index in the collection.</param>
		/// <param name="newIndex">The item's new index in the collection.</param>
		protected override void OnMoveItem( T item, int oldIndex, int newIndex)
			{
			base.OnMoveItem(item, oldIndex, newIndex);
			// The moved item and those it passed get their new positions.
			RenumberItems();
			}

		private void RenumberItems()
			{
			for (int i = 0; i < Count; i++)
				{
				if (Items[i] != null)
					{ Items[i].Index = i; }
				}
			}

		#endregion
		}
	}
