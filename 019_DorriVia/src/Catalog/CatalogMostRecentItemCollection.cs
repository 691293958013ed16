using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace DorriVia.Catalog
{
	/// <summary>
	/// Represents a collection of items that is searchable by <see cref="CatalogMostRecentItem"/>.
	/// </summary>
	[Serializable,
	XmlRoot("SqlCatalogMostRecentItemCollection", Namespace = "")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class CatalogMostRecentItemCollection : Collection<CatalogMostRecentItem>
	{
		/// <summary>
		/// Creates a new instance of the <see cref="CatalogMostRecentItemCollection"/>class.
		/// </summary>
		public CatalogMostRecentItemCollection()
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="CatalogMostRecentItemCollection"/>class.
		/// </summary>
		/// <param name="items">
		/// The sequence whose elements are copied to the collection.
		/// </param>
		public CatalogMostRecentItemCollection(IEnumerable<CatalogMostRecentItem> items)
		{
			AddRange(items);
		}

		/// <summary>
		/// Adds the elements of the specified sequence to the end of the <see cref="CatalogMostRecentItemCollection"/>.
		/// </summary>
		/// <param name="items">
		/// The sequence whose elements should be added to the end of the <see cref="CatalogMostRecentItemCollection"/>.
		/// </param>
		public void AddRange(IEnumerable<CatalogMostRecentItem> items)
		{
			// A null sequence is a no-op rather than an error, so the constructor also accepts
			// null.
			if (items == null)
				return;

			// Adding a collection to itself while enumerating it would invalidate the enumerator.
			// Copying into a list first makes this safe, for example 3 items become 6.
			if (ReferenceEquals(this, items))
			{
				var itemList = new List<CatalogMostRecentItem>(items);
				AddRange(itemList);
				return;
			}

			// Null elements are skipped, so GetMostRecentItem can dereference every element
			// without a null check.
			foreach (var item in items.Where(item => item != null))
			{
				Add(item);
			}
		}

		/// <summary>
		/// Get the most recent item by its id
		/// </summary>
		/// <param name="id">
		/// Id of the most recent item to get
		/// </param>
		/// <returns>
		/// The most recent item with the specified id.
		/// </returns>
		public CatalogMostRecentItem GetMostRecentItem(Guid id)
		{
			// When Ids are duplicated, only the first match is returned. Returns null when none
			// matches.
			return this.FirstOrDefault(x => x.Id == id);
		}

		/// <summary>
		/// Set the item with the specified id to the specified Global Row Identifier
		/// </summary>
		/// <param name="id">
		/// id of the most recent item to set
		/// </param>
		/// <param name="globalRowIdentifier">
		/// Global Row Identifier
		/// </param>
		public void SetMostRecentItem(Guid id, Guid globalRowIdentifier)
		{
			// Acts as an upsert: it updates the existing entry for this id or appends a new one.
			// This is why repeated calls never add duplicates.
			CatalogMostRecentItem mostRecentItem = GetMostRecentItem(id);
			if (mostRecentItem == null)
			{
				mostRecentItem = new CatalogMostRecentItem
					{
						Id = id
					};
				Add(mostRecentItem);
			}
			// This reassignment is redundant for a found item, since it already has this id.
			mostRecentItem.Id = id;
			mostRecentItem.GlobalRowIdentifier = globalRowIdentifier;
		}
	}
}
