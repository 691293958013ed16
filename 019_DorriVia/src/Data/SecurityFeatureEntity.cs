using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
	/// <summary>
	/// POCO for SecurityFeature business entity.
	/// </summary>
	/// <remarks>
	/// Underlying database table: System.SecurityFeature
	/// </remarks>
	public sealed class SecurityFeatureEntity : Entity, IEquatable<SecurityFeatureEntity>
	{
		/// <summary>
		/// Null until first read through OriginalValues; a null snapshot means nothing has changed
		/// since the last reset.
		/// </summary>
		private FeatureValues originalValues;

		[SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "AddPending", Justification = "Value is an enumeration")]
		internal SecurityFeatureEntity()
			: this(new FeatureValues(), EntityState.AddPending)
		{
		}

		/// <summary>
		/// Constructor used both for new entities and for loaded rows. A loaded row keeps its
		/// stored ID, and only an empty ID is replaced with a fresh one.
		/// </summary>
		internal SecurityFeatureEntity(FeatureValues values, EntityState entityState)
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
			// The cast is valid only when the base connection is an EstimateDBConnectionInfo or
			// null; any other type throws InvalidCastException.
			get { return (EstimateDBConnectionInfo) base.ConnectionInfo; }
			internal set { base.ConnectionInfo = value; }
		}

		public string Name { get { return this.CurrentValues.Name; } }
		public string Description { get { return this.CurrentValues.Description; } }

		/// <summary>
		/// Features carry no flags of their own. Each Is... property compares the fixed row
		/// identifier to a constant, so these constants must match the seeded rows exactly.
		/// </summary>
		public bool IsCreateEstimate { get { return this.CurrentValues.GlobalRowIdentifier == new Guid("0C37801C-3BEE-482E-AEB9-D597EE78ABC6"); } }
		public bool IsPermanentlyDeleteEstimate { get { return this.CurrentValues.GlobalRowIdentifier == new Guid("28D1FF7B-7365-464B-88E2-EE6BE913271C"); } }
		public bool IsRunEmc { get { return this.CurrentValues.GlobalRowIdentifier == new Guid("A63B0D3F-A57B-4789-9A43-54DF0FDB1C8C"); } }
		public bool IsManageCustomReports { get { return this.CurrentValues.GlobalRowIdentifier == new Guid("71F6D332-0AD5-4BFD-983F-B54670C10161"); } }
		public bool IsChangeEstimateSecurity { get { return this.CurrentValues.GlobalRowIdentifier == new Guid("DDE332D0-C864-46F2-A381-2CEA08E079A6"); } }
		public bool IsEditSharedCatalog { get { return this.CurrentValues.GlobalRowIdentifier == new Guid("012BA338-443C-45C9-8B27-44DCAFFB2A93"); } }
		public bool IsManagedSharedSpreadsheetLayouts { get { return this.CurrentValues.GlobalRowIdentifier == new Guid("F4C68684-E128-4FE6-A013-76C73D6BF672");  } }
		public bool IsEditStandardDB { get { return this.CurrentValues.GlobalRowIdentifier == new Guid("98B4DA6C-82F4-40C8-8394-CD43FFDC7364");  } }
		public bool IsEditStandardDBSettings { get { return this.CurrentValues.GlobalRowIdentifier == new Guid("96A7CD75-0AC6-4FAD-9362-EFDD283C755C"); } }
		public bool IsAllowTakeoff { get { return this.CurrentValues.GlobalRowIdentifier == new Guid("BCF2BE1D-7461-4C81-BEBE-4C2FFCDB71D0"); } }
		public bool IsEditGlobalSettings { get { return this.CurrentValues.GlobalRowIdentifier == new Guid("A76021C9-69D4-4C3F-8DED-CBB12EF2E302"); } }

  
		internal FeatureValues CurrentValues { get; }

		/// <summary>
		/// Snapshots the current values lazily on first access. Reading this property therefore
		/// freezes whatever CurrentValues hold at that moment as the baseline.
		/// </summary>
		internal FeatureValues OriginalValues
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
		/// Reads the field rather than the property so the check does not create a snapshot. With
		/// no snapshot yet, the entity counts as unchanged.
		/// </summary>
		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				if (this.originalValues == null)
					return true;

				// Kept before the comparison so the current values are complete when compared;
				// here it does nothing.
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
		/// <param name="other">The other SecurityFeatureEntity to compare to.</param>
		/// <returns><c>true</c> if the entities are equal; <c>false</c> otherwise.</returns>
		public bool Equals(SecurityFeatureEntity other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;

			// An empty ID never matches, so two entities without identity are unequal unless they
			// are the same instance.
			return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id != Guid.Empty;
		}

		/// <summary>
		/// Indicates whether or not the specified object is considered equal to this one.
		/// </summary>
		/// <param name="obj">The object to compare to.</param>
		/// <returns><c>true</c> if the entities are equal; <c>false</c> otherwise.</returns>
		public override bool Equals(object obj)
		{
			var other = obj as SecurityFeatureEntity;
			return other != null && Equals(other);
		}

		/// <summary>
		/// Returns the hash code for this entity.
		/// </summary>
		/// <returns>The entity hash code.</returns>
		public override int GetHashCode()
		{
			// Hashes only the ID, which agrees with Equals. Changing the ID while the entity sits
			// in a hash set or dictionary would leave it unreachable there.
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
		/// Only the ID is captured for rollback, because no other value here can be changed through
		/// this class.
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
		/// Assigns a new random ID so that the entity no longer matches its stored row.
		/// </summary>
		internal override void SetInvalidIdentity()
		{
			this.Id = Guid.NewGuid();
		}

		internal override void SerializeToCurrentValues() { }
		
		/// <summary>
		/// Clearing the snapshot marks the current values as the new baseline, and the next read
		/// takes a fresh copy.
		/// </summary>
		internal override void SetOriginalValuesToNull()
		{
			this.OriginalValues = null;
		}

		protected override void TryValidateProperty(string propertyName, ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results) { }
	}
}
