using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// Entity which defines a currency conversion rate.
    /// </summary>
    [EntityCollectionType(typeof(CurrencyConversionEntityCollection))]
    internal sealed class CurrencyConversionEntity : Entity, IEquatable<CurrencyConversionEntity>
    {
        /// <summary>
        /// Maximum length of the <see cref="Name"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = 50;

        /// <summary>
        /// Maximum length of the <see cref="ForeignCurrencyAbbreviation"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        // ReSharper disable once InconsistentNaming
        internal const int MaximumForeignCurrencyAbbreviationLength = 3;

        /// <summary>
        /// Constructs a new instance of the class.
        /// </summary>
        internal CurrencyConversionEntity() : this(new MultiCurrencyConversionValues(), EntityState.AddPending)
        {
            // A new entity starts in the AddPending state with a pseudo id. Only a positive Id
            // counts as written.
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Constructs a new instance of the class.
        /// </summary>
        internal CurrencyConversionEntity(MultiCurrencyConversionValues values, EntityState entityState) : base(entityState)
        {
            // The values object is kept as given, not copied, and its Id is left unchanged.
            CurrentValues = values;
        }

        public new EstimateConnectionInfo ConnectionInfo
        {
            // This is a direct cast, so a base connection that is not an EstimateConnectionInfo
            // throws InvalidCastException. A null connection reads as null.
            get => (EstimateConnectionInfo)base.ConnectionInfo;
            internal set => base.ConnectionInfo = value;
        }

        #region Properties

        /// <summary>
        /// Currency conversion name.
        /// </summary>
        [Key]
        public string Name
        {
            get => CurrentValues.Name;
            // The setters are internal. As in the other entities, OriginalValues is read as an
            // argument before SetPropertyValue writes, so the first edit snapshots the old value.
            internal set => SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name);
        }

        /// <summary>
        /// Gets or sets the note.
        /// </summary>
        public string Note
        {
            get => CurrentValues.Note;
            internal set => SetPropertyValue(nameof(Note), ref CurrentValues.Note, value, OriginalValues.Note);
        }

        /// <summary>
        /// Abbreviation of the currency for code associated with the conversion rate.
        /// </summary>
        [Key]
        public string ForeignCurrencyAbbreviation
        {
            get => CurrentValues.ForeignCurrency;
            // Stored in the ForeignCurrency field. The change is reported under the property name.
            internal set => SetPropertyValue(nameof(ForeignCurrencyAbbreviation), ref CurrentValues.ForeignCurrency, value, OriginalValues.ForeignCurrency);
        }

        /// <summary>
        /// Gets or sets the conversion factor.
        /// </summary>
        public double ConversionFactor
        {
            get => CurrentValues.ConversionFactor;
            internal set => SetPropertyValue(nameof(ConversionFactor), ref CurrentValues.ConversionFactor, value, OriginalValues.ConversionFactor);
        }
        #endregion Properties

        #region Private and Internal Methods and Properties

        /// <summary>
        /// This entity lives only in the estimate database.
        /// </summary>
        internal override EntityDBTypes EntityDBTypes => EntityDBTypes.Estimate;

        /// <summary>
        /// Gets the current set of property values.
        /// </summary>
        internal MultiCurrencyConversionValues CurrentValues { get; private set; }

        /// <summary>
        /// Gets the original set of property vales from the last save.
        /// </summary>
        internal MultiCurrencyConversionValues OriginalValues
        {
            get
            {
                if (_originalValues == null)
                {
                    OriginalValues = CurrentValues.ShallowCopy();
                }
                return _originalValues;
            }
            private set { _originalValues = value; }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // This reads the field, so the check never creates a snapshot. With no snapshot,
                // the entity counts as unchanged.
                if (_originalValues == null)
                {
                    return true;
                }

                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal int Id
        {
            get => CurrentValues.Id;
            set => CurrentValues.Id = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten => (Id > 0);

        /// <summary>
        /// Private storage for the original values.
        /// </summary>
        private MultiCurrencyConversionValues _originalValues;

        #endregion Private and Internal Methods and Properties

        #region IEntity<CurrencyConversionEntity> Members

        /// <summary>
        /// Sets the entity to be deleted from the database the next time SaveChanges is called on the parent context.
        /// </summary>
        public override void Delete()
        {
            SetDeletePending();
        }

        #endregion IEntity Members

        #region IEquatable<CurrencyConversionEntity> Members

        /// <summary>
        /// Returns true if this instance represents the same currency conversion as <paramref name="other"/>, false otherwise.
        /// </summary>
        /// <param name="other">The other entity.</param>
        public bool Equals(CurrencyConversionEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (this == other)
            {
                return true;
            }

            // Different instances match only with the same positive Id on a compatible connection.
            // Zero or negative ids never match another instance.
            return (IsCompatibleConnectionInfo(other.ConnectionInfo) && (Id == other.Id) && (Id > 0));
        }

        #endregion IEquatable<CurrencyConversionEntity> Members

        #region Overrides

        /// <summary>
        /// Determines whether another instance of <see cref="CurrencyConversionEntity" /> represents the same thing.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> that should be compared to this instance.</param>
        /// <returns>true if <paramref name="obj" /> is not null and represents the same thing as this instance, false otherwise.</returns>
        /// <remarks>
        ///     <para>
        ///     <see cref="CurrencyConversionEntity" /> instances are equal if they're both for the same database and have the same saved identifier.
        ///     </para>
        ///     <para>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        ///     </para>
        /// </remarks>
        public override bool Equals(object obj)
        {
            var other = obj as CurrencyConversionEntity;
            return ((other != null) && (Equals(other)));
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Only Id is hashed. SetInvalidIdentity and Rollback change Id, so the entity must not
            // change identity while it is in a hash-based collection.
            return this.ComputeHashCode(Id);
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return "<" + GetType().Name + "> Name='" + Name + "'";
        }

        #endregion Overrides

        #region Entity Overrides

        internal static string GetKey(CurrencyConversionEntity entity)
        {
            // Keyed by ForeignCurrencyAbbreviation, not Name, although both carry [Key]. Null,
            // deleted and delete-pending entities all map to an empty string.
            return ((entity != null) && (!entity.IsEntityStateDeletedOrDeletePending)) ? entity.ForeignCurrencyAbbreviation : string.Empty;
        }

        internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            var returnValue = CreateDeepCopy<CurrencyConversionEntity>(map);
            // A separate values object keeps the copy's edits out of the source.
            returnValue.CurrentValues = CurrentValues.ShallowCopy();

            // A fresh pseudo id means the copy does not take on the source's saved identity.
            returnValue.SetInvalidIdentity();

            return returnValue;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
        }

        internal override object GetDataForRollback()
        {
            return Id;
        }

        internal override void Rollback(object rollbackData)
        {
            // This restores only the Id captured by GetDataForRollback. Property values are left
            // as they are.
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
            // The next read of OriginalValues snapshots the current values as the new baseline.
            OriginalValues = null;
        }

        /// <summary>
        /// Validates a property and adds any failures to <paramref name="results"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="results">The destination for additional validation results.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        // ReSharper disable once AssignNullToNotNullAttribute.
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Name is required and limited to 50 characters.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName,
                                             nameof(Name),
                                             MaximumNameLength,
                                             Name,
                                             results);

            // The abbreviation is also required and limited to 3 characters. "ABC" passes, while
            // "ABCD" or an empty string fails.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName,
                                     nameof(ForeignCurrencyAbbreviation),
                                     MaximumForeignCurrencyAbbreviationLength,
                                     ForeignCurrencyAbbreviation,
                                     results);
        }

        #endregion Entity Overrides
    }
}
