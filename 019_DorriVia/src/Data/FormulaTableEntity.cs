/*
 * Represents a named formula table row in the standard database. Current values are held directly,
 * and a shallow copy is taken as the original values the first time they are read, so change
 * checks compare against that copy. A new entity gets a pseudo id, and only a positive Id counts
 * as written; equality, hashing and rollback all rest on that Id. Deletion is refused, and
 * serialization, validation and related-entity visits do nothing.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq;

using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
	[EntityCollectionType(typeof(FormulaTableEntityCollection))]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class FormulaTableEntity : Entity, IEquatable<FormulaTableEntity>
	{
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal const int MaximumNameLength = 70;

		/// <summary>
		/// Used to create newly added entities; the Id property will be set randomly
		/// </summary>
		internal FormulaTableEntity()
			: this(new Data.EntityValues.FormulaTableValues(), EntityState.AddPending) 
		{
			// This id stays until the entity is written; HasBeenWritten and Equals treat only an
			// Id above zero as stored.
			Id = Entity.NextPseudoInt32Id;
		}

		/// <summary>
		/// Used to create entities from existing data in a database; the Id property
		/// must be fetched from the database in that case.
		/// </summary>
		internal FormulaTableEntity(Data.EntityValues.FormulaTableValues values, EntityState entityState)
			: base(entityState)
		{
			CurrentValues = values;
		}

		public new StandardDBConnectionInfo ConnectionInfo 
		{ 
			get { return (StandardDBConnectionInfo)base.ConnectionInfo; }
			internal set { base.ConnectionInfo = value; }
		}

		[Key]
		public string Name
		{
			get { return CurrentValues.Name; }
			internal set { SetPropertyValue<string>("Name", ref CurrentValues.Name, value, OriginalValues.Name); }
		}

		internal override EntityDBTypes EntityDBTypes
		{
			get { return EntityDBTypes.StandardDB; }
		}

		internal int RecordCode
		{
			get { return CurrentValues.RecordCode; }
			set { this.SetPropertyValue<int>("RecordCode", ref CurrentValues.RecordCode, value, OriginalValues.RecordCode); }
		}

		internal bool IsNameOrRecordCodeModified
		{
			get
			{
				// Reading OriginalValues here takes the copy if none exists, so with no copy yet
				// both comparisons see equal values and the result is false.
				return EntityStateNoUpdate == EntityState.Modified
					   && (Name != OriginalValues.Name || RecordCode != OriginalValues.RecordCode);
			}
		}

		internal int Id
		{
			get { return CurrentValues.Id; }
			set { CurrentValues.Id = value; }
		}
			
		internal FormulaTableValues CurrentValues { get; private set; }
		private FormulaTableValues originalValues;
		internal FormulaTableValues OriginalValues
		{
			get
			{
				// The copy is taken on first read, not at construction, so edits made before any
				// read count as original; SetOriginalValuesToNull drops it so the next read copies
				// afresh.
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
				if (originalValues == null)
					// original values not needed, so values are not compared
					return true;
				// SerializeToCurrentValues is empty in this class, so the comparison uses
				// CurrentValues exactly as they stand.
				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual(OriginalValues);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten
		{
			get { return Id > 0; }
		}

		public override void Delete()
		{
			throw Entity.CreateDeleteNotSupportedException();
		}

		#region IEquatable<FormulaTableEntity> Members

		public bool Equals(FormulaTableEntity other)
		{
			if (other == null)
				return false;
			if (Object.ReferenceEquals(this, other))
				return true;

			// Two distinct instances match only with compatible connection info and the same
			// positive Id. Two unwritten entities are therefore equal only when they are the same
			// reference. This agrees with GetHashCode, which hashes Id alone.
			return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && Id > 0;
		}

		#endregion

		public override bool Equals(object obj)
		{
			var e = obj as FormulaTableEntity;
			return e != null && Equals(e);
		}

		public override int GetHashCode()
		{
			return ComputeHashCode(this.Id);
		}

		public override string ToString()
		{
			return "<" + GetType().Name + "> " + "Name='" + this.Name + "'";
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
		}

		#region PseudoTransactionalEntity Members

		internal override object GetDataForRollback()
		{
			// Only Id is saved, so Rollback restores the identity but leaves Name and RecordCode
			// as they are.
			return Id;
		}

		internal override void Rollback(object rollbackData)
		{
			this.Id = (int)rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			// Issues a fresh pseudo id, the same way the parameterless constructor does.
			Id = Entity.NextPseudoInt32Id;
		}

		#endregion

		#region Internal entity value serialization members

		internal override void SerializeToCurrentValues()
		{
		}

		internal override void SetOriginalValuesToNull()
		{
			this.OriginalValues = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
		}

		#endregion
	}
}
