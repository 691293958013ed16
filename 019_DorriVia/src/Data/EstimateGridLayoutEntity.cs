using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// Entity for a saved grid layout in Estimate DB
    /// </summary>
    [EntityCollectionType(typeof(EstimateGridLayoutEntityCollection))]
    internal sealed class EstimateGridLayoutEntity : Entity, IEquatable<EstimateGridLayoutEntity>
    {
        #region Fields

        private EstimateGridLayoutValues currentValues;
        private EstimateGridLayoutValues originalValues;
        private SecurityUserEntity user;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new <see cref="EstimateGridLayoutEntity"/> instance
        /// </summary>
        internal EstimateGridLayoutEntity() : this(new EstimateGridLayoutValues(), EntityState.AddPending)
        {
            // A new layout gets a pseudo id until it is written; Equals treats ids of zero or
            // below as never equal to another instance.
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Creates a new <see cref="EstimateGridLayoutEntity"/> instance
        /// </summary>
        /// <param name="name">the layout name</param>
        internal EstimateGridLayoutEntity(string name) : this()
        {
            // Goes through the Name setter so the change is tracked against the original values.
            Name = name;
        }

        /// <summary>
        /// Creates a new <see cref="EstimateGridLayoutEntity"/> instance
        /// </summary>
        /// <param name="values">the backing <see cref="EstimateGridLayoutValues"/></param>
        /// <param name="entityState">the starting <see cref="EntityState"/></param>
        internal EstimateGridLayoutEntity(EstimateGridLayoutValues values, EntityState entityState)
            : base(entityState)
        {
            // Routed through the private setter so the stored user name is upper-cased on the way
            // in.
            CurrentValues = values;
        }
        #endregion

        /// <summary>
        /// Gets or sets the parent connection info
        /// </summary>
        public new EstimateDBConnectionInfo ConnectionInfo
        {
            get { return (EstimateDBConnectionInfo) base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }
        /// <summary>
        /// Gets the name for the layout (part of primary key)
        /// </summary>
        [Key]
        public string Name
        {
            get
            {
                return CurrentValues.Name;
            }
            internal set
            {
                SetPropertyValue("Name", ref CurrentValues.Name, value, OriginalValues.Name);
            }
        }

        /// <summary>
        /// Gets the description for the layout
        /// </summary>
        public string Description
        {
            get
            {
                return CurrentValues.Description;
            }
            internal set
            {
                SetPropertyValue("Description", ref CurrentValues.Description, value, OriginalValues.Description);
            }
        }

        /// <summary>
        /// Gets the layout contents
        /// </summary>
        public string Contents
        {
            get
            {
                return CurrentValues.Contents;
            }
            internal set
            {
                SetPropertyValue("Contents", ref CurrentValues.Contents, value, OriginalValues.Contents);
            }
        }

        /// <summary>
        /// Gets the saving <see cref="SecurityUserEntity"/>
        /// </summary>
        [Key]
        public SecurityUserEntity User
        {
            get
            {
                // Drops a cached user that has since been deleted, which can make a lazy read
                // pending again.
                user = CheckEntityDeleted(user);
                // Lazy path: reads every security user and matches by name ignoring case; a user
                // name with no match leaves the user null.
                if (IsUserReadPending)
                {
                    SecurityService securityService = new SecurityService(ConnectionInfo);
                    SecurityUserEntityCollection users = securityService.ReadUsers();
                    // Assigns through the setter so the name key and change tracking stay in step
                    // with the resolved user.
                    User = users.FirstOrDefault(u => String.Compare(u.Name, CurrentValues.UserName, StringComparison.OrdinalIgnoreCase) == 0);
                }
                return user;
            }
            set
            {
                // Keeps the user entity and the stored user name key together; names are compared
                // ignoring case, so a change only in letter case is not a change.
                SetPropertyValue("User", ref user, value, ref CurrentValues.UserName, () => OriginalValues.UserName, SecurityUserEntity.GetNameKey(value), StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Gets whether or not a read if pending for the User
        /// </summary>
        public bool IsUserReadPending
        {
            get
            {
                // Pending only when a name is stored, no user is loaded yet and lazy reading is
                // on; an empty name never triggers a read.
                return !string.IsNullOrEmpty(UserName) && user == null && IsLazyReadingEnabled;
            }
        }

        #region Internal

        /// <summary>
        /// Gets or sets the current <see cref="EstimateGridLayoutValues"/>
        /// </summary>
        internal EstimateGridLayoutValues CurrentValues
        {
            get { return currentValues; }
            private set
            {
                if (value != null)
                {
                    // User names are held upper-cased, and null becomes empty, so comparisons and
                    // lookups by name see one form.
                    value.UserName = (value.UserName ?? string.Empty).ToUpperInvariant();
                }
                currentValues = value;
            }
        }
        /// <summary>
        /// Gets the original <see cref="EstimateGridLayoutValues"/>
        /// </summary>
        internal EstimateGridLayoutValues OriginalValues
        {
            get
            {
                // The original snapshot is taken on first access, so edits made before anything
                // touches OriginalValues become part of the baseline.
                if (originalValues == null)
                {
                    OriginalValues = CurrentValues.ShallowCopy();
                }
                return originalValues;
            }
            private set { originalValues = value; }
        }
        /// <summary>
        /// Gets whether or not the current and original values are equal
        /// </summary>
        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                bool areEqual = true;
                // With no snapshot yet nothing can have been tracked, so the entity counts as
                // unchanged.
                if (originalValues != null)
                {
                    // Only check equality for the important properties
                    SerializeToCurrentValues();
                    areEqual = CurrentValues.ValuesEqual(OriginalValues);
                }
                return areEqual;
            }
        }
        /// <summary>
        /// Gets or sets the id
        /// </summary>
        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }
        internal override EntityDBTypes EntityDBTypes => EntityDBTypes.EstimateDB;
        /// <summary>
        /// Gets the user name
        /// </summary>
        internal string UserName
        {
            get
            {
                if (user != null)
                {
                    // Refreshes the stored name from the loaded user so the key follows a
                    // reassigned user.
                    CurrentValues.UserName = SecurityUserEntity.GetNameKey(user);
                }
                return CurrentValues.UserName;
            }
            set { CurrentValues.UserName = value; }
        }
        #endregion
        #region Protected

        /// <summary>
        /// Gets whether or not the entity has been written (added or updated) at least once since retrieved from the database or created
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten => EntityState != EntityState.Unchanged;

        #endregion
        #region Public Methods

        /// <summary>
        /// Marks the entity deleted to be deleted when the <see cref="Estimating.Data.EntityCollection{TEntity}"/> is written
        /// </summary>
        public override void Delete()
        {
            SetDeletePending();
        }
        #endregion
        #region IEquatable<EstimateGridLayoutEntity> Members

        /// <summary>
        /// Checks whether or not this and the given <see cref="EstimateGridLayoutEntity"/> are equal
        /// </summary>
        /// <param name="other">the other instance to compare</param>
        /// <returns><c>true</c> if the this instance and the given are equal, otherwise <c>false</c></returns>
        public bool Equals(EstimateGridLayoutEntity other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }

            // Ids of zero or below are not yet saved, so two distinct unsaved layouts never
            // compare equal even with matching ids.
            return IsCompatibleConnectionInfo(other.ConnectionInfo) && this.Id == other.Id && this.Id > 0;
        }
        #endregion

        /// <summary>
        /// Determines whether the current <see cref="T:System.Object"/> is equal to the specified <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            EstimateGridLayoutEntity item = obj as EstimateGridLayoutEntity;
            return item != null && Equals(item);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes only the id, so the hash changes when a pseudo id is replaced and the entity
            // must not sit in a hash set across a write.
            return ComputeHashCode(this.Id);
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            return $"<{GetType().Name}> User='{CurrentValues.UserName}', Name='{Name}'";
        }
        #region Private

        internal static int GetKey(EstimateGridLayoutEntity entity)
        {
            // Deleted or delete-pending entities map to key 0 so they drop out of key lookups.
            return (entity != null && !entity.IsEntityStateDeletedOrDeletePending) ? entity.Id : 0;
        }
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            visitor.VisitEntity(user, e => User = e);
        }

        internal override object GetDataForRollback()
        {
            return Id;
        }

        internal override void Rollback(object rollbackData)
        {
            // Restores the id captured before a failed write, undoing any id assigned during it.
            Id = (int) rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            Id = NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues()
        {
            // Reassigning the loaded user re-runs the setter so the user name key in the current
            // values is current.
            Entity.ExecuteIfNotNull(user, () => User = user);
        }

        internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
        {
            if (base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
            {
                if (readCache != null)
                {
                    // Only resolves through the read cache when the read options ask for the user;
                    // otherwise it stays lazy.
                    if (IsUserReadPending && ShouldReadWithUser(readOptions))
                    {
                        User = readCache.SecurityUserByNameCache.Resolve(serviceStrategyFactory, UserName);
                    }
                }
                return true;
            }
            return false;
        }

        internal override void SetOriginalValuesToNull()
        {
            OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Name must be non-null, non-empty and at most 128 characters.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "Name", MaximumNameLength, Name, results);
        }
        #endregion
        #region Statics

        public const string DefaultName = "Default";
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumNameLength = 128;

        /// <summary>
        /// Checks if the given <paramref name="readOptions"/> indicates the <see cref="EstimateGridLayoutEntity"/> should read it's related
        /// <see cref="SecurityUserEntity"/> with itself
        /// </summary>
        /// <param name="readOptions">the <see cref="EntityReadOptions"/></param>
        /// <returns><c>true</c> if the given <paramref name="readOptions"/> indicate the Security User should be read, otherwise <c>false</c></returns>
        internal static bool ShouldReadWithUser(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(EstimateGridLayoutEntity), typeof(SecurityUserEntity), "User");
        }
        #endregion
    }

    /// <summary>
    /// Collection of <see cref="EstimateGridLayoutEntity"/> instances
    /// </summary>
    [EntityCollectionType(typeof(EstimateGridLayoutEntity))]
    internal sealed class EstimateGridLayoutEntityCollection : EntityCollection<EstimateGridLayoutEntity>
    {
    }
}
