/*
 * Assigns items their group phase: the non-deleted group phase with the greatest code not above
 * the item's phase code. That phase is found by EntityHelper.ComputeGroupEntity over the ordinal
 * sorted dictionary GetGroupPhases builds. SetGroupPhase handles one item, and the ItemEntity
 * overload handles many, caching results per phase code. The EstimateItemEntity overload fills
 * only items lacking a group phase code, computing all their results at once through
 * ComputeGroupPhases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorriVia.Data;

namespace DorriVia.Algorithms
{
    internal static class PhaseHelper
    {
        internal static void SetGroupPhase(IEnumerable<PhaseEntity> phases, ItemEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            // The dictionary is rebuilt on every call, so per-item calls in a loop repeat that
            // work.
            SortedDictionary<string, PhaseEntity> groupPhases = GetGroupPhases(phases);
            PhaseEntity groupPhase = EntityHelper.ComputeGroupEntity(entity.PhaseCode, groupPhases);
            entity.GroupPhase = groupPhase;
        }

        internal static void SetGroupPhases(ICollection<PhaseEntity> phases, IEnumerable<ItemEntity> entities)
        {
            SortedDictionary<string, PhaseEntity> groupPhases = null;
            var items = new Dictionary<string, PhaseEntity>();

            foreach (ItemEntity entity in entities)
            {
                if (entity == null)
                {
                    continue;
                }

                // The dictionary is built on the first non-null item, so an empty or all-null
                // sequence never reads the phases.
                if (groupPhases == null)
                {
                    groupPhases = GetGroupPhases(phases);
                }

                string phaseCode = entity.PhaseCode;
                // A null phase code cannot be a dictionary key, so it is computed without caching.
                PhaseEntity groupPhase;
                if (phaseCode == null)
                {
                    groupPhase = EntityHelper.ComputeGroupEntity(phaseCode, groupPhases);
                }
                else if (!items.TryGetValue(phaseCode, out groupPhase))
                {
                    groupPhase = EntityHelper.ComputeGroupEntity(phaseCode, groupPhases);
                    items.Add(phaseCode, groupPhase);
                }

                // A null or empty code, or one below every group phase, yields
                // default(PhaseEntity).
                entity.GroupPhase = groupPhase;
            }
        }

        internal static void SetGroupPhases(SortedDictionary<string, PhaseEntity> groupPhases, ICollection<EstimateItemEntity> items)
        {
            IDictionary<string, PhaseEntity> computedGroupPhases = null;

            foreach (EstimateItemEntity item in items)
            {
                // Items that already have a group phase code, or have no phase code, are left as
                // they are.
                if (string.IsNullOrEmpty(item.GroupPhaseCode) && !string.IsNullOrEmpty(item.PhaseCode))
                {
                    if (computedGroupPhases == null)
                    {
                        // The map is computed once on first need for every qualifying item, so
                        // later items are plain lookups.
                        computedGroupPhases = ComputeGroupPhases(groupPhases, items);
                    }

                    // A code below every group phase maps to default, and that value is assigned
                    // as well.
                    if (computedGroupPhases.TryGetValue(item.PhaseCode, out PhaseEntity groupPhase))
                    {
                        item.GroupPhase = groupPhase;
                    }
                }
            }
        }

        internal static IDictionary<string, PhaseEntity> ComputeGroupPhases(
            SortedDictionary<string, PhaseEntity> groupPhases,
            IEnumerable<EstimateItemEntity> items)
        {
            var phaseCodeGroupPhases = new Dictionary<string, PhaseEntity>();

            foreach (EstimateItemEntity item in items)
            {
                if (string.IsNullOrEmpty(item.GroupPhaseCode)
                    && !string.IsNullOrEmpty(item.PhaseCode)
                    && !phaseCodeGroupPhases.ContainsKey(item.PhaseCode))
                {
                    PhaseEntity groupPhase = EntityHelper.ComputeGroupEntity(item.PhaseCode, groupPhases);
                    phaseCodeGroupPhases.Add(item.PhaseCode, groupPhase);
                }
            }

            return phaseCodeGroupPhases;
        }

        private static bool IsGroupPhase(PhaseEntity entity)
        {
            // Only named group phases that are not deleted or pending deletion can act as groups.
            return entity != null
                   && entity.IsGroup
                   && !string.IsNullOrEmpty(entity.PhaseCode)
                   && !entity.IsEntityStateDeletedOrDeletePending;
        }

        private static SortedDictionary<string, PhaseEntity> GetGroupPhases(IEnumerable<PhaseEntity> phases)
        {
            // The ordinal comparer matches the ordinal comparison ComputeGroupEntity makes while
            // walking keys.
            var groupPhases = new SortedDictionary<string, PhaseEntity>(StringComparer.Ordinal);

            foreach (PhaseEntity phase in phases.Where(IsGroupPhase))
            {
                // With duplicate codes, the first phase in input order wins, and Add never sees a
                // duplicate.
                if (!groupPhases.ContainsKey(phase.PhaseCode))
                {
                    groupPhases.Add(phase.PhaseCode, phase);
                }
            }

            return groupPhases;
        }
    }
}
