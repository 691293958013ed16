using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DorriVia.Algorithms;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents a row in the estimate sheet of a specific estimate.
    /// </summary>
    /// <remarks>
    /// This entity is represented by the '{estimatenum}.etmitm' database table.
    /// </remarks>
    [EntityCollectionType(typeof(EstimateItemEntityCollection))]
    public sealed class EstimateItemEntity : ItemEntity,
        IStandardDBLinkEntity,
        IStandardDBLinkEntityInternal,
        IEquatable<EstimateItemEntity>
    {
        /// <summary>
        /// The maximum length for the
        /// <see cref="StandardDBLinkEntity.SubcontractorCompanySortAs">SortAs</see>
        /// property. This is not the same as the <see cref="CompanyEntity.SortAs"/>
        /// property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumSubcontractorCompanySortAsLength = 50;

        /// <summary>
        /// The maximum length for the
        /// <see cref="StandardDBLinkEntity.VendorCompanySortAs">SortAs</see>
        /// property. This is not the same as the <see cref="CompanyEntity.SortAs"/>
        /// property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumVendorCompanySortAsLength = 50;

        /// <summary>
        /// The character used by the estimating software to identify a onetime item.
        /// </summary>
        public const string OnetimeItemCode = "|";

        /// <summary>
        /// A value assigned to <see cref="CombinedAssemblyId"/> when an entity contains
        /// multiple <see cref="AssemblyDetailEntity"/> objects with different values
        /// in their <see cref="AssemblyDetailEntity.CombinedAssemblyId"/> property.
        /// <para>
        /// When such value is detected, the entity avoids the ambiguity by using a
        /// value that does not represent any <see cref="AssemblyDetailEntity"/>.
        /// </para>
        /// </summary>
        /// <remarks>
        /// While a combined item may be represented by multiple <see cref="AssemblyDetailEntity"/>
        /// entities, they all share the same value for their
        /// <see cref="AssemblyDetailEntity.CombinedAssemblyId"/> property (except for this value).
        /// </remarks>
        internal const int DifferentCombinedNumeric = -1;

        private StandardDBLinkEntity standardDBLink;
        private LocationEntity location;
        private EstimateAssemblyEntity assembly;
        private AssemblyDetailEntity parentEntity;
        private TakeoffAuditEntity takeoffAudit;
        private AlternateEntity alternate;
        private EstimateModelEntity model;
        /// <summary>
        /// Null read options never request an eager read. ReadRelatedEntities combines these checks
        /// with the read-pending checks.
        /// </summary>
        internal static bool ShouldReadWithAlternate(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(
                typeof(EstimateItemEntity), typeof(AlternateEntity), "Alternate");
        }

        internal static bool ShouldReadWithAssembly(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(
                typeof(EstimateItemEntity), typeof(EstimateAssemblyEntity), "Assembly");
        }

        internal static bool ShouldReadWithLocation(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(
                typeof(EstimateItemEntity), typeof(LocationEntity), "Location");
        }

        internal static bool ShouldReadWithModel(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(
                typeof(EstimateItemEntity), typeof(EstimateModelEntity), "Model");
        }

        internal static bool ShouldReadWithStandardDBLink(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(
                typeof(EstimateItemEntity), typeof(StandardDBLinkEntity), "StandardDBLink");
        }

        internal static bool ShouldReadWithTakeoffAudit(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(
                typeof(EstimateItemEntity), typeof(TakeoffAuditEntity), "TakeoffAudit");
        }

        /// <summary>
        /// A new item starts as AddPending and gets a pseudo id until it is saved. Equals only
        /// matches by id when Id &gt; 0, so until then the item equals only itself.
        /// </summary>
        internal EstimateItemEntity()
            : this(new EstimateItemValues(), EntityState.AddPending)
        {
            Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Each category wrapper is bound to its sub-object (Eqp, Lab, Mat, Oth, Sub) of this
        /// specific values instance. That is why CurrentValues must be assigned before the wrappers
        /// are built.
        /// </summary>
        internal EstimateItemEntity(EstimateItemValues values, EntityState entityState)
            : base(entityState)
        {
            CurrentValues = values;

            EquipmentCategory = new EstimateItemEquipmentCostCategory(this, CurrentValues.Eqp);
            LaborCategory = new EstimateItemLaborCostCategory(this, CurrentValues.Lab);
            MaterialCategory = new EstimateItemMaterialCostCategory(this, CurrentValues.Mat);
            OtherCategory = new EstimateItemOtherCostCategory(this, CurrentValues.Oth);
            SubcontractCategory = new EstimateItemSubcontractCostCategory(this, CurrentValues.Sub);
        }

        /// <summary>
        /// Gets the connection info of the <see cref="Estimate"/> that this entity belongs to.
        /// <para>
        /// The connection info is part of the session. It is passed along so the
        /// system can identify storage location of related estimate entities.
        /// </para>
        /// </summary>
        public new EstimateConnectionInfo ConnectionInfo
        {
            // The base connection info must be an EstimateConnectionInfo, or this cast throws.
            get { return (EstimateConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the estimate requires to be recalculated as a result of the
        /// changes made to this entity.
        /// </summary>
        public bool EstimateRequiresRecalculation
        {
            // The checks run in a fixed order. Deleted and Unchanged items never need
            // recalculation, and pending adds and deletes always do. An item with no original
            // values cannot be compared, so it reports false. Otherwise only the fields listed
            // below count. SequenceNumber, AuditDate, ModelId and similar bookkeeping fields can
            // differ without requiring a recalculation.
            get
            {
                if (EntityStateNoUpdate == EntityState.Deleted || EntityStateNoUpdate == EntityState.Unchanged)
                    return false;

                if (EntityStateNoUpdate == EntityState.AddPending
                    || EntityStateNoUpdate == EntityState.DeletePending)
                {
                    return true;
                }

                if (AreOriginalValuesNull)
                    return false;

                // Relation ids such as Location, AlternateId and the company ids are cached
                // lazily. They must be serialized before the comparison, or a reassigned relation
                // would be compared using its stale id.
                SerializeToCurrentValues();

                // Strings are compared by value with ordinal, case-sensitive equality. Doubles are
                // compared with Equals, so NaN matches NaN, while 0.0 and -0.0 compare equal. Wbs
                // is compared element by element, in order.
                if (CurrentValues.CategoryCodes != OriginalValues.CategoryCodes
                    || CurrentValues.PhaseCode != OriginalValues.PhaseCode
                    || CurrentValues.TakeoffUnitName != OriginalValues.TakeoffUnitName
                    || CurrentValues.WastePercent != OriginalValues.WastePercent
                    || CurrentValues.CrewId != OriginalValues.CrewId
                    || CurrentValues.BomClass != OriginalValues.BomClass
                    || CurrentValues.PriceUpdateCode != OriginalValues.PriceUpdateCode
                    || !CurrentValues.TakeoffQuantity.Equals(OriginalValues.TakeoffQuantity)
                    || CurrentValues.Location != OriginalValues.Location
                    || CurrentValues.SubcontractorCompanySortAs != OriginalValues.SubcontractorCompanySortAs
                    || CurrentValues.SubcontractorCompanyId != OriginalValues.SubcontractorCompanyId
                    || CurrentValues.VendorCompanySortAs != OriginalValues.VendorCompanySortAs
                    || CurrentValues.VendorCompanyId != OriginalValues.VendorCompanyId
                    || !CurrentValues.Wbs.SequenceEqual(OriginalValues.Wbs)
                    || CurrentValues.AlternateId != OriginalValues.AlternateId)
                {
                    return true;
                }

                // All five categories are checked against the same field list. A difference in any
                // single field of any single category is enough to require recalculation.
                foreach (var category in AllCategories)
                {
                    if (category.CurrentValues.UseWaste != category.OriginalValues.UseWaste
                        || category.CurrentValues.OrderUnitName != category.OriginalValues.OrderUnitName
                        || !category.CurrentValues.ConversionFactor.Equals(category.OriginalValues.ConversionFactor)
                        || category.CurrentValues.MultDiv != category.OriginalValues.MultDiv
                        || !category.CurrentValues.Price.Equals(category.OriginalValues.Price)
                        || category.CurrentValues.IsTaxable != category.OriginalValues.IsTaxable
                        || category.CurrentValues.SubcategoryId != category.OriginalValues.SubcategoryId
                        || !category.CurrentValues.Amount.Equals(category.OriginalValues.Amount)
                        || !category.CurrentValues.ProductivityFactor.Equals(category.OriginalValues.ProductivityFactor)
                        || category.CurrentValues.RateTableId != category.OriginalValues.RateTableId
                        || category.CurrentValues.AdjustmentType != category.OriginalValues.AdjustmentType
                        || category.CurrentValues.ConversionFactorAdjustmentType
                        != category.OriginalValues.ConversionFactorAdjustmentType
                        || !category.CurrentValues.OriginalFactor.Equals(category.OriginalValues.OriginalFactor)
                        || !category.CurrentValues.OriginalConversionFactor.Equals(
                            category.OriginalValues.OriginalConversionFactor))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the equipment category.
        /// </summary>
        public new EstimateItemEquipmentCostCategory EquipmentCategory
        {
            // The constructor always installs the estimate-specific category types, so this cast
            // holds.
            get { return (EstimateItemEquipmentCostCategory)base.EquipmentCategory; }
            internal set { base.EquipmentCategory = value; }
        }

        /// <summary>
        /// Gets the labor category.
        /// </summary>
        public new EstimateItemLaborCostCategory LaborCategory
        {
            get { return (EstimateItemLaborCostCategory)base.LaborCategory; }
            internal set { base.LaborCategory = value; }
        }

        /// <summary>
        /// Gets the material category.
        /// </summary>
        public new EstimateItemMaterialCostCategory MaterialCategory
        {
            get { return (EstimateItemMaterialCostCategory)base.MaterialCategory; }
            internal set { base.MaterialCategory = value; }
        }

        /// <summary>
        /// Gets the other category.
        /// </summary>
        public new EstimateItemOtherCostCategory OtherCategory
        {
            get { return (EstimateItemOtherCostCategory)base.OtherCategory; }
            internal set { base.OtherCategory = value; }
        }

        /// <summary>
        /// Gets the subcontract category.
        /// </summary>
        public new EstimateItemSubcontractCostCategory SubcontractCategory
        {
            get { return (EstimateItemSubcontractCostCategory)base.SubcontractCategory; }
            internal set { base.SubcontractCategory = value; }
        }

        /// <summary>
        /// Gets a new list instance containing all categories in ascending order: equipment, labor,
        /// material, other, subcontract.
        /// </summary>
        public IList<EstimateItemCostCategory> AllCategories
        {
            // A new array is built on every call, so changes to the returned list never reach the
            // entity. Iteration always runs equipment, labor, material, other, subcontract.
            get
            {
                return new EstimateItemCostCategory[]
                {
                    EquipmentCategory, LaborCategory, MaterialCategory, OtherCategory, SubcontractCategory
                };
            }
        }

        /// <summary>
        /// Gets or sets the takeoff quantity.
        /// </summary>
        public double TakeoffQuantity
        {
            get { return CurrentValues.TakeoffQuantity; }

            set
            {
                // The delayed notifier groups the events raised by the category recalculations.
                // The old value must be read before SetPropertyValue writes through the ref.
                // PreviousTakeoffQuantity is updated only when a change is reported, and only
                // after OnTakeoffQuantityChanged has run.
                using (CreateDelayedPropertyChangedNotifier())
                {
                    var oldValue = TakeoffQuantity;

                    if (SetPropertyValue("TakeoffQuantity",
                                    ref CurrentValues.TakeoffQuantity,
                                    value,
                                    OriginalValues.TakeoffQuantity))
                    {
                        OnTakeoffQuantityChanged();
                        PreviousTakeoffQuantity = oldValue;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the percentage of the takeoff quantity that accounts for waste when calculating
        /// costs.
        /// </summary>
        public override int WastePercent
        {
            get { return CurrentValues.WastePercent; }

            set
            {
                // The same batching as TakeoffQuantity applies here. The recalculation only runs
                // when SetPropertyValue reports a change.
                using (CreateDelayedPropertyChangedNotifier())
                {
                    if (SetPropertyValue("WastePercent",
                                    ref CurrentValues.WastePercent,
                                    value,
                                    OriginalValues.WastePercent))
                    {
                        OnWastePercentChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets takeoff quantity after taking into consideration the wste.
        /// </summary>
        public double TakeoffQuantityWithWaste
        {
            get { return CalculatrenlaVioQuantityWithWaste(); }
        }

        /// <summary>
        /// Gets the total sum of the amounts from all cost categories.
        /// </summary>
        public double TotalAmount
        {
            get { return CalculateTotalAmount(); }
        }

        /// <summary>
        /// Gets the amount divided by the takeoff quantity.
        /// </summary>
        public double TotalUnitCost
        {
            get { return CalculateTotalUnitCost(); }
        }

        /// <summary>
        /// Gets the order of this item in the estimate spreadsheet. The owning
        /// estimate assigns this value when saving. Multiple items with same sequence
        /// number indicates that the estimate has lost its sequencing integrity.
        /// </summary>
        /// <remarks>
        /// This value is expected to correspond to an actual sheet of the estimating database.
        /// For example, if an item has a value of 3, the item may exist in sheet #3.
        /// Typically, this value is assigned by the <see cref="Estimate"/> when it saves
        /// the item. 
        /// </remarks>
        public int SequenceNumber
        {
            get { return CurrentValues.SequenceNumber; }
            internal set { SetPropertyValue("SequenceNumber", ref CurrentValues.SequenceNumber, value, OriginalValues.SequenceNumber); }
        }

        /// <summary>
        /// Gets the ordinal value of the the assembly that the item belongs to.
        /// This value is assigned by the <see cref="Estimate"/> when it saves
        /// the item. 
        /// </summary>
        public int AssemblyOrdinal
        {
            get { return CurrentValues.AssemblyOrdinality; }
            internal set { SetPropertyValue("AssemblyOrdinal", ref CurrentValues.AssemblyOrdinality, value, OriginalValues.AssemblyOrdinality); }
        }

        /// <summary>
        /// Gets a value indicating that this entity should be included
        /// when running "Update Standard DB From Estimate".
        /// </summary>
        public bool IncludeInUpdateStandardDBFromEstimate
        {
            get { return CurrentValues.UpdateDatabase; }
            internal set { SetPropertyValue("IncludeInUpdateStandardDBFromEstimate", ref CurrentValues.UpdateDatabase, value, OriginalValues.UpdateDatabase); }
        }

        /// <summary>
        /// The enum is stored in the int field QuantityIncluded. Any int is accepted, and undefined
        /// values round-trip unchanged.
        /// </summary>
        public ZeroScanAlgorithm ZeroScanAlgorithm
        {
            get { return (ZeroScanAlgorithm)CurrentValues.QuantityIncluded; }
            set { SetPropertyValue("ZeroScanAlgorithm", ref CurrentValues.QuantityIncluded, (int)value, OriginalValues.QuantityIncluded); }
        }

        /// <summary>
        /// Gets the last modified date and time when this entity is saved.
        /// </summary>
        public DateTime? LastModifiedAt 
        {
            get
            {
                // DateTime.MinValue is the stored marker for "no save yet". Assigning null writes
                // that marker back.
                return (CurrentValues.AuditDate == DateTime.MinValue) ? (DateTime?)null : CurrentValues.AuditDate;
            }
            private set
            {
                CurrentValues.AuditDate = value ?? DateTime.MinValue;
            }
        }

        /// <summary>
        /// Gets the numeric identifier that represents the combined item or assembly that
        /// this entity may belong to. The value stored in <see cref="AssemblyDetailEntity.CombinedAssemblyId"/>
        /// on each of the combined item assembly detail entities is assigned to this property.
        /// </summary>
        public int CombinedAssemblyId 
        { 
            get { return CurrentValues.CombinedAssemblyId; }
            internal set { SetPropertyValue("CombinedAssemblyId", ref CurrentValues.CombinedAssemblyId, value, OriginalValues.CombinedAssemblyId); }
        }

        /// <summary>
        /// Returns the formula set on this <see cref="EstimateItemEntity"/>.
        /// </summary>
        public string FormulaName
        {
            get { return CurrentValues.Formula; }
        }

        /// <summary>
        /// Gets or sets the GUID of the renlaVio dimension that was used to obtain the takeoff quantity of
        /// this entity.
        /// <para>
        /// If this estimate item does not originate from an renlaVio measurement,
        /// <see cref="Guid.Empty"/> is returned.
        /// </para>
        /// </summary>
        public Guid RenlaVioDimensionProjectId
        {
            get { return CurrentValues.RenlaVioDimensionProjectId; }
            set { SetPropertyValue("RenlaVioDimensionProjectId", ref CurrentValues.RenlaVioDimensionProjectId, value, OriginalValues.RenlaVioDimensionProjectId); }
        }

        /// <summary>
        /// Gets or sets the GUID of the renlaVio quantity that was used to obtain the takeoff quantity of
        /// this entity.
        /// <para>
        /// If this estimate item does not originate from an renlaVio measurement,
        /// <see cref="Guid.Empty"/> should be returned.
        /// </para>
        /// </summary>
        public Guid RenlaVioDimensionQuantityId 
        {
            get { return CurrentValues.RenlaVioDimensionQuantityId; }
            set { SetPropertyValue("RenlaVioDimensionQuantityId", ref CurrentValues.RenlaVioDimensionQuantityId, value, OriginalValues.RenlaVioDimensionQuantityId); }
        }

        /// <summary>
        /// Gets or sets the Variable Name that was used to identify the renlaVio dimension used to obtain the takeoff quantity of
        /// this entity. For example, if the dimension called "Drywall_Wall_16_Area" was used to obtain the quantity, then this property value
        /// should be set to "Drywall_Wall_16_Area". Clients such as the Estimating integration in the Key Reports website use this information to
        /// label fields in the UI when displaying renlaVio quantites.
        /// </summary>
        public string RenlaVioDimensionVariableName
        {
            get { return CurrentValues.RenlaVioDimensionVariableName; }
            set { SetPropertyValue("RenlaVioDimensionVariableName", ref CurrentValues.RenlaVioDimensionVariableName, value, OriginalValues.RenlaVioDimensionVariableName); }
        }

        /// <summary>
        /// Gets the parent Database Link of this entity.
        /// </summary>
        public StandardDBLinkEntity StandardDBLink
        {
            get { return StandardDBLinkInternal; }
        }

        /// <summary>
        /// Gets or sets the parent Database Link of this entity.
        /// </summary>
        public StandardDBLinkEntity StandardDBLinkInternal
        {
            get
            {
                standardDBLink = CheckEntityDeleted(standardDBLink);

                if (IsStandardDBLinkReadPending)
                {
                    // When you call a get method for Database Link, this indicates that you want to lazy-read (if possible)
                    // the Database Link. It's really the only kind of read pattern that it makes sense to have
                    // for a relationship like pulling a Database Link associated with an estimate detail.
                    //
                    // It's important to exit early if StandardDBLinkId is 0 because calling for Database Link on an
                    // estimate detail that doesn't have an Database Link (Parent DS = '') actually takes and unusually long time.
                    // Id-0 is a signal not to do a read and avoid the long performance hit.

                    var service = new StandardDBLinkService(ConnectionInfo);
                    service.ReadOptions = ReadOptions;
                    // The value is assigned through the property setter rather than the field, so
                    // ParentDataSourceId and the reference stay aligned. This entity's ReadOptions
                    // are passed on to the service.
                    StandardDBLinkInternal = service.ReadStandardDBLinkById(CurrentValues.ParentDataSourceId);
                }

                return standardDBLink;
            }

            set
            {
                // The reference and ParentDataSourceId are updated together. The id comes from
                // StandardDBLinkEntity.GetKey on the new value.
                SetPropertyValue("StandardDBLink", ref standardDBLink, value, 
                    ref CurrentValues.ParentDataSourceId,
                    () => OriginalValues.ParentDataSourceId, StandardDBLinkEntity.GetKey(value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether there is a need to read a
        /// <see cref="StandardDBLinkEntity"/> object from the database.
        /// </summary>
        /// <returns><value>false</value>, if one of the following is true:
        /// <list type = "bullet">
        /// <item>The object is already read.</item>
        /// <item>No related object exists for this instance.</item>
        /// <item>Lazy reads are disabled.</item>
        /// </list>
        /// Otherwise, <value>true</value> is returned.
        /// </returns>
        public bool IsStandardDBLinkReadPending
        {
            // For an int, default is 0, and an id of 0 means there is no link to read.
            get { return (StandardDBLinkId != default && standardDBLink == null && IsLazyReadingEnabled); }
        }

        /// <summary>
        /// Gets or sets the id of the parent data source. This is the Code for Standard databases or the GUID
        /// for a distributed GUID capable database.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int StandardDBLinkId
        {
            // While a link object is loaded, its key overwrites the stored id on every read. The
            // setter writes the raw id without a change event or a state change.
            get 
            {
                if (standardDBLink != null)
                {
                    CurrentValues.ParentDataSourceId = StandardDBLinkEntity.GetKey(standardDBLink);
                }
                return CurrentValues.ParentDataSourceId;
            }
            set { CurrentValues.ParentDataSourceId = value; }
        }

        /// <summary>
        /// Gets or sets the id of the subcontractor <see cref="CompanyEntity"/> if found
        /// in the same database where the related <see cref="EstimateEntity"/> is stored
        /// in.
        /// </summary>
        /// <remarks>
        /// If no company is assigned, <see cref="Guid.Empty"/> is returned.
        /// </remarks>
        public Guid SubcontractorCompanyId
        {
            get { return CurrentValues.SubcontractorCompanyId; }
            set { SetPropertyValue("SubcontractorCompanyId", ref CurrentValues.SubcontractorCompanyId, value, OriginalValues.SubcontractorCompanyId); }
        }

        /// <summary>
        /// Gets or sets the sort-as value if the value of
        /// <see cref="StandardDBLinkEntity.SubcontractorCompanyId"/> is empty and a name
        /// was entered by the user.
        /// </summary>
        /// <remarks>
        /// <see cref="CompanyEntity.SortAs"/> decorates existing companies in the Companies dataset.
        /// When a user enters a name for a subcontractor that does not exist on the Companies dataset,
        /// the value is captured and stored on the related estimate item. For example, here's a user
        /// entered value for a subcontractor name for a master Project Schedule item:
        /// 
        /// <image url="UserEnteredSubcontractorSortAs.jpg"/>. 
        /// 
        /// In this case, the two properties <see cref="SubcontractorCompanyId"/> and
        /// <see cref="SubcontractorCompanySortAs"/> have been assigned the following values:
        /// 
        /// <code>
        ///     item.SubcontractorCompanyId = Guid.Empty;
        ///     item.SubcontractorCompanySortAs = "Example Subcontractor";
        /// </code>
        /// </remarks>
        public string SubcontractorCompanySortAs
        {
            get { return CurrentValues.SubcontractorCompanySortAs; }
            set { SetPropertyValue("SubcontractorCompanySortAs", ref CurrentValues.SubcontractorCompanySortAs, value, OriginalValues.SubcontractorCompanySortAs); }
        }

        /// <summary>
        /// Gets or sets the id of the vendor <see cref="CompanyEntity"/> if found
        /// in the same database where the related <see cref="EstimateEntity"/> is stored
        /// in.
        /// </summary>
        /// <remarks>
        /// If no company is assigned, <see cref="Guid.Empty"/> is returned.
        /// </remarks>
        public Guid VendorCompanyId
        {
            get { return CurrentValues.VendorCompanyId; }
            set { SetPropertyValue("VendorCompanyId", ref CurrentValues.VendorCompanyId, value, OriginalValues.VendorCompanyId); }
        }

        /// <summary>
        /// Gets or sets the sort-as value if the value of
        /// <see cref="StandardDBLinkEntity.VendorCompanyId"/> is empty and a name
        /// was entered by the user.
        /// </summary>
        /// <remarks>
        /// <see cref="CompanyEntity.SortAs"/> decorates existing companies in the Companies dataset.
        /// When a user enters a name for a vendor that does not exist on the Companies dataset,
        /// the value is captured and stored on the related estimate item. For example, here's a user
        /// entered value for a vendor name for a master Project Schedule item:
        /// 
        /// <image url="UserEnteredVendorSortAs.jpg"/>. 
        /// 
        /// In this case, the two properties <see cref="VendorCompanyId"/> and
        /// <see cref="VendorCompanySortAs"/> have been assigned the following values:
        /// 
        /// <code>
        ///     item.VendorCompanyId = Guid.Empty;
        ///     item.VendorCompanySortAs = "Example Vendor";
        /// </code>
        /// </remarks>
        public string VendorCompanySortAs
        {
            get { return CurrentValues.VendorCompanySortAs; }
            set { SetPropertyValue("VendorCompanySortAs", ref CurrentValues.VendorCompanySortAs, value, OriginalValues.VendorCompanySortAs); }
        }

        /// <summary>
        /// Gets the parent of this entity that is an <see cref="EstimateAssembly"/>
        /// type.
        /// </summary>
        public EstimateAssemblyEntity Assembly
        {
            get 
            {
                assembly = CheckEntityDeleted(assembly);

                if (IsAssemblyReadPending)
                {
                    // When you call a get method for Assembly, this indicates that you want to lazy-read (if possible)
                    // the Assembly. It's really the only kind of read pattern that it makes sense to have
                    // for a relationship like pulling a Assembly associated with an estimate detail.

                    var service = new EstimateAssemblyService(ConnectionInfo);
                    Assembly = service.ReadAssemblyById(CurrentValues.AssemblyId);
                }

                return assembly; 
            }
            internal set
            {
                // The name and combined id are copied before SetPropertyValue runs, and they are
                // written even when SetPropertyValue reports no change. A null assembly leaves the
                // name empty and the combined id 0.
                CurrentValues.AssemblyName = (value != null) ? value.Name : string.Empty;
                CurrentValues.CombinedAssemblyId = value?.CombinedAssemblyId ?? 0;

                SetPropertyValue("Assembly", ref assembly, value, ref CurrentValues.AssemblyId, 
                    () => OriginalValues.AssemblyId, AssemblyEntity.GetKey(value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether there is a need to read the
        /// <see cref="Assembly"/> object from the database.
        /// </summary>
        /// <returns><value>false</value>, if one of the following is true:
        /// <list type = "bullet">
        /// <item>The object is already read.</item>
        /// <item>No related object exists for this instance.</item>
        /// <item>Lazy reads are disabled.</item>
        /// </list>
        /// Otherwise, <value>true</value> is returned.
        /// </returns>
        public bool IsAssemblyReadPending
        {
            // AssemblyId is a getter with side effects. It refreshes the cached id from a loaded
            // assembly and clears it when that assembly is deleted.
            get { return AssemblyId != default && assembly == null && IsLazyReadingEnabled; }
        }

        /// <summary>
        /// Gets the parent of this entity that is a <see cref="Location"/>
        /// type.
        /// </summary>
        public LocationEntity Location
        {
            get
            {
                location = CheckEntityDeleted(location);

                if (IsLocationReadPending)
                {
                    // When you call a get method for Location, this indicates that you want to lazy-read (if possible)
                    // the Location. It's really the only kind of read pattern that it makes sense to have
                    // for a relationship like pulling a Location associated with an estimate detail.

                    var service = new LocationService(ConnectionInfo);
                    // Locations are read by name, not by a numeric id.
                    Location = service.ReadLocation(CurrentValues.Location);
                }

                return location;
            }

            set
            {
                SetPropertyValue("Location", ref location, value,
                    ref CurrentValues.Location, () => OriginalValues.Location, LocationEntity.GetKey(value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether there is a need to read a
        /// <see cref="LocationEntity"/> object from the database.
        /// </summary>
        /// <returns><value>false</value>, if one of the following is true:
        /// <list type = "bullet">
        /// <item>The object is already read.</item>
        /// <item>No related object exists for this instance.</item>
        /// <item>Lazy reads are disabled.</item>
        /// </list>
        /// Otherwise, <value>true</value> is returned.
        /// </returns>
        public bool IsLocationReadPending
        {
            // A null or empty location name means no location. The LocationName setter turns null
            // into an empty string, so both cases behave the same.
            get { return (!string.IsNullOrEmpty(LocationName) && location == null && IsLazyReadingEnabled); }
        }

        /// <summary>
        /// Gets the parent of this entity that is an <see cref="AlternateEntity"/>
        /// type.
        /// </summary>
        public AlternateEntity Alternate
        {
            get
            {
                alternate = CheckEntityDeleted(alternate);

                if (IsAlternateReadPending)
                {
                    var service = new AlternateService(ConnectionInfo);
                    Alternate = service.ReadAlternateById(CurrentValues.AlternateId);
                }

                return alternate;
            }

            set
            {
                SetPropertyValue("Alternate", ref alternate, value, ref CurrentValues.AlternateId,
                    () => OriginalValues.AlternateId, AlternateEntity.GetKey(value));
            }
        }

        /// <summary>
        /// Gets a value indicating whether there is a need to read a
        /// <see cref="AlternateEntity"/> object from the database.
        /// </summary>
        /// <returns>
        /// <value>false</value>, if one of the following is true:
        /// <list type = "bullet">
        /// <item>The object is already read.</item>
        /// <item>No related object exists for this instance.</item>
        /// <item>Lazy reads are disabled.</item>
        /// </list>
        /// Otherwise, <value>true</value> is returned.
        /// </returns>
        public bool IsAlternateReadPending
        {
            // Only positive ids trigger a lazy read, so 0 and negative AlternateId values are
            // never looked up. The assembly and link checks, by contrast, use a nonzero test.
            get { return (AlternateId > 0 && alternate == null && IsLazyReadingEnabled); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to ignore this item.
        /// </summary>
        /// <remarks>
        /// This property is to allow client applications to suspend processing an item without
        /// having to remove it from the collection. For example, the Takeoffs application
        /// displays estimate items and subgroups in a table. When a subgroup is collapsed,
        /// this is the number of estimate items belonging to it immediately. Any child subgroup
        /// and item is not included in this tally. To avoid extra server round-trips trying to
        /// figure out what can be ignored right away, this property can be used as an indicator
        /// to tell the user interface to ignore processing the item.
        /// </remarks>
        internal bool Ignore { get; set; }

        internal int AssemblyId
        {
            get
            {
                // Cache the Id of the referenced entity into CurrentValues.
                if (assembly != null)
                {
                    // A deleted or delete-pending assembly clears the id, name and combined id, so
                    // the row is written without a reference to it. The assembly field itself is
                    // kept, which lets TryValidateProperty report the deleted assembly through
                    // IsAssemblyDeleted.
                    if (assembly.IsEntityStateDeletedOrDeletePending)
                    {
                        CurrentValues.AssemblyId = 0;
                        CurrentValues.AssemblyName = string.Empty;
                        CurrentValues.CombinedAssemblyId = 0;
                    }
                    else
                    {
                        CurrentValues.AssemblyId = assembly.Id;
                        CurrentValues.AssemblyName = assembly.Name;
                        CurrentValues.CombinedAssemblyId = assembly.CombinedAssemblyId;
                    }
                }

                return CurrentValues.AssemblyId;
            }
            set
            {
                CurrentValues.AssemblyId = value;
            }
        }

        /// <summary>The assembly line the item comes from (its <see cref="ParentEntity"/>), or null.</summary>
        public AssemblyDetailEntity AssemblyDetailEntity
        {
            get { return ParentEntity; }
        }

        /// <summary>
        /// AssemblyDetailId is set first, and it may move an Unchanged item to Modified. A null
        /// detail yields id 0, ordinal 0 and ManualItem, and leaves Assembly untouched. The
        /// assembly is only derived from details that are not from a standard database. Because the
        /// cast uses "as", a parent of any other type sets Assembly to null.
        /// </summary>
        internal AssemblyDetailEntity ParentEntity 
        {
            get { return parentEntity; }
            set
            {
                parentEntity = value;

                // Here we're cache the id of the related object to ensure we
                // can compare between current/original values an get special insert
                // and delete cases right.
                AssemblyDetailId = AssemblyDetailEntity.GetKey(value);
                CurrentValues.AssemblyOrdinality = value?.Ordinal ?? 0;
                ItemSource = GetItemSource(value);

                if (value != null && value.IsStandardDB == false)
                {
                    Assembly = value.ParentEntity as EstimateAssemblyEntity;
                }
            }
        }

        internal int AssemblyDetailId
        {
            get
            {
                if (parentEntity != null)
                {
                    AssemblyDetailId = AssemblyDetailEntity.GetKey(parentEntity);
                    CurrentValues.AssemblyOrdinality = parentEntity.Ordinal;
                }

                return CurrentValues.AssemblyDetailId;
            }
            set
            {
                // Note that the Estimate save process will overwrite this value depending on
                // other factors to ensure existing references stay in tact. This value can be
                // changed by this entity and its sibling entities. We also look for and cache any
                // referenced entity values and resolve from local import until start of save process.
                if (CurrentValues.AssemblyDetailId != value)
                {
                    CurrentValues.AssemblyDetailId = value;

                    if (EntityStateNoUpdate == EntityState.Unchanged)
                    {
                        EntityState = EntityState.Modified;
                    }
                }
            }
        }

        internal string LocationName
        {
            get
            {
                // Locations are looked up by their Name, so the entity stores the name.

                // Cache the Id of the referenced entity into CurrentValues.
                if (location != null)
                {
                    CurrentValues.Location = LocationEntity.GetKey(location);
                }
                return CurrentValues.Location;
            }
            // Null is stored as an empty string, which means no location.
            set { CurrentValues.Location = value??string.Empty; }
        }

        internal int AlternateId
        {
            get
            {
                // Cache the Id of the referenced entity into CurrentValues.
                if (alternate != null)
                {
                    CurrentValues.AlternateId = AlternateEntity.GetKey(alternate);
                }

                return CurrentValues.AlternateId;
            }
            set { CurrentValues.AlternateId = value; }
        }

        internal int BidGroupId
        {
            get { return CurrentValues.BidGroupId; }
            set { SetPropertyValue("BidGroupId", ref CurrentValues.BidGroupId, value, OriginalValues.BidGroupId); }
        }

        /// <summary>
        /// Assigning a model raises no event. ModelId and ModelName mark an Unchanged item as
        /// Modified only when their value actually differs. A null model stores 0 and an empty
        /// name.
        /// </summary>
        internal EstimateModelEntity Model
        {
            get { return model; }
            set
            {
                model = value;
                ModelId = value?.Id ?? 0;
                ModelName = value?.Name ?? string.Empty;
            }
        }

        internal int ModelId
        {
            get
            {
                if (Model != null)
                {
                    CurrentValues.ModelId = Model.Id;
                    CurrentValues.ModelName = Model.Name;
                }
                return CurrentValues.ModelId;
            }
            set
            {
                if (CurrentValues.ModelId != value)
                {
                    CurrentValues.ModelId = value;

                    if (EntityStateNoUpdate == EntityState.Unchanged)
                    {
                        EntityState = EntityState.Modified;
                    }
                }
            }
        }

        internal string ModelName
        {
            get
            {
                if (Model != null)
                {
                    CurrentValues.ModelId = Model.Id;
                    CurrentValues.ModelName = Model.Name;
                }
                return CurrentValues.ModelName;
            }
            set
            {
                // Null is normalized to an empty string, so null and "" never count as a change.
                value = value ?? "";

                if (CurrentValues.ModelName != value)
                {
                    CurrentValues.ModelName = value;

                    if (EntityStateNoUpdate == EntityState.Unchanged)
                    {
                        EntityState = EntityState.Modified;
                    }
                }
            }
        }

        internal new EstimateItemValues CurrentValues
        {
            get { return (EstimateItemValues)base.CurrentValues; }
            set { base.CurrentValues = value; }
        }

        internal new EstimateItemValues OriginalValues
        {
            get { return (EstimateItemValues)base.OriginalValues; }
            set { base.OriginalValues = value; }
        }

        /// <summary>
        /// When there are no original values, the item is treated as unchanged. The relations are
        /// serialized before the comparison.
        /// </summary>
        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                if (base.AreOriginalValuesNull)
                    return true;

                SerializeToCurrentValues();
                
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.Estimate; }
        }

        internal double PreviousTakeoffQuantity { get; set; }

        internal TakeoffAuditItemSource ItemSource { get; set; }

        /// <summary>
        /// The audit id is taken from the value after CheckEntityDeleted, not from the argument as
        /// passed.
        /// </summary>
        internal TakeoffAuditEntity TakeoffAudit
        {
            get { return takeoffAudit; }
            set
            {
                takeoffAudit = CheckEntityDeleted(value);
                CurrentValues.TakeoffAuditId = TakeoffAuditEntity.GetKey(takeoffAudit);
            }
        }

        private bool IsAssemblyDeleted =>
            assembly != null && assembly.IsEntityStateDeletedOrDeletePending;

        /// <summary>
        /// Creates a new item instance that can be assigned to an <see cref="EstimateAssemblyEntity"/>
        /// list.
        /// </summary>
        /// <returns>A new <see cref="EstimateItemEntity"/> instance.</returns>
        public static EstimateItemEntity CreateOnetimeItemEntity(IEnumerable<CostCategory> applicableCategories)
        {
            // Copy default characteristics of a onetime item.
            applicableCategories = applicableCategories ?? Array.Empty<CostCategory>();
            
            var result = new EstimateItemEntity
            {
                ItemCode = OnetimeItemCode,
            };

            // Apply the caller's desired set of cost categories.
            foreach (var category in result.AllCategories.Where(category => applicableCategories.Contains(category.Category)))
            {
                category.IsApplicable = true;
            }

            return result;
        }

        /// <summary>
        /// Overwrites the crew information on this item and its labor and equipment category objects using
        /// the given <see cref="CrewEntity"/> instance, then performs calculations on those two categories.
        /// </summary>
        /// <param name="crew">The new crew.</param>
        /// <param name="hoursPerDay">The value used for hours per day.</param>
        /// <param name="hoursPerWeek">The value used for hours per week.</param>
        /// <param name="hoursPerMonth">The value used for hours per month.</param>
        /// <param name="crewPricingMethod">The pricing method associated with the crew.</param>
        public void AssignCrewAndCalculate(CrewEntity crew, double hoursPerDay, double hoursPerWeek,
            double hoursPerMonth, CrewPricingMethod crewPricingMethod)
        {
            // The crew must be assigned before the calculation, because the category crew
            // calculations work from it. All resulting events are raised together when the
            // notifier is disposed.
            using (CreateDelayedPropertyChangedNotifier())
            {
                Crew = crew;
                CalculateCrew(hoursPerDay, hoursPerWeek, hoursPerMonth, crewPricingMethod);
            }
        }

        /// <summary>
        /// Performs crew calculations on this item's labor and equipment cost category objects.
        /// </summary>
        /// <param name="hoursPerDay">The value used for hours per day.</param>
        /// <param name="hoursPerWeek">The value used for hours per week.</param>
        /// <param name="hoursPerMonth">The value used for hours per month.</param>
        /// <param name="crewPricingMethod">The pricing method associated with the crew.</param>
        public void CalculateCrew(double hoursPerDay, double hoursPerWeek, double hoursPerMonth,
            CrewPricingMethod crewPricingMethod)
        {
            // Only labor and equipment carry crew pricing. Material, other and subcontract are
            // left untouched.
            using (CreateDelayedPropertyChangedNotifier())
            {
                LaborCategory.CalculateCrew(hoursPerDay, hoursPerWeek, hoursPerMonth, crewPricingMethod);
                EquipmentCategory.CalculateCrew(hoursPerDay, hoursPerWeek, hoursPerMonth, crewPricingMethod);
            }
        }

        /// <summary>
        /// Performs hourly calculations on this item's labor and equipment cost category objects.
        /// </summary>
        /// <param name="hoursPerDay">The value used for hours per day.</param>
        /// <param name="hoursPerWeek">The value used for hours per week.</param>
        /// <param name="hoursPerMonth">The value used for hours per month.</param>
        /// <param name="crewPricingMethod">The pricing method associated with the crew.</param>
        public void CalculateHours(double hoursPerDay, double hoursPerWeek, double hoursPerMonth,
            CrewPricingMethod crewPricingMethod)
        {
            using (CreateDelayedPropertyChangedNotifier())
            {
                LaborCategory.CalculateHours(hoursPerDay, hoursPerWeek, hoursPerMonth, crewPricingMethod);
                EquipmentCategory.CalculateHours(hoursPerDay, hoursPerWeek, hoursPerMonth, crewPricingMethod);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="ConnectionInfo"/> of the given
        /// object is compatible with the one used by this instance.
        /// </summary>
        /// <param name="other">The other entity.</param>
        /// <returns>A value indicating whether the two have compatible connection infos.</returns>
        public bool Equals(EstimateItemEntity other)
        {
            // Same instance returns true. Otherwise both items need compatible connections and the
            // same positive Id, so two unsaved items are never equal.
            if (other == null)
                return false;

            if (this == other)
                return true;

            return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            return (obj is EstimateItemEntity other) && Equals(other);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Equal items always share an Id, so hashing on Id alone stays consistent with Equals.
            return this.ComputeHashCode(Id);
        }

        /// <summary>
        /// Reassigning each loaded relation to itself runs its setter again, which writes the
        /// relation's current key into CurrentValues. For example, an assembly renamed after it was
        /// attached has its new name copied into AssemblyName. Reading AssemblyDetailId and
        /// StandardDBLinkId does the same refresh for the parent detail and the link through their
        /// getters. The comparisons in EstimateRequiresRecalculation and
        /// AreCurrentValuesEqualToOriginalValues depend on this refresh running first.
        /// </summary>
        internal override void SerializeToCurrentValues()
        {
            base.SerializeToCurrentValues();

            CurrentValues.AssemblyDetailId = AssemblyDetailId;
            CurrentValues.ParentDataSourceId = StandardDBLinkId;

            location.ExecuteIfNotNull(() => Location = location);
            assembly.ExecuteIfNotNull(() => Assembly = assembly);
            takeoffAudit.ExecuteIfNotNull(() => TakeoffAudit = takeoffAudit);
            alternate.ExecuteIfNotNull(() => Alternate = alternate);
            model.ExecuteIfNotNull(() => Model = model);
        }

        /// <summary>
        /// A visitor may replace any relation, and the replacement goes through the matching setter
        /// so the cached ids follow. Alternate is passed through its getter, which can lazy-read it
        /// when lazy reading is enabled.
        /// </summary>
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
            base.VisitRelatedEntities(visitor);

            visitor.VisitEntity(standardDBLink, e => StandardDBLinkInternal = e);
            visitor.VisitEntity(location, e => Location = e);
            visitor.VisitEntity(assembly, e => Assembly = e);
            visitor.VisitEntity(parentEntity, e => ParentEntity = e);
            visitor.VisitEntity(TakeoffAudit, e => TakeoffAudit = e);
            visitor.VisitEntity(Alternate, e => Alternate = e);
            visitor.VisitEntity(Model, e => Model = e);
        }

        /// <summary>
        /// This holds the values the save writes onto the entity, so Rollback can restore them if
        /// the write does not complete.
        /// </summary>
        private sealed class RollbackData
        {
            internal int Id { get; set; }

            internal int SequenceNumber { get; set; }

            internal DateTime? LastModifiedAt { get; set; }
        }

        internal override object GetDataForRollback()
        {
            return new RollbackData()
            {
                Id = Id,
                SequenceNumber = SequenceNumber,
                LastModifiedAt = LastModifiedAt,
            };
        }

        internal override void Rollback(object rollbackData)
        {
            var data = (RollbackData)rollbackData;

            Id = data.Id;
            SequenceNumber = data.SequenceNumber;
            // The private setter writes AuditDate directly and raises no change event.
            LastModifiedAt = data.LastModifiedAt;
        }

        /// <summary>
        /// A zero waste percent returns the quantity unrounded. Otherwise the result is rounded to
        /// 3 decimals; for example, 12.34567 with 5% waste gives 12.9629535, which rounds to
        /// 12.963. Dividing by 100.0 avoids integer division. A negative percent shrinks the
        /// quantity, so -10% yields 0.9 times the quantity.
        /// </summary>
        internal double CalculatrenlaVioQuantityWithWaste()
        {
            if (WastePercent == 0)
                return TakeoffQuantity;

            return EstMath.Round(TakeoffQuantity * (1.0 + (WastePercent / 100.0)), 3);
        }

        /// <summary>
        /// The category amounts are summed and then rounded to 2 decimals. For example, 10.004 +
        /// 5.003 = 15.007, which becomes 15.01.
        /// </summary>
        internal double CalculateTotalAmount()
        {
            return EstMath.Round(AllCategories.Sum(category => category.Amount), 2);
        }

        internal double CalculateTotalUnitCost()
        {
            // A zero takeoff quantity gives a unit cost of 0 instead of a division. The unit cost
            // uses the raw takeoff quantity, not the quantity with waste, and divides the already
            // rounded total. For example, 150.00 / 12 = 12.5, and the result is not rounded again.
            return (!EstMath.IsZero(TakeoffQuantity)) ? TotalAmount / TakeoffQuantity : 0;
        }

        /// <summary>
        /// The TotalAmount change is forwarded only when this item raised it itself. It only
        /// reaches an assembly that is already loaded; an unloaded assembly receives nothing.
        /// </summary>
        internal override void OnPropertyChanged(object eventSource, string propertyName)
        {
            base.OnPropertyChanged(eventSource, propertyName);

            // Here we are ensuring that the parent entity sees its TotalAmounts property updated
            // properly when ever we're changing even a cost category.
            if (this == eventSource && propertyName == "TotalAmount" && assembly != null)
            {
                assembly.RaisePropertyChangedEvent("TotalAmount");
                assembly.RaisePropertyChangedEvent("TotalUnitCost");
            }
        }

        /// <summary>
        /// When the base read reports false, none of the relations here are read. The assembly is
        /// captured before cache resolution so the follow-up read can see whether it was replaced.
        /// Each relation is resolved only when it is both pending and requested by readOptions.
        /// With a null readCache, the code goes straight to the follow-up read.
        /// </summary>
        internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
        {
            if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
                return false;

            var originalAssembly = assembly;

            if (readCache != null)
            {
                if (IsStandardDBLinkReadPending
                    && ShouldReadWithStandardDBLink(readOptions))
                {
                    StandardDBLinkInternal = readCache.StandardDBLinkCache.Resolve(serviceStrategyFactory, StandardDBLinkId);
                }

                if (IsLocationReadPending
                    && ShouldReadWithLocation(readOptions))
                {
                    Location = readCache.LocationCache.Resolve(serviceStrategyFactory, LocationName);
                }

                if (IsAssemblyReadPending
                    && ShouldReadWithAssembly(readOptions))
                {
                    Assembly = readCache.EstimateAssemblyCache.Resolve(serviceStrategyFactory, AssemblyId);
                }

                if (IsAlternateReadPending
                    && ShouldReadWithAlternate(readOptions))
                {
                    Alternate = readCache.AlternateCache.Resolve(serviceStrategyFactory, AlternateId);
                }
            }

            ReadRelatedEntities(serviceStrategyFactory, visitedEntities, originalAssembly, assembly, readCaches);

            return true;
        }

        /// <summary>
        /// The deep copy stops later edits to CurrentValues from leaking into the originals. Each
        /// category wrapper holds its own reference to its original sub-values. Each one must be
        /// repointed at the new Eqp, Lab, Mat, Oth and Sub objects, or the category change checks
        /// would keep comparing against the previous snapshot.
        /// </summary>
        internal override void CopyCurrentValuesToOriginalValues()
        {
            OriginalValues = CurrentValues.DeepCopyToEstimate();

            // Reassign original values to the categories.
            EquipmentCategory.OriginalValues = OriginalValues.Eqp;
            LaborCategory.OriginalValues = OriginalValues.Lab;
            MaterialCategory.OriginalValues = OriginalValues.Mat;
            OtherCategory.OriginalValues = OriginalValues.Oth;
            SubcontractCategory.OriginalValues = OriginalValues.Sub;
        }

        /// <summary>
        /// Only new and modified rows get a timestamp. Deleted and unchanged rows keep the one they
        /// had.
        /// </summary>
        internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
        {
            base.OnBeforeInsertOrUpdate(context);

            if (EntityStateNoUpdate == EntityState.AddPending || EntityStateNoUpdate == EntityState.Modified)
            {
                LastModifiedAt = context.WriteDateTime;
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnTakeoffUnitChanged(string oldTakeoffUnitName)
        {
            // A category's conversion depends on whether its order unit equals the takeoff unit.
            // That match can only change for categories whose order unit equaled the old or the
            // new takeoff unit, so only those are recalculated.
            base.OnTakeoffUnitChanged(oldTakeoffUnitName);

            foreach (var category in AllCategories)
            {
                if (oldTakeoffUnitName == category.CurrentValues.OrderUnitName
                    || CurrentValues.TakeoffUnitName == category.CurrentValues.OrderUnitName)
                {
                    category.CalculateAndSetPriceOrAmount(false);

                    category.RaisePropertyChangedEvent("OrderQuantity");
                    category.RaisePropertyChangedEvent("BaseAmount");
                    category.RaisePropertyChangedEvent("IsConversionFactorApplicable");

                    // BaseOrderQuantity only exists on the crew-priced categories.
                    if (category is EstimateItemCrewCostCategory)
                        category.RaisePropertyChangedEvent("BaseOrderQuantity");
                }
            }
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            base.TryValidateProperty(propertyName, results);

            // Each validator only acts when propertyName matches its own property name. Both
            // sort-as names are limited to 50 characters.
            StringValidator.TryValidatePropertyLength(
                propertyName, "SubcontractorCompanySortAs",
                MaximumSubcontractorCompanySortAsLength,
                SubcontractorCompanySortAs, results);

            StringValidator.TryValidatePropertyLength(
                propertyName, "VendorCompanySortAs",
                MaximumVendorCompanySortAsLength,
                VendorCompanySortAs, results);

            // An item that still references a deleted or delete-pending assembly fails validation
            // on its Assembly property.
            ValueValidator.TryValidatePropertyMustBeTrue(
                propertyName, "Assembly", false == IsAssemblyDeleted,
                () => ValidationStrings.EstimateItemAssemblyDeleteInvalidMsg, results);
        }

        /// <summary>
        /// A null detail, or a detail of any type not listed, counts as a manual item.
        /// </summary>
        private static TakeoffAuditItemSource GetItemSource(AssemblyDetailEntity detailEntity)
        {
            if (detailEntity is AssemblyItemDetailEntity)
                return TakeoffAuditItemSource.AssemblyItem;

            if (detailEntity is AssemblyItemTableDetailEntity)
                return TakeoffAuditItemSource.ItemTableItem;

            if (detailEntity is AssemblySelectAtTakeoffDetailEntity)
                return TakeoffAuditItemSource.SelectAtTakeoffItem;

            return TakeoffAuditItemSource.ManualItem;
        }

        /// <summary>
        /// Every category is recalculated, whether or not it uses waste.
        /// </summary>
        private void OnTakeoffQuantityChanged()
        {
            RaisePropertyChangedEvent("TakeoffQuantityWithWaste");

            foreach (var category in AllCategories)
            {
                category.CalculateAndSetPriceOrAmount(false);

                category.RaisePropertyChangedEvent("TakeoffQuantityWithWaste");
                category.RaisePropertyChangedEvent("OrderQuantity");
                category.RaisePropertyChangedEvent("BaseAmount");

                if (category is EstimateItemCrewCostCategory)
                    category.RaisePropertyChangedEvent("BaseOrderQuantity");
            }
        }

        /// <summary>
        /// Only categories that use waste are recalculated. Their order quantity changes, so their
        /// unit cost events are raised as well.
        /// </summary>
        private void OnWastePercentChanged()
        {
            RaisePropertyChangedEvent("TakeoffQuantityWithWaste");
            RaisePropertyChangedEvent("TotalUnitCost");

            foreach (var category in AllCategories)
            {
                if (category.IsWastePercentApplicable)
                {
                    category.CalculateAndSetPriceOrAmount(false);

                    category.RaisePropertyChangedEvent("TakeoffQuantityWithWaste");
                    category.RaisePropertyChangedEvent("OrderQuantity");
                    category.RaisePropertyChangedEvent("BaseAmount");
                    category.RaisePropertyChangedEvent("BaseUnitCost");
                    category.RaisePropertyChangedEvent("UnitCost");

                    if (category is EstimateItemCrewCostCategory)
                        category.RaisePropertyChangedEvent("BaseOrderQuantity");
                }
            }
        }
    }
}
