using System;
using System.Linq;
using System.Collections.Generic;

namespace Sage.Wpf
	{
	/// <summary>
	/// Provides helpful extension methods for working with collections of
	/// <see cref="BaseViewModel" /> objects.
	/// </summary>
	public static class BaseViewModelExtensions
		{
		/// <summary>
		/// Marks all items in this collection as selected.
		/// </summary>
		/// <param name="collection">The collection whose items are to be selected.</param>
		public static void SelectAllItems( this IEnumerable<BaseViewModel> collection )
			{
			// An empty collection does nothing. A null element throws NullReferenceException when
			// its property is set.
			if (collection == null)
				throw new ArgumentNullException(nameof(collection));

			foreach (BaseViewModel viewModel in collection)
				{
				// Only items whose value actually changes run OnIsSelected. Items already selected
				// are left untouched.
				viewModel.IsSelected = true;
				}
			}

		/// <summary>
		/// Marks all items in this collection as deselected.
		/// </summary>
		/// <param name="collection">The collection whose items are to be deselected.</param>
		public static void DeselectAllItems( this IEnumerable<BaseViewModel> collection )
			{
			if (collection == null)
				throw new ArgumentNullException(nameof(collection));

			foreach (BaseViewModel layout in collection)
				{
				layout.IsSelected = false;
				}
			}

		/// <summary>
		/// Marks all items in this collection as checked.
		/// </summary>
		/// <param name="collection">The collection whose items are to be selected.</param>
		public static void CheckAllItems( this IEnumerable<BaseViewModel> collection )
			{
			if (collection == null)
				throw new ArgumentNullException(nameof(collection));

			foreach (BaseViewModel viewModel in collection)
				{
				viewModel.IsChecked = true;
				}
			}

		/// <summary>
		/// Returns the number of checked items in this collection.
		/// </summary>
		public static int GetNumberCheckedItems(this IEnumerable<BaseViewModel> collection)
			{
			if (collection == null)
				throw new ArgumentNullException(nameof(collection));
			
			// Returns 0 for an empty collection. The sequence is enumerated once per call, so a
			// lazy query is evaluated again each time.
			return collection.Count(x => x.IsChecked);
			}

		/// <summary>
		/// Marks all items in this collection as unchecked.
		/// </summary>
		/// <param name="collection">The collection whose items are to be selected.</param>
		public static void UncheckAllItems( this IEnumerable<BaseViewModel> collection )
			{
			if (collection == null)
				throw new ArgumentNullException(nameof(collection));

			// As with the other bulk helpers, OnIsChecked runs only for items that were checked
			// before.
			foreach (BaseViewModel viewModel in collection)
				{
				viewModel.IsChecked = false;
				}
			}

		/// <summary>
		/// Marks all items in this collection as enabled.
		/// </summary>
		/// <param name="collection">The collection whose items are to be selected.</param>
		public static void EnableAllItems( this IEnumerable<BaseViewModel> collection )
			{
			if (collection == null)
				throw new ArgumentNullException(nameof(collection));

			foreach (BaseViewModel viewModel in collection)
				{
				viewModel.IsEnabled = true;
				}
			}

		/// <summary>
		/// Marks all items in this collection as disabled.
		/// </summary>
		/// <param name="collection">The collection whose items are to be selected.</param>
		public static void DisableAllItems( this IEnumerable<BaseViewModel> collection )
			{
			if (collection == null)
				throw new ArgumentNullException(nameof(collection));

			foreach (BaseViewModel viewModel in collection)
				{
				// Disabling runs OnIsEnabled per changed item, in enumeration order.
				viewModel.IsEnabled = false;
				}
			}
		}
	}
