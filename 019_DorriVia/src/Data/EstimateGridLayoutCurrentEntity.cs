/*
 * A stored row pairs a grid layout with a user, keyed by Id, EstimateGridLayoutId and UserName.
 * The related Layout and User entities are loaded on demand, either lazily through a service on
 * first get or in bulk from read caches in ReadRelatedEntities. Assigning either one goes through
 * SetPropertyValue, which is handed both the cached entity field and the matching key field in
 * CurrentValues. OriginalValues is a shallow copy taken the first time it is asked for. Change
 * detection first pushes the cached entities' keys back into CurrentValues through
 * SerializeToCurrentValues.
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

    /// <summary>
    /// Pairs with EstimateGridLayoutCurrentEntityCollection at the end of the file, which names
    /// this type back.
    /// </summary>
    [EntityCollectionType(typeof(EstimateGridLayoutCurrentEntityCollection))]
    internal sealed class EstimateGridLayoutCurrentEntity : Entity, IEquatable<EstimateGridLayoutCurrentEntity> {
        #region Constructor

        /// <summary>
        /// A new entity starts AddPending with a pseudo Id. Until a positive Id is assigned,
        /// HasBeenWritten is false and Equals matches only the same reference.
        /// </summary>
        public EstimateGridLayoutCurrentEntity()
            : this(new EstimateGridLayoutCurrentValues(), EntityState.AddPending) {
            Id = Entity.NextPseudoInt32Id;
        }

        /// <summary>
        /// The values object is held as given, not copied, so later edits through this entity write
        /// into the caller's instance.
        /// </summary>
        internal EstimateGridLayoutCurrentEntity(EstimateGridLayoutCurrentValues values, EntityState entityState)
            : base(entityState) {
            this.CurrentValues = values;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Hides the base property with a typed view. The cast throws InvalidCastException if the
        /// base holds another connection type.
        /// </summary>
        public new EstimateDBConnectionInfo ConnectionInfo {
            get { return (EstimateDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        public EstimateGridLayoutEntity Layout {
            get {
                this.layout = Entity.CheckEntityDeleted(this.layout);
                // A lazy read happens only when a nonzero key is set, nothing is cached and lazy
                // reading is on. The result is assigned through the setter so the key and change
                // tracking stay in step.
                if (this.IsLayoutReadPending) {
                    var service = new LayoutService(this.ConnectionInfo);
                    service.ReadOptions = this.ReadOptions;
                    this.Layout = service.ReadEstimateGridLayout(this.LayoutId);
                }
                return this.layout;
            }
            set {
                // The original key is passed as a lambda, so the OriginalValues getter, which
                // creates the snapshot on first use, runs only if SetPropertyValue invokes it.
                this.SetPropertyValue(
                    "Layout",
                    ref this.layout,
                    value,
                    ref this.CurrentValues.EstimateGridLayoutId,
                    () => this.OriginalValues.EstimateGridLayoutId,
                    EstimateGridLayoutEntity.GetKey(value)
                );
            }
        }

        public bool IsLayoutReadPending {
            // Example: LayoutId 7, no cached layout, lazy reading enabled gives true. LayoutId 0
            // gives false whatever else holds.
            get { return this.LayoutId != 0 && this.layout == null && this.IsLazyReadingEnabled; }
        }

        [Key]
        public SecurityUserEntity User {
            get {
                this.user = Entity.CheckEntityDeleted(this.user);
                if (this.IsUserReadPending) {
                    var service = new SecurityService(this.ConnectionInfo);
                    var users = service.ReadUsers();

                    // Reads every user and picks the first whose name matches the stored UserName
                    // ignoring case. With no match, null is assigned.
                    this.User = users.FirstOrDefault(u => string.Compare(u.Name, this.CurrentValues.UserName, StringComparison.OrdinalIgnoreCase) == 0);
                }
                return this.user;
            }
            set {
                // Unlike Layout, the key is a string compared case-insensitively, so "abc" and
                // "ABC" count as the same user.
                this.SetPropertyValue(
                    "User",
                    ref this.user,
                    value,
                    ref this.CurrentValues.UserName,
                    () => this.OriginalValues.UserName,
                    SecurityUserEntity.GetNameKey(value),
                    StringComparer.OrdinalIgnoreCase
                );
            }
        }

        public bool IsUserReadPending {
            get { return !string.IsNullOrEmpty(this.UserName) && this.user == null && this.IsLazyReadingEnabled; }
        }

        #endregion

        #region Internal Properties

        internal override EntityDBTypes EntityDBTypes {
            get { return EntityDBTypes.EstimateDB; }
        }

        internal EstimateGridLayoutCurrentValues CurrentValues { get; }

        /// <summary>
        /// The first read takes a shallow copy of CurrentValues as the baseline.
        /// SetOriginalValuesToNull clears it so the next read takes a new one.
        /// </summary>
        internal EstimateGridLayoutCurrentValues OriginalValues {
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

        /// <summary>
        /// With no snapshot taken yet, nothing can have changed. Otherwise the related entities'
        /// keys are written into CurrentValues first, so a layout whose Id changed counts as a
        /// change.
        /// </summary>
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

        /// <summary>
        /// The key follows the cached layout. Example: if the layout's Id becomes 42, LayoutId
        /// returns 42 and CurrentValues is updated to match.
        /// </summary>
        internal int LayoutId {
            get {
                if (this.layout != null) {
                    this.CurrentValues.EstimateGridLayoutId = this.layout.Id;
                }
                return this.CurrentValues.EstimateGridLayoutId;
            }
            set { this.CurrentValues.EstimateGridLayoutId = value; }
        }

        internal string UserName {
            get {
                if (this.user != null) {
                    this.CurrentValues.UserName = this.user.Name;
                }
                return this.CurrentValues.UserName;
            }
            set { this.CurrentValues.UserName = value; }
        }

        /// <summary>
        /// Only a positive Id counts as written.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten {
            get { return this.Id > 0; }
        }

        #endregion

        #region Public Methods

        public override void Delete() {
            this.SetDeletePending();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Distinct instances are equal only with compatible connections, the same Id and a
        /// positive Id.
        /// </summary>
        public bool Equals(EstimateGridLayoutCurrentEntity other) {
            if (other == null)
                return false;
            if (object.ReferenceEquals(this, other))
                return true;
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id > 0;
        }

        public override bool Equals(object obj) {
            var other = obj as EstimateGridLayoutCurrentEntity;
            return other != null && this.Equals(other);
        }

        /// <summary>
        /// The hash is built from Id alone, which agrees with Equals because equal instances share
        /// an Id.
        /// </summary>
        public override int GetHashCode() {
            return this.ComputeHashCode(this.Id);
        }

        public override string ToString() {
            return "<" + this.GetType().Name + ">";
        }

        /// <summary>
        /// Null or deleted and delete-pending entities give key 0, the same value that
        /// IsLayoutReadPending treats as "no layout".
        /// </summary>
        internal static int GetKey(EstimateGridLayoutCurrentEntity entity) {
            return (entity != null && !entity.IsEntityStateDeletedOrDeletePending) ? entity.Id : 0;
        }

        /// <summary>
        /// Each related entity is offered to the visitor together with a callback that stores a
        /// replacement through the property setter.
        /// </summary>
        internal override void VisitRelatedEntities(EntityVisitor visitor) {
            visitor.VisitEntity(this.user, e => this.User = e);
            visitor.VisitEntity(this.layout, e => this.Layout = e);
        }

        /// <summary>
        /// Only Id is saved, so Rollback restores the identity and nothing else.
        /// </summary>
        internal override object GetDataForRollback() {
            return this.Id;
        }

        internal override void Rollback(object rollbackData) {
            this.Id = (int)rollbackData;
        }

        internal override void SetInvalidIdentity() {
            this.Id = Entity.NextPseudoInt32Id;
        }

        /// <summary>
        /// Reassigning each cached entity to itself runs the setter, which refreshes the key stored
        /// in CurrentValues.
        /// </summary>
        internal override void SerializeToCurrentValues() {
            Entity.ExecuteIfNotNull(this.user, () => this.User = this.user);
            Entity.ExecuteIfNotNull(this.layout, () => this.Layout = this.layout);
        }

        /// <summary>
        /// Stops when the base returns false. The entities held before resolution are captured so
        /// that the overload receives both the old and the newly resolved entity for each relation.
        /// </summary>
        internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache) {
            if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache)) {
                return false;
            }
            var currentLayout = this.layout;
            var currentUser = this.user;
            if (readCache != null) {
                // A cache lookup happens only when the relation is still unread and the read
                // options ask for it.
                if (this.IsLayoutReadPending && ShouldReadWithLayout(readOptions)) {
                    this.Layout = readCache.EstimateGridLayoutCache.Resolve(serviceStrategyFactory, this.LayoutId);
                }
                if (this.IsUserReadPending && ShouldReadWithUser(readOptions)) {
                    this.User = readCache.SecurityUserByNameCache.Resolve(serviceStrategyFactory, this.UserName);
                }
            }
            this.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, currentLayout, this.layout, readCaches);
            this.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, currentUser, this.user, readCaches);
            return true;
        }

        internal override void SetOriginalValuesToNull() {
            this.OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results) {
            // Layout must be a valid parent reference, and UserName must be non-null, non-empty
            // and at most 128 characters.
            ValueValidator.TryValidatePropertyParentEntity(propertyName, "Layout", this.Layout, this.LayoutId, results);
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "User", 128, this.UserName, results);
        }

        /// <summary>
        /// Null options mean related entities are not read.
        /// </summary>
        internal static bool ShouldReadWithLayout(EntityReadOptions readOptions) {
            return readOptions != null && readOptions.ShouldReadWith(typeof(EstimateGridLayoutCurrentEntity), typeof(EstimateGridLayoutEntity), "Layout");
        }

        internal static bool ShouldReadWithUser(EntityReadOptions readOptions) {
            return readOptions != null && readOptions.ShouldReadWith(typeof(EstimateGridLayoutCurrentEntity), typeof(SecurityUserEntity), "User");
        }

        #endregion

        #region Private Fields

        private SecurityUserEntity user;
        private EstimateGridLayoutEntity layout;
        private EstimateGridLayoutCurrentValues originalValues;

        #endregion

    }

    #endregion

    #region Entity collection

    /// <summary>
    /// The collection class adds no members; the attribute links it back to the entity type.
    /// </summary>
    [EntityCollectionType(typeof(EstimateGridLayoutCurrentEntity))]
    internal sealed class EstimateGridLayoutCurrentEntityCollection : EntityCollection<EstimateGridLayoutCurrentEntity> {
    }

    #endregion
}
