/*
 * Holds one estimate's project details and tracks their edits against a lazily taken snapshot.
 * Each public property reads and writes a field of the shared CurrentValues record through the
 * base SetPropertyValue. The first read of OriginalValues copies the current record and keeps that
 * copy as the baseline. AreCurrentValuesEqualToOriginalValues compares against that baseline, and
 * SetOriginalValuesToNull drops it, so the next read takes a new one. Validation applies a length
 * limit to each string property, and Name must also be non-empty.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents an estimate job.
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
    ///     ProjectInfoEntity projectInfo = connectionInfo.ProjectInfo;
    ///     if (projectInfo.HasChangeTracking)
    ///     {
    ///         foreach (NotifyPropertyChangedEventArgs notifyArgs in projectInfo.NotifyPropertyChangedEventArgsCollection)
    ///         {
    ///             Console.WriteLine(notifyArgs.PropertyName);
    ///         }
    ///     }
    ///     Console.WriteLine(projectInfo.Name);
    ///     projectInfo.City = "San Antonio";
    ///     projectInfo.Save();
    ///     connectionInfo.Close();
    /// }
    /// </code>
    /// </example>
	public sealed class ProjectInfoEntity : Entity, IEquatable<ProjectInfoEntity>
    {
        #region Public Members

        // Constants
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumAddressLength = 150;
        /// <summary>
        /// These limits are the lengths TryValidateProperty checks each string against; for
        /// example, a 5-character State fails because the limit is 4.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumCityLength = 60;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumCountryLength = 30;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = 100;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumPostalCodeLength = 10;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumStateLength = 4;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumClientPersonNameLength = 100;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumArchitectPersonNameLength = 100;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumEngineerPersonNameLength = 100;

        /// <summary>
        /// Deletes a <see cref="ProjectInfoEntity"/> and all of its child entities.
        /// </summary>
        /// <remarks>
        /// Although this method inherits from <see cref="Entity.Delete"/>, the <see cref="ProjectInfoEntity"/> is not deleted in this way. Instead, you should delete a project by calling <see href="cref:DorriVia.ProjectList.Delete(System.Guid)">DorriVia.ProjectList.Delete()</see>.
        /// </remarks>
        /// <exception cref="System.InvalidOperationException">An attempt was made to call this method.</exception>
        /// <seealso href="cref:DorriVia.ErrorHandling#date-formats">Error Handling - Date Formats</seealso>
        /// <seealso href="cref:DorriVia.ErrorHandling#security">Error Handling - Security</seealso>
        /// <seealso href="cref:DorriVia.ErrorHandling#string-length">Error Handling - String Length</seealso>
        public override void Delete()
        {
            throw CreateDeleteNotSupportedException();
        }

        /// <inheritdoc/>
        public bool Equals(ProjectInfoEntity other)
        {
            if (other == null) return false;
            if (this == other) return true;
            // Two distinct instances are equal only when their connections are compatible and they
            // share the same Id, and that Id is non-zero. An entity whose Id is 0 therefore equals
            // nothing but itself.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id != 0;
        }

        /// <inheritdoc/>
        public override bool Equals(object obj) => Equals(obj as ProjectInfoEntity);

        /// <inheritdoc/>
        public override int GetHashCode() => ComputeHashCode(Id);

        /// <inheritdoc/>
        public override string ToString() => $"<{GetType().Name}> Name='{Name}'";

        #endregion

        #region Internal/Private Members

        #region Construction

        /// <summary>
        /// Creates a brand-new entity in the AddPending state with an empty values record.
        /// </summary>
        internal ProjectInfoEntity() : this(new EntityValues._ProjectInfoValues(), EntityState.AddPending)
        {
            // Gives the new entity a generated placeholder Id. HasBeenWritten counts only positive
            // Ids as written, so this placeholder decides that answer until a real Id is assigned.
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Keeps the passed values object itself rather than a copy, so every setter writes into
        /// the caller's record.
        /// </summary>
        internal ProjectInfoEntity(EntityValues._ProjectInfoValues values, EntityState entityState) : base(entityState)
        {
            CurrentValues = values;
        }

        #endregion

        #region Properties

        internal override EntityDBTypes EntityDBTypes => EntityDBTypes.Estimate;

        /// <summary>
        /// Hides the base property with a typed view. The cast throws if the base holds a
        /// connection of another type.
        /// </summary>
        public new EstimateConnectionInfo ConnectionInfo
        {
            get => (EstimateConnectionInfo)base.ConnectionInfo;
            internal set => base.ConnectionInfo = value;
        }

        public string Name
        {
            get => CurrentValues.Name;
            // The arguments are evaluated before SetPropertyValue runs. Reading
            // OriginalValues.Name here therefore takes the snapshot on the first edit while
            // CurrentValues still holds the old value, and the baseline keeps the pre-edit state.
            set => SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name);
        }

        public string Address
        {
            get => CurrentValues.Address;
            set => SetPropertyValue(nameof(Address), ref CurrentValues.Address, value, OriginalValues.Address);
        }

        public string City
        {
            get => CurrentValues.City;
            set => SetPropertyValue(nameof(City), ref CurrentValues.City, value, OriginalValues.City);
        }

        public string State
        {
            get => CurrentValues.State;
            set => SetPropertyValue(nameof(State), ref CurrentValues.State, value, OriginalValues.State);
        }

        public string PostalCode
        {
            get => CurrentValues.ZipCode;
            // The public name is PostalCode, but the value lives in the ZipCode field of both the
            // current and original records.
            set => SetPropertyValue(nameof(PostalCode), ref CurrentValues.ZipCode, value, OriginalValues.ZipCode);
        }

        public string Country
        {
            get => CurrentValues.Country;
            set => SetPropertyValue(nameof(Country), ref CurrentValues.Country, value, OriginalValues.Country);
        }

        /// <summary>
        /// Note still takes part in change tracking through SetPropertyValue, but
        /// TryValidateProperty applies no length limit to it.
        /// </summary>
        [Obsolete("The value of this property is never used by DorriVia. Please use the " + nameof(CoverPageInfoEntity) + "." + nameof(CoverPageInfoEntity.Note) + " property instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string Note
        {
            get => CurrentValues.Note;
            set => SetPropertyValue(nameof(Note), ref CurrentValues.Note, value, OriginalValues.Note);
        }

        /// <summary>
        /// The Guid properties below have no validation in TryValidateProperty. Any value,
        /// including Guid.Empty, is accepted.
        /// </summary>
        public Guid ClientCompanyId
        {
            get => CurrentValues.ClientCompanyId;
            set => SetPropertyValue(nameof(ClientCompanyId), ref CurrentValues.ClientCompanyId, value, OriginalValues.ClientCompanyId);
        }

        public Guid ClientPersonId
        {
            get => CurrentValues.ClientPersonId;
            set => SetPropertyValue(nameof(ClientPersonId), ref CurrentValues.ClientPersonId, value, OriginalValues.ClientPersonId);
        }

        public string ClientPersonName
        {
            get => CurrentValues.ClientPersonName;
            set => SetPropertyValue(nameof(ClientPersonName), ref CurrentValues.ClientPersonName, value, OriginalValues.ClientPersonName);
        }

        public Guid ArchitectCompanyId
        {
            get => CurrentValues.ArchitectCompanyId;
            set => SetPropertyValue(nameof(ArchitectCompanyId), ref CurrentValues.ArchitectCompanyId, value, OriginalValues.ArchitectCompanyId);
        }

        public Guid ArchitectPersonId
        {
            get => CurrentValues.ArchitectPersonId;
            set => SetPropertyValue(nameof(ArchitectPersonId), ref CurrentValues.ArchitectPersonId, value, OriginalValues.ArchitectPersonId);
        }

        public string ArchitectPersonName
        {
            get => CurrentValues.ArchitectPersonName;
            set => SetPropertyValue(nameof(ArchitectPersonName), ref CurrentValues.ArchitectPersonName, value, OriginalValues.ArchitectPersonName);
        }

        public Guid EngineerCompanyId
        {
            get => CurrentValues.EngineerCompanyId;
            set => SetPropertyValue(nameof(EngineerCompanyId), ref CurrentValues.EngineerCompanyId, value, OriginalValues.EngineerCompanyId);
        }

        public Guid EngineerPersonId
        {
            get => CurrentValues.EngineerPersonId;
            set => SetPropertyValue(nameof(EngineerPersonId), ref CurrentValues.EngineerPersonId, value, OriginalValues.EngineerPersonId);
        }

        public string EngineerPersonName
        {
            get => CurrentValues.EngineerPersonName;
            set => SetPropertyValue(nameof(EngineerPersonName), ref CurrentValues.EngineerPersonName, value, OriginalValues.EngineerPersonName);
        }

        /// <summary>
        /// Get-only, so the record set in the constructor stays for the entity's whole life. Only
        /// its fields change.
        /// </summary>
        internal EntityValues._ProjectInfoValues CurrentValues { get; }
        internal EntityValues._ProjectInfoValues OriginalValues
        {
            get
            {
                // Lazy snapshot: the first reader copies the current record, and later reads
                // return that same copy until SetOriginalValuesToNull clears it.
                if (originalValues == null) { OriginalValues = CurrentValues.ShallowCopy(); }
                return originalValues;
            }
            private set { originalValues = value; }
        }
        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // With no snapshot taken, nothing has been recorded to differ from, so the values
                // are reported equal without comparing.
                if (originalValues == null) return true;
                // SerializeToCurrentValues is empty in this class, so this step changes nothing
                // here before the comparison.
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }
        
        /// <summary>
        /// Id is stored inside CurrentValues, so Rollback and SetInvalidIdentity write straight
        /// into the values record.
        /// </summary>
        internal int Id
        {
            get => CurrentValues.Id;
            set => CurrentValues.Id = value;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten => Id > 0;

        #endregion

        #region Methods

        /// <summary>
        /// Has no related entities to visit, so the visitor is never called.
        /// </summary>
        internal override void VisitRelatedEntities(EntityVisitor visitor) { }

        /// <summary>
        /// The only state saved for rollback is the Id. Rollback casts it back to int and restores
        /// it.
        /// </summary>
        internal override object GetDataForRollback() => Id;

        internal override void Rollback(object rollbackData)
        {
            Id = (int)rollbackData;
        }

        /// <summary>
        /// Replaces the identity with a new placeholder Id, as the parameterless constructor does.
        /// </summary>
        internal override void SetInvalidIdentity()
        {
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Empty because every property already writes directly into CurrentValues, so there is
        /// nothing to copy across.
        /// </summary>
        internal override void SerializeToCurrentValues()
        {
        }

        internal override void SetOriginalValuesToNull()
        {
            // Clearing the snapshot makes the next read of OriginalValues copy the current values
            // as the new baseline.
            OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Name is the only required string: it must be non-null and non-empty, with at most
            // 100 characters. Each call receives both the requested property name and its own
            // name.
            Validation.StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(Name), MaximumNameLength, Name, results);
            // The remaining strings get only a length check, so empty values pass here.
            Validation.StringValidator.TryValidatePropertyLength(propertyName, nameof(Address), MaximumAddressLength, Address, results);
            Validation.StringValidator.TryValidatePropertyLength(propertyName, nameof(City), MaximumCityLength, City, results);
            Validation.StringValidator.TryValidatePropertyLength(propertyName, nameof(State), MaximumStateLength, State, results);
            Validation.StringValidator.TryValidatePropertyLength(propertyName, nameof(PostalCode), MaximumPostalCodeLength, PostalCode, results);
            Validation.StringValidator.TryValidatePropertyLength(propertyName, nameof(Country), MaximumCountryLength, Country, results);
            Validation.StringValidator.TryValidatePropertyLength(propertyName, nameof(ClientPersonName), MaximumClientPersonNameLength, ClientPersonName, results);
            Validation.StringValidator.TryValidatePropertyLength(propertyName, nameof(ArchitectPersonName), MaximumArchitectPersonNameLength, ArchitectPersonName, results);
            Validation.StringValidator.TryValidatePropertyLength(propertyName, nameof(EngineerPersonName), MaximumEngineerPersonNameLength, EngineerPersonName, results);
        }

        #endregion

        #region Data

        /// <summary>
        /// Null until OriginalValues is first read, and null again after SetOriginalValuesToNull.
        /// </summary>
        EntityValues._ProjectInfoValues originalValues;

        #endregion

        #endregion
    }
}
