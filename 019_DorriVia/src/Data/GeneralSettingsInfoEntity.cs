namespace DorriVia.Data {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using DorriVia.Data.EntityValues;
    using DorriVia.Data.Validation;
    using DorriVia.JobCost;

    /// <summary>
    /// A company's general settings that are stored in a user's localized database.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "The class has many properties and queries its entries as such each one brings with it a degree of class coupling.")]
    public sealed class GeneralSettingsInfoEntity : Entity, IEquatable<GeneralSettingsInfoEntity> {
        /// <summary>
        /// The maximum length of the ancillary files directory.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const Int32 MaximumAncillaryFilesDirectoryLength = 260;

        /// <summary>
        /// The minimum phase suffix value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const Int32 MinimumPhaseSuffix = 0;

        /// <summary>
        /// The maximum phase suffix value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const Int32 MaximumPhaseSuffix = 3;

        /// <summary>
        /// The maximum length of the multicurrency password.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const Int32 MaximumMulticurrencyPasswordLength = 10;

        /// <summary>
        /// The last used spreadsheet sequence.
        /// </summary>
        private SpreadsheetSequenceEntity lastUsedSpreadsheetSequence;

        /// <summary>
        /// The original values of this entity.
        /// </summary>
        private _GeneralSettingsValues originalValues;

        /// <summary>
        /// Returns true if the given entity read options indicate that the last used spreadsheet sequence should be read.
        /// </summary>
        /// <param name="readOptions">The entity read options.</param>
        /// <returns>True if the last used spreadsheet sequence will be read.</returns>
        internal static Boolean ShouldReadWithLastUsedSpreadsheetSequence(EntityReadOptions readOptions) {
            // Null options mean the sequence is not read with the settings. The string must match
            // the property name.
            return readOptions != null
                   && readOptions.ShouldReadWith(typeof(GeneralSettingsInfoEntity), typeof(SpreadsheetSequenceEntity), "LastUsedSpreadsheetSequence");
        }

        /// <summary>
        /// Initializes a new pending instance of this entity.
        /// </summary>
        internal GeneralSettingsInfoEntity() :
          this(new _GeneralSettingsValues(), EntityState.AddPending) {
            // A new entity carries a pseudo id until it is written. HasBeenWritten accepts only
            // ids above zero.
            this.Id = Entity.NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes an entity from existing values.
        /// </summary>
        /// <param name="values">The values to base this entity on.</param>
        /// <param name="entityState">The entity state of this entity.</param>
        internal GeneralSettingsInfoEntity(_GeneralSettingsValues values, EntityState entityState) :
          base(entityState) {
            // The given values object is kept as is. OriginalValues stays null until it is first
            // needed.
            this.CurrentValues = values;
        }

        /// <summary>
        /// Gets or sets the id of the company associated with the general settings.
        /// </summary>
        public Guid CompanyId {
            get {
                return this.CurrentValues.CompanyId;
            }
            set {
                this.SetPropertyValue("CompanyId", ref this.CurrentValues.CompanyId, value, this.OriginalValues.CompanyId);
            }
        }

        /// <summary>
        /// Gets or sets the phase suffix.
        /// </summary>
        public Int32 PhaseSuffix {
            get {
                return this.CurrentValues.PhaseSuffix;
            }
            internal set {
                this.SetPropertyValue("PhaseSuffix", ref this.CurrentValues.PhaseSuffix, value, this.OriginalValues.PhaseSuffix);
            }
        }

        /// <summary>
        /// Gets or sets the custom directory set by the user to store the ancillary files.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public String AncillaryFilesDirectory {
            get {
                return this.CurrentValues.AncillaryFilesDirectory;
            }
            set {
                this.SetPropertyValue("AncillaryFilesDirectory", ref this.CurrentValues.AncillaryFilesDirectory, value, this.OriginalValues.AncillaryFilesDirectory);
            }
        }

        /// <summary>
        /// Determines if the totals page template name or id has been overridden by a specific estimate.
        /// </summary>
        internal Boolean TotalsPageTemplateOverridden {
            get {
                return this.CurrentValues.TotalsTemplateOverridden;
            }
            set {
                this.SetPropertyValue("TotalsPageTemplateOverridden", ref this.CurrentValues.TotalsTemplateOverridden, value, this.OriginalValues.TotalsTemplateOverridden);
            }
        }

        /// <summary>
        /// Gets or sets the totals page template name or id.
        /// </summary>
        /// <remarks>Either the name or the id must be specified, never both. Which depends on which state
        /// of the product the user has set the data.</remarks>
        internal String TotalsPageTemplateNameOverride {
            get {
                return this.CurrentValues.TotalsTemplateNameOverride;
            }
            set {
                this.SetPropertyValue("TotalsPageTemplateNameOverride", ref this.CurrentValues.TotalsTemplateNameOverride, value, this.OriginalValues.TotalsTemplateNameOverride);
            }
        }

        /// <summary>
        /// Gets the last used spreadsheet sequence.
        /// </summary>
        internal SpreadsheetSequenceEntity LastUsedSpreadsheetSequence {
            get {
                this.lastUsedSpreadsheetSequence = Entity.CheckEntityDeleted(this.lastUsedSpreadsheetSequence);
                if (this.IsLastUsedSpreadsheetSequenceReadPending) {
                    // EntityDBTypes covers both the standard and the estimate database, so the
                    // service is chosen by connection type.
                    EstimateConnectionInfo estimateConnectionInfo = this.ConnectionInfo as EstimateConnectionInfo;
                    if (estimateConnectionInfo != null) {
                        // The entity's ReadOptions are passed on so the lazy read follows the same
                        // options.
                        EstimateService service = new EstimateService(estimateConnectionInfo) {
                            ReadOptions = this.ReadOptions
                        };
                        // This goes through the setter so that
                        // CurrentValues.LastSpreadsheetSequenceId matches the sequence that was
                        // read.
                        this.LastUsedSpreadsheetSequence = service.ReadSpreadsheetSequence(this.LastUsedSpreadsheetSequenceId);
                    } else {
                        // Any connection that is not an EstimateConnectionInfo is cast to
                        // StandardDBConnectionInfo, so any other connection type throws
                        // InvalidCastException here.
                        StandardDBService service = new StandardDBService((StandardDBConnectionInfo)this.ConnectionInfo) {
                            ReadOptions = this.ReadOptions
                        };
                        this.LastUsedSpreadsheetSequence = service.ReadSpreadsheetSequence(this.LastUsedSpreadsheetSequenceId);
                    }
                }
                return this.lastUsedSpreadsheetSequence;
            }
            set {
                // The sequence is held as an object and as its Int32 key. The original id is
                // passed as a delegate and read only when SetPropertyValue calls it.
                this.SetPropertyValue("LastUsedSpreadsheetSequence", ref this.lastUsedSpreadsheetSequence, value, ref this.CurrentValues.LastSpreadsheetSequenceId, () => this.OriginalValues.LastSpreadsheetSequenceId, SpreadsheetSequenceEntity.GetKey(value));
            }
        }

        /// <summary>
        /// True if the last used spreadsheet sequence is read pending and lazy reading is enabled.
        /// </summary>
        internal Boolean IsLastUsedSpreadsheetSequenceReadPending {
            get {
                // An id of 0 means there is no sequence, so nothing is read.
                return this.LastUsedSpreadsheetSequenceId != 0 && this.lastUsedSpreadsheetSequence == null && this.IsLazyReadingEnabled;
            }
        }

        /// <summary>
        /// Gets or sets the id of the last used spreadsheet sequence.
        /// </summary>
        internal Int32 LastUsedSpreadsheetSequenceId {
            get {
                if (this.lastUsedSpreadsheetSequence != null) {
                    // A loaded sequence always overrides the stored id, and reading this property
                    // writes its key back into CurrentValues.
                    this.CurrentValues.LastSpreadsheetSequenceId = SpreadsheetSequenceEntity.GetKey(this.lastUsedSpreadsheetSequence);
                }
                return this.CurrentValues.LastSpreadsheetSequenceId;
            }
            set {
                this.CurrentValues.LastSpreadsheetSequenceId = value;
            }
        }

        /// <summary>
        /// Gets the job cost info as a strongly typed object instead of an XML string.
        /// </summary>
        internal JobCostInfo JobCostInfo {
            get {
                // Null or empty XML yields a new default JobCostInfo. Each read builds a new
                // object, so changes to it are kept only once it is passed to SetJobCostInfo.
                if (String.IsNullOrEmpty(this.JobCostXml)) {
                    return new JobCostInfo();
                }

                return JobCostInfo.Deserialize(this.JobCostXml);
            }
        }

        /// <summary>
        /// Gets or sets the Job Cost versions as an XML string.
        /// </summary>
        internal String JobCostXml {
            get {
                return this.CurrentValues.JobCostXml;
            }
            set {
                this.SetPropertyValue("JobCostXml", ref this.CurrentValues.JobCostXml, value, this.OriginalValues.JobCostXml);
            }
        }

        /// <summary>
        /// Gets or sets the base currency code.
        /// </summary>
        internal String BaseCurrency {
            get {
                return this.CurrentValues.BaseCurrency;
            }
            set {
                this.SetPropertyValue("BaseCurrency", ref this.CurrentValues.BaseCurrency, value, this.OriginalValues.BaseCurrency);
            }
        }

        /// <summary>
        /// Gets or sets whether multicurrency support is enabled.
        /// </summary>
        internal Boolean IsMulticurrencyEnabled {
            get {
                return this.CurrentValues.IsMultiCurrencyEnabled;
            }
            set {
                this.SetPropertyValue("IsMulticurrencyEnabled", ref this.CurrentValues.IsMultiCurrencyEnabled, value, this.OriginalValues.IsMultiCurrencyEnabled);
            }
        }

        /// <summary>
        /// Gets the entity DB types.
        /// </summary>
        internal override EntityDBTypes EntityDBTypes {
            get {
                return EntityDBTypes.StandardDBAndEstimate;
            }
        }

        /// <summary>
        /// Strongly typed values backing the current modified state of this entity.
        /// </summary>
        internal _GeneralSettingsValues CurrentValues {
            get;
        }

        /// <summary>
        /// Strongly typed values backing the original state of this entity.
        /// </summary>
        internal _GeneralSettingsValues OriginalValues {
            get {
                // The first read takes a shallow copy of the current values as the change-tracking
                // baseline.
                if (this.originalValues == null) {
                    this.OriginalValues = this.CurrentValues.ShallowCopy();
                }
                return this.originalValues;
            }
            private set {
                this.originalValues = value;
            }
        }

        /// <summary>
        /// Determines whether the current entity values match the original values.
        /// </summary>
        /// <returns>True if the entity has not been modified.</returns>
        internal override Boolean AreCurrentValuesEqualToOriginalValues {
            get {
                // No snapshot means no tracked change has been recorded, so the entity counts as
                // unmodified.
                if (this.originalValues == null) {
                    return true;
                }

                // Related entities are serialized first so the comparison sees the current
                // sequence id.
                this.SerializeToCurrentValues();
                return this.CurrentValues.ValuesEqual(this.OriginalValues);
            }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        internal Int32 Id {
            get {
                return this.CurrentValues.Id;
            }
            set {
                this.CurrentValues.Id = value;
            }
        }

        /// <summary>
        /// Gets or sets the id of the totals page template.
        /// </summary>
        internal Int32 DefaultTotalsTemplateId {
            get {
                return this.CurrentValues.DefaultTotalsTemplateId;
            }
            set {
                this.SetPropertyValue("DefaultTotalsTemplateId", ref this.CurrentValues.DefaultTotalsTemplateId, value, this.OriginalValues.DefaultTotalsTemplateId);
            }
        }

        /// <summary>
        /// Gets or sets the multicurrency password associated with the general settings.
        /// </summary>
        internal String MulticurrencyPassword {
            get {
                return this.CurrentValues.MultiCurrencyPassword;
            }
            set {
                this.SetPropertyValue("MulticurrencyPassword", ref this.CurrentValues.MultiCurrencyPassword, value, this.OriginalValues.MultiCurrencyPassword);
            }
        }

        /// <summary>
        /// Gets or sets the On Screen Takeoff options XML string.
        /// </summary>
        internal String OnScreenTakeoffXml {
            get {
                return this.CurrentValues.OstXml;
            }
            set {
                this.SetPropertyValue("OnScreenTakeoffXml", ref this.CurrentValues.OstXml, value, this.OriginalValues.OstXml);
            }
        }

        /// <summary>
        /// True if this entity has been written to the database.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Boolean HasBeenWritten {
            get {
                return this.Id > 0;
            }
        }

        /// <summary>
        /// Not supported for <see cref="GeneralSettingsInfoEntity"/> - Calling this method will throw a 
        /// <see cref="NotSupportedException"/>.
        /// </summary>
        /// <exception cref="NotSupportedException">This method always throws an exception - it is not a supported
        /// operation.</exception>
        public override void Delete() {
            // General settings cannot be deleted through the entity.
            throw Entity.CreateDeleteNotSupportedException();
        }

        /// <summary>
        /// Returns true if these are equivalent entities.
        /// </summary>
        /// <param name="other">The other entity.</param>
        /// <returns>True if these entities are the same.</returns>
        public Boolean Equals(GeneralSettingsInfoEntity other) {
            if (other == null) {
                return false;
            }

            if (ReferenceEquals(this, other)) {
                return true;
            }

            // Ids must match and be non-zero, and the connection info must be compatible, so equal
            // ids from different connections are not equal.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id != 0;
        }

        /// <summary>
        /// Returns true if these are equivalent entities.
        /// </summary>
        /// <param name="obj">The other entity.</param>
        /// <returns>True if these indicate the same entity.</returns>
        public override Boolean Equals(Object obj) {
            GeneralSettingsInfoEntity other = obj as GeneralSettingsInfoEntity;
            return other != null && this.Equals(other);
        }

        /// <summary>
        /// Gets the hash code of this item.
        /// </summary>
        /// <returns>The hash code for this entity.</returns>
        public override Int32 GetHashCode() {
            // The hash depends on Id, which Rollback and SetInvalidIdentity reassign. An entity
            // whose Id changes inside a hashed collection will not be found there again.
            return this.ComputeHashCode(this.Id);
        }

        /// <summary>
        /// Returns a debug string representing this entity.
        /// </summary>
        /// <returns>The string representing this entity.</returns>
        public override String ToString() {
            return "<" + this.GetType().Name + ">";
        }

        /// <summary>
        /// Sets the value of the <see cref="JobCostXml"/> property to the serialized representation of the
        /// given job cost info.
        /// </summary>
        /// <param name="info">The job cost info to serialize.</param>
        internal void SetJobCostInfo(JobCostInfo info) {
            // Null is rejected rather than stored as empty XML.
            if (info == null) {
                throw new ArgumentNullException("info");
            }

            // This goes through the JobCostXml setter so the change is tracked.
            this.JobCostXml = info.Serialize();
        }

        /// <summary>
        /// Visits the entities directly related to this entity.
        /// </summary>
        /// <param name="visitor">The visitor to accept.</param>
        internal override void VisitRelatedEntities(EntityVisitor visitor) {
            // The field is passed so visiting does not trigger a lazy read. The callback replaces
            // the sequence through the setter.
            visitor.VisitEntity(this.lastUsedSpreadsheetSequence, e => this.LastUsedSpreadsheetSequence = e);
        }

        /// <summary>
        /// Gets any data relevant to a rollback operation.
        /// </summary>
        /// <returns>The data required to restore back to this point.</returns>
        internal override Object GetDataForRollback() {
            // Only the Id is saved, so property values are not restored.
            return this.Id;
        }

        /// <summary>
        /// Rolls this object back to the point indicated by the given rollback data.
        /// </summary>
        /// <param name="rollbackData">The rollback data that was returned from a call to the 
        /// <see cref="GetDataForRollback"/> method.</param>
        internal override void Rollback(Object rollbackData) {
            // rollbackData must be the boxed Int32 from GetDataForRollback; any other type throws
            // InvalidCastException.
            this.Id = (Int32)rollbackData;
        }

        /// <summary>
        /// Causes this entity to take on an ID belonging to a non-existent state so that both this entity
        /// and the database are aware of the corruption.
        /// </summary>
        internal override void SetInvalidIdentity() {
            this.Id = Entity.NextPseudoInt32Id;
        }

        /// <summary>
        /// Serializes any related entities to the CurrentValues.
        /// </summary>
        internal override void SerializeToCurrentValues() {
            // Assigning the loaded sequence to itself reruns the setter, which refreshes the
            // stored id from the sequence's present key.
            Entity.ExecuteIfNotNull(this.lastUsedSpreadsheetSequence, () => this.LastUsedSpreadsheetSequence = this.lastUsedSpreadsheetSequence);
        }

        /// <summary>
        /// Sets the original values for this entity to null, so that this entity no longer remembers its original state.
        /// </summary>
        internal override void SetOriginalValuesToNull() {
            // The next read of OriginalValues takes a fresh snapshot as the new baseline.
            this.OriginalValues = null;
        }

        /// <summary>Tries to validate all business rules for this entity.</summary>
        /// <remarks>
        /// The <paramref name="propertyName"/> parameter is provided for cases where all business rules may not need to be validated,
        /// eg a field in a grid cell was modified, but all business rules need not be validated before the change is committed, only
        /// the rules that pertain to the edited field. A <c>null</c> value is a sentinel value indicating that all business rules should be validated.
        /// </remarks>
        /// <param name="propertyName">
        /// The name of the modified property that needs its own set of business rules validated, or <c>null</c> if all business rules should be validated.
        /// </param>
        /// <param name="results">
        /// A collection to store the <see cref="ValidationResult"/> entity instances populated by the call to this method
        /// (this method is additive and will not clear this collection before populating it with results).
        /// </param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(String propertyName, ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results) {
            // PhaseSuffix is checked against MinimumPhaseSuffix (0) and MaximumPhaseSuffix (3).
            ValueValidator.TryValidatePropertyInRange(propertyName, "PhaseSuffix", GeneralSettingsInfoEntity.MinimumPhaseSuffix, GeneralSettingsInfoEntity.MaximumPhaseSuffix, this.PhaseSuffix, results);
            // The maximum lengths are 100 for the override name, 260 for the ancillary directory,
            // 3 for the currency code and 10 for the password.
            StringValidator.TryValidatePropertyLength(propertyName, "TotalsPageTemplateNameOverride", 100, this.TotalsPageTemplateNameOverride, results);
            StringValidator.TryValidatePropertyLength(propertyName, "AncillaryFilesDirectory", MaximumAncillaryFilesDirectoryLength, this.AncillaryFilesDirectory, results);
            StringValidator.TryValidatePropertyLength(propertyName, "BaseCurrency", 3, this.BaseCurrency, results);
            StringValidator.TryValidatePropertyLength(propertyName, "MulticurrencyPassword", GeneralSettingsInfoEntity.MaximumMulticurrencyPasswordLength, this.MulticurrencyPassword, results);
        }
    }
}
