/*
 * Gives read access to estimate items, currency conversions and takeoff audit records. Each read
 * method hands a delegate to UseStrategy, which does four things in order: it makes sure a read
 * cache exists, opens a strategy factory from the connection info, asks the factory for an item
 * strategy built with the current read options and that cache, and runs the delegate against it.
 * The strategy does the real reading. This class only chooses the call and forwards the arguments,
 * and one overload first reformats the item code.
 */
using System;
using System.Collections.Generic;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
    public sealed class EstimateItemService : ItemService
    {
        public EstimateItemService(EstimateConnectionInfo connectionInfo)
            : base(connectionInfo)
        { }

        /// <summary>
        /// Hides the base property with the estimate-specific type through a cast. The constructor
        /// hands an EstimateConnectionInfo to the base, which is why the cast matches for instances
        /// built here.
        /// </summary>
        internal new EstimateConnectionInfo ConnectionInfo => (EstimateConnectionInfo) base.ConnectionInfo;

        public EstimateItemEntityCollection ReadItems()
        {
            return UseStrategy(strategy =>
            {
                var entities = new EstimateItemEntityCollection();
                // The callback lets the strategy set the collection's Capacity to a count the
                // strategy supplies, so the list can be sized in one step instead of growing
                // repeatedly.
                strategy.ReadItems(entities, capacity => entities.Capacity = capacity);
                return entities;
            });
        }

        public EstimateItemEntityCollection ReadItems(string phaseCode, string itemCode)
        {
            // The strategy receives the code in the form produced by ItemEntity.FormatItemCode
            // rather than as the caller passed it, so lookups compare codes in that single format.
            itemCode = ItemEntity.FormatItemCode(itemCode);
            return UseStrategy(strategy => strategy.ReadItems(phaseCode, itemCode));
        }

        public EstimateItemEntityCollection ReadItemsByPhase(string phaseCode)
        {
            return UseStrategy(strategy => strategy.ReadItemsByPhase(phaseCode));
        }

        public EstimateItemEntityCollection ReadItemsByGroupPhase(string groupPhaseCode)
        {
            return UseStrategy(strategy => strategy.ReadItemsByGroupPhase(groupPhaseCode));
        }

        public EstimateItemEntity ReadItemBySequenceNumber(int sequenceNumber)
        {
            return UseStrategy(strategy => strategy.ReadItemBySequenceNumber(sequenceNumber));
        }

        public EstimateItemEntityCollection ReadItemsBySequenceNumber(IEnumerable<int> sequenceNumbers)
        {
            return UseStrategy(strategy => strategy.ReadItemsBySequenceNumber(sequenceNumbers));
        }

        internal EstimateItemEntity ReadItemById(int itemId)
        {
            return UseStrategy(strategy => strategy.ReadItemById(itemId));
        }

        internal EstimateItemEntityCollection ReadItemsByAssemblyDetailId(int assemblyDetailId)
        {
            return UseStrategy(strategy => strategy.ReadItemsByAssemblyDetailId(assemblyDetailId));
        }

        internal IList<CurrencyConversionEntity> ReadCurrencyConversions()
        {
            return UseStrategy(strategy => strategy.ReadCurrencyConversions());
        }

        internal CurrencyConversionEntity ReadCurrencyConversion(string foreignCurrencyAbbreviation)
        {
            return UseStrategy(strategy => strategy.ReadCurrencyConversion(foreignCurrencyAbbreviation));
        }

        internal IList<TakeoffAuditEntity> ReadTakeoffAudits()
        {
            return UseStrategy(strategy => strategy.ReadTakeoffAudits());
        }

        /// <summary>
        /// Reads information about a single Plan Robot issue, but does not include any of the child records. 
        /// To read the child records an additional call needs to be made, for example <see cref="o:ReadTakeoffAuditActions"/>.
        /// </summary>
        internal TakeoffAuditEntity ReadTakeoffAudit(int id)
        {
            return UseStrategy(strategy => strategy.ReadTakeoffAudit(id));
        }

        internal int ReadTakeoffAuditCount()
        {
            return UseStrategy(strategy => strategy.ReadTakeoffAuditCount());
        }

        internal TakeoffAuditActionEntityCollection ReadTakeoffAuditActions(int takeoffAuditId)
        {
            return UseStrategy(strategy => strategy.ReadTakeoffAuditActions(takeoffAuditId));
        }

        internal TakeoffAuditDimensionEntityCollection ReadTakeoffAuditDimensions(int takeoffAuditActionId)
        {
            return UseStrategy(strategy => strategy.ReadTakeoffAuditDimensions(takeoffAuditActionId));
        }

        private TResult UseStrategy<TResult>(Func<IEstimateItemServiceStrategy, TResult> func)
        {
            // The cache is fetched before the factory is opened and is stored on the service, so
            // successive reads through this service reuse the same cache rather than starting
            // empty.
            var readCache = GetNonNullReadCache(); // Create and store a new read cache if necessary
            // The factory is disposed as soon as the delegate returns. Any work that needs the
            // strategy must therefore finish inside the delegate, not later on the value it hands
            // back.
            using (var factory = ConnectionInfo.CreateServiceStrategyFactory())
            {
                var strategy = factory.CreateEstimateItemServiceStrategy(ConnectionInfo, ReadOptions, readCache);
                return func(strategy);
            }
        }
    }
}
