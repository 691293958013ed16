using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;
using DorriVia.Windows.Media;

namespace DorriVia.Data
{
	/// <summary>
	/// Represents a list of groups and options used to sequence the
	/// display of takeoff items in the spreadsheet.
	/// </summary>
	[EntityCollectionType(typeof(SpreadsheetSequenceEntityCollection))]
	public sealed class SpreadsheetSequenceEntity : Entity
	{
		#region Fields

		/// <summary>
		/// Maximum length of the sequence name.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumNameLength = 100;

		internal const string PhaseItemSequenceName = "Phase/Item";
		internal const string TakeoffOrderSequenceName = "Takeoff Order";

		private SpreadsheetSequenceValues originalValues;
		private ICollection<WbsDefinitionEntity> wbsDefinitions;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new <see cref="SpreadsheetSequenceEntity"/>.
		/// </summary>
		public SpreadsheetSequenceEntity()
			: this(new SpreadsheetSequenceValues(), EntityState.AddPending)
		{
			// A new sequence gets a pseudo identity. Equals treats it as equal to another entity
			// only by reference, because identity equality needs Id > 0.
			Id = NextPseudoInt32Id;
			TabVisible = true;
			TabBackgroundColor = SpreadsheetTabBackgroundColor.Default;
		}

		/// <summary>
		/// Creates a new <see cref="SpreadsheetSequenceEntity"/>.
		/// </summary>
		/// <param name="name">Sequence name.</param>
		public SpreadsheetSequenceEntity(string name)
			: this()
		{
			Name = name;
		}

		/// <summary>
		/// Constructor for values that already exist. The element collection is built from the
		/// stored grouping string. The handler is attached before the string is re-serialized, so
		/// later edits to the collection keep CurrentValues in step.
		/// </summary>
		internal SpreadsheetSequenceEntity(SpreadsheetSequenceValues values, EntityState entityState)
			: base(entityState)
		{
			CurrentValues = values;
			GroupingHierarchy = SpreadsheetSequenceGroupingElement.GetElements(values.GroupingHierarchy);
			GroupingHierarchy.CollectionChanged += GroupingHierarchyCollectionChanged;
			// The string is rebuilt from the elements, one character per element Value and in
			// order. A three-level hierarchy is therefore stored as a three-character string.
			SerializeToCurrentValues(); // And re-serialize on change.
		}

		#endregion

		#region Properties

		/// <summary>
		/// Sequence name.
		/// </summary>
		public string Name
		{
			get { return CurrentValues.Name; }
			set { SetPropertyValue("Name", ref CurrentValues.Name, value, OriginalValues.Name); }
		}

		/// <summary>
		/// Display order to use for sorting sequences.
		/// </summary>
		public int DisplayOrder
		{
			get { return CurrentValues.DisplayOrder; }
			set { SetPropertyValue("DisplayOrder", ref CurrentValues.DisplayOrder, value, OriginalValues.DisplayOrder); }
		}

		/// <summary>
		/// List of group and option names for display.
		/// </summary>
		public string GroupingHierarchyDisplayName => SpreadsheetSequenceGroupingElement.GetElementsDisplayName(GroupingHierarchy, wbsDefinitions);

		/// <summary>
		/// Display name of the sequence.
		/// </summary>
		public string DisplayName => string.IsNullOrEmpty(Name) ? GroupingHierarchyDisplayName : Name;

		/// <summary>
		/// Gets or sets a value indicating whether the tab should be visible to the user.
		/// </summary>
		public bool TabVisible
		{
			get { return CurrentValues.TabVisible; }
			set { SetPropertyValue("TabVisible", ref CurrentValues.TabVisible, value, OriginalValues.TabVisible); }
		}

		/// <summary>
		/// Gets or sets the tab's background color.
		/// </summary>
		public SpreadsheetTabBackgroundColor TabBackgroundColor
		{
			// The colour is stored as an RGB integer, and the named colour is rebuilt from it on
			// every read.
			get { return SpreadsheetTabBackgroundColor.FromRgbColor(RgbColor.FromRgb(CurrentValues.TabBackgroundColor)); }
			set
			{
				// Null is stored as the default colour, so the stored value is never left unset.
				value = value ?? SpreadsheetTabBackgroundColor.Default;
				var rgb = value.RgbColor.ToRgb();
				SetPropertyValue("TabBackgroundColor", ref CurrentValues.TabBackgroundColor, rgb, OriginalValues.TabBackgroundColor);
			}
		}

		/// <summary>
		/// Gets the list of groups and options in this sequence.
		/// </summary>
		public SpreadsheetSequenceGroupingElementCollection GroupingHierarchy { get; }

		#endregion

		#region EditorBrowsable(Never) Properties

		/// <summary>
		/// Gets or sets the sequence name.
		/// This property exists solely to support list-of-value helper serialization;
		/// USE <see cref="Name"/> INSTEAD!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string SerializationName
		{
			// Returns DisplayName, not Name. An unnamed sequence that is written back through this
			// property ends up with its grouping display name as its Name.
			get { return DisplayName; }
			set { Name = value; }
		}

