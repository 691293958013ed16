/*
 * Represents a totals page template whose key is Name and whose identity is an integer Id, and
 * owns a lazily loaded collection of detail entities. New instances start AddPending with a pseudo
 * Id; HasBeenWritten, Equals and lazy reading all require an Id above zero. Details are read
 * through a service strategy the first time the Details getter runs, or are preloaded by
 * ReadRelatedEntities when the read options name Details. Original values are a snapshot taken
 * from current values on first access and are used for change detection. Delete always throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
	[EntityCollectionType(typeof(TotalsPageTemplateEntityCollection))]
	public sealed class TotalsPageTemplateEntity : Entity, IEquatable<TotalsPageTemplateEntity>
	{
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal const int MaximumNameLength = 100;

		private TotalsPageTemplateDetailEntityCollection details;
		private TotalsPageTemplateValues originalValues;

		#region Constructors

		/// <summary>
		/// Fresh values with a pseudo Id; the entity counts as written only once Id is above zero.
		/// </summary>
		internal TotalsPageTemplateEntity()
			: this(new TotalsPageTemplateValues(), EntityState.AddPending)
		{
			Id = NextPseudoInt32Id;
		}

		internal TotalsPageTemplateEntity(string name)
			: this()
		{
			Name = name;
		}

		/// <summary>
		/// Wraps values that already exist in the given state; no pseudo Id is assigned, so Id
		/// comes from values.
		/// </summary>
		internal TotalsPageTemplateEntity(TotalsPageTemplateValues values, EntityState entityState)
			: base(entityState)
		{
			CurrentValues = values;
		}

		#endregion Constructors

		#region Public Properties

		/// <summary>
		/// The cast throws InvalidCastException if the base connection info is of another type.
		/// </summary>
		public new StandardDBConnectionInfo ConnectionInfo
		{
			get { return (StandardDBConnectionInfo)base.ConnectionInfo; }
			internal set { base.ConnectionInfo = value; }
		}

		#endregion Public Properties

		[Key]
		public string Name
		{
			get { return CurrentValues.Name; }

			// Arguments are evaluated left to right, so OriginalValues.Name is read before the
			// change; if no snapshot exists yet it is taken first and holds the old name.
			internal set { SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name); }
		}

		internal TotalsPageTemplateDetailEntityCollection Details
		{
			get
			{
				// A stored template reads its details on first access, using a fresh read cache
				// and a factory that is disposed right after the read.
				if (IsDetailsReadPending)
				{
					EntityReadCacheSet readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);

					using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
					{
						ReadDetails(serviceStrategyFactory, readCache);
					}
				}

				// Makes the result non-null: if no read ran, or the read returned null, an empty
				// collection parented to this entity is created.
				EnsureDetailsExist();

				return details;
			}

			set
			{
				// Setting the collection's parent also stamps this entity onto every item in it.
				details = value;

				if (details != null)
				{
					details.ParentEntity = this;
				}
			}
		}

		internal bool IsDetailsReadPending
		{
			// Example: Id 7, no collection yet and lazy reading enabled gives true; once any
			// collection is assigned, even an empty one, it gives false.
			get { return Id > 0 && details == null && IsLazyReadingEnabled; }
		}

		internal override EntityDBTypes EntityDBTypes
		{
			get { return EntityDBTypes.StandardDB; }
		}

		internal bool IsNameModified
		{
			// Reading OriginalValues may take the snapshot at this moment, in which case both
			// names are equal and the result is false.
			get { return EntityStateNoUpdate == EntityState.Modified && CurrentValues.Name != OriginalValues.Name; }
		}

		internal int Id
		{
			get { return CurrentValues.Id; }

			set
			{
				CurrentValues.Id = value;
			}
		}

		internal TotalsPageTemplateValues CurrentValues { get; }

		/// <summary>
		/// The snapshot is taken on first access, so values changed earlier without touching
		/// OriginalValues, such as Id, become part of the original.
		/// </summary>
		internal TotalsPageTemplateValues OriginalValues
		{
			get
			{
				if (originalValues == null)
				{
					OriginalValues = CurrentValues.ShallowCopy();
				}

				return originalValues;
			}

			private set { originalValues = value; }
		}

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				// Without a snapshot the entity is reported unchanged, and this check does not
				// create one.
				if (originalValues == null)
				{
					return true;
				}

				SerializeToCurrentValues();

				return CurrentValues.ValuesEqual(OriginalValues);
			}
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected override bool HasBeenWritten
		{
			get { return Id > 0; }
		}

		#region Public Methods

		public bool Equals(TotalsPageTemplateEntity other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Distinct instances are equal only when their connections are compatible and they
			// share the same Id above zero; an unsaved instance equals only itself.
			return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as TotalsPageTemplateEntity);
		}

		public override int GetHashCode()
		{
			// Equal entities share an Id, so hashing on Id agrees with Equals.
			return ComputeHashCode(Id);
		}

		public override string ToString()
		{
			return "<" + GetType().Name + "> Name='" + Name + "'";
		}

		public override void Delete()
		{
			throw CreateDeleteNotSupportedException();
		}

		#endregion Public Methods

		internal static int GetKey(TotalsPageTemplateEntity entity)
		{
			// Null, deleted and delete-pending entities all map to key 0.
			if (entity == null || entity.IsEntityStateDeletedOrDeletePending)
			{
				return 0;
			}

			return entity.Id;
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			// Uses the field, so visiting never triggers a lazy read; a collection that was never
			// loaded is passed as null.
			visitor.VisitEntities(details);
		}

		/// <summary>
		/// Only Id is saved and restored; Rollback leaves every other value unchanged.
		/// </summary>
		internal override object GetDataForRollback()
		{
			return Id;
		}

		internal override void Rollback(object rollbackData)
		{
			Id = (int)rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			Id = NextPseudoInt32Id;
		}

		/// <summary>
		/// Empty in this class, so comparisons use CurrentValues exactly as they stand.
		/// </summary>
		internal override void SerializeToCurrentValues()
		{
		}

		internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
		{
			if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
			{
				return false;
			}

			// The collection held before any read is kept so that both the earlier and the current
			// collection can be passed to the base overload.
			TotalsPageTemplateDetailEntityCollection localDetails = details;

			// Preloads only when the base call supplied a read cache, the details are still unread
			// and the options name Details for this type.
			if (readCache != null && IsDetailsReadPending && ShouldReadWithDetails(readOptions))
			{
				ReadDetails(serviceStrategyFactory, readCache);
			}

			ReadRelatedEntities(serviceStrategyFactory, visitedEntities, localDetails, details, readCaches);

			return true;
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected override void OnEntityStateChanged()
		{
			base.OnEntityStateChanged();

			this.SetDeletedAndClearIfNeeded(details);

			// Entering AddPending gives a new template an empty details collection right away.
			if (EntityStateNoUpdate == EntityState.AddPending)
			{
				EnsureDetailsExist();
			}
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected override void TryValidateProperty(string propertyName, ICollection< ValidationResult > results)
		{
			// Passes Name and its 100-character limit to the shared string validator, which adds
			// any failures to results.
			StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(Name), MaximumNameLength, Name, results);
		}

		#region Private Methods

		private void ReadDetails(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
		{
			IStandardDBServiceStrategy serviceStrategy = serviceStrategyFactory.CreateStandardDBServiceStrategy(ConnectionInfo, ReadOptions, readCache);
			// The setter parents the returned collection to this entity.
			Details = serviceStrategy.ReadTotalsPageTemplateDetails(Id);
		}

		private void EnsureDetailsExist()
		{
			if (details == null)
			{
				Details = new TotalsPageTemplateDetailEntityCollection { ParentEntity = this };
			}
		}

		#endregion Private Methods

		internal static bool ShouldReadWithDetails(EntityReadOptions readOptions)
		{
			// Null options mean the details are not preloaded.
			return readOptions != null && readOptions.ShouldReadWith(typeof(TotalsPageTemplateEntity), typeof(TotalsPageTemplateDetailEntityCollection), nameof(Details));
		}
	}
}
