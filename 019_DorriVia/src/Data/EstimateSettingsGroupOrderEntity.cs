using DorriVia.Data.EntityValues;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
	/// <summary>
	/// Data regarding the display order of a group of estimate settings.
	/// </summary>
	[EntityCollectionType(typeof(EstimateSettingsGroupOrderEntityCollection))]
	internal sealed class EstimateSettingsGroupOrderEntity : Entity, IEquatable<EstimateSettingsGroupOrderEntity>
	{
		private EstimateSettingsGroupOrderValues originalValues;

		/// <summary>
		/// These entities always start as Unchanged; they are read, not created.
		/// </summary>
		internal EstimateSettingsGroupOrderEntity(EstimateSettingsGroupOrderValues values) : base(EntityState.Unchanged)
		{
            CurrentValues = values ?? throw new ArgumentNullException(nameof(values));
		}

		/// <summary>
		/// Gets or sets the connection info to the database containing this entity.
		/// </summary>
		/// <returns>Returns the connection info.</returns>
		public new EstimateDBConnectionInfo ConnectionInfo
		{
			get { return (EstimateDBConnectionInfo)base.ConnectionInfo; }
			internal set { base.ConnectionInfo = value; }
		}

		/// <summary>
		/// Gets or sets the ID of this estimate settings group.
		/// </summary>
		/// <returns>Returns the estimate settings group ID.</returns>
		[Key]
		public EstimateSettingsGroupId Id
		{
			get { return (EstimateSettingsGroupId)CurrentValues.Id; }
			// The enum is stored as its int value, and change tracking compares those ints.
			internal set { this.SetPropertyValue(nameof(Id), ref CurrentValues.Id, (int)value, OriginalValues.Id); }
		}

		/// <summary>
		/// Gets or sets the display order of this estimate settings group.
		/// </summary>
		/// <returns>Returns the display order.</returns>
		[Key]
		public int DisplayOrder
		{
			get { return CurrentValues.DisplayOrder; }
			internal set { this.SetPropertyValue(nameof(DisplayOrder), ref CurrentValues.DisplayOrder, value, OriginalValues.DisplayOrder); }
		}

		internal override EntityDBTypes EntityDBTypes { get { return EntityDBTypes.EstimateDB; } }

		internal EstimateSettingsGroupOrderValues CurrentValues { get; }

		internal EstimateSettingsGroupOrderValues OriginalValues
		{
			get
			{
				// The first access snapshots the values for change tracking.
				if (originalValues == null) OriginalValues = CurrentValues.ShallowCopy();
				return originalValues;
			}

			private set { originalValues = value; }
		}

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				// With no snapshot nothing has changed; nothing is derived from related entities.
				if (originalValues == null) return true;
				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual(OriginalValues);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten { get { return true; } }

		/// <summary>
		/// Gets the maximum display order that an estimate settings group can have.
		/// </summary>
		/// <returns>Returns the maximum display order that an estimate settings group can have.</returns>
		public static int MaximumDisplayOrder { get; } = Enum.GetValues(typeof(EstimateSettingsGroupId)).Length - 1;

		/// <summary>
		/// Not supported.
		/// </summary>
		public override void Delete()
		{
			throw CreateDeleteNotSupportedException();
		}

		/// <summary>
		/// Determines whether this instance and another specified <see cref="EstimateSettingsGroupOrderEntity">EstimateSettingsGroupOrderEntity</see>
		/// object have the same identity.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="Id"/> of this instance and the <see cref="Id"/> of
		/// <paramref name="other"/> are greater than 0, the primary keys are equal, and the connection infos
		/// are compatible; otherwise, <see langword="false"/>.
		/// </returns>
		public bool Equals(EstimateSettingsGroupOrderEntity other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			// An id of 0 or below is equal only to the same instance.
			return IsCompatibleConnectionInfo(other.ConnectionInfo) && (Id == other.Id) && (Id > 0);
		}

		/// <summary>Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.</summary>
		/// <returns>
		/// <see langword="true"/> if <paramref name="obj"/> is a <see cref="EstimateSettingsGroupOrderEntity">EstimateSettingsGroupOrderEntity</see> and the
		/// <see cref="Equals(EstimateSettingsGroupOrderEntity)">typed Equals</see> method returns <see langword="true"/>;
		/// otherwise, <see langword="false"/>.
		/// </returns>
		public override bool Equals(object obj)
		{
			var other = obj as EstimateSettingsGroupOrderEntity;
			return (other != null) && Equals(other);
		}

		/// <summary>Serves as a hash function for this type.</summary>
		/// <returns>A hash code for the current <see cref="Object"/>.</returns>
		public override int GetHashCode()
		{
			// The hash is the enum's int value, the same number Equals compares.
			return (int)Id;
		}

		public override string ToString()
		{
			return "<" + GetType().Name + ">";
		}

		internal static int GetKey(EstimateSettingsGroupOrderEntity entity)
		{
			return ((entity != null) && !entity.IsEntityStateDeletedOrDeletePending) ? (int)entity.Id : 0;
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			// no related entities
		}

		internal override object GetDataForRollback()
		{
			// The id is returned boxed as the enum, but Rollback never reads it back.
			return Id;
		}

		internal override void Rollback(object rollbackData)
		{
			// immutable entity
		}

		internal override void SetInvalidIdentity()
		{
			// immutable entity
		}

		internal override void SerializeToCurrentValues()
		{
			// immutable entity
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			// Only DisplayOrder is checked; the id is not validated here.
			ValueValidator.TryValidatePropertyInRange(propertyName, nameof(DisplayOrder), 0, MaximumDisplayOrder, DisplayOrder, results);
		}
	}
}
