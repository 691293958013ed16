/*
 * Wraps one company and its collection of trades as a read-only address book entity that tracks
 * whether the trade list changed. The constructor subscribes to each trade's state changes and to
 * the collection's add/remove event. The add/remove handler then keeps those subscriptions matched
 * to the current members. Either handler moves the entity from Unchanged to Modified and leaves
 * any other state alone. Delete throws, the write, rollback and validation overrides do nothing,
 * and two static helpers report whether the company or the trades should be read with it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;


namespace DorriVia.Data
{
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Entity will be instantiated through SDK when implemented")]
	[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Wrap interfaces have changed")]
	public sealed class CompanyTradesEntity : Entity
	{
		internal CompanyTradesEntity(CompanyEntity company, TradeEntityCollection trades)
			: base(EntityState.Unchanged)
		{
			// Both arguments are required, and a null throws before any event is wired up.
			Company = company ?? throw new ArgumentNullException("company");
			Trades = trades ?? throw new ArgumentNullException("trades");
			foreach (TradeEntity trade in Trades)
			{
				trade.EntityStateChanged += TradeEntityStateChanged;
			}
			Trades.ItemsAddedRemoved += TradesItemsAddedRemoved;
		}

		#region member properties
		new public AddressBookDBConnectionInfo ConnectionInfo
		{
			get
			{
				// The cast throws InvalidCastException if the base holds a different connection
				// info type.
				return (AddressBookDBConnectionInfo)base.ConnectionInfo;
			}
			internal set
			{
				base.ConnectionInfo = value;
			}
		}
		public TradeEntityCollection Trades { get; }
		internal override EntityDBTypes EntityDBTypes
		{
			get
			{
				return EntityDBTypes.AddressBook;
			}
		}

		internal CompanyEntity Company { get; set; }

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get { return false; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten
		{
			get
			{
				// Never in PersistentObject since it is new and has its own versions
				return false;
			}
		}
		#endregion
		#region methods
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Not appropriate for this class")]
		public override void Delete()
		{
			throw CreateDeleteNotSupportedException();
		}

		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Not appropriate for this class")]
		public override string ToString()
		{
			return "<" + GetType().Name + "> Trade Count=" + Trades.Count.ToString(CultureInfo.CurrentCulture);
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			// The callback lets the visitor replace Company with a different CompanyEntity
			// instance.
			visitor.VisitEntity(Company, (CompanyEntity e) => { Company = e; });
			visitor.VisitEntities(Trades);
		}

		internal override object GetDataForRollback()
		{
			// No data to save
			return null;
		}

		internal override void Rollback(object rollbackData)
		{
			// No data to roll back
		}

		internal override void SetInvalidIdentity()
		{
		}

		internal override void SerializeToCurrentValues()
		{
			// Currently Read-only entity
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			// Currently read-only entity
		}

		private void TradeEntityStateChanged(object sender, EntityStateChangedEventArgs e)
		{
			// Only an Unchanged entity is promoted; one that is already Modified or in another
			// state keeps that state.
			if (EntityStateNoUpdate == EntityState.Unchanged)
			{
				// Only a trade moving to DeletePending or to the enum's default value marks this
				// entity; any other transition leaves it untouched.
				if (e.NewState == EntityState.DeletePending || e.NewState == default(EntityState))
				{
					EntityState = EntityState.Modified;
				}
			}
		}

		private void TradesItemsAddedRemoved(object sender, EntityCollectionItemsAddedRemovedEventArgs e)
		{
			// Unsubscribing removed trades stops their later state changes from marking this
			// entity.
			foreach (Entity removedTrade in e.RemovedItems)
			{
				removedTrade.EntityStateChanged -= TradeEntityStateChanged;
			}

			foreach (Entity addedTrade in e.AddedItems)
			{
				addedTrade.EntityStateChanged += TradeEntityStateChanged;
			}

			// Do not need to worry about already set to deleted. Collection only marks as changed
			if (EntityStateNoUpdate == EntityState.Unchanged)
			{
				EntityState = EntityState.Modified;
			}
		}

		internal static bool ShouldReadWithCompany(EntityReadOptions readOptions)
		{
			// Null options mean the company is not read.
			return (readOptions != null && readOptions.ShouldReadWith(typeof(CompanyTradesEntity), typeof(CompanyEntity), "Company"));
		}

		internal static bool ShouldReadWithTrades(EntityReadOptions readOptions)
		{
			// Null options likewise mean the trades are not read.
			return (readOptions != null && readOptions.ShouldReadWith(typeof(CompanyTradesEntity), typeof(TradeEntityCollection), "Trades"));
		}
		#endregion
	}
}
