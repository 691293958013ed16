using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// Alternate entity.
    /// </summary>
    [EntityCollectionType(typeof(AlternateEntityCollection))]
    public sealed class AlternateEntity : Entity, IEquatable<AlternateEntity>
    {
        #region Public Fields

        /// <summary>
        /// Maximum number of characters in <see cref="Name" /> 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = 50;

        /// <summary>
        /// Maximum number of characters in <see cref="Description" /> 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumDescriptionLength = 260;

        #endregion Public Fields

        #region Private Fields

        private UnitEntity unit;

        private AlternateStatusEntity alternateStatus;

        private AlternateValues originalValues;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AlternateEntity"/> class.
        /// </summary>
        public AlternateEntity()
            : this(new AlternateValues(), EntityState.AddPending)
        {
            // Each new alternate takes its Id from NextPseudoInt32Id, the same source
            // SetInvalidIdentity uses.
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlternateEntity"/> class with the specified name.
        /// </summary>
        /// <param name="name">The name for the new entity.</param>
        public AlternateEntity(string name)
            : this()
        {
            // Name is set through its setter, so the snapshot is taken here with the default name.
            // The new name therefore counts as a change from the original.
            Name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlternateEntity"/> class.
        /// </summary>
        /// <param name="values">The entity values.</param>
        /// <param name="entityState">The entity state.</param>
        /// <remarks>
        /// This internal constructor is exposed only for testing purposes.  Do not use.
        /// </remarks>
        internal AlternateEntity(AlternateValues values, EntityState entityState)
            : base(entityState)
        {
            // The caller's values object is used directly, not copied, so later changes to it show
            // through this entity.
            CurrentValues = values;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// ConnectionInfo object specific for SageEstimate context.
        /// </summary>
        public new EstimateConnectionInfo ConnectionInfo
        {
            get
            {
                // The cast throws InvalidCastException if the base connection was ever set to
                // another type. The internal setter accepts only EstimateConnectionInfo.
                return (EstimateConnectionInfo)base.ConnectionInfo;
            }

            internal set
            {
                base.ConnectionInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets the alternate name.
        /// </summary>
        /// <value>
        /// Alternate name or empty string (&quot;&quot;) if the alternate name is unspecified.
        /// </value>
        [Key]
        public string Name
        {
            get { return CurrentValues.Name; }
            // The first edit of any property takes the snapshot before the new value is stored.
            set { SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name); }
        }

        /// <summary>
        /// Gets or sets the alternate description.
        /// </summary>
        /// <value>
        /// Alternate description or empty string (&quot;&quot;) if the alternate description is unspecified.
        /// </value>
        public string Description
        {
            get { return CurrentValues.Description; }
            set { SetPropertyValue(nameof(Description), ref CurrentValues.Description, value, OriginalValues.Description); }
        }

        /// <summary>
        /// Gets or sets the alternate note.
        /// </summary>
        /// <value>
        /// Alternate note or empty string (&quot;&quot;) if the alternate note is unspecified.
        /// </value>
        public string Note
        {
            get { return CurrentValues.Note; }
            set { SetPropertyValue(nameof(Note), ref CurrentValues.Note, value, OriginalValues.Note); }
        }

        /// <summary>
        /// Gets or sets the alternate unit.
        /// </summary>
        /// <value>
        /// Alternate unit.
        /// </value>
        /// <remarks>
        /// If <see cref="UnitName"/> is non-empty, the setter for <see cref="Unit"/> overwrites <see cref="UnitName"/>;
        /// in future reads, only <see cref="Unit"/> remains. If <see cref="UnitName"/> is empty and the getter returns
        /// a cached lookup object, <see cref="UnitName"/> is assigned from <see cref="Unit"/>.
        /// </remarks>
        public UnitEntity Unit
        {
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "service used privately within property")]
            get
            {
                unit = CheckEntityDeleted(unit);
                if (IsUnitReadPending)
                {
                    var service = new UnitService(ConnectionInfo);
                    // The unit is read by name, and assigning it through the setter rewrites
                    // UnitName from the unit that was read.
                    Unit = service.ReadUnit(CurrentValues.UnitName);
                }

                return unit;
            }
            set
            {
                // Units are linked by name key, not by id. A deleted or delete-pending unit yields
                // whatever GetNameKey returns for it.
                SetPropertyValue(nameof(Unit), ref unit, value, ref CurrentValues.UnitName, () => OriginalValues.UnitName, UnitEntity.GetNameKey(value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether 
        /// <see cref="Unit"/> is readable but
        /// has not yet been read. 
        /// </summary>
        public bool IsUnitReadPending
        {
            // An empty UnitName means no unit and never triggers a read.
            get { return !string.IsNullOrEmpty(UnitName) && unit == null && IsLazyReadingEnabled; }
        }

        /// <summary>
        /// Gets or sets<see cref="AlternateStatus"/> for the alternate. 
        /// </summary>
        public AlternateStatusEntity AlternateStatus
        {
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "service used privately within property")]
            get
            {
                alternateStatus = CheckEntityDeleted(alternateStatus);
                if (IsAlternateStatusReadPending)
                {
                    var service = new AlternateService(ConnectionInfo) { ReadOptions = ReadOptions };
                    // AlternateStatusId is read through its property, so a cached status object's
                    // key is used rather than the raw stored id.
                    AlternateStatus = service.ReadAlternateStatusById(AlternateStatusId);
                }

                return alternateStatus;
            }
            set
            {
                SetPropertyValue(nameof(AlternateStatus), ref alternateStatus, value, ref CurrentValues.AlternateStatusId, () => OriginalValues.AlternateStatusId, AlternateStatusEntity.GetKey(value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether <see cref="AlternateStatus"/> is readable but
        /// has not yet been read. 
        /// </summary>
        public bool IsAlternateStatusReadPending
        {
            // A status id of zero means no status and never triggers a read.
            get { return AlternateStatusId != 0 && alternateStatus == null && IsLazyReadingEnabled; }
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
                // Alternates live only in estimate storage, while alternate statuses live in both
                // standard and estimate storage.
                return EntityDBTypes.Estimate;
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
        internal AlternateValues CurrentValues { get; private set; }

        /// <summary>
        /// Gets <see cref="CurrentValues"/> as it was after the last read or write.
        /// </summary>
        /// <value>
        /// The current property values for the entity and its direct related entities.
        /// </value>
        /// <remarks>
        /// This internal property is exposed only for testing purposes.  Do not use.
        /// </remarks>
        internal AlternateValues OriginalValues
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
                // With no snapshot, no setter has run since the last read or write, so the entity
                // reports unchanged without serializing.
                if (originalValues == null)
                {
                    return true;
                }

                // Linked objects may have new keys since they were assigned. Serializing first
                // copies those keys into CurrentValues so the comparison sees them.
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal string UnitName
        {
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "value checked for null in prior line")]
            get
            {
                // A cached unit object wins over the stored name, and its name key is copied into
                // CurrentValues.
                if (unit != null)
                {
                    CurrentValues.UnitName = UnitEntity.GetNameKey(unit);
                }

                return CurrentValues.UnitName;
            }

            // A null is stored as an empty string, meaning no unit.
            set { CurrentValues.UnitName = value ?? string.Empty; }
        }

        internal int AlternateStatusId
        {
            get
            {
                if (alternateStatus != null)
                {
                    CurrentValues.AlternateStatusId = AlternateStatusEntity.GetKey(alternateStatus);
                }

                return CurrentValues.AlternateStatusId;
            }

            set { CurrentValues.AlternateStatusId = value; }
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
        /// All data in memory is removed on <see cref="EstimateServiceBase.Reset"/> via change in data state.  The object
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
        public bool Equals(AlternateEntity other)
        {
            if (other == null)
            {
                return false;
            }

            // Apart from the same instance, equality needs a compatible connection and the same
            // positive Id. An entity with Id <= 0 equals only itself.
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
            AlternateEntity entity = obj as AlternateEntity;

            return (entity != null) && Equals(entity);
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses only Id, which matches Equals. Id must not change while the entity is
            // a key in a hashed collection, yet Rollback and SetInvalidIdentity both change it.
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

        internal static int GetKey(AlternateEntity entity)
        {
            // Null, deleted and delete-pending alternates all map to 0, the same key as "no
            // alternate".
            if (entity != null && !entity.IsEntityStateDeletedOrDeletePending)
            {
                return entity.Id;
            }

            return 0;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            visitor.VisitEntity(unit, e => Unit = e);
            visitor.VisitEntity(alternateStatus, e => AlternateStatus = e);
        }

        internal override object GetDataForRollback()
        {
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
            // Reassigning each cached object through its setter writes its current key into
            // CurrentValues.
            ExecuteIfNotNull(unit, () => Unit = unit);
            ExecuteIfNotNull(alternateStatus, () => AlternateStatus = alternateStatus);
        }

        internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
        {
            // If the base read declines, no related entities are read here.
            if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
            {
                return false;
            }

            // The objects cached before the eager reads are passed, with the new ones, to the
            // overload that reads their related entities.
            var previousUnit = unit;
            var previousAlternateStatus = alternateStatus;

            // With no read cache, the eager reads are skipped, but the related-entity reads below
            // still run.
            if (readCache != null)
            {
                if (IsUnitReadPending && ShouldReadWithUnit(readOptions))
                {
                    // The unit is resolved by name through the shared read cache, and only when
                    // the read options ask for units.
                    Unit = readCache.UnitByNameCache.Resolve(serviceStrategyFactory, UnitName);
                }

                if (IsAlternateStatusReadPending && ShouldReadWithAlternateStatus(readOptions))
                {
                    AlternateStatus = readCache.AlternateStatusCache.Resolve(serviceStrategyFactory, AlternateStatusId);
                }
            }

            ReadRelatedEntities(serviceStrategyFactory, visitedEntities, previousUnit, unit, readCaches);
            ReadRelatedEntities(serviceStrategyFactory, visitedEntities, previousAlternateStatus, alternateStatus, readCaches);

            return true;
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
            // Name must be non-empty and at most 50 characters. Description is only
            // length-checked, at most 260 characters, and may be empty.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(Name), MaximumNameLength, Name, results);
            StringValidator.TryValidatePropertyLength(propertyName, nameof(Description), MaximumDescriptionLength, Description, results);
        }

        #endregion Protected Methods

        #region Static Methods

        internal static bool ShouldReadWithAlternateStatus(EntityReadOptions readOptions)
        {
            return (readOptions != null) && readOptions.ShouldReadWith(typeof(AlternateEntity), typeof(AlternateStatusEntity), nameof(AlternateStatus));
        }

        internal static bool ShouldReadWithUnit(EntityReadOptions readOptions)
        {
            return (readOptions != null) && readOptions.ShouldReadWith(typeof(AlternateEntity), typeof(UnitEntity), nameof(Unit));
        }

        #endregion Static Methods
    }
}
