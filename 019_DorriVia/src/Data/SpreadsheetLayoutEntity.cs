using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.Validation;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents a spreadsheet layout that has an associated encoded detail text column, and its user and name.
    /// </summary>
    [EntityCollectionType(typeof(SpreadsheetLayoutEntityCollection))]
    internal sealed class SpreadsheetLayoutEntity : Entity, System.IEquatable<SpreadsheetLayoutEntity>
    {
        // Per UI field length constraint.
        // We'll enforce that even though the DB column is 256 in length.
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumNameLength = 50;

        private SpreadsheetLayoutValues currentValues;

        private SpreadsheetLayoutValues originalValues;

        private SecurityUserEntity user;

        private SpreadsheetLayoutDetailEntity detail;

        internal SpreadsheetLayoutEntity()
            : this(new SpreadsheetLayoutValues(), EntityState.AddPending)
        {
            // HasBeenWritten for this type depends on EntityState, not on Id, but Equals and
            // GetKey still need a positive Id.
            this.Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes a new instance of SpreadsheetLayoutEntity.
        /// </summary>
        internal SpreadsheetLayoutEntity(string name)
            : this()
        {
            // The setter reads OriginalValues.Name before it assigns, so the snapshot is taken
            // first and the original Name stays the default.
            this.Name = name;
        }

        /// <remarks>
        /// Note: <paramref name="values"/> cannot be <see langword="null"/>.
        /// </remarks>
        internal SpreadsheetLayoutEntity(SpreadsheetLayoutValues values, EntityState entityState) 
            : base(entityState)
        {
            // This goes through the private setter so that UserName is normalized. A null values
            // argument passes the setter, but the first property access after that fails.
            this.CurrentValues = values;
        }

        // PUBLIC PROPERTIES

        /// <summary>
        /// Gets the <see cref="EstimateDBConnectionInfo"/> of the entity.
        /// </summary>
        public new EstimateDBConnectionInfo ConnectionInfo
        {
            get
            {
                return (EstimateDBConnectionInfo)base.ConnectionInfo;
            }

            internal set
            {
                base.ConnectionInfo = value;
            }
        }

        /// <summary>
        /// Gets the name of the layout. This is part of the identity of the entity.
        /// </summary>
        /// <remarks>
        /// The value cannot be <see langword="null"/>, empty, or longer than <see cref="MaximumNameLength"/>.
        /// </remarks>
        [Key]
        public string Name
        {
            get
            {
                return this.CurrentValues.Name;
            }

            internal set
            {
                // The original value is evaluated eagerly, unlike the delegate used by User. On a
                // new entity, the first set takes the OriginalValues snapshot before the change is
                // applied.
                this.SetPropertyValue
                (
                    propertyName: "Name",
                    currentValue: ref this.CurrentValues.Name,
                    newValue: value,
                    originalValue: this.OriginalValues.Name
                );
            }
        }

        /// <summary>
        /// Gets or sets an optional comment for the spreadsheet layout.
        /// </summary>
        public string Comment
        {
            get
            {
                return this.CurrentValues.Comment;
            }

            internal set
            {
                // As with Name, this first access of OriginalValues may take the snapshot.
                this.SetPropertyValue
                (
                    propertyName: "Comment",
                    currentValue: ref this.CurrentValues.Comment,
                    newValue: value,
                    originalValue: this.OriginalValues.Comment
                );
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="SecurityUserEntity"/> associated with the spreadsheet layout.
        /// </summary>
        /// <remarks>
        /// When lazy reading is used, an attempt to access this property while it is
        /// <see langword="null"/> will trigger a database lookup if necessary to try to retrieve the entity.
        /// </remarks>
        [Key]
        public SecurityUserEntity User
        {
            get
            {
                this.user = CheckEntityDeleted(this.user);

                if (this.IsUserReadPending)
                {
                    SecurityService service = new SecurityService(this.ConnectionInfo);
                    // All users are read, and the first whose name matches while ignoring case is
                    // taken. The stored UserName is uppercase, so an exact comparison would miss,
                    // for example "abc" against "ABC". If nothing matches, the result is null.
                    SecurityUserEntityCollection users = service.ReadUsers();

                    this.User = users.FirstOrDefault(u => string.Compare(u.Name, this.CurrentValues.UserName, System.StringComparison.OrdinalIgnoreCase) == 0);
                }

                return this.user;
            }

            set
            {
                // Keys are compared ignoring case, to match the uppercased UserName held in
                // CurrentValues.
                this.SetPropertyValue
                (
                    "User",
                    ref this.user,
                    value,
                    ref this.CurrentValues.UserName,
                    () => this.OriginalValues.UserName,
                    SecurityUserEntity.GetNameKey(value),
                    System.StringComparer.OrdinalIgnoreCase
                );
            }
        }

        /// <summary>
        /// Returns <see langword="true"/> if deferred reading of related entity <see cref="User"/> is pending.
        /// </summary>
        /// <remarks>
        /// Deferred reading will be pending if the value of related entity <see cref="UserName"/> 
        /// is nonzero and the related entity's value is <see langword="null"/>, and if lazy reading is enabled.
        /// </remarks>
        public bool IsUserReadPending
        {
            get
            {
                // UserName could be null if the user named for this entity no longer exists.
                return !string.IsNullOrEmpty(this.UserName) && this.user == null && this.IsLazyReadingEnabled;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="SpreadsheetLayoutDetailEntity"/> associated with the spreadsheet layout.
        /// </summary>
        /// 
        /// <remarks>
        /// <para>
        /// When lazy reading is used, an attempt to access this property while it is
        /// <see langword="null"/> will trigger a database lookup if necessary to try to retrieve the entity.
        /// </para>
        /// 
        /// <para>
        /// If this entity is new (not yet persisted), then the null detail will return an empty
        /// <see cref="SpreadsheetLayoutDetailEntity"/>.
        /// </para>
        /// </remarks>
        public SpreadsheetLayoutDetailEntity Detail
        {
            get
            {
                this.detail = CheckEntityDeleted(this.detail);

                if (this.IsDetailReadPending)
                {
                    LayoutService service = new LayoutService(this.ConnectionInfo);

                    // The detail is looked up by this layout's Id.
                    this.Detail = service.ReadSpreadsheetLayoutDetail(this.Id);
                }

                // This runs after the lazy read. IsDetailReadPending is false while the entity is
                // AddPending, so a new layout never queries the database and instead gets an empty
                // detail on first access. A layout that has been written can still return null.
                if (this.EntityState == EntityState.AddPending && this.detail == null)
                {
                    this.Detail = new SpreadsheetLayoutDetailEntity();
                }

                return this.detail;
            }

            internal set
            {
                // value must not be null, because the parent link on the next line dereferences
                // it.
                this.detail = value;

                // Set the parent entity unconditionally!
                this.detail.ParentEntity = this;
            }
        }

        /// <summary>
        /// Returns <see langword="true"/> if deferred reading of related entity <see cref="Detail"/>
        /// is pending.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Deferred reading will be pending if the value of related entity <see cref="Id"/> 
        /// is &gt; 0 and the related entity's value is <see langword="null"/>, and if lazy reading is enabled.
        /// </para>
        /// 
        /// <para>
        /// This property is <b>not</b> used as a flag to control the getter of the <see cref="Detail"/> 
        /// property. That's why the code works for new entities that have never been hydrated, because
        /// it always checks the <see cref="detail"/> variable itself to see if it has been set.  This property
        /// is used to control the setting of the <see cref="Entity.IsLazyReadingEnabled"/> property. 
        /// </para>
        /// </remarks>
        public bool IsDetailReadPending
        {
            get
            {
                // Written here means any state other than AddPending. The value of Id does not
                // count.
                return this.HasBeenWritten && this.detail == null && this.IsLazyReadingEnabled;
            }
        }

        internal SpreadsheetLayoutValues CurrentValues
        {
            get
            {
                return this.currentValues;
            }
            
            private set
            {
                // Normalize the assigned value's UserName to uppercase,
                // if the reference is not null.
                // Note that this matters because of the hash code implementation
                // that uses the identity of the entity.
                // Webbing does not provide "case insensitive mode", so we need to 
                // explicitly uppercase the user names.
                if (value != null)
                {
                    // For example, null becomes "" and "abc" becomes "ABC". Only values assigned
                    // through this setter are normalized.
                    value.UserName = (value.UserName ?? string.Empty).ToUpperInvariant();
                }

                this.currentValues = value;
            }
        }

        internal SpreadsheetLayoutValues OriginalValues
        {
            get
            {
                if (this.originalValues == null)
                {
                    // The first read takes a snapshot of the current values, so changes made
                    // before that count as original.
                    this.OriginalValues = this.CurrentValues.ShallowCopy();
                }

                return this.originalValues;
            }
            
            private set
            {
                this.originalValues = value;
            }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // Test the field, because reading OriginalValues would take a snapshot and make
                // the values compare equal.
                if (this.originalValues == null)
                {
                    // These types of entities with no original values always attempt a write.
                    return true;
                }

                this.SerializeToCurrentValues();

                return this.CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal bool IsNameOrUserNameModified
        {
            get
            {
                // String != is ordinal and case-sensitive, so a name changed only in case counts
                // as modified. If OriginalValues has not been read yet, the snapshot taken here
                // makes both sides equal.
                return 
                    EntityStateNoUpdate == EntityState.Modified && 
                    (CurrentValues.Name != OriginalValues.Name || CurrentValues.UserName != OriginalValues.UserName);
            }
        }

        internal int Id
        {
            get
            {
                return this.CurrentValues.Id;
            }

            set
            {
                this.CurrentValues.Id = value;
            }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get
            {
                return EntityDBTypes.EstimateDB;
            }
        }

        /// <summary>
        /// Gets the user name for this spreadsheet layout entity.
        /// The user name is <see cref="string.Empty"/> only when the user no longer exists.
        /// </summary>
        internal string UserName
        {
            get
            {
                if (this.user != null)
                {
                    // When the related entity is set, the current value of the foreign key
                    // property is also updated to match.
                    this.CurrentValues.UserName = SecurityUserEntity.GetNameKey(this.user);
                }

                return this.CurrentValues.UserName;
            }

            set
            {
                this.CurrentValues.UserName = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get
            {
                // Any state other than AddPending counts as written, whatever the Id is.
                return this.EntityState != EntityState.AddPending;
            }
        }

        // PUBLIC METHODS

        public override void Delete()
        {
            // We cannot allow this delete behavior because we need to distinguish a Null related Detail
            // to mean "no changes are being made" or "we should delete the detail".
            throw Entity.CreateDeleteNotSupportedException();
        }

        /// <summary>
        /// Returns <see langword="true"/> if this <see cref="SpreadsheetLayoutEntity"/> has same ID as another entity.
        /// </summary>
        public bool Equals(SpreadsheetLayoutEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Two separate instances are equal only when they have compatible connections and the
            // same positive Id. An unsaved layout is equal only to itself.
            return
                this.IsCompatibleConnectionInfo(other.ConnectionInfo) &&
                this.Id == other.Id && this.Id > 0;
        }

        /// <summary>
        /// Returns <see langword="true"/> if the <see cref="SpreadsheetLayoutEntity"/> has the same value
        /// as the specified entity.
        /// </summary>
        /// <remarks>
        /// Overridden to call the corresponding <see cref="SpreadsheetLayoutEntity"/> method.
        /// </remarks>
        public override bool Equals(object obj)
        {
            SpreadsheetLayoutEntity entity = obj as SpreadsheetLayoutEntity;

            return entity != null && this.Equals(entity);
        }

        /// <summary>
        ///  Returns a hash code for the <see cref="SpreadsheetLayoutEntity"/> that combines the
        /// hash codes for the properties that compose the logical identity of the entity.
        /// </summary>
        public override int GetHashCode()
        {
            // The Id is the unique identifier of the spreadsheet layout.
            return this.ComputeHashCode(this.Id);
        }

        /// <summary>
        /// Returns the textual representation of the object.
        /// </summary>
        public override string ToString()
        {
            // A null Name concatenates as empty, which gives Name=''.
            return "<" + this.GetType().Name + "> " + "Name='" + this.Name + "'";
        }

        // INTERNAL METHODS

        internal static int GetKey(SpreadsheetLayoutEntity entity)
        {
            // A deleted or delete-pending layout gives key 0, the same as null.
            return (entity != null && !entity.IsEntityStateDeletedOrDeletePending)
                ? entity.Id : 0;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // Fields are visited so that visiting never starts a lazy read of the user or the
            // detail.
            visitor.VisitEntity(this.user, e => this.User = e);

            visitor.VisitEntity(this.detail, e => this.Detail = e);
        }

        /// <summary>
        /// Internal implementation of rollback for a layout entity.
        /// </summary>
        /// <remarks>
        /// Returns the Id of the layout so we know what the DB-assigned value was.
        /// This is used by the Add operation so that the layout detail DB service 
        /// can use this to set its ParentId property.
        /// </remarks>
        internal override object GetDataForRollback()
        {
            return this.Id;
        }

        internal override void Rollback(object rollbackData)
        {
            this.Id = (int)rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            this.Id = NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues()
        {
            //
            // This method is a "helper" method used only to set a variety of internal member values.
            // It does not write a database record.
            //
            // The user-entered values for related properties need to be moved to a consistent place
            // for storage, comparison, etc.  We serialize them into current values.
            //

            ExecuteIfNotNull
            (
                // Change this for each related entity or collection:
                this.user,
                () => this.User = this.user
            );

            // Assigning the detail again also sets its ParentEntity back to this layout.
            ExecuteIfNotNull
            (
                // Change this for each related entity or collection:
                this.detail,
                () => this.Detail = this.detail
            );
        }

        internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
        {
            if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
            {
                return false;
            }

            if (readCache != null)
            {
                // The user is resolved from the shared cache keyed by name, instead of reading all
                // users for each layout as the User getter does.
                if (this.IsUserReadPending && ShouldReadWithUser(readOptions))
                {
                    this.User = readCache.SecurityUserByNameCache.Resolve(serviceStrategyFactory, this.UserName);
                }

                if (this.IsDetailReadPending && ShouldReadWithDetail(readOptions))
                {
                    // We must have a separate database query to get the detail, because the Read all operation
                    // does not attempt to retrieve it.
                }
            }

            return true;
        }

        internal override void SetOriginalValuesToNull()
        {
            this.OriginalValues = null;
        }

        // PROTECTED METHODS

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // We don't need to validate the related entities since they are anticipated to be persisted 
            // in a cascading fashion from this entity save and therefore they don't report
            // their dependency mappings to this entity as user input.

            // Name not null, empty, or too long
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "Name", MaximumNameLength, this.Name, results);
        }

        // INTERNAL STATIC METHODS

        internal static bool ShouldReadWithDetail(EntityReadOptions readOptions)
        {
            // Null read options mean that neither the detail nor the user is read along with the
            // layout.
            return readOptions != null &&
                readOptions.ShouldReadWith(typeof(SpreadsheetLayoutEntity), typeof(SpreadsheetLayoutDetailEntity), "Detail");
        }

        internal static bool ShouldReadWithUser(EntityReadOptions readOptions)
        {
            return readOptions != null &&
                readOptions.ShouldReadWith(typeof(SpreadsheetLayoutEntity), typeof(SecurityUserEntity), "User");
        }

    }
}
