/*
 * Declares reads of alternates and their statuses, plus reverse lookups that show which entities
 * refer to the ones passed in.
 */
using System.Collections.Generic;

using Sage.Platform;

namespace DorriVia.Data
{
    internal interface IAlternateServiceStrategy : IEntityServiceStrategy
    {
        AlternateEntityCollection ReadAlternates();
        int ReadAlternateCount();
        AlternateStatusEntityCollection ReadAlternateStatuses();
        AlternateEntity ReadAlternate(int alternateId);
        AlternateStatusEntity ReadAlternateStatus(int alternateStatusId);
        /// <summary>
        /// Maps alternates to sets of estimate items. The statuses method below uses the same shape
        /// and maps statuses to sets of alternates.
        /// </summary>
        IDictionary<AlternateEntity, ISet<EstimateItemEntity>> ReadEntitiesReferencingAlternates(IList<AlternateEntity> entities);
        IDictionary<AlternateStatusEntity, ISet<AlternateEntity>> ReadEntitiesReferencingAlternateStatuses(IList<AlternateStatusEntity> entities);
        int ReadAlternateStatusCount();
    }
}
