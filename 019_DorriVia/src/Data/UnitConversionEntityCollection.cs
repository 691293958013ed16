/*
 * Keeps each conversion's ParentEntity in step with the unit conversion system that owns the
 * collection. Assigning the parent stamps it onto every item already held, and inserting an item
 * stamps it onto that item. Removing or clearing items resets their parent to null, but only when
 * the collection has a parent. Null items throw ArgumentNullException, and DeleteAll is not
 * supported.
 */
using System;

namespace DorriVia.Data
{
	[EntityCollectionType(typeof(UnitConversionEntity))]
	public sealed class UnitConversionEntityCollection : EntityCollection<UnitConversionEntity>
	{
		#region Private Fields

		private UnitConversionSystemEntity parentEntity;

		#endregion Private Fields

		#region Internal Properties

		internal UnitConversionSystemEntity ParentEntity
		{
			get { return parentEntity; }

			set
			{
				parentEntity = value;

				// Setting a null parent leaves the items' existing parents untouched.
				if (value != null)
				{
					foreach (UnitConversionEntity item in this)
					{
						item.ParentEntity = parentEntity;
					}
				}
			}
		}

		#endregion Internal Properties

		#region Public Methods

		public override void DeleteAll()
		{
			throw new NotSupportedException();
		}

		#endregion Public Methods

		#region Protected Methods

		protected override void InsertItem(int index, UnitConversionEntity item)
		{
			if (item == null)
			{
				throw new ArgumentNullException(nameof(item));
			}

			if (ParentEntity != null)
			{
				item.ParentEntity = ParentEntity;
			}

			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			// Read the item before the base removal, which shifts later items down into this
			// index.
			if (ParentEntity != null)
			{
				this[index].ParentEntity = null;
			}

			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			if (ParentEntity != null)
			{
				foreach (UnitConversionEntity item in this)
				{
					item.ParentEntity = null;
				}
			}

			base.ClearItems();
		}

		#endregion Protected Methods
	}
}
