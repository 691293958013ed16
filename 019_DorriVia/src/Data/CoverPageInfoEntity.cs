using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

using DorriVia.Algorithms;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// CoverPageInfoEntity represents properties of a cover page.  The default cover page for every
    /// estimate is saved in this way.
    /// </summary>
    /// <remarks>
    /// This entity does not have its own table in the database; its stored as properties in the Estimate
    /// table for the default cover page.  If any values have been changed then those values will be written
    /// to the database next time SaveChanges is called on the DorriVia.Data.EstimateService.
    /// </remarks>
    /// <seealso cref="DorriVia.Data.EstimateService"/>
    /// <seealso cref="DorriVia.Data.EstimateEntity"/>
    public sealed class CoverPageInfoEntity : Entity
    {
        /// <summary>
        /// The maximum number of characters of a document title supported by this entity.  Attempting to set
        /// a string longer than this value to the DocumentTitle property will cause a ValidationException to
        /// be thrown when EstimateService.SaveChanges is called.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumDocumentTitleLength = 25;

        /// <summary>
        /// The maximum number of characters a custom estimator property for any cover page supports. Attempting
        /// to set a string longer than this value to the Estimator property will cause a validation exception
        /// to be thrown when EstimateService.SaveChanges is called.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumEstimatorLength = 30;

        /// <summary>
        /// The maximum number of characters for the job number property supported by this entity.  Attempting
        /// to set a string longer than maximum to the JobCostJobNumber property will cause a ValidationException
        /// to be thrown when EstimateService.SaveChanges is called.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumJobCostJobNumberLength = 20;

        /// <summary>
        /// The maximum number of characters for the project name property supported by this entity. Attempting
        /// to set a string longer than maximum to the ProjectName property will cause a validation exception
        /// to be thrown when EstimateService.SaveChanges is called.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumProjectNameLength = 20;

        /// <summary>
        /// The maximum number of characters for the custom heading for a normal cover page. Attempting
        /// to set a string longer than maximum to the Headings will cause a ValidationException
        /// to be thrown when EstimateService.SaveChanges is called.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumHeadingLength = 70;

        /// <summary>
        /// The number of custom headings this cover page has.
        /// </summary>
        public const int HeadingsFixedCount = 3;

        /// <summary>
        /// The maximum number of characters for the job class custom property supported by this entity.
        /// Attempting to set a string longer than maximum to the JobClasses will cause a ValidationException
        /// to be thrown when EstimateService.SaveChanges is called.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumJobClassValueLength = 260;

        /// <summary>
        /// The number of job classes this cover page has.
        /// </summary>
        public const int JobClassesFixedCount = 16;

        /// <summary>
        /// The maximum number of characters for the winning bidder name property supported by this entity.  Attempting
        /// to set a string longer than maximum to the WinningBidderName property will cause a ValidationException
        /// to be thrown when EstimateService.SaveChanges is called.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumWinningBidderNameLength = 25;

        /// <summary>
        /// The maximum value for the winning bid amount property supported by this entity.  Attempting to set a value
        /// equal to or larger than this value to the WinningBidAmount property will cause a ValidationException
        /// to be thrown when EstimateService.SaveChanges is called.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const double MaximumWinningBidAmount = 99999999999999.0;

        private _CoverPageValues currentValues;
        private UnitEntity jobUnit;
        private UnitEntity durationUnit;
        private _CoverPageValues originalValues;

        internal static bool ShouldReadWithDurationUnit(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(CoverPageInfoEntity), typeof(UnitEntity), "DurationUnit");
        }

        internal static bool ShouldReadWithJobUnit(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(CoverPageInfoEntity), typeof(UnitEntity), "JobUnit");
        }

        internal CoverPageInfoEntity()
            : this(new _CoverPageValues(), EntityState.AddPending)
        {
            // A new, unsaved cover page gets a pseudo id from NextPseudoInt32Id. HasBeenWritten
            // only reports true once the id is positive.
            this.Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Gets the collection of custom headings for this cover page. If the headings are changed then 
        /// those custom headings will be saved next time EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public CoverPageHeadingCollection Headings { get; } = new CoverPageHeadingCollection();

        /// <summary>
        /// Gets the collection of non-winning bids. If any of the non-winning bids are changed 
        /// then those changes will be saved next time EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public CoverPageBidInfoCollection NonWinningBidsInfo { get; } = new CoverPageBidInfoCollection();

        /// <summary>
        /// Gets the collection of job classes for this cover page. If the job classes are changed 
        /// those values will be saved next time EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public UserJobClassCollection JobClasses { get; } = new UserJobClassCollection();

        internal CoverPageInfoEntity(_CoverPageValues values, EntityState entityState)
            : base(entityState)
        {
            // CurrentValues is assigned before the change handlers are attached. Filling the
            // collections during deserialization therefore raises no change events and cannot mark
            // a freshly loaded entity as Modified.
            this.CurrentValues = values;

            this.Headings.CollectionChanged += HandleSubObjectChanged;
            this.JobClasses.CollectionChanged += HandleSubObjectChanged;
            // Each non-winning bid is hooked up individually, because a change to a bid's amount
            // or name is reported through its PropertyChanged event rather than through a
            // collection event.
            foreach (CoverPageBidInfo bid in this.NonWinningBidsInfo)
            {
                bid.PropertyChanged += HandleSubObjectChanged;
            }
        }

        /// <summary>
        /// Gets the EstimateConnectionInfo for the estimate this cover page is associated with.
        /// </summary>
        public new EstimateConnectionInfo ConnectionInfo
        {
            get { return (EstimateConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        /// <summary>
        /// Gets or sets the Document title. This value will be saved next time 
        /// EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public string DocumentTitle
        {
            get
            {
                return this.CurrentValues.DocumentTitle;
            }
            set
            {
                this.SetPropertyValue<string>("DocumentTitle",
                    ref this.CurrentValues.DocumentTitle,
                    value,
                    this.OriginalValues.DocumentTitle);
            }
        }

        /// <summary>
        /// Gets or sets the ContractAmount bid amount. This value will be saved next time 
        /// EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public double ContractAmount
        {
            get
            {
                return this.CurrentValues.ContractAmount;
            }
            set
            {
                this.SetPropertyValue<double>("ContractAmount",
                    ref this.CurrentValues.ContractAmount,
                    value,
                    this.OriginalValues.ContractAmount);
            }
        }

        /// <summary>
        /// Gets or sets the name of the Estimator. This value will be saved next time 
        /// EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public string Estimator
        {
            get
            {
                return this.CurrentValues.Estimator;
            }
            set
            {
                this.SetPropertyValue<string>("Estimator",
                    ref this.CurrentValues.Estimator,
                    value,
                    this.OriginalValues.Estimator);
            }
        }

        /// <summary>
        /// Gets or sets the JobSize value. The value is rounded to the nearest integer.
        /// This value will be saved next time EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        /// <remarks>
        /// This property is deprecated and will be removed in a future release. Use the
        /// JobSize2 which allows the Job Size to contain decimal values.
        /// </remarks>
        [Obsolete("Use the JobSize2 property.")]
        public int JobSize
        {
            get
            {
                // Example: a JobSize2 of 12.5 reads as an integer rounded by EstMath.Round to 0
                // places. Setting this property stores a whole number in JobSize2.
                return (int)EstMath.Round(JobSize2, 0);
            }
            set
            {
                JobSize2 = value;
            }
        }

        /// <summary>
        /// Gets or sets the JobSize value. This value will be saved next time 
        /// EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public double JobSize2
        {
            get
            {
                return this.CurrentValues.JobSize;
            }
            set
            {
                this.SetPropertyValue<double>("JobSize2",
                    ref this.CurrentValues.JobSize,
                    value,
                    this.OriginalValues.JobSize);
            }
        }

        /// <summary>
        /// Gets or sets the ExpectedDuration value. This value will be saved next time 
        /// EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public int ExpectedDuration
        {
            get
            {
                return this.CurrentValues.ExpectedDuration;
            }
            set
            {
                this.SetPropertyValue<int>("ExpectedDuration",
                    ref this.CurrentValues.ExpectedDuration,
                    value,
                    this.OriginalValues.ExpectedDuration);
            }
        }

        /// <summary>
        /// Gets or sets the BidDate, or null if there is no bid date.
        /// This value will be saved next time EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public DateTime? BidDate
        {
            get
            {
                // A bid date of DateTime.MinValue in the stored values means no date. The nullable
                // property maps it to null, and on set maps null back to MinValue.
                return this.CurrentValues.BidDate == DateTime.MinValue ? (DateTime?)null : this.CurrentValues.BidDate;
            }
            set
            {
                // Setting a real date of DateTime.MinValue cannot be told apart from clearing the
                // date; both read back as null.
                this.SetPropertyValue<DateTime>("BidDate",
                    ref this.CurrentValues.BidDate,
                    value.HasValue ? value.GetValueOrDefault() : DateTime.MinValue,
                    this.OriginalValues.BidDate);
            }
        }

        /// <summary>
        /// Gets or sets the MinorityAmount. This value will be saved next time 
        /// EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public double MinorityAmount
        {
            get
            {
                return this.CurrentValues.MinorityAmount;
            }
            set
            {
                this.SetPropertyValue<double>("MinorityAmount",
                    ref this.CurrentValues.MinorityAmount,
                    value,
                    this.OriginalValues.MinorityAmount);
            }
        }

        /// <summary>
        /// Gets or sets the PercentOrDollar value for MinorityAmount. This value will be saved next time 
        /// EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public PercentOrDollar MinorityPercentOrDollar
        {
            get
            {
                return ConvertToPercentOrDollar(this.CurrentValues.MinorityPercentOrDollar);
            }
            set
            {
                // Setting the current value is skipped entirely. Any stored string other than the
                // Dollar or Percent text reads as Undefined, so assigning Undefined over such a
                // string leaves it unchanged.
                if (value != this.MinorityPercentOrDollar)
                {
                    string valueString;
                    if (value == PercentOrDollar.Dollar)
                    {
                        valueString = Strings.Dollar;
                    }
                    else if (value == PercentOrDollar.Percent)
                    {
                        valueString = Strings.Percent;
                    }
                    else
                    {
                        // Undefined, and any other enum value, is stored as a single space rather
                        // than an empty string.
                        valueString = " ";
                    }

                    this.SetPropertyValue<string>("MinorityPercentOrDollar",
                        ref this.CurrentValues.MinorityPercentOrDollar,
                        valueString,
                        this.OriginalValues.MinorityPercentOrDollar);
                }
            }
        }

        /// <summary>
        /// Gets or sets the WomenAmount. This value will be saved next time 
        /// EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public double WomenAmount
        {
            get
            {
                return this.CurrentValues.WomenAmount;
            }
            set
            {
                this.SetPropertyValue<double>("WomenAmount",
                    ref this.CurrentValues.WomenAmount,
                    value,
                    this.OriginalValues.WomenAmount);
            }
        }

        /// <summary>
        /// Gets or sets the PercentOrDollar value for WomenAmount. This value will be saved next time 
        /// EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public PercentOrDollar WomenPercentOrDollar
        {
            get
            {
                // This getter duplicates ConvertToPercentOrDollar: the Dollar and Percent resource
                // strings map to their values and anything else maps to Undefined.
                if (this.CurrentValues.WomenPercentOrDollar == Strings.Dollar)
                {
                    return PercentOrDollar.Dollar;
                }
                else if (this.CurrentValues.WomenPercentOrDollar == Strings.Percent)
                {
                    return PercentOrDollar.Percent;
                }
                else
                {
                    return PercentOrDollar.Undefined;
                }
            }
            set
            {
                if (value != this.WomenPercentOrDollar)
                {
                    string valueString;
                    if (value == PercentOrDollar.Dollar)
                    {
                        valueString = Strings.Dollar;
                    }
                    else if (value == PercentOrDollar.Percent)
                    {
                        valueString = Strings.Percent;
                    }
                    else
                    {
                        // Undefined, and any other enum value, is stored as a single space,
                        // matching MinorityPercentOrDollar.
                        valueString = " ";
                    }

                    this.SetPropertyValue<string>("WomenPercentOrDollar",
                        ref this.CurrentValues.WomenPercentOrDollar,
                        valueString,
                        this.OriginalValues.WomenPercentOrDollar);
                }
            }
        }

        /// <summary>
        /// Gets or sets the JobCostJobNumber. This value will be saved next time 
        /// EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public string JobCostJobNumber
        {
            get
            {
                return this.CurrentValues.JobCostJobNumber;
            }
            set
            {
                this.SetPropertyValue<string>("JobCostJobNumber",
                    ref this.CurrentValues.JobCostJobNumber,
                    value,
                    this.OriginalValues.JobCostJobNumber);
            }
        }

        /// <summary>
        /// Gets or sets the WinningBidderName. This value will be saved next time 
        /// EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public string WinningBidderName
        {
            get
            {
                return this.CurrentValues.WinningBidder;
            }
            set
            {
                this.SetPropertyValue<string>("WinningBidderName",
                    ref this.CurrentValues.WinningBidder,
                    value,
                    this.OriginalValues.WinningBidder);
            }
        }

        /// <summary>
        /// Gets or sets the WinningBidAmount. This value will be saved next time 
        /// EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public double WinningBidAmount
        {
            get
            {
                return this.CurrentValues.WinningAmount;
            }
            set
            {
                this.SetPropertyValue<double>("WinningBidAmount",
                    ref this.CurrentValues.WinningAmount,
                    value,
                    this.OriginalValues.WinningAmount);
            }
        }

        /// <summary>
        /// Gets or sets the WinningBidNote. This value will be saved next time 
        /// EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public string WinningBidNote
        {
            get
            {
                return this.CurrentValues.BidWinnerNote;
            }
            set
            {
                this.SetPropertyValue<string>("WinningBidNote",
                    ref this.CurrentValues.BidWinnerNote,
                    value,
                    this.OriginalValues.BidWinnerNote);
            }
        }

        /// <summary>
        /// Gets or sets the ProjectName. This value will be saved next time 
        /// EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public string ProjectName
        {
            get
            {
                return this.CurrentValues.ProjectClass;
            }
            set
            {
                this.SetPropertyValue<string>("ProjectName",
                    ref this.CurrentValues.ProjectClass,
                    value,
                    this.OriginalValues.ProjectClass);
            }
        }

        /// <summary>
        /// Gets or sets the Note for the cover page. This value will be saved next time 
        /// EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public string Note
        {
            get
            {
                return this.CurrentValues.Note;
            }
            set
            {
                this.SetPropertyValue<string>("Note",
                    ref this.CurrentValues.Note,
                    value,
                    this.OriginalValues.Note);
            }
        }

        /// <summary>
        /// Gets or sets whether or not excluded alternates should be shown on a printed document. This value will be 
        /// saved next time EstimateService.SaveChanges is called for the estimate.
        /// </summary>
        public bool ShowExcludedAlternates
        {
            get
            {
                return this.CurrentValues.ShowExcludedAlternates;
            }
            set
            {
                this.SetPropertyValue<bool>("ShowExcludedAlternates",
                    ref this.CurrentValues.ShowExcludedAlternates,
                    value,
                    this.OriginalValues.ShowExcludedAlternates);
            }
        }

        /// <summary>
        /// Gets or sets whether or not the overline quantities should be calculated automatically when overline
        /// and overline alts are saved. This value will be saved next time EstimateService.SaveChanges is called 
        /// for the estimate.
        /// </summary>
        public bool AutoCalculateOverlineQuantities
        {
            get
            {
                return this.CurrentValues.AutoCalculateOverlineQuantities;
            }
            set
            {
                this.SetPropertyValue<bool>("AutoCalculateOverlineQuantities",
                    ref this.CurrentValues.AutoCalculateOverlineQuantities,
                    value,
                    this.OriginalValues.AutoCalculateOverlineQuantities);
            }
        }
        
        /// <summary>
        /// Gets a value indicating whether or not unit conversion is enabled.
        /// </summary>
        public bool UnitConversionEnabled
        {
            get
            {
                return this.CurrentValues.UnitConversionEnabled;
            }

            internal set
            {
                this.SetPropertyValue<bool>("UnitConversionEnabled",
                    ref this.CurrentValues.UnitConversionEnabled,
                    value,
                    this.OriginalValues.UnitConversionEnabled);
            }
        }

        /// <summary>
        /// Gets the last unit conversion system name.
        /// </summary>
        public string LastUnitConversionSystemName
        {
            get
            {
                return this.CurrentValues.LastUnitConversionSystemName;
            }

            internal set
            {
                this.SetPropertyValue<string>("LastUnitConversionSystemName",
                    ref this.CurrentValues.LastUnitConversionSystemName,
                    value,
                    this.OriginalValues.LastUnitConversionSystemName);

            }
        }

        /// <summary>
        /// Gets the JobUnit.  This will read the entity if necessary.  Note JobUnit may be null if no job unit
        /// has been set.
        /// </summary>
        public UnitEntity JobUnit
        {
            get
            {
                // A cached unit that has been deleted is cleared first, so a deleted unit is
                // reread by name or comes back as null.
                jobUnit = CheckEntityDeleted(jobUnit);

                // The unit is read by name only when a name is stored, nothing is cached, and lazy
                // reading is enabled. With lazy reading off, a stored name whose unit was never
                // loaded yields null.
                if (this.IsJobUnitReadPending)
                {
                    UnitService unitService = new UnitService(this.ConnectionInfo);
                    // Assigning through the property setter rather than the field keeps
                    // CurrentValues.JobUnitName in step with the unit's name key.
                    this.JobUnit = unitService.ReadUnit(this.CurrentValues.JobUnitName);
                }

                return jobUnit;
            }

            set
            {
                // The unit reference and its name key are set together. The name key is what is
                // stored and compared against the original values.
                this.SetPropertyValue<UnitEntity>("JobUnit",
                    ref jobUnit,
                    value,
                    ref this.CurrentValues.JobUnitName,
                    () => this.OriginalValues.JobUnitName,
                    UnitEntity.GetNameKey(value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not job unit has yet to be read.
        /// </summary>
        /// <remarks>
        /// A job unit is read only if it hasn't yet been read, it has a valid name
        /// and lazy reading is enabled.
        /// </remarks>
        public bool IsJobUnitReadPending
        {
            get
            {
                return
                    !string.IsNullOrEmpty(this.JobUnitName) &&
                    this.jobUnit == null &&
                    IsLazyReadingEnabled;
            }
        }

        /// <summary>
        /// Gets the DurationUnit.  This will read the entity if necessary.  Note DurationUnit may be null if no
        /// duration unit has been set.
        /// </summary>
        public UnitEntity DurationUnit
        {
            get
            {
                durationUnit = CheckEntityDeleted(durationUnit);

                if (this.IsDurationUnitReadPending)
                {
                    UnitService unitService = new UnitService(this.ConnectionInfo);
                    // The same lazy-read rule as JobUnit applies here, assigned through the setter
                    // so DurationUnitName follows the entity that was read.
                    this.DurationUnit = unitService.ReadUnit(this.CurrentValues.DurationUnitName);
                }

                return durationUnit;
            }

            set
            {
                this.SetPropertyValue<UnitEntity>("DurationUnit",
                    ref durationUnit,
                    value,
                    ref this.CurrentValues.DurationUnitName,
                    () => this.OriginalValues.DurationUnitName,
                    UnitEntity.GetNameKey(value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not duration unit has yet to be read.
        /// </summary>
        /// <remarks>
        /// A duration unit is read only if it hasn't yet been read, it has a valid name
        /// and lazy reading is enabled.
        /// </remarks>
        public bool IsDurationUnitReadPending
        {
            get
            {
                return
                    !string.IsNullOrEmpty(this.DurationUnitName) &&
                    this.durationUnit == null &&
                    IsLazyReadingEnabled;
            }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.Estimate; }
        }

        internal _CoverPageValues CurrentValues
        {
            get
            {
                return this.currentValues;
            }
            // Assigning a new values object also repopulates the heading, job class and bid
            // collections. Those collections are the in-memory copy of the same fields.
            private set
            {
                currentValues = value;
                DeserializeFromCurrentValues();
            }
        }

        internal _CoverPageValues OriginalValues
        {
            get
            {
                // The original snapshot is created lazily on first access. Whatever CurrentValues
                // holds at that moment becomes the baseline, so the first read must come before
                // the first change is written.
                if (this.originalValues == null)
                {
                    // ShallowCopy copies the heading and job class fields one by one.
                    // SerializeToCurrentValues and DeserializeFromCurrentValues depend on exactly
                    // 3 headings and 16 job classes.
                    OriginalValues = this.CurrentValues.ShallowCopy();
                }

                return this.originalValues;
            }
            private set
            {
                originalValues = value;
            }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // While no original copy has been taken, no setter or sub-object change has gone
                // through the tracking path, so the values are treated as equal without
                // serializing. This also avoids creating the copy just to answer the question.
                if (this.originalValues == null)
                {
                    return true;
                }

                // The headings, job classes and non-winning bids live in separate collections.
                // They must be pushed into CurrentValues before comparing, or edits made through
                // the collections would not be seen.
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(this.OriginalValues);
            }
        }

        internal int Id
        {
            get { return this.CurrentValues.Id; }
            set { this.CurrentValues.Id = value; }
        }

        internal string DurationUnitName
        {
            get
            {
                // When a unit object is held, its current name key takes precedence. The stored
                // name follows the unit if the unit has been renamed since it was assigned.
                if (this.durationUnit != null)
                {
                    this.CurrentValues.DurationUnitName = UnitEntity.GetNameKey(this.durationUnit);
                }

                return this.CurrentValues.DurationUnitName;
            }
            set
            {
                // A null name is stored as an empty string. IsDurationUnitReadPending treats empty
                // and null alike, so clearing the name stops the lazy read.
                this.CurrentValues.DurationUnitName = value ?? string.Empty;
            }
        }

        internal string JobUnitName
        {
            get
            {
                if (this.jobUnit != null)
                {
                    this.CurrentValues.JobUnitName = UnitEntity.GetNameKey(this.jobUnit);
                }

                return this.CurrentValues.JobUnitName;
            }
            set
            {
                // Null is stored as empty, matching the handling of DurationUnitName.
                this.CurrentValues.JobUnitName = value ?? string.Empty;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // A positive id is taken to mean the row exists in the store. Unsaved pseudo ids must
            // not be positive.
            get { return this.Id > 0; }
        }

        /// <summary>
        /// Always throws an EntityDeleteNotSupportedException.
        /// </summary>
        /// <exception cref="DorriVia.Data.EntityDeleteNotSupportedException">
        /// When called because CoverPageInfoEntity cannot be deleted independently
        /// of the EstimateEntity it belongs too.
        /// </exception>
        public override void Delete()
        {
            // A cover page shares the estimate's record, so it can only be removed together with
            // its estimate.
            throw CreateDeleteNotSupportedException();
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="entity">The entity to compare with this object.</param>
        /// <returns>True if ConnectionInfos and Id properties match (and aren't 0), false otherwise.</returns>
        public bool Equals(CoverPageInfoEntity entity)
        {
            if (entity == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, entity))
            {
                return true;
            }

            // Two distinct instances are equal only with a compatible connection and the same
            // nonzero id. Two instances both with id 0 are never equal.
            return IsCompatibleConnectionInfo(entity.ConnectionInfo) && this.Id == entity.Id && this.Id != 0;
        }

        /// <summary>
        /// Indicates whether this entity is equal to another entity.
        /// </summary>
        /// <param name="obj">The entity to compare.</param>
        /// <returns>True if the ID and Connection Info match, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            CoverPageInfoEntity entity = obj as CoverPageInfoEntity;
            return (entity != null) && this.Equals(entity);
        }

        /// <summary>
        /// Gets the hash code for the entity.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // The hash uses only the id, which is consistent with Equals. However, the id can
            // change on save or rollback, so instances should not be kept in hashed collections
            // across a save.
            return this.ComputeHashCode(this.Id);
        }

        /// <summary>
        /// Returns the string representation of the entity (type name plus Estimator).
        /// </summary>
        /// <returns>The type name plus Estimator string.</returns>
        public override string ToString()
        {
            return "<" + this.GetType().Name + "> Estimator='" + this.Estimator + "'";
        }
        
        internal static PercentOrDollar ConvertToPercentOrDollar(string value)
        {
            if (value == Strings.Dollar)
            {
                return PercentOrDollar.Dollar;
            }
            else if (value == Strings.Percent)
            {
                return PercentOrDollar.Percent;
            }
            else
            {
                return PercentOrDollar.Undefined;
            }
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // The visitor may replace the unit with another instance. The replacement is assigned
            // through the setter so the stored name key is kept in step.
            visitor.VisitEntity(this.jobUnit, e => this.JobUnit = e);
            visitor.VisitEntity(this.durationUnit, e => this.DurationUnit = e);
        }

        internal override object GetDataForRollback()
        {
            // Only the id needs restoring on rollback, since a failed save may have replaced the
            // pseudo id with a database id.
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
            // Non-winning bids.
            CurrentValues.OtherBidAmount1 = NonWinningBidsInfo[0].BidAmount;
            // Exactly four non-winning bids are mapped. The bid collection must hold at least four
            // entries, or indexing throws.
            CurrentValues.OtherBidAmount2 = NonWinningBidsInfo[1].BidAmount;
            CurrentValues.OtherBidAmount3 = NonWinningBidsInfo[2].BidAmount;
            CurrentValues.OtherBidAmount4 = NonWinningBidsInfo[3].BidAmount;
            CurrentValues.OtherBidName1 = NonWinningBidsInfo[0].BidderName;
            CurrentValues.OtherBidName2 = NonWinningBidsInfo[1].BidderName;
            CurrentValues.OtherBidName3 = NonWinningBidsInfo[2].BidderName;
            CurrentValues.OtherBidName4 = NonWinningBidsInfo[3].BidderName;

            // This assumes that the collections don't change and always have 3 headings and 16 job classes.
            // if that changes then ShallowCopy will also have to be changed to copy both heading and job class arrays correctly.
            CurrentValues.Heading1 = Headings[0];
            // Exactly three headings are mapped, matching HeadingsFixedCount.
            CurrentValues.Heading2 = Headings[1];
            CurrentValues.Heading3 = Headings[2];

            // Exactly sixteen job classes are mapped, matching JobClassesFixedCount.
            CurrentValues.UserJobClass01 = JobClasses[0];
            CurrentValues.UserJobClass02 = JobClasses[1];
            CurrentValues.UserJobClass03 = JobClasses[2];
            CurrentValues.UserJobClass04 = JobClasses[3];
            CurrentValues.UserJobClass05 = JobClasses[4];
            CurrentValues.UserJobClass06 = JobClasses[5];
            CurrentValues.UserJobClass07 = JobClasses[6];
            CurrentValues.UserJobClass08 = JobClasses[7];
            CurrentValues.UserJobClass09 = JobClasses[8];
            CurrentValues.UserJobClass10 = JobClasses[9];
            CurrentValues.UserJobClass11 = JobClasses[10];
            CurrentValues.UserJobClass12 = JobClasses[11];
            CurrentValues.UserJobClass13 = JobClasses[12];
            CurrentValues.UserJobClass14 = JobClasses[13];
            CurrentValues.UserJobClass15 = JobClasses[14];
            CurrentValues.UserJobClass16 = JobClasses[15];

            // Note: these are wrapped with ExecuteIfNotNull because CoverPageInfo
            // can exist without these relationships existing.
            Entity.ExecuteIfNotNull(this.durationUnit, () => this.DurationUnit = this.durationUnit);
            // Reassigning each held unit through its setter refreshes the stored name key from the
            // unit's current name before saving or comparing.
            Entity.ExecuteIfNotNull(this.jobUnit, () => this.JobUnit = this.jobUnit);
        }

        internal override bool ReadRelatedEntities(
            IServiceStrategyFactory serviceStrategyFactory,
            ISet<Entity> visitedEntities,
            EntityReadOptions readOptions,
            IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches,
            out EntityReadCacheSet readCache)
        {
            if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
            {
                return false;
            }

            // The units held before the read are kept so the nested reads below can tell whether
            // the unit changed during this call.
            UnitEntity previousJobUnit = this.jobUnit;
            UnitEntity previousDurationUnit = this.durationUnit;

            if (readCache != null)
            {
                // A unit is resolved from the shared read cache only if it is still pending and
                // the read options ask for that relationship. A unit already loaded is not reread.
                if (this.IsJobUnitReadPending &&
                    ShouldReadWithJobUnit(readOptions))
                {
                    this.JobUnit = readCache.UnitByNameCache.Resolve(
                        serviceStrategyFactory,
                        this.JobUnitName);
                }

                if (this.IsDurationUnitReadPending &&
                    ShouldReadWithDurationUnit(readOptions))
                {
                    this.DurationUnit = readCache.UnitByNameCache.Resolve(
                        serviceStrategyFactory,
                        this.DurationUnitName);
                }
            }

            // Related entities of the job unit are read next. The previous and current units are
            // passed so the base can decide what still needs reading.
            ReadRelatedEntities(
                serviceStrategyFactory,
                visitedEntities,
                previousJobUnit,
                this.jobUnit,
                readCaches);

            ReadRelatedEntities(
                serviceStrategyFactory,
                visitedEntities,
                previousDurationUnit,
                this.durationUnit,
                readCaches);

            return true;
        }

        internal override void SetOriginalValuesToNull()
        {
            // Clearing the snapshot makes the next access to OriginalValues take a fresh copy of
            // the current values, which resets the baseline for change tracking.
            this.OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Validate headings.
            StringValidator.TryValidatePropertyLengths(
                propertyName,
                nameof(Headings),
                MaximumHeadingLength,
                this.Headings,
                results);

            StringValidator.TryValidatePropertyLength(
                propertyName,
                nameof(DocumentTitle),
                MaximumDocumentTitleLength,
                this.DocumentTitle,
                results);

            StringValidator.TryValidatePropertyLength(
                propertyName,
                nameof(Estimator),
                MaximumEstimatorLength,
                this.Estimator,
                results);

            PercentOrDollarAmountValidator.TryValidateProperty(
                propertyName,
                nameof(MinorityAmount),
                this.MinorityPercentOrDollar,
                this.MinorityAmount,
                results);

            PercentOrDollarAmountValidator.TryValidateProperty(
                propertyName,
                nameof(WomenAmount),
                this.WomenPercentOrDollar,
                this.WomenAmount,
                results);

            StringValidator.TryValidatePropertyLength(
                propertyName,
                nameof(JobCostJobNumber),
                MaximumJobCostJobNumberLength,
                this.JobCostJobNumber,
                results);

            StringValidator.TryValidatePropertyLength(
                propertyName,
                nameof(WinningBidderName),
                MaximumWinningBidderNameLength,
                this.WinningBidderName,
                results);

            BidAmountValidator.TryValidateProperty(
                propertyName,
                nameof(WinningBidAmount),
                this.WinningBidAmount,
                results);

            StringValidator.TryValidatePropertyLength(
                propertyName,
                nameof(ProjectName),
                MaximumProjectNameLength,
                this.ProjectName,
                results);

            // Validate job class fields.
            StringValidator.TryValidatePropertyLengths(
                propertyName,
                nameof(JobClasses),
                MaximumJobClassValueLength,
                this.JobClasses,
                results);

            // Validate job size.
            if (propertyName == nameof(this.JobSize))
            {
                // JobSize is deprecated, so it is validated through the JobSize2 value.
                propertyName = nameof(this.JobSize2);
            }

            JobSizeValidator.TryValidateProperty(
                propertyName,
                nameof(this.JobSize2),
                this.JobSize2,
                results);

            // Validate expected duration.
            ExpectedDurationValidator.TryValidateProperty(
                propertyName,
                "ExpectedDuration",
                this.ExpectedDuration,
                results);

            // Validate non-winning bids.
            if (PropertyValidator.ShouldValidate(propertyName, nameof(this.NonWinningBidsInfo)))
            {
                AddNonWinningBidsValidationErrors(results);
            }
        }

        private void AddNonWinningBidsValidationErrors(ICollection<ValidationResult> results)
        {
            // Each bid is validated on its own. Member names are then rewritten with the bid index
            // so a result points at the exact bid, for example "NonWinningBidsInfo[2].BidAmount".
            for (int i = 0; i < this.NonWinningBidsInfo.Count; i++)
            {
                var bidInfoResults = new List<ValidationResult>();
                this.NonWinningBidsInfo[i].TryValidate(bidInfoResults);

                foreach (var validationResult in bidInfoResults)
                {
                    var memberNames = new List<string>();
                    // A result without member names is still reported, with an empty member list.
                    if (validationResult.MemberNames != null)
                    {
                        foreach (var bidProperty in validationResult.MemberNames)
                        {
                            string bidMember = string.Format(
                                System.Globalization.CultureInfo.CurrentCulture,
                                "{0}[{1}].{2}",
                                nameof(this.NonWinningBidsInfo),
                                i,
                                bidProperty);
                            memberNames.Add(bidMember);
                        }
                    }

                    ValidationResult newValidationResult = new ValidationResult(
                        validationResult.ErrorMessage,
                        memberNames);

                    results.Add(newValidationResult);
                }
            }
        }

        private void HandleSubObjectChanged(object sender, EventArgs e)
        {
            // Change tracking from heading, job class and bid edits runs only for Unchanged or
            // Modified entities. An entity in any other state, such as AddPending, keeps its
            // state, so the edit is neither compared nor marked.
            if (this.EntityStateNoUpdate == EntityState.Unchanged ||
                this.EntityStateNoUpdate == EntityState.Modified)
            {
                // The self-assignment forces the OriginalValues getter to take a shallow copy of
                // the current values if none exists yet. The baseline has to be captured before
                // SerializeToCurrentValues overwrites the current values with the edited
                // sub-objects; taken afterwards, the edit would count as the original and the
                // entity would stay Unchanged.
                OriginalValues = OriginalValues;
                SerializeToCurrentValues();
                // State is recomputed from a full comparison rather than always set to Modified.
                // Editing a heading and then restoring its text returns the entity to Unchanged.
                this.EntityState = CurrentValues.ValuesEqual(OriginalValues) ?
                    EntityState.Unchanged :
                    EntityState.Modified;
            }
        }

        private void DeserializeFromCurrentValues()
        {
            // Non-winning bids.
            this.NonWinningBidsInfo[0].BidAmount = CurrentValues.OtherBidAmount1;
            this.NonWinningBidsInfo[1].BidAmount = CurrentValues.OtherBidAmount2;
            this.NonWinningBidsInfo[2].BidAmount = CurrentValues.OtherBidAmount3;
            this.NonWinningBidsInfo[3].BidAmount = CurrentValues.OtherBidAmount4;
            this.NonWinningBidsInfo[0].BidderName = CurrentValues.OtherBidName1;
            this.NonWinningBidsInfo[1].BidderName = CurrentValues.OtherBidName2;
            this.NonWinningBidsInfo[2].BidderName = CurrentValues.OtherBidName3;
            this.NonWinningBidsInfo[3].BidderName = CurrentValues.OtherBidName4;

            // This assumes that the collections don't change and always have 3 headings and 16 job classes.
            // if that changes then ShallowCopy will also have to be changed to copy both heading and job class
            // arrays correctly.
            this.Headings[0] = CurrentValues.Heading1;
            this.Headings[1] = CurrentValues.Heading2;
            this.Headings[2] = CurrentValues.Heading3;

            this.JobClasses[0] = CurrentValues.UserJobClass01;
            this.JobClasses[1] = CurrentValues.UserJobClass02;
            this.JobClasses[2] = CurrentValues.UserJobClass03;
            this.JobClasses[3] = CurrentValues.UserJobClass04;
            this.JobClasses[4] = CurrentValues.UserJobClass05;
            this.JobClasses[5] = CurrentValues.UserJobClass06;
            this.JobClasses[6] = CurrentValues.UserJobClass07;
            this.JobClasses[7] = CurrentValues.UserJobClass08;
            this.JobClasses[8] = CurrentValues.UserJobClass09;
            this.JobClasses[9] = CurrentValues.UserJobClass10;
            this.JobClasses[10] = CurrentValues.UserJobClass11;
            this.JobClasses[11] = CurrentValues.UserJobClass12;
            this.JobClasses[12] = CurrentValues.UserJobClass13;
            this.JobClasses[13] = CurrentValues.UserJobClass14;
            this.JobClasses[14] = CurrentValues.UserJobClass15;
            this.JobClasses[15] = CurrentValues.UserJobClass16;
        }
    }
}
