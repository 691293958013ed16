/*
 * Declares the read operations for items held in a standard database, adding lookups by phase,
 * group phase, code pair, id, assembly and price link to those of the general item strategy.
 */
using System.Collections.Generic;

namespace DorriVia.Data
{
    internal interface IStandardDBItemServiceStrategy : IItemServiceStrategy
    {
        /// <summary>
        /// This overload fills a caller-supplied list instead of returning a collection, and also
        /// receives a callback taking an int.
        /// </summary>
        void ReadItems(IList<StandardDBItemEntity> entities, System.Action<int> setCapacityAction);
        StandardDBItemEntityCollection ReadItems(IEnumerable<PhaseCodeItemCode> phaseAndItemCodes);
        StandardDBItemEntityCollection ReadItemsByPhase(string phaseCode);
        StandardDBItemEntityCollection ReadItemsByGroupPhase(string groupPhaseCode);
        StandardDBItemEntity ReadItem(string phaseCode, string itemCode);
        StandardDBItemEntity ReadItemById(int itemId);
        StandardDBItemEntityCollection ReadNonAssemblyItems();
        StandardDBItemEntityCollection ReadItemsForAssemblies();
        StandardDBItemEntityCollection ReadItemsByAssemblyId(int assemblyId);
        StandardDBItemEntityCollection ReadItemsByPriceLink(CostCategory costCategory, int priceLink);
        MaximumPriceLinks ReadMaximumPriceLinks();
        ISet<int> ReadReferencedItems();
    }
}
