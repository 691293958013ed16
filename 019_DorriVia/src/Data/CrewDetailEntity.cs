using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Algorithms;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
	/// <summary>
	/// Represents a crew detail entity.
	/// </summary>
	[EntityCollectionType(typeof(CrewDetailEntityCollection))]
	public sealed class CrewDetailEntity : Entity, IEquatable<CrewDetailEntity>
	{
		#region Static Methods
		internal static bool ShouldReadWithCrewResource(EntityReadOptions readOptions)
		{
			// Only an explicit request in the read options for the "CrewResource" relation enables
			// the eager read. Null options never do.
			return readOptions != null && readOptions.ShouldReadWith(typeof(CrewDetailEntity), typeof(CrewResourceEntity), "CrewResource");
		}

		internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
		{
			return readOptions != null && readOptions.ShouldReadWith(typeof(CrewDetailEntity), typeof(CrewEntity), "ParentEntity");
		}

		#endregion
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CrewDetailEntity"/> class.
		/// </summary>
		public CrewDetailEntity()
			: this(new CrewDetailValues(), EntityState.AddPending)
		{
			// A new detail gets a pseudo id. HasBeenWritten and Equals treat only an Id above zero
			// as written.
			Id = NextPseudoInt32Id;
		}

		internal CrewDetailEntity(CrewDetailValues values, EntityState entityState)
			: base(entityState)
		{
			CurrentValues = values;
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Gets the crew resource.
		/// </summary>
		/// <value><para>The crew resource.</para></value>
		public CrewResourceEntity CrewResource
		{
			get
			{
				crewResource = CheckEntityDeleted(crewResource);
				// The read goes through the setter, so CurrentValues.CrewResourceId stays in step
				// with the loaded entity.
				if (IsCrewResourceReadPending)
				{
					var service = new CrewService(ConnectionInfo) { ReadOptions = ReadOptions };
					CrewResource = service.ReadCrewResourceById(CurrentValues.CrewResourceId);
				}
				return crewResource;
			}
			set
			{
				// The stored id is the key of the new value, not a separately supplied id, so id
				// and entity cannot disagree.
				SetPropertyValue("CrewResource", ref crewResource, value, ref CurrentValues.CrewResourceId, () => OriginalValues.CrewResourceId, CrewResourceEntity.GetKey(value));
			}
		}

		/// <summary>
		/// Gets a value indicating whether a value is pending from a read operation for the "CrewResource" property.
		/// </summary>
		/// <value><para>A value indicating whether a value is pending from a read operation for the "CrewResource" property.</para></value>
		public bool IsCrewResourceReadPending
		{
			// An id of 0 means no resource, so nothing is read. Once a resource is loaded or
			// assigned, no further read happens.
			get { return CrewResourceId != 0 && crewResource == null && IsLazyReadingEnabled; }
		}

		/// <summary>
		/// Gets or sets the quantity of the crew resource in the crew.
		/// </summary>
		/// <value><para>The quantity of the crew resource in the crew.</para></value>
		public double Quantity
		{
			get { return CurrentValues.Quantity; }
			set { SetPropertyValue("Quantity", ref CurrentValues.Quantity, value, OriginalValues.Quantity); }
		}

		#endregion
		#region Internal Properties

		/// <summary>
		/// Gets the unique identifier for the detail entity.
		/// </summary>
		internal int Id { get { return CurrentValues.Id; } set { CurrentValues.Id = value; } }

		/// <summary>
		/// Gets the unique identifier for the detail entity's parent entity.
		/// </summary>
		internal int ParentId
		{
			get
			{
				// The id is refreshed from the attached parent on every read, so a parent whose Id
				// changes after attaching is still reflected.
				if (ParentEntity != null)
				{
					CurrentValues.CrewId = CrewEntity.GetKey(ParentEntity);
				}
				return CurrentValues.CrewId;
			}
			set
			{
				CurrentValues.CrewId = value;
			}
		}

		#endregion
		#region Entity Overrides

		internal override EntityDBTypes EntityDBTypes { get { return EntityDBTypes.StandardDBAndEstimate; } }

		internal CrewDetailValues CurrentValues { get; private set; }

		/// <summary>
		/// The snapshot of original values is taken on first access, as a shallow copy of the
		/// current values at that moment.
		/// </summary>
		internal CrewDetailValues OriginalValues { get { OriginalValues = originalValues ?? CurrentValues.ShallowCopy(); return originalValues; } private set { originalValues = value; } }

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				// Without a snapshot nothing has been recorded as changed, so serializing and
				// comparing are skipped.
				if (originalValues == null)
				{
					return true;
				}
				// Related-entity ids must be copied into CurrentValues first, or a changed
				// resource or parent would compare as unchanged.
				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual(OriginalValues);
			}
		}

		#endregion
		#region Value Properties

		internal int CrewResourceId
		{
			get
			{
				// An attached resource wins over the stored id, so the key is re-read in case that
				// resource's Id has changed.
				if (crewResource != null)
				{
					CurrentValues.CrewResourceId = CrewResourceEntity.GetKey(crewResource);
				}
				return CurrentValues.CrewResourceId;
			}
			set
			{
				CurrentValues.CrewResourceId = value;
			}
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Gets a value indicating whether or not the entity has been written to the database.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten { get { return Id > 0; } }

		/// <summary>
		/// Gets the parent entity for the entity.
		/// </summary>
		/// <value><para>The parent entity for the entity, or null if this entity has no parent.</para></value>
		public CrewEntity ParentEntity
		{
			get
			{
				return parentEntity;
			}
			internal set
			{
				// The old id is read while parentEntity still holds the previous parent. After the
				// assignment below it can no longer be recovered.
				int originalParentId = ParentId;
				ParentId = CrewEntity.GetKey(value);

				var isParentIdModification = CrewEntity.GetKey(value) != originalParentId;

				parentEntity = value;

				// Only an Unchanged entity is promoted to Modified. Add-pending or delete-pending
				// states are left as they are.
				if (isParentIdModification && EntityStateNoUpdate == EntityState.Unchanged)
				{
					EntityState = EntityState.Modified;
				}
			}
		}

		#endregion

		#region Private Properties and Backing Fields

		/// <summary>
		/// This is true for a non-zero stored id, or for an attached resource that is neither
		/// deleted nor delete-pending.
		/// </summary>
		private bool IsCrewResourceValid { get { return CrewResourceId != 0 || crewResource != null && !crewResource.IsEntityStateDeletedOrDeletePending; } }

		private CrewResourceEntity crewResource;
		private CrewEntity parentEntity;
		private CrewDetailValues originalValues;

		#endregion

		#region Public Methods

		/// <summary>
		/// Marks the entity for pending delete until the underlying structure is deleted by a call to <see cref="Estimate.Save"/>.
		/// </summary>
		public override void Delete()
		{
			SetDeletePending();
		}

		/// <inheritdoc/>
		public bool Equals(CrewDetailEntity other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Distinct instances are equal only with the same Id above zero, so two unsaved
			// details are never equal.
			return IsCompatibleConnectionInfo(other.ConnectionInfo)
				&& Id == other.Id && Id > 0;
		}

		/// <inheritdoc/>
		public override bool Equals(object obj)
		{
			var detail = obj as CrewDetailEntity;

			return detail != null && Equals(detail);
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			return ComputeHashCode(Id);
		}

		/// <inheritdoc/>
		public override string ToString()
		{
			// Quantity is formatted with the current culture, so the text varies by locale.
			return "<" + GetType().Name + "> Quantity=" + Quantity.ToString(System.Globalization.CultureInfo.CurrentCulture);
		}


		#endregion

		#region Internal Methods

		#region Entity Method Overrides

		internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
		{
			// Create a raw entity
			var entity = CreateDeepCopy<CrewDetailEntity>(map);

			// Copy properties
			entity.CurrentValues = CurrentValues.ShallowCopy();
			// The copy's originals are the source's current values, not its originals, so the
			// source's pending edits do not show as changes. Only the Id differs: 0 here and a
			// pseudo id below.
			entity.OriginalValues = CurrentValues.ShallowCopy();
			entity.OriginalValues.Id = 0;

			// Set invalid value for id so that any attempts will be written as an insert statement will not have the same id as the source entity
			entity.SetInvalidIdentity();

			// Copy and resolve related entities
			entity.CrewResource = DeepCopy(CrewResource, map);
			// Related entities are copied through the shared map, and assigned through the setters
			// so the copy's ids follow its copied resource and parent.
			entity.ParentEntity = DeepCopy(ParentEntity, map);

			return entity;
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			// The callbacks go through the setters, so a replaced entity also updates the stored
			// ids and change tracking.
			visitor.VisitEntity<CrewEntity>(parentEntity, e => ParentEntity = e);
			visitor.VisitEntity<CrewResourceEntity>(crewResource, e => CrewResource = e);
		}

		internal override object GetDataForRollback()
		{
			// Only the Id is captured, and a rollback restores nothing else.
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

		internal override void SerializeToCurrentValues()
		{
			CurrentValues.CrewId = ParentId;
			// Reassigning through the setter refreshes CurrentValues.CrewResourceId from the
			// resource's current key.
			ExecuteIfNotNull(crewResource, () => CrewResource = crewResource);
		}

		internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
		{
			if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
			{
				return false;
			}

			// The reference held before the read is kept so the helper below gets both the
			// previous and the resolved resource.
			var crewResourceCopy = crewResource;

			// The resource is resolved from the shared cache only when a cache exists, a read is
			// pending and the options request it.
			if (readCache != null && IsCrewResourceReadPending && ShouldReadWithCrewResource(readOptions))
			{
				CrewResource = readCache.CrewResourceByIdCache.Resolve(serviceStrategyFactory, CrewResourceId);
			}

			ReadRelatedEntities(serviceStrategyFactory, visitedEntities, crewResourceCopy, crewResource, readCaches);

			return true;
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		#endregion
		#region Entity Property Overrides
		#endregion
		#region Entity Validate Method Overrides

		/// <summary>
		/// Validates the specified entity property value.
		/// </summary>
		/// <param name="propertyName">The property to validate.</param>
		/// <param name="results">The validation results.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			ValueValidator.TryValidatePropertyParentEntity(propertyName, "ParentEntity", ParentEntity, ParentId, results);
			ValueValidator.TryValidatePropertyMustBeTrue(propertyName, "CrewResource", IsCrewResourceValid, () => ValidationStrings.InvalidNull, results);
		}

		#endregion

		#endregion

		#region Private Methods

		#region Value Helper Methods
		#endregion
		#region Entity Property Helper Methods
		#endregion
		#region Child Entity Helper Methods
		#endregion
		#region Validation Helper Methods
		#endregion

		#endregion
	}
}
