using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
	/// <summary>
	/// Represents a totals page template detail entity.
	/// </summary>
	[EntityCollectionType(typeof(TotalsPageTemplateDetailEntityCollection))]
	internal sealed class TotalsPageTemplateDetailEntity : Entity, IEquatable<TotalsPageTemplateDetailEntity>
	{
		private TotalsPageTemplateEntity parentEntity;
		private TotalsPageTemplateDetailValues originalValues;
		private StandardDBAddonEntity addon;

		/// <summary>
		/// Initializes a new instance of the <see cref="TotalsPageTemplateDetailEntity"/> class.
		/// </summary>
		public TotalsPageTemplateDetailEntity() : this(new TotalsPageTemplateDetailValues(), EntityState.AddPending)
		{
			Id = Entity.NextPseudoInt32Id;
		}

		internal TotalsPageTemplateDetailEntity(TotalsPageTemplateDetailValues values, EntityState entityState) : base(entityState)
		{
			CurrentValues = values;
		}

		#region Public properties

		/// <summary>
		/// Gets the connection settings to the standard database.
		/// </summary>
		/// <value>
		/// The connection settings to the standard database.
		/// </value>
		public StandardDBConnectionInfo ConnectionInfo
		{
			get => (StandardDBConnectionInfo)base.ConnectionInfo;
			internal set => base.ConnectionInfo = value;
		}

		/// <summary>
		/// Gets or sets the row.
		/// </summary>
		/// <value>
		/// The row.
		/// </value>
		public int Row { get => CurrentValues.TemplateRow; internal set => SetPropertyValue("Row", ref CurrentValues.TemplateRow, value, OriginalValues.TemplateRow); }

		/// <summary>
		/// Gets or sets the parent entity.
		/// </summary>
		/// <value>
		/// The parent entity.
		/// </value>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1", Justification = "Workaround for incorrect code analysis warning.")]
		public TotalsPageTemplateEntity ParentEntity
		{
			get => parentEntity;
			internal set
			{
				// ParentId is read while the old parent is still in the field. The field is
				// assigned last.
				int originalParentId = ParentId;
				ParentId = TotalsPageTemplateEntity.GetKey(value);
				bool parentIdChanged = TotalsPageTemplateEntity.GetKey(value) != originalParentId;
				parentEntity = value;
				// Only an Unchanged row moves to Modified; AddPending and delete-pending rows keep
				// their state.
				if (parentIdChanged && EntityStateNoUpdate == EntityState.Unchanged)
				{
					EntityState = EntityState.Modified;
				}
			}
		}

		/// <summary>
		/// Gets or sets the addon.
		/// </summary>
		/// <value>
		/// The addon.
		/// </value>
		public StandardDBAddonEntity Addon
		{
			get
			{
				addon = CheckEntityDeleted(addon);
				// After a lazy read the addon is assigned through the setter. If the read returns
				// null, the next get reads again.
				if (IsAddonReadPending)
				{
					// This entity's ReadOptions are passed on, so the addon's own related reads
					// follow the same options.
					var service = new StandardDBService(ConnectionInfo) { ReadOptions = ReadOptions };
					Addon = service.ReadAddonByNumber(AddonNumber);
				}
				return addon;
			}
			// Change tracking is keyed on the addon number, not on the entity reference.
			set => SetPropertyValue("Addon", ref addon, value, ref CurrentValues.RowAddonNumber, () => OriginalValues.RowAddonNumber, AddonEntity.GetNumberKey(value));
		}

		/// <summary>
		/// Gets a value indicating whether using Addon property will trigger lazy reading.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the using Addon property will trigger lazy reading; otherwise, <see langword="false"/>.
		/// </value>
		public bool IsAddonReadPending => addon is null && IsLazyReadingEnabled;

		#endregion

		#region Internal properties

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>
		/// The Id.
		/// </value>
		internal int Id
		{
			get => CurrentValues.Id;
			set => CurrentValues.Id = value;
		}

		/// <summary>
		/// Gets or sets the parent id.
		/// </summary>
		/// <value>
		/// The parent id.
		/// </value>
		internal int ParentId
		{
			get
			{
				// A live parent template wins, and the stored TemplateId is refreshed from its key
				// on every read.
				if (ParentEntity != null)
				{
					CurrentValues.TemplateId = TotalsPageTemplateEntity.GetKey(ParentEntity);
				}
				return CurrentValues.TemplateId;
			}
			set => CurrentValues.TemplateId = value;
		}

		/// <summary>
		/// Gets or sets the number of the addon.
		/// </summary>
		/// <value>
		/// The number of the addon.
		/// </value>
		internal int AddonNumber
		{
			get
			{
				if (addon != null)
				{
					// A loaded addon wins, and the stored addon number is refreshed from its
					// number key on every read.
					CurrentValues.RowAddonNumber = AddonEntity.GetNumberKey(addon);
				}
				return CurrentValues.RowAddonNumber;
			}
			set => CurrentValues.RowAddonNumber = value;
		}

		internal override EntityDBTypes EntityDBTypes => EntityDBTypes.StandardDBAndEstimate;

		/// <summary>
		/// Gets a value indicating whether the row has been modified.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the row has been modified; otherwise, <see langword="false"/>.
		/// </value>
		internal bool IsRowModified => EntityStateNoUpdate == EntityState.Modified && CurrentValues.TemplateRow != OriginalValues.TemplateRow;

		internal TotalsPageTemplateDetailValues CurrentValues { get; }

		internal TotalsPageTemplateDetailValues OriginalValues
		{
		get
			{
				if (originalValues is null)
				{
					// Lazy snapshot: the first access copies the current values, and the Row
					// setter reads it before writing.
					OriginalValues = CurrentValues.ShallowCopy();
				}
				return originalValues;
			}
			private set => originalValues = value;
		}

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
		get
			{
				// No snapshot means nothing has been tracked since the last reset.
				if (originalValues is null)
				{
					return true;
				}
				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual(OriginalValues);
			}
		}

		/// <summary>
		/// Gets a value indicating if the <see cref="Entity"/> has been written. 
		/// Used as an optimization to avoid dumb writes.
		/// </summary>
		/// <value>
		/// <see langword="true"/>, if the <see cref="Entity"/> has been written;
		/// <see langword="false"/>, if the <see cref="Entity"/> has never been written.
		/// </value>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten => Id > 0;

		#endregion

		#region Public methods

		/// <summary>
		/// Indicates that the entity instance is to be deleted.
		/// Not supported. Entity can only be deleted by removing the parent.
		/// </summary>
		/// <remarks>
		/// The actual entity will not be deleted until it is written using a database service.
		/// </remarks>
		public override void Delete()
		{
			// Always throws. A detail row is removed only by removing its parent template.
			throw Entity.CreateDeleteNotSupportedException();
		}

		/// <summary>
		/// Determines whether the specified <see cref="TotalsPageTemplateDetailEntity"/> is equal to this <see cref="TotalsPageTemplateDetailEntity"/>.
		/// </summary>
		/// <param name="other">The <see cref="TotalsPageTemplateDetailEntity"/> to compare with this <see cref="TotalsPageTemplateDetailEntity"/>.</param>
		/// <returns>
		/// <see langword="true"/> if the specified <see cref="TotalsPageTemplateDetailEntity"/> is equal to this <see cref="TotalsPageTemplateDetailEntity"/>; otherwise, <see langword="false"/>.
		/// </returns>
		/// <remarks>
		/// Two entities are equal if <see cref="Entity.IsCompatibleConnectionInfo(ConnectionInfo)"/> returns <see langword="true"/> and
		/// both entities have an <see cref="Id"/> greater than 0 and equal to each other.
		/// </remarks>
		public bool Equals(TotalsPageTemplateDetailEntity other)
		{
			if (other is null)
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Ids of 0 or below count as unwritten, so such rows are equal only to themselves.
			return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this <see cref="TotalsPageTemplateDetailEntity"/>.
		/// </summary>
		/// <param name="obj">The <see cref="object"/> to compare with this <see cref="TotalsPageTemplateDetailEntity"/>.</param>
		/// <returns>
		/// <see langword="true"/> if the specified <see cref="object"/> is equal to this <see cref="TotalsPageTemplateDetailEntity"/>; otherwise, <see langword="false"/>.
		/// </returns>
		/// <seealso cref="Equals(TotalsPageTemplateDetailEntity)"/>
		public override bool Equals(object obj) => Equals(obj as TotalsPageTemplateDetailEntity);

		/// <summary>
		/// Returns a hash code for this <see cref="TotalsPageTemplateDetailEntity"/>.
		/// </summary>
		/// <returns>
		/// A hash code for this <see cref="TotalsPageTemplateDetailEntity"/>.
		/// </returns>
		public override int GetHashCode() => this.ComputeHashCode(Id);

		/// <summary>
		/// Returns a <see cref="string"/> that represents the current <see cref="TotalsPageTemplateDetailEntity"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="string"/> that represents the current <see cref="TotalsPageTemplateDetailEntity"/>.
		/// </returns>
		public override string ToString() => "<" + GetType().Name + ">";

		#endregion

		#region Internal methods

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			// The visitor gets setter callbacks, so replacements go through normal change
			// tracking.
			visitor.VisitEntity(parentEntity, e => ParentEntity = e);
			visitor.VisitEntity(addon, e => Addon = e);
		}
		internal override object GetDataForRollback() => Id;

		internal override void Rollback(object rollbackData)
		{
			System.Diagnostics.Contracts.Contract.Assert(rollbackData != null);
			System.Diagnostics.Contracts.Contract.Assert(rollbackData is int);
			// Only the Id is restored; the rollback data is the boxed int from GetDataForRollback.
			Id = (int)rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			Id = Entity.NextPseudoInt32Id;
		}

		internal override void SerializeToCurrentValues()
		{
			// The parent's key and any loaded addon's number are pushed into CurrentValues before
			// comparison or writing.
			CurrentValues.TemplateId = ParentId;
			ExecuteIfNotNull(addon, () => Addon = addon);
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		#endregion

		#region Protected methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			// Checks the parent reference against the stored ParentId.
			Validation.ValueValidator.TryValidatePropertyParentEntity(propertyName, nameof(ParentEntity), ParentEntity, ParentId, results);
		}

		#endregion

		#region Static members

		internal static bool ShouldReadWithAddon(EntityReadOptions readOptions) => readOptions != null && readOptions.ShouldReadWith(typeof(TotalsPageTemplateDetailEntity), typeof(StandardDBAddonEntity), nameof(Addon));

		internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions) => readOptions != null && readOptions.ShouldReadWith(typeof(TotalsPageTemplateDetailEntity), typeof(TotalsPageTemplateEntity), nameof(ParentEntity));

		#endregion
	}
}
