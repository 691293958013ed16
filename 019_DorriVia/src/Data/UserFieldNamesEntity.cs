using System;
using DorriVia.Data.Validation;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents the names of the 16 user defined fields for an estimate.
    /// </summary>
	/// <remarks>
    /// This class inherits non-public and public members from:
    /// <list type="bullet">
    /// <item>
    /// Class <see href="xref:DorriVia.Data.Entity">Entity</see> (includes support for saving, equality comparison and for property input requirements / validation)
    /// </item>
    /// </list>
	/// </remarks>
    /// <example>
    /// The code sample below demonstrates how to use this class.
    /// <code language="cs">
    /// using (EstimateConnectionInfo connectionInfo = EstimateConnectionInfo.Open(@"C:\Users\Public\Documents\Sage\Estimating\Bid\2023\Estimates\Sample 1\Sample 1.mdb"))
    /// {
    ///     UserFieldNamesEntity userFieldNames = connectionInfo.UserFieldNames;
    ///     userFieldNames.Names[1] = "Customer";
    ///     userFieldNames.Names[2] = "Labor";
    ///     userFieldNames.Save();
    ///     connectionInfo.Close();
    /// }
    /// </code>
    /// </example>
    public sealed class UserFieldNamesEntity : Entity, IEquatable<UserFieldNamesEntity>
    {
        #region Public Members

        // Constants
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameValueLength = 100;
        /// <summary>
        /// Names always holds exactly this many entries, indexed 0 to 15, and maps one to one onto
        /// the UserDefField01 to UserDefField16 columns.
        /// </summary>
        public const int NamesFixedCount = 16;

        /// <summary>
        /// Deletes a <see cref="UserFieldNamesEntity"/> and all of its child entities.
        /// </summary>
        /// <remarks>
        /// Although this method inherits from <see cref="Entity.Delete"/>, the <see cref="UserFieldNamesEntity"/> is not deleted in this way. Instead, you can clear the user field names by setting each one to <see cref="string.Empty">string.Empty</see>.
        /// </remarks>
        /// <exception cref="System.InvalidOperationException">An attempt was made to call this method.</exception>
        /// <seealso href="cref:DorriVia.ErrorHandling#date-formats">Error Handling - Date Formats</seealso>
        /// <seealso href="cref:DorriVia.ErrorHandling#security">Error Handling - Security</seealso>
        /// <seealso href="cref:DorriVia.ErrorHandling#string-length">Error Handling - String Length</seealso>
        public override void Delete()
        {
            // The row is never deleted; clearing the names takes its place.
            throw CreateDeleteNotSupportedException();
        }

        /// <summary>
        /// Gets the names of the 16 user defined fields.
        /// </summary>
        /// <value>
        /// A <see cref="Collection{T}">Collection</see>(<see cref="string"/>) that consists of the names of the 16 user defined fields for an estimate.
        /// </value>
        /// <remarks>
        /// An estimate has 16 user defined fields, each of which has an associated name. This collection consists of those names and has a fixed length of 16.
        /// </remarks>
        public UserFieldNameCollection Names { get; } = new UserFieldNameCollection();

        /// <inheritdoc/>
        public bool Equals(UserFieldNamesEntity other)
        {
            if (other == null) return false;
            if (this == other) return true;
            // Same identity rule as other entities: same compatible connection and the same
            // nonzero Id.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id != 0;
        }

        /// <inheritdoc/>
        public override bool Equals(object obj) => Equals(obj as UserFieldNamesEntity);

        /// <inheritdoc/>
        public override int GetHashCode() => ComputeHashCode(Id);

        /// <inheritdoc/>
        public override string ToString() => $"<{GetType().Name}>";

        #endregion

        #region Internal/Private Members

        #region Construction

        internal UserFieldNamesEntity() : this(new EntityValues._UserFieldNamesValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        internal UserFieldNamesEntity(EntityValues._UserFieldNamesValues values, EntityState entityState) : base(entityState)
        {
            // Setting CurrentValues fills Names from the stored fields, and this happens before
            // the change handler is attached, so loading never marks the entity modified.
            CurrentValues = values;
            // Edits to Names go through this handler to keep the entity state current.
            Names.CollectionChanged += NamesCollectionChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// User field names are read from both the standard database and the estimate.
        /// </summary>
        internal override EntityDBTypes EntityDBTypes => EntityDBTypes.StandardDBAndEstimate;

        internal EntityValues._UserFieldNamesValues CurrentValues
        {
            get => currentValues;
            // Any assignment reloads Names from the new values, keeping the collection and the
            // stored fields in step.
            private set { currentValues = value; DeserializeFromCurrentValues(); }
        }
        internal EntityValues._UserFieldNamesValues OriginalValues
        {
            get
            {
                if (originalValues == null) { OriginalValues = CurrentValues.ShallowCopy(); }
                return originalValues;
            }
            private set { originalValues = value; }
        }
        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                if (originalValues == null) return true;
                // Names live outside the values object, so they must be copied in before the
                // comparison or edits would be missed.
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
        protected override bool HasBeenWritten => Id > 0;

        #endregion

        #region Methods

        internal override void VisitRelatedEntities(EntityVisitor visitor) { }

        internal override object GetDataForRollback() => Id;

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
            // Index 0 maps to field 01, so the collection is zero based while the field names
            // start at one.
            CurrentValues.UserDefField01 = Names[0];
            CurrentValues.UserDefField02 = Names[1];
            CurrentValues.UserDefField03 = Names[2];
            CurrentValues.UserDefField04 = Names[3];
            CurrentValues.UserDefField05 = Names[4];
            CurrentValues.UserDefField06 = Names[5];
            CurrentValues.UserDefField07 = Names[6];
            CurrentValues.UserDefField08 = Names[7];
            CurrentValues.UserDefField09 = Names[8];
            CurrentValues.UserDefField10 = Names[9];
            CurrentValues.UserDefField11 = Names[10];
            CurrentValues.UserDefField12 = Names[11];
            CurrentValues.UserDefField13 = Names[12];
            CurrentValues.UserDefField14 = Names[13];
            CurrentValues.UserDefField15 = Names[14];
            CurrentValues.UserDefField16 = Names[15];
        }

        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Each of the 16 names is checked against the same maximum length.
            StringValidator.TryValidatePropertyLengths(propertyName, nameof(Names), MaximumNameValueLength, Names, results);
        }

        void NamesCollectionChanged(object sender, EventArgs e)
        {
            // Only entities already loaded are tracked; AddPending or deleted entities keep their
            // state.
            if (EntityStateNoUpdate == EntityState.Unchanged || EntityStateNoUpdate == EntityState.Modified)
            {
                // Reading the getter forces the snapshot to be taken now, while CurrentValues
                // still holds the values from before this edit, since Names has not been copied in
                // yet.
                OriginalValues = OriginalValues;
                SerializeToCurrentValues();
                // Setting a name back to its loaded value returns the entity to Unchanged rather
                // than leaving it Modified.
                EntityState = CurrentValues.ValuesEqual(OriginalValues) ? EntityState.Unchanged : EntityState.Modified;
            }
        }

        void DeserializeFromCurrentValues()
        {
            Names[0] = CurrentValues.UserDefField01;
            Names[1] = CurrentValues.UserDefField02;
            Names[2] = CurrentValues.UserDefField03;
            Names[3] = CurrentValues.UserDefField04;
            Names[4] = CurrentValues.UserDefField05;
            Names[5] = CurrentValues.UserDefField06;
            Names[6] = CurrentValues.UserDefField07;
            Names[7] = CurrentValues.UserDefField08;
            Names[8] = CurrentValues.UserDefField09;
            Names[9] = CurrentValues.UserDefField10;
            Names[10] = CurrentValues.UserDefField11;
            Names[11] = CurrentValues.UserDefField12;
            Names[12] = CurrentValues.UserDefField13;
            Names[13] = CurrentValues.UserDefField14;
            Names[14] = CurrentValues.UserDefField15;
            Names[15] = CurrentValues.UserDefField16;
        }

        #endregion

        #region Data

        /// <summary>
        /// originalValues stays null until first read; see OriginalValues.
        /// </summary>
        EntityValues._UserFieldNamesValues currentValues, originalValues;

        #endregion

        #endregion
    }
}
