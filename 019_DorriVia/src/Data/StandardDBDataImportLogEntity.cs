using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
	/// <summary>
	/// Represents an <see cref="Entity"/> that maps to the DataImportLog table in StandardDB.
	/// </summary>
	[EntityCollectionType(typeof(StandardDBDataImportLogEntityCollection))]
	internal sealed class StandardDBDataImportLogEntity : Entity, IEquatable<StandardDBDataImportLogEntity>
	{
		#region Fields

		/// <summary>
		/// Maximum length of import file paths.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumImportFilePathLength = 260;
		/// <summary>
		/// One constant is shared by the setter and the validator, so the validation errors name
		/// the same property that raises change notifications.
		/// </summary>
		private const string ImportFilePathPropertyName = "ImportFilePath";

		private DataImportLogValues originalValues;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new <see cref="StandardDBDataImportLogEntity"/>.
		/// </summary>
		public StandardDBDataImportLogEntity()
			: this(new DataImportLogValues(), EntityState.AddPending)
		{
			Id = NextPseudoInt32Id;
		}

		internal StandardDBDataImportLogEntity(DataImportLogValues values, EntityState entityState)
			: base(entityState)
		{
			CurrentValues = values;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Contains the information needed to connect to the StandardDB data store
		/// from which this entity came.
		/// </summary>
		public new StandardDBConnectionInfo ConnectionInfo
		{
			get { return (StandardDBConnectionInfo)base.ConnectionInfo; }
			internal set { base.ConnectionInfo = value; }
		}

		/// <summary>
		/// Stored in UTC and exposed as local time. A value whose Kind is Unspecified is treated as
		/// local when it is converted.
		/// </summary>
		internal DateTime ImportedOn { get { return CurrentValues.UtcImportedOn.ToLocalTime(); } set { SetPropertyValue("ImportedOn", ref CurrentValues.UtcImportedOn, value.ToUniversalTime(), OriginalValues.UtcImportedOn); } }
		/// <summary>
		/// Read-only here. It is filled from the login name when the entry is inserted.
		/// </summary>
		internal string ImportedBy => CurrentValues.ImportedBy;
		internal string ImportFilePath { get { return CurrentValues.InputFilePath; } set { SetPropertyValue(ImportFilePathPropertyName, ref CurrentValues.InputFilePath, value, OriginalValues.InputFilePath); } }
		internal string Content { get { return CurrentValues.Content; } set { SetPropertyValue("Content", ref CurrentValues.Content, value, OriginalValues.Content); } }

		#endregion

		#region Internal Properties

		internal int Id
		{
			get { return CurrentValues.Id; }
			set { CurrentValues.Id = value; }
		}

		internal DataImportLogValues CurrentValues { get; set; }

		internal DataImportLogValues OriginalValues
		{
			get
			{
				// The first read snapshots the current values as the originals.
				if(originalValues == null) OriginalValues = CurrentValues.ShallowCopy();
				return originalValues;
			}
			private set { originalValues = value; }
		}

		#endregion

		#region Internal Implementation

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				if(originalValues == null) return true;

				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual(OriginalValues);
			}
		}

		#endregion

		#region Protected Implementation

		/// <summary>
		/// Returns whether the data has been written to the database.
		/// This property supports lazy-loading.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten => Id > 0;

		#endregion

		#region Entity Implementation

		/// <summary>
		/// Deletion is not supported for this derived class.
		/// </summary>
		/// <exception cref="NotSupportedException">Always thrown.</exception>
		public override void Delete()
		{
			throw CreateDeleteNotSupportedException();
		}

		internal override EntityDBTypes EntityDBTypes => EntityDBTypes.StandardDB;

		#endregion

		#region Public Methods

		/// <summary>
		/// Determines whether the specified object is equal to the current object;
		/// takes in account overridden identity, i.e. simple object reference equality
		/// is compared first, then special rules are applied for persisted entities.
		/// </summary>
		/// <param name="other">Other entity.</param>
		/// <returns>True if the objects are equal, otherwise false.</returns>
		public bool Equals(StandardDBDataImportLogEntity other)
		{
			if(other == null) return false;
			if(ReferenceEquals(this, other)) return true;
			return
				IsCompatibleConnectionInfo(other.ConnectionInfo) &&
				Id == other.Id && Id > 0;
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object;
		/// takes in account overridden identity, i.e. simple object reference equality
		/// is compared first, then special rules are applied for persisted entities.
		/// </summary>
		/// <param name="obj">Other entity.</param>
		/// <returns>True if the objects are equal, otherwise false.</returns>
		public override bool Equals(object obj)
		{
			return obj is StandardDBDataImportLogEntity other && Equals(other);
		}

		/// <summary>
		/// Generates hash code to support identity equality on this type.
		/// </summary>
		/// <returns>Hash code.</returns>
		public override int GetHashCode()
		{
			return this.ComputeHashCode(Id);
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			return "<" + GetType().Name + ">";
		}

		#endregion

		#region Internal Methods

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
		}

		internal override object GetDataForRollback()
		{
			// Id and the two insert stamps are captured. If a write fails, the values filled in by
			// OnBeforeInsertOrUpdate are undone.
			return new RollbackData { Id = Id, UtcImportedOn = CurrentValues.UtcImportedOn, ImportedBy  = ImportedBy };
		}

		internal override void Rollback(object rollbackData)
		{
			var rollback = (RollbackData)rollbackData;
			Id = rollback.Id;
			CurrentValues.UtcImportedOn = rollback.UtcImportedOn;
			CurrentValues.ImportedBy = rollback.ImportedBy;
		}

		internal override void SetInvalidIdentity()
		{
			Id = NextPseudoInt32Id;
		}

		internal override void SerializeToCurrentValues()
		{
			// No related entities...
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
		{
			base.OnBeforeInsertOrUpdate(context);

			// Stamps are added only for new entries. Values set by the caller are kept, and
			// DateTime.MinValue counts as "not set".
			if(EntityStateNoUpdate == EntityState.AddPending)
			{
				if(string.IsNullOrEmpty(CurrentValues.ImportedBy))
				{
					CurrentValues.ImportedBy = context.GetLoginName();
				}
				if(CurrentValues.UtcImportedOn == DateTime.MinValue)
				{
					CurrentValues.UtcImportedOn = context.WriteDateTime.ToUniversalTime();
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			// The import file path is required, and it may be at most 260 characters long.
			StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, ImportFilePathPropertyName, MaximumImportFilePathLength, ImportFilePath, results);
		}

		#endregion

		#region Private Types

		private sealed class RollbackData
		{
			internal int Id { get; set; }
			internal DateTime UtcImportedOn { get; set; }
			internal string ImportedBy{ get; set; }
		}

		#endregion
	}
}
