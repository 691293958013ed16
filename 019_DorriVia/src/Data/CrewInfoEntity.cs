namespace DorriVia.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using DorriVia.Data.EntityValues;
    using DorriVia.Data.Validation;

    /// <summary>
    /// Information about a crew including productivity.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Instances of this class cannot be deleted as per the following example:
    /// <code language="C#">
    /// service.Save( crew );
    /// crew.Delete(); // NotSupportedException
    /// </code>
    /// </para>
    /// <example>
    /// An entity instance is loaded as follows:
    /// <code language="C#">
    /// if ( File.Exists( SmpAbstractServiceTest.SampleFileName ) )
    /// {
    ///   var connectionInfo = new ConnectionInfo();
    ///   connectionInfo.DataSourceType = DataSourceType.ImportExchange;
    ///   connectionInfo.FilePath = SmpAbstractServiceTest.SampleFileName;
    ///   
    ///   var service = new CrewService( connectionInfo );
    ///   Console.WriteLine( service.ReadAllCrews().Length );
    /// }
    /// </code>
    /// </example>
    /// </remarks>
    /// <hints>
    /// <hint target="DorriVia.Data.CrewService.ReadAllCrews" mode="include" />
    /// </hints>
    public sealed class CrewInfoEntity : Entity, IEquatable<CrewInfoEntity>
    {
        /// <summary>
        /// The default crew pricing method.
        /// </summary>
        public const CrewPricingMethod DefaultPriceMethod = CrewPricingMethod.Total;

        /// <summary>
        /// The default option for the hour column.
        /// </summary>
        public const ReportHourOption DefaultReportHour = ReportHourOption.ManHours;

        /// <summary>
        /// The default hours per day.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public const double DefaultHoursPerDay = 8;

        /// <summary>
        /// The maximum hours per day.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public const int MaximumHoursPerDay = 24;

        /// <summary>
        /// The default hours per week.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public const double DefaultHoursPerWeek = 40;

        /// <summary>
        /// The maximum hours per week.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public const int MaximumHoursPerWeek = 168;

        /// <summary>
        /// The default hours per month.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public const double DefaultHoursPerMonth = 173.33;

        /// <summary>
        /// The maximum hours per month.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public const int MaximumHoursPerMonth = 744;

        private RateTableEntity equipmentRateTable;

        private RateTableEntity laborRateTable;

        private _CrewCalcValues originalValues;

        internal static bool ShouldReadWithEquipmentRateTable( EntityReadOptions readOptions )
        {
            // A null readOptions means no related tables are read eagerly.
            return readOptions != null &&
                readOptions.ShouldReadWith(
                    typeof( CrewInfoEntity ), typeof( RateTableEntity ), "EquipmentRateTable" );
        }

        internal static bool ShouldReadWithLaborRateTable( EntityReadOptions readOptions )
        {
            return readOptions != null &&
                readOptions.ShouldReadWith(
                    typeof( CrewInfoEntity ), typeof( RateTableEntity ), "LaborRateTable" );
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewInfoEntity"/> class.
        /// </summary>
        internal CrewInfoEntity()
            : this( new _CrewCalcValues(), EntityState.AddPending )
        {
            // The pseudo id comes from NextPseudoInt32Id. HasBeenWritten treats only positive ids
            // as written.
            this.Id = NextPseudoInt32Id;
            // These setters run after the base constructor has stored CurrentValues. Each one also
            // snapshots OriginalValues on first access, so the defaults are compared against an
            // all-empty original.
            this.HoursPerDay = DefaultHoursPerDay;
            this.HoursPerWeek = DefaultHoursPerWeek;
            this.HoursPerMonth = DefaultHoursPerMonth;
            this.CrewPricingMethod = DefaultPriceMethod;
            this.ReportHours = DefaultReportHour;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewInfoEntity"/> class.
        /// </summary>
        internal CrewInfoEntity( _CrewCalcValues values, EntityState entityState )
            : base( entityState )
        {
            this.CurrentValues = values;
        }

        /// <summary>
        /// Gets or sets the number of hours per day.
        /// </summary>
        /// <remarks>
        /// A validation is not applied to this setter, but is applied when committing changes
        /// using the corresponding <see cref="CrewService"/> instance. The update will fail
        /// if the value assigned is not valid.
        /// </remarks>
        public double HoursPerDay
        {
            get { return this.CurrentValues.HoursPerDay; }
            set
            {
                this.SetPropertyValue(
                    "HoursPerDay",
                    ref this.CurrentValues.HoursPerDay,
                    value,
                    this.OriginalValues.HoursPerDay );
            }
        }

        /// <summary>
        /// Gets or sets the number of hours per week.
        /// </summary>
        /// <remarks>
        /// A validation is not applied to this setter, but is applied when committing changes
        /// using the corresponding <see cref="CrewService"/> instance. The update will fail
        /// if the value assigned is not valid.
        /// </remarks>
        public double HoursPerWeek
        {
            get { return this.CurrentValues.HoursPerWeek; }
            set
            {
                this.SetPropertyValue(
                    "HoursPerWeek",
                    ref this.CurrentValues.HoursPerWeek,
                    value,
                    this.OriginalValues.HoursPerWeek );
            }
        }

        /// <summary>
        /// Gets or sets the number of hours per month.
        /// </summary>
        /// <remarks>
        /// A validation is not applied to this setter, but is applied when committing changes
        /// using the corresponding <see cref="CrewService"/> instance. The update will fail
        /// if the value assigned is not valid.
        /// </remarks>
        public double HoursPerMonth
        {
            get { return this.CurrentValues.HoursPerMonth; }
            set
            {
                this.SetPropertyValue(
                    "HoursPerMonth",
                    ref this.CurrentValues.HoursPerMonth,
                    value,
                    this.OriginalValues.HoursPerMonth );
            }
        }

        /// <summary>
        /// Gets the method used during pricing to determine the crew's hourly rate.
        /// </summary>
        /// <remarks>
        /// This property cannot currently be set using the SDK. The only supported
        /// value is <see cref="CrewPricingMethod.Total"/> for which all crew members'
        /// hourly rates are summed to determine the crew's hourly rate.
        /// </remarks>
        public CrewPricingMethod CrewPricingMethod
        {
            get { return ConvertCrewPriceMethod( this.CurrentValues.CrewPriceMethod ); }
            internal set
            {
                var newOriginalValue =
                    ConvertCrewPriceMethod( this.OriginalValues.CrewPriceMethod );

                // Reusing the original string when the enum value round-trips to the original
                // keeps an unrecognised stored code intact. Without this, an unchanged value would
                // be rewritten as "T" and the crew would read as modified.
                var finalValue =
                    ( value == newOriginalValue ) ?
                    this.OriginalValues.CrewPriceMethod :
                    ConvertCrewPriceMethod( value );

                this.SetPropertyValue(
                    "CrewPricingMethod",
                    ref this.CurrentValues.CrewPriceMethod,
                    finalValue,
                    this.OriginalValues.CrewPriceMethod );
            }
        }

        /// <summary>
        /// Gets or sets which hour column to report values in.
        /// </summary>
        public ReportHourOption ReportHours
        {
            get { return ConvertReportHours( this.CurrentValues.ReportHourType ); }
            set
            {
                var newOriginalValue =
                    ConvertReportHours( this.OriginalValues.ReportHourType );

                // If the requested option equals what the original code converts to, the original
                // stored string is kept as it is. Any code other than "C" reads as ManHours, so
                // writing "M" back would register a change that never happened.
                var finalValue =
                    ( value == newOriginalValue ) ?
                    this.OriginalValues.ReportHourType :
                    ConvertReportHours( value );

                this.SetPropertyValue(
                    "ReportHours",
                    ref this.CurrentValues.ReportHourType,
                    finalValue,
                    this.OriginalValues.ReportHourType );
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="RateTableEntity"/> instance containing labor related rates.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If <see cref="Entity.IsLazyReadingEnabled"/> is <see langword="true"/>,
        /// this property contains the <see cref="RateTableEntity"/> instance whose <see cref="RateTableEntity.Id"/>
        /// matches the value assigned to <see cref="CrewInfoEntity.LaborRateTableId"/>, which imports/reads
        /// the <see cref="RateTableEntity"/> on demand if the setter of this property has not yet been used.
        /// </para>
        /// </remarks>
        public RateTableEntity LaborRateTable
        {
            get
            {
                // A rate table that has since been deleted is dropped before the pending check.
                // This lets a deleted table trigger a fresh read by id when lazy reading is on.
                this.laborRateTable = CheckEntityDeleted( this.laborRateTable );
                if ( this.IsLaborRateTableReadPending )
                {
                    // Load the RateTable by querying for it
                    this.LaborRateTable = this.ReadRateTable( this.CurrentValues.LabRateTableId );
                }

                return this.laborRateTable;
            }

            set
            {
                this.SetPropertyValue(
                    "LaborRateTable",
                    ref this.laborRateTable,
                    value,
                    ref this.CurrentValues.LabRateTableId,
                    () => this.OriginalValues.LabRateTableId,
                    RateTableEntity.GetKey( value ) );
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="LaborRateTable"/> property is pending import
        /// because lazy importing of the <see cref="RateTableEntity"/> is enabled,
        /// the setter of the <see cref="LaborRateTable"/> property has not been invoked,
        /// and <see cref="LaborRateTableId"/> is not zero.
        /// </summary>
        public bool IsLaborRateTableReadPending
        {
            get
            {
                // An id of zero means no table is assigned, so it is never read lazily.
                return this.LaborRateTableId != 0 &&
                    this.laborRateTable == null &&
                    this.IsLazyReadingEnabled;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="RateTableEntity"/> instance containing equipment related rates.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If <see cref="Entity.IsLazyReadingEnabled"/> is <see langword="true"/>,
        /// this property contains the <see cref="RateTableEntity"/> instance whose <see cref="RateTableEntity.Id"/>
        /// matches the value assigned to <see cref="CrewInfoEntity.EquipmentRateTableId"/>, which imports/reads
        /// the <see cref="RateTableEntity"/> on demand if the setter of this property has not yet been used.
        /// </para>
        /// </remarks>
        public RateTableEntity EquipmentRateTable
        {
            get
            {
                // A rate table that has since been deleted is dropped before the pending check.
                // This lets a deleted table trigger a fresh read by id when lazy reading is on.
                this.equipmentRateTable =
                    CheckEntityDeleted( this.equipmentRateTable );

                if ( this.IsEquipmentRateTableReadPending )
                {
                    // Load the RateTable by querying for it
                    this.EquipmentRateTable =
                        this.ReadRateTable( this.CurrentValues.EqpRateTableId );
                }

                return this.equipmentRateTable;
            }

            set
            {
                this.SetPropertyValue(
                    "EquipmentRateTable",
                    ref this.equipmentRateTable,
                    value,
                    ref this.CurrentValues.EqpRateTableId,
                    () => this.OriginalValues.EqpRateTableId,
                    RateTableEntity.GetKey( value ) );
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="EquipmentRateTable"/> property is pending import
        /// because lazy importing of the <see cref="RateTableEntity"/> is enabled,
        /// the setter of the <see cref="EquipmentRateTable"/> property has not been invoked,
        /// and <see cref="EquipmentRateTableId"/> is not zero.
        /// </summary>
        public bool IsEquipmentRateTableReadPending
        {
            get
            {
                return this.EquipmentRateTableId != 0 &&
                    this.equipmentRateTable == null &&
                    this.IsLazyReadingEnabled;
            }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get
            {
                return EntityDBTypes.StandardDBAndEstimate;
            }
        }

        internal _CrewCalcValues CurrentValues { get; private set; }

        internal _CrewCalcValues OriginalValues
        {
            get
            {
                // The original snapshot is taken lazily on first access, before the first property
                // change stores its new value. After SetOriginalValuesToNull, the next access
                // snapshots whatever is current at that moment.
                if ( this.originalValues == null )
                {
                    this.OriginalValues = this.CurrentValues.ShallowCopy();
                }

                return this.originalValues;
            }

            private set
            {
                this.originalValues = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current values for this instance are
        /// equivalent to the original values.
        /// </summary>
        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // A null originalValues means nothing has touched OriginalValues since it was last
                // reset, so no property can differ. Reading the OriginalValues property here would
                // create a copy and make the entity look tracked.
                if ( this.originalValues == null )
                {
                    // If the original value is null, then none of the current values were changed
                    return true;
                }
                else
                {
                    // Rate table ids held in CurrentValues may lag behind the assigned table
                    // objects, so they are refreshed before the comparison.
                    this.SerializeToCurrentValues();
                    return this.CurrentValues.ValuesEqual( this.OriginalValues );
                }
            }
        }

        internal int Id
        {
            get { return this.CurrentValues.Id; }
            set { this.CurrentValues.Id = value; }
        }

        internal int LaborRateTableId
        {
            get
            {
                // If SerializeToCurrentValues hasn't been called, make sure the current value is correct
                if ( this.laborRateTable != null )
                {
                    this.CurrentValues.LabRateTableId =
                        RateTableEntity.GetKey( this.laborRateTable );
                }

                return this.CurrentValues.LabRateTableId;
            }

            set { this.CurrentValues.LabRateTableId = value; }
        }

        internal int EquipmentRateTableId
        {
            get
            {
                // If SerializeToCurrentValues hasn't been called, make sure the current value is correct
                if ( this.equipmentRateTable != null )
                {
                    this.CurrentValues.EqpRateTableId =
                        RateTableEntity.GetKey( this.equipmentRateTable );
                }

                return this.CurrentValues.EqpRateTableId;
            }

            set { this.CurrentValues.EqpRateTableId = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has been written to
        /// the database.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        protected override bool HasBeenWritten
        {
            // Only positive ids count as stored in the database.
            get { return this.Id > 0; }
        }

        /// <inheritdoc />
        public override void Delete()
        {
            // Crews can never be deleted. Calling Delete always throws.
            throw CreateDeleteNotSupportedException();
        }

        /// <inheritdoc cref="IEquatable{CrewInfoEntity}.Equals(CrewInfoEntity)" />
        public bool Equals( CrewInfoEntity other )
        {
            if ( other == null )
                return false;

            if ( ReferenceEquals( this, other ) )
                return true;

            // Two crews whose ids are both zero are never equal unless they are the same instance.
            return
                this.IsCompatibleConnectionInfo( other.ConnectionInfo ) &&
                this.Id == other.Id &&
                this.Id != 0;
        }

        /// <inheritdoc />
        public override bool Equals( object obj )
        {
            var crew = obj as CrewInfoEntity;
            return ( crew != null ) && this.Equals( crew );
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The hash is computed from Id alone, so changing Id through Rollback or
            // SetInvalidIdentity changes the hash of an instance that is already stored in a
            // hashed collection.
            return this.ComputeHashCode( this.Id );
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return "<" + this.GetType().Name + ">";
        }

        /// <summary>
        /// Converts the specified value of <see cref="CrewPricingMethod"/> to
        /// to a string that can be used to write to the appropriate column in the database.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static string ConvertCrewPriceMethod( CrewPricingMethod value )
        {
            // Every value other than Average is written as "T".
            if ( value == CrewPricingMethod.Average )
                return "A";

            return "T";
        }

        /// <summary>
        /// Converts the specified string to the corresponding value of <see cref="CrewPricingMethod"/>;
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static CrewPricingMethod ConvertCrewPriceMethod( string value )
        {
            // Any string other than "A", including null, is read as Total.
            if ( value == "A" )
                return CrewPricingMethod.Average;

            return CrewPricingMethod.Total;
        }

        /// <summary>
        /// Converts the specified value of <see cref="ReportHourOption"/> to
        /// to a string that can be used to write to the appropriate column in the database.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static string ConvertReportHours( ReportHourOption value )
        {
            // Every option other than CrewHours is written as "M".
            return value == ReportHourOption.CrewHours ? "C" : "M";
        }

        /// <summary>
        /// Converts the specified string to the corresponding value of <see cref="ReportHourOption"/>;
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static ReportHourOption ConvertReportHours( string value )
        {
            // Any string other than "C", including null, is read as ManHours.
            return value == "C" ? ReportHourOption.CrewHours : ReportHourOption.ManHours;
        }

        internal override void VisitRelatedEntities( EntityVisitor visitor )
        {
            // The visitor may replace each related table, and it does so through the public setter
            // so the stored id stays in sync.
            visitor.VisitEntity(
                this.laborRateTable,
                ( e => this.LaborRateTable = e ) );

            visitor.VisitEntity(
                this.equipmentRateTable,
                ( e => this.EquipmentRateTable = e ) );
        }

        internal override object GetDataForRollback()
        {
            // Only the id is saved for rollback. The hour and rate values are not restored by
            // Rollback.
            return this.Id;
        }

        internal override void Rollback( object rollbackData )
        {
            this.Id = (Int32)rollbackData;
        }

        internal override void SetInvalidIdentity()
        {
            this.Id = NextPseudoInt32Id;
        }

        internal override void SerializeToCurrentValues()
        {
            // Re-assigning each table to itself runs the setter, which writes the table's key into
            // CurrentValues. Null tables are skipped so their stored ids survive.
            ExecuteIfNotNull(
                this.laborRateTable,
                () => this.LaborRateTable = this.laborRateTable );

            ExecuteIfNotNull(
                this.equipmentRateTable,
                () => this.EquipmentRateTable = this.equipmentRateTable );
        }

        /// <summary>
        /// Reads this instance's other "owned" entities required by the specified <see cref="EntityReadOptions"/>.
        /// </summary>
        /// <param name="serviceStrategyFactory">
        /// The factory for creating <see cref="IServiceStrategy"/> instances.
        /// </param>
        /// <param name="visitedEntities">
        /// The collection of entities that have already been read used to prevent circular references from being read infinitely.
        /// </param>
        /// <param name="readOptions">
        /// The <see cref="EntityReadOptions" /> that specify which <see cref="Entity"/> classes and/or properties will have their
        /// <see cref="Entity.ReadOptions"/> property set to these options, too, after being read.
        /// </param>
        /// <param name="readCaches">
        /// The previously opened and valid read caches used for multiple read operations of this instance, its related
        /// entities, or both.
        /// </param>
        /// <param name="readCache">
        /// The value of the read cache set to use.
        /// </param>
        /// <returns>
        /// <see langword="true" /> if this instance is not in a valid state for executing this operation now, but
        /// <see cref="ReadRelatedEntities(IServiceStrategyFactory, ISet{Entity}, EntityReadOptions, IDictionary{ConnectionInfo, EntityReadCacheSet}, out EntityReadCacheSet)"/>
        /// should not be invoked again;
        /// otherwise, <see langword="false"/> indicating that the related entities were read successfully.
        /// </returns>
        internal override bool ReadRelatedEntities(
            IServiceStrategyFactory serviceStrategyFactory,
            ISet<Entity> visitedEntities,
            EntityReadOptions readOptions,
            IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches,
            out EntityReadCacheSet readCache )
        {
            // Related rate tables are only read when the base call returns true. The previous
            // table references are captured first so the recursive reads below can compare the old
            // instance with the new one.
            if ( base.ReadRelatedEntities( serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache ) )
            {
                var oldLaborRateTable = this.laborRateTable;
                var oldEquipmentRateTable = this.equipmentRateTable;

                if ( readCache != null )
                {
                    // Both pending ids are gathered so that a single ReadRateTables call fetches
                    // them together. If labor and equipment share an id, that id appears twice in
                    // the list.
                    var rateTableIdCandidates = new List<Int32>();

                    var canReadEquipmentRateTable =
                            this.IsEquipmentRateTableReadPending &&
                            ShouldReadWithEquipmentRateTable( readOptions );

                    if ( canReadEquipmentRateTable )
                    {
                        rateTableIdCandidates.Add( this.EquipmentRateTableId );
                    }

                    var canReadLabourRateTable =
                        this.IsLaborRateTableReadPending &&
                        ShouldReadWithLaborRateTable( readOptions );

                    if ( canReadLabourRateTable )
                    {
                        rateTableIdCandidates.Add( this.LaborRateTableId );
                    }

                    if ( rateTableIdCandidates.Count > 0 )
                    {
                        var rateTablesById = serviceStrategyFactory
                            .CreateCrewServiceStrategy( this.ConnectionInfo, this.ReadOptions, readCache )
                            .ReadRateTables( rateTableIdCandidates );

                        if ( canReadEquipmentRateTable )
                        {
                            RateTableEntity matchingRateTable;
                            // TryGetValue leaves matchingRateTable null when the id is absent from
                            // the result. The property is then set to null and this crew keeps no
                            // table for that id.
                            rateTablesById.TryGetValue(
                                this.EquipmentRateTableId, out matchingRateTable );

                            this.EquipmentRateTable = matchingRateTable;
                        }

                        if ( canReadLabourRateTable )
                        {
                            RateTableEntity matchingRateTable;
                            rateTablesById.TryGetValue(
                                this.LaborRateTableId, out matchingRateTable );

                            this.LaborRateTable = matchingRateTable;
                        }
                    }
                }

                // This runs even when readCache is null or nothing was fetched. Tables assigned
                // earlier still get their own related entities read, with the old and new
                // instances passed in for comparison.
                this.ReadRelatedEntities(
                    serviceStrategyFactory, visitedEntities,
                    oldEquipmentRateTable, this.equipmentRateTable, readCaches );
                this.ReadRelatedEntities(
                    serviceStrategyFactory, visitedEntities,
                    oldLaborRateTable, this.laborRateTable, readCaches );

                // True is returned whether or not any rate table was actually found.
                return true;
            }

            return false;
        }

        internal override void SetOriginalValuesToNull()
        {
            this.OriginalValues = null;
        }

        /// <summary>
        /// Attempts to validate an individual property value on demand.
        /// </summary>
        /// <param name="propertyName">The name of the property to check.</param>
        /// <param name="results">
        /// Callers typically invoke this method with the overload where the
        /// <paramref name="results"/> argument is reused for all property
        /// names to be validated:
        /// <code language="C#">
        /// var results = new HashSet&lt;ValidationResult&gt;();
        /// service.TryValidateProperty( entity, "HoursPerDay", results );
        /// service.TryValidateProperty( entity, "LaborRateTable", results );
        /// service.TryValidateProperty( entity, "EquipmentRateTable", results );
        /// Console.WriteLine( results.Count == 0 ? "Valid" : "Not Valid" );
        /// </code>
        /// </param>
        [EditorBrowsable( EditorBrowsableState.Never )]
        protected override void TryValidateProperty(
            string propertyName, ICollection<ValidationResult> results )
        {
            // Each validator is given propertyName so it can decide whether its own property is
            // the one being checked. The day check also receives the week and month values, and
            // the week check also receives the month value.
            TimeValidator.TryValidatePropertyHoursPerDay(
                propertyName, "HoursPerDay",
                this.HoursPerDay, this.HoursPerWeek, this.HoursPerMonth,
                results );

            TimeValidator.TryValidatePropertyHoursPerWeek(
                propertyName, "HoursPerWeek",
                this.HoursPerWeek, this.HoursPerMonth,
                results );

            TimeValidator.TryValidatePropertyHoursPerMonth(
                propertyName, "HoursPerMonth", this.HoursPerMonth, results );

            ValueValidator.TryValidateProperty(
                propertyName, "LaborRateTable", results,
                () => GetRateTableValidationErrorMessage(
                        this.laborRateTable, CostCategory.Labor ) );

            ValueValidator.TryValidateProperty(
                propertyName, "EquipmentRateTable", results,
                () => GetRateTableValidationErrorMessage(
                        this.equipmentRateTable, CostCategory.Equipment ) );
        }

        private static string GetRateTableValidationErrorMessage(
            RateTableEntity rateTable, CostCategory expectedRateTableCategory )
        {
            // A null table produces no error here. Only a table whose category does not match the
            // expected one is reported.
            if ( rateTable != null && rateTable.Category != expectedRateTableCategory )
            {
                return String.Format( System.Globalization.CultureInfo.CurrentCulture,
                    Resources.ValidationStrings.InvalidRateTableNullOrNotCategory,
                    expectedRateTableCategory );
            }
            else return String.Empty;
        }

        private RateTableEntity ReadRateTable( int rateTableId )
        {
            // Each lazy read creates a new service that carries this crew's read options.
            var service = new CrewService( this.ConnectionInfo )
            {
                ReadOptions = this.ReadOptions
            };

            var rateTable = service.ReadRateTableById( rateTableId );
            return rateTable; // Null if not found
        }
    }
}
