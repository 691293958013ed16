/*
 * A saved spreadsheet filter has a Name and an Expression and is either owned by a user or shared,
 * where an empty UserName means shared. Name and User are both marked [Key]. A whole values object
 * assigned to CurrentValues has its UserName upper-cased, with null turned into an empty string.
 * The owning user is loaded lazily through SecurityService or from a read cache. Setting Shared
 * routes through User, assigning null or CurrentUser, and any real change to User also raises a
 * change notification for Shared. Change tracking uses a lazily taken OriginalValues snapshot, the
 * same way the other entity types do.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data {

    #region Entity object

    [EntityCollectionType(typeof(SpreadsheetFilterEntityCollection))]
    internal sealed class SpreadsheetFilterEntity : Entity, IEquatable<SpreadsheetFilterEntity> {
        public const string DefaultName = "Default";

        #region Constructors

        /// <summary>
        /// Starts AddPending with a pseudo Id. Here HasBeenWritten depends on EntityState, not on
        /// the Id's sign.
        /// </summary>
        internal SpreadsheetFilterEntity()
            : this(new SpreadsheetFilterValues(), EntityState.AddPending) {
            this.Id = Entity.NextPseudoInt32Id;
        }

        internal SpreadsheetFilterEntity(string name)
            : this() {
            this.Name = name;
        }

        /// <summary>
        /// Assigning through the CurrentValues setter normalizes UserName on the values object
        /// passed in.
        /// </summary>
        internal SpreadsheetFilterEntity(SpreadsheetFilterValues values, EntityState entityState)
            : base(entityState) {
            this.CurrentValues = values;
        }

        #endregion

        #region Public Properties

        public new EstimateDBConnectionInfo ConnectionInfo {
            get { return (EstimateDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        [Key]
        public string Name {
            get { return this.CurrentValues.Name; }
            // OriginalValues.Name is evaluated before the call, so the first change to any
            // property takes the snapshot before it is applied.
            internal set { this.SetPropertyValue("Name", ref this.CurrentValues.Name, value, this.OriginalValues.Name); }
        }

        public string Expression {
            get { return this.CurrentValues.Expression; }
            internal set { this.SetPropertyValue("Expression", ref this.CurrentValues.Expression, value, this.OriginalValues.Expression); }
        }

        [Key]
        public SecurityUserEntity User {
            get {
                this.user = Entity.CheckEntityDeleted(this.user);
                if (this.IsUserReadPending) {
                    var service = new SecurityService(this.ConnectionInfo);
                    var users = service.ReadUsers();

                    // Picks the first user whose name matches the stored UserName ignoring case.
                    this.User = users.FirstOrDefault(u => string.Compare(u.Name, this.CurrentValues.UserName, StringComparison.OrdinalIgnoreCase) == 0);
                }
                return this.user;
            }
            set {
                // SetPropertyValue's result gates the extra notification, because Shared is
                // derived from UserName.
                if (this.SetPropertyValue(
                        "User",
                        ref this.user,
                        value,
                        ref this.CurrentValues.UserName,
                        () => this.OriginalValues.UserName,
                        SecurityUserEntity.GetNameKey(value),
                        StringComparer.OrdinalIgnoreCase)) {
                    this.OnPropertyChanged(this, nameof(this.Shared));
                }
            }
        }

        public bool IsUserReadPending {
            get { return !string.IsNullOrEmpty(this.UserName) && this.user == null && this.IsLazyReadingEnabled; }
        }

        public bool Shared {
            // True when UserName is null or empty. Setting true assigns a null User, and setting
            // false assigns CurrentUser.
            get { return string.IsNullOrEmpty(this.UserName); }
            set { this.User = value ? null : this.CurrentUser; }
        }

        internal SecurityUserEntity CurrentUser { get; set; }

        #endregion

        #region Internal Properties

        internal SpreadsheetFilterValues CurrentValues {
            get { return this.currentValues; }
            private set {
                if (value != null) {
                    // Example: "jdoe" becomes "JDOE", and null becomes "". Values set later
                    // through the UserName setter are not normalized here.
                    value.UserName = (value.UserName ?? string.Empty).ToUpperInvariant();
                }
                this.currentValues = value;
            }
        }

        internal SpreadsheetFilterValues OriginalValues {
            get {
                if (this.originalValues == null) {
                    this.OriginalValues = this.CurrentValues.ShallowCopy();
                }
                return this.originalValues;
            }
            private set {
                this.originalValues = value;
            }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues {
            get {
                if (this.originalValues == null) {
                    return true;
                }
                this.SerializeToCurrentValues();
                return this.CurrentValues.ValuesEqual(this.OriginalValues);
            }
        }

        internal int Id {
            get { return this.CurrentValues.Id; }
            set { this.CurrentValues.Id = value; }
        }

        internal override EntityDBTypes EntityDBTypes {
            get { return EntityDBTypes.EstimateDB; }
        }

        internal string UserName {
            get {
                if (this.user != null) {
                    // Takes the key from SecurityUserEntity.GetNameKey rather than the user's
                    // Name.
                    this.CurrentValues.UserName = SecurityUserEntity.GetNameKey(this.user);
                }
                return this.CurrentValues.UserName;
            }
            set { this.CurrentValues.UserName = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten {
            // Any state other than AddPending counts as written.
            get { return this.EntityState != EntityState.AddPending; }
        }

        #endregion

        #region Public Methods

        public override void Delete() {
            this.SetDeletePending();
        }

        #endregion

        #region Internal Methods

        public bool Equals(SpreadsheetFilterEntity other) {
            if (other == null)
                return false;
            if (object.ReferenceEquals(this, other))
                return true;
            // Distinct instances are equal only with compatible connections, the same Id and a
            // positive Id.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id > 0;
        }

        public override bool Equals(object obj) {
            var other = obj as SpreadsheetFilterEntity;
            return other != null && this.Equals(other);
        }

        public override int GetHashCode() {
            return this.ComputeHashCode(this.Id);
        }

        public override string ToString() {
            // Reads the stored CurrentValues.UserName directly, so it does not pull the name from
            // the cached user.
            return $"<{this.GetType().Name}> User='{this.CurrentValues.UserName}', Name='{this.Name}'";
        }

        internal static int GetKey(SpreadsheetFilterEntity entity) {
            return (entity != null && !entity.IsEntityStateDeletedOrDeletePending) ? entity.Id : 0;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor) {
            visitor.VisitEntity(this.user, e => this.User = e);
        }

        internal override object GetDataForRollback() {
            return this.Id;
        }

        internal override void Rollback(object rollbackData) {
            this.Id = (int)rollbackData;
        }

        internal override void SetInvalidIdentity() {
            this.Id = Entity.NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues() {
            // Reassigning the cached user runs the setter, which refreshes the stored UserName
            // key.
            Entity.ExecuteIfNotNull(this.user, () => this.User = this.user);
        }

        internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache) {
            if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache)) {
                return false;
            }
            // The user is resolved by name from the cache only when it is still unread and the
            // options request "User".
            if (readCache != null && this.IsUserReadPending && ShouldReadWithUser(readOptions)) {
                   this.User = readCache.SecurityUserByNameCache.Resolve(serviceStrategyFactory, this.UserName);
            }
            return true;
        }

        internal override void SetOriginalValuesToNull() {
            this.OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results) {
            // Only Name is validated: it must be non-null, non-empty and at most MaximumNameLength
            // (128) characters.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "Name", MaximumNameLength, this.Name, results);
        }

        internal static bool ShouldReadWithCurrentUser(EntityReadOptions readOptions) {
            // Null options give false. Asks about the "CurrentUser" relation rather than "User".
            return readOptions != null &&
                   readOptions.ShouldReadWith(typeof(SpreadsheetFilterEntity), typeof(SecurityUserEntity), "CurrentUser");
        }

        internal static bool ShouldReadWithUser(EntityReadOptions readOptions) {
            return readOptions != null &&
                   readOptions.ShouldReadWith(typeof(SpreadsheetFilterEntity), typeof(SecurityUserEntity), "User");
        }

        #endregion

        #region Private Fields

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumNameLength = 128;

        private SpreadsheetFilterValues currentValues;
        private SpreadsheetFilterValues originalValues;
        private SecurityUserEntity user;

        #endregion

    }

    #endregion
}
