/*
 * Labor cost category of an estimate item, marked by the letter 'L' and sharing its crew-cost base
 * with the equipment category. Without supplied values, it starts from a new, empty values object.
 */
using System.Diagnostics.CodeAnalysis;
using DorriVia.Data.EntityValues;
using DorriVia.Resources;

namespace DorriVia.Data
{
    public sealed class EstimateItemLaborCostCategory : EstimateItemCrewCostCategory
    {
        internal EstimateItemLaborCostCategory(EstimateItemEntity parentEntity)
            : this(parentEntity, new EstimateItemCategoryValues())
        { }

        internal EstimateItemLaborCostCategory(EstimateItemEntity parentEntity, EstimateItemCategoryValues currentValues)
            : base(parentEntity, currentValues)
        { }

        public override CostCategory Category => CostCategory.Labor;

        internal override char CategoryLetter => 'L';
    }
}
