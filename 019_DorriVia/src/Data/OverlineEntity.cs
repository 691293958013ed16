/*
 * An overline record of the estimate database keeps its column values in a live OverlineValues
 * object and, once a change is first tracked, a shallow snapshot of the original values for change
 * detection. Four related records (alternate, alternate status, assembly, unit) are held as cached
 * references beside their keys. The key getters refresh each key from its cached reference, and
 * the navigation getters read a missing reference through a service when lazy reading allows.
 * ReadRelatedEntities fills pending references in bulk from read caches, and equality and hashing
 * rest on Id.
 */
namespace DorriVia.Data
{
	using DorriVia.Data.EntityValues;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;

/// <summary>An entity representing an overline record of the estimate database.</summary>
	[EntityCollectionTypeAttribute(typeof(OverlineEntityCollection))]
	public sealed class OverlineEntity : Entity, IEquatable<OverlineEntity>
	{
		/// <summary>
		/// Cached related entity; when null, the key in CurrentValues alone describes the relation.
		/// </summary>
		private AlternateEntity alternate;
		private AlternateStatusEntity alternateStatus;
		private EstimateAssemblyEntity assembly;
		private UnitEntity unit;
		/// <summary>
		/// Stays null until OriginalValues is first read; while null, the entity counts as
		/// unchanged.
		/// </summary>
		private OverlineValues originalValues;

		/// <summary>
		///  Initialize a new <see cref="OverlineEntity"/> object.
		/// </summary>
		public OverlineEntity()
			: this(new OverlineValues(), EntityState.AddPending)
		{
			// The pseudo id stands in until the record is stored; HasBeenWritten and Equals treat
			// only positive ids as stored records.
			this.Id = NextPseudoInt32Id;
		}

		/// <summary>
		/// The values object is stored as given, not copied, so later property sets change it in
		/// place.
		/// </summary>
		internal OverlineEntity(OverlineValues values, EntityState entityState)
			: base(entityState)
		{
			this.CurrentValues = values;
		}

		/// <summary>
		/// The cast throws InvalidCastException if the base connection is any other type.
		/// </summary>
		public new EstimateConnectionInfo ConnectionInfo
		{
			get
			{
				return (EstimateConnectionInfo)base.ConnectionInfo;
			}
			internal set
			{
				base.ConnectionInfo = value;
			}
		}

		/// <summary>Get or set the value of the Note column.</summary>
		public string Note
		{
			get
			{
				return CurrentValues.Note;
			}
			set
			{
				// The original note is read before the call runs, so the first edit snapshots the
				// values before they change.
				this.SetPropertyValue("Note", ref CurrentValues.Note, value, this.OriginalValues.Note);
			}
		}

		/// <summary>Get the entity referred to by the related column.</summary>
		public AlternateEntity Alternate
		{
			get
			{
				// The cached reference passes through CheckEntityDeleted first, and the pending
				// check below uses what it returns.
				this.alternate = CheckEntityDeleted(this.alternate);
				if (this.IsAlternateReadPending)
				{
					AlternateService service = new AlternateService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
					// Assigning through the property rather than the field keeps the key and
					// change tracking in step with the loaded entity.
					this.Alternate = service.ReadAlternateById(this.AlternateId);
				}

				return this.alternate;
			}
			set
			{
				this.SetPropertyValue("Alternate", ref this.alternate, value, ref this.CurrentValues.AlternateId, () => this.OriginalValues.AlternateId, AlternateEntity.GetKey(value));
			}
		}

		/// <summary>Get whether <see cref="Alternate"/> needs to perform a read.</summary>
		public bool IsAlternateReadPending
		{
			get
			{
				// A key of 0 means no related alternate, so nothing is read for it.
				return this.AlternateId != 0 && this.alternate == null && this.IsLazyReadingEnabled;
			}
		}