		/// <summary>
		/// Gets or sets the list of groups and options in this sequence.
		/// This property exists solely to support list-of-value helper serialization;
		/// USE <see cref="GroupingHierarchy"/> INSTEAD!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string GroupingHierarchyText
		{
			// Passing null for the WBS definitions keeps this text independent of
			// SetWbsDefinitions.
			get { return SpreadsheetSequenceGroupingElement.GetElementsDisplayName(GroupingHierarchy, null); }
			set
			{
				SpreadsheetSequenceGroupingElement.GetElementsFromDisplayNames(value, out var newHierarchy, out _);

				// An identical hierarchy leaves the entity untouched and does not rename it.
				if (newHierarchy.SequenceEqual(GroupingHierarchy)) return; // Ignore same values.

				// This is captured before the hierarchy changes. For an unnamed sequence,
				// DisplayName is derived from the hierarchy and would change with it.
				var newName = DisplayName;

				// The original snapshot must hold the old hierarchy before Clear. The change
				// handler takes its own snapshot only while the state is Unchanged.
				CopyCurrentValuesToOriginalIfNull();
				GroupingHierarchy.Clear();
				GroupingHierarchy.AddRange(newHierarchy);

				// Keeps the name the user saw by turning the earlier display name into an explicit
				// Name.
				Name = newName;
			}
		}

		/// <summary>
		/// Gets the original value of <see cref="GroupingHierarchyText"/>.
		/// This property exists solely to support list-of-value helper serialization.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string OriginalGroupingHierarchyText
		{
			get
			{
				return SpreadsheetSequenceGroupingElement.GetElementsDisplayName(
					SpreadsheetSequenceGroupingElement.GetElements(OriginalValues.GroupingHierarchy), null);
			}
		}

		/// <summary>
		/// Gets or sets the tab's background color name.
		/// This property exists solely to support list-of-value helper serialization;
		/// USE <see cref="TabBackgroundColor"/> INSTEAD!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string TabBackgroundColorText
		{
			get { return TabBackgroundColor.ToString(); }
			set { TabBackgroundColor = SpreadsheetTabBackgroundColor.FromName(value); }
		}

		/// <summary>
		/// Gets the tab's original background color name.
		/// This property exists solely to support list-of-value helper serialization.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string OriginalTabBackgroundColorText
		{
			get { return SpreadsheetTabBackgroundColor.FromRgbColor(RgbColor.FromRgb(OriginalValues.TabBackgroundColor)).ToString(); }
		}

		#endregion

		#region Entity Implementation

		internal override EntityDBTypes EntityDBTypes => EntityDBTypes.StandardDBAndEstimate;

		#endregion

		#region Internal Properties

		internal int Id
		{
			get { return CurrentValues.Id; }
			set { CurrentValues.Id = value; }
		}

		internal SpreadsheetSequenceValues CurrentValues { get; private set; }

		internal SpreadsheetSequenceValues OriginalValues
		{
			// The first read snapshots the current values, so whatever CurrentValues holds at that
			// moment becomes the original.
			get { CopyCurrentValuesToOriginalIfNull(); return originalValues; }
			private set { originalValues = value; }
		}

		#endregion

		#region Internal Implementation

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				// No snapshot means no setter or collection change has run since loading or since
				// the originals were cleared.
				if(originalValues == null) return true;

				// The grouping string is only refreshed here or on collection changes. It is
				// serialized first so the comparison sees the current elements.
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

		#region Public Methods

		/// <summary>
		/// Sets the WBS definitions.
		/// </summary>
		/// <param name="definitions">Collection of wbs definitions.</param>
		public void SetWbsDefinitions(ICollection<WbsDefinitionEntity> definitions)
		{
			wbsDefinitions = definitions;
		}

		/// <summary>
		/// Gets the WBS definitions.
		/// </summary>
		public ICollection<WbsDefinitionEntity> GetWbsDefinitions()
		{
			return wbsDefinitions;
		}

