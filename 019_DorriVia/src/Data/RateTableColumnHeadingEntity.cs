using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents column headings for rate tables.
    /// </summary>
    [EntityCollectionType(typeof(RateTableColumnHeadingEntityCollection))]
    public sealed class RateTableColumnHeadingEntity : Entity, IEquatable<RateTableColumnHeadingEntity>
    {
        #region Construction and cleanup
        /// <summary>
        /// Initializes a new instance of the <see cref="RateTableColumnHeadingEntity"/> class.
        /// </summary>
        public RateTableColumnHeadingEntity()
            : this(new EntityValues.RateTableColumnHeadingValues(), EntityState.AddPending)
        {
            // Every new heading starts with a pseudo Id. HasBeenWritten is then false, and Equals
            // matches the heading only by reference until a save gives it a positive Id.
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RateTableColumnHeadingEntity"/> class.
        /// </summary>
        /// <param name="heading">A unique benefit category to be used as the heading for the column.</param>
        public RateTableColumnHeadingEntity(string heading)
            : this()
        {
            // Chaining to the default constructor assigns the pseudo Id first. The heading then
            // goes through the tracked setter rather than straight into CurrentValues.
            this.Heading = heading;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RateTableColumnHeadingEntity"/> class.
        /// </summary>
        /// <param name="heading">A unique benefit category to be used as the heading for the column.</param>
        /// <param name="benefitNumber">A unique, arbitrary order-of-display; must not be <b>0</b> or negative.</param>
        public RateTableColumnHeadingEntity(string heading, int benefitNumber)
            : this()
        {
            this.Heading = heading;
            // Neither value is checked here. An empty heading or a BenefitNumber below 1 is
            // reported only by TryValidateProperty.
            this.BenefitNumber = benefitNumber;
        }

        // entity reader constructor
        internal RateTableColumnHeadingEntity(EntityValues.RateTableColumnHeadingValues values, EntityState entityState)
            : base(entityState)
        {
            // Reader path: the values already carry their stored Id, so no pseudo Id is assigned.
            // The entity keeps whatever state the reader passes in.
            this.CurrentValues = values;
        }

        #endregion // Construction and cleanup

        #region Properties

        internal static bool ShouldReadWithRateTable(EntityReadOptions readOptions)
        {
            // With no read options the table is never fetched eagerly. Lazy reading through the
            // RateTable getter still applies.
            return readOptions == null
                 ? false
                 : readOptions.ShouldReadWith(typeof(RateTableColumnHeadingEntity),
                                              typeof(RateTableEntity),
                                              "RateTable");
        }

        /// <summary>
        /// <para>
        /// Gets or internally sets the rate table to which this <see cref="RateTableColumnHeadingEntity"/> object
        /// belongs.
        /// </para>
        /// </summary>
        /// <value>
        /// The rate table to which this <see cref="RateTableColumnHeadingEntity"/> object belongs.
        /// </value>
        public RateTableEntity RateTable
        {
            get
            {
                // The cached table goes through CheckEntityDeleted before the pending check, so
                // whatever it returns decides whether a fresh read follows.
                this.rateTable = Entity.CheckEntityDeleted(this.rateTable);

                if (this.IsRateTableReadPending)
                {
                    CrewService service = new CrewService(ConnectionInfo);
                    service.ReadOptions = ReadOptions;

                    // Assigned through the setter, not the field, so the table's key is copied
                    // into CurrentValues.RateTableId along with the object.
                    this.RateTable = service.ReadRateTableById(this.CurrentValues.RateTableId);
                }

                return this.rateTable;
            }
            internal set
            {
                this.SetPropertyValue(
                    "RateTable",
                    ref this.rateTable,
                    value,
                    ref this.CurrentValues.RateTableId,
                    () => this.OriginalValues.RateTableId,
                    RateTableEntity.GetKey(value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the value of the <see cref="RateTable"/> property is eligible for reading.
        /// </summary>
        /// <value>
        /// <b>true</b> if the value of the <see cref="RateTable"/> property is eligible for reading; otherwise,
        /// <b>false</b>.
        /// </value>
        /// <remarks>
        /// This property is <b>true</b> when <see cref="RateTableId"/> is not <b>0</b>, no cached
        /// <see cref="RateTableEntity"/> object is associated with
        /// this <see cref="RateTableColumnHeadingEntity"/> object, <b>and</b> the client has enabled lazy loading (which
        /// it does by default, using APIs such as <see cref="IEntity.EnableLazyLoading"/>). When this
        /// property is <b>true</b>, accessing the value of the mapped property causes the SDK service to attempt to
        /// read the appropriate object.
        /// </remarks>
        public bool IsRateTableReadPending
        {
            get
            {
                // A RateTableId of 0 means no table is linked, so nothing is read.
                return this.RateTableId != 0 && this.rateTable == null && base.IsLazyReadingEnabled;
            }
        }

        /// <summary>
        /// Gets or sets the display position of the rate table column heading. This is the secondary key when
        /// sorting by rate table and display position.
        /// </summary>
        /// <value>
        /// The display position of the rate table column heading.
        /// </value>
        public int DisplayPosition
        {
            get
            {
                return this.CurrentValues.DisplayPosition;
            }
            set
            {
                this.SetPropertyValue(
                    "DisplayPosition",
                    ref this.CurrentValues.DisplayPosition,
                    value,
                    this.OriginalValues.DisplayPosition);
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets the rate table's unique column heading.
        /// </para>
        /// </summary>
        /// <value>
        /// The rate table's unique column heading.
        /// </value>
        public string Heading
        {
            get
            {
                return this.CurrentValues.Heading;
            }
            set
            {
                this.SetPropertyValue(
                    "Heading",
                    ref this.CurrentValues.Heading,
                    value,
                    this.OriginalValues.Heading);
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets the arbitrary order-of-display for the column heading.
        /// </para>
        /// <para>
        /// This value must be positive.
        /// </para>
        /// </summary>
        /// <value>
        /// The arbitrary order-of-display for the column heading.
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
        /// Gets or sets a value indicating whether the amount associated with the column heading is a percentage.
        /// </para>
        /// </summary>
        /// <value>
        /// <b>true</b> if the amount associated with the column heading is a percentage; otherwise, <b>false</b>.
        /// </value>
        public bool IsPercent
        {
            get
            {
                return this.CurrentValues.IsPercent;
            }
            set
            {
                this.SetPropertyValue(
                    "IsPercent",
                    ref this.CurrentValues.IsPercent,
                    value,
                    this.OriginalValues.IsPercent);
            }
        }

        internal int DefaultHeadingCategory
        {
            get
            {
                return this.CurrentValues.DefaultHeadingCategory;
            }
            set
            {
                this.SetPropertyValue(
                    "DefaultHeadingCategory",
                    ref this.CurrentValues.DefaultHeadingCategory,
                    value,
                    this.OriginalValues.DefaultHeadingCategory);
            }
        }

        #endregion // Properties

        internal override EntityDBTypes EntityDBTypes => EntityDBTypes.StandardDBAndEstimate;

        internal bool IsRateTableDisplayPositionOrDefaultHeadingCategoryModified
        {
            get
            {
                // Only an entity already in the Modified state counts; an add-pending heading
                // returns false whatever its values. The raw CurrentValues.RateTableId is
                // compared, not the RateTableId property, so a key not yet copied from the
                // referenced table is not seen here.
                return this.EntityStateNoUpdate == EntityState.Modified &&
                            (this.CurrentValues.RateTableId != this.OriginalValues.RateTableId ||
                             this.CurrentValues.DisplayPosition != this.OriginalValues.DisplayPosition ||
                             !(this.CurrentValues.DefaultHeadingCategory == this.OriginalValues.DefaultHeadingCategory)
                            );
            }
        }

        #region Private and internal properties, methods, and fields

        internal EntityValues.RateTableColumnHeadingValues CurrentValues { get; private set; }

        internal EntityValues.RateTableColumnHeadingValues OriginalValues
        {
            get
            {
                // The snapshot is taken on first access. Setters evaluate this.OriginalValues as
                // an argument before SetPropertyValue runs, so the copy holds the values from
                // before the first change.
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
                // Without a snapshot no tracked setter has run, so the entity counts as unchanged.
                if (this.originalValues == null)
                    return true;

                // Copy the referenced table's key into CurrentValues first, so the comparison does
                // not use a stale RateTableId.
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

        internal int RateTableId
        {
            get
            {
                // A held table wins over the stored id, so the id follows that table's key once
                // the table has one.
                if (this.rateTable != null)
                    this.CurrentValues.RateTableId = RateTableEntity.GetKey(this.rateTable);

                return this.CurrentValues.RateTableId;
            }
            set
            {
                this.CurrentValues.RateTableId = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get
            {
                // Pseudo Ids and 0 are not positive, so only an entity holding a stored Id counts
                // as written.
                return this.Id > 0;
            }
        }

        #endregion // Private and internal properties, methods, and fields

        #region Public methods


        /// <summary>
        /// <para>
        /// Marks this <see cref="RateTableColumnHeadingEntity"/> object for deletion from its associated database. When
        /// a tracking service (such as <see cref="RatesService"/>) is later instructed to save its aggregated entity
        /// objects to the database (such as <see cref="RatesService.SaveEntities()"/>),
        /// the object will be deleted.
        /// </para>
        /// </summary>
        public override void Delete()
        {
            this.SetDeletePending();
        }


        /// <summary>
        /// <para>
        /// Determines if the specified <see cref="RateTableColumnHeadingEntity"/> object is equal to the current object.
        /// This method uses database connection information and an <b>Id</b> value to determine if the objects are referencing the
        /// same database and the same underlying table record.
        /// </para>
        /// </summary>
        /// <param name="other">The <see cref="RateTableColumnHeadingEntity"/> to compare with this object.</param>
        /// <returns>
        /// <b>true</b> if the passed-in object is equal to this object according to the criteria mentioned above;
        /// otherwise, <b>false</b>.
        /// </returns>
        public bool Equals(RateTableColumnHeadingEntity other)
        {
            if (other == null)
                return false;

            if (object.ReferenceEquals(this, other))
                return true;

            // Id > 0 keeps two unsaved headings from comparing equal, whether they share a pseudo
            // Id or both hold 0. Each such entity equals only itself.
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
        /// <param name="obj">The <see cref="RateTableColumnHeadingEntity"/> to compare with this object.</param>
        /// <returns>
        /// <b>true</b> if the passed-in object is equal to this object; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            RateTableColumnHeadingEntity other = obj as RateTableColumnHeadingEntity;
            return other != null && this.Equals(other);
        }

        /// <summary>
        /// <para>
        /// Generates a hash code for the current object. The method overrides <see cref="object.GetHashCode()" />; see
        /// also <see cref="Id"/>.
        /// </para>
        /// </summary>
        /// <returns>
        /// The new hash code for the current <see cref="RateTableColumnHeadingEntity"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash follows Id, which SetInvalidIdentity and Rollback change. A heading's hash
            // can therefore change while it sits in a hash-based collection.
            return this.ComputeHashCode(this.Id);
        }

        /// <summary>
        /// <para>
        /// Returns a string representation of the current object. The method overrides <see cref="object.ToString()" />.
        /// </para>
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents the current <see cref="RateTableColumnHeadingEntity"/>.
        /// </returns>
        public override string ToString()
        {
            return "<" + this.GetType().Name + "> DisplayPosition=" + this.DisplayPosition.ToString(CultureInfo.CurrentCulture) +
                         ", Heading='" + this.Heading + "'";
        }

        #endregion // Public methods

        #region Internal and private methods

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // The callback goes through the RateTable setter, so a replaced table also updates
            // RateTableId.
            visitor.VisitEntity(this.rateTable, (e) => this.RateTable = e);
        }

        internal override object GetDataForRollback()
        {
            // Only the Id is captured. Rollback restores it, so an entity that got an Id during a
            // failed save returns to its earlier one.
            return this.Id;
        }

        internal override void Rollback(object rollbackData)
        {
            this.Id = (int)rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            // A fresh pseudo Id makes the entity count as unwritten again.
            this.Id = NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues()
        {
            this.CurrentValues.RateTableId = this.RateTableId;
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

            // Keep the table held before resolving, so the overload below receives both the
            // earlier reference and the one now held.
            RateTableEntity rate_table_save = this.rateTable;

            if (readCache != null)
            {
                // Resolve from the read cache only when the link is still pending and the read
                // options ask for the table.
                if (this.IsRateTableReadPending &&
                    ShouldReadWithRateTable(readOptions))
                {
                    this.RateTable = readCache.RateTableCache.Resolve(serviceStrategyFactory, RateTableId);
                }
            }

            this.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, rate_table_save, this.rateTable, readCaches);

            return true;
        }

        internal override void SetOriginalValuesToNull()
        {
            this.OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Heading must be non-null, non-empty and at most MaximumHeadingLength (20)
            // characters, so a 21-character heading fails. BenefitNumber must lie from 1 to
            // Int32.MaxValue, so 0 or -3 fails.
            Validation.StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "Heading", MaximumHeadingLength, this.Heading, results);
            Validation.ValueValidator.TryValidatePropertyInRange(propertyName, "BenefitNumber", MinimumBenefitNumber, Int32.MaxValue, this.BenefitNumber, results);
        }

        #endregion // Internal and private methods

        private RateTableEntity rateTable;
        private EntityValues.RateTableColumnHeadingValues originalValues;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumHeadingLength = 20;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MinimumBenefitNumber = 1;
    }
}
