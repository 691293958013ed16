using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
	/// <summary>
	/// Represents a subcontractor bid entity.
	/// </summary>
	[EntityCollectionType(typeof(SubcontractorBidEntityCollection))]
	internal sealed class SubcontractorBidEntity : Entity, IEquatable<SubcontractorBidEntity>
	{
		private UnitEntity unit;
		private CurrencyConversionEntity currencyConversion;
		private BidGroupEntity parentEntity;
		private SubcontractorBidValues originalValues;

		/// <summary>
		/// Initializes a new instance of the <see cref="SubcontractorBidEntity"/> class.
		/// </summary>
		internal SubcontractorBidEntity() : this(new SubcontractorBidValues(), EntityState.AddPending)
		{
			Id = Entity.NextPseudoInt32Id;
		}

		internal SubcontractorBidEntity(SubcontractorBidValues values, EntityState entityState) : base(entityState)
		{
			CurrentValues = values;
		}

		#region Public properties

		/// <summary>
		/// Gets the connection settings to the company database.
		/// </summary>
		/// <value>
		/// The connection settings to the company database.
		/// </value>
		public EstimateConnectionInfo ConnectionInfo
		{
			get => (EstimateConnectionInfo)base.ConnectionInfo;
			internal set => base.ConnectionInfo = value;
		}

		/// <summary>
		/// Gets or sets the company to provide the subcontractor bid.
		/// </summary>
		/// <value>
		/// The company Id.
		/// </value>
		internal Guid CompanyId
		{
			get => CurrentValues.CompanyId;
			set => SetPropertyValue("CompanyId", ref CurrentValues.CompanyId, value, OriginalValues.CompanyId);
		}

		/// <summary>
		/// Gets or sets the quantity of the subcontractor being provided.
		/// </summary>
		/// <value>
		/// The quantity of the subcontractor being provided.
		/// </value>
		internal double Quantity
		{
			get => CurrentValues.Quantity;
			set => SetPropertyValue("Quantity", ref CurrentValues.Quantity, value, OriginalValues.Quantity);
		}

		/// <summary>
		/// Gets or sets the unit cost of the subcontracted work.
		/// </summary>
		/// <value>
		/// The unit cost of the subcontracted work.
		/// </value>
		internal double UnitCost
		{
			get => CurrentValues.UnitCost;
			set => SetPropertyValue("UnitCost", ref CurrentValues.UnitCost, value, OriginalValues.UnitCost);
		}

		/// <summary>
		/// Gets or sets the total amount of the subcontracted work.
		/// </summary>
		/// <value>
		/// The total amount of the subcontracted work.
		/// </value>
		internal double Amount
		{
			get => CurrentValues.Amount;
			set => SetPropertyValue("Amount", ref CurrentValues.Amount, value, OriginalValues.Amount);
		}

		/// <summary>
		/// Gets or sets a value indicating if the the subcontracted work is lump sumed.
		/// </summary>
		/// <value>
		/// A value indicating if the the subcontracted work is lump sumed.
		/// </value>
		internal bool IsLumpSum
		{
			get => CurrentValues.IsLump;
			set => SetPropertyValue("IsLumpSum", ref CurrentValues.IsLump, value, OriginalValues.IsLump);
		}

		/// <summary>
		/// Gets or sets the notes associated with the subcontracted work.
		/// </summary>
		/// <value>
		/// The notes associated with the subcontracted work.
		/// </value>
		internal string Note
		{
			get => CurrentValues.Note;
			set => SetPropertyValue("Note", ref CurrentValues.Note, value, OriginalValues.Note);
		}

		/// <summary>
		/// Gets or sets the currency conversion factor for the subcontracted work.
		/// </summary>
		/// <value>
		/// The currency conversion factor for the subcontracted work.
		/// </value>
		internal double CurrencyConversionFactor
		{
			get => CurrentValues.BidCurrencyConversionFactor;
			set => SetPropertyValue("CurrencyConversionFactor", ref CurrentValues.BidCurrencyConversionFactor, value, OriginalValues.BidCurrencyConversionFactor);
		}

		/// <summary>
		/// Gets or sets the foreign currency unit cost for the subcontracted work.
		/// </summary>
		/// <value>
		/// The foreign currency unit cost for the subcontracted work.
		/// </value>
		internal double CurrencyUnitCost
		{
			get => CurrentValues.BidCurrencyUnitCost;
			set => SetPropertyValue("CurrencyUnitCost", ref CurrentValues.BidCurrencyUnitCost, value, OriginalValues.BidCurrencyUnitCost);
		}

		/// <summary>
		/// Gets or sets the foreign currency amount of the subcontracted work.
		/// </summary>
		/// <value>
		/// The foreign currency amount of the subcontracted work.
		/// </value>
		internal double CurrencyAmount
		{
			get => CurrentValues.BidCurrencyAmount;
			set => SetPropertyValue("CurrencyAmount", ref CurrentValues.BidCurrencyAmount, value, OriginalValues.BidCurrencyAmount);
		}

		/// <summary>
		/// Gets or sets a value indicating if the foreign currency amounts for the subcontracted work are currency controlled.
		/// </summary>
		/// <value>
		/// A value indicating if the foreign currency amounts for the subcontracted work are currency controlled.
		/// </value>
		internal bool IsCurrencyControlled
		{
			get => CurrentValues.IsForeignCurrencyControl;
			set => SetPropertyValue("IsCurrencyControlled", ref CurrentValues.IsForeignCurrencyControl, value, OriginalValues.IsForeignCurrencyControl);
		}

		/// <summary>
		/// Gets or sets the parent entity.
		/// </summary>
		/// <value>
		/// The parent entity.
		/// </value>
		/// <remarks>
		/// This property is internal so that it is not part of the SDK, but may be accessed by ExportImport assembly.
		/// </remarks>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1", Justification = "Workaround for incorrect code analysis warning.")]
		internal BidGroupEntity ParentEntity
		{
			get => parentEntity;
			set
			{
				// ParentId is read while the old parent is still in the field. The field is
				// assigned last, after the new key has been stored.
				int originalParentId = ParentId;
				ParentId = BidGroupEntity.GetKey(value);
				bool parentIdChanged = BidGroupEntity.GetKey(value) != originalParentId;
				parentEntity = value;
				// Only an Unchanged entity moves to Modified here. AddPending and delete-pending
				// states are left as they are.
				if (parentIdChanged && EntityStateNoUpdate == EntityState.Unchanged)
				{
					EntityState = EntityState.Modified;
				}
			}
		}

		/// <summary>
		/// Gets or sets the unit.
		/// </summary>
		/// <value>
		/// The unit.
		/// </value>
		internal UnitEntity Unit
		{
			get
			{
				// A lazy read happens only when a unit name is stored, no unit is loaded and lazy
				// reading is enabled. If the read returns null, the next get reads again.
				unit = CheckEntityDeleted(unit);
				if (IsUnitReadPending)
				{
					var unitService = new UnitService(ConnectionInfo);
					// The setter is used so that the field and the stored unit name are updated
					// together through change tracking.
					Unit = unitService.ReadUnit(CurrentValues.UnitName);
				}
				return unit;
			}
			set => SetPropertyValue("Unit", ref unit, value, ref CurrentValues.UnitName, () => OriginalValues.UnitName, UnitEntity.GetNameKey(value));
		}

		/// <summary>
		/// Gets a value indicating whether using Unit property will trigger lazy reading.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the using Unit property will trigger lazy reading; otherwise, <see langword="false"/>.
		/// </value>
		internal bool IsUnitReadPending => !string.IsNullOrEmpty(UnitName) && unit is null && IsLazyReadingEnabled;

		/// <summary>
		/// Gets or sets the currency conversion.
		/// </summary>
		/// <value>
		/// The currency conversion.
		/// </value>
		internal CurrencyConversionEntity CurrencyConversion
		{
			get
			{
				currencyConversion = CheckEntityDeleted(currencyConversion);
				if (IsCurrencyConversionReadPending)
				{
					// This entity's own connection settings are used here.
					var service = new EstimateItemService(ConnectionInfo);
					CurrencyConversion = service.ReadCurrencyConversion(CurrentValues.BidCurrencyAbbrev);
				}
				return currencyConversion;
			}
			set => SetPropertyValue("CurrencyConversion", ref currencyConversion, value, ref CurrentValues.BidCurrencyAbbrev, () => OriginalValues.BidCurrencyAbbrev, CurrencyConversionEntity.GetKey(value));
		}

		/// <summary>
		/// Gets a value indicating whether using CurrencyConversion property will trigger lazy reading.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the using CurrencyConversion property will trigger lazy reading; otherwise, <see langword="false"/>.
		/// </value>
		internal bool IsCurrencyConversionReadPending => !string.IsNullOrEmpty(ForeignCurrencyAbbreviation) && currencyConversion is null && IsLazyReadingEnabled;

		#endregion

		#region Internal properties

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>
		/// The Id.
		/// </value>
		internal int Id
		{
			get => CurrentValues.Id;
			set => CurrentValues.Id = value;
		}

		/// <summary>
		/// Gets or sets the parent id.
		/// </summary>
		/// <value>
		/// The parent id.
		/// </value>
		internal int ParentId
		{
			get
			{
				// A live parent wins over the stored id. The id is refreshed on every read, so it
				// follows the parent's key once the parent has one.
				if (ParentEntity != null)
				{
					CurrentValues.BidGroupId = BidGroupEntity.GetKey(ParentEntity);
				}
				return CurrentValues.BidGroupId;
			}
			set => CurrentValues.BidGroupId = value;
		}

		/// <summary>
		/// Gets or sets the name of the unit.
		/// </summary>
		/// <value>
		/// The name of the unit.
		/// </value>
		internal string UnitName
		{
			get
			{
				// A loaded unit wins over the stored name, which is refreshed from the unit's name
				// key on every read.
				if (unit != null)
				{
					CurrentValues.UnitName = UnitEntity.GetNameKey(unit);
				}
				return CurrentValues.UnitName;
			}
			// Null is stored as an empty string, so "no unit" always compares and tests as empty.
			set => CurrentValues.UnitName = value ?? string.Empty;
		}

		/// <summary>
		/// Gets or sets the value of the foreign currency abbreviation.
		/// </summary>
		/// <value>
		/// The value of the foreign currency abbreviation.
		/// </value>
		internal string ForeignCurrencyAbbreviation
		{
			get
			{
				if (currencyConversion != null)
				{
					CurrentValues.BidCurrencyAbbrev = CurrencyConversionEntity.GetKey(currencyConversion);
				}
				return CurrentValues.BidCurrencyAbbrev;
			}
			// Null is stored as an empty string, like UnitName.
			set => CurrentValues.BidCurrencyAbbrev = value ?? string.Empty;
		}

		internal override EntityDBTypes EntityDBTypes => EntityDBTypes.Estimate;

		internal SubcontractorBidValues CurrentValues { get; }

		internal SubcontractorBidValues OriginalValues
		{
		get
			{
				// Lazy snapshot: the first access copies the current values, and setters read it
				// before writing, so it holds the pre-change values.
				if (originalValues is null)
				{
					OriginalValues = CurrentValues.ShallowCopy();
				}
				return originalValues;
			}
			private set => originalValues = value;
		}

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
		get
			{
				// No snapshot means nothing has been tracked since the last reset.
				if (originalValues is null)
				{
					return true;
				}
				// Loaded related entities are written back into CurrentValues first, so their keys
				// take part in the comparison.
				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual(OriginalValues);
			}
		}

		/// <summary>
		/// Gets a value indicating if the <see cref="Entity"/> has been written. 
		/// Used as an optimization to avoid dumb writes.
		/// </summary>
		/// <value>
		/// <see langword="true"/>, if the <see cref="Entity"/> has been written;
		/// <see langword="false"/>, if the <see cref="Entity"/> has never been written.
		/// </value>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten => Id > 0;

		#endregion

		#region Public methods

		/// <summary>
		/// Indicates that the entity instance is to be deleted.
		/// </summary>
		/// <remarks>
		/// The actual entity will not be deleted until it is written using a database service.
		/// </remarks>
		public override void Delete()
		{
			SetDeletePending();
		}

		/// <summary>
		/// Determines whether the specified <see cref="SubcontractorBidEntity"/> is equal to this <see cref="SubcontractorBidEntity"/>.
		/// </summary>
		/// <param name="other">The <see cref="SubcontractorBidEntity"/> to compare with this <see cref="SubcontractorBidEntity"/>.</param>
		/// <returns>
		/// <see langword="true"/> if the specified <see cref="SubcontractorBidEntity"/> is equal to this <see cref="SubcontractorBidEntity"/>; otherwise, <see langword="false"/>.
		/// </returns>
		/// <remarks>
		/// Two entities are equal if <see cref="Entity.IsCompatibleConnectionInfo(ConnectionInfo)"/> returns <see langword="true"/> and
		/// both entities have an <see cref="Id"/> greater than 0 and equal to each other.
		/// </remarks>
		public bool Equals(SubcontractorBidEntity other)
		{
			if (other is null)
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Ids of 0 or below count as unwritten, so such bids are equal only to themselves.
			return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this <see cref="SubcontractorBidEntity"/>.
		/// </summary>
		/// <param name="obj">The <see cref="object"/> to compare with this <see cref="SubcontractorBidEntity"/>.</param>
		/// <returns>
		/// <see langword="true"/> if the specified <see cref="object"/> is equal to this <see cref="SubcontractorBidEntity"/>; otherwise, <see langword="false"/>.
		/// </returns>
		/// <seealso cref="Equals(SubcontractorBidEntity)"/>
		public override bool Equals(object obj) => Equals(obj as SubcontractorBidEntity);

		/// <summary>
		/// Returns a hash code for this <see cref="SubcontractorBidEntity"/>.
		/// </summary>
		/// <returns>
		/// A hash code for this <see cref="SubcontractorBidEntity"/>.
		/// </returns>
		public override int GetHashCode() => this.ComputeHashCode(Id);

		/// <summary>
		/// Returns a <see cref="string"/> that represents the current <see cref="SubcontractorBidEntity"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="string"/> that represents the current <see cref="SubcontractorBidEntity"/>.
		/// </returns>
		public override string ToString() => "<" + GetType().Name + "> CompanyId=" + CompanyId.ToString() + ", Quantity = " + Quantity.ToString(System.Globalization.CultureInfo.CurrentCulture);

		#endregion

		#region Internal methods

		// Code Analysis: Locking rules wrt fields specific for any given derived class are handled in that derived class.
		[SuppressMessage("Microsoft.Concurrency", "CA8001:AvoidEntityThatCanBeMarkedAsLazyInItsLockSelection")]
		internal static int GetKey(SubcontractorBidEntity entity)
		{
			// Null, deleted and delete-pending bids all yield key 0.
			if (entity != null && !entity.IsEntityStateDeletedOrDeletePending)
			{
				return entity.Id;
			}
			return 0;
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			// The visitor gets setter callbacks, so it can swap in replacement entities (for
			// example, copies) through normal change tracking.
			visitor.VisitEntity(parentEntity, e => ParentEntity = e);
			visitor.VisitEntity(unit, e => Unit = e);
			visitor.VisitEntity(currencyConversion, e => CurrencyConversion = e);
		}

		internal override object GetDataForRollback() => Id;

		internal override void Rollback(object rollbackData)
		{
			Contract.Assert(rollbackData != null);
			Contract.Assert(rollbackData is int);
			// Only the Id is restored; the rollback data is the boxed int from GetDataForRollback.
			Id = (int)rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			Id = Entity.NextPseudoInt32Id;
		}

		internal override void SerializeToCurrentValues()
		{
			// Re-assigning the loaded unit and currency conversion pushes their current keys into
			// CurrentValues before comparison or writing. Unloaded ones keep the stored name or
			// abbreviation.
			CurrentValues.BidGroupId = ParentId;
			ExecuteIfNotNull(unit, () => Unit = unit);
			ExecuteIfNotNull(currencyConversion, () => CurrencyConversion = currencyConversion);
		}

		internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
		{
			// If the base read declines, related entities are not read either.
			if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
			{
				return false;
			}

			// If read caches are not available, don't attempt convenience reading
			if (readCache != null)
			{
				// A cached read happens only if the value is still pending and the read options
				// ask for it. Values resolved through the cache go through the setters, like lazy
				// reads.
				if (IsUnitReadPending && ShouldReadWithUnit(readOptions))
				{
					Unit = readCache.UnitByNameCache.Resolve(serviceStrategyFactory, UnitName);
				}

				if (IsCurrencyConversionReadPending && ShouldReadWithCurrencyConversion(readOptions))
				{
					CurrencyConversion = readCache.CurrencyConversionCache.Resolve(serviceStrategyFactory, ForeignCurrencyAbbreviation);
				}
			}
			return true;
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		#endregion

		#region Protected methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			Validation.ValueValidator.TryValidatePropertyParentEntity(propertyName, nameof(ParentEntity), ParentEntity, ParentId, results);
		}

		#endregion

		#region Static members

		internal static bool ShouldReadWithCurrencyConversion(EntityReadOptions readOptions) => readOptions != null && readOptions.ShouldReadWith(typeof(SubcontractorBidEntity), typeof(CurrencyConversionEntity), nameof(CurrencyConversion));

		internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions) => readOptions != null && readOptions.ShouldReadWith(typeof(SubcontractorBidEntity), typeof(BidGroupEntity), nameof(ParentEntity));

		internal static bool ShouldReadWithUnit(EntityReadOptions readOptions) => readOptions != null && readOptions.ShouldReadWith(typeof(SubcontractorBidEntity), typeof(UnitEntity), nameof(Unit));

		#endregion
	}

	/// <summary>
	/// Represents a collection of <see cref="SubcontractorBidEntity"/> objects.
	/// </summary>
	[EntityCollectionType(typeof(SubcontractorBidEntity))]
	internal sealed class SubcontractorBidEntityCollection : EntityCollection<SubcontractorBidEntity>
	{
		private BidGroupEntity parentEntity;

		/// <summary>
		/// Gets or sets the parent entity of the entity collection.
		/// </summary>
		/// <value>
		/// The parent entity of the entity collection.
		/// </value>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1", Justification = "Workaround for incorrect code analysis warning.")]
		internal BidGroupEntity ParentEntity
		{
			get => parentEntity;
			set
			{
				// Assigning null does not detach the items already in the collection; a non-null
				// parent is pushed to every item.
				parentEntity = value;
				if (value != null)
				{
					foreach (SubcontractorBidEntity entity in this)
					{
						entity.ParentEntity = parentEntity;
					}
				}
			}
		}

		/// <summary>Inserts an element into the <see cref="EntityCollection&lt;T&gt;"/> at the specified index.</summary>
		/// <param name="index">The zero-based index at which item should be inserted.</param>
		/// <param name="item">The object to insert. Cannot be <see langword="null"/>.</param>
		protected override void InsertItem(int index, SubcontractorBidEntity item)
		{
			// Null is rejected before any parent is assigned.
			if (item is null)
			{
				throw new ArgumentNullException(nameof(item));
			}

			// Inserted bids adopt the collection's parent, which can change their stored parent id
			// and entity state.
			if (ParentEntity != null)
			{
				item.ParentEntity = ParentEntity;
			}

			base.InsertItem(index, item);
		}

		/// <summary>Removes the element at the specified index of the <see cref="EntityCollection&lt;T&gt;"/>.</summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		protected override void RemoveItem(int index)
		{
			// The item is detached before removal while it can still be reached by index.
			if (ParentEntity != null)
			{
				this[index].ParentEntity = null;
			}

			base.RemoveItem(index);
		}

		/// <summary>Removes all elements from the <see cref="EntityCollection&lt;T&gt;"/>.</summary>
		protected override void ClearItems()
		{
			// Parents are cleared while the items are still enumerable; base.ClearItems empties
			// the list afterwards.
			if (ParentEntity != null)
			{
				foreach (SubcontractorBidEntity entity in this)
				{
					entity.ParentEntity = null;
				}
			}

			base.ClearItems();
		}
	}
}
