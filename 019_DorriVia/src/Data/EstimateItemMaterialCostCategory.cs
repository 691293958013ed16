/*
 * Material cost category of an estimate item, marked by the letter 'M'. Unlike labor and
 * equipment, it derives straight from the general cost category base. The one-argument constructor
 * creates a fresh, empty values object.
 */
using System.Diagnostics.CodeAnalysis;
using DorriVia.Data.EntityValues;
using DorriVia.Resources;

namespace DorriVia.Data
{
    public sealed class EstimateItemMaterialCostCategory : EstimateItemCostCategory
    {
        internal EstimateItemMaterialCostCategory(EstimateItemEntity parentEntity)
            : this(parentEntity, new EstimateItemCategoryValues())
        { }

        internal EstimateItemMaterialCostCategory(EstimateItemEntity parentEntity, EstimateItemCategoryValues currentValues)
            : base(parentEntity, currentValues)
        { }

        public override CostCategory Category => CostCategory.Material;

        internal override char CategoryLetter => 'M';
    }
}
