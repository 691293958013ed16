using DorriVia.Data.EntityValues;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
	/// <summary>
	/// Data for a model variable table pass.
	/// </summary>
	[EntityCollectionType(typeof(ModelVariablePassEntityCollection))]
	public sealed class ModelVariablePassEntity : Entity, IEquatable<ModelVariablePassEntity>
	{
		private ModelTakeoffPassEntity parentEntity;
		private ModelVariablePassValues originalValues;

		internal ModelVariablePassEntity()
			: this(new ModelVariablePassValues(), EntityState.AddPending)
		{
			// A new entity gets a pseudo identity until it is written; HasBeenWritten treats only
			// positive ids as stored, so the pseudo ids are expected to be zero or below.
			Id = NextPseudoInt32Id;
		}

		internal ModelVariablePassEntity(ModelVariablePassValues values, EntityState entityState)
			: base(entityState)
		{
			// The values object is held, not copied, so later changes to it show through this
			// entity.
			CurrentValues = values;
		}

		/// <summary>
		/// Gets or sets the connection info for this entity.
		/// </summary>
		/// <returns>Returns the connection info.</returns>
		public new EstimateConnectionInfo ConnectionInfo
		{
			get { return (EstimateConnectionInfo)base.ConnectionInfo; }
			internal set { base.ConnectionInfo = value; }
		}

		/// <summary>
		/// Gets or sets the number of this model variable table pass.
		/// </summary>
		/// <returns>Returns the number.</returns>
		public int Number
		{
			get { return CurrentValues.Number; }
			internal set { this.SetPropertyValue(nameof(Number), ref CurrentValues.Number, value, OriginalValues.Number); }
		}

		/// <summary>
		/// Gets or sets the note about this object that will be displayed to the user.
		/// </summary>
		/// <returns>Returns the note.</returns>
		public string Note
		{
			get { return CurrentValues.Note; }
			internal set { SetPropertyValue(nameof(Note), ref CurrentValues.Note, value, OriginalValues.Note); }
		}

		/// <summary>
		/// Gets or sets the collection of model variable value entities.
		/// </summary>
		/// <returns>Returns the collection of model variable value entities.</returns>
		/// <remarks><para>If lazy reading is enabled in the <see cref="ConnectionInfo"/>, then the
		/// collection of model variable value entities are lazily read from the Estimating database
		/// when this property is accessed and <see cref="VariableValuesNoLazyLoad"/> is <see langword="null"/>.
		/// </para>
		/// 
		/// <para>If lazy reading is disabled, the <see cref="ReadOptions"/> is set appropriately,
		/// and the model variable value entities are not <see langword="null"/>, then the entities will be read as
		/// eager loaded when the model variable pass is read.
		/// </para>
		/// 
		/// <para>Otherwise, the model variable value entities will be <see langword="null"/>.
		/// </para>
		/// </remarks>
		public ModelVariableValueEntityCollection VariableValues
		{
			get
			{
				// The read is keyed by the whole chain of ancestor ids, so those ids must already
				// be resolved from the parents before this runs.
				if (IsVariableValuesReadPending)
				{
					VariableValues = UseStrategy(strategy =>
						strategy.ReadModelVariableValuesByModelVariablePassId(ModelId, ModelLineId, ParentId, Id));
				}

				// After a read that returns nothing, or with lazy reading off, callers still get
				// an empty collection rather than null.
				EnsureVariableValuesExist();
				return VariableValuesNoLazyLoad;
			}

			internal set
			{
				// The collection is marked read-only for outside callers and adopted by this pass,
				// which also stamps this pass as parent on every item it holds.
				VariableValuesNoLazyLoad = value;
				if (VariableValuesNoLazyLoad != null)
				{
					VariableValuesNoLazyLoad.IsReadOnlyInternal = true;
					VariableValuesNoLazyLoad.ParentEntity = this;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating if the collection of model variable value entities has
		/// not been read from the data source and needs read.
		/// </summary>
		/// <returns>Returns <see langword="true"/> if <see cref="VariableValues"/> has not been read and needs read. Returns
		/// <see langword="false"/> otherwise.
		/// </returns>
		/// <remarks><para>When this value is <see langword="true"/>, reading <see cref="VariableValues"/>
		/// will result in the model variable value entities being read from the data source.
		/// </para>
		/// 
		/// <para>Lazy reading must be enabled in the <see cref="ConnectionInfo"/> for this property to return
		/// true.
		/// </para>
		/// </remarks>
		public bool IsVariableValuesReadPending
		{
			// Only stored passes (positive id) with no collection yet and a live estimate
			// connection trigger a read; new passes never query the data source.
			get { return (Id > 0 && VariableValuesNoLazyLoad == null) && IsLazyReadingEnabled && (base.ConnectionInfo is EstimateConnectionInfo); }
		}

		/// <summary>
		/// Gets or sets the parent entity for this entity.
		/// </summary>
		/// <returns>Returns the parent entity.</returns>
		[Key]
		public ModelTakeoffPassEntity ParentEntity
		{
			get { return parentEntity; }
			internal set
			{
				// The old key is taken before the parent changes so that a real move can mark an
				// unchanged entity as modified; a deleted parent gives key 0.
				var oldParentEntityId = ParentId;
				parentEntity = value;
				ParentId = ModelTakeoffPassEntity.GetKey(value);

				var parentEntityIdChanged = ParentId != oldParentEntityId;
				// Only Unchanged entities move to Modified; pending or added states are left
				// alone.
				if (parentEntityIdChanged && EntityStateNoUpdate == EntityState.Unchanged) EntityState = EntityState.Modified;
			}
		}

		/// <summary>
		/// Gets the collection of model variable value entities.
		/// </summary>
		/// <returns>Returns the collection of model variable value entities.</returns>
		/// <remarks><para>This property does not trigger lazy reading, so the model variable value entities may not have
		/// been read from the data source and may be <see langword="null"/>.
		/// </para>
		/// 
		/// <para>To access the model variable value entities and trigger lazy reading when necessary, read
		/// the <see cref="VariableValues"/> property.
		/// </para>
		/// </remarks>
		internal ModelVariableValueEntityCollection VariableValuesNoLazyLoad
		{
			get;
			[ExcludeFromCodeCoverage] private set;
		}

		internal int ParentId
		{
			get
			{
				// While a parent is attached its key wins over the stored id, and a parent that is
				// deleted or pending delete yields 0.
				if (ParentEntity != null) CurrentValues.ModelTakeoffPassId = ModelTakeoffPassEntity.GetKey(parentEntity);
				return CurrentValues.ModelTakeoffPassId;
			}
			set { CurrentValues.ModelTakeoffPassId = value; }
		}

		internal int ModelLineId
		{
			get
			{
				// A deleted or delete-pending takeoff pass clears the line id to 0; with no parent
				// the last stored value is kept.
				if (parentEntity != null) CurrentValues.ModelLineId = parentEntity.IsEntityStateDeletedOrDeletePending ? 0 : parentEntity.ParentId;
				return CurrentValues.ModelLineId;
			}
			set { CurrentValues.ModelLineId = value; }
		}

		internal int ModelId
		{
			get
			{
				// The model id comes from two levels up, and only when both levels are attached;
				// otherwise the stored value stands.
				if (parentEntity != null && parentEntity.ParentEntity != null) CurrentValues.ModelId = parentEntity.ParentEntity.IsEntityStateDeletedOrDeletePending ? 0 : parentEntity.ParentEntity.ParentId;
				return CurrentValues.ModelId;
			}
			set { CurrentValues.ModelId = value; }
		}

		internal override EntityDBTypes EntityDBTypes { get { return EntityDBTypes.Estimate; } }

		internal ModelVariablePassValues CurrentValues { get; private set; }

		internal ModelVariablePassValues OriginalValues
		{
			get
			{
				// The first read snapshots the current values, so originals reflect the state at
				// the first tracked change rather than at construction.
				if (originalValues == null) OriginalValues = CurrentValues.ShallowCopy();
				return originalValues;
			}
			private set { originalValues = value; }
		}

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				// No snapshot means no change has been tracked, so the entity counts as unchanged
				// without comparing.
				if (originalValues == null) return true;
				// Parent-derived ids are written into CurrentValues first, so a parent change also
				// counts as a change.
				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual(OriginalValues);
			}
		}

		internal int Id
		{
			get { return CurrentValues.Id; }
			set { CurrentValues.Id = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten { get { return Id > 0; } }

		private bool IsParentEntityIdValid
		{
			// Without a parent object, a positive takeoff pass id counts as a valid link to a
			// stored parent.
			get { return (parentEntity != null) ? !parentEntity.IsEntityStateDeletedOrDeletePending : ParentId > 0; }
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public override void Delete()
		{
			throw CreateDeleteNotSupportedException();
		}

		/// <summary>
		/// Determines whether this instance and another specified <see cref="ModelVariablePassEntity">ModelVariablePassEntity</see>
		/// object have the same identity.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="Id"/> of this instance and the <see cref="Id"/> of
		/// <paramref name="other"/> are greater than 0, the primary keys are equal, and the connection infos
		/// are compatible; otherwise, <see langword="false"/>.
		/// </returns>
		public bool Equals(ModelVariablePassEntity other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			// Unsaved entities (id 0 or below) are equal only to themselves, even if their pseudo
			// ids match.
			return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
		}

		/// <summary>Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.</summary>
		/// <returns>
		/// <see langword="true"/> if <paramref name="obj"/> is a <see cref="ModelVariablePassEntity">ModelVariablePassEntity</see> and the
		/// <see cref="Equals(ModelVariablePassEntity)">typed Equals</see> method returns <see langword="true"/>;
		/// otherwise, <see langword="false"/>.
		/// </returns>
		public override bool Equals(object obj)
		{
			var other = obj as ModelVariablePassEntity;
			return other != null && Equals(other);
		}

		/// <summary>Serves as a hash function for this type.</summary>
		/// <returns>A hash code for the current <see cref="Object"/>.</returns>
		public override int GetHashCode()
		{
			// The hash follows Id, so changing Id while the entity sits in a hashed collection
			// loses it there.
			return this.ComputeHashCode(Id);
		}

		public override string ToString()
		{
			var builder =
				"<" + GetType().Name +
				"> Number='" + Number +
				"'";

			return builder;
		}

		internal static int GetKey(ModelVariablePassEntity entity)
		{
			return (entity != null && !entity.IsEntityStateDeletedOrDeletePending) ? entity.Id : 0;
		}

		internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
		{
			// The copy is cut loose from the connection and gets a fresh snapshot and a pseudo
			// identity, so writing it inserts a new row rather than updating this one.
			var copy = this.CreateDeepCopy<ModelVariablePassEntity>(map);
			copy.ConnectionInfo = null;
			copy.CurrentValues = CurrentValues.ShallowCopy();
			copy.OriginalValues = null;
			copy.SetInvalidIdentity();
			// Reading VariableValues here may trigger a lazy read, so the copy carries the full
			// set of values.
			copy.VariableValues = VariableValues.DeepCopy(map);
			return copy;
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			visitor.VisitEntity(parentEntity, e => ParentEntity = e);
			visitor.VisitEntities(VariableValuesNoLazyLoad);
		}

		internal override object GetDataForRollback()
		{
			return Id;
		}

		internal override void Rollback(object rollbackData)
		{
			// Only the id is restored, undoing an id assigned during a failed write.
			Id = (int)rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			Id = NextPseudoInt32Id;
		}

		internal override void SerializeToCurrentValues()
		{
			CurrentValues.ModelTakeoffPassId = ParentId;
			CurrentValues.ModelLineId = ModelLineId;
			CurrentValues.ModelId = ModelId;
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
		{
			base.OnBeforeInsertOrUpdate(context);

			if (EntityStateNoUpdate == EntityState.AddPending)
			{
				// An added pass always writes with a collection present, even when none was
				// assigned.
				EnsureVariableValuesExist();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void OnEntityStateChanged()
		{
			base.OnEntityStateChanged();
			// State changes spread to the loaded values only; values not yet read are left
			// untouched.
			this.SetDeletedAndClearIfNeeded(VariableValuesNoLazyLoad);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			ValueValidator.TryValidatePropertyMustBeTrue(propertyName, nameof(ParentEntity),
				IsParentEntityIdValid, () => ValidationStrings.InvalidNullItem, results);
		}

		private TResult UseStrategy<TResult>(Func<IModelServiceStrategy, TResult> func)
		{
			// Each lazy read uses its own factory and cache, disposed once the read returns.
			using (var factory = ConnectionInfo.CreateServiceStrategyFactory())
			{
				var cache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
				var strategy = factory.CreateModelServiceStrategy(ConnectionInfo, ReadOptions, cache);

				return func(strategy);
			}
		}

		private void EnsureVariableValuesExist()
		{
			if (VariableValuesNoLazyLoad == null) VariableValues = new ModelVariableValueEntityCollection();
		}

		internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
		{
			return readOptions != null && readOptions.ShouldReadWith(typeof(ModelVariablePassEntity), typeof(ModelTakeoffPassEntity), nameof(ParentEntity));
		}

		internal static bool ShouldReadWithVariableValues(EntityReadOptions readOptions)
		{
			return readOptions != null && readOptions.ShouldReadWith(typeof(ModelVariablePassEntity), typeof(ModelVariableValueEntityCollection), nameof(VariableValues));
		}
	}
}
