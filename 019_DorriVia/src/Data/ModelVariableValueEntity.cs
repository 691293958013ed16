using DorriVia.Data.EntityValues;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DorriVia.Data.Validation;
using DorriVia.Resources;
using StringComparison = System.StringComparison;

namespace DorriVia.Data
{
	/// <summary>
	/// Data for a model variable.
	/// </summary>
	[EntityCollectionType(typeof(ModelVariableValueEntityCollection))]
	public sealed class ModelVariableValueEntity : Entity, IEquatable<ModelVariableValueEntity>
	{
		/// <summary>
		/// The maximum length allowed for <see cref="Answer"/>.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumAnswerLength = 420;

		private ModelVariablePassEntity parentEntity;
		private ModelVariableValueValues originalValues;

		internal ModelVariableValueEntity()
			: this(new ModelVariableValueValues(), EntityState.AddPending)
		{
			// The pseudo identity marks this as unsaved until a write assigns a positive id.
			Id = NextPseudoInt32Id;
		}

		internal ModelVariableValueEntity(ModelVariableValueValues values, EntityState entityState)
			: base(entityState)
		{
			CurrentValues = values;
		}

		/// <summary>
		/// Gets or sets the connection info for this entity.
		/// </summary>
		public new EstimateConnectionInfo ConnectionInfo {
			get { return (EstimateConnectionInfo)base.ConnectionInfo; }
			internal set { base.ConnectionInfo = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating if the user should override the answer for this variable.
		/// </summary>
		public bool ShowVariable
		{
			get { return CurrentValues.ShowVariable; }
			internal set { this.SetPropertyValue(nameof(ShowVariable), ref CurrentValues.ShowVariable, value, OriginalValues.ShowVariable); }
		}

		/// <summary>
		/// Gets or sets a value indicating if said user has deliberately overridden the Answer for this variable.
		/// </summary>
		public bool IsAnswerManual
		{
			get { return CurrentValues.HaveAnswer; }
			internal set { this.SetPropertyValue(nameof(IsAnswerManual), ref CurrentValues.HaveAnswer, value, OriginalValues.HaveAnswer); }
		}

		/// <summary>
		/// Gets or sets the answer for this model variable.
		/// </summary>
		public string Answer
		{
			get { return CurrentValues.Answer; }
			internal set
			{
				// Null is stored as empty, so Answer never returns null after being set.
				value = value ?? string.Empty;
				SetPropertyValue(nameof(Answer), ref CurrentValues.Answer, value, OriginalValues.Answer);
			}
		}

		/// <summary>
		/// Gets or sets the associated model variable.
		/// </summary>
		/// <remarks><para>If lazy reading is enabled in the <see cref="ConnectionInfo"/>, then the
		/// associated model variable entity is lazily read from the Estimating database when
		/// this property is accessed and <see cref="VariableNoLazyLoad"/> is <see langword="null"/>.
		/// </para>
		/// 
		/// <para>If lazy reading is disabled, the <see cref="ReadOptions"/> is set appropriately,
		/// and the model variable entity is not <see langword="null"/>, then the model variable
		/// entity will be read as eager loaded when the model variable value is read.
		/// </para>
		/// 
		/// <para>Otherwise, the model variable entity will be <see langword="null"/>.
		/// </para>
		/// </remarks>
		public ModelVariableEntity Variable
		{
			get
			{
				// A variable that was deleted is dropped first, which lets the read below fetch it
				// again.
				VariableNoLazyLoad = CheckEntityDeleted(VariableNoLazyLoad);

				if (IsVariableReadPending)
				{
					// The variable is found by name and the quantity flag within the model and
					// line, not by id.
					Variable = UseStrategy(strategy =>
						strategy.ReadModelVariableByNameIsQuantity(ModelId, ModelLineId, VariableName, VariableIsQuantity));
				}

				return VariableNoLazyLoad;
			}

			internal set
			{
				var previousNameKey = ModelVariableEntity.GetNameKey(VariableNoLazyLoad);
				var newNameKey = ModelVariableEntity.GetNameKey(value);
				var variable = VariableNoLazyLoad;

				// Change tracking compares the name and quantity pair, not the object, so swapping
				// in a different object with the same name and flag is not a change.
				this.SetPropertyValue(GetPropertyChangingHandler(), GetPropertyChangedHandler(), this, nameof(Variable), ref variable, value, ref previousNameKey, () => new Tuple<string, bool>(OriginalValues.Name, OriginalValues.IsQuantity), newNameKey, Tuple.Create(string.Empty, false));
				VariableNoLazyLoad = variable;
			}
		}

		/// <summary>
		/// Gets a value indicating if the associated model variable entity has not been
		/// read from the data source and needs read.
		/// </summary>
		/// <remarks><para>When this value is <see langword="true"/>, reading <see cref="Variable"/>
		/// will result in the model variable entity being read from the data source.
		/// </para>
		/// 
		/// <para>Lazy reading must be enabled in the <see cref="ConnectionInfo"/> for this property to return
		/// true. Also, the <see cref="VariableName"/> must not be <see langword="null"/> or empty.
		/// </para>
		/// </remarks>
		public bool IsVariableReadPending
		{
			// An empty name means no variable to look up, so no read is attempted.
			get { return !string.IsNullOrEmpty(VariableName) && (VariableNoLazyLoad == null) && IsLazyReadingEnabled && (base.ConnectionInfo is EstimateConnectionInfo); }
		}

		/// <summary>
		/// Gets or sets the parent entity for this entity.
		/// </summary>
		[Key]
		public ModelVariablePassEntity ParentEntity
		{
			get { return parentEntity; }
			internal set
			{
				var oldParentEntityId = ParentId;
				ParentId = ModelVariablePassEntity.GetKey(value);

				var parentEntityIdChanged = ModelVariablePassEntity.GetKey(value) != oldParentEntityId;
				parentEntity = value;
				if (parentEntityIdChanged && EntityStateNoUpdate == EntityState.Unchanged) EntityState = EntityState.Modified;
			}
		}

		/// <summary>
		/// Gets the associated model variable entity.
		/// </summary>
		/// <remarks><para>This property does not trigger lazy reading, so the model variable entity
		/// may not have been read from the data source and may be <see langword="null"/>.
		/// </para>
		/// 
		/// <para>To access the model variable entity and trigger lazy reading when necessary, read
		/// the <see cref="Variable"/> property.
		/// </para>
		/// </remarks>
		internal ModelVariableEntity VariableNoLazyLoad
		{
			get;
			[ExcludeFromCodeCoverage] private set;
		}

		internal int ParentId
		{
			get
			{
				if (parentEntity != null) CurrentValues.ModelVariablePassId = ModelVariablePassEntity.GetKey(parentEntity);
				return CurrentValues.ModelVariablePassId;
			}
			set { CurrentValues.ModelVariablePassId = value; }
		}

		internal int ModelTakeoffPassId
		{
			get
			{
				// Each id falls to 0 when the ancestor that supplies it is deleted or pending
				// delete.
				if (parentEntity != null) CurrentValues.ModelTakeoffPassId = parentEntity.IsEntityStateDeletedOrDeletePending ? 0 : parentEntity.ParentId;
				return CurrentValues.ModelTakeoffPassId;
			}
			set { CurrentValues.ModelTakeoffPassId = value; }
		}

		internal int ModelLineId
		{
			get
			{
				if (parentEntity != null && parentEntity.ParentEntity != null) CurrentValues.ModelLineId = parentEntity.ParentEntity.IsEntityStateDeletedOrDeletePending ? 0 : parentEntity.ParentEntity.ParentId;
				return CurrentValues.ModelLineId;
			}
			set { CurrentValues.ModelLineId = value; }
		}

		internal int ModelId
		{
			get
			{
				// The model id needs all three ancestor levels attached; otherwise the stored
				// value stands.
				if (parentEntity != null && parentEntity.ParentEntity != null && parentEntity.ParentEntity.ParentEntity != null) CurrentValues.ModelId = parentEntity.ParentEntity.ParentEntity.IsEntityStateDeletedOrDeletePending ? 0 : parentEntity.ParentEntity.ParentEntity.ParentId;
				return CurrentValues.ModelId;
			}
			set { CurrentValues.ModelId = value; }
		}

		internal string VariableName
		{
			get
			{
				// A deleted variable clears the stored name to empty, which also stops lazy reads.
				if (VariableNoLazyLoad != null) CurrentValues.Name = VariableNoLazyLoad.IsEntityStateDeletedOrDeletePending ? string.Empty : VariableNoLazyLoad.Name;
				return CurrentValues.Name;
			}
			set { CurrentValues.Name = value ?? string.Empty; }
		}

		internal bool VariableIsQuantity
		{
			get
			{
				if (VariableNoLazyLoad != null) CurrentValues.IsQuantity = !VariableNoLazyLoad.IsEntityStateDeletedOrDeletePending && VariableNoLazyLoad.IsQuantity;
				return CurrentValues.IsQuantity;
			}
			set { CurrentValues.IsQuantity = value; }
		}

		internal override EntityDBTypes EntityDBTypes { get { return EntityDBTypes.Estimate; } }

		internal ModelVariableValueValues CurrentValues { get; private set; }

		internal ModelVariableValueValues OriginalValues
		{
			get
			{
				if (originalValues == null) OriginalValues = CurrentValues.ShallowCopy();
				return originalValues;
			}
			private set { originalValues = value; }
		}

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				if (originalValues == null) return true;
				// Ancestor ids and the variable name and flag are pulled in first so that changes
				// made through related entities count.
				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual(OriginalValues);
			}
		}

