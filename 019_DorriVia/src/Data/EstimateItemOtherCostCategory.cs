/*
 * Other cost category of an estimate item, marked by the letter 'O'. It derives straight from the
 * general cost category base, not from the crew base. When no values are passed in, it starts from
 * empty values.
 */
using System.Diagnostics.CodeAnalysis;
using DorriVia.Data.EntityValues;
using DorriVia.Resources;

namespace DorriVia.Data
{
    public sealed class EstimateItemOtherCostCategory : EstimateItemCostCategory
    {
        internal EstimateItemOtherCostCategory(EstimateItemEntity parentEntity)
            : this(parentEntity, new EstimateItemCategoryValues())
        { }

        internal EstimateItemOtherCostCategory(EstimateItemEntity parentEntity, EstimateItemCategoryValues currentValues)
            : base(parentEntity, currentValues)
        { }

        public override CostCategory Category => CostCategory.Other;

        internal override char CategoryLetter => 'O';
    }
}
