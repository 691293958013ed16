using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents rate table details.
    /// </summary>
    [EntityCollectionType(typeof(RateTableDetailEntityCollection))]
    public sealed class RateTableDetailEntity : Entity, IEquatable<RateTableDetailEntity>
    {
        #region Construction and cleanup

        /// <summary>
        /// <para>
        /// Initializes a new instance of the <see cref="RateTableDetailEntity"/> class.
        /// </para>
        /// </summary>
        public RateTableDetailEntity()
            : this(new RateTableDetailValues(), EntityState.AddPending)
        {
            // As with a column heading, a new detail starts with a pseudo Id and stays unwritten
            // until saved.
            this.Id = NextPseudoInt32Id;
        }

        // entity reader constructor
        internal RateTableDetailEntity(RateTableDetailValues values, EntityState entityState)
            : base(entityState)
        {
            // Reader path: stored values keep their Id, and the state comes from the reader.
            this.CurrentValues = values;
        }

        #endregion // Construction and cleanup

        #region Properties

        internal static bool ShouldReadWithCrewResource(EntityReadOptions readOptions)
        {
            // Null read options disable eager reads of the crew resource. The CrewResource getter
            // can still read lazily.
            return readOptions == null
                 ? false
                 : readOptions.ShouldReadWith(typeof(RateTableDetailEntity),
                                              typeof(CrewResourceEntity),
                                              "CrewResource");
        }

        internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
        {
            return readOptions == null
                 ? false
                 : readOptions.ShouldReadWith(typeof(RateTableDetailEntity),
                                              typeof(RateTableEntity),
                                              "ParentEntity");
        }

        internal static bool ShouldReadWithUnit(EntityReadOptions readOptions)
        {
            return readOptions == null
                 ? false
                 : readOptions.ShouldReadWith(typeof(RateTableDetailEntity),
                                              typeof(UnitEntity),
                                              "Unit");
        }

        /// <summary>
        /// Gets or internally sets the <see cref="RateTableEntity"/> to which this <see cref="RateTableDetailEntity"/> object
        /// belongs.
        /// </summary>
        /// <value>
        /// The rate table to which this rate table detail belongs.
        /// </value>
        public RateTableEntity ParentEntity
        {
            get
            {
                return this.parentEntity;
            }
            internal set
            {
                // old_id must be read before parentEntity is replaced, because the ParentId getter
                // takes its key from the current ParentEntity.
                int old_id = this.ParentId;
                int new_id = RateTableEntity.GetKey(value);
                this.ParentId = new_id;

                bool id_changed = (new_id != old_id);

                // Assigned after ParentId, so the id comparison above sees the earlier table. From
                // here on the ParentId getter derives the id from this object.
                this.parentEntity = value;

                // KLUDGE: because SetPropertyValue() cannot handle set of an entity reference and its indirect id

                if (id_changed)                              // mark entity modified if it's saved
                {
                    // Only an Unchanged detail moves to Modified; add-pending, modified or
                    // delete-pending states stay as they are. Setting the same table, or another
                    // with the same key, changes no state.
                    if (this.EntityStateNoUpdate == EntityState.Unchanged)
                    {
                        this.EntityState = EntityState.Modified;
                    }
                }
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets the benefit number of the rate table detail.
        /// </para>
        /// <para>
        /// This value must not be negative.
        /// </para>
        /// </summary>
        /// <value>
        /// The benefit number of the rate table detail.
        /// </value>
        public int BenefitNumber
        {
            get
            {
                return this.CurrentValues.BenefitNumber;
            }
            set
            {
                this.SetPropertyValue(
                    "BenefitNumber",
                    ref this.CurrentValues.BenefitNumber,
                    value,
                    this.OriginalValues.BenefitNumber);
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets the unit of measure with which this rate table detail is associated. The value of the property is required to be
        /// <b>non-null</b> at save time.
        /// </para>
        /// </summary>
        /// <value>
        /// The unit of measure with which this rate table detail is associated.
        /// </value>
        public UnitEntity Unit
        {
            get
            {
                // The cached unit goes through CheckEntityDeleted before the pending check, so its
                // result decides whether a read by name follows.
                this.unit = Entity.CheckEntityDeleted(this.unit);

                if (this.IsUnitReadPending)
                {
                    UnitService service = new UnitService(ConnectionInfo);
                    // Read by UnitName. The setter then writes the unit's name key back into
                    // CurrentValues.
                    this.Unit = service.ReadUnit(this.CurrentValues.UnitName);
                }

                return this.unit;
            }
            set
            {
                this.SetPropertyValue(
                    "Unit",
                    ref this.unit,
                    value,
                    ref this.CurrentValues.UnitName,
                    () => this.OriginalValues.UnitName,
                    UnitEntity.GetNameKey(value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the value of the <see cref="Unit"/> property is eligible for reading.
        /// </summary>
        /// <value>
        /// <b>true</b> if the value of the <see cref="Unit"/> property is eligible for reading; otherwise,
        /// <b>false</b>.
        /// </value>
        /// <remarks>
        /// This property is <b>true</b> when <see cref="UnitName"/> is not <b>null</b> or empty, no
        /// cached <see cref="UnitEntity"/> object is associated with this <see cref="RateTableDetailEntity"/> object, <b>and</b> the client has
        /// enabled lazy loading (which it does by default, using APIs such as <see cref="IEntity.EnableLazyLoading"/>). When this
        /// property is <b>true</b>, accessing the value of the mapped property causes the SDK service to attempt to
        /// read the appropriate object.
        /// </remarks>
        public bool IsUnitReadPending
        {
            get
            {
                // An empty UnitName means no unit is linked. The UnitName setter turns null into
                // empty, so clearing the name also stops lazy reads.
                return !String.IsNullOrEmpty(this.UnitName) &&
                       this.unit == null &&
                       base.IsLazyReadingEnabled;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="CrewResourceEntity"/> with which this <see cref="RateTableDetailEntity"/> object
        /// is associated. The value of the property is required to be <b>non-null</b> at save time.
        /// </summary>
        /// <value>
        /// The crew resource with which this rate table detail is associated.
        /// </value>
        public CrewResourceEntity CrewResource
        {
            get
            {
                this.crewResource = Entity.CheckEntityDeleted(this.crewResource);

                if (this.IsCrewResourceReadPending)
                {
                    CrewService service = new CrewService(ConnectionInfo);
                    // The service gets this entity's read options, so the crew resource read can
                    // carry the related reads they request.
                    service.ReadOptions = ReadOptions;

                    // Crew resources are looked up by name; CurrentValues.Name holds that key.
                    this.CrewResource = service.ReadCrewResource(this.CurrentValues.Name);
                }

                return this.crewResource;
            }
            set
            {
                this.SetPropertyValue(
                    "CrewResource",
                    ref this.crewResource,
                    value,
                    ref this.CurrentValues.Name,
                    () => this.OriginalValues.Name,
                    CrewResourceEntity.GetNameKey(value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the value of the <see cref="CrewResource"/> property is eligible for reading.
        /// </summary>
        /// <value>
        /// <b>true</b> if the value of the <see cref="CrewResource"/> property is eligible for reading; otherwise,
        /// <b>false</b>.
        /// </value>
        /// <remarks>
        /// This property is <b>true</b> when <see cref="CrewResourceName"/> is not <b>null</b> or empty, no
        /// cached <see cref="CrewResourceEntity"/> object is associated with this <see cref="RateTableDetailEntity"/> object, <b>and</b> the client has
        /// enabled lazy loading (which it does by default, using APIs such as <see cref="IEntity.EnableLazyLoading"/>). When this
        /// property is <b>true</b>, accessing the value of the mapped property causes the SDK service to attempt to
        /// read the appropriate object.
        /// </remarks>
        public bool IsCrewResourceReadPending
        {
            get
            {
                return !String.IsNullOrEmpty(this.CrewResourceName) &&
                       this.crewResource == null &&
                       base.IsLazyReadingEnabled;
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets the rate amount.
        /// </para>
        /// </summary>
        /// <value>
        /// The rate amount.
        /// </value>
        public double Rate
        {
            get
            {
                return this.CurrentValues.Rate;
            }
            set
            {
                this.SetPropertyValue(
                    "Rate",
                    ref this.CurrentValues.Rate,
                    value,
                    this.OriginalValues.Rate);
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets the benefit percentage.
        /// </para>
        /// </summary>
        /// <value>
        /// The benefit percentage.
        /// </value>
        public double BenefitPercentage
        {
            get
            {
                return this.CurrentValues.BenefitPercentage;
            }
            set
            {
                this.SetPropertyValue(
                    "BenefitPercentage",
                    ref this.CurrentValues.BenefitPercentage,
                    value,
                    this.OriginalValues.BenefitPercentage);
            }
        }

        #endregion // Properties

        internal string CrewResourceName
        {
            // A loaded crew resource wins over the stored name, so a changed key on that object is
            // picked up here.
            get
            {
                // read possible existing object to extract key

                if (this.crewResource != null)
                    this.CurrentValues.Name = CrewResourceEntity.GetNameKey(this.crewResource);

                // return value

                return this.CurrentValues.Name;
            }
            set
            {
                // Null is stored as empty, so IsCrewResourceReadPending and validation see a
                // single "no crew resource" value.
                this.CurrentValues.Name = value ?? String.Empty;
            }
        }

        internal string UnitName
        {
            // A loaded unit wins over the stored name, so its current key is picked up here.
            get
            {
                // read possible existing object to extract key

                if (this.unit != null)
                    this.CurrentValues.UnitName = UnitEntity.GetNameKey(this.unit);

                // return value

                return this.CurrentValues.UnitName;
            }
            set
            {
                // Null is stored as empty, matching the IsNullOrEmpty checks in IsUnitReadPending
                // and validation.
                this.CurrentValues.UnitName = value ?? String.Empty;
            }
        }

        #region Private and internal properties, methods, and fields

        internal override EntityDBTypes EntityDBTypes => EntityDBTypes.StandardDBAndEstimate;

        internal RateTableDetailValues CurrentValues { get; private set; }

        internal RateTableDetailValues OriginalValues
        {
            get
            {
                // Same snapshot rule as the column heading: the first access, made from a setter's
                // argument, copies the values from before the first change.
                if (this.originalValues == null)
                    this.OriginalValues = this.CurrentValues.ShallowCopy();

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
                if (this.originalValues == null)
                    return true;

                // Copy the parent id and the unit and crew resource name keys into CurrentValues
                // before comparing.
                this.SerializeToCurrentValues();
                return this.CurrentValues.ValuesEqual(this.OriginalValues);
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

        internal int ParentId
        {
            // A held parent table overrides the stored RateTableId, so the id follows the table's
            // key.
            get
            {
                // KLUDGE: because SetPropertyValue() cannot properly handle pending object + indirect id

                if (this.ParentEntity != null)
                    this.CurrentValues.RateTableId = RateTableEntity.GetKey(this.ParentEntity);

                return this.CurrentValues.RateTableId;
            }
            set
            {
                // Setting the id alone leaves parentEntity as it is. While a parent is held, the
                // next read of ParentId overwrites this value from it.
                this.CurrentValues.RateTableId = value;
            }
        }

        #endregion // Private and internal properties, methods, and fields

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get
            {
                // Pseudo Ids and 0 count as unwritten.
                return this.Id > 0;
            }
        }

        #region Public methods

        /// <summary>
        /// <para>
        /// Marks this <see cref="RateTableDetailEntity"/> object for deletion from its associated database. When
        /// a tracking service (such as <see cref="RatesService"/>) is later instructed to save its aggregated entity objects
        /// to the database (such as <see cref="RatesService.SaveEntities()"/>), the object will be deleted.
        /// </para>
        /// </summary>
        public override void Delete()
        {
            this.SetDeletePending();
        }


        /// <summary>
        /// <para>
        /// Determines if the specified <see cref="RateTableDetailEntity"/> object is equal to the current object.
        /// This method uses database connection information and an <b>Id</b> value to determine if the objects are referencing the
        /// same database and the same underlying table record.
        /// </para>
        /// </summary>
        /// <param name="other">The <see cref="RateTableDetailEntity"/> to compare with this object.</param>
        /// <returns>
        /// <b>true</b> if the passed-in object is equal to this object according to the criteria mentioned above;
        /// otherwise, <b>false</b>.
        /// </returns>
        public bool Equals(RateTableDetailEntity other)
        {
            if (other == null)
                return false;

            if (object.ReferenceEquals(this, other))
                return true;

            // Id > 0 means two unsaved details never compare equal unless they are the same
            // object.
            return this.IsCompatibleConnectionInfo(other.ConnectionInfo) &&
                   this.Id == other.Id &&
                   this.Id > 0;
        }

        /// <summary>
        /// <para>
        /// Determines if the specified object is equal to the current object. The method overrides
        /// <see cref="object.Equals(object)" />; see also <see cref="IsCompatibleConnectionInfo"/> and
        /// <see cref="Id"/>.
        /// </para>
        /// </summary>
        /// <param name="obj">The <see cref="RateTableDetailEntity"/> to compare with this object.</param>
        /// <returns>
        /// <b>true</b> if the passed-in object is equal to this object; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            RateTableDetailEntity other = obj as RateTableDetailEntity;
            return other != null && this.Equals(other);
        }

        /// <summary>
        /// <para>
        /// Generates a hash code for the current object. The method overrides <see cref="object.GetHashCode()" />; see
        /// also <see cref="Id"/>.
        /// </para>
        /// </summary>
        /// <returns>
        /// The new hash code for the current <see cref="RateTableDetailEntity"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash follows Id, which can change through SetInvalidIdentity and Rollback.
            return this.ComputeHashCode(this.Id);
        }

        /// <summary>
        /// <para>
        /// Returns a string representation of the current object. The method overrides <see cref="object.ToString()" />.
        /// </para>
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents the current <see cref="RateTableDetailEntity"/>.
        /// </returns>
        public override string ToString()
        {
            // CrewResourceName is used instead of CrewResource, so ToString never triggers a lazy
            // read.
            return "<" + this.GetType().Name + "> CrewResource.Name='" + this.CrewResourceName + "', BenefitNumber=" + this.BenefitNumber.ToString(CultureInfo.CurrentCulture);
        }

        #endregion // Public methods

        #region Internal and private methods

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // Each callback goes through the property setter. A replaced object therefore
            // refreshes its key in CurrentValues, and a replaced parent can mark the detail
            // Modified.
            visitor.VisitEntity(this.parentEntity, (e) => this.ParentEntity = e);
            visitor.VisitEntity(this.unit, (e) => this.Unit = e);
            visitor.VisitEntity(this.crewResource, (e) => this.CrewResource = e);
        }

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
            // ParentId goes first. The unit and crew resource are then assigned to themselves
            // through their setters, so their current name keys land in CurrentValues.
            this.CurrentValues.RateTableId = this.ParentId;

            // ExecuteIfNotNull skips a missing object, so a name with nothing loaded is kept as
            // stored.
            Entity.ExecuteIfNotNull(this.unit, () => this.Unit = this.unit);
            Entity.ExecuteIfNotNull(this.crewResource, () => this.CrewResource = this.crewResource);
        }

        internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory,
                                          ISet<Entity> visitedEntities,
                                          EntityReadOptions readOptions,
                                          IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches,
                                          out EntityReadCacheSet readCache)
        {
            bool base_read_related = base.ReadRelatedEntities(serviceStrategyFactory,
                                                              visitedEntities,
                                                              readOptions,
                                                              readCaches,
                                                              out readCache);

            if (!base_read_related)
                return false;

            // Keep the crew resource held before resolving, so the overload receives both the
            // earlier and the current reference. Only the crew resource is passed on for further
            // reading, not the unit or the parent.
            CrewResourceEntity crew_resource_save = this.crewResource;

            if (readCache != null)
            {
                // Each link is resolved from the read cache only when it is still pending and the
                // read options request it. The parent table is not resolved here.
                if (this.IsUnitReadPending &&
                    ShouldReadWithUnit(readOptions))
                {
                    this.Unit = readCache.UnitByNameCache.Resolve(serviceStrategyFactory, UnitName);
                }

                if (this.IsCrewResourceReadPending &&
                    ShouldReadWithCrewResource(readOptions))
                {
                    this.CrewResource = readCache.CrewResourceByNameCache.Resolve(serviceStrategyFactory, CrewResourceName);
                }
            }

            this.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, crew_resource_save, this.crewResource, readCaches);

            return true;
        }

        internal override void SetOriginalValuesToNull()
        {
            this.OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // The parent is checked through both the held object and ParentId.
            ValueValidator.TryValidatePropertyParentEntity(propertyName, "ParentEntity", this.ParentEntity, this.ParentId, results);

            // Unit and CrewResource are checked by their name keys, not the objects. A detail
            // whose names are set but whose objects are not yet read still passes.
            ValueValidator.TryValidatePropertyMustBeTrue(propertyName, "Unit", (!String.IsNullOrEmpty(this.UnitName)), () => ValidationStrings.InvalidNull, results);
            ValueValidator.TryValidatePropertyMustBeTrue(propertyName, "CrewResource", (!String.IsNullOrEmpty(this.CrewResourceName)), () => ValidationStrings.InvalidNull, results);
            // BenefitNumber may be 0 here, unlike a column heading, whose minimum is 1; -1 fails.
            ValueValidator.TryValidatePropertyInRange(propertyName, "BenefitNumber", 0, Int32.MaxValue, this.BenefitNumber, results);
        }

        #endregion // Internal and private methods

        private UnitEntity unit;
        private CrewResourceEntity crewResource;
        private RateTableEntity parentEntity;
        private RateTableDetailValues originalValues;
    }
}