		/// <summary>Get the entity referred to by the related column.</summary>
		public AlternateStatusEntity AlternateStatus
		{
			get
			{
				this.alternateStatus = CheckEntityDeleted(this.alternateStatus);
				if (this.IsAlternateStatusReadPending)
				{
					AlternateService service = new AlternateService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
					this.AlternateStatus = service.ReadAlternateStatusById(this.AlternateStatusId);
				}

				return this.alternateStatus;
			}
			set
			{
				this.SetPropertyValue("AlternateStatus", ref this.alternateStatus, value, ref this.CurrentValues.AlternateStatusId, () => this.OriginalValues.AlternateStatusId, AlternateStatusEntity.GetKey(value));
			}
		}

		/// <summary>Get whether <see cref="AlternateStatus"/> needs to perform a read.</summary>
		public bool IsAlternateStatusReadPending
		{
			get
			{
				return this.AlternateStatusId != 0 && this.alternateStatus == null && this.IsLazyReadingEnabled;
			}
		}

		/// <summary>Get the entity referred to by the related column.</summary>
		public EstimateAssemblyEntity Assembly
		{
			get
			{
				this.assembly = CheckEntityDeleted(this.assembly);
				if (this.IsAssemblyReadPending)
				{
					EstimateAssemblyService service = new EstimateAssemblyService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
					this.Assembly = service.ReadAssemblyById(this.AssemblyId);
				}

				return this.assembly;
			}
			set
			{
				this.SetPropertyValue("Assembly", ref this.assembly, value, ref this.CurrentValues.AssemblyId, () => this.OriginalValues.AssemblyId, AssemblyEntity.GetKey(value));
			}
		}

		/// <summary>Get whether <see cref="Assembly"/> needs to perform a read.</summary>
		public bool IsAssemblyReadPending
		{
			get
			{
				return this.AssemblyId != 0 && this.assembly == null && this.IsLazyReadingEnabled;
			}
		}

		/// <summary>Get the entity referred to by the related column.</summary>
		public UnitEntity Unit
		{
			get
			{
				this.unit = CheckEntityDeleted(this.unit);
				if (this.IsUnitReadPending)
				{
					// The unit is read by name; UnitName equals CurrentValues.UnitName here
					// because the cached unit is null.
					UnitService service = new UnitService(this.ConnectionInfo);
					this.Unit = service.ReadUnit(this.CurrentValues.UnitName);
				}

				return this.unit;
			}
			set
			{
				this.SetPropertyValue("Unit", ref this.unit, value, ref this.CurrentValues.UnitName, () => this.OriginalValues.UnitName, UnitEntity.GetNameKey(value));
			}
		}

		/// <summary>Get whether <see cref="Unit"/> needs to perform a read.</summary>
		public bool IsUnitReadPending
		{
			get
			{
				// A null or empty name means no unit.
				return !string.IsNullOrEmpty(this.UnitName) && this.unit == null && this.IsLazyReadingEnabled;
			}
		}

			internal override EntityDBTypes EntityDBTypes
			{
				get
				{
					return EntityDBTypes.Estimate;
				}
			}

			internal int Id
			{
				get
				{
					return this.CurrentValues.Id;
				}
				set
				{
					this.CurrentValues.Id = value;
				}
			}

			/// <summary>
			/// Getter-only, so the same values object lives as long as the entity; setters change
			/// its fields through ref.
			/// </summary>
			internal OverlineValues CurrentValues { get; }

			internal OverlineValues OriginalValues
			{
				get
				{
					if (this.originalValues == null)
					{
						// The snapshot is taken lazily, at the first read of OriginalValues.
						this.OriginalValues = this.CurrentValues.ShallowCopy();
					}

					return this.originalValues;
				}

				private set
				{
					this.originalValues = value;
				}
			}

			internal override bool AreCurrentValuesEqualToOriginalValues
			{
				get
				{
					// Without a snapshot no change has been tracked since loading or the last
					// SetOriginalValuesToNull.
					if (this.originalValues == null)
					{
						return true;
					}

					// Keys are refreshed from cached references first; for example, an alternate
					// assigned with key 0 and later given id 42 makes AlternateId 42 before the
					// comparison.
					this.SerializeToCurrentValues();
					return this.CurrentValues.ValuesEqual(this.OriginalValues);
				}
			}

