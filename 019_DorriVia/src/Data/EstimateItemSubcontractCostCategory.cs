/*
 * Subcontract cost category of an estimate item, marked by the letter 'S'. It derives straight
 * from the general cost category base. With no values supplied, it begins from a new, empty values
 * object.
 */
using System.Diagnostics.CodeAnalysis;
using DorriVia.Data.EntityValues;
using DorriVia.Resources;

namespace DorriVia.Data
{
    public sealed class EstimateItemSubcontractCostCategory : EstimateItemCostCategory
    {
        internal EstimateItemSubcontractCostCategory(EstimateItemEntity parentEntity)
            : this(parentEntity, new EstimateItemCategoryValues())
        { }

        internal EstimateItemSubcontractCostCategory(EstimateItemEntity parentEntity, EstimateItemCategoryValues currentValues)
            : base(parentEntity, currentValues)
        { }

        public override CostCategory Category => CostCategory.Subcontract;

        internal override char CategoryLetter => 'S';
    }
}
