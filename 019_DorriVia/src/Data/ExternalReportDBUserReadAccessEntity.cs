using System;
using System.Collections.Generic;
using ComponentModel = System.ComponentModel;
using DataAnnotations = System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
	/// <summary>
	/// Entity class representing a user given read access to an exported report database.
	/// </summary>
	[EntityCollectionType(typeof(ExternalReportDBUserReadAccessEntityCollection))]
	public sealed class ExternalReportDBUserReadAccessEntity : Entity, IEquatable<ExternalReportDBUserReadAccessEntity>
	{
		ExternalReportDBConfigurationEntity parentEntity;
		SecurityUserEntity user;
		ExternalReportDBUserReadAccessValues originalValues;

		internal ExternalReportDBUserReadAccessEntity() : this(new ExternalReportDBUserReadAccessValues(), EntityState.AddPending)
		{
			Id = NextPseudoInt32Id;
		}

		internal ExternalReportDBUserReadAccessEntity(ExternalReportDBUserReadAccessValues values, EntityState entityState) : base(entityState)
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
		/// Gets or sets the user entity.
		/// </summary>
		/// <value>The user entity.</value>
		[DataAnnotations.Key]
		public SecurityUserEntity User
		{
			get
			{
				// A user that has since been deleted is dropped from the cached reference whenever
				// User is read.
				user = CheckEntityDeleted(user);
				return user;
			}
			internal set
			{
				user = value;
				// The user is keyed by name; a null user stores an empty name, which counts as a
				// change.
				var userName = value != null ? value.Name : String.Empty;
				SetPropertyValue(nameof(User), ref CurrentValues.UserName, userName, OriginalValues.UserName);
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
				// other states are kept.
				if (shouldForceModifiedState && EntityStateNoUpdate == EntityState.Unchanged)
					EntityState = EntityState.Modified;
			}
		}

		#endregion Association Accessors/Mutators

		#region Internal Properties

		internal ExternalReportDBUserReadAccessValues CurrentValues { get; }
		internal ExternalReportDBUserReadAccessValues OriginalValues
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

				// The key fields are refreshed from the linked entities first, so they are
				// compared using their current keys.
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
		public bool Equals(ExternalReportDBUserReadAccessEntity other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			// Unsaved entities (Id of 0 or less) are equal only to themselves.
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
			ExternalReportDBUserReadAccessEntity other = obj as ExternalReportDBUserReadAccessEntity;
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
			// The stored name is used rather than User, so ToString never triggers the
			// deleted-user check.
			return "<" + GetType().Name + "> " + nameof(User) + "=" + CurrentValues.UserName;
		}

		#endregion Public Methods

		#region Internal Static Methods

		internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
		{
			return readOptions != null &&
				readOptions.ShouldReadWith(typeof(ExternalReportDBUserReadAccessEntity),
					typeof(ExternalReportDBConfigurationEntity), nameof(ParentEntity));
		}

		internal static bool ShouldReadWithUser(EntityReadOptions readOptions)
		{
			return readOptions != null &&
				readOptions.ShouldReadWith(typeof(ExternalReportDBUserReadAccessEntity),
					typeof(SecurityUserEntity), nameof(User));
		}

		#endregion Internal Static Methods

		#region IVisitableEntity Members

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			// Only the parent is visited; the user reference is left as it is.
			visitor.VisitEntity(parentEntity, e => ParentEntity = e);
		}

		#endregion IVisitableEntity Members

		#region IRollbackTarget Members

		/// <summary>
		/// Only Id is rolled back, restoring the pseudo id given out before a failed insert.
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
			CurrentValues.ExternalReportDBConfigurationId = ParentId;
			// Reading User here may first clear a deleted user, in which case the stored name is
			// kept.
			if (User != null)
				CurrentValues.UserName = User != null ? User.Name : String.Empty;
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		#endregion IStatePersistent Members

		#region IValidating Members

		protected override void TryValidateProperty(String propertyName, ICollection<DataAnnotations.ValidationResult> results)
		{
			// Only the parent link is validated; the user name has no rule here.
			ValueValidator.TryValidatePropertyParentEntity(propertyName, nameof(ParentEntity), ParentEntity, ParentId, results);
		}

		#endregion IValidating Members
	}
}
