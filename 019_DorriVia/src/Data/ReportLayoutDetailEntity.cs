/*
 * Stores a byte payload, Contents, that belongs to a ReportLayoutEntity parent. Its values live in
 * a CurrentValues object, and an OriginalValues snapshot, taken on first access, is used for
 * change detection. A new instance starts as AddPending with a pseudo id. Only positive ids count
 * as written and take part in id-based equality. Setting ParentEntity copies the parent's key into
 * ParentId and moves an Unchanged entity to Modified when that key differs. Delete always throws.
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
	[EntityCollectionType(typeof(ReportLayoutDetailEntityCollection))]
	internal sealed class ReportLayoutDetailEntity : Entity, IEquatable<ReportLayoutDetailEntity>
	{
		private ReportLayoutEntity parentEntity;
		/// <summary>
		/// Null means no snapshot has been taken yet, which AreCurrentValuesEqualToOriginalValues
		/// reads as unchanged.
		/// </summary>
		private ReportLayoutDetailValues originalValues;

		internal ReportLayoutDetailEntity() : this(new ReportLayoutDetailValues(), EntityState.AddPending)
		{
			// This runs after the chained constructor has stored the values, because Id writes
			// into CurrentValues.
			Id = NextPseudoInt32Id;
		}

		internal ReportLayoutDetailEntity(ReportLayoutDetailValues values, EntityState entityState) : base(entityState)
		{
			CurrentValues = values;
		}

		public ReportLayoutEntity ParentEntity
		{
			get
			{
				return parentEntity;
			}
			internal set
			{
				// This reads through ParentId, which refreshes the key from the parent that is
				// still attached.
				var oldValue = this.ParentId;
				ParentId = ReportLayoutEntity.GetKey(value);
				var propertyChanged = (ReportLayoutEntity.GetKey(value) != oldValue);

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
				// Reading OriginalValues.Contents here creates the snapshot before
				// SetPropertyValue runs, so the snapshot holds the value from before the first
				// write.
				SetPropertyValue("Contents", ref CurrentValues.Contents, value, OriginalValues.Contents);
			}
		}

		public String ContentsAsString
		{
			get
			{
				// Null contents read as an empty string; bytes are decoded with Encoding.Default,
				// so the text depends on that encoding.
				return CurrentValues.Contents == null ? String.Empty : Encoding.Default.GetString(CurrentValues.Contents);
			}
			internal set
			{
				// Null or "" stores null rather than an empty array; reading back then yields "".
				var content = String.IsNullOrEmpty(value) ? null : Encoding.Default.GetBytes(value);
				SetPropertyValue("ContentsAsString", ref CurrentValues.Contents, content, OriginalValues.Contents);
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
				// While a parent is attached, its key overwrites the stored id on every read, so
				// ParentId follows any later change of that key.
				if (ParentEntity != null)
					CurrentValues.ReportLayoutId = ReportLayoutEntity.GetKey(ParentEntity);
				return CurrentValues.ReportLayoutId;
			}
			set
			{
				CurrentValues.ReportLayoutId = value;
			}
		}
		
		internal override EntityDBTypes EntityDBTypes
		{
			get { return EntityDBTypes.EstimateDB; }
		}

		internal ReportLayoutDetailValues CurrentValues { get; private set; }

		internal ReportLayoutDetailValues OriginalValues 
		{
			get
			{
				if (originalValues == null)
					OriginalValues = CurrentValues.ShallowCopy();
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

				// This refreshes ReportLayoutId from the parent, so a changed parent key shows up
				// in the comparison.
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
			throw CreateDeleteNotSupportedException();
		}
		
		public bool Equals(ReportLayoutDetailEntity other)
		{
			if (other == null)
				return false;

			if (ReferenceEquals(this, other))
				return true;

			// Unless two references are the same object, an entity with a non-positive id never
			// equals another, even one with the same id.
			return base.IsCompatibleConnectionInfo(other.ConnectionInfo)
				  && Id == other.Id && Id > 0;
		}

		public override bool Equals(Object obj)
		{
			var entity = obj as ReportLayoutDetailEntity;
			return entity != null && Equals(entity);
		}

		public override int GetHashCode()
		{
            // The hash follows Id, so SetInvalidIdentity or Rollback changes it while the entity
            // sits in a hashed collection.
            return this.ComputeHashCode(Id);
		}

		public override string ToString()
		{
			return "<" + GetType().Name + ">";
		}

		internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
		{
			var result = CreateDeepCopy<ReportLayoutDetailEntity>(map);

			result.CurrentValues = CurrentValues.ShallowCopy();
			// The copy's snapshot comes from the source's current values with Id 0.
			// SetInvalidIdentity then gives the copy its own pseudo id.
			result.OriginalValues = CurrentValues.ShallowCopy();
			result.OriginalValues.Id = 0;

			result.SetInvalidIdentity();


			// The parent is copied through the same map, so shared parents map to one copy. The
			// setter then syncs ParentId.
			result.ParentEntity = DeepCopy(ParentEntity, map);

			return result;
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			visitor.VisitEntity(parentEntity, e => ParentEntity = e);
		}

		internal override Object GetDataForRollback()
		{
			// Only the id is saved for rollback; other values are not restored.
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
			CurrentValues.ReportLayoutId = ParentId;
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
			// Null options mean the parent is not read along with this entity.
			return (readOptions != null && readOptions.ShouldReadWith(typeof(ReportLayoutDetailEntity), typeof(ReportLayoutEntity), "ParentEntity"));
		}
	}
}
