using System;
using System.Collections .Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DorriVia.Data;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation ;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents a formatted field entity for the current estimate database.
    /// </summary>
    [EntityCollectionType (typeof(FormattedFieldEntityCollection))]
    internal sealed class FormattedFieldEntity : Entity, IEquatable<FormattedFieldEntity>
    {
        /// <summary>
        /// Gets the maximum length of the OverrideFieldName property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal const int MaximumOverrideFieldNameLength = 100;

        /// <summary>
        /// Stays null until first read or assignment, so a null value here is what marks the child
        /// list as not yet loaded.
        /// </summary>
        private FormattedFieldListItemEntityCollection listItems;
        /// <summary>
        /// Created on first access through OriginalValues; while it stays null the entity reports
        /// no modifications.
        /// </summary>
        private FormattedFieldValues originalValues;
    
        /// <summary>
        /// Initializes a new instance of the <see cref="FormattedFieldEntity"/> class.
        /// </summary>
        public FormattedFieldEntity() : this(new FormattedFieldValues (), EntityState.AddPending)
        {
            // A new entity gets a pseudo identifier rather than zero; HasBeenWritten, Equals and
            // the lazy-read check all test Id > 0, so an unsaved instance never counts as stored.
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormattedFieldEntity"/> class.
        /// </summary>
        /// <param name="values">A <see cref="FormattedFieldValues"/> instance containing the names-value pairs for FormattedFieldEntity.</param>
        /// <param name="entityState">The EntityState of the current instance.</param>
        /// <remarks>This constructor is ONLY to be used when reading FormattedFieldEntity instances.</remarks>
        internal FormattedFieldEntity(FormattedFieldValues values, EntityState entityState) : base(entityState)
        {
            // The values object is held as given; both the reader and DeepCopy rely on this
            // instance becoming the live backing store.
            CurrentValues = values;
        }

        /// <summary>
        /// Gets or sets the target field of the formatted field.
        /// </summary>
        /// <remarks>Consumers should use the <see cref="TargetField" /> and <see cref="TargetFieldIndex" /> properties
        /// to determine which specific field the formatted field is targeted at. This property is null for generic autonumber formatted 
        /// fields that identify a <see cref="TargetField" /> of <see cref="FormattedFieldTarget.AutoNumber" /> and a <see cref="Kind" >Kind</see> of 
        /// <see cref="FormattedFieldKind.Generic" />.</remarks>
        [Key]
        public FormattedFieldTarget TargetField
        {
            get { return (FormattedFieldTarget)CurrentValues .TargetField ; }
            set
            {
                // The enum is stored as an int in the values object, so change tracking compares
                // the integer form against the original.
                SetPropertyValue("TargetField", ref CurrentValues.TargetField, (int) value, OriginalValues.TargetField);
            }
        }

        /// <summary>
        /// Gets or sets the target index of the formatted field which, in conjunction with the <see cref="TargetField" /> property, uniquely 
        /// identifies a specific field that the formatted field is targeted at.
        /// </summary>
        /// <remarks>Consumers should use the <see cref="TargetField" /> and <see cref="TargetFieldIndex" /> properties
        /// to determine which specific field the formatted field is targeted at. This property must be set to 0 for generic auto number formatted 
        /// fields identifying a <see cref="TargetField" /> of <see cref="FormattedFieldTarget.AutoNumber" /> and a <see cref="Kind" >Kind</see> of 
        /// <see cref="FormattedFieldKind.Generic" />.</remarks>
        [Key]
        public int TargetFieldIndex
        {
            get { return CurrentValues.TargetFieldIndex; }
            set
            {
                SetPropertyValue("TargetFieldIndex", ref CurrentValues.TargetFieldIndex, value, OriginalValues.TargetFieldIndex);
            }
        }

        /// <summary>
        /// Gets or sets the name of the custom field.
        /// </summary>
        /// <remarks>This property is null unless the formatted field kind is FormattedFieldKind.CustomField.
        /// This property must not be null if the formatted field kind is FormattedFieldKind.CustomField. 
        /// If this property is null or empty then the target index determines the associated custom field name or override field name based on the current cultural context.</remarks>
        public string OverrideFieldName 
        {
            get { return CurrentValues.OverrideFieldName; }
            set
            {
                SetPropertyValue("OverrideFieldName", ref CurrentValues.OverrideFieldName, value, OriginalValues.OverrideFieldName);
            }
        }

        /// <summary>
        /// Gets or sets the kind of the formatted field.
        /// </summary>
        public FormattedFieldKind Kind
        {
            get { return (FormattedFieldKind) CurrentValues.FormatKind ; }
            set
            {
                // Kind is kept as an int in FormatKind; an out-of-range enum value is stored as it
                // stands and is caught only by TryValidateProperty.
                SetPropertyValue("Kind", ref CurrentValues.FormatKind, (int) value, OriginalValues.FormatKind);
            }
        }

        /// <summary>
        /// Gets or sets the format of the formatted field if this formatted field corresponds to a type of data that supports
        /// standard or custom formatting. Otherwise returns null. 
        /// </summary>
        /// <remarks>For any custom field, you can define a set of list items for the field, which indicates that only the specific 
        /// list item values are valid for the custom field, and you define the format to be a non null or empty string for the formatted field. 
        /// In this scenario, the value indicated by the property is NOT a type of data format that can be interpreted by
        /// a <see cref="System.IFormattable"/>. Instead, the specified format is a data format that identifies a particular
        /// set of list items for a formatted field that correspond to database rows in either the EsX_FormattedField_ListItem or the EstX_FormattedField_ListItem table.
        /// For example, the estimator related list may follow the Dept type of formatting semantics such as, 1-1 to 99-99 where at least 1 of the 2 digits of the
        /// 2 sections separated by the hyphen are required and the values are not allowed to be 00-00. In this scenario, the list of valid list items using the semantics of
        /// the sample given would be added to the EsX_FormattedField_ListItem entity collection or the EstX_FormattedField_ListItem entity collection as necessary depending on the formatted field targeted using
        /// the <see cref="TargetField"/> and <see cref="TargetFieldIndex"/>. </remarks>
        public string Format
        {
            get { return CurrentValues.FormatString ; }
            set
            {
                SetPropertyValue("Format", ref CurrentValues.FormatString, value, OriginalValues.FormatString);
            }
        }

        /// <summary>
        /// Gets or sets the display name of the formatted field format or formatted field label when using list items.
        /// The format name is retrieved from a string resource based on the current culture.
        /// </summary>
        public string FormatDisplayName
        {
            get { return CurrentValues.FormatStringDisplayName ; }
            set
            {
                SetPropertyValue("FormatDisplayName", ref CurrentValues.FormatStringDisplayName, value, OriginalValues.FormatStringDisplayName);
            }
        }

        /// <summary>
        /// Gets the maximum allowable length of a list item value field( e.g. FormattedFieldListItemEntity.Value ) in this formatted field.
        /// </summary>
        public int MaximumListItemValueLength
        {
            get
            {
                // Applies to every target other than ProjectType and Estimator; list item
                // validation also falls back to 260 when a list item has no parent.
                int maximumLength = 260;
                if (TargetField == FormattedFieldTarget.ProjectType)
                {
                    // EsX_ProjectType.ProjTypeKey is char( 20 ) 
                    maximumLength = 20;
                }
                else if (TargetField == FormattedFieldTarget.Estimator)
                {
                    // EsX_Estimator.EstimatorKey is char( 30 )
                    maximumLength = 30;
                }

                // For example, an Estimator target limits each list item Value to 30 characters,
                // and a ProjectType target limits it to 20.
                return maximumLength;
            }
        }

        /// <summary>
        /// Gets or sets the related collection of <see cref="FormattedFieldListItemEntity"/> instances for
        /// <see cref="FormattedFieldEntity"/>.
        /// </summary>
        internal FormattedFieldListItemEntityCollection ListItems
        {
            // The read happens only once: after ReadListItems assigns the collection, listItems is
            // no longer null and IsListItemsReadPending turns false.
            get
            {
                // Lazy load ListItems if necessary
                if (IsListItemsReadPending == true)
                {
                    // If we are waiting to lazy read a valid 'listItems' then create a read cache
                    // to hold any new objects that are read that may already exist and use that.
                    EntityReadCacheSet readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
                    // The factory is disposed as soon as the read finishes; the collection it
                    // returns is kept.
                    using (IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        ReadListItems(serviceStrategyFactory, readCache);
                    }
                }

                // When no read is pending, such as for an unsaved entity or with lazy reading off,
                // an empty collection is created so callers never receive null.
                EnsureListItemsExists();
                return listItems;
            }

            set
            {
                // Assigning through this setter reparents every item already in the collection;
                // assigning null detaches the collection without touching its items.
                listItems = value;
                if (listItems != null)
                {
                    listItems.ParentEntity = this;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the child lazy read of list items is pending.
        /// </summary>
        internal bool IsListItemsReadPending
        {
            get
            {
                // An entity that has never been stored (Id <= 0) has no rows to read, so it gets
                // an empty collection and no database call.
                return Id > 0 &&
                       listItems == null &&
                       IsLazyReadingEnabled == true;
            }
        }

        /// <summary>
        /// Gets whether this entity instance exists in the standard DB, the estimate DB, or both.
        /// </summary>
        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.StandardDBAndEstimate ; }
        }

        /// <summary>
        /// Gets a value indicating whether the target of the <see cref="FormattedFieldValues"/> has been modified since it was read.
        /// </summary>
        internal bool IsTargetModified
        {
            get
            {
                // Only changes to TargetField and TargetFieldIndex count here; changes to any
                // other property leave this false.
                return (EntityStateNoUpdate == EntityState.Modified &&
                        (CurrentValues.TargetField != OriginalValues.TargetField ||
                         CurrentValues.TargetFieldIndex != OriginalValues.TargetFieldIndex));
            }
        }

        /// <summary>
        /// Gets or sets the unique identifier for the <see cref="FormattedFieldEntity"/>.
        /// </summary>
        internal int Id
        {
            get { return CurrentValues.Id; }
            set { CurrentValues.Id = value; }
        }

        /// <summary>
        /// Gets or sets the current property values for the <see cref="FormattedFieldEntity"/>.
        /// </summary>
        internal FormattedFieldValues CurrentValues { get; private set; }

        /// <summary>
        /// Gets or sets the original property values (e.g. the values as they were originally read)
        /// for the <see cref="FormattedFieldEntity"/>.
        /// </summary>
        internal FormattedFieldValues OriginalValues
        {
            get
            {
                // The snapshot is taken on first access, usually the first setter call, so it
                // captures the values as they stood before that change.
                if (originalValues == null)
                {
                    // Need to keep the original values around to keep track of properties that have been modified.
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
                // If we haven't ever set original values yet, then nothing has been modified
                if (originalValues == null)
                {
                    // No snapshot means no setter has run since the read or the last write, so
                    // nothing can differ.
                    return true;
                }

                // Make sure all properties are serialized to their "current" equivalent values
                SerializeToCurrentValues ();

                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="FormattedFieldEntity"/> has ever been written or not.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // Pseudo identifiers are never positive, so only a stored row has Id > 0.
            get { return Id > 0; }
        }

        #region IEquatable<FormattedFieldEntity> Members

        /// <summary>
        /// Indicates whether the current <see cref="FormattedFieldEntity"/> is equal to another <see cref="FormattedFieldEntity"/>.
        /// </summary>
        /// <param name="other">An <see cref="FormattedFieldEntity" /> to compare with this <see cref="FormattedFieldEntity" />.</param>
        public bool Equals(FormattedFieldEntity other)
        {
            if (other == null)
            {
                return false;
            }

            // Does a direct reference check on the instances and returns true if they're the same
            if (object.ReferenceEquals(this, other) == true)
            {
                return true;
            }

            // Ids are only considered equal if the entities are considered read-compatible and the Id values are the same.
            return
                IsCompatibleConnectionInfo (other.ConnectionInfo) == true &&
                Id  == other.Id && Id  > 0;
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            FormattedFieldEntity other = obj as FormattedFieldEntity;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Serves as a hash code for this <see cref="FormattedFieldEntity"/>, suitable for use in hashing algorithms and
        /// data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for this <see cref="FormattedFieldEntity"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash depends only on Id, so changing Id (on save or rollback) while the entity
            // is in a hashed set leaves it in the wrong bucket.
            return ComputeHashCode(Id);
        }
        #endregion

        /// <summary>
        /// Returns a string that represents the current <see cref="FormattedFieldEntity"/>.
        /// </summary>
        public override string ToString()
        {
            return string.Concat("<", GetType().Name, "> TargetField='", TargetField.ToString(), "', TargetFieldIndex=", TargetFieldIndex.ToString());
        }

        /// <summary>
        /// Marks this entity to be deleted the next time changes are saved.
        /// </summary>
        public override void Delete()
        {
            SetDeletePending();
        }

        /// <summary>
        /// Gets the unique identifier from the specified entity or returns 0 if the entity was null or marked as being deleted or pending deletion.
        /// </summary>
        internal static int GetKey(FormattedFieldEntity entity)
        {
            // Callers receive 0 for a null, deleted or delete-pending parent, and list items store
            // that value as their foreign key.
            return ((entity != null && entity.IsEntityStateDeletedOrDeletePending == false) ? entity.Id : 0);
        }

        /// <summary>
        /// Performs a deep copy of the current <see cref="FormattedFieldEntity"/>.
        /// </summary>
        /// <param name="map">A Dictionary of maps between types and the Entity instances that have already been deep copied for those types.</param>
        /// <returns>An <see cref="Entity"/> instance containing the deep copy of the current <see cref="FormattedFieldEntity"/>.</returns>
        internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
        {
            FormattedFieldEntity deepCopy = CreateDeepCopy<FormattedFieldEntity>(map);

            // The copy gets its own values object so that edits to the copy do not reach the
            // source.
            deepCopy.CurrentValues = CurrentValues.ShallowCopy();
            // The original snapshot is the source's current state with Id 0, so the copy tracks
            // changes against those values while still counting as unsaved.
            deepCopy.OriginalValues = CurrentValues.ShallowCopy();
            deepCopy.OriginalValues.Id = 0;
            // Gives the copy a fresh pseudo Id so it is never treated as the same row as the
            // source.
            deepCopy.SetInvalidIdentity();
            // Reading ListItems here may trigger a lazy read on the source; the copied collection
            // is then attached to the copy through the setter.
            deepCopy.ListItems = ListItems.DeepCopy(map);
            return deepCopy;
        }

        /// <summary>
        /// Invokes the visitor with any related entities that also need to be visited.
        /// </summary>
        /// <param name="visitor">A <see cref="EntityVisitor" /> instance.</param>
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // The field is passed, not the property, so visiting never triggers a lazy read; a
            // null list is passed through as is.
            visitor.VisitEntities(listItems);
        }

        /// <summary>
        /// Gets a value that, when passed to Rollback(object), can cause this instance to roll back its state
        /// to the moment when this method was originally called.
        /// </summary>
        internal override object GetDataForRollback()
        {
            // Only Id is captured, because a failed write may have replaced the pseudo Id with a
            // stored one.
            return Id;    // Returned value must be serializable
        }

        /// <summary>
        /// Rolls back internal property values and state associated with this instance using the provided value.
        /// </summary>
        /// <param name="rollbackData">This is the value that was returned by GetDataForRollback().</param>
        internal override void Rollback(object rollbackData)
        {
            Id = (int) rollbackData;
        }

        /// <summary>
        /// Sets any internal property values and state associated with this Entity instance to a known, invalid value
        /// to prepare the instance for assignment to an entirely different entity instance.
        /// </summary>
        internal override void SetInvalidIdentity()
        {
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Serializes any properties using non-foundation types (such as enumerations) to their
        /// foundation equivalent types (such as integer) within the CurrentValues.
        /// </summary>
        internal override void SerializeToCurrentValues()
        {
            // Nothing to be done since we're using foundation types for all our property values
        }

        /// <summary>
        /// Sets the OriginalValues of the current instance to null.
        /// </summary>
        internal override void SetOriginalValuesToNull()
        {
            // The next access to OriginalValues takes a new snapshot, so the state after the write
            // becomes the baseline.
            OriginalValues   = null;
        }

        /// <summary>
        /// Performs actions when a before insert or update occurs.
        /// </summary>
        /// <param name="context">An <see cref="EntityWriteContext" /> instance containing the context within which write operations are executing.</param>
        internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
        {
            base.OnBeforeInsertOrUpdate(context);

            // We only need to write a list of list items if this instance is a new instance to insert
            if (EntityStateNoUpdate == EntityState.AddPending)
            {
                // A new entity always has a collection to write, even an empty one, before the
                // insert runs.
                EnsureListItemsExists();
            }
        }

        /// <summary>
        /// Performs actions when the <see cref="Entity.EntityState"/> of the <see cref="Entity"/> instance changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnEntityStateChanged()
        {
            base.OnEntityStateChanged();

            // Let all the child related entities know that the state of their parent has changed
            this.SetDeletedAndClearIfNeeded(listItems);
        }

        /// <summary>
        /// Tries to validate the property with the given name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // Cannot be less than the minimum value of the FormattedFieldTarget enum
            ValueValidator.TryValidatePropertyInRange(propertyName, "TargetField", 0, Int32.MaxValue, (int) TargetField, results);

            // Cannot be less than 0
            ValueValidator.TryValidatePropertyInRange(propertyName, "TargetFieldIndex", 0, Int32.MaxValue, TargetFieldIndex, results);

            // Cannot be less than the minimum value of the FormattedFieldKind enum
            ValueValidator.TryValidatePropertyInRange(propertyName, "Kind", 0, Int32.MaxValue, (int) Kind, results);

            // Only the length is checked here; a null or empty name passes.
            StringValidator.TryValidatePropertyLength(propertyName, "OverrideFieldName", MaximumOverrideFieldNameLength, OverrideFieldName, results);
        }

        #region Implementation
        private void ReadListItems(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
        {
            // Any connection that is not an estimate connection is cast to the standard database
            // connection; any other kind throws InvalidCastException.
            EstimateConnectionInfo connectionInfo = ConnectionInfo as EstimateConnectionInfo;

            // Don't use the property here so we don't try to lazy read it again
            if (connectionInfo != null)
            {
                IEstimateServiceStrategy estimateServiceStrategy = serviceStrategyFactory.CreateEstimateServiceStrategy(connectionInfo, ReadOptions , readCache);
                // Assigning through the ListItems setter sets the parent on every item read.
                ListItems = estimateServiceStrategy.ReadFormattedFieldListItemsByFormattedFieldId(Id);
            }
            else
            {
                StandardDBConnectionInfo standardDBConnectionInfo = (StandardDBConnectionInfo) ConnectionInfo;

                IStandardDBServiceStrategy standardDBServiceStrategy = serviceStrategyFactory.CreateStandardDBServiceStrategy(standardDBConnectionInfo, ReadOptions , readCache);
                ListItems = standardDBServiceStrategy.ReadFormattedFieldListItemsByFormattedFieldId(Id);
            }
        }

        private void EnsureListItemsExists()
        {
            if (listItems == null)
            {
                // The ParentEntity initializer sets the parent before the setter assigns it again;
                // with an empty collection neither pass changes any item.
                ListItems = new FormattedFieldListItemEntityCollection {ParentEntity = this};
            }
        }

        internal static bool ShouldReadWithListItems(EntityReadOptions readOptions)
        {
            // A null options object means the list items are not read with the field.
            return(readOptions != null) && (readOptions.ShouldReadWith(typeof(FormattedFieldEntity), typeof(FormattedFieldListItemEntityCollection), "ListItems"));
        }

        #endregion
    }
}
