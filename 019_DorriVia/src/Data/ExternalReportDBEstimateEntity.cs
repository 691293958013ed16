using System;
using System.Collections.Generic;
using ComponentModel = System.ComponentModel;
using DataAnnotations = System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
	/// <summary>
	/// Represents an External Reporting Database Estimate.
	/// </summary>
	[EntityCollectionType(typeof(ExternalReportDBEstimateEntityCollection))]
	public sealed class ExternalReportDBEstimateEntity : Entity, IEquatable<ExternalReportDBEstimateEntity>
	{
		ExternalReportDBConfigurationEntity parentEntity;
		EstimateConnectionInfo estimateConnectionInfo;
		ExternalReportDBEstimateValues originalValues;

		/// <summary>
		/// Initializes a new instance of the <see cref="ExternalReportDBEstimateEntity"/> class.
		/// </summary>
		public ExternalReportDBEstimateEntity() : this(new ExternalReportDBEstimateValues(), EntityState.AddPending)
		{
			// A new entity takes a pseudo id, which is never positive, so HasBeenWritten stays
			// false and Equals matches it only by reference until a saved id replaces it.
			Id = NextPseudoInt32Id;
		}

		internal ExternalReportDBEstimateEntity(ExternalReportDBEstimateValues values, EntityState entityState) : base(entityState)
		{
			CurrentValues = values;
		}

		#region Entity Object Model Properties

		/// <summary>
		/// Gets the connection information.
		/// </summary>
		/// <value>The connection information.</value>
		public new EstimateDBConnectionInfo ConnectionInfo
		{
			get { return (EstimateDBConnectionInfo)base.ConnectionInfo; }
			internal set { base.ConnectionInfo = value; }
		}

		/// <summary>
		/// Gets or sets the estimate connection info entity.
		/// </summary>
		/// <value>The estimate connection info entity.</value>
		[DataAnnotations.Key]
		public EstimateConnectionInfo EstimateConnectionInfo
		{
			get { return estimateConnectionInfo; }
			internal set
			{
				estimateConnectionInfo = value;
				// A null estimate stores 0 as the key, so clearing the estimate registers as a
				// change against the original id.
				int estimateId = value != null ? value.Identity : 0;
				SetPropertyValue<Int32>("EstimateConnectionInfo", ref CurrentValues.EstimateId, estimateId, OriginalValues.EstimateId);
			}
		}

		#endregion Entity Object Model Properties

		#region Association Accessors/Mutators

		internal ExternalReportDBConfigurationEntity ParentEntity
		{
			get { return parentEntity; }
			set
			{
				// The old id must be read before ParentId is overwritten, since the ParentId
				// getter recomputes it from the current parent.
				int originalParentId = ParentId;
				ParentId = ExternalReportDBConfigurationEntity.GetKey(value);
				bool shouldForceModifiedState = ExternalReportDBConfigurationEntity.GetKey(value) != originalParentId;

				parentEntity = value;

				// A new parent key marks an unchanged entity as modified so the move is saved;
				// entities that are added, pending or deleted keep their state.
				if (shouldForceModifiedState && EntityStateNoUpdate == EntityState.Unchanged)
					EntityState = EntityState.Modified;
			}
		}

		#endregion Association Accessors/Mutators

		#region Internal Properties

		internal ExternalReportDBEstimateValues CurrentValues { get; }
		internal ExternalReportDBEstimateValues OriginalValues
		{
			get
			{
				// The original values are copied on first read, so the first property write
				// records the state from before that write.
				if (originalValues == null)
					OriginalValues = CurrentValues.ShallowCopy();

				return originalValues;
			}
			private set { originalValues = value; }
		}

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				// With no original values yet, nothing has been changed since the last load or
				// save.
				if (originalValues == null)
					return true;

				// The key fields are refreshed from the linked entities first, so a parent that
				// has since received its saved id is compared by that id.
				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual(OriginalValues);
			}
		}

		internal Int32 Id
		{
			get { return CurrentValues.Id; }
			set { CurrentValues.Id = value; }
		}

		internal Int32 ParentId
		{
			get
			{
				// A linked parent always takes priority over the stored id, so the stored id
				// follows the parent's key after the parent is saved.
				if (ParentEntity != null)
					CurrentValues.ExternalReportDBConfigurationId = ExternalReportDBConfigurationEntity.GetKey(ParentEntity);

				return CurrentValues.ExternalReportDBConfigurationId;
			}
			set { CurrentValues.ExternalReportDBConfigurationId = value; }
		}

		#endregion Internal Properties

		#region Internal Methods

		internal override EntityDBTypes EntityDBTypes
		{
			get { return EntityDBTypes.EstimateDB; }
		}

		#endregion Internal Methods

		#region Protected Methods

		[ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Never)]
		protected override bool HasBeenWritten
		{
			// Only ids from the database are positive; pseudo ids from NextPseudoInt32Id are not.
			get { return Id > 0; }
		}

		#endregion Protected Methods

		#region Public Methods

		/// <summary>
		/// Deletes this instance.
		/// </summary>
		/// <exception cref="NotSupportedException">Always</exception>
		public override void Delete()
		{
			throw CreateDeleteNotSupportedException();
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to this
		/// instance.
		/// </summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>
		///    <c>true</c> if the specified <see cref="System.Object"/> is equal to
		/// this instance; otherwise, <c>false</c>.
		/// </returns>
		public bool Equals(ExternalReportDBEstimateEntity other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			// Unsaved entities (Id of 0 or less) are equal only to themselves, so two new entities
			// never match just because their pseudo ids agree.
			return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to this
		/// instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance;
		/// otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(Object obj)
		{
			ExternalReportDBEstimateEntity other = obj as ExternalReportDBEstimateEntity;
			return other != null && Equals(other);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures
		/// like a hash table.
		/// </returns>
		public override int GetHashCode()
		{
			// The hash uses only Id, so an entity kept in a hash set must be re-added after a save
			// changes its Id.
			return this.ComputeHashCode(Id);
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			return "<" + GetType().Name + "> " +
				nameof(EstimateConnectionInfo) + "=" + (EstimateConnectionInfo?.Name ?? String.Empty);
		}

		#endregion Public Methods

		#region Internal Static Methods

		internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
		{
			return readOptions != null &&
				readOptions.ShouldReadWith(typeof(ExternalReportDBEstimateEntity),
					typeof(ExternalReportDBConfigurationEntity), nameof(ParentEntity));
		}

		#endregion Internal Static Methods

		#region IVisitableEntity Members

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			// The visitor may hand back a replacement parent, which goes through the setter so
			// ParentId and the state follow it.
			visitor.VisitEntity(parentEntity, e => ParentEntity = e);
		}

		#endregion IVisitableEntity Members

		#region IRollbackTarget Members

		/// <summary>
		/// Only Id is rolled back: a failed save restores the pseudo id that was given out before
		/// the insert.
		/// </summary>
		internal override object GetDataForRollback()
		{
			return Id;
		}

		internal override void Rollback(Object rollbackData)
		{
			Id = (int)rollbackData;
		}

		#endregion IRollbackTarget Members

		#region IAutomaticIdentity Members

		internal override void SetInvalidIdentity()
		{
			Id = NextPseudoInt32Id;
		}

		#endregion IAutomaticIdentity Members

		#region IStatePersistent Members

		internal override void SerializeToCurrentValues()
		{
			// The estimate id is written only when an estimate is linked, so a stored id stays
			// after load when the estimate object was never attached.
			CurrentValues.ExternalReportDBConfigurationId = ParentId;
			if (EstimateConnectionInfo != null)
				CurrentValues.EstimateId = EstimateConnectionInfo.Identity;
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		#endregion IStatePersistent Members

		#region IValidating Members

		protected override void TryValidateProperty(String propertyName, ICollection<DataAnnotations.ValidationResult> results)
		{
			// Only the parent link is validated; the estimate key has no rule here.
			ValueValidator.TryValidatePropertyParentEntity(propertyName, nameof(ParentEntity), ParentEntity, ParentId, results);
		}

		#endregion IValidating Members
	}
}
