using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
	/// <summary>
	/// Represents a particular instance of an entity type.
	/// </summary>
	[EntityCollectionType(typeof(UnitEntityCollection))]
	public sealed class UnitEntity : Entity, IEquatable<UnitEntity>
	{
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumNameLength = 8;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumDescriptionLength = 260;

		/// <summary>
		/// Initializes a new <see cref="UnitEntity"/>.
		/// </summary>
		public UnitEntity() : this(new UnitValues(), EntityState.AddPending)
		{
			// Runs after the chained constructor has assigned CurrentValues, giving every new
			// entity a fresh pseudo Id. The name-taking constructors chain here, so Id is set
			// before Name.
			Id = NextPseudoInt32Id;
		}

		/// <summary>
		/// Initializes a new <see cref="UnitEntity"/>.
		/// </summary>
		/// <param name="name">the unit name</param>
		public UnitEntity(string name) : this()
		{
			Name = name;
		}

		/// <summary>
		/// Initializes a new <see cref="UnitEntity"/>.
		/// </summary>
		/// <param name="name">the unit name</param>
		/// <param name="type">the unit type</param>
		public UnitEntity(string name, UnitEntityType type) : this()
		{
			Name = name;
			UnitType = type;
		}

		/// <summary>
		/// Initializes a new <see cref="UnitEntity"/>.
		/// </summary>
		/// <param name="values">the entity values object, must not be null</param>
		/// <param name="entityState">the entity state</param>
		internal UnitEntity(UnitValues values, EntityState entityState) : base(entityState)
		{
			CurrentValues = values;
		}

		/// <summary>
		/// A collection containing all unique pre-defined unit entities.
		/// </summary>
		/// <remarks>
		/// New instances are returned each time this is called.
		/// </remarks>
		public static UnitEntityCollection DefaultEntities
		{
			get
			{
				// Names are unique, but several map to one type; for example "hour" and "hr" are
				// both Hour. Each call builds new entities with new pseudo Ids.
				return new UnitEntityCollection
				{
					new UnitEntity(PredefinedHourName, UnitEntityType.Hour),
					new UnitEntity("hr", UnitEntityType.Hour),
					new UnitEntity(PredefinedCrewHourName, UnitEntityType.CrewHour),
					DefaultManHoursEntity,
					new UnitEntity("day", UnitEntityType.Day),
					new UnitEntity("dy", UnitEntityType.Day),
					new UnitEntity("cd", UnitEntityType.CrewDay),
					new UnitEntity("md", UnitEntityType.ManDay),
					new UnitEntity("week", UnitEntityType.Week),
					new UnitEntity("wk", UnitEntityType.Week),
					new UnitEntity("cw", UnitEntityType.CrewWeek),
					new UnitEntity("mw", UnitEntityType.ManWeek),
					new UnitEntity("mnth", UnitEntityType.Month),
					new UnitEntity("cm", UnitEntityType.CrewMonth),
					new UnitEntity("mm", UnitEntityType.ManMonth)
				};
			}
		}

		/// <summary>
		/// Gets or sets the unit name.
		/// </summary>
		[Key]
		public string Name
		{
			get { return CurrentValues.Name; }
			// OriginalValues.Name is evaluated as an argument before SetPropertyValue runs. So the
			// first edit takes the lazy snapshot while it still holds the pre-edit values.
			set { SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name); }
		}

		/// <summary>
		/// 1 while the unit is shown, 0 once it is deleted or pending deletion (the Unit table has no hidden flag).
		/// </summary>
		public int Isvisible
		{
			get { return IsEntityStateDeletedOrDeletePending ? 0 : 1; }
		}

		/// <summary>
		/// Gets or sets the unit type.  This is used by <see cref="IsCrewTimeType"/>, <see cref="IsManTimeType"/>, etc.
		/// </summary>
		public UnitEntityType UnitType
		{
			// Stored as an int. A value outside the listed types makes every Is*Type check return
			// false.
			get { return (UnitEntityType)CurrentValues.UnitType; }
			set { SetPropertyValue(nameof(UnitType), ref CurrentValues.UnitType, (int)value, OriginalValues.UnitType); }
		}

		/// <summary>
		/// Gets or sets the custom/typed description of the unit.
		/// </summary>
		public string Description
		{
			get { return CurrentValues.Description; }
			set { SetPropertyValue(nameof(Description), ref CurrentValues.Description, value, OriginalValues.Description); }
		}

		/// <summary>
		/// Gets a value indicating whether the unit is one of the 4 crew time type units: CH, CD, CW, CM.
		/// </summary>
		public bool IsCrewTimeType
		{
			get
			{
				switch (UnitType)
				{
					case UnitEntityType.CrewHour:
					case UnitEntityType.CrewDay:
					case UnitEntityType.CrewWeek:
					case UnitEntityType.CrewMonth:
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the unit is one of the 4 man time type units: MH, MD, MW, MM.
		/// </summary>
		public bool IsManTimeType
		{
			get
			{
				switch (UnitType)
				{
					case UnitEntityType.ManHour:
					case UnitEntityType.ManDay:
					case UnitEntityType.ManWeek:
					case UnitEntityType.ManMonth:
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the unit is one of the 4 non crew and non man time type units: H, D, W, M.
		/// </summary>
		public bool IsCommonTimeType
		{
			get
			{
				switch (UnitType)
				{
					case UnitEntityType.Hour:
					case UnitEntityType.Day:
					case UnitEntityType.Week:
					case UnitEntityType.Month:
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the unit is one of the 3 hour time type units: HOUR, MH, CH.
		/// </summary>
		public bool IsHourType
		{
			get
			{
				switch (UnitType)
				{
					case UnitEntityType.Hour:
					case UnitEntityType.ManHour:
					case UnitEntityType.CrewHour:
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the unit is one of the 3 day time type units: DAY, MD, CD.
		/// </summary>
		public bool IsDayType
		{
			get
			{
				switch (UnitType)
				{
					case UnitEntityType.Day:
					case UnitEntityType.ManDay:
					case UnitEntityType.CrewDay:
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the unit is one of the 3 week time type units: WEEK, MW, CW.
		/// </summary>
		public bool IsWeekType
		{
			get
			{
				switch (UnitType)
				{
					case UnitEntityType.Week:
					case UnitEntityType.ManWeek:
					case UnitEntityType.CrewWeek:
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the unit is one of the 3 month time type units: MONTH, MM, CM.
		/// </summary>
		public bool IsMonthType
		{
			get
			{
				switch (UnitType)
				{
					case UnitEntityType.Month:
					case UnitEntityType.ManMonth:
					case UnitEntityType.CrewMonth:
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the unit is any one of the 12 time type units.
		/// </summary>
		public bool IsTimeType
		{
			// This must stay the union of the hour, day, week and month groups. A new time type
			// has to be added here and in its group.
			get
			{
				switch (UnitType)
				{
					case UnitEntityType.Hour:
					case UnitEntityType.ManHour:
					case UnitEntityType.CrewHour:
					case UnitEntityType.Day:
					case UnitEntityType.ManDay:
					case UnitEntityType.CrewDay:
					case UnitEntityType.Week:
					case UnitEntityType.ManWeek:
					case UnitEntityType.CrewWeek:
					case UnitEntityType.Month:
					case UnitEntityType.ManMonth:
					case UnitEntityType.CrewMonth:
						return true;
				}

				return false;
			}
		}

		internal static UnitEntity DefaultManHoursEntity
		{
			// Returns a new instance on each call, so callers may modify it freely.
			get { return new UnitEntity(PredefinedManHourName, UnitEntityType.ManHour); }
		}

		internal static string PredefinedHourName
		{
			get { return "hour"; }
		}

		internal static string PredefinedManHourName
		{
			get { return "mh"; }
		}

		internal static string PredefinedCrewHourName
		{
			get { return "ch"; }
		}

		internal bool IsPredefinedHour
		{
			get
			{
				// The ordinal ignore-case comparison means "MH" or "Hour" also match. Aliases such
				// as "hr" or "cd" do not.
				return String.Compare(Name, PredefinedManHourName, StringComparison.OrdinalIgnoreCase) == 0
					|| String.Compare(Name, PredefinedCrewHourName, StringComparison.OrdinalIgnoreCase) == 0
					|| String.Compare(Name, PredefinedHourName, StringComparison.OrdinalIgnoreCase) == 0;
			}
		}

		internal override EntityDBTypes EntityDBTypes
		{
			get { return EntityDBTypes.StandardDBAndEstimate; }
		}

		internal bool IsNameModified
		{
			// A name change counts only while the state is Modified. AddPending or DeletePending
			// entities report false even if the name differs.
			get { return EntityStateNoUpdate == EntityState.Modified && CurrentValues.Name != OriginalValues.Name; }
		}

		internal UnitValues CurrentValues { get; private set; }

		private UnitValues originalValues;
		internal UnitValues OriginalValues
		{
			get
			{
				// The snapshot is taken lazily on first access, normally the first property set.
				// Until then current and original values are the same object state.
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
				// This reads the field, not the property, so the check does not create a snapshot.
				// With no snapshot there has been no edit, so the values count as equal.
				if (originalValues == null)
					return true;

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
		protected override bool HasBeenWritten
		{
			// New UnitEntity Ids are negative, so must check > 0.
			get { return Id > 0; }
		}

		/// <summary>
		/// Sets the current values in preparation for deletion from the data source.
		/// </summary>
		/// <remarks>
		/// This call just modifies the state of the entity. In order to persist changes to the data source,
		/// you must call SaveChanges on the parent repository.
		/// Calling Delete sets the state to DeletePending which allows you to <see cref="Entity.RejectPropertyChanges"/>
		/// to undo the Delete and revert to the original values.  
		/// </remarks>
		public override void Delete()
		{
			SetDeletePending();
		}

		public bool Equals(UnitEntity other)
		{
			if (other == null)
				return false;

			if (ReferenceEquals(this, other))
				return true;

			// Two distinct instances are equal only when both have been written (Id > 0), share
			// the Id and have compatible connection info. Two unsaved entities never compare
			// equal, even if their pseudo Ids match.
			return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
		}

		public override bool Equals(object obj)
		{
			var that = obj as UnitEntity;
			return that != null && Equals(that);
		}

		public override int GetHashCode()
		{
			// The hash uses only Id, so entities that are equal by Id hash alike. Changing Id
			// through SetInvalidIdentity or Rollback changes the hash.
			return ComputeHashCode(Id);
		}

		public override string ToString()
		{
			return "<" + GetType().Name + "> Name='" + Name + "'";
		}

		/// <summary>
		/// Gets the non-recursive key of an entity.
		/// </summary>
		internal static int GetKey(UnitEntity entity)
		{
			// Deleted or delete-pending entities key as 0, the same as null.
			return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Id : 0;
		}

		/// <summary>
		/// Gets the non-recursive name key of an entity.
		/// </summary>
		internal static string GetNameKey(UnitEntity entity)
		{
			// Deleted or delete-pending entities key as the empty string, the same as null.
			return entity != null && !entity.IsEntityStateDeletedOrDeletePending ? entity.Name : String.Empty;
		}

		/// <summary>
		/// Copies the entity, giving the copy an invalid identity.
		/// </summary>
		/// <param name="map">the copy map</param>
		/// <returns>the detached copy</returns>
		internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
		{
			var deepCopy = CreateDeepCopy<UnitEntity>(map);
			// The copy gets its own values from ShallowCopy. Its Id is then replaced with a fresh
			// pseudo Id, so it cannot equal the source, because Equals needs Id > 0.
			deepCopy.CurrentValues = CurrentValues.ShallowCopy();
			deepCopy.SetInvalidIdentity();
			return deepCopy;
		}

		/// <summary>
		/// No relations.
		/// </summary>
		internal override void VisitRelatedEntities(EntityVisitor visitor) { }

		/// <summary>
		/// Caches the Id for rollback, in case it is set to an invalid Id.
		/// </summary>
		internal override object GetDataForRollback()
		{
			// The Id is the only state saved, because SetInvalidIdentity may replace it before a
			// rollback.
			return Id;
		}

		/// <summary>
		/// Recovers the Id after rollback, in case it was set to an invalid Id.
		/// </summary>
		internal override void Rollback(object rollbackData)
		{
			Id = (int)rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			Id = NextPseudoInt32Id;
		}

		internal override void SerializeToCurrentValues() { }

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			// Name must be non-empty and at most 8 characters; every predefined name fits.
			// Description is checked only against its 260-character limit.
			StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(Name), MaximumNameLength, Name, results);
			StringValidator.TryValidatePropertyLength(propertyName, nameof(Description), MaximumDescriptionLength, Description, results);
		}
	}
}
