using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
	/// <summary>
	/// Represents an item sequence defined in the standard database.
	/// </summary>
	[EntityCollectionType(typeof(StandardDBItemSequenceEntityCollection))]
	public sealed class StandardDBItemSequenceEntity : Entity
	{
		/// <summary>
		/// The maximum length of the Name property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumNameLength = 100;

		/// <summary>
		/// Assigned by CreateDefaultEntities to the phase-then-phase default shape.
		/// </summary>
		internal const string PhaseItemSequenceName = "Phase/Item";
		internal const string ItemDescriptionSequenceName = "Description";

		private StandardDBItemSequenceValues originalValues;
		private ICollection<WbsDefinitionEntity> wbsDefinitions;

		/// <summary>
		/// Initializes a new instance of the <see cref="StandardDBItemSequenceEntity"/> class.
		/// </summary>
		public StandardDBItemSequenceEntity()
			: this(new StandardDBItemSequenceValues(), EntityState.AddPending)
		{
			// A new entity gets a pseudo Id, which HasBeenWritten does not count as written.
			Id = Entity.NextPseudoInt32Id;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StandardDBItemSequenceEntity"/> class.
		/// </summary>
		/// <param name="name">The name to set.</param>
		/// <exception cref="ArgumentException"><paramref name="name"/> is invalid.</exception>
		public StandardDBItemSequenceEntity(string name)
			: this()
		{
			Name = name;
		}

		internal StandardDBItemSequenceEntity(StandardDBItemSequenceValues values, EntityState entityState) : base(entityState)
		{
			CurrentValues = values;
			// The stored grouping string is parsed into elements before the change handler is
			// attached, so building the collection here does not count as a user change.
			GroupingHierarchy = StandardDBItemSequenceGroupingElement.GetElements(values.GroupingHierarchy);
			GroupingHierarchy.CollectionChanged += GroupingHierarchyCollectionChanged;
			// Rewrites the stored string from the parsed elements, so CurrentValues and the
			// collection agree from the start.
			SerializeToCurrentValues();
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
		/// Gets or sets the name of the item sequence.
		/// </summary>
		/// <value>
		/// The name of the item sequence.
		/// </value>
		public string Name
		{
			get => CurrentValues.Name;
			set => SetPropertyValue("Name", ref CurrentValues.Name, value, OriginalValues.Name);
		}

		/// <summary>
		/// Gets or sets the display order.
		/// </summary>
		/// <value>
		/// The display order.
		/// </value>
		public int DisplayOrder
		{
			get => CurrentValues.DisplayOrder;
			set => SetPropertyValue("DisplayOrder", ref CurrentValues.DisplayOrder, value, OriginalValues.DisplayOrder);
		}

		/// <summary>
		/// Gets the display name for <see cref="GroupingHierarchy"/>.
		/// </summary>
		/// <value>
		/// The display name for <see cref="GroupingHierarchy"/>.
		/// </value>
		public string GroupingHierarchyDisplayName => StandardDBItemSequenceGroupingElement.GetElementsDisplayName(GroupingHierarchy, wbsDefinitions);

		/// <summary>
		/// Gets the display name.
		/// </summary>
		/// <value>
		/// The display name.
		/// </value>
		public string DisplayName => !string.IsNullOrEmpty(Name) ? Name : GroupingHierarchyDisplayName;

		/// <summary>
		/// Gets the grouping hierarchy collection.
		/// </summary>
		/// <value>
		/// The grouping hierarchy collection.
		/// </value>
		public StandardDBItemSequenceGroupingElementCollection GroupingHierarchy { get; }

		/// <summary>
		/// Gets or sets the serialization name.
		/// </summary>
		/// <value>
		/// The serialization name.
		/// </value>
		/// <remarks>
		/// This member is used primarily to enable two-way property data binding.
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string SerializationName
		{
			get => DisplayName;
			set => Name = value;
		}

		/// <summary>
		/// Gets or sets the text of <see cref="GroupingHierarchy"/>.
		/// </summary>
		/// <value>
		/// The text of <see cref="GroupingHierarchy"/>.
		/// </value>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string GroupingHierarchyText
		{
			// No WBS definitions are passed, so this text does not depend on what
			// SetWbsDefinitions supplied.
			get => StandardDBItemSequenceGroupingElement.GetElementsDisplayName(GroupingHierarchy, null);
			set
			{
				StandardDBItemSequenceGroupingElement.GetElementsFromDisplayNames(value, out StandardDBItemSequenceGroupingElementCollection elements, out _);
				// Identical element lists are skipped, so a binding round trip raises no change
				// notifications and does not turn a derived display name into an explicit Name.
				if (!elements.SequenceEqual(GroupingHierarchy))
				{
					// DisplayName is read before the hierarchy is cleared. When Name is empty,
					// DisplayName is derived from the hierarchy, and assigning it back to Name
					// afterwards keeps the text the user saw.
					string name = DisplayName;
					// The original values are captured before Clear, because the collection-change
					// events that follow serialize the new hierarchy into CurrentValues.
					CopyCurrentValuesToOriginalIfNull();
					GroupingHierarchy.Clear();
					GroupingHierarchy.AddRange(elements);
					Name = name;
				}
			}
		}

		/// <summary>
		/// Gets original value of <see cref="GroupingHierarchy"/>.
		/// </summary>
		/// <value>
		/// The original value of <see cref="GroupingHierarchy"/>.
		/// </value>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string OriginalGroupingHierarchyText
		{
			get
			{
				// Built from the stored original string, not from the live collection.
				StandardDBItemSequenceGroupingElementCollection elements = StandardDBItemSequenceGroupingElement.GetElements(OriginalValues.GroupingHierarchy);
				return StandardDBItemSequenceGroupingElement.GetElementsDisplayName(elements, null);
			}
		}

		#endregion

		#region Internal properties

		internal override EntityDBTypes EntityDBTypes => EntityDBTypes.StandardDB;

		/// <summary>
		/// Gets or sets the value of the ID member.
		/// </summary>
		/// <value>
		/// The value of the ID member.
		/// </value>
		/// <remarks>
		/// This property is internal so that it is not part of the SDK, but may be accessed by ExportImport assembly.
		/// </remarks>
		internal int Id
		{
			get => CurrentValues.Id;
			set => CurrentValues.Id = value;
		}

		internal StandardDBItemSequenceValues CurrentValues { get; }

		internal StandardDBItemSequenceValues OriginalValues
		{
			get
			{
				// The snapshot is taken on first access. Setters pass OriginalValues.Name as an
				// argument, which is evaluated before the new value is written, so the snapshot
				// holds the pre-change values.
				CopyCurrentValuesToOriginalIfNull();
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
				// No original snapshot means no change has been tracked since the last reset, so
				// the values count as equal.
				if (originalValues is null)
				{
					return true;
				}
				// Hierarchy edits live only in the collection until serialized, so the stored
				// string must be refreshed before the comparison.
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
		/// Used to set the value of <see cref="WbsDefinitionEntity"/>.
		/// </summary>
		/// <param name="definitions">Used to pass value of <see cref="List{T}"/>.</param>
		/// <remarks>
		/// This function sets the property value, but does not effect the entity state.
		/// </remarks>
		public void SetWbsDefinitions(ICollection<WbsDefinitionEntity> definitions)
		{
			// The collection is kept by reference, so later changes to it show up in display names
			// and validation.
			wbsDefinitions = definitions;
		}

		/// <summary>
		/// Used t oget the WBS Definition entities for this sequence;
		/// </summary>
		/// <returns>Returns the WBS Definition for this sequence.</returns>
		public ICollection<WbsDefinitionEntity> GetWbsDefinitions()
		{
			return wbsDefinitions;
		}

		/// <summary>
		/// Indicates that the entity instance is to be deleted.
		/// </summary>
		/// <remarks>
		/// The actual entity will not be deleted until it is written using a database service.
		/// </remarks>
		public override void Delete()
		{
			SetDeletePending();
		}

		/// <summary>
		/// Determines whether the specified <see cref="StandardDBItemSequenceEntity"/> is equal to this <see cref="StandardDBItemSequenceEntity"/>.
		/// </summary>
		/// <param name="entity">The <see cref="StandardDBItemSequenceEntity"/> to compare with this <see cref="StandardDBItemSequenceEntity"/>.</param>
		/// <returns>
		/// <see langword="true"/> if the specified <see cref="StandardDBItemSequenceEntity"/> is equal to this <see cref="StandardDBItemSequenceEntity"/>; otherwise, <see langword="false"/>.
		/// </returns>
		/// <remarks>
		/// Two entities are equal if <see cref="Entity.IsCompatibleConnectionInfo(ConnectionInfo)"/> returns <see langword="true"/>,
		/// and both entities have an <see cref="Id"/> greater than 0 and equal to each other.
		/// </remarks>
		public bool Equals(StandardDBItemSequenceEntity entity)
		{
			if (entity is null)
			{
				return false;
			}
			if (ReferenceEquals(this, entity))
			{
				return true;
			}

			// Ids of 0 or below count as unwritten (see HasBeenWritten), so such entities are
			// equal only to themselves.
			return IsCompatibleConnectionInfo(entity.ConnectionInfo) && Id == entity.Id && Id > 0;
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this <see cref="StandardDBItemSequenceEntity"/>.
		/// </summary>
		/// <param name="obj">The <see cref="object"/> to compare with this <see cref="StandardDBItemSequenceEntity"/>.</param>
		/// <returns>
		/// <see langword="true"/> if the specified <see cref="object"/> is equal to this <see cref="StandardDBItemSequenceEntity"/>; otherwise, <see langword="false"/>.
		/// </returns>
		/// <seealso cref="Equals(StandardDBItemSequenceEntity)"/>
		public override bool Equals(object obj) => Equals(obj as StandardDBItemSequenceEntity);

		/// <summary>
		/// Returns a hash code for this <see cref="StandardDBItemSequenceEntity"/>.
		/// </summary>
		/// <returns>
		/// A hash code for this <see cref="StandardDBItemSequenceEntity"/>.
		/// </returns>
		public override int GetHashCode() => this.ComputeHashCode(Id);

		/// <summary>
		/// Returns a <see cref="string"/> that represents the current <see cref="StandardDBItemSequenceEntity"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="string"/> that represents the current <see cref="StandardDBItemSequenceEntity"/>.
		/// </returns>
		public override string ToString() => "<" + GetType().Name + "> Name=" + Name;

		#endregion

		#region Internal methods

		internal static StandardDBItemSequenceEntityCollection CreateDefaultEntities()
		{
			StandardDBItemSequenceEntityCollection entities = new StandardDBItemSequenceEntityCollection();
			for (int index = 0; index < StandardDBItemSequenceGroupingElement.Defaults.Count; index++)
			{
				StandardDBItemSequenceGroupingElementCollection values = StandardDBItemSequenceGroupingElement.Defaults[index];
				string name = string.Empty;
				// Only the two recognised default shapes get a name. Any other default keeps an
				// empty Name, so its DisplayName falls back to the hierarchy text.
				if (values.Count == 1 && values[0] == StandardDBItemSequenceGroupingElement.ItemDescription)
				{
					name = ItemDescriptionSequenceName;
				}
				else if (values.Count == 2 && values[0] == StandardDBItemSequenceGroupingElement.GroupPhase && values[1] == StandardDBItemSequenceGroupingElement.Phase)
				{
					name = PhaseItemSequenceName;
				}
				// DisplayOrder follows the position in Defaults, starting at 0.
				StandardDBItemSequenceEntity entity = new StandardDBItemSequenceEntity() { DisplayOrder = index, Name = name };
				entity.GroupingHierarchy.AddRange(values);
				entities.Add(entity);
			}
			return entities;
		}

		// Code Analysis: Locking rules wrt fields specific for any given derived class are handled in that derived class.
		[SuppressMessage("Microsoft.Concurrency", "CA8001:AvoidEntityThatCanBeMarkedAsLazyInItsLockSelection")]
		internal static int GetKey(StandardDBItemSequenceEntity entity)
		{
			// Null, deleted and delete-pending entities all yield key 0.
			if (entity != null && !entity.IsEntityStateDeletedOrDeletePending)
			{
				return entity.Id;
			}
			return 0;
		}

		internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
		{
			StandardDBItemSequenceEntity entity = CreateDeepCopy<StandardDBItemSequenceEntity>(map);

			// The GroupingHierarchy collection must be updated manually because it is NOT completely managed by the current values object.
			StandardDBItemSequenceGroupingElementCollection elements = StandardDBItemSequenceGroupingElement.GetElements(entity.CurrentValues.GroupingHierarchy);
			// The handler is detached while the copy's collection is rebuilt, so the rebuild does
			// not raise property changes or alter the copy's entity state.
			entity.GroupingHierarchy.CollectionChanged -= entity.GroupingHierarchyCollectionChanged;
			entity.GroupingHierarchy.Clear();
			entity.GroupingHierarchy.AddRange(elements);
			entity.GroupingHierarchy.CollectionChanged += entity.GroupingHierarchyCollectionChanged;

			// Assign invalid (pseudo) identity to the new entity
			entity.SetInvalidIdentity();
			return entity;
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
		}

		internal override object GetDataForRollback() => Id;

		internal override void Rollback(object rollbackData)
		{
			Contract.Assert(rollbackData != null);
			Contract.Assert(rollbackData is int);
			// Only the Id is restored; GetDataForRollback boxed it as an int.
			Id = (int)rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			Id = Entity.NextPseudoInt32Id;
		}

		internal override void SerializeToCurrentValues()
		{
			// Each element contributes its one-character Value, in order; elements with values 'a'
			// then 'b' are stored as "ab". An empty hierarchy is stored as an empty string.
			CurrentValues.GroupingHierarchy = new string(GroupingHierarchy.Select(e => e.Value).ToArray());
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
			StringValidator.TryValidatePropertyLength(propertyName, nameof(Name), MaximumNameLength, Name, results);

			if (PropertyValidator.ShouldValidate(propertyName, nameof(GroupingHierarchy)))
			{
				// Errors depend on the definitions last given to SetWbsDefinitions; before that
				// call the field is null.
				foreach (var error in StandardDBItemSequenceGroupingElement.GetElementsValidationErrors(GroupingHierarchy, wbsDefinitions))
				{
					PropertyValidator.AddError(error, propertyName, results);
				}
			}
		}

		#endregion

		private void GroupingHierarchyCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			OnPropertyChanged(this, nameof(GroupingHierarchy));
			if (EntityState == EntityState.Unchanged)
			{
				// Copy current values to original, if this is the first property change for an unchanged entity
				OriginalValues = OriginalValues;

				// Property changed notifications may not happen in order, so we have to serialize for comparison instead of tracking the notifications
				SerializeToCurrentValues();

				// We have to update the entity state manually, because nothing in the current value graph has changed
				if (EntityStateNoUpdate == EntityState.Unchanged && string.CompareOrdinal(CurrentValues.GroupingHierarchy, OriginalValues.GroupingHierarchy) != 0)
				{
					EntityState = EntityState.Modified;
				}
				else if (EntityStateNoUpdate == EntityState.Modified && AreCurrentValuesEqualToOriginalValues)
				{
					// Since two property changed notifications may not happen in order, both properties may have finally returned to their original values
					EntityState = EntityState.Unchanged;
				}
			}
		}

		private void CopyCurrentValuesToOriginalIfNull()
		{
			if (originalValues is null)
			{
				originalValues = CurrentValues.ShallowCopy();
			}
		}
	}

	/// <summary>
	/// Represents a collection of <see cref="StandardDBItemSequenceEntity"/> objects.
	/// </summary>
	[EntityCollectionType(typeof(StandardDBItemSequenceEntity))]
	public sealed class StandardDBItemSequenceEntityCollection : EntityCollection<StandardDBItemSequenceEntity>
	{
	}
}
