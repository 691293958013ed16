using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace DorriVia.Data
{
	/// <summary>
	/// An entity that represents an item in the Estimating Standard Database.
	/// </summary>
	[EntityCollectionType(typeof(StandardDBItemEntityCollection))]
	public sealed class StandardDBItemEntity : ItemEntity, IEquatable<StandardDBItemEntity>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StandardDBItemEntity"/> class with the specified Phase entity and item code.
		/// </summary>
		/// <param name="phase">The phase entity to which the item belongs.</param>
		/// <param name="itemCode">The item code of the item.</param>
		public StandardDBItemEntity( PhaseEntity phase, string itemCode )
			: this()
		{
			Phase = phase;
			ItemCode = itemCode;
		}

		/// <summary>
		/// Gets or sets the connection information for the entity.
		/// </summary>
		public new StandardDBConnectionInfo ConnectionInfo
		{
			get
			{
				// The cast throws InvalidCastException if the base holds a connection of another
				// type.
				return (StandardDBConnectionInfo)base.ConnectionInfo;
			}
			internal set
			{
				base.ConnectionInfo = value;
			}
		}

		/// <summary>
		/// Gets the item's Equipment cost category.
		/// </summary>
		public new StandardDBItemEquipmentCostCategory EquipmentCategory
		{
			get
			{
				return (StandardDBItemEquipmentCostCategory)base.EquipmentCategory;
			}
			internal set
			{
				base.EquipmentCategory = value;
			}
		}

		/// <summary>
		/// Gets the item's Labor cost category.
		/// </summary>
		public new StandardDBItemLaborCostCategory LaborCategory
		{
			get
			{
				return (StandardDBItemLaborCostCategory)base.LaborCategory;
			}
			internal set
			{
				base.LaborCategory = value;
			}
		}

		/// <summary>
		/// Gets the item's Material cost category.
		/// </summary>
		public new StandardDBItemMaterialCostCategory MaterialCategory
		{
			get
			{
				return (StandardDBItemMaterialCostCategory)base.MaterialCategory;
			}
			internal set
			{
				base.MaterialCategory = value;
			}
		}

		/// <summary>
		/// Gets the item's Other cost category.
		/// </summary>
		public new StandardDBItemOtherCostCategory OtherCategory
		{
			get
			{
				return (StandardDBItemOtherCostCategory)base.OtherCategory;
			}
			internal set
			{
				base.OtherCategory = value;
			}
		}

		/// <summary>
		/// Gets the item's Subcontract cost category.
		/// </summary>
		public new StandardDBItemSubcontractCostCategory SubcontractCategory
		{
			get
			{
				return (StandardDBItemSubcontractCostCategory)base.SubcontractCategory;
			}
			internal set
			{
				base.SubcontractCategory = value;
			}
		}

		/// <summary>
		/// Gets a read-only list of the item's cost categories.
		/// </summary>
		public IList<StandardDBItemCostCategory> AllCategories
		{
			get
			{
				// A new array is built on every get, in the fixed order Equipment, Labor,
				// Material, Other, Subcontract.
				return new StandardDBItemCostCategory[]
				{
					EquipmentCategory,
					LaborCategory,
					MaterialCategory,
					OtherCategory,
					SubcontractCategory
				};
			}
		}

		/// <summary>
		/// Gets or sets the parent phase for the item.
		/// </summary>
		[Key]
		public override PhaseEntity Phase
		{
			get
			{
				return base.Phase;
			}
			set
			{
				base.Phase = value;
			}
		}

		/// <summary>
		/// Gets or sets the waste percentage for the item.
		/// </summary>
		public override int WastePercent
		{
			get
			{
				return CurrentValues.WastePercent;
			}
			set
			{
				SetPropertyValue( nameof( WastePercent ), ref CurrentValues.WastePercent, value, OriginalValues.WastePercent );
			}
		}

		/// <summary>
		/// Gets or sets the item code for the item.
		/// </summary>
		[Key]
		public string ItemCode
		{
			get
			{
				return base.ItemCode;
			}
			set
			{
				base.ItemCode = value;
			}
		}

		/// <summary>
		/// Gets or sets the formula entity for the item.
		/// </summary>
		public FormulaEntity Formula
		{
			get
			{
				// The field is passed through CheckEntityDeleted before the pending test, so that
				// test sees the refreshed field.
				formula = CheckEntityDeleted( formula );

				// Assigning through the setter stores both the entity and its key. Once the field
				// is non-null the read is no longer pending. If the service returns null, the
				// field stays null and the next get reads again.
				if ( IsFormulaReadPending )
				{
					var service = new FormulaService( ConnectionInfo );
					Formula = service.ReadFormula( CurrentValues.Formula );
				}

				return formula;
			}
			internal set
			{
				SetPropertyValue( nameof( Formula ), ref formula, value, ref CurrentValues.Formula, () => OriginalValues.Formula, FormulaEntity.GetKey( value ) );
			}
		}

		/// <summary>
		/// Gets whether or not the item's Formula needs reading.
		/// </summary>
		public bool IsFormulaReadPending
		{
			get
			{
				// An empty key means the item has no formula. The read is pending only while a key
				// exists and the entity has not been loaded.
				return !string.IsNullOrEmpty( FormulaName ) && formula == null && IsLazyReadingEnabled;
			}
		}

		/// <summary>
		/// Gets or sets the Crew entity for the item.
		/// </summary>
		public new CrewEntity Crew
		{
			get
			{
				return base.Crew;
			}
			set
			{
				base.Crew = value;
			}
		}

		internal new Data.EntityValues.StandardDBItemValues CurrentValues
		{
			get
			{
				return (Data.EntityValues.StandardDBItemValues)base.CurrentValues;
			}
			set
			{
				base.CurrentValues = value;
			}
		}

		internal new Data.EntityValues.StandardDBItemValues OriginalValues
		{
			get
			{
				return (Data.EntityValues.StandardDBItemValues)base.OriginalValues;
			}
			set
			{
				base.OriginalValues = value;
			}
		}

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				// With no original snapshot there is nothing to compare against, so the item
				// counts as unchanged.
				if ( AreOriginalValuesNull )
				{
					return true;
				}

				// Serializing first pushes the keys of loaded related entities into CurrentValues,
				// so the comparison sees up-to-date keys rather than stale ones.
				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual( OriginalValues );
			}
		}

		internal override EntityDBTypes EntityDBTypes
		{
			get
			{
				return EntityDBTypes.StandardDB;
			}
		}

		internal string FormulaName
		{
			get
			{
				// This getter has a side effect. When a formula is loaded, its key is written back
				// into CurrentValues, so the stored key always follows the loaded entity.
				if ( formula != null )
				{
					CurrentValues.Formula = FormulaEntity.GetKey( formula );
				}

				return CurrentValues.Formula;
			}
			set
			{
				// Null is stored as an empty string, so "no formula" has one value and
				// IsNullOrEmpty checks stay consistent.
				CurrentValues.Formula = value ?? string.Empty;
			}
		}

		private FormulaEntity formula;

		internal static bool ShouldReadWithFormula( EntityReadOptions readOptions )
		{
			return readOptions != null && readOptions.ShouldReadWith( typeof( StandardDBItemEntity ), typeof( FormulaEntity ), nameof( Formula ) );
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StandardDBItemEntity"/> class.
		/// </summary>
		public StandardDBItemEntity()
			: this( new StandardDBItemValues(), EntityState.AddPending )
		{
			Id = NextPseudoInt32Id;
		}

		internal StandardDBItemEntity( StandardDBItemValues values, EntityState entityState )
			: base( entityState )
		{
			CurrentValues = values;

			// Each category wraps its matching part of CurrentValues. They must be rebuilt
			// whenever CurrentValues is replaced, as ShallowCopy does.
			EquipmentCategory = new StandardDBItemEquipmentCostCategory( this, CurrentValues.Eqp );
			LaborCategory = new StandardDBItemLaborCostCategory( this, CurrentValues.Lab );
			MaterialCategory = new StandardDBItemMaterialCostCategory( this, CurrentValues.Mat );
			OtherCategory = new StandardDBItemOtherCostCategory( this, CurrentValues.Oth );
			SubcontractCategory = new StandardDBItemSubcontractCostCategory( this, CurrentValues.Sub );
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>True if the current object is equal to the other parameter; false otherwise.</returns>
		public bool Equals( StandardDBItemEntity other )
		{
			if ( other == null )
			{
				return false;
			}

			if ( ReferenceEquals( this, other ) )
			{
				return true;
			}

			// Two distinct instances are equal only when their connections are compatible and they
			// share the same positive Id. An instance whose Id is zero or below equals only
			// itself.
			return IsCompatibleConnectionInfo( other.ConnectionInfo ) && Id == other.Id && Id > 0;
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>True if the specified object is equal to the current object; false otherwise.</returns>
		public override bool Equals( object obj )
		{
			var other = obj as StandardDBItemEntity;
			return other != null && Equals( other );
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current object.</returns>
		public override int GetHashCode()
		{
			// The hash uses only Id, which keeps it consistent with Equals because equal instances
			// always share an Id.
			return this.ComputeHashCode( Id );
		}

		#region Backwards Compatibility

		internal static IList<EstimateItemEntity> CopyToEstimateItemEntity(
			IServiceStrategyFactory serviceStrategyFactory,
			IEnumerable<StandardDBItemEntity> entities,
			IDictionary<Type, IDictionary<Entity, Entity>> map,
			IDictionary<ConnectionInfo, EntityReadCacheSet> caches )
		{
			// ReadWithAll loads every related entity up front, so the copy does not depend on
			// later lazy reads.
			var options = new EntityReadOptions
			{
				ReadWithAll = true
			};

			// All entities are read in one pass sharing the caches, and this happens before any
			// copying.
			ReadRelatedEntities( serviceStrategyFactory, entities, options, caches );

			var items = new List<EstimateItemEntity>();

			foreach ( StandardDBItemEntity entity in entities )
			{
				// Null entries are skipped, so the result can be shorter than the input.
				if ( entity != null )
				{
					EstimateItemEntity item = entity.CopyToEstimateItemEntityNoReadRelated( map );
					items.Add( item );
				}
			}

			return items;
		}

		#endregion // Backwards Compatibility

		internal StandardDBItemEntity ShallowCopy()
		{
			if ( IsEntityStateDeletedOrDeletePending )
			{
				throw new InvalidOperationException( Strings.ShallowCopyDeletedEntityErrorMsg );
			}

			var copy = CreateShallowCopy<StandardDBItemEntity>();
			// The values are deep-copied so the copy and the source never share value objects.
			// Otherwise edits to one would show in the other.
			copy.CurrentValues = copy.CurrentValues.DeepCopyToStandardDB();
			copy.OriginalValues = copy.OriginalValues.DeepCopyToStandardDB();

			// backwards compatibility
			copy.OriginalValues.Id = 0;

			// The copy gets a fresh identity, so it never compares equal to its source.
			copy.SetInvalidIdentity();

			ShallowCopyTo( copy );

			// These categories are rebuilt over the copy's own values. The shallow copy would
			// otherwise leave them wrapping the source's values.
			copy.EquipmentCategory = new StandardDBItemEquipmentCostCategory( copy, copy.CurrentValues.Eqp );
			copy.LaborCategory = new StandardDBItemLaborCostCategory( copy, copy.CurrentValues.Lab );
			copy.MaterialCategory = new StandardDBItemMaterialCostCategory( copy, copy.CurrentValues.Mat );
			copy.OtherCategory = new StandardDBItemOtherCostCategory( copy, copy.CurrentValues.Oth );
			copy.SubcontractCategory = new StandardDBItemSubcontractCostCategory( copy, copy.CurrentValues.Sub );

			foreach ( StandardDBItemCostCategory category in AllCategories )
			{
				// Categories are matched by their Category value, not by position. First cannot
				// fail here, because all five were assigned just above.
				StandardDBItemCostCategory targetCategory = copy.AllCategories.First( c => c.Category == category.Category );
				category.ShallowCopyTo( targetCategory );
			}

			return copy;
		}

		internal void CopyFrom( StandardDBItemEntity entity )
		{
			// Both the target and the source must be live. If either is deleted or delete-pending,
			// the method throws before anything is changed.
			if ( IsEntityStateDeletedOrDeletePending )
			{
				throw new InvalidOperationException( Strings.CopyDeletedEntityErrorMsg );
			}

			if ( entity.IsEntityStateDeletedOrDeletePending )
			{
				throw new InvalidOperationException( Strings.CopyDeletedEntityErrorMsg );
			}

			Phase = entity.Phase;
			ItemCode = entity.ItemCode;
			Description = entity.Description;
			TakeoffUnit = entity.TakeoffUnit;
			// Reading Formula from the source may trigger its lazy read.
			Formula = entity.Formula;
			WastePercent = entity.WastePercent;
			MaterialClass = entity.MaterialClass;
			MaterialClassDescription = entity.MaterialClassDescription;
			PriceUpdateCode = entity.PriceUpdateCode;
			GroupPhase = entity.GroupPhase;
			Note = entity.Note;
			Crew = entity.Crew;
			LinkedAttachment = entity.LinkedAttachment;

			// The WBS values are replaced, not merged. The same entry objects are added, not
			// copies of them.
			WbsValues.Clear();

			foreach ( WbsValueEntity entry in entity.WbsValues )
			{
				WbsValues.Add( entry );
			}

			foreach ( StandardDBItemCostCategory category in AllCategories )
			{
				category.CopyFrom( entity.AllCategories.First( c => c.Category == category.Category ) );
			}

			// BomPosition is copied at the values level.
			CurrentValues.BomPosition = entity.CurrentValues.BomPosition;
		}

		internal EstimateItemEntity CopyToEstimateItemEntity( IServiceStrategyFactory serviceStrategyFactory, IDictionary<Type, IDictionary<Entity, Entity>> map, IDictionary<ConnectionInfo, EntityReadCacheSet> caches )
		{
			var options = new EntityReadOptions
			{
				ReadWithAll = true
			};

			ReadRelatedEntities( serviceStrategyFactory, options, caches );

			return CopyToEstimateItemEntityNoReadRelated( map );
		}

		internal EstimateItemEntity CopyToEstimateItemEntity( IServiceStrategyFactory serviceStrategyFactory, IDictionary<Type, IDictionary<Entity, Entity>> map )
		{
			// A fresh cache is made on every call. Copying many items through this overload
			// repeats reads that a shared cache would reuse.
			var caches = new Dictionary<ConnectionInfo, EntityReadCacheSet>();
			return CopyToEstimateItemEntity( serviceStrategyFactory, map, caches );
		}

		internal override bool ReadRelatedEntities( IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache )
		{
			if ( !base.ReadRelatedEntities( serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache ) )
			{
				return false;
			}

			// The formula is captured before the cache resolve, because assigning Formula replaces
			// the field. The overload below then receives both the earlier and the resolved
			// formula.
			FormulaEntity currentFormulaValue = formula;

			// Resolving from the cache needs four things: the base call supplied a cache, a
			// formula key is stored but not loaded, lazy reading is enabled, and the read options
			// ask for Formula.
			if ( readCache != null && IsFormulaReadPending && ShouldReadWithFormula( readOptions ) )
			{
				Formula = readCache.FormulaCache.Resolve( serviceStrategyFactory, FormulaName );
			}

			ReadRelatedEntities( serviceStrategyFactory, visitedEntities, currentFormulaValue, formula, readCaches );

			return true;
		}

		internal override void VisitRelatedEntities( EntityVisitor visitor )
		{
			base.VisitRelatedEntities( visitor );

			visitor.VisitEntity( formula, e => Formula = e );
		}

		internal override void SerializeToCurrentValues()
		{
			base.SerializeToCurrentValues();

			ExecuteIfNotNull( formula, delegate
			{
				Formula = formula;
			} );
		}

		internal override void CopyCurrentValuesToOriginalValues()
		{
			// OriginalValues is replaced by a new deep copy. Each category's OriginalValues must
			// be repointed at the new parts, or they would still reference the discarded snapshot.
			OriginalValues = CurrentValues.DeepCopyToStandardDB();
			EquipmentCategory.OriginalValues = OriginalValues.Eqp;
			LaborCategory.OriginalValues = OriginalValues.Lab;
			MaterialCategory.OriginalValues = OriginalValues.Mat;
			OtherCategory.OriginalValues = OriginalValues.Oth;
			SubcontractCategory.OriginalValues = OriginalValues.Sub;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		protected override void TryValidateProperty( string propertyName, ICollection<ValidationResult> results )
		{
			base.TryValidateProperty( propertyName, results );

			// The item fails validation unless it has an applicable category, and the error is
			// reported under "IsApplicable".
			ValueValidator.TryValidatePropertyMustBeTrue( propertyName, "IsApplicable", HasApplicableCategory, () => ValidationStrings.ItemCategoryRequiredMsg, results );
		}

		#region Helper Methods

		private EstimateItemEntity CopyToEstimateItemEntityNoReadRelated( IDictionary<Type, IDictionary<Entity, Entity>> map )
		{
			// The estimate item starts as AddPending with its own deep copy of the values.
			var item = new EstimateItemEntity( CurrentValues.DeepCopyToEstimate(), EntityState.AddPending );
			DeepCopyTo( item, map );
			// The identity is reset after DeepCopyTo, so the new item never keeps this item's Id.
			item.SetInvalidIdentity();

			// The vendor is taken from the material class only when the item has none, the class
			// is already loaded, and the class has a vendor. Testing IsMaterialClassReadPending
			// first avoids triggering a lazy read.
			if ( item.VendorCompanyId == Guid.Empty && !item.IsMaterialClassReadPending && item.MaterialClass != null && item.MaterialClass.VendorCompanyId != Guid.Empty )
			{
				item.VendorCompanyId             = item.MaterialClass.VendorCompanyId;
				item.VendorCompanySortAs         = item.MaterialClass.VendorCompanyName;
			}

			return item;
		}

		#endregion // Helper Methods
	}
}