			internal int AlternateId
			{
				get
				{
					// This getter has a side effect: it writes the cached reference's current key
					// back into CurrentValues.
					if (this.alternate != null)
					{
						this.CurrentValues.AlternateId = AlternateEntity.GetKey(this.alternate);
					}

					return this.CurrentValues.AlternateId;
				}
				set
				{
					this.CurrentValues.AlternateId = value;
				}
			}

			internal int AlternateStatusId
			{
				get
				{
					if (this.alternateStatus != null)
					{
						this.CurrentValues.AlternateStatusId = AlternateStatusEntity.GetKey(this.alternateStatus);
					}

					return this.CurrentValues.AlternateStatusId;
				}
				set
				{
					this.CurrentValues.AlternateStatusId = value;
				}
			}

			internal int AssemblyId
			{
				get
				{
					if (this.assembly != null)
					{
						this.CurrentValues.AssemblyId = AssemblyEntity.GetKey(this.assembly);
					}

					return this.CurrentValues.AssemblyId;
				}
				set
				{
					this.CurrentValues.AssemblyId = value;
				}
			}

			internal string UnitName
			{
				get
				{
					if (this.unit != null)
					{
						this.CurrentValues.UnitName = UnitEntity.GetNameKey(this.unit);
					}

					return this.CurrentValues.UnitName;
				}
				set
				{
					// Null is stored as an empty string, so IsUnitReadPending and comparisons see
					// one form for no unit.
					this.CurrentValues.UnitName = value ?? string.Empty;
				}
			}

	/// <summary>Gets a value indicating whether the entity has been written to persistent storage.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten
		{
			get
			{
				// A stored record has a positive id.
				return this.Id > 0;
			}
		}

		/// <summary>In derived classes, this method queues the entity for physical deletion from persistent storage during the next call to <b>Update</b>.</summary>
		public override void Delete()
		{
			// Only the entity state changes here; nothing is removed yet.
			this.SetDeletePending();
		}

		public bool Equals(OverlineEntity other)
		{
			if (other == null)
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Two distinct instances are equal only with a compatible connection and the same
			// positive id; two unsaved entities never match, even with equal ids.
			return this.IsCompatibleConnectionInfo(other.ConnectionInfo)
				&& this.Id == other.Id
				&& this.Id > 0;
		}

		public override bool Equals(object obj)
		{
			var other = obj as OverlineEntity;
			return other != null && this.Equals(other);
		}

		public override int GetHashCode()
		{
			// Id can change through Rollback and SetInvalidIdentity, which changes this hash.
			return this.ComputeHashCode(this.Id);
		}

		public override string ToString()
		{
			return $"<{this.GetType().Name}>";
		}

		internal static int GetKey(OverlineEntity entity)
		{
			// A deleted or delete-pending entity yields 0, the same key as no reference at all.
			return entity == null || entity.IsEntityStateDeletedOrDeletePending ? 0 : entity.Id;
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			// The visitor gets the raw field, so no lazy read is triggered, and a callback that
			// assigns through the property.
			visitor.VisitEntity(this.alternate, e => this.Alternate = e);
			visitor.VisitEntity(this.alternateStatus, e => this.AlternateStatus = e);
			visitor.VisitEntity(this.assembly, e => this.Assembly = e);
			visitor.VisitEntity(this.unit, e => this.Unit = e);
		}

		/// <summary>
		/// Only the Id is saved for rollback; Rollback restores it, and SetInvalidIdentity hands
		/// out a fresh pseudo id.
		/// </summary>
		internal override object GetDataForRollback() => this.Id;
		internal override void Rollback(object rollbackData) => this.Id = (int)rollbackData;
		internal override void SetInvalidIdentity() => this.Id = NextPseudoInt32Id;