		/// <summary>
		/// Marks this entity for deletion.
		/// </summary>
		public override void Delete()
		{
			SetDeletePending();
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object;
		/// takes in account overridden identity, i.e. simple object reference equality
		/// is compared first, then special rules are applied for persisted entities.
		/// </summary>
		/// <param name="entity">Other entity.</param>
		/// <returns>True if the objects are equal, otherwise false.</returns>
		public bool Equals(SpreadsheetSequenceEntity entity)
		{
			if(entity == null) return false;
			if(ReferenceEquals(this, entity)) return true;
			// Unsaved entities (Id <= 0) are equal only to themselves. Saved ones also need a
			// compatible connection.
			return
				IsCompatibleConnectionInfo(entity.ConnectionInfo) &&
				Id == entity.Id && Id > 0;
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
			return obj is SpreadsheetSequenceEntity entity && Equals(entity);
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
			return "<" + GetType().Name + "> DisplayName=" + DisplayName;
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Creates an <see cref="EntityCollection{T}"/> of default sequences.
		/// </summary>
		/// <returns>An <see cref="EntityCollection{T}"/> of default sequences.</returns>
		internal static SpreadsheetSequenceEntityCollection CreateDefaultEntities()
		{
			var entities = new SpreadsheetSequenceEntityCollection();

			for(var i = 0; i < SpreadsheetSequenceGroupingElement.Defaults.Count; i++)
			{
				var defaultGroupingHierarchy = SpreadsheetSequenceGroupingElement.Defaults[i];

				// A default hierarchy with no elements is named "Takeoff Order". GroupPhase
				// followed by Phase is named "Phase/Item". Every other default is left unnamed and
				// shows its grouping names instead.
				var defaultName = string.Empty;
				if(defaultGroupingHierarchy.Count == 0)
				{
					defaultName = TakeoffOrderSequenceName; // Special-case for unsequenced default.
				}
				else if(defaultGroupingHierarchy.Count == 2 &&
				        defaultGroupingHierarchy[0] == SpreadsheetSequenceGroupingElement.GroupPhase &&
				        defaultGroupingHierarchy[1] == SpreadsheetSequenceGroupingElement.Phase)
				{
					defaultName = PhaseItemSequenceName; // Special-case for phase/item default.
				}

				// DisplayOrder follows the position in Defaults: 0, 1, 2 and so on.
				var entity = new SpreadsheetSequenceEntity
				{
					DisplayOrder = i,
					Name = defaultName,
				};
				entity.GroupingHierarchy.AddRange(defaultGroupingHierarchy);

				entities.Add(entity);
			}

			return entities;
		}

		#endregion

		#region Internal Static Methods

		/// <summary>
		/// Null, deleted and delete-pending sequences all map to key 0.
		/// </summary>
		internal static int GetKey(SpreadsheetSequenceEntity entity) => entity == null || entity.IsEntityStateDeletedOrDeletePending ? 0 : entity.Id;

		#endregion

		#region Internal Implementation Overrides

		internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
		{
			var sequence = CreateDeepCopy<SpreadsheetSequenceEntity>(map);
			sequence.CurrentValues = CurrentValues.ShallowCopy();
			var groupingHierarchyCopy = SpreadsheetSequenceGroupingElement.GetElements(sequence.CurrentValues.GroupingHierarchy);
			// The handler is detached while the copy's elements are rebuilt. Clear and AddRange
			// then raise no property change and no state change on the copy.
			sequence.GroupingHierarchy.CollectionChanged -= sequence.GroupingHierarchyCollectionChanged;
			sequence.GroupingHierarchy.Clear();
			sequence.GroupingHierarchy.AddRange(groupingHierarchyCopy);
			sequence.GroupingHierarchy.CollectionChanged += sequence.GroupingHierarchyCollectionChanged;
			// The copy gets a fresh pseudo identity, so it never equals the source by Id.
			sequence.SetInvalidIdentity();
			return sequence;
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
		}

		/// <summary>
		/// Id is the only value restored on rollback.
		/// </summary>
		internal override object GetDataForRollback()
		{
			return Id;
		}

		internal override void Rollback(object rollbackData)
		{
			Id = (int)rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			Id = NextPseudoInt32Id;
		}

		internal override void SerializeToCurrentValues()
		{
			CurrentValues.GroupingHierarchy = new string(GroupingHierarchy.Select(e => e.Value).ToArray());
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			StringValidator.TryValidatePropertyLength(propertyName, "Name", MaximumNameLength, Name, results); // Optional.

			if(!PropertyValidator.ShouldValidate(propertyName, "GroupingHierarchy")) return;

			// The results depend on the WBS definitions passed to SetWbsDefinitions. They are null
			// until that method is called.
			foreach(var error in SpreadsheetSequenceGroupingElement.GetElementsValidationErrors(GroupingHierarchy, wbsDefinitions))
			{
				PropertyValidator.AddError(error, propertyName, results);
			}
		}

		#endregion

		#region Private Methods

		private void GroupingHierarchyCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Consider GroupingHierarchy property as dirty;
			// GroupingHierarchy's internal Collection<T> type prevents
			// simple listening for item changes of the actual type.
			OnPropertyChanged(this, "GroupingHierarchy");

			if(EntityStateNoUpdate != EntityState.Unchanged) return;

			// The self-assignment forces the lazy snapshot while CurrentValues still holds the old
			// grouping string. Serializing first would make the original equal the edited
			// hierarchy.
			OriginalValues = OriginalValues; // Copy if needed.
			SerializeToCurrentValues();

			if(EntityStateNoUpdate == EntityState.Unchanged &&
				string.CompareOrdinal(CurrentValues.GroupingHierarchy, OriginalValues.GroupingHierarchy) != 0)
			{
				EntityState = EntityState.Modified;
			}
			else if(EntityStateNoUpdate == EntityState.Modified && AreCurrentValuesEqualToOriginalValues)
			{
				EntityState = EntityState.Unchanged;
			}
		}

		private void CopyCurrentValuesToOriginalIfNull()
		{
			if(originalValues == null) originalValues = CurrentValues.ShallowCopy();
		}

		#endregion
	}
}
