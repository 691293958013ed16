/*
 * Equipment cost category of an estimate item, marked by the letter 'E'. Its crew-cost base is the
 * same one the labor category uses. The one-argument constructor starts from a new, empty values
 * object, and the two-argument one adopts values the caller already holds.
 */
using System.Diagnostics.CodeAnalysis;
using DorriVia.Data.EntityValues;
using DorriVia.Resources;

namespace DorriVia.Data
{
    public sealed class EstimateItemEquipmentCostCategory : EstimateItemCrewCostCategory
    {
        internal EstimateItemEquipmentCostCategory(EstimateItemEntity parentEntity)
            : this(parentEntity, new EstimateItemCategoryValues())
        { }

        internal EstimateItemEquipmentCostCategory(EstimateItemEntity parentEntity, EstimateItemCategoryValues currentValues)
            : base(parentEntity, currentValues)
        { }

        public override CostCategory Category => CostCategory.Equipment;

        internal override char CategoryLetter => 'E';
    }
}
