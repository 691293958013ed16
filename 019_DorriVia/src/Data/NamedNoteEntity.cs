using System.ComponentModel.DataAnnotations;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
	/// <summary>
	/// Named Note entity.
	/// </summary>
	/// <remarks>
	/// The SODATA name of this entity is "NamedNoteEntity".
	/// </remarks>
    [EntityCollectionType(typeof(NamedNoteEntityCollection))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "OK for now.")]
    public sealed class NamedNoteEntity : Entity, System.IEquatable<NamedNoteEntity>
    {
        #region Public constants

        /// <summary>
        /// Public upper bound for Name, checked in TryValidateProperty with the non-empty and
        /// reserved-name rules.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = 50;

        #endregion

        #region Private fields

        private Data.EntityValues.NamedNoteValues originalValues;

        #endregion

        #region Construction

        /// <summary>
        /// Notes can be created publicly. They start AddPending, with their Id from
        /// NextPseudoInt32Id.
        /// </summary>
        public NamedNoteEntity() : this(new Data.EntityValues.NamedNoteValues(), Data.EntityState.AddPending)
        {
            this.Id = NextPseudoInt32Id;
        }

        public NamedNoteEntity(string name) : this()
        {
            // Goes through the setter, so this first set snapshots the values from the
            // parameterless constructor as the originals.
            this.Name = name;
        }

        public NamedNoteEntity(string name, string note) : this(name)
        {
            this.Note = note;
        }

        internal NamedNoteEntity(Data.EntityValues.NamedNoteValues values, Data.EntityState entityState) : base(entityState)
        {
            this.CurrentValues = values;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the reserved name for the General named note.
        /// </summary>
        public static string ReservedName
        {
            // Compared with != in TryValidateProperty, which is ordinal and case-sensitive. Only
            // the exact text General is rejected, while general passes.
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", Justification = "Fixed name.")]
            get { return "General"; }
        }

        public new EstimateConnectionInfo ConnectionInfo
        {
            // Direct cast: a base connection of another type throws InvalidCastException, and null
            // passes through as null.
            get { return (EstimateConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        /// <summary>
        /// Gets or sets the note name.
        /// </summary>
        [Key]
        public string Name
        {
            get { return this.CurrentValues.Name; }
            set { SetPropertyValue(nameof(this.Name), ref this.CurrentValues.Name, value, this.OriginalValues.Name); }
        }

        /// <summary>
        /// Gets or sets the note text.
        /// </summary>
        public string Note
        {
            get { return this.CurrentValues.Note; }
            set { this.SetPropertyValue(nameof(this.Note), ref this.CurrentValues.Note, value, this.OriginalValues.Note); }
        }

        /// <summary>
        /// Gets or sets a value indicating if the note should be excluded from reports.
        /// </summary>
        public bool ExcludeFromReports
        {
            get { return this.CurrentValues.ExcludeFromReports; }
            set { this.SetPropertyValue(nameof(this.ExcludeFromReports), ref this.CurrentValues.ExcludeFromReports, value, this.OriginalValues.ExcludeFromReports); }
        }

        /// <summary>
        /// Notes use only the Estimate type, unlike list items and variables, which use
        /// StandardDBAndEstimate.
        /// </summary>
        internal override EntityDBTypes EntityDBTypes => EntityDBTypes.Estimate;

		#endregion

		#region Protected, private, and internal properties

		internal bool IsNameModified
        {
            // Only a Modified note reports a rename; an AddPending note never does, whatever its
            // name.
            get { return this.EntityStateNoUpdate == EntityState.Modified && this.CurrentValues.Name != this.OriginalValues.Name; }
        }

        /// <summary>
        /// Get-only, so the values object is fixed for the entity's lifetime.
        /// </summary>
        internal Data.EntityValues.NamedNoteValues CurrentValues { get; }

        internal Data.EntityValues.NamedNoteValues OriginalValues
        {
            get
            {
                if (this.originalValues == null)
                {
                    this.OriginalValues = this.CurrentValues.ShallowCopy();
                }

                return this.originalValues;
            }

            private set { this.originalValues = value; }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                if (this.originalValues == null)
                {
                    return true;
                }

                this.SerializeToCurrentValues();
                return this.CurrentValues.ValuesEqual(this.OriginalValues);
            }
        }

        /// <summary>
        /// Id is int here, unlike the long Id of list items and variables; rollback data is unboxed
        /// to match.
        /// </summary>
        internal int Id
        {
            get { return this.CurrentValues.Id; }
            set { this.CurrentValues.Id = value; }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get { return this.Id > 0; }
        }

		#endregion

		#region Public methods

		/// <summary>
		/// Sets this <see cref="NamedNoteEntity"/> object to be deleted when the entity set containing the entity is updated.
		/// </summary>
		/// <remarks>
		/// This method directly marks the entity as delete pending.
		/// </remarks>
		public override void Delete()
        {
            // Unlike list items and variables, notes support deletion; this only marks the note.
            this.SetDeletePending();
        }

        /// <summary>
        /// Determines whether the specified <see cref="NamedNoteEntity"/> is equal to the current <see cref="NamedNoteEntity"/>.
        /// If the connection info, ID, or ID values of the entities are not equal, then the entities are not considered equal.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the specified <see cref="NamedNoteEntity"/> is equal to the
        /// current <see cref="NamedNoteEntity"/>; otherwise, <b>false</b>.
        /// </returns>
        public bool Equals(NamedNoteEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (this == other)
            {
                return true;
            }

            // Distinct instances match only with a compatible connection and the same positive Id.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id > 0;
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="NamedNoteEntity"/>.
        /// If the connection info, ID, or ID values of the entities are not equal, then the entities are not considered equal.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the specified <see cref="Object"/> is equal to the
        /// current <see cref="NamedNoteEntity"/>; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var other = obj as NamedNoteEntity;
            return other != null && this.Equals(other);
        }

        /// <summary>
        /// Gets the unique hash code for this session-based entity.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // The hash follows Id, which Rollback and SetInvalidIdentity change. Do not keep the
            // note in a hashed collection across those calls.
            return this.ComputeHashCode(this.Id);
        }

        /// <summary>
        /// Returns a string representing the current object.
        /// </summary>
        /// <returns>The string describing the object.</returns>
        public override string ToString()
        {
            return "<" + this.GetType().Name + "> Name='" + this.Name + "'";
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Notes hold no related entities, so there is nothing to visit or to serialize into the
        /// values.
        /// </summary>
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
        }

        // Gets the data for rollback.
        internal override object GetDataForRollback()
        {
            return this.Id;
        }

        // Rolls back to previous data.
        internal override void Rollback(object rollbackData)

        {
            // Must be int to match the boxed Id from GetDataForRollback; a long cast would throw
            // InvalidCastException.
            this.Id = (int)rollbackData;
        }

        // Sets an invalid identity so the entity will be added when written.
        internal override void SetInvalidIdentity()
        {
            this.Id = NextPseudoInt32Id;
        }

        // Ensures current values are set from current references.
        internal override void SerializeToCurrentValues()
        {
        }

        internal override void SetOriginalValuesToNull()
        {
            // The next setter call or OriginalValues read takes a fresh snapshot of the current
            // values.
            this.OriginalValues = null;
        }

        #endregion

        #region Protected and private methods

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, System.Collections.Generic.ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results)
        {
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(this.Name), MaximumNameLength, this.Name, results);
            // Name must also differ from ReservedName. The message is formatted with that name in
            // the current culture.
            ValueValidator.TryValidatePropertyMustBeTrue(propertyName, nameof(this.Name), this.Name != ReservedName, () => string.Format(System.Globalization.CultureInfo.CurrentCulture, ValidationStrings.InvalidNamedNoteName, ReservedName), results);
        }

        #endregion
    }
}
