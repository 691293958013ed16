using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DorriVia.Data.Validation;
using DorriVia.Licensing;

namespace DorriVia.Data
{
    /// <summary>
    /// SelfPerform information for an <see cref="EstimateItemEntity"/> including categories of cost (<see cref="Category"/>) such as Labor and Equipment.
    /// </summary>
    [EntityCollectionType(typeof(SelfPerformEntityCollection))]
    internal sealed class SelfPerformEntity : Entity, IEquatable<SelfPerformEntity>
    {
        // If you add new members to the class, make sure they are accounted for
        // in the Equals, GetHashCode, CopyDataIntoOriginalValues, MarkOriginalValuesAsNull methods,
        // and the DatabaseSelfPerformEntity.Read operation.

        private EstimateItemEntity item;

        private DorriVia.Data.EntityValues.SelfPerformValues2 originalValues;

        /// <summary>
        /// Initializes a new instance of SelfPerformEntity.
        /// </summary>
        public SelfPerformEntity() 
            : this(new DorriVia.Data.EntityValues.SelfPerformValues2(), DorriVia.Data.EntityState.AddPending)
        {
            // A new entity takes a pseudo Id. HasBeenWritten, Equals and GetKey only treat a
            // positive Id as persisted, and SetInvalidIdentity draws from the same source.
            this.Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SelfPerformEntity"/>.
        /// </summary>
        internal SelfPerformEntity(DorriVia.Data.EntityValues.SelfPerformValues2 values, EntityState entityState) : 
            base(entityState)
        { 
            // CurrentValues has to be in place before the categories are built, because each
            // category wraps one part of these same values. CurrentValues is get-only, so the
            // categories stay bound to it for the life of the entity.
            this.CurrentValues = values;

            // The categories can be instantiated when the item  instantiated. 
            // Then, the CurrentValues property does not need to be set on each category.
            this.EquipmentCategory = new SelfPerformCostCategory(this, values.Eqp, 'E');
            this.LaborCategory = new SelfPerformCostCategory(this, values.Lab, 'L');           
            this.MaterialCategory = new SelfPerformCostCategory(this, values.Mat, 'M');
            this.OtherCategory = new SelfPerformCostCategory(this, values.Oth, 'O');
            this.SubcontractCategory = new SelfPerformCostCategory(this, values.Sub, 'S');

        }

        // PUBLIC PROPERTIES

        /// <summary>
        /// Gets the <see cref="EstimateConnectionInfo"/> of the entity.
        /// </summary>
        public new EstimateConnectionInfo ConnectionInfo
        {
            get
            {
                // The cast throws if the base holds a connection of another type. A null
                // connection comes back as null.
                return (EstimateConnectionInfo)base.ConnectionInfo;
            }

            internal set
            {
                base.ConnectionInfo = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="SelfPerformCostCategory"/> for categorizing Equipment cost.
        /// </summary>
        public SelfPerformCostCategory EquipmentCategory { get; internal set; }

        /// <summary>
        /// Gets the <see cref="SelfPerformCostCategory"/> for categorizing Labor cost.
        /// </summary>
        public SelfPerformCostCategory LaborCategory { get; internal set; }

        /// <summary>
        /// Gets the <see cref="SelfPerformCostCategory"/> for categorizing Material cost.
        /// </summary>
        public SelfPerformCostCategory MaterialCategory { get; internal set; }

        /// <summary>
        /// Gets the <see cref="SelfPerformCostCategory"/> for categorizing Other (General Conditions) cost.
        /// </summary>
        public SelfPerformCostCategory OtherCategory { get; internal set; }

        /// <summary>
        /// Gets the <see cref="SelfPerformCostCategory"/> for categorizing Subcontract cost.
        /// </summary>
        public SelfPerformCostCategory SubcontractCategory { get; internal set; }

        /// <summary>
        /// Gets the read-only list of all categories of cost (<see cref="SelfPerformCostCategory"/>).
        /// </summary>
        public IList<SelfPerformCostCategory> AllCategories
        {
            get
            {
                // A new array is built on every call, so changes to it never reach the entity. The
                // fixed order is Equipment, Labor, Material, Other, Subcontract, and it sets the
                // order of the visit, serialize and read loops.
                return new SelfPerformCostCategory[]
                {
                    this.EquipmentCategory, this.LaborCategory, this.MaterialCategory, 
                    this.OtherCategory, this.SubcontractCategory
                };
            }
        }
        
        /// <summary>
        /// Gets or sets the <see cref="EstimateItemEntity"/> associated with the SelfPerform information.
        /// </summary>
        /// <remarks>
        /// When lazy reading is used, an attempt to access this property
        /// while it is <see langword="null"/> will trigger a database lookup 
        /// if necessary to try to retrieve the value.
        /// </remarks>
        public EstimateItemEntity Item
        {
            get
            {
                this.item = CheckEntityDeleted(this.item);
                
                if (this.IsItemReadPending)
                {
                    EstimateItemService service = new EstimateItemService(this.ConnectionInfo);

                    // This assigns through the setter, not the field, so the foreign key and
                    // change tracking are updated together with the related entity.
                    this.Item = service.ReadItemById(this.CurrentValues.ItemId);
                }
                
                return this.item;
            }

            internal set
            {
                // The original value is passed as a delegate, so the lazy snapshot in
                // OriginalValues is only taken if SetPropertyValue asks for it. The key is
                // computed now from the new value.
                this.SetPropertyValue
                (
                    "Item",
                    ref this.item,
                    value,
                    ref this.CurrentValues.ItemId,
                    () => this.OriginalValues.ItemId,
                    ItemEntity.GetKey(value)
                );
            }
        }

        /// <summary>
        /// Returns <see langword="true"/> if deferred reading of related entity
        /// <see cref="Item"/> is pending.
        /// </summary>
        /// <remarks>
        /// Deferred reading will be pending if the value of related entity <see cref="ItemId"/> 
        /// is &gt; 0 and the related entity's value is <see langword="null"/>, and if lazy reading is enabled.
        /// </remarks>
        public bool IsItemReadPending
        {
            get
            {
                // This uses the ItemId property, so a loaded item first refreshes the stored key.
                // A key of zero or less never starts a lookup.
                return this.ItemId > 0 && this.item == null && this.IsLazyReadingEnabled;
            }
        }

        internal int ItemId
        {
            get
            {
                if (this.item != null)
                {
                    // When the related entity is set, the current value of the foreign key 
                    // property is also updated to match.
                    this.CurrentValues.ItemId = ItemEntity.GetKey(this.item);
                }

                // With no item loaded, the stored key is returned as it is, so an item that has
                // not been read yet still reports its key.
                return this.CurrentValues.ItemId;
            }
                        
            set
            {
                this.CurrentValues.ItemId = value;
            }
        }

        internal bool HasApplicableCategory
        {
            get
            {
                // This is true if any one of the five categories is applicable, and false only
                // when none is.
                return 
                    this.LaborCategory.IsApplicable ||
                    this.MaterialCategory.IsApplicable ||
                    this.SubcontractCategory.IsApplicable ||
                    this.EquipmentCategory.IsApplicable ||
                    this.OtherCategory.IsApplicable;
            }
        }

        internal override DorriVia.Data.EntityDBTypes EntityDBTypes
        {
            get
            {
                return EntityDBTypes.Estimate;
            }
        }

        internal DorriVia.Data.EntityValues.SelfPerformValues2 CurrentValues { get; }

        internal DorriVia.Data.EntityValues.SelfPerformValues2 OriginalValues
        {
            get
            {
                if (this.originalValues == null)
                {
                    // The first read takes a snapshot of the current values. Any change made
                    // before OriginalValues is first read therefore counts as original.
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
                // Test the field, not the property. Reading OriginalValues here would take a
                // snapshot, and the comparison would then always be equal.
                if (this.originalValues == null)
                {
                    // These types of entities with no original values always attempt a write.
                    return false;
                }

                // Serialize first, so that related-entity keys and category values are in
                // CurrentValues. Otherwise a changed Item or category would compare as unchanged.
                this.SerializeToCurrentValues();

                return this.CurrentValues.ValuesEqual(OriginalValues);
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

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            get
            {
                // Any Id of zero or less counts as not yet written.
                return this.Id > 0;
            }
        }

        // PUBLIC METHODS

        public override void Delete()
        {
            // This only marks the entity as delete-pending. Unlike SpreadsheetLayoutEntity,
            // deletion is allowed here.
            this.SetDeletePending();
        }

        /// <summary>
        /// Returns <see langword="true"/> if this <see cref="SelfPerformEntity"/> has same value as another entity.
        /// </summary>
        public bool Equals(SelfPerformEntity other)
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
            // same positive Id. An entity with Id <= 0 is equal only to itself.
            return
                this.IsCompatibleConnectionInfo(other.ConnectionInfo) &&
                this.Id == other.Id && this.Id > 0;
        }

        /// <summary>
        /// Returns <see langword="true"/> if the <see cref="SelfPerformEntity"/> has the same value
        /// as the specified entity.
        /// </summary>
        /// <remarks>
        /// Overridden to call the corresponding <see cref="SelfPerformEntity"/> method.
        /// </remarks>
        public override bool Equals(object obj)
        {
            var entity = obj as SelfPerformEntity;

            return entity != null && this.Equals(entity);
        }

        /// <summary>
        /// Returns a hash code for the <see cref="SelfPerformEntity"/>.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash follows Id, and Id changes through Rollback and SetInvalidIdentity. The
            // hash code is only stable while Id is.
            return this.ComputeHashCode(this.Id);
        }

        /// <summary>
        /// Returns the textual representation of the object.
        /// </summary>
        public override string ToString()
        {
            return "<" + this.GetType().Name + ">";
        }

        // INTERNAL METHODS

        internal static int GetKey(SelfPerformEntity entity)
        {
            // A deleted or delete-pending entity gives key 0, the same as null, so a reference to
            // it reads as no reference.
            return (entity != null && !entity.IsEntityStateDeletedOrDeletePending) ? entity.Id : 0;
        }

        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            // The visitor gets the field, not the property, so visiting never starts a lazy
            // database read. A replacement is assigned through the setter.
            visitor.VisitEntity(this.item, e => this.Item = e);

            foreach (SelfPerformCostCategory category in this.AllCategories)
            {
                category.VisitRelatedEntities(visitor);
            }
        }

        internal override object GetDataForRollback()
        {
            // Only the Id is captured. Rollback restores nothing else.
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
            // This method is a "helper" method used only to set a variety of internal member values.
            // It does not write a database record.
            //
            // The user-entered values for related properties need to be moved to a consistent place
            // for storage, comparison, etc.  We serialize them into current values.

            ExecuteIfNotNull
            (
                // Change this for each related entity or collection:
                this.item, 
                () => this.Item = this.item
             );

            // Each category moves its own user-entered values into its part of CurrentValues.
            foreach (SelfPerformCostCategory category in this.AllCategories)
            {
                category.SerializeToCurrentValues();
            }
        }

        internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
        {
            // When the base returns false, processing stops here and the categories are not read
            // either.
            if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
            {
                return false;
            }

            // Without a read cache the categories are skipped, but the call still reports success.
            if (readCache != null)
            {
                // Note that the item might not be read, depending on read options.
                // But we are still able to read the categories, so we still delegate.

                foreach (SelfPerformCostCategory category in this.AllCategories)
                {
                    category.ReadRelatedEntities(serviceStrategyFactory, readOptions, readCache);
                }                
            }

            return true;
        }

        internal void CopyCurrentValuesToOriginalValues()
        {
            // This is a deep copy, unlike the lazy snapshot. The categories keep their own
            // OriginalValues references, so they must be repointed to parts of the new copy, or
            // they would compare against the old originals.
            this.OriginalValues = this.CurrentValues.DeepCopyToEstimate();

            // Keep the original value properties for each category in synch.
            this.EquipmentCategory.OriginalValues = this.OriginalValues.Eqp;
            this.LaborCategory.OriginalValues = this.OriginalValues.Lab;
            this.MaterialCategory.OriginalValues = this.OriginalValues.Mat;
            this.OtherCategory.OriginalValues = this.OriginalValues.Oth;
            this.SubcontractCategory.OriginalValues = this.OriginalValues.Sub;

        }

        internal override void SetOriginalValuesToNull()
        {
            // With the field null, AreCurrentValuesEqualToOriginalValues returns false until the
            // next read of OriginalValues takes a new snapshot.
            this.OriginalValues = null;
        }

        // PROTECTED METHODS

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results)
        {
            // Failures are added in the order Labor, Material, Subcontract, Equipment, Other. This
            // differs from the AllCategories order.
            AddValidationFailuresForCategory(propertyName, this.LaborCategory, "LaborCategory", results);
            AddValidationFailuresForCategory(propertyName, this.MaterialCategory, "MaterialCategory", results);
            AddValidationFailuresForCategory(propertyName, this.SubcontractCategory, "SubcontractCategory", results);
            AddValidationFailuresForCategory(propertyName, this.EquipmentCategory, "EquipmentCategory", results);
            AddValidationFailuresForCategory(propertyName, this.OtherCategory, "OtherCategory", results);
        }

        // PRIVATE METHODS

        /// <summary>
        /// Only validates the specific category's properties if the <paramref name="propertyNameToValidate"/>
        /// matches the entire entity or begins with the category name itself.
        /// </summary>
        private static void AddValidationFailuresForCategory(string propertyNameToValidate, SelfPerformCostCategory category,
            string propertyName, ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results)
        {
            if (!PropertyValidator.ShouldValidate(propertyNameToValidate, propertyName))
            {
                return;
            }

            // For each invalid property returned from the cost category, we need to add its possibly-dot-concatenated names
            // as the MemberNames of the result.
            List<System.ComponentModel.DataAnnotations.ValidationResult> invalidPropertyResults = new List<System.ComponentModel.DataAnnotations.ValidationResult>();
            // Null asks the category for all of its failures. The filtering is done only at the
            // category level, so any request that matches a category validates every property of
            // that category.
            category.TryValidateProperty(null, invalidPropertyResults);

            for (int i = 0; i < invalidPropertyResults.Count; i++)
            {
                AddItemCategoryPropertyFailure(invalidPropertyResults[i], propertyName, results);
            }
        }

        private static void AddItemCategoryPropertyFailure(System.ComponentModel.DataAnnotations.ValidationResult result, string categoryPropertyName,
            ICollection<System.ComponentModel.DataAnnotations.ValidationResult> results)
        {
            List<string> propertyNames = new List<string>();

            foreach (string memberName in result.MemberNames)
            {
                // Each member name gets the category prefix. For example, member X of the labor
                // category becomes "LaborCategory.X". A result with no member names gets an empty
                // list.
                string propertyName = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}.{1}", categoryPropertyName, memberName);
                propertyNames.Add(propertyName);
            }

            // A new result is built, so the result from the category is left unchanged. Only the
            // member names differ, and the message is kept.
            var localResult = new System.ComponentModel.DataAnnotations.ValidationResult(result.ErrorMessage, propertyNames);
            results.Add(localResult);
        }
    }
}
