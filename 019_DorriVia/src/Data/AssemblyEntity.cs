using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;


namespace DorriVia.Data
{
    /// <summary>
    /// Represents a record in the AsmMaster table of an Estimating database.
    /// </summary>
    [EntityCollectionType(typeof(StandardDBAssemblyEntityCollection))]
    [EntityCollectionType(typeof(EstimateAssemblyEntityCollection))]
    public abstract class AssemblyEntity : Entity
    {
        #region Constants and Fields
        /// <summary>The maximum number of characters that can be assigned to <see cref="Calculation"/> property.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumCalculationLength = 200;

        /// <summary>The maximum number of characters that can be assigned to <see cref="Description"/> property.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumDescriptionLength = 260;

        /// <summary>The maximum number of characters that can be assigned to <see cref="Name"/> property.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = 20;

        AssemblyDetailEntityCollection details;
        AssemblyAttachmentEntityCollection attachments;
        UnitEntity unit;
        AssemblyValues originalValues;
        #endregion // Constants and Fields


        #region Construction
        /// <summary>
        /// New assemblies start as AddPending. The other constructor lets the caller supply a
        /// different starting state.
        /// </summary>
        internal AssemblyEntity()
            : this(EntityState.AddPending)
        { }


        internal AssemblyEntity(EntityState entityState)
            : base(entityState)
        { }
        #endregion // Construction


