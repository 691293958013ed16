using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// Alternate status entity.
    /// </summary>
    [EntityCollectionType(typeof(AlternateStatusEntityCollection))]
    public sealed class AlternateStatusEntity : Entity, IEquatable<AlternateStatusEntity>
    {
        #region Public Fields

        /// <summary>
        /// Maximum number of characters in <see cref="Name" /> 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = 50;

        #endregion Public Fields

        #region Private Fields

        /// <summary>
        /// Stays null until the first edit or access takes the snapshot. SetOriginalValuesToNull
        /// resets it after a read or write.
        /// </summary>
        private AlternateStatusValues originalValues;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AlternateStatusEntity"/> class.
        /// </summary>
        public AlternateStatusEntity()
            : this(new AlternateStatusValues(), EntityState.AddPending)
        {
            // Each new status takes its Id from NextPseudoInt32Id, the same source
            // SetInvalidIdentity uses.
            Id = NextPseudoInt32Id;
            // New statuses start as included. Because this goes through the setter, the snapshot
            // is taken here and holds the value from before this assignment.
            Included = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlternateStatusEntity"/> class with the specified name.
        /// </summary>
        /// <param name="name">The name for the new entity.</param>
        public AlternateStatusEntity(string name)
            : this()
        {
            // Runs after the parameterless constructor, so Included is already true and the
            // snapshot already exists.
            Name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlternateStatusEntity"/> class.
        /// </summary>
        /// <param name="values">The entity values.</param>
        /// <param name="entityState">The entity state.</param>
        /// <remarks>
        /// This internal constructor is exposed only for testing purposes.  Do not use.
        /// </remarks>
        internal AlternateStatusEntity(AlternateStatusValues values, EntityState entityState)
            : base(entityState)
        {
            CurrentValues = values;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the Alternate status name.
        /// </summary>
        /// <value>
        /// Alternate status name or empty string (&quot;&quot;) if the Alternate status name is unspecified.
        /// </value>
        [Key]
        public string Name
        {
            get { return CurrentValues.Name; }
            set { SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether an alternate with this Status value is included in the bid.
        /// </summary>
        public bool Included
        {
            get { return CurrentValues.Included; }
            set { SetPropertyValue(nameof(Included), ref CurrentValues.Included, value, OriginalValues.Included); }
        }

        /// <summary>
        /// Gets or sets order for the status within the alternate.
        /// </summary>
        /// <value>
        /// Order for the status within the alternate.
        /// </value>
        public int Order
        {
            get { return CurrentValues.Order; }
            set { SetPropertyValue(nameof(Order), ref CurrentValues.Order, value, OriginalValues.Order); }
        }

        /// <summary>
        /// Gets or sets the alternate status note.
        /// </summary>
        /// <value>
        /// Alternate status note or empty string (&quot;&quot;) if the alternate status note is unspecified.
        /// </value>
        public string Note
        {
            get { return CurrentValues.Note; }
            set { SetPropertyValue(nameof(Note), ref CurrentValues.Note, value, OriginalValues.Note); }
        }

        #endregion Public Properties

        #region Internal Properties

        /// <summary>
        /// Gets the EntityDBTypes for this Entity.
        /// </summary>
        internal override EntityDBTypes EntityDBTypes
        {
            get
            {
                // Statuses can be read from standard storage as well as from an estimate.
                return EntityDBTypes.StandardDBAndEstimate;
            }
        }

        /// <summary>
        /// Gets the underlying object's unique identifier.
        /// </summary>
        /// <value>
        /// The unique identifier.
        /// </value>
        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

        /// <summary>
        /// Gets the current values; these are updated by entity services on any read or write.
        /// </summary>
        /// <value>
        /// The current property values for the entity and its direct related entities.
        /// </value>
        /// <remarks>
        /// This internal property is exposed only for testing purposes.  Do not use.
        /// </remarks>
        /// <seealso cref="o:OriginalValues"/>
        internal AlternateStatusValues CurrentValues { get; private set; }

        /// <summary>
        /// Gets <see cref="CurrentValues"/> as it was after the last read or write.
        /// </summary>
        /// <value>
        /// The current property values for the entity and its direct related entities.
        /// </value>
        /// <remarks>
        /// This internal property is exposed only for testing purposes.  Do not use.
        /// </remarks>
        internal AlternateStatusValues OriginalValues
        {
            get
            {
                if (originalValues == null)
                {
                    // The snapshot is a shallow copy taken on first access, so it records the
                    // values as they were before the first edit.
                    OriginalValues = CurrentValues.ShallowCopy();
                }

                return originalValues;
            }
            private set { originalValues = value; }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                if (originalValues == null)
                {
                    // With no snapshot, no setter has run since the last read or write, so the
                    // status reports unchanged.
                    return true;
                }

                // Statuses have no linked entities, so this call changes nothing before the
                // comparison.
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        #endregion Internal Properties

        #region Protected Properties

        /// <summary>
        /// Gets a value indicating whether the entity has been written to storage.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get { return Id > 0; }
        }

        #endregion Protected Properties

        #region Public Methods

        /// <summary>
        /// Sets delete pending on underlying records. Persists this change to underlying data storage on Save().
        /// All data in memory is removed on <see cref="StandardServiceBase.Reset"/> via change in data state.  The object
        /// however stays in memory and still has access to data until Reset() is called by owner.
        /// </summary>
        public override void Delete()
        {
            SetDeletePending();
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="other">The object to compare with the current object. </param>
        public bool Equals(AlternateStatusEntity other)
        {
            if (other == null)
            {
                return false;
            }

            // Apart from the same instance, equality needs a compatible connection and the same
            // positive Id. An unsaved status equals only itself.
            if (this == other)
            {
                return true;
            }

            return IsCompatibleConnectionInfo(other.ConnectionInfo)
                && Id == other.Id
                && Id > 0;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            AlternateStatusEntity entity = obj as AlternateStatusEntity;

            return (entity != null) && Equals(entity);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses only Id, which matches Equals. Id must not change while the status is
            // a key in a hashed collection.
            return ComputeHashCode(Id);
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Concat(System.Object,System.Object)", Justification = "Relying on current culture for informational purpose only.")]
        public override string ToString()
        {
            return "<" + GetType().Name + "> Name=" + Name;
        }

        #endregion Public Methods

        #region Internal Methods

        internal static int GetKey(AlternateStatusEntity entity)
        {
            // Null, deleted and delete-pending statuses all map to 0, which AlternateEntity treats
            // as "no status" and never reads.
            if (entity != null && !entity.IsEntityStateDeletedOrDeletePending)
            {
                return entity.Id;
            }

            return 0;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
        }

        internal override object GetDataForRollback()
        {
            // Only the Id is captured for rollback; every other value is left as it is.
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
        }

        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

        #endregion Internal Methods

        #region Protected Methods

        /// <summary>
        /// Attempts to perform validation on a specified property value in our system.
        /// </summary>
        /// <remarks>
        /// This internal-and-sometimes-protected validation method should rarely be overriden.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Only Name is validated: it must be non-empty and at most 50 characters. Note, Order
            // and Included are not checked.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(Name), MaximumNameLength, Name, results);
        }

        #endregion Protected Methods
    }
}
