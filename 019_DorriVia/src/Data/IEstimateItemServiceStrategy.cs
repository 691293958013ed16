/*
 * Declares reads of estimate items by phase, group phase, item code, id, sequence number and
 * assembly, plus currency conversions and takeoff audit records. Takeoff audits form a chain: an
 * audit id yields its actions, and an action id yields that action's dimensions and items.
 * Inherited members supply item counts, material classes and attachments.
 */
using System;
using System.Collections.Generic;

using Sage.Platform;

namespace DorriVia.Data
{
    internal interface IEstimateItemServiceStrategy : IItemServiceStrategy
    {
        /// <summary>
        /// Fills a collection supplied by the caller instead of returning one. setCapacityAction
        /// receives an int that the caller can use as a capacity.
        /// </summary>
        void ReadItems(EstimateItemEntityCollection entities, Action<int> setCapacityAction);
        EstimateItemEntityCollection ReadItems(string phaseCode, string itemCode);
        EstimateItemEntityCollection ReadItemsByPhase(string phaseCode);
        EstimateItemEntityCollection ReadItemsByGroupPhase(string groupPhaseCode);
        EstimateItemEntityCollection ReadItemsById(IEnumerable<int> identities);
        EstimateItemEntity ReadItemById(int itemId);
        EstimateItemEntity ReadItemBySequenceNumber(int sequenceNumber);
        /// <summary>
        /// Batch counterpart of ReadItemBySequenceNumber; ReadItemsById above is the batch
        /// counterpart of ReadItemById.
        /// </summary>
        EstimateItemEntityCollection ReadItemsBySequenceNumber(IEnumerable<int> sequenceNumbers);
        EstimateItemEntityCollection ReadItemsForAssembly(int assemblyId);
        EstimateItemEntityCollection ReadItemsByAssemblyDetailId(int assemblyDetailId);
        EstimateItemEntityCollection ReadItemsForAssemblyDetails();

        IList<CurrencyConversionEntity> ReadCurrencyConversions();
        CurrencyConversionEntity ReadCurrencyConversion(string foreignCurrencyAbbreviation);

        IList<TakeoffAuditEntity> ReadTakeoffAudits();
        TakeoffAuditEntity ReadTakeoffAudit(int id);
        int ReadTakeoffAuditCount();
        TakeoffAuditActionEntityCollection ReadTakeoffAuditActions(int takeoffAuditId);
        TakeoffAuditDimensionEntityCollection ReadTakeoffAuditDimensions(int takeoffAuditActionId);
        TakeoffAuditItemEntityCollection ReadTakeoffAuditItems(int takeoffAuditActionId);

        EstimateItemEntityCollection ReadNonAssemblyItems();
    }
}
