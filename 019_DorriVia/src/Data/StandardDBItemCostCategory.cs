using System;
using System.Diagnostics.CodeAnalysis;

using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
	#region StandardDBItemCostCategory

	/// <summary>
	/// Represents the cost category values shared by all
	/// <see cref="StandardDBItemEntity">StandardDBItem</see> entities.
	/// </summary>
	/// <remarks>
	/// <para>
	/// A cost category specifies how a standard DBItem is applied and used in
	/// an estimate, and is implemented as a property (also referred to as a cost category
	/// property) of each <see cref="StandardDBItemEntity">StandardDBItem</see>. In addition
	/// to various properties, a cost category determines how a standard DBItem is categorized
	/// when it is added to an estimate.
	/// </para>
	/// <para>
	/// A standard DBItem can be associated with several possible categories (cost categories).
	/// In most cases, a standard DBItem can be associated with only one category at a time.
	/// For example, you can associate a standard DBItem with the Labor cost category.
	/// In addition, some DBItems support the concept of <i>Equipment</i> (specified by the
	/// <see cref="StandardDBItemCategoryEquipment.IsApplicable"/> property). In this case, you
	/// can also associate a standard DBItem with the Equipment cost category by setting the
	/// <see cref="StandardDBItemCategoryEquipment.IsApplicable"/> to <strong>true</strong>.
	/// In other words, you can use a standard DBItem as both a labor item and an equipment
	/// item simultaneously.
	/// </para>
	/// <para>
	/// The following <see cref="StandardDBItemCostCategory"/> classes are available.
	/// </para>
	/// <list type="table">
	/// 	<listheader>
	/// 		<term>Derived class</term>
	/// 		<description>Description</description>
	/// 	</listheader>
	/// 	<item>
	/// 		<term><see cref="StandardDBItemCategoryEquipment"/></term>
	/// 		<description>
	/// 			Specifies whether or not the standard DBItem is applicable
	/// 			as an equipment item. Note that Equipment is available as
	/// 			cost category for both standard DBCrew and standard DBEquipment
	/// 			entities.
	/// 		</description>
	/// 	</item>
	/// 	<item>
	/// 		<term><see cref="StandardDBItemCategoryMaterial"/></term>
	/// 		<description>Returns and sets cost category properties for Material cost category.</description>
	/// 	</item>
	/// 	<item>
	/// 		<term><see cref="StandardDBItemCategoryLabor"/></term>
	/// 		<description>Returns and sets cost category properties for Labor cost category.</description>
	/// 	</item>
	/// 	<item>
	/// 		<term><see cref="StandardDBItemCategoryEquipment"/></term>
	/// 		<description>Returns and sets cost category properties for Equipment cost category.</description>
	/// 	</item>
	/// 	<item>
	/// 		<term><see cref="StandardDBItemCategorySubcontract"/></term>
	/// 		<description>Returns and sets cost category properties for Subcontract cost category.</description>
	/// 	</item>
	/// 	<item>
	/// 		<term><see cref="StandardDBItemCategoryOther"/></term>
	/// 		<description>Returns and sets cost category properties for Other cost category.</description>
	/// 	</item>
	/// </list>
	/// <para>
	/// Use the <see cref="StandardDBItemEntity"/> class to get a specific cost category.
	/// Note that to access a particular cost category, you will need to specify the
	/// relevant standard DBItem. For example, in order to access the Material category
	/// for a material DBItem, you would code this using a column number.
	/// </para>
	/// <code language="cs">
	/// StandardDBItemCategoryMaterial costCat = (StandardDBItemCategoryMaterial)dbItem.CostCategories[0];
	/// </code>
	/// <para>
	/// In addition, you can get the cost category using <see cref="StandardDBItemEntity.GetCategory(CostCategory)"/>.
	/// </para>
	/// <code language="cs">
	/// StandardDBItemCategoryMaterial costCat = (StandardDBItemCategoryMaterial)dbItem.GetCategory(CostCategory.Material);
	/// StandardDBItemCategoryEquipment costCat = (StandardDBItemCategoryEquipment)dbItem.GetCategory(CostCategory.Equipment);
	/// </code>
	/// <para>
	/// Or, you can get a list of costCategory objects from the CostCategories collection:
	/// </para>
	/// <code language="cs">
	/// var costCats = dbItem.CostCategories;
	/// foreach (StandardDBItemCostCategory costCat in costCats)
	/// {
	///     switch (costCat.Category)
	///     {
	///       ...some code...
	///     }
	/// }
	/// </code>
	/// </remarks>
	public abstract class StandardDBItemCostCategory : ItemCostCategory
	{
		#region ==================== CONSTRUCTORS ====================

		/// <summary>
		/// Instantiates a new <b>StandardDBItemCostCategory</b>.
		/// </summary>
		/// <param name="parentEntity">
		/// The parent entity. In this case, it is a StandardDBItem (which derives from
		/// <seealso cref="StandardDBItemEntity"/>, which derives from
		/// <seealso cref="StandardDBMasterItemEntity"/>).
		/// </param>
		/// <param name="currentValues">This class contains the current property values.</param>
		internal StandardDBItemCostCategory(StandardDBItemEntity parentEntity, StandardDBItemCategoryValues currentValues)
			: base(parentEntity, currentValues)
		{
		}

		#endregion

		#region ==================== PUBLIC PROPERTIES ====================

		/// <summary>
		/// Gets or sets whether or not the item is applicable as the
		/// item's given cost category. In all cases, setting it to
		/// <strong>true</strong> applies the item to the given cost
		/// category.
		/// </summary>
		/// <value>
		/// <para>
		/// <strong>true</strong> to apply the item as the specified cost category.
		/// <strong>false</strong> to remove the item from being the specified cost category.
		/// </para>
		/// <para>
		/// Setting it to false for an equipment item indicates that the user
		/// no longer wants to use it as equipment, and the equipment fields
		/// will now be removed from the database.
		/// </para>
		/// </value>
		public new bool IsApplicable
		{
			// Both accessors forward to the base member, so this declaration changes no behavior.
			// Any rule for applying or removing the category lives in the base.
			get { return base.IsApplicable; }
			set { base.IsApplicable = value; }
		}

		/// <summary>
		/// Gets or sets whether or not the entity's description has the waste percentage
		/// factored into the item's cost. In Spec Standards, whether or not the waste
		/// percent is factored into the item's extended cost is determined by vendor settings.
		/// In addition, the vendor must be granted access to the cost categories for which
		/// the waste percent can be applied.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes",
			Justification = "To streamline pseudo-internal implementation, various members of this class are more protected to public ratio.")]
		public sealed override bool IsWastePercentApplicable
		{
			get
			{
				return this.CurrentValues.UseWaste;
			}

			set
			{
				this.SetPropertyValue("IsWastePercentApplicable", ref this.CurrentValues.UseWaste, value, this.OriginalValues.UseWaste);
			}
		}

		/// <summary>
		/// Gets or sets the unit price.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes",
			Justification = "To streamline pseudo-internal implementation, various members of this class are more protected to public ratio.")]
		public sealed override double UnitPrice
		{
			get { return this.CurrentValues.Price; }
			set
			{
				// The comparison uses the unrounded input. If the stored price is 1.234 and 1.2341
				// is set, the timestamp is still refreshed even though the stored value stays
				// 1.234. Setting exactly the current value leaves both untouched.
				if (!object.Equals(this.CurrentValues.Price, value))
				{
					// The timestamp is set before the price is stored and uses local time.
					this.UnitPriceLastModifiedAt = DateTime.Now;
					// The price is kept to three decimals. For example, 12.34567 is stored as
					// 12.346.
					this.SetPropertyValue("UnitPrice", ref this.CurrentValues.Price, Algorithms.EstMath.Round(value, 3), this.OriginalValues.Price);
				}
			}
		}

		/// <summary>
		/// Gets or sets the conversion factor for the item. This value can be used to convert
		/// the item between an order unit and a takeoff unit. This value can also be used as
		/// an external multiplier.
		/// </summary>
		/// <value>
		/// Any value greater than 0 to use as a conversion factor. By default, -0.0000001 is
		/// used to indicate the conversion factors is being ignored for this DBItem record.
		/// </value>
		/// <remarks>
		/// This property is required if <see cref="IsApplicable"/> is <strong>true</strong>;
		/// otherwise, it can be set to null or zero (0).
		/// </remarks>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes",
			Justification = "To streamline pseudo-internal implementation, various members of this class are more protected to public ratio.")]
		public sealed override double ConversionFactor
		{
			get { return this.CurrentValues.ConversionFactor; }
			// The factor is kept to seven decimals. The documented default of -0.0000001 has
			// exactly seven decimals, so it survives this rounding unchanged.
			set { this.SetPropertyValue("ConversionFactor", ref this.CurrentValues.ConversionFactor, Algorithms.EstMath.Round(value, 7), this.OriginalValues.ConversionFactor); }
		}

		#endregion

		#region ==================== INTERNAL PROPERTIES ====================

		internal StandardDBItemEntity ParentEntity
		{
			// The constructor only accepts a StandardDBItemEntity, so this cast matches the parent
			// that was passed in.
			get { return (StandardDBItemEntity)base.ParentEntity; }
		}

		// Note - This shadows the CurrentValues defined in ItemCostCategory from which this derives.
		[SuppressMessage("Microsoft.Design", "CA1016:MarkAssembliesWithAssemblyVersion", Justification = "Shadowing an internal property; not a concern.")]
		[SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase", Justification = "As this is internal, CAS checks are not needed.")]
		[SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods", Justification = "Shadowing an internal property; not a concern.")]
		internal new StandardDBItemCategoryValues CurrentValues
		{
			// The constructor only accepts StandardDBItemCategoryValues, so the cast matches the
			// values given at construction. A setter that assigns another values type would make
			// this getter throw.
			get { return (StandardDBItemCategoryValues)base.CurrentValues; }
			set { base.CurrentValues = value; }
		}

		// Note - This shadows the OriginalValues defined in ItemCostCategory from which this derives.
		[SuppressMessage("Microsoft.Design", "CA1016:MarkAssembliesWithAssemblyVersion", Justification = "Shadowing an internal property; not a concern.")]
		[SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase", Justification = "As this is internal, CAS checks are not needed.")]
		[SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods", Justification = "Shadowing an internal property; not a concern.")]
		internal new StandardDBItemCategoryValues OriginalValues
		{
			// Same cast rule as CurrentValues. Setting an object of another type here makes the
			// getter throw InvalidCastException.
			get { return (StandardDBItemCategoryValues)base.OriginalValues; }
			set { base.OriginalValues = value; }
		}

		#endregion

		#region ==================== INTERNAL METHODS ====================

		/// <summary>
		/// This method performs the processing for clearing a cost category
		/// of the standard DBItem. This method is called from <see cref="StandardDBMasterItemEntity.ClearCategoryValues">StandardDBMasterItemEntity.ClearCategoryValues</see>
		/// which has checked to make sure it isn't clearing the only valid cost category of the
		/// item. If the cost category is material, the material classId and material
		/// description must be cleared from the parent item.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The base method checks arguments.")]
		[SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase", Justification = "As this is internal, CAS checks are not needed.")]
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Pseudo-internal class design.")]
		internal override void ClearCategoryValuesInternal()
		{
			// Each reset goes through the public setters, so change tracking sees every cleared
			// field.
			this.UnitPrice = 0.0; // Clear properties so that cost categories can be automatically added.
			this.IsApplicable = false;
			this.OrderUnit = null;
			this.ConversionFactor = 0.0;
			this.ConversionOperator = ConversionOperator.None;
			this.RoundingPrecision = 0.0;
			this.RoundingDirection = RoundingDirection.None;
			this.IsTaxable = false;
			this.IsWastePercentApplicable = false;
			this.JobCostCategory = string.Empty;
			this.JobCostCode = string.Empty;
			this.UnitToJobCost = UnitToJobCost.None;
			this.Subcategory = null;
			this.PriceLink = 0;
			// This must stay after the UnitPrice reset. That setter stamps the current time
			// whenever the price changes, and this line removes the stamp again.
			this.UnitPriceLastModifiedAt = null;

			// The material class and its description are stored on the parent item, not on the
			// category, so only a Material category clears them there.
			if (this.Category == CostCategory.Material)
			{
				this.ParentEntity.MaterialClass = null;
				this.ParentEntity.MaterialClassDescription = string.Empty;
			}
		}

		/// <summary>
		/// Copies properties from another category object to this one. The category
		/// properties are updated to match both the values from the source object and
		/// the overridden IsApplicable value.
		/// </summary>
		/// <param name="category">The StandardDBItemCostCategory object to copy from.</param>
		internal void CopyFrom(StandardDBItemCostCategory category)
		{
			// In this order to avoid messing things up...
			this.PriceLink = category.PriceLink;
			this.IsApplicable = category.IsApplicable;
			this.IsWastePercentApplicable = category.IsWastePercentApplicable;
			this.OrderUnit = category.OrderUnit;
			this.ConversionFactor = category.ConversionFactor;
			this.ConversionOperator = category.ConversionOperator;
			this.RoundingDirection = category.RoundingDirection;
			this.RoundingPrecision = category.RoundingPrecision;
			// The UnitPrice setter stamps the current time when the price differs. The next line
			// then overwrites that stamp with the source's timestamp, so these two lines must keep
			// this order.
			this.UnitPrice = category.UnitPrice;
			this.UnitPriceLastModifiedAt = category.UnitPriceLastModifiedAt;
			this.Subcategory = category.Subcategory;
			this.IsTaxable = category.IsTaxable;
			// The job cost code is copied here. It is also among the fields reset by
			// ClearCategoryValuesInternal.
			this.JobCostCode = category.JobCostCode;
			this.JobCostCategory = category.JobCostCategory;
			this.UnitToJobCost = category.UnitToJobCost;
		}

		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Pseudo-internal class design.")]
		[SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase", Justification = "As this is internal, CAS checks are not needed.")]
		internal override UnitEntity GetExtendedOrderUnit()
		{
			// A factor that rounds to zero at seven decimals, such as 0.00000004, counts as no
			// conversion and falls through to the takeoff unit.
			if (Algorithms.EstMath.Round(this.ConversionFactor, 7) != 0)
			{
				return this.OrderUnit;
			}

			// With no conversion, an applicable category extends in the parent's takeoff unit. A
			// category that is not applicable has no extended unit.
			return this.IsApplicable ? this.ParentEntity.TakeoffUnit : null;
		}

		#endregion
	}

	#endregion
}
