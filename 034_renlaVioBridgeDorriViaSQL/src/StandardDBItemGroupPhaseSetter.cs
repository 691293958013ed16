/*
 * Assigns each item its group phase. It collects the given group phases together with every item's
 * own phase, sorts them by PhaseCode, and maps each non-group phase to the nearest group phase
 * sorted before it. The result is written to the item's GroupPhase setter through reflection,
 * which also reaches a non-public setter.
 */
using System.Collections.Generic;
using System.Linq;
using DorriVia.Data;

namespace renlaVio.Bridge.DorriVia.SQL
{
    public static class StandardDBItemGroupPhaseSetter
    {
        public static void SetGroupPhases(IEnumerable<PhaseEntity> groupPhases, IEnumerable<StandardDBItemEntity> entities)
        {
            // entities is enumerated twice, once in the mapping and once in the loop below.
            if (entities == null) return;

            var map = ComputeNonGroupToGroupMapping(groupPhases, entities);
            foreach (var entity in entities)
            {
                PhaseEntity groupPhase = null;
                // Items with a null Phase, or a phase that maps to no group, get a null group
                // phase.
                if (entity.Phase != null) map.TryGetValue(entity.Phase, out groupPhase);
                SetGroupPhaseMethod.Invoke(entity, new object[] {groupPhase});
            }
        }

        private static IDictionary<PhaseEntity, PhaseEntity> ComputeNonGroupToGroupMapping(IEnumerable<PhaseEntity> groupPhases, IEnumerable<StandardDBItemEntity> entities)
        {
            // A null groupPhases or null elements in it are tolerated. The set removes duplicates,
            // so mapping.Add never sees the same key twice.
            ISet<PhaseEntity> phaseSet = new HashSet<PhaseEntity>(groupPhases?.Where(e => e != null) ?? new List<PhaseEntity>());

            foreach (var entity in entities)
            {
                if (entity.Phase != null) phaseSet.Add(entity.Phase);
            }

            // Example: codes A (group), A1, B (group), B1 give A1→A and B1→B. A non-group phase
            // sorting before every group maps to null.
            var orderedPhases = phaseSet.OrderBy(e => e.PhaseCode);

            var mapping = new Dictionary<PhaseEntity, PhaseEntity>();
            PhaseEntity currentGroup = null;
            foreach (var p in orderedPhases)
            {
                if (p.IsGroup)
                {
                    currentGroup = p;
                    mapping.Add(p, p);
                }
                else
                {
                    mapping.Add(p, currentGroup);
                }
            }

            return mapping;
        }

        /// <summary>
        /// Passing true to GetSetMethod also returns a non-public setter. It is resolved once, from
        /// ItemEntity, when the class is initialized.
        /// </summary>
        private static readonly System.Reflection.MethodInfo SetGroupPhaseMethod = typeof(ItemEntity).GetProperty("GroupPhase").GetSetMethod(true);
    }
}
