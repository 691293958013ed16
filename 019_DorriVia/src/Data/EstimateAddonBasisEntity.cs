/*
 * Represents a link from a parent addon to a child addon within an estimate. Each side is held two
 * ways: as a cached entity reference and as an addon number in CurrentValues, which is the stored
 * key. The property getters first pass the reference through CheckEntityDeleted. If no reference
 * is left and lazy reading is enabled, they read the addon by its number through EstimateService.
 * The number getters copy the number from a held reference back into CurrentValues.
 * ReadRelatedEntities fills both sides in bulk from a shared read cache when the read options ask
 * for them, and validation requires each side to have either a number or a live entity.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
	/// <summary>
	/// Represents an <see cref="AddonBasisEntity"/> that is specifically part of the
	/// estimate.
	/// </summary>
	[EntityCollectionType(typeof(EstimateAddonBasisEntityCollection))]
	internal sealed class EstimateAddonBasisEntity : AddonBasisEntity
	{
		#region Fields

		/// <summary>
		/// A null field means the addon has not been read or was cleared; the number in
		/// CurrentValues still identifies it.
		/// </summary>
		private EstimateAddonEntity parentAddon;
		private EstimateAddonEntity childAddon;

		#endregion

		#region Constructors

		/// <summary>
		/// A new basis gets an AddPending state and a pseudo id from NextPseudoInt32Id, set after
		/// the chained constructor has stored fresh values.
		/// </summary>
		internal EstimateAddonBasisEntity()
			: this(new AddonBasisValues(), EntityState.AddPending)
		{
			Id = NextPseudoInt32Id;
		}
		
		internal EstimateAddonBasisEntity(AddonBasisValues values, EntityState entityState)
			: base(entityState)
		{
			// The given values object becomes the current values as it is.
			CurrentValues = values;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Contains the information needed to connect to the estimate data store
		/// from which this entity came.
		/// </summary>
		public new EstimateConnectionInfo ConnectionInfo
		{
			// The explicit cast throws InvalidCastException if the base holds a connection info of
			// another type.
			get { return (EstimateConnectionInfo)base.ConnectionInfo; }

			internal set { base.ConnectionInfo = value; }
		}

		/// <summary>
		/// Represents the parent of a relationship.
		/// </summary>
		public EstimateAddonEntity ParentAddon
		{
			get
			{
				parentAddon = CheckEntityDeleted(parentAddon);
				// A lazy read that returns null leaves the field null, so the next access reads
				// again.
				if(IsParentAddonReadPending)
				{
					// Each lazy read uses a new service that carries this entity's ConnectionInfo
					// and ReadOptions.
					var service = new EstimateService(ConnectionInfo) { ReadOptions = ReadOptions };
					// The result is assigned through the setter, so it reaches SetPropertyValue
					// together with its number key.
					ParentAddon = service.ReadAddonByNumber(ParentAddonNumber);
				}
				return parentAddon;
			}
			// The original number is passed as a lambda, so OriginalValues is read only when
			// SetPropertyValue evaluates it.
			set { SetPropertyValue("ParentAddon", ref parentAddon, value, ref CurrentValues.ParentAddonNumber, () => OriginalValues.ParentAddonNumber, AddonEntity.GetNumberKey(value)); }
		}

		/// <summary>
		/// Whether <see cref="ParentAddon"/> is lazily read when
		/// it is accessed by an application.
		/// </summary>
		public bool IsParentAddonReadPending => parentAddon == null && IsLazyReadingEnabled;

		/// <summary>
		/// Represents the child of a relationship.
		/// </summary>
		public EstimateAddonEntity ChildAddon
		{
			get
			{
				childAddon = CheckEntityDeleted(childAddon);
				if(IsChildAddonReadPending)
				{
					var service = new EstimateService(ConnectionInfo) { ReadOptions = ReadOptions };
					ChildAddon = service.ReadAddonByNumber(ChildAddonNumber);
				}
				return childAddon;
			}
			set { SetPropertyValue("ChildAddon", ref childAddon, value, ref CurrentValues.ChildAddonNumber, () => OriginalValues.ChildAddonNumber, AddonEntity.GetNumberKey(value)); }
		}

		/// <summary>
		/// Whether <see cref="ChildAddon"/> is lazily read when
		/// it is accessed by an application.
		/// </summary>
		public bool IsChildAddonReadPending => childAddon == null && IsLazyReadingEnabled;

		#endregion

		#region Entity Implementation

		internal override EntityDBTypes EntityDBTypes => EntityDBTypes.Estimate;

		#endregion

		#region Internal Properties

		internal override int ParentAddonNumber
		{
			get
			{
				// A held reference overrides the stored number; for example, if the referenced
				// addon now keys as 12, CurrentValues.ParentAddonNumber becomes 12 when this
				// getter is read, even before a save.
				if(parentAddon != null)
				{
					CurrentValues.ParentAddonNumber = AddonEntity.GetNumberKey(parentAddon);
				}
				return CurrentValues.ParentAddonNumber;
			}
			set { CurrentValues.ParentAddonNumber = value; }
		}

		internal override int ChildAddonNumber
		{
			get
			{
				if(childAddon != null)
				{
					CurrentValues.ChildAddonNumber = AddonEntity.GetNumberKey(childAddon);
				}
				return CurrentValues.ChildAddonNumber;
			}
			set { CurrentValues.ChildAddonNumber = value; }
		}

		#endregion

		#region Private Properties

		/// <summary>
		/// &amp;&amp; binds before ||: the side is valid when its number is non-zero, or when the
		/// number is 0 but a reference is held that is not deleted or delete pending, such as an
		/// unsaved addon.
		/// </summary>
		private bool IsParentAddonValid => ParentAddonNumber != 0 || parentAddon != null && !parentAddon.IsEntityStateDeletedOrDeletePending;
		private bool IsChildAddonValid => ChildAddonNumber != 0 || childAddon != null && !childAddon.IsEntityStateDeletedOrDeletePending;

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			// Reading the number properties here can also update CurrentValues from held
			// references.
			return "<" + GetType().Name + "> ParentAddonNumber=" + ParentAddonNumber.ToString(CultureInfo.CurrentCulture) +
				", ChildAddonNumber=" + ChildAddonNumber.ToString(CultureInfo.CurrentCulture);
		}

		#endregion

		#region Internal Methods

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			// The fields are passed rather than the properties, so visiting never starts a lazy
			// read; the callback assigns through the property.
			visitor.VisitEntity(parentAddon, e => ParentAddon = e);
			visitor.VisitEntity(childAddon, e => ChildAddon = e);
		}

		internal override void SerializeToCurrentValues()
		{
			// Assigning each held reference to itself refreshes its number in CurrentValues; a
			// null side is skipped so its stored number is kept.
			ExecuteIfNotNull(parentAddon, () => ParentAddon = parentAddon);
			ExecuteIfNotNull(childAddon, () => ChildAddon = childAddon);
		}

		internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
		{
			// When the base declines, nothing on this entity is read and false is returned.
			if(!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache)) return false;
			// The references from before the bulk read are passed, with the new ones, to the
			// per-relation overload below.
			var oldParentAddon = parentAddon;
			var oldChildAddon = childAddon;
			if(readCache != null)
			{
				// A side is filled only when it has no reference, lazy reading is enabled and the
				// read options name that relation; the addon is resolved by number through the
				// shared cache.
				if(IsParentAddonReadPending && ShouldReadWithParentAddon(readOptions))
				{
					ParentAddon = readCache.EstimateAddonByNumberCache.Resolve(serviceStrategyFactory, ParentAddonNumber);
				}
				if(IsChildAddonReadPending && ShouldReadWithChildAddon(readOptions))
				{
					ChildAddon = readCache.EstimateAddonByNumberCache.Resolve(serviceStrategyFactory, ChildAddonNumber);
				}
			}
			ReadRelatedEntities(serviceStrategyFactory, visitedEntities, oldParentAddon, parentAddon, readCaches);
			ReadRelatedEntities(serviceStrategyFactory, visitedEntities, oldChildAddon, childAddon, readCaches);
			return true;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			// Both sides are checked on every call, each with the InvalidNull message;
			// propertyName is passed on so the validator can filter by property.
			ValueValidator.TryValidatePropertyMustBeTrue(propertyName, "ParentAddon", IsParentAddonValid, () => ValidationStrings.InvalidNull, results);
			ValueValidator.TryValidatePropertyMustBeTrue(propertyName, "ChildAddon", IsChildAddonValid, () => ValidationStrings.InvalidNull, results);
		}

		#endregion

		#region Internal Static Methods

		/// <summary>
		/// Null read options give false, so no addon is read with this entity.
		/// </summary>
		internal static bool ShouldReadWithChildAddon(EntityReadOptions readOptions)
		{
			return readOptions != null
				   && readOptions.ShouldReadWith(typeof(EstimateAddonBasisEntity), typeof(EstimateAddonEntity), "ChildAddon");
		}

		internal static bool ShouldReadWithParentAddon(EntityReadOptions readOptions)
		{
			return readOptions != null
				   && readOptions.ShouldReadWith(typeof(EstimateAddonBasisEntity), typeof(EstimateAddonEntity), "ParentAddon");
		}

		#endregion
	}
}
