using System;

namespace DorriVia.Data
{
	/// <summary>
	/// Collection class for zero or more <see cref="ExternalReportDBUserReadAccessEntity"/>
	/// instances.
	/// </summary>
	[EntityCollectionType(typeof(ExternalReportDBUserReadAccessEntity))]
	public sealed class ExternalReportDBUserReadAccessEntityCollection : EntityCollection<ExternalReportDBUserReadAccessEntity>
	{
		#region Internal Properties

		ExternalReportDBConfigurationEntity parentEntity;
		internal ExternalReportDBConfigurationEntity ParentEntity
		{
			get { return parentEntity; }
			set
			{
				// Setting the parent to null keeps the items' own parents; only a non-null parent
				// is pushed down to every item.
				parentEntity = value;
				if (value != null)
					foreach (var entity in this)
						entity.ParentEntity = parentEntity;
			}
		}

		#endregion Internal Properties

		#region Public Methods

		/// <summary>
		/// Not implemented.
		/// </summary>
		/// <exception cref="NotSupportedException">Always</exception>
		public override void DeleteAll()
		{
			throw new NotSupportedException();
		}

		#endregion Public Methods

		#region Protected Methods

		/// <summary>
		/// Inserts an item into this collection at the specified index.
		/// </summary>
		/// <param name="index">Zero-based index at which item should be inserted.</param>
		/// <param name="item">Item to insert.</param>
		protected override void InsertItem(int index, ExternalReportDBUserReadAccessEntity item)
		{
			// Items are rejected when null because each one is dereferenced to set its parent.
			if (item == null)
				throw new ArgumentNullException("item");

			// Each new item takes the owning configuration as its parent, so its key changes to
			// match.
			if (ParentEntity != null)
				item.ParentEntity = ParentEntity;

			base.InsertItem(index, item);
		}

		/// <summary>
		/// Removes the item at the specified index of this collection.
		/// </summary>
		/// <param name="index">Zero-based index of item to be removed.</param>
		protected override void RemoveItem(int index)
		{
			// The item is detached before removal while it can still be found by index.
			if (ParentEntity != null)
				base[index].ParentEntity = null;

			base.RemoveItem(index);
		}

		/// <summary>
		/// Removes all elements from this collection.
		/// </summary>
		protected override void ClearItems()
		{
			// Parents are cleared before the base call empties the list, since nothing is left to
			// visit afterwards.
			if (ParentEntity != null)
				foreach (var entity in this)
					entity.ParentEntity = null;

			base.ClearItems();
		}

		#endregion Protected Methods
	}
}
