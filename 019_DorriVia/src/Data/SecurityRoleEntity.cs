using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
	/// <summary>
	/// POCO for SecurityRole business entity.
	/// </summary>
	/// <remarks>
	/// Underlying database table: System.SecurityRole
	/// </remarks>
	public sealed class SecurityRoleEntity : Entity, IEquatable<SecurityRoleEntity>
	{
		/// <summary>
		/// Null until the first setter or read through OriginalValues; a null snapshot means
		/// nothing has changed since the last reset.
		/// </summary>
		private RoleValues originalValues;

		[SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "AddPending", Justification = "Value is an enumeration")]
		internal SecurityRoleEntity()
			: this(new RoleValues(), EntityState.AddPending)
		{
		}

		/// <summary>
		/// An empty ID is replaced with a fresh one, while a loaded row keeps its stored ID.
		/// </summary>
		internal SecurityRoleEntity(RoleValues values, EntityState entityState)
			: base(entityState)
		{
			this.CurrentValues = values;

			if (this.Id == Guid.Empty)
				this.Id = Guid.NewGuid();
		}

		/// <summary>
		/// Gets or sets the ConnectionInfo for this entity, which provides source information for the entity
		/// and provides access to the EstimateDB and Expert instances.
		/// </summary>
		/// <value>The ConnectionInfo used by this entity.</value>
		/// <remarks>
		/// The ConnectionInfo for an entity that is lazy-loaded will be specified when a 
		/// collection is returned from an access method.
		/// </remarks>
		public new EstimateDBConnectionInfo ConnectionInfo
		{
			get { return (EstimateDBConnectionInfo) base.ConnectionInfo; }
			internal set { base.ConnectionInfo = value; }
		}

		/// <summary>
		/// Role name
		/// </summary>
		public string Name
		{
			get { return this.CurrentValues.Name; }
			// Reading OriginalValues here takes the snapshot before the ref write, so the baseline
			// holds the value from before the first edit.
			internal set { this.SetPropertyValue(nameof(Name), ref this.CurrentValues.Name, value, this.OriginalValues.Name); }
		}

		/// <summary>
		/// Role description
		/// </summary>
		public string Description
		{
			get { return this.CurrentValues.Description; }
			internal set { this.SetPropertyValue(nameof(Description), ref this.CurrentValues.Description, value, this.OriginalValues.Description); }
		}

		/// <summary>
		/// Identifies if a role is active/in-Force
		/// </summary>
		public bool Disabled
		{
			get { return !this.CurrentValues.Inforce; }
			// The stored column is Inforce, the inverse of Disabled. The value is negated on
			// write, and Inforce is also the original value the change is compared against; for
			// example, Disabled = true stores Inforce = false.
			internal set { this.SetPropertyValue(nameof(Disabled), ref this.CurrentValues.Inforce, !value, this.OriginalValues.Inforce); }
		}
		
		/// <summary>
		/// Identifies if the role is Admin
		/// </summary>
		public bool IsAdmin => this.CurrentValues.GlobalRowIdentifier == SecurityRoles.AdminGri;

		/// <summary>
		/// Identifies if the role is SeniorEstimator
		/// </summary>
		public bool IsSeniorEstimator => this.CurrentValues.GlobalRowIdentifier == SecurityRoles.SeniorEstimatorGri;

		/// <summary>
		/// Identifies if the role is Estimator
		/// </summary>
		public bool IsEstimator => this.CurrentValues.GlobalRowIdentifier == SecurityRoles.EstimatorGri;

		/// <summary>
		/// Identifies if the role is JuniorEstimator
		/// </summary>
		public bool IsJuniorEstimator => this.CurrentValues.GlobalRowIdentifier == SecurityRoles.JuniorEstimatorGri;

		/// <summary>
		/// Identifies if the role is Manager
		/// </summary>
		public bool IsManager => this.CurrentValues.GlobalRowIdentifier == SecurityRoles.ManagerGri;

		/// <summary>
		/// Identifies if the role is ReportDesigner
		/// </summary>
		public bool IsReportDesigner => this.CurrentValues.GlobalRowIdentifier == SecurityRoles.ReportDesignerGri;
		
		/// <summary>
		/// Identifies if the role is AutoEnroller
		/// </summary>
		internal bool IsAutoEnroller => this.CurrentValues.GlobalRowIdentifier == SecurityRoles.AutoEnroller;

		internal RoleValues CurrentValues { get; }

		/// <summary>
		/// Snapshots lazily, so the first setter call fixes the baseline that later edits are
		/// compared against.
		/// </summary>
		internal RoleValues OriginalValues
		{
			get
			{
				if (this.originalValues == null)
					OriginalValues = this.CurrentValues.ShallowCopy();

				return this.originalValues;
			}
			private set { this.originalValues = value; }
		}

		/// <summary>
		/// Checks the field to avoid creating a snapshot. No snapshot means no setter has run since
		/// the last reset.
		/// </summary>
		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				if (this.originalValues == null)
					return true;

				SerializeToCurrentValues();

				return this.CurrentValues.ValuesEqual(this.OriginalValues);
			}
		}

		internal Guid Id { get { return CurrentValues.ID; } set { CurrentValues.ID = value; } }

		/// <summary>
		/// The type of database on which the entity will be read from and/or written to.
		/// </summary>
		/// <value>A <see cref="EntityDBTypes"/> value indicating the database type.</value>
		internal override EntityDBTypes EntityDBTypes { get { return EntityDBTypes.EstimateDB; } }
		
		/// <summary>
		/// Indicates whether or not the entity has been written to a data source.
		/// </summary>
		/// <value><c>true</c> if the entity has been written; otherwise, <c>false</c>.</value>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten { get { return this.EntityState != EntityState.AddPending; } }

		/// <summary>
		/// Deleting is not supported for this entity.
		/// </summary>
		public override void Delete()
		{
			throw CreateDeleteNotSupportedException();
		}

		/// <summary>
		/// Indicates whether or not the specified entity is considered equal to this one.
		/// </summary>
		/// <param name="other">The other SecurityRoleEntity to compare to.</param>
		/// <returns><c>true</c> if the entities are equal; <c>false</c> otherwise.</returns>
		public bool Equals(SecurityRoleEntity other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;

			// An empty ID never matches, so only the same instance is equal when no identity is
			// set.
			return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id != Guid.Empty;
		}

		/// <summary>
		/// Indicates whether or not the specified object is considered equal to this one.
		/// </summary>
		/// <param name="obj">The object to compare to.</param>
		/// <returns><c>true</c> if the entities are equal; <c>false</c> otherwise.</returns>
		public override bool Equals(object obj)
		{
			var other = obj as SecurityRoleEntity;
			return other != null && Equals(other);
		}

		/// <summary>
		/// Returns the hash code for this entity.
		/// </summary>
		/// <returns>The entity hash code.</returns>
		public override int GetHashCode()
		{
			// Hashes only the ID, in line with Equals. Changing the ID while the entity is held in
			// a hashed collection would leave it unreachable there.
			return ComputeHashCode(this.Id);
		}

		/// <summary>
		/// Returns a text representation of this entity.
		/// </summary>
		/// <returns>A string representation of the entity.</returns>
		[SuppressMessage("General", "CA1062:Validate arguments of public methods", Justification = "Reviewed")]
		public override string ToString()
		{
			return "<" + GetType().Name + "> Name='" + this.Name + "'";
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
		}
		
		/// <summary>
		/// Only the ID is saved. Name, Description and Disabled are not restored by Rollback.
		/// </summary>
		internal override object GetDataForRollback()
		{
			return Id;
		}
		
		internal override void Rollback(object rollbackData)
		{
			Id = (Guid) rollbackData;
		}

		/// <summary>
		/// Gives the entity a new random ID so that it no longer matches its stored row.
		/// </summary>
		internal override void SetInvalidIdentity()
		{
			this.Id = Guid.NewGuid();
		}

		internal override void SerializeToCurrentValues() { }
		
		/// <summary>
		/// Clearing the snapshot accepts the current values as the baseline for later change
		/// detection.
		/// </summary>
		internal override void SetOriginalValuesToNull()
		{
			this.OriginalValues = null;
		}

		protected override void TryValidateProperty(string propertyName, ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results) { }
	}
}
