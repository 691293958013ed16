/*
 * Pairs an estimate item with its PhaseCodeItemCode and an ItemExistsInDetail flag; after
 * construction only Entity can be reassigned, while the other two stay fixed.
 */
namespace DorriVia.Takeoff
{
    using DorriVia.Data;
    
    internal sealed class CalculatedItemTableInfo
    {
        public CalculatedItemTableInfo(EstimateItemEntity entity, PhaseCodeItemCode phaseCodeItemCode, bool itemExistsInDetail)
        {
            this.Entity = entity;
            this.PhaseCodeItemCode = phaseCodeItemCode;
            this.ItemExistsInDetail = itemExistsInDetail;
        }

        public EstimateItemEntity Entity { get; set; }

        public PhaseCodeItemCode PhaseCodeItemCode { get; }

        public bool ItemExistsInDetail { get; }
    }
}
