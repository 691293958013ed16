/*
 * Keeps each detail entity's ParentEntity in step with the template that owns the collection.
 * Setting the collection's parent stamps that parent onto every item already held, and inserting
 * an item stamps it onto the new item. Removing or clearing items sets their parent back to null.
 * Null items are rejected, and DeleteAll throws NotSupportedException.
 */
using System;

namespace DorriVia.Data
{
	[ EntityCollectionType( typeof( TotalsPageTemplateDetailEntity ) ) ]
	internal sealed class TotalsPageTemplateDetailEntityCollection : EntityCollection< TotalsPageTemplateDetailEntity >
	{
		#region Private Fields

		private TotalsPageTemplateEntity parentEntity;

		#endregion Private Fields

		#region Internal Properties

		internal TotalsPageTemplateEntity ParentEntity
		{
			get { return parentEntity; }

			set
			{
				parentEntity = value;

				// A null parent is stored, but the items keep whatever parent they had; only a
				// non-null parent is pushed down to them.
				if ( value != null )
				{
					foreach ( TotalsPageTemplateDetailEntity item in this )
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

		protected override void InsertItem( int index , TotalsPageTemplateDetailEntity item )
		{
			if ( item == null )
			{
				throw new ArgumentNullException( "item" );
			}

			if ( ParentEntity != null )
			{
				item.ParentEntity = ParentEntity;
			}

			base.InsertItem( index , item );
		}

		protected override void RemoveItem( int index )
		{
			// The item is detached before the base removal because afterwards index would point at
			// the next item.
			if ( ParentEntity != null )
			{
				this[ index ].ParentEntity = null;
			}

			base.RemoveItem( index );
		}

		protected override void ClearItems()
		{
			if ( ParentEntity != null )
			{
				foreach ( TotalsPageTemplateDetailEntity item in this )
				{
					item.ParentEntity = null;
				}
			}

			base.ClearItems();
		}

		#endregion Protected Methods
	}
}