        #region Public Properties
        /// <summary>
        /// Gets the collection of details of the assembly.
        /// </summary>
        public virtual AssemblyDetailEntityCollection Details
        {
            get
            {
                // A lazy read happens only for a saved assembly whose details are not loaded yet,
                // and only when lazy reading is enabled. Each such read builds its own read cache
                // and disposes the strategy factory afterwards.
                if (this.IsDetailsReadPending)
                {
                    EntityReadCacheSet readCache = new EntityReadCacheSet(this.ConnectionInfo, this.ReadOptions);

                    using (IServiceStrategyFactory serviceStrategyFactory = this.ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        this.ReadDetails(serviceStrategyFactory, readCache);
                    }
                }

                // When no read happened (unsaved assembly, or lazy reading off), an empty
                // collection is created so this getter never returns null.
                this.EnsureDetailsExist();

                return this.details;
            }

            internal set
            {
                // Null is accepted and leaves the field null, so the next get may lazy-read again
                // or create an empty collection.
                this.details = value;

                if (this.details != null)
                {
                    this.details.ParentEntity = this;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="Details"/> property hasn't been read yet but will be read if
        /// demanded.
        /// </summary>
        public bool IsDetailsReadPending
        {
            get
            {
                // An Id of zero or below means the assembly has not been written, so there is
                // nothing in the database to read.
                return this.Id > 0 && this.details == null && this.IsLazyReadingEnabled;
            }
        }


        /// <summary>
        /// Gets the collection of attachments for the assembly.
        /// </summary>
        public AssemblyAttachmentEntityCollection Attachments
        {
            get
            {
                if (this.IsAttachmentsReadPending)
                {
                    EntityReadCacheSet readCache = new EntityReadCacheSet(this.ConnectionInfo, this.ReadOptions);

                    using (IServiceStrategyFactory serviceStrategyFactory = this.ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        this.ReadAttachments(serviceStrategyFactory, readCache);
                    }
                }

                this.EnsureAttachmentsExists();

                return this.attachments;
            }

            internal set
            {
                this.attachments = value;

                if (this.attachments != null)
                {
                    this.attachments.ParentEntity = this;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="Attachments"/> property hasn't been read yet but will be read if
        /// demanded.
        /// </summary>
        public bool IsAttachmentsReadPending
        {
            get
            {
                return this.Id > 0 && this.attachments == null && this.IsLazyReadingEnabled;
            }
        }


        /// <summary>
        /// Gets the base name of the assembly, used as a unique key for database operations.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", Justification = "Keep it simple for the client programmer.")]
        public string Name
        {
            get
            {
                return this.CurrentValues.Name;
            }

            internal set
            {
                // The name is formatted before change tracking, so the stored and compared value
                // is always the formatted one.
                value = FormatName(value);
                this.SetPropertyValue("Name", ref this.CurrentValues.Name, value, this.OriginalValues.Name);
            }
        }


        /// <summary>
        /// Gets or sets the description of the assembly.
        /// </summary>
        public string Description
        {
            get
            {
                return this.CurrentValues.Description;
            }

            set
            {
                this.SetPropertyValue("Description", ref this.CurrentValues.Description, value, this.OriginalValues.Description);
            }
        }


        /// <summary>
        /// Gets a value indicating whether the assembly is a group. A group does not have a
        /// unit of measurement or any details and is used to group together other assemblies in the database.
        /// </summary>
        public bool IsGroup
        {
            get
            {
                return this.CurrentValues.IsGroup;
            }

            internal set
            {
                this.SetPropertyValue<bool>("IsGroup", ref this.CurrentValues.IsGroup, value, this.OriginalValues.IsGroup);
            }
        }


        /// <summary>
        /// Gets or sets reference notes for the assembly.
        /// </summary>
        public string Note
        {
            get
            {
                return this.CurrentValues.Note;
            }

            set
            {
                this.SetPropertyValue("Note", ref this.CurrentValues.Note, value, this.OriginalValues.Note);
            }
        }


        /// <summary>
        /// Gets the user-defined calculation that uses the symbols of other assemblies
        /// in the database to calculate values for use in assembly details.
        /// </summary>
        public string Calculation
        {
            get
            {
                return this.CurrentValues.Calculation;
            }

            internal set
            {
                this.SetPropertyValue("Calculation", ref this.CurrentValues.Calculation, value, this.OriginalValues.Calculation);
            }
        }


        /// <summary>
        /// Gets the date and time that the assemmbly was last modified.
        /// </summary>
        public DateTime? LastModifiedAt
        {
            get
            {
                // DateTime.MinValue in the stored values means "not set" and is surfaced as null.
                return (this.CurrentValues.AuditDate == DateTime.MinValue) ? (DateTime?)null : this.CurrentValues.AuditDate;
            }

            internal set
            {
                // This is the inverse of the getter: null is stored as DateTime.MinValue.
                this.CurrentValues.AuditDate = value.HasValue ? value.GetValueOrDefault() : DateTime.MinValue;
            }
        }


        /// <summary>
        /// Gets or sets the name of the attached HTML, RTF, or PDF file associated the assembly.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", Justification = "Keep it simple for the client programmer.")]
        public string HelpAttachment
        {
            get
            {
                return this.CurrentValues.HelpAttachment;
            }

            set
            {
                this.SetPropertyValue("HelpAttachment", ref this.CurrentValues.HelpAttachment, value, this.OriginalValues.HelpAttachment);
            }
        }


        /// <summary>
        /// Gets the unit of measurement of the assembly.
        /// </summary>
        public UnitEntity Unit
        {
            get
            {
                this.unit = CheckEntityDeleted<UnitEntity>(this.unit);

                if (this.IsUnitReadPending)
                {
                    // Unlike Details, the unit is read through a UnitService by the stored unit
                    // name, without a read cache.
                    UnitService unitService = new UnitService(this.ConnectionInfo);
                    // Assigning through the property records the change against the original
                    // UnitName.
                    this.Unit = unitService.ReadUnit(this.CurrentValues.UnitName);
                }

                return this.unit;
            }

            internal set
            {
                // Keeps the entity reference and the UnitName key in step. The original key is
                // supplied lazily through the lambda.
                this.SetPropertyValue<UnitEntity>("Unit", ref this.unit, value, ref this.CurrentValues.UnitName, () => this.OriginalValues.UnitName, UnitEntity.GetNameKey(value));
            }
        }


        /// <summary>
        /// Gets a value indicating whether the <see cref="Unit"/> property hasn't been read yet but will be read if
        /// demanded.
        /// </summary>
        public bool IsUnitReadPending
        {
            get
            {
                // An empty unit name never triggers a read. Such an assembly simply returns a null
                // Unit.
                return !string.IsNullOrEmpty(this.UnitName) && this.unit == null && this.IsLazyReadingEnabled;
            }
        }
        #endregion // Public Properties


        #region Public Non-Property Methods

        /// <summary>
        /// Formats the name so that it always consists of digits and capital letters and is limited to a
        /// maximum number of characters.
        /// </summary>
        /// <param name="assemblyName">The assembly name to format.</param>
        [SuppressMessage("Microsoft.Design", "CA1055:UriReturnValuesShouldNotBeStrings", Justification = "Keep it simple for the client programmer.")]
        public static string FormatName(string assemblyName)
        {
            // The name is limited to MaximumNameLength (20) characters by the formatter.
            return ValueFormatter.FormatUserTextToDBText(assemblyName, MaximumNameLength, ValueFormatSkipNonDigitMode.SkipFirstDecimal);
        }

        #endregion


        #region Overridden Public Members
        /// <summary>
        /// Not supported for implementations of an <see cref="AssemblyEntity"/> abstract class.
        /// </summary>
        /// <exception cref="NotSupportedException">
        /// Always thrown.
        /// </exception>
        public override void Delete()
        {
            // Assemblies cannot be deleted through this entity, so every call throws.
            throw CreateDeleteNotSupportedException();
        }


        /// <summary>
        /// Gets a string representation of the entity.
        /// </summary>
        public override string ToString()
        {
            return "<" + this.GetType().Name + "> Name='" + this.Name + "', IsGroup=" + this.IsGroup;
        }
        #endregion


        #region Internal Properties
        internal AssemblyValues CurrentValues { get; set; }


        internal AssemblyValues OriginalValues
        {
            get
            {
                // The baseline is snapshotted from the current values on first access. After
                // SetOriginalValuesToNull, the next access takes a fresh snapshot.
                if (this.originalValues == null)
                {
                    this.CopyCurrentValuesToOriginalValues();
                }

                return this.originalValues;
            }

            set
            {
                this.originalValues = value;
            }
        }


        internal bool AreOriginalValuesNull
        {
            get
            {
                return this.originalValues == null;
            }
        }


        internal virtual int Id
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


        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get
            {
                // Written means the assembly has a positive Id. This is the same test the
                // lazy-read properties use.
                return this.Id > 0;
            }
        }


        internal string UnitName
        {
            get
            {
                // When a unit entity is loaded, its name key overwrites the stored name, so the
                // loaded entity wins over the stored value.
                if (this.unit != null)
                {
                    this.CurrentValues.UnitName = UnitEntity.GetNameKey(this.unit);
                }

                return this.CurrentValues.UnitName;
            }

            set
            {
                this.CurrentValues.UnitName = value ?? string.Empty;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating what type of PDF or HTML attachment is specified in <see cref="HelpAttachment"/>.
        /// </summary>
        internal int HelpTypeCode
        {
            get
            {
                return this.CurrentValues.HelpTypeCode;
            }

            set
            {
                this.SetPropertyValue("HelpTypeCode", ref this.CurrentValues.HelpTypeCode, value, this.OriginalValues.HelpTypeCode);
            }
        }


        internal bool IsNameModified
        {
            get
            {
                // Only an entity in the Modified state counts. A pending add never reports a
                // modified name.
                return this.EntityStateNoUpdate == EntityState.Modified && this.CurrentValues.Name != this.OriginalValues.Name;
            }
        }
        #endregion


        #region Internal Methods

        internal abstract void CopyCurrentValuesToOriginalValues();

        internal static bool ShouldReadWithAttachments(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(AssemblyEntity), typeof(AssemblyAttachmentEntityCollection), "Attachments");
        }

        internal static bool ShouldReadWithDetails(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(AssemblyEntity), typeof(AssemblyDetailEntityCollection), "Details");
        }

        internal static bool ShouldReadWithUnit(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(AssemblyEntity), typeof(UnitEntity), "Unit");
        }

        internal static int GetKey(AssemblyEntity entity)
        {
            // A null assembly, or one that is deleted or pending deletion, yields key 0, the same
            // as an unsaved assembly.
            return (entity != null && !entity.IsEntityStateDeletedOrDeletePending) ? entity.Id : 0;
        }


        /// <summary>
        /// Visits objects related to this <see cref="AssemblyEntity"/> in the graph of active objects tracked
        /// by the <see cref="ConnectionInfo"/> cache.
        /// </summary>
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            visitor.VisitEntities(this.details);
            visitor.VisitEntities(this.attachments);
            // The unit is visited with a setter so the visitor can replace the reference. The
            // details and attachments fields are passed as they are and may be null.
            visitor.VisitEntity(this.unit, e => this.Unit = e);
        }


        internal override object GetDataForRollback()
        {
            // Only Id and LastModifiedAt are restored on rollback. Other current values keep
            // whatever they hold.
            return new RollbackData()
            {
                Id = this.Id,
                LastModifiedAt = this.LastModifiedAt
            };
        }

        internal override void Rollback(object rollbackData)
        {
            RollbackData data = (RollbackData)rollbackData;

            this.Id = data.Id;
            this.LastModifiedAt = data.LastModifiedAt;
        }

        internal override void SetInvalidIdentity()
        {
            this.Id = NextPseudoInt32Id;
        }


        /// <exception cref="InvalidOperationException">The entity state is <see cref="EntityState.Invalid"/>.</exception>
        internal override void SerializeToCurrentValues()
        {
            // ensure these are always set even if the user never modifies them. 
            // it's a price we pay for potentially disjointed Assembly's where some details are from
            // on db instance and other details are from other

            ExecuteIfNotNull(this.unit, () => this.Unit = this.unit);
        }


        internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
        {
            if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
            {
                return false;
            }

            // Captures the details held before any read below, so the nested call can see the
            // collection both before and after loading.
            AssemblyDetailEntityCollection tempDetails = this.details;

            // With no read cache, the unit and details are not loaded here, but related entities
            // are still visited below.
            if (readCache != null)
            {
                // NOTE: We must use readCache here because this method must use the appropriate read cache set for
                // this AssemblyEntity, and not another one.
                // AssemblyEntity.ReadRelatedEntities is tasked with ensuring the readCache is appropriate based on the connection info however.

                if (this.IsUnitReadPending && AssemblyEntity.ShouldReadWithUnit(readOptions))
                {
                    // The unit is resolved through the cache set that belongs to this entity's
                    // connection.
                    this.Unit = readCache.UnitByNameCache.Resolve(serviceStrategyFactory, this.UnitName);
                }

                if (this.IsDetailsReadPending && AssemblyEntity.ShouldReadWithDetails(readOptions))
                {
                    this.ReadDetails(serviceStrategyFactory, readCache);
                }
            }

            // This runs even when nothing was read above, so details that are already loaded are
            // still walked.
            ReadRelatedEntities(serviceStrategyFactory, visitedEntities, tempDetails, this.details, readCaches);
            return true;
        }

        internal sealed override void SetOriginalValuesToNull()
        {
            // Clears the baseline. The next OriginalValues access snapshots the then-current
            // values.
            this.OriginalValues = null;
        }


        internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
        {
            base.OnBeforeInsertOrUpdate(context);

            // Always update LastModifiedAt when entity is explicitly in modified state.
            if (this.EntityStateNoUpdate == EntityState.Unchanged || this.EntityStateNoUpdate == EntityState.Modified)
            {
                // Entities in any other state, such as a pending add, keep their current
                // LastModifiedAt.
                this.LastModifiedAt = context.WriteDateTime;
            }

            if (this.EntityStateNoUpdate == EntityState.AddPending)
            {
                // A new entity gets empty collections where none were set. No database read
                // happens here, because only the fields are checked.
                this.EnsureDetailsExist();
                this.EnsureAttachmentsExists();
            }
        }
        #endregion // Internal Methods


        #region Other Methods
        internal void CopyTo(IServiceStrategyFactory serviceStrategyFactory, AssemblyEntity otherEntity, IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            if (otherEntity == null)
            {
                throw new ArgumentNullException("otherEntity");
            }

            // Reading this.Unit and this.Details here may trigger lazy reads. The same map is used
            // for every copy so shared entities can be reused across copies.
            otherEntity.Unit = DeepCopy(this.Unit, map);

            // Okay because this.Details is in the current graph which is cached...
            AssemblyDetailEntityCollection temp = otherEntity.Details;

            // Okay because if we don't throw, our readcachset will be set already...
            foreach (AssemblyDetailEntity detail in this.Details)
            {
                // Each detail is matched against the three standard-database detail types and
                // converted to its estimate counterpart. A detail of any other type is not copied.
                StandardDBAssemblyItemDetailEntity item = detail as StandardDBAssemblyItemDetailEntity;

                if (item != null)
                {
                    EstimateAssemblyItemDetailEntity itemResult = item.CopyToEstimateAssemblyItemDetail(serviceStrategyFactory, map);
                    temp.AddIgnoreReadOnly(itemResult);
                }

                StandardDBAssemblyItemTableDetailEntity table = detail as StandardDBAssemblyItemTableDetailEntity;

                if (table != null)
                {
                    EstimateAssemblyItemTableDetailEntity tableResult = table.CopyToEstimateAssemblyItemTableDetail(map);
                    temp.AddIgnoreReadOnly(tableResult);
                }

                StandardDBAssemblySelectAtTakeoffDetailEntity select = detail as StandardDBAssemblySelectAtTakeoffDetailEntity;

                if (select != null)
                {
                    EstimateAssemblySelectAtTakeoffDetailEntity selectResult = select.CopyToEstimateAssemblySelectAtTakeoffDetail(map);
                    temp.AddIgnoreReadOnly(selectResult);
                }
            }
        }
        #endregion // Other Methods


        #region Overridden Protected Methods
        /// <summary>
        /// Called prior to validation on every save during <see cref="Entity.EntityState"/> transition to <see cref="EntityState.Deleted"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnEntityStateChanged()
        {
            base.OnEntityStateChanged();
            // Only attachments that are already loaded are passed. Details are not touched on a
            // state change.
            this.SetDeletedAndClearIfNeeded(this.attachments);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Name is required and limited to 20 characters. Description (260) and Calculation
            // (200) are checked for length only.
            StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "Name", AssemblyEntity.MaximumNameLength, this.Name, results);
            StringValidator.TryValidatePropertyLength(propertyName, "Description", AssemblyEntity.MaximumDescriptionLength, this.Description, results);
            StringValidator.TryValidatePropertyLength(propertyName, "Calculation", AssemblyEntity.MaximumCalculationLength, this.Calculation, results);
        }
        #endregion


        #region Private Methods

        void ReadDetails(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
        {
            EstimateConnectionInfo estimateDBConnectionInfo = this.ConnectionInfo as EstimateConnectionInfo;

            if (estimateDBConnectionInfo != null)
            {
                IEstimateAssemblyServiceStrategy strategy = serviceStrategyFactory.CreateEstimateAssemblyServiceStrategy(estimateDBConnectionInfo, this.ReadOptions, readCache);

                // The connection type picks the strategy. If the connection is neither kind,
                // Details stays unset and the Details getter later supplies an empty collection.
                this.Details = strategy.ReadAssemblyDetails(this.Id);
            }

            StandardDBConnectionInfo standardDBConnectionInfo = this.ConnectionInfo as StandardDBConnectionInfo;

            if (standardDBConnectionInfo != null)
            {
                IStandardDBAssemblyServiceStrategy strategy = serviceStrategyFactory.CreateStandardDBAssemblyServiceStrategy(standardDBConnectionInfo, this.ReadOptions, readCache);

                this.Details = strategy.ReadAssemblyDetails(this.Id);
            }
        }


        void ReadAttachments(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
        {
            IAssemblyServiceStrategy strategy;

            EstimateConnectionInfo estimateConnectionInfo = this.ConnectionInfo as EstimateConnectionInfo;

            if (estimateConnectionInfo != null)
            {
                strategy = serviceStrategyFactory.CreateEstimateAssemblyServiceStrategy(estimateConnectionInfo, this.ReadOptions, readCache);
            }
            else
            {
                // Any connection that is not an estimate connection is cast to
                // StandardDBConnectionInfo. Any other connection type makes the cast throw
                // InvalidCastException.
                StandardDBConnectionInfo standardConnectionInfo = (StandardDBConnectionInfo)this.ConnectionInfo;
                strategy = serviceStrategyFactory.CreateStandardDBAssemblyServiceStrategy(standardConnectionInfo, this.ReadOptions, readCache);
            }

            this.Attachments = strategy.ReadAssemblyAttachmentsByAssemblyId(this.Id);
        }


        void EnsureDetailsExist()
        {
            if (this.details == null)
            {
                // The Details setter assigns ParentEntity too, so both assignments point at this
                // assembly.
                this.Details = new AssemblyDetailEntityCollection
                {
                    ParentEntity = this
                };
            }
        }


        void EnsureAttachmentsExists()
        {
            if (this.attachments == null)
            {
                this.Attachments = new AssemblyAttachmentEntityCollection
                {
                    ParentEntity = this
                };
            }
        }
        #endregion // Private Methods



        /// <summary>
        /// Holds the two values captured by GetDataForRollback and restored by Rollback.
        /// </summary>
        sealed class RollbackData
        {
            internal int Id { get; set; }

            internal DateTime? LastModifiedAt { get; set; }
        }
    }
}
