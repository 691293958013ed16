/*
 * Pairs a company Guid with a trade number as an address book entity. The Id and both values live
 * in a CompanyTradeValues object that every property reads and writes directly. New instances
 * start AddPending with a pseudo Id from the base class. A positive Id marks the entity as
 * written, and rollback saves and restores only the Id. Delete throws, and validation adds no
 * results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using DorriVia.Data.EntityValues;


namespace DorriVia.Data
{

	[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Wrap interfaces have changed")]
	internal sealed class CompanyTradeEntity : Entity
	{
		internal CompanyTradeEntity()
			: this(new CompanyTradeValues(), EntityState.AddPending)
		{
			// The pseudo Id is assigned after the chained constructor has set CurrentValues,
			// because the Id setter writes into that object.
			Id = NextPseudoInt32Id;
		}

		internal CompanyTradeEntity(CompanyTradeValues values, EntityState entityState)
			: base(entityState)
		{
			CurrentValues = values;
		}

		#region member properties
		/// <summary>
		/// Gets the current values of the entity.
		/// </summary>
		/// <value>The current values.</value>
		internal CompanyTradeValues CurrentValues { get; }

		internal int Id
		{
			get
			{
				return CurrentValues.Id;
			}
			set
			{
				CurrentValues.Id = value;
			}
		}

		internal Guid CompanyId
		{
			get
			{
				return CurrentValues.CompanyId;
			}
			set
			{
				CurrentValues.CompanyId = value;
			}
		}

		internal int TradeId
		{
			get
			{
				return CurrentValues.TradeId;
			}
			set
			{
				CurrentValues.TradeId = value;
			}
		}

		internal override EntityDBTypes EntityDBTypes
		{
			get
			{
				return EntityDBTypes.AddressBook;
			}
		}

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			// Reports a difference from the original values whatever the current content is.
			get { return false; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten
		{
			get
			{
				// Zero or negative Ids count as unwritten: Id 5 is written, while Id 0 or -1 is
				// not.
				return (Id > 0);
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
			return "<" + GetType().Name + "> CompanyId='" + CompanyId.ToString() + "' TradeId=" + TradeId.ToString(CultureInfo.CurrentCulture);
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			// No related entities
		}

		internal override object GetDataForRollback()
		{
			// Rollback unboxes this value with an int cast, so the two methods must stay in step.
			return Id;
		}

		internal override void Rollback(object rollbackData)
		{
			Id = (int)rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			// Gives the entity a fresh pseudo Id, the same way the parameterless constructor does.
			Id = NextPseudoInt32Id;
		}

		internal override void SerializeToCurrentValues()
		{
			// Already in current values
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> validationFailedAction)
		{
		}
		#endregion
	}
}