		internal long Id
		{
			get { return CurrentValues.Id; }
			set { CurrentValues.Id = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten { get { return (Id > 0); } }

		private bool IsParentEntityIdValid
		{
			get { return (parentEntity != null) ? !parentEntity.IsEntityStateDeletedOrDeletePending : ModelId > 0; }
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public override void Delete()
		{
			throw CreateDeleteNotSupportedException();
		}

		/// <summary>
		/// Determines whether this instance and another specified <see cref="ModelVariableValueEntity">ModelVariableValueEntity</see>
		/// object have the same identity.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="Id"/> of this instance and the <see cref="Id"/> of
		/// <paramref name="other"/> are greater than 0, the primary keys are equal, and the connection infos
		/// are compatible; otherwise, <see langword="false"/>.
		/// </returns>
		public bool Equals(ModelVariableValueEntity other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			return IsCompatibleConnectionInfo(other.ConnectionInfo) && (Id == other.Id) && (Id > 0);
		}

		/// <summary>Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.</summary>
		/// <returns>
		/// <see langword="true"/> if <paramref name="obj"/> is a <see cref="ModelVariableValueEntity">ModelVariableValueEntity</see> and the
		/// <see cref="Equals(ModelVariableValueEntity)">typed Equals</see> method returns <see langword="true"/>;
		/// otherwise, <see langword="false"/>.
		/// </returns>
		public override bool Equals(object obj)
		{
			var other = obj as ModelVariableValueEntity;
			return (other != null) && Equals(other);
		}

		/// <summary>Serves as a hash function for this type.</summary>
		/// <returns>A hash code for the current <see cref="Object"/>.</returns>
		public override int GetHashCode()
		{
			return this.ComputeHashCode(Id);
		}

		public override string ToString()
		{
			var builder =
				"<" + GetType().Name +
				"> IsAnswerManual='" + CurrentValues.HaveAnswer +
				"'";

			return builder;
		}

		internal static long GetKey(ModelVariableValueEntity entity)
		{
			return ((entity != null) && !entity.IsEntityStateDeletedOrDeletePending) ? entity.Id : 0L;
		}

		internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
		{
			var copy = this.CreateDeepCopy<ModelVariableValueEntity>(map);
			copy.ConnectionInfo = null;
			copy.CurrentValues = CurrentValues.ShallowCopy();
			copy.OriginalValues = null;
			copy.SetInvalidIdentity();
			// Reading Variable may load it lazily; the copy gets a copy of it through the shared
			// map.
			copy.Variable = Entity.DeepCopy(Variable, map);
			return copy;
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			visitor.VisitEntity(parentEntity, e => ParentEntity = e);
			visitor.VisitEntity(VariableNoLazyLoad, e => Variable = e);
		}

		internal override object GetDataForRollback()
		{
			return Id;
		}

		internal override void Rollback(object rollbackData)
		{
			Id = (long)rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			// The long id takes an int pseudo id, the same as the other entities.
			Id = NextPseudoInt32Id;
		}

		internal override void SerializeToCurrentValues()
		{
			CurrentValues.ModelVariablePassId = ParentId;
			CurrentValues.ModelTakeoffPassId = ModelTakeoffPassId;
			CurrentValues.ModelLineId = ModelLineId;
			CurrentValues.ModelId = ModelId;
			CurrentValues.Name = VariableName;
			CurrentValues.IsQuantity = VariableIsQuantity;
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		/// <summary>
		/// Answer as a number
		/// </summary>
		internal double? GetAnswerAsDouble()
		{
			// An empty answer counts as 0, not as invalid.
			if (string.IsNullOrEmpty(Answer)) return 0;
			double answer;

			// A name ending in "?" marks a yes/no variable: "yes" or 1 gives 1, "no" or 0 gives 0,
			// and any other number gives null, so 0.5 is rejected.
			if (VariableName.EndsWith("?", StringComparison.Ordinal))
			{
				if (Answer.Equals("yes", StringComparison.OrdinalIgnoreCase)) return 1.0;
				if (Answer.Equals("no", StringComparison.OrdinalIgnoreCase)) return 0.0;

				// Parsing uses the current culture, so "1,5" and "1.5" depend on the thread's
				// culture.
				if (!double.TryParse(Answer, out answer)) return null;

				// double.Epsilon is the smallest positive double, so these checks accept only
				// exact 0 and 1.
				if (Math.Abs(answer) <= double.Epsilon) return 0.0;
				if (Math.Abs(answer - 1) <= double.Epsilon) return 1.0;

				return null; // all other numbers are invalid i.e. neither 1 or 0 when using Yes/No semantics
			}

			// Text that does not parse gives null instead of throwing.
			return double.TryParse(Answer, out answer) ? answer : (double?)null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			ValueValidator.TryValidatePropertyMustBeTrue(propertyName, nameof(ParentEntity),
				IsParentEntityIdValid, () => ValidationStrings.InvalidNullItem, results);
		}

		private TResult UseStrategy<TResult>(Func<IModelServiceStrategy, TResult> func)
		{
			using (var factory = ConnectionInfo.CreateServiceStrategyFactory())
			{
				var cache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
				var strategy = factory.CreateModelServiceStrategy(ConnectionInfo, ReadOptions, cache);

				return func(strategy);
			}
		}

		internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
		{
			return readOptions != null && readOptions.ShouldReadWith(typeof(ModelVariableValueEntity), typeof(ModelVariablePassEntity), nameof(ParentEntity));
		}

		internal static bool ShouldReadWithVariable(EntityReadOptions readOptions)
		{
			return readOptions != null && readOptions.ShouldReadWith(typeof(ModelVariableValueEntity), typeof(ModelVariableEntity), nameof(Variable));
		}
	}
}