		internal override void SerializeToCurrentValues()
		{
			// Each reference is copied to a local so the lambda assigns the value seen now;
			// reassigning through the setter refreshes its key.
			AlternateEntity alternateLocal = this.alternate;
			ExecuteIfNotNull(alternateLocal, () => this.Alternate = alternateLocal);
			AlternateStatusEntity alternateStatusLocal = this.alternateStatus;
			ExecuteIfNotNull(alternateStatusLocal, () => this.AlternateStatus = alternateStatusLocal);
			EstimateAssemblyEntity assemblyLocal = this.assembly;
			ExecuteIfNotNull(assemblyLocal, () => this.Assembly = assemblyLocal);
			UnitEntity unitLocal = this.unit;
			ExecuteIfNotNull(unitLocal, () => this.Unit = unitLocal);
		}

		internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
		{
			// When the base call returns false, no related reads happen and false is passed on.
			if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
			{
				return false;
			}

			// References are captured before cache resolution so the calls below receive both the
			// old and the new reference.
			AlternateEntity localAlternate = this.alternate;
			AlternateStatusEntity localAlternateStatus = this.alternateStatus;
			EstimateAssemblyEntity localAssembly = this.assembly;
			UnitEntity localUnit = this.unit;

			// With no cache for this connection nothing is resolved here, but the recursive calls
			// below still run.
			if (readCache != null)
			{
				// A relation is resolved only when it is still pending and the read options
				// request it.
				if (this.IsAlternateReadPending && ShouldReadWithAlternate(readOptions))
				{
					this.Alternate = readCache.AlternateCache.Resolve(serviceStrategyFactory, this.AlternateId);
				}

				if (this.IsAlternateStatusReadPending && ShouldReadWithAlternateStatus(readOptions))
				{
					this.AlternateStatus = readCache.AlternateStatusCache.Resolve(serviceStrategyFactory, this.AlternateStatusId);
				}

				if (this.IsAssemblyReadPending && ShouldReadWithAssembly(readOptions))
				{
					this.Assembly = readCache.EstimateAssemblyCache.Resolve(serviceStrategyFactory, this.AssemblyId);
				}

				if (this.IsUnitReadPending && ShouldReadWithUnit(readOptions))
				{
					this.Unit = readCache.UnitByNameCache.Resolve(serviceStrategyFactory, this.UnitName);
				}
			}

			// Each call gets the reference from before and after resolution and passes the shared
			// read caches on.
			this.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, localAlternate, this.alternate, readCaches);
			this.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, localAlternateStatus, this.alternateStatus, readCaches);
			this.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, localAssembly, this.assembly, readCaches);
			this.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, localUnit, this.unit, readCaches);

			return true;
		}

		internal override void SetOriginalValuesToNull()
		{
			// Dropping the snapshot makes the entity count as unchanged until the next tracked
			// edit.
			this.OriginalValues = null;
		}

		/// <summary>Perform entity validation against a single property.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
		}

		/// <summary>
		/// Null read options give false, so the relation is not read eagerly.
		/// </summary>
		internal static bool ShouldReadWithAlternate(EntityReadOptions readOptions) => readOptions?.ShouldReadWith(typeof(OverlineEntity), typeof(AlternateEntity), "Alternate") == true;
		internal static bool ShouldReadWithAlternateStatus(EntityReadOptions readOptions) => readOptions?.ShouldReadWith(typeof(OverlineEntity), typeof(AlternateStatusEntity), "AlternateStatus") == true;
		internal static bool ShouldReadWithAssembly(EntityReadOptions readOptions) => readOptions?.ShouldReadWith(typeof(OverlineEntity), typeof(EstimateAssemblyEntity), "Assembly") == true;
		internal static bool ShouldReadWithUnit(EntityReadOptions readOptions) => readOptions?.ShouldReadWith(typeof(OverlineEntity), typeof(UnitEntity), "Unit") == true;
	}
}
