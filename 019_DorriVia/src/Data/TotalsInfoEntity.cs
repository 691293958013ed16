namespace DorriVia.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using DorriVia.Data.EntityValues;
    using DorriVia.Data.Validation;

    /// <content>
    /// Contains the <see cref="TotalsInfoEntity"/> partial class definition.
    /// </content>
    public sealed partial class TotalsInfoEntity : Entity, IEquatable<TotalsInfoEntity>
    {
        #region Fields (3) 
            private double? addonsTotal;
            private StandardDBLinkEntity totalsPageTemplateStandardDBLink;
            private _TotalsViewValues originalValues;

        #endregion Fields 

        #region Constructors (4) 

            /// <summary>
            /// Determines whether the totals page template standard database link should be read eagerly.
            /// </summary>
            /// <param name="readOptions">The read options specifying the child entities to be read eagerly.</param>
            /// <returns><see langword="true"/> if the child entities specified in <paramref name="readOptions"/> should be read
            /// eagerly as part of reading a <see cref="TotalsInfoEntity"/>; otherwise, <see langword="false"/>.</returns>
            internal static bool ShouldReadWithTotalsPageTemplateStandardDBLink(EntityReadOptions readOptions)
            {
                // A null readOptions means nothing is read eagerly. The link is named by the same
                // property string the options use.
                return (readOptions != null) && readOptions.ShouldReadWith(typeof(TotalsInfoEntity), typeof(StandardDBLinkEntity), "TotalsPageTemplateStandardDBLink");
            }

            /// <summary>
            /// Creates a new <see cref="TotalsInfoEntity"/>.
            /// </summary>
            internal TotalsInfoEntity()
                : this(new _TotalsViewValues(), EntityState.AddPending)
            {
                // A pseudo id marks an entity that is not yet written. HasBeenWritten counts only
                // ids greater than zero as written.
                this.Id = NextPseudoInt32Id;
            }

            /// <summary>
            /// Creates a new <see cref="TotalsInfoEntity"/>.
            /// </summary>
            internal TotalsInfoEntity(_TotalsViewValues values, EntityState entityState)
                : base(entityState)
            {
                this.CurrentValues = values;
            }

            /// <summary>
            /// Creates a new <see cref="TotalsInfoEntity"/>.
            /// </summary>
            internal TotalsInfoEntity(_TotalsValues values, EntityState entityState)
                : base(entityState)
            {
                // Only the identity, the recalculation flag, the note and the template fields are
                // copied. The cost totals, hours and item count keep their default values in
                // entities built this way.
                _TotalsViewValues totalsViewValues = new _TotalsViewValues();
                totalsViewValues.Id = values.Id;
                totalsViewValues.RequiresRecalculation = values.RequiresRecalculation;
                totalsViewValues.Note = values.Note;
                totalsViewValues.TemplateName = values.TemplateName;
                totalsViewValues.TemplateParentDataSourceId = values.TemplateParentDataSourceId;
                this.CurrentValues = totalsViewValues;
            }

        #endregion Constructors 

        #region Properties (24) 

            /// <summary>
            /// Gets information on the database connection associated with the <see cref="TotalsInfoEntity"/>.
            /// </summary>
            /// <value>A <see cref="EstimateConnectionInfo"/> that identifies the connection to the specific estimate instance containing the <see cref="TotalsInfoEntity"/>. This value is typically derived from the <see cref="ISecurityContext"/> instance used to control access to the estimating database.</value>
            public new EstimateConnectionInfo ConnectionInfo
            {
                get
                {
                    return (EstimateConnectionInfo)base.ConnectionInfo;
                }

                internal set
                {
                    base.ConnectionInfo = value;
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether recalculation is required.
            /// </summary>
            /// <value>A value indicating if recalculation is required.</value>
            public bool RequiresRecalculation
            {
                get
                {
                    return this.CurrentValues.RequiresRecalculation;
                }

                internal set
                {
                    // SetPropertyValue receives the original value so it can compare the new value
                    // against it when tracking changes. Reading OriginalValues here takes the
                    // snapshot before the field is overwritten.
                    this.SetPropertyValue<bool>("RequiresRecalculation", ref this.CurrentValues.RequiresRecalculation, value, this.OriginalValues.RequiresRecalculation);
                }
            }
            #region TotalsViewProperties (6)
                /// <summary>
                /// Gets the total labor of all items associated with the estimate.
                /// </summary>
                /// <value>A decimal indicating the total labor for the estimate.</value>
                public double LaborTotal
                {
                    get
                    {
                        return this.CurrentValues.Labor;
                    }
                }

                /// <summary>
                /// Gets the total material of all items associated with the estimate.
                /// </summary>
                /// <value>A decimal indicating the total material for the estimate.</value>
                public double MaterialTotal
                {
                    get
                    {
                        return this.CurrentValues.Material;
                    }
                }

                /// <summary>
                /// Gets the total subcontract of all items associated with the estimate.
                /// </summary>
                /// <value>A decimal indicating the total subcontract for the estimate.</value>
                public double SubcontractTotal
                {
                    get
                    {
                        return this.CurrentValues.Sub;
                    }
                }

                /// <summary>
                /// Gets the total equipment of all items associated with the estimate.
                /// </summary>
                /// <value>A decimal indicating the total equipment for the estimate.</value>
                public double EquipmentTotal
                {
                    get
                    {
                        return this.CurrentValues.Equipment;
                    }
                }

                /// <summary>
                /// Gets the total other of all items associated with the estimate.
                /// </summary>
                /// <value>A decimal indicating the total other for the estimate.</value>
                public double OtherTotal
                {
                    get
                    {
                        return this.CurrentValues.Other;
                    }
                }

                /// <summary>
                /// Gets the total addons of all the cost codes that are associated with the estimate.
                /// </summary>
                /// <value>A decimal indicating the total addons for the estimate.</value>
                public double? AddonsTotal
                {
                    get
                    {
                        // While recalculation is required, the stored add-ons value is hidden as
                        // null rather than returned stale. For example, 1250.0 stored with
                        // RequiresRecalculation true reads as null, and reads as 1250.0 again once
                        // the flag clears.
                        return this.RequiresRecalculation ? default (double?) : this.addonsTotal;
                    }

                    internal set
                    {
                        // This bypasses SetPropertyValue, so changing add-ons never marks the
                        // entity changed. It is a calculated value, not a persisted column.
                        this.addonsTotal = value;
                    }
                }
            #endregion
            #region EstimateProperties (7)
                /// <summary>
                /// Gets the total labor hours for the estimate. This value is equal to the sum of the manual labor hours and labor crew hours.
                /// </summary>
                /// <value>A decimal indicating the total labor hours for the estimate.</value>
                public double LaborManHoursTotal
                {
                    get
                    {
                        return this.CurrentValues.LaborManHours;
                    }
                }

                /// <summary>
                /// Gets the total labor crew hours for the estimate. This value is calculated based on the crews associated with the cost codes.
                /// </summary>
                /// <value>A decimal indicating the total labor crew hours for the estimate.</value>
                public double LaborCrewHoursTotal
                {
                    get
                    {
                        return this.CurrentValues.LaborCrewHours;
                    }
                }

                /// <summary>
                /// Gets the total equipment manual hours for the estimate.  This value is equal to the sum of the equipment manual hours and equipment crew hours.
                /// </summary>
                /// <value>A decimal indicating the total equipment hours for the estimate.</value>
                public double EquipmentManHoursTotal
                {
                    get
                    {
                        return this.CurrentValues.EquipManHours;
                    }
                }

                /// <summary>
                /// Gets the total equipment crew hours for the estimate.  This value is calculated based on the crews associated with the cost codes.
                /// </summary>
                /// <value>A decimal indicating the total equipment crew hours for the estimate.</value>
                public double EquipmentCrewHoursTotal
                {
                    get
                    {
                        return this.CurrentValues.EquipCrewHours;
                    }
                }

                /// <summary>
                /// Gets a value that represents the amount of items that are in the estimate - not including items that are in sections and group items.
                /// </summary>
                /// <value>A calculated integer representing the number of items in the estimate.</value>
                public int ItemCount
                {
                    get
                    {
                        return this.CurrentValues.ItemCount;
                    }
                }

                /// <summary>
                /// Gets or sets the text value of the Notes tab of the estimate.
                /// </summary>
                /// <value>A string value indicating the note of the estimate.</value>
                public string Note
            {
                get
                {
                    return this.CurrentValues.Note;
                }

                internal set
                {
                    // The snapshot is taken by OriginalValues before the ref field changes, so the
                    // original note is preserved.
                    this.SetPropertyValue("Note", ref this.CurrentValues.Note, value, this.OriginalValues.Note);
                }
            }

            /// <summary>
            /// Gets or sets the totals page template name stored at the time of creation.
            /// </summary>
            /// <value>A value indicating the totals page template name stored at the time of creation.</value>
            public string TotalsPageTemplateName 
            { 
                    get
                    { 
                        return this.CurrentValues.TemplateName;
                    }

                internal set
                { 
                    // This goes through the same change tracking as Note. The length limit is
                    // checked separately in TryValidateProperty.
                    this.SetPropertyValue("TotalsPageTemplateName", ref this.CurrentValues.TemplateName, value, this.OriginalValues.TemplateName);
                }
            }
          #endregion
            /// <summary>
            /// Gets the standard database link entity that the totals view template was created from, which will be loaded on demand.
            /// </summary>
            /// <value>
            /// A <see cref="StandardDBLinkEntity"/> containing the default totals view template for the estimate or <see langword="null"/> if either no totals view template is associated with the estimate or the totals view template used to create the estimate has been deleted since the estimate was created.
            /// </value>
public StandardDBLinkEntity TotalsPageTemplateStandardDBLink
            {
                get
                {
                    // The cached link goes through CheckEntityDeleted before the pending check, so
                    // the check below sees the result of that call rather than the previously
                    // cached reference.
                    this.totalsPageTemplateStandardDBLink = CheckEntityDeleted(this.totalsPageTemplateStandardDBLink);

                    // A read happens only when a nonzero template id is stored, nothing is cached
                    // and lazy reading is enabled. An id of 0 never triggers a read, so the getter
                    // returns null.
                    if (this.IsTotalsPageTemplateStandardDBLinkReadPending)
                    {
                        // The service shares this entity's connection and read options, so
                        // anything read eagerly through the link follows the same options as the
                        // entity.
                        StandardDBLinkService service = new StandardDBLinkService(this.ConnectionInfo)
                        {
                            ReadOptions = this.ReadOptions
                        };
                        // The result is cached in the field, so later gets skip the read while it
                        // stays non-null. If the read returns null, the next get reads again.
                        this.totalsPageTemplateStandardDBLink = service.ReadStandardDBLinkById(this.CurrentValues.TemplateParentDataSourceId);
                    }

                    return this.totalsPageTemplateStandardDBLink;
                }

                internal set
                {
                    // This sets the reference and the stored TemplateParentDataSourceId together,
                    // using the key taken from the new value. The original id is passed as a
                    // delegate, so the OriginalValues snapshot is only taken if the setter needs
                    // it.
                    this.SetPropertyValue<StandardDBLinkEntity, int>("TotalsPageTemplateStandardDBLink", ref this.totalsPageTemplateStandardDBLink, value, ref this.CurrentValues.TemplateParentDataSourceId, () => this.OriginalValues.TemplateParentDataSourceId, StandardDBLinkEntity.GetKey(value));
                }
            }

            /// <summary>
            /// Gets value indicating whether the totals page template standard database link is pending a lazy read.
            /// </summary>
            /// <value>
            /// <see langword="true"/> if the totals page template standard database link is "empty" because it has not yet been read yet due to lazy reading semantics; otherwise, <see langword="false"/>.
            /// </value>
            public bool IsTotalsPageTemplateStandardDBLinkReadPending
            {
                get
                {
                    // All three conditions must hold. Once the field is non-null, the id is no
                    // longer consulted. With lazy reading disabled, an unread link stays null and
                    // is never fetched from here.
                    return (this.TotalsPageTemplateStandardDBLinkId != default(int)) && (this.totalsPageTemplateStandardDBLink == null) && this.IsLazyReadingEnabled;
                }
            }

            /// <summary>
            /// Gets the total DB count of the updated items.
            /// </summary>
            internal int TotalUpdateDBCount
            {
                get
                {
                    return this.CurrentValues.TotalUpdateDbCount;
                }
            }
            #region Entity Infrastructure (4)
                /// <summary>
                /// Gets a value indicating which databases this entity affects when being saved.
                /// </summary>
                /// <value>
                /// A value indicating which databases this entity affects when being saved.
                /// </value>
                internal override EntityDBTypes EntityDBTypes
                {
                    get
                    {
                        return EntityDBTypes.Estimate;
                    }
                }

                /// <summary>
                /// Gets the current values.
                /// </summary>
                internal _TotalsViewValues CurrentValues { get; } 

                /// <summary>
                /// Gets or sets the original values.
                /// </summary>
                internal _TotalsViewValues OriginalValues
                { 
                    get
                    {
                        // The snapshot is taken lazily on first access, normally from a setter
                        // just before the first change. Until then no copy exists and the entity
                        // counts as unchanged.
                        if (this.originalValues == null)
                        {
                            // The copy is shallow, which is enough because the compared fields are
                            // value types and strings.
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
                /// Gets a value indicating whether every property in <see cref="CurrentValues" /> is equal to the corresponding property in <see cref="OriginalValues" />.
                /// </summary>
                internal override bool AreCurrentValuesEqualToOriginalValues
                {
                    get
                    {
                        // If no snapshot was ever taken, nothing was set, so the values are
                        // treated as equal without comparing.
                        if (this.originalValues == null)
                        {
                            return true;
                        }

                        // The link reference is pushed into the id column first, so a changed link
                        // shows up in the comparison below.
                        this.SerializeToCurrentValues();
                        return this.CurrentValues.ValuesEqual(this.OriginalValues);
                    }
                }
            #endregion
            #region Foreign-Key columns
                /// <summary>
                /// Gets DB Local Id for the <see cref="TotalsInfoEntity"/>
                /// </summary>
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

                /// <summary>
                /// Gets or sets the ID of the totals page template standard database link used by the entity.
                /// </summary>
                internal int TotalsPageTemplateStandardDBLinkId
                {
                    get
            {
                        return this.CurrentValues.TemplateParentDataSourceId;
            }

                    set
                    {
                        // This writes the same column as the TotalsPageTemplateStandardDBLink
                        // setter but leaves a cached link object untouched.
                        this.SetPropertyValue<int>("TotalsPageTemplateStandardDBLinkId", ref this.CurrentValues.TemplateParentDataSourceId, value, this.OriginalValues.TemplateParentDataSourceId);
                    }
                }
            #endregion
        #endregion Properties 

        #region Methods (14) 

            /// <summary>
            /// Gets a value indicating whether the entity has been written to the database.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override bool HasBeenWritten
            {
                get
                {
                    return this.Id > 0;
                }
            }

            /// <summary>
            /// Deletes the current entity in the database.
            /// </summary>
            public override void Delete()
            {
                // Totals cannot be deleted through the entity, so this always throws.
                throw CreateDeleteNotSupportedException();
            }

            /// <summary>
            /// Checks if specified <see cref="TotalsInfoEntity"/> instance is equal to the current instance; Entities are the same in the DB, if the local ids are the same.
            /// </summary>
            /// <param name="other">A <see cref="TotalsInfoEntity"/> that is compared to the current instance.</param>
            /// <returns><see langword="true"/> if both are the same; otherwise, <see langword="false"/>.</returns>
            public bool Equals(TotalsInfoEntity other)
            {
                if (other == null)
                {
                    return false;
                }
                else if (object.ReferenceEquals(this, other))
                {
                    return true;
                }
                else
                {
                    // Two distinct unsaved entities with id 0 are never equal, even on the same
                    // connection. Entities with equal ids are equal only on a compatible
                    // connection.
                    return this.IsCompatibleConnectionInfo(other.ConnectionInfo) && (this.Id == other.Id) && (this.Id != default(int));
                }
            }

            /// <summary>
            /// Checks if specified <see cref="Object"/> is equal to the current instance; Entities are the same in the DB, if the local ids and connections are the same.
            /// </summary>
            /// <param name="obj">An <see cref="Object"/> that is compared to the current instance.</param>
            /// <returns><see langword="true"/> if both are the same; otherwise, <see langword="false"/>.</returns>
            public override bool Equals(object obj)
            {
                TotalsInfoEntity totalsInfo = obj as TotalsInfoEntity;
                // The cast yields null for other types, which then compare unequal.
                return (totalsInfo != null) && this.Equals(totalsInfo);
            }

            /// <summary>
            /// Gets a hash code that is compatible with the standard <see cref="object.GetHashCode"/> and <see cref="object.Equals(object)"/> methods that considers all instances referring to the same estimate database record as being equal.
            /// </summary>
            /// <returns>A hash code that is compatible with the standard <see cref="object.GetHashCode"/> and <see cref="object.Equals(object)"/> methods that considers all entities referring to the same estimate database record as being equal.</returns>
            public override int GetHashCode()
            {
                // The hash uses only the id, so it stays consistent with Equals, which
                // additionally requires a compatible connection.
                return ComputeHashCode(this.Id);
            }

            /// <summary>
            /// Returns a <see cref="System.String"/> that represents the name of this instance.
            /// </summary>
            /// <returns>A <see cref="System.String"/> that represents the name of this instance.</returns>
            public override string ToString()
            {
                return "<" + this.GetType().Name + ">";
            }

            /// <summary>
            /// Visits all the related entities of this <see cref="TotalsInfoEntity"/>.
            /// </summary>
            /// <param name="visitor">The entity visitor.</param>
            internal override void VisitRelatedEntities(EntityVisitor visitor)
            {
                // The visitor may replace the link. The callback assigns through the property so
                // the id column stays in step.
                visitor.VisitEntity<StandardDBLinkEntity>(this.totalsPageTemplateStandardDBLink, e => this.TotalsPageTemplateStandardDBLink = e);
            }

            /// <summary>
            /// Gets an object that stores data required for rolling back the entity to unchanged state (see <see cref="Rollback" />).
            /// </summary>
            /// <returns>The data required for rolling back the entity to unchanged state.</returns>
            internal override object GetDataForRollback()
            {
                // Only the id is saved. Rollback restores it, undoing a pseudo id or an id
                // assigned during a failed save.
                return this.Id;
            }

            /// <summary>
            /// Rolls back the entity to unchanged state.
            /// </summary>
            /// <param name="rollbackData">The data required for rolling back the entity to unchanged state.</param>
            internal override void Rollback(object rollbackData)
            {
                // The rollback data must be the boxed int returned by GetDataForRollback, or the
                // cast throws.
                this.Id = (int)rollbackData;
            }

            /// <summary>
            /// Sets the identity of the current entity to a value that indicates the entity is invalid.
            /// </summary>
            internal override void SetInvalidIdentity()
            {
                // A fresh pseudo id makes HasBeenWritten false and breaks equality with any stored
                // record.
                this.Id = NextPseudoInt32Id;
            }

            /// <summary>
            /// Serializes the object references into the current values property.
            /// </summary>
            internal override void SerializeToCurrentValues()
            {
                // Reassigning the cached link to itself runs the setter, copying its key into
                // TemplateParentDataSourceId. This happens only when a link is loaded.
                Entity.ExecuteIfNotNull(this.totalsPageTemplateStandardDBLink, () => this.TotalsPageTemplateStandardDBLink = this.totalsPageTemplateStandardDBLink);
            }

            /// <summary>
            /// Reads relates entities using eager reads instead of lazy reads.
            /// </summary>
            /// <param name="serviceStrategyFactory">The service strategy factory.</param>
            /// <param name="visitedEntities">The entities that have been visited so far when reading eagerly recursively.</param>
            /// <param name="readOptions">The read options specifying which entities should be read eagerly.</param>
            /// <param name="readCaches">A dictionary containing the read cache associated with each estimate, standard company, or standard pricebook instance.</param>
            /// <param name="readCache">
            /// When this method returns, contains read cache corresponding to the entity.
            /// This parameter is passed uninitialized.
            /// </param>
            /// <returns><see langword="true"/> if the entity was not previously visited and related entities have been read eagerly; otherwise, <see langword="false"/>.</returns>
            internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
            {
                // If the base reports the entity as already visited or not readable, stop here to
                // avoid recursing through cycles.
                if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
                {
                    return false;
                }

                // The link is resolved from the shared read cache only when the cache exists, the
                // link is still unread and the options ask for it eagerly.
                if ((readCache != null) && this.IsTotalsPageTemplateStandardDBLinkReadPending && ShouldReadWithTotalsPageTemplateStandardDBLink(readOptions))
                {
                    // This assigns through the setter, so the id and the reference stay
                    // consistent.
                    this.TotalsPageTemplateStandardDBLink = readCache.StandardDBLinkCache.Resolve(serviceStrategyFactory, this.TotalsPageTemplateStandardDBLinkId);
                }

                return true;
            }

            /// <summary>
            /// Sets the <see cref="OriginalValues" /> property to null.
            /// </summary>
            internal override void SetOriginalValuesToNull()
            {
                // Clearing the snapshot makes the current values the new baseline. The next change
                // takes a fresh copy.
                this.OriginalValues = null;
            }

            /// <summary>
            /// Validates the specified property.
            /// </summary>
            /// <param name="propertyName">The property name.</param>
            /// <param name="results">The validation results for the property.</param>
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override void TryValidateProperty(string propertyName, ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results)
            {
                // Only TotalsPageTemplateName has a rule. It is checked against
                // MaximumTotalsPageTemplateNameLength (100) whenever this property name is
                // validated.
                Validation.StringValidator.TryValidatePropertyLength(propertyName, "TotalsPageTemplateName", MaximumTotalsPageTemplateNameLength, this.TotalsPageTemplateName, results);
            }
        #endregion Methods 
        #region Constants

            /// <summary>
            /// Maximum Length of the 'TotalsPageTemplateName' Field
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public const int MaximumTotalsPageTemplateNameLength = 100;
        #endregion
    }
}
