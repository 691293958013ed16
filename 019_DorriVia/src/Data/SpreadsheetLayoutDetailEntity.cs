/*
 * Stores a byte payload, Contents, that belongs to a SpreadsheetLayoutEntity parent. Its values
 * live in a CurrentValues object, and an OriginalValues snapshot is created on first access.
 * Unlike the report variant, content writes go through SetPropertyXmlContentValue, and the
 * snapshot gets its own clone of the Contents array. Change detection compares only Contents
 * through LayoutHelper.EqualContents. A new instance starts as AddPending with a pseudo id, and
 * only positive ids count as written. Setting ParentEntity keeps ParentId in line with the
 * parent's key and marks an Unchanged entity Modified when that key changes. Delete always throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
	[EntityCollectionType(typeof(SpreadsheetLayoutDetailEntityCollection))]
	internal sealed class SpreadsheetLayoutDetailEntity : Entity, IEquatable<SpreadsheetLayoutDetailEntity>
	{
		private SpreadsheetLayoutEntity parentEntity;
		/// <summary>
		/// Null means no snapshot has been taken, which AreCurrentValuesEqualToOriginalValues
		/// treats as unchanged.
		/// </summary>
		private SpreadsheetLayoutDetailValues originalValues;

		internal SpreadsheetLayoutDetailEntity() : this(new SpreadsheetLayoutDetailValues(), EntityState.AddPending)
		{
			Id = NextPseudoInt32Id;
		}

		internal SpreadsheetLayoutDetailEntity(SpreadsheetLayoutDetailValues values, EntityState entityState) : base(entityState)
		{
			CurrentValues = values;
		}

		public SpreadsheetLayoutEntity ParentEntity
		{
			get
			{
				return parentEntity;
			}
			internal set
			{
				// This reads through ParentId, which still refreshes the key from the old parent.
				var oldValue = this.ParentId;
				var newValue = SpreadsheetLayoutEntity.GetKey(value);
				ParentId = newValue;
				var propertyChanged = (newValue != oldValue);

				this.parentEntity = value;

				// Only Unchanged is promoted; AddPending or Modified entities keep their state.
				if (propertyChanged && this.EntityStateNoUpdate == EntityState.Unchanged)
					this.EntityState = EntityState.Modified;
			}
		}

		public Byte[] Contents
		{
			get
			{
				return CurrentValues.Contents;
			}
			internal set 
			{
				// Reading OriginalValues.Contents here creates the snapshot before the setter
				// runs, so the snapshot keeps the content from before the first write.
				SetPropertyXmlContentValue("Contents", ref CurrentValues.Contents, value, OriginalValues.Contents);
			}
		}

		public String ContentsAsString
		{
			// Null contents read as an empty string, decoded with Encoding.Default.
			get { return CurrentValues.Contents == null ? String.Empty : Encoding.Default.GetString(CurrentValues.Contents); }
			internal set
			{
				// Null or "" stores null, not an empty array.
				var content = String.IsNullOrEmpty(value) ? null : Encoding.Default.GetBytes(value);
				SetPropertyXmlContentValue("ContentsAsString", ref CurrentValues.Contents, content, OriginalValues.Contents);
			}
		}

		internal int Id
		{
			get
			{
				return CurrentValues.Id;
			}
			set
			{
				CurrentValues.Id = value;
			}
		}

		internal int ParentId
		{
			get
			{
				// While a parent is attached, its key overwrites the stored id on every read.
				if (ParentEntity != null)
					CurrentValues.SpreadsheetLayoutId = SpreadsheetLayoutEntity.GetKey(ParentEntity);
				return CurrentValues.SpreadsheetLayoutId;
			}
			set
			{
				CurrentValues.SpreadsheetLayoutId = value;
			}
		}
		
		internal override EntityDBTypes EntityDBTypes
		{
			get { return EntityDBTypes.EstimateDB; }
		}

		internal SpreadsheetLayoutDetailValues CurrentValues { get; private set; }

		internal SpreadsheetLayoutDetailValues OriginalValues 
		{
			get
			{
				if (originalValues == null)
				{
					OriginalValues = CurrentValues.ShallowCopy();
					// The array is cloned, so later edits to the current array do not reach the
					// snapshot. Null contents are snapshotted as an empty array.
					OriginalValues.Contents = (Byte[])(CurrentValues.Contents ?? new Byte[] { }).Clone();
				}
				return originalValues;
			}
			private set
			{
				originalValues = value;
			}
		}

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				//initial state, OriginalValues is not created yet, hence, must be unchanged at this point
				if (originalValues == null)
					return true;

				SerializeToCurrentValues();

				// Only Contents is compared, so a change to the parent alone does not make this
				// false. The setter marks such a change by moving the state to Modified.
				return LayoutHelper.EqualContents(CurrentValues.Contents, OriginalValues.Contents);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten
		{
			get { return Id > 0; }
		}

		public override void Delete()
		{
			throw CreateDeleteNotSupportedException();
		}

		public bool Equals(SpreadsheetLayoutDetailEntity other)
		{
			if (other == null)
				return false;

			if (ReferenceEquals(this, other))
				return true;

			// Entities that are not the same object are equal only when their ids match, the id is
			// positive and the connection info is compatible.
			return base.IsCompatibleConnectionInfo(other.ConnectionInfo)
				  && Id == other.Id && Id > 0;
		}

		public override bool Equals(Object obj)
		{
			var entity = obj as SpreadsheetLayoutDetailEntity;
			return entity != null && Equals(entity);
		}

		public override int GetHashCode()
		{
			// The hash follows Id, so an id change through SetInvalidIdentity or Rollback alters
			// it.
			return this.ComputeHashCode(Id);
		}

		public override string ToString()
		{
			return "<" + GetType().Name + ">";
		}

		internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
		{
			var result = CreateDeepCopy<SpreadsheetLayoutDetailEntity>(map);

			result.CurrentValues = CurrentValues.ShallowCopy();
			// The snapshot is assigned directly, so the getter's array clone does not run here. Id
			// 0 marks it as never saved.
			result.OriginalValues = CurrentValues.ShallowCopy();
			result.OriginalValues.Id = 0;

			// This replaces the copied id with a fresh pseudo id.
			result.SetInvalidIdentity();


			// The parent goes through the shared map, and the setter syncs ParentId.
			result.ParentEntity = DeepCopy(ParentEntity, map);

			return result;
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			// The visitor may swap the parent; going through the setter keeps ParentId and the
			// state in line.
			visitor.VisitEntity(parentEntity, e => ParentEntity = e);
		}

		internal override Object GetDataForRollback()
		{
			// Only Id is kept for rollback.
			return Id;
		}

		internal override void Rollback(Object rollbackData)
		{
			Id = (Int32)rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			Id = NextPseudoInt32Id;
		}

		internal override void SerializeToCurrentValues()
		{
			CurrentValues.SpreadsheetLayoutId = ParentId;
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty
		(String propertyName, ICollection<ValidationResult> results)
		{
			ValueValidator.TryValidatePropertyParentEntity(propertyName, "ParentEntity", ParentEntity, ParentId, results);
		}

		internal static Boolean ShouldReadWithParentEntity(EntityReadOptions readOptions)
		{
			// Null options mean the parent is not read with this entity.
			return (readOptions != null && readOptions.ShouldReadWith(typeof(SpreadsheetLayoutDetailEntity), typeof(SpreadsheetLayoutEntity), "ParentEntity"));
		}
	}
}
