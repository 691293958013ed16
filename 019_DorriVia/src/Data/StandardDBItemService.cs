using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Resources;
using ResStrings = DorriVia.Resources.Strings;

namespace DorriVia.Data
{
    /// <summary>
    ///   Provides access to Standard Database item entities.
    /// </summary>
    public sealed class StandardDBItemService : ItemService
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref = "StandardDBItemService" /> class.
        /// </summary>
        /// <param name = "connectionInfo"><para><see cref = "StandardDBConnectionInfo" />
        ///   that represents the
        ///   connection information to pass to service strategies.</para></param>
        public StandardDBItemService(StandardDBConnectionInfo connectionInfo)
            : base(connectionInfo)
        {
        }

        /// <summary>
        /// Narrows the base connection info; the cast holds because the only constructor takes a
        /// StandardDBConnectionInfo.
        /// </summary>
        internal new StandardDBConnectionInfo ConnectionInfo
        {
            get { return (StandardDBConnectionInfo) base.ConnectionInfo; }
        }

        /// <summary>
        ///   Reads all Standard Database item entities from the database
        ///   specified by the service's connection information.
        /// </summary>
        /// <returns>A collection of all of the items read from the database.</returns>
        public StandardDBItemEntityCollection ReadItems()
        {
            return UseStrategy(strategy =>
            {
                var entities = new StandardDBItemEntityCollection();
                // The strategy reports the row count before filling, so the collection can be
                // sized once instead of growing item by item.
                strategy.ReadItems(entities, capacity => entities.Capacity = capacity);
                return entities;
            });
        }

        /// <summary>
        ///   Reads Standard Database item entities for the provided sequence of phase and item codes from the
        ///   database specified by the service's connection information.
        /// </summary>
        /// <param name = "phaseAndItemCodes">A sequence of phase and item codes for which to read items.</param>
        /// <returns>A collection of Standard Database item entities with phase
        ///   and item codes found in the given sequence.</returns>
        public StandardDBItemEntityCollection ReadItems(IEnumerable<PhaseCodeItemCode> phaseAndItemCodes)
        {
            return UseStrategy(strategy => strategy.ReadItems(phaseAndItemCodes));
        }

        /// <summary>
        ///   Reads all item entities for the specified phase code from the database
        ///   specified by the service's connection information.
        /// </summary>
        /// <param name = "phaseCode">Phase code for which to read item
        ///   entities. Optionally integrates wildcards when querying database;
        ///   use <c>'%'</c> character for any string of 0 or more characters,
        ///   use <c>'_'</c> character for any single character.</param>
        /// <returns>A collection of Standard Database item entities for the
        ///   specified phase code.</returns>
        public StandardDBItemEntityCollection ReadItemsByPhase(string phaseCode)
        {
            return UseStrategy(strategy => strategy.ReadItemsByPhase(phaseCode));
        }

        /// <summary>
        ///   Reads all item entities for the specified group phase code from the database
        ///   specified by the service's connection information.
        /// </summary>
        /// <param name = "groupPhaseCode">Group phase code for which to read item
        ///   entities. Optionally integrates wildcards when querying database;
        ///   use <c>'%'</c> character for any string of 0 or more characters,
        ///   use <c>'_'</c> character for any single character.</param>
        /// <returns>A collection of Standard Database item entities for the
        ///   specified group phase code.</returns>
        public StandardDBItemEntityCollection ReadItemsByGroupPhase(string groupPhaseCode)
        {
            return UseStrategy(strategy => strategy.ReadItemsByGroupPhase(groupPhaseCode));
        }

        /// <summary>
        ///   Reads the item entity with the specified phase and item code from the database
        ///   specified by the service's connection information.
        /// </summary>
        /// <param name = "phaseCode">Phase code of the item to read.</param>
        /// <param name = "itemCode">Item code of the item to read.</param>
        /// <returns>The Standard Database item entity read for the specified phase and item code.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Irrelevant as null values are allowed - this is not a system issue")]
        public StandardDBItemEntity ReadItem(string phaseCode, string itemCode)
        {
            // The item code is normalized before the lookup so that codes given in another form
            // still match the stored format.
            itemCode = ItemEntity.FormatItemCode(itemCode);
            return UseStrategy(strategy => strategy.ReadItem(phaseCode, itemCode));
        }

        internal StandardDBItemEntityCollection ReadItemsByPriceLink(CostCategory costCategory, int priceLink)
        {
            return UseStrategy(strategy => strategy.ReadItemsByPriceLink(costCategory, priceLink));
        }

        /// <summary>
        /// Returns a set, so an item referenced more than once appears only once.
        /// </summary>
        internal ISet<int> ReadReferencedItems()
        {
            return UseStrategy(strategy => strategy.ReadReferencedItems());
        }

        /// <summary>
        ///   Gets MAX() values for the columns representing the Standard Database item price links.
        /// </summary>
        /// <returns>
        ///   Maximum price link id values for each cost category.
        /// </returns>
        internal MaximumPriceLinks ReadMaximumPriceLinks()
        {
            return UseStrategy(strategy => strategy.ReadMaximumPriceLinks());
        }

        internal StandardDBItemEntity ReadItemById(int itemId)
        {
            return UseStrategy(strategy => strategy.ReadItemById(itemId));
        }

        /// <summary>
        /// Every read builds and disposes its own strategy factory, so no connection resources
        /// outlive a single call; the read cache is shared across calls.
        /// </summary>
        private TResult UseStrategy<TResult>(Func<IStandardDBItemServiceStrategy, TResult> func)
        {
            var readCacheSet = GetNonNullReadCache();
            // The factory is disposed even when the strategy throws, and the result must be fully
            // read before returning because the strategy is unusable afterwards.
            using (var strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                var strategy = strategyFactory.CreateStandardDBItemServiceStrategy(ConnectionInfo, ReadOptions, readCacheSet);
                return func(strategy);
            }
        }
    }
}
