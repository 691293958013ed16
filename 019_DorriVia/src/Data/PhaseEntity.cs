using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
	/// <summary>
	/// Represents an estimate phase code.
	/// </summary>
	[EntityCollectionType(typeof(PhaseEntityCollection))]
	public sealed partial class PhaseEntity : Entity, IEquatable<PhaseEntity>
	{
		#region Constants

		/// <summary>
		/// The maximum length for the <see cref="PhaseEntity.Description"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumDescriptionLength = 260;

		/// <summary>
		/// The maximum length for the <see cref="PhaseEntity.JobCostCode"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumJobCostCodeLength = 20;

		/// <summary>
		/// The maximum length for the <see cref="PhaseEntity.PhaseCode"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumPhaseCodeLength = 20;

		/// <summary>
		/// The character used to separate a phase code from a phase suffix.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const char PhaseSuffixSeparator = '.';

		/// <summary>
		/// The character used to indicate a digit place value in a phase code's phase suffix.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const char PhaseSuffixCharacter = '0';

		#endregion

		#region Declarations

		private UnitEntity unit;
		private EntityValues.PhaseValues originalValues;

		#endregion

		#region Methods
		
		internal static Boolean ShouldReadWithUnit(EntityReadOptions readOptions)
		{
			return readOptions != null && readOptions.ShouldReadWith(typeof(PhaseEntity), typeof(UnitEntity), "Unit");
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="PhaseEntity"/> class.
		/// </summary>
		public PhaseEntity()
			: this(new EntityValues.PhaseValues(), EntityState.AddPending)
		{
			// Only the public constructors assign a pseudo Id; the values constructor leaves the
			// Id it was given. Id is set directly and does not read OriginalValues, so a later
			// snapshot includes this Id.
			this.Id = NextPseudoInt32Id;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PhaseEntity"/> class.
		/// </summary>
		/// <param name="phaseCode">The phase code.</param>
		public PhaseEntity(String phaseCode)
			: this()
		{
			this.PhaseCode = phaseCode;
		}

		internal PhaseEntity(EntityValues.PhaseValues values, EntityState entityState)
			: base(entityState)
		{
			this.CurrentValues = values;
		}
		
		#endregion
		
		#region Instance properties

		/// <summary>
		/// Gets or sets the code that uniquely identifies the phase.
		/// </summary>
		/// <value>
		/// No longer than 20 characters.
		/// </value>
		[Key]
		public String PhaseCode
		{
			get
			{
				return CurrentValues.PhaseCode;
			}
			set
			{
				SetPropertyValue("PhaseCode", ref CurrentValues.PhaseCode, value, OriginalValues.PhaseCode);
			}
		}

		/// <summary>
		/// Gets or sets the phase description.
		/// </summary>
		/// <value>
		/// No longer than 260 characters.
		/// </value>
		public String Description
		{
			get
			{
				return CurrentValues.Description;
			}
			set
			{
				SetPropertyValue("Description", ref CurrentValues.Description, value, OriginalValues.Description);
			}
		}

		/// <summary>
		/// Gets or sets the unit of measure associated with the phase.
		/// </summary>
		/// <value>
		/// <para>The unit. The value cannot be null.</para>
		/// <para>When setting the unit, the value was validated. Any value can be assigned when this is a new entity that
		/// has not been persisted, but when the value is set after an entity has been persisted, the value must already
		/// be persisted in the database.</para>
		/// </value>
		/// <exception cref="ArgumentException">The unit value is invalid (null or the unit with the <see cref="UnitEntity.Name"/> doesn't exist) and the entity has been persisted.</exception>
		public UnitEntity Unit
		{
			get
			{
				unit = CheckEntityDeleted(unit);

				if (IsUnitReadPending)
				{
					// The unit is looked up by the stored UnitName. No read options are passed
					// here.
					UnitService service = new UnitService(ConnectionInfo);
					Unit = service.ReadUnit(CurrentValues.UnitName);
				}

				return unit;
			}
			set
			{
				SetPropertyValue("Unit", ref unit, value,
					ref CurrentValues.UnitName, () => OriginalValues.UnitName, UnitEntity.GetNameKey(value));
			}
		}

		/// <summary>
		/// Gets a value indicating whether the Unit lazy read is pending.
		/// </summary>
		/// <value>
		/// <c>true</c> if the Unit lazy read is pending; otherwise, <c>false</c>.
		/// </value>
		public Boolean IsUnitReadPending
		{
			get
			{
				return !String.IsNullOrEmpty(this.UnitName) && this.unit == null && IsLazyReadingEnabled;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is a group phase.
		/// </summary>
		/// <value>
		///   <c>true</c> if the phase is a group phase; otherwise, <c>false</c>.
		/// </value>
		public Boolean IsGroup
		{
			get
			{
				return CurrentValues.IsGroup;
			}
			set
			{
				SetPropertyValue("IsGroup", ref CurrentValues.IsGroup, value, OriginalValues.IsGroup);
			}
		}

		/// <summary>
		/// Gets or sets the code used by the Job Cost module.
		/// </summary>
		/// <value>
		/// No longer than 20 characters.
		/// </value>
		public String JobCostCode
		{
			get
			{
				return CurrentValues.JcCostCode;
			}
			set
			{
				SetPropertyValue("JobCostCode", ref CurrentValues.JcCostCode, value, OriginalValues.JcCostCode);
			}
		}

		/// <summary>
		/// Gets or sets the note.
		/// </summary>
		/// <value>
		/// Arbitrary note about this phase code.
		/// </value>
		public String Note
		{
			get
			{
				return CurrentValues.Note;
			}
			set
			{
				SetPropertyValue("Note", ref CurrentValues.Note, value, OriginalValues.Note);
			}
		}

		#endregion

		#region Properties

		internal override EntityDBTypes EntityDBTypes { get { return EntityDBTypes.StandardDBAndEstimate; } }

		/// <summary>
		/// When <c>true</c>, indicates that the entity's phase code has already been persisted to the database
		/// and has been changed but not yet committed. This is used to prevent duplicate phase code violations from occurring
		/// when commits are attempted.
		/// </summary>
		internal Boolean IsPhaseCodeModified
		{
			get
			{
				// Only an entity already in Modified state counts; a new entity whose code changed
				// does not. The comparison is ordinal, so a change of case alone counts.
				return this.EntityStateNoUpdate == EntityState.Modified && this.CurrentValues.PhaseCode != this.OriginalValues.PhaseCode;
			}
		}

		internal EntityValues.PhaseValues CurrentValues { get; private set; }

		internal EntityValues.PhaseValues OriginalValues
		{
			get
			{
				if (this.originalValues == null) { this.OriginalValues = this.CurrentValues.ShallowCopy(); }
				return this.originalValues;
			}
			private set
			{
				this.originalValues = value;
			}
		}

		internal override Boolean AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				if (this.originalValues == null) { return true; }
				SerializeToCurrentValues();
				return this.CurrentValues.ValuesEqual(this.OriginalValues);
			}
		}

		internal Int32 Id
		{
			get
			{
				return this.CurrentValues.Id;
			}
			set
			{
				// Written straight to CurrentValues, not through SetPropertyValue as the public
				// properties are.
				CurrentValues.Id = value;
			}
		}

		internal String UnitName
		{
			get
			{
				// the unit frequently will be an assigned value expression over its name

				if (this.unit != null) { CurrentValues.UnitName = UnitEntity.GetNameKey(this.unit); }
				return this.CurrentValues.UnitName;
			}
			set
			{
				// Null is stored as empty, so IsUnitReadPending treats both as no unit.
				CurrentValues.UnitName = value ?? String.Empty;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Accepts a phase suffix (the number of digits after the decimal
		/// separator, from 0 to 3) and a specified estimate phase code and
		/// returns a right-justified phase code of 20 characters with the
		/// suffix applied.
		/// </summary>
		/// <remarks>
		/// NOTE: When the suffix is 0, only digit-only phase codes are right-justified;
		/// other phase codes are returned with trailing whitespace removed.
		/// </remarks>
		/// <param name="phaseCode">The phase code.</param>
		/// <param name="phaseSuffix">The phase suffix.</param>
		/// <returns>
		/// The value of the specified estimate phase code as a right-justified,
		/// 20-character string, all spaces stripped out as part of the computation.
		/// </returns>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// The <paramref name="phaseSuffix"/> is less than 0 or greater than 3.
		/// </exception>
		public static String FormatPhaseCode(String phaseCode, Int32 phaseSuffix)
		{
			// The suffix is checked first, so an out-of-range suffix throws even for a null or
			// blank code.
			ValidatePhaseSuffix(phaseSuffix, "phaseSuffix");

			// Null is treated as empty.
			phaseCode = phaseCode ?? String.Empty;
			String formattedPhaseCode = ValueFormatter.StripSpaces(phaseCode);

			// A code of only spaces returns empty for any suffix, with no '.' added.
			if (String.IsNullOrEmpty(formattedPhaseCode))
			{
				return String.Empty;
			}

			// With suffix 0, only digit-only codes are padded. Any other code skips padding and
			// returns the original input with only trailing whitespace removed, so its leading and
			// inner spaces stay.
			if (phaseSuffix == 0)
			{
				// For digit only phase, format it by right-justifying that
				// digits to be a 20 character string. Left pad the string with spaces.

				if (ValueFormatter.IsAllDigits(formattedPhaseCode, ValueFormatSkipNonDigitMode.DoNotSkipNonDigits))
				{
					// For "1 2", the stripped "12" is padded to 20 characters: 18 leading spaces,
					// then "12".
					return ValueFormatter.RightJustify(formattedPhaseCode, MaximumPhaseCodeLength);
				}

				// returns the phase code and whitespace right trimmed; phase codes that are alphanumeric
				// or contain a decimal in it are already prepadded the proper amount of spaces

				return phaseCode.TrimEnd();
			}

			// When phase code has a suffix, then all phase codes are turned
			// into real decimal numbers - that is, a '.' is required, and
			// value requires the proper number of digits after the '.'.

			// Make sure there's a '.'

			if (formattedPhaseCode.IndexOf(PhaseSuffixSeparator) == -1)
			{
				// A code without '.' gets one appended so the suffix count below starts at zero:
				// "12" becomes "12.".
				formattedPhaseCode = formattedPhaseCode + PhaseSuffixSeparator;
			}

			// Counts the characters after the last '.'; "12.5" gives 1 and "12." gives 0.
			Int32 digitCount = GetSuffixCharacterCount(formattedPhaseCode);
			// For "12.5" with suffix 3, two zeros are appended: "12.500". A negative result, such
			// as "12.3456" with suffix 2, appends nothing, so longer suffixes are never cut.
			Int32 zeroDigitsToAppend = phaseSuffix - digitCount;

			if (zeroDigitsToAppend > 0)
			{
				formattedPhaseCode = formattedPhaseCode + new String(PhaseSuffixCharacter, zeroDigitsToAppend);
			}

			// Spaces from the input were already stripped, so the padding is the only whitespace
			// in the result.
			return ValueFormatter.RightJustify(formattedPhaseCode, MaximumPhaseCodeLength);
		}

		#endregion

		#region Private methods

		private static Int32 GetSuffixCharacterCount(String phaseCode)
		{
			// Only the part after the last '.' counts. For "1.2.34": 6 - 3 - 1 = 2.
			Int32 periodIndex = phaseCode.LastIndexOf(PhaseSuffixSeparator);
			return periodIndex == -1 ? 0 : phaseCode.Length - periodIndex - 1;
		}

		private static void ValidatePhaseSuffix(Int32 value, String variableName)
		{
			if (value < 0 || value > 3)
			{
				String message = Strings.PhaseSuffixOutOfRangeExceptionMsg;

				// The bounds 0 and 3 are passed as format arguments to the localized message.
				String inlineMessage =
					String.Format(System.Globalization.CultureInfo.CurrentCulture, message, 0, 3);

				throw new ArgumentOutOfRangeException(variableName, value, inlineMessage);
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Equals uses the same Id &gt; 0 test, so two separate instances compare equal only once
		/// their Id is positive.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override Boolean HasBeenWritten { get { return Id > 0; } }

		/// <summary>
		/// Changes the <see cref="Entity.EntityState"/> to <see cref="EntityState.DeletePending"/>, regardless of
		/// the current entity state. To abort a pending delete, you can call with <see cref="AcceptChanges"/> to
		/// force an update from the database, or you can call <see cref="RejectChanges"/> to reject all changes.
		/// </summary>
		/// <remarks>
		/// <para>To write the delete to the database, call <see cref="EstimatingDBService.Write(PhaseEntity)"/>.</para>
		/// </remarks>
		public override void Delete()
		{
			SetDeletePending();
		}

		#endregion

		#region Implementation of IEquatable<Phase>
		/// <summary>
		/// Determines whether the specified <see cref="PhaseEntity"/> is equal to the current <see cref="PhaseEntity"/>.
		/// </summary>
		/// <remarks>
		/// <para>Two entities are considered equal if they have the same <see cref="DBConnectionInfoBase.DatabaseName"/> and
		/// the same <see cref="EstimatingConnectionInfo.ServerName"/> and the same unique <see cref="Id"/>.
		/// The exception to this rule is that the entities cannot have unassigned identity - an
		/// <see cref="Id"/> that is not greater than zero.</para>
		/// </remarks>
		/// <param name="other">The <see cref="PhaseEntity"/> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="PhaseEntity"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public Boolean Equals(PhaseEntity other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Reference-equal instances count as equal even without a positive Id.
			return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
		}
		/// <summary>
		/// Determines whether the specified Object is equal to this instance.
		/// </summary>
		/// <param name="obj">The object to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="T:System.Object"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override Boolean Equals(Object obj)
		{
			PhaseEntity entity = (obj as PhaseEntity);

			return entity != null && Equals(entity);
		}
		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures such as a hash table.
		/// </returns>
		public override Int32 GetHashCode()
		{
			// hash code is computed from database name, server name, and ID. Name is not
			// considered because it is not immutable. Name and ID serve a similar purpose, however
			// the substance for the unique identity of an entity is from the underlying database Id.

			return ComputeHashCode(this.Id);
		}
		#endregion

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override String ToString()
		{
			return String.Format("<{0}> PhaseCode='{1}', IsGroup={2}", GetType().Name, this.PhaseCode, this.IsGroup);
		}

		#region Internal
		internal static String GetKey(PhaseEntity entity)
		{
			// A deleted or delete-pending phase yields an empty key, the same as null.
			return entity == null || entity.IsEntityStateDeletedOrDeletePending ? String.Empty : entity.PhaseCode;
		}

		internal PhaseEntity ShallowCopy()
		{
			if (this.IsEntityStateDeletedOrDeletePending)
			{
				// it is unlikely we'll really ever need to clone a deleted entity for real,
				// so failure to do so at this point is deemed okay.

				throw new InvalidOperationException(Strings.ShallowCopyDeletedEntityErrorMsg);
			}
			else
			{
				PhaseEntity clone = this.CreateShallowCopy<PhaseEntity>();
				// The clone gets its own values object, so a setter on one does not change the
				// other.
				clone.CurrentValues = clone.CurrentValues.ShallowCopy();

				// entities have unique IDs, so by definition  since a decent clone has
				// been made, the new clone must have a unique ID separate from the parent entity.

				clone.SetInvalidIdentity();

				return clone;
			}
		}

		internal void CopyFrom(PhaseEntity entity)
		{
			// Both sides must be live; this entity is checked before the source. Id is not copied,
			// so this entity keeps its identity.
			if (this.IsEntityStateDeletedOrDeletePending)
			{
				throw new InvalidOperationException(Strings.CopyDeletedEntityErrorMsg);
			}
			else if (entity.IsEntityStateDeletedOrDeletePending)
			{
				throw new InvalidOperationException(Strings.CopyDeletedEntityErrorMsg);
			}

			this.PhaseCode = entity.PhaseCode;
			this.Description = entity.Description;
			// Reading entity.Unit can start that entity's lazy unit read.
			this.Unit = entity.Unit;
			this.IsGroup = entity.IsGroup;
			this.JobCostCode = entity.JobCostCode;
			this.Note = entity.Note;
		}

		internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
		{
			PhaseEntity clone = this.CreateDeepCopy<PhaseEntity>(map);
			// Values come from this entity, then the identity is replaced so the copy never equals
			// the source.
			clone.CurrentValues = this.CurrentValues.ShallowCopy();
			clone.SetInvalidIdentity();

			// The unit is copied through the same map as the phase.
			clone.Unit = Entity.DeepCopy(this.Unit, map);

			return clone;
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			visitor.VisitEntity(unit, e => Unit = e);
		}

		internal override object GetDataForRollback()
		{
			// Only the Id is captured; Rollback expects this boxed Int32.
			return Id;
		}

		internal override void Rollback(object rollbackData)
		{
			Id = (Int32)rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			// ShallowCopy and DeepCopy use this so a copy never keeps the source's Id.
			Id = NextPseudoInt32Id;
		}

		internal override void SerializeToCurrentValues()
		{
			// Unit is a reference value, so we must store its ID as part
			// of the current value which will be what is committed to the database.

			// If the Unit itself is null, then the current value OUGHT to remain
			// assumingly its a lazy load, or something weird someone is doing by attempting
			// to mess with Current values.

			ExecuteIfNotNull(unit, () => { Unit = unit; });
		}

		internal override Boolean ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
		{
			if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
			{
				return false;
			}

			if (readCache != null)
			{
				// The unit is resolved by name from the cache only when a read is pending and the
				// options ask for it.
				if (IsUnitReadPending && ShouldReadWithUnit(readOptions))
				{
					Unit = readCache.UnitByNameCache.Resolve(serviceStrategyFactory, UnitName);
				}
			}

			return true;
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(String propertyName, ICollection<ValidationResult> results)
		{
			// PhaseCode must be non-null and non-empty; the other strings are checked for length
			// only.
			StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "PhaseCode", MaximumPhaseCodeLength, this.PhaseCode, results);
			StringValidator.TryValidatePropertyLength(propertyName, "Description", MaximumDescriptionLength, this.Description, results);
			StringValidator.TryValidatePropertyLength(propertyName, "JobCostCode", MaximumJobCostCodeLength, this.JobCostCode, results);
		}

		#endregion
	}
}
