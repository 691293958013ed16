/*
 * Declares phase reads by code, by group, and by group flag, plus referenced phases and the last
 * non-group phase.
 */
using Sage.Platform;

namespace DorriVia.Data
{
    internal interface IPhaseServiceStrategy : IEntityServiceStrategy
    {
        PhaseEntityCollection ReadPhases();
        PhaseEntity ReadPhase(string phaseCode);
        /// <summary>
        /// The isGroup argument picks between group and non-group phases.
        /// </summary>
        PhaseEntityCollection ReadGroupPhases(bool isGroup);
        PhaseEntityCollection ReadPhasesInGroup(string groupPhaseCode);
        PhaseEntityCollection ReadReferencedPhases();
        PhaseEntity ReadGroupPhase(string phaseCode);
        PhaseEntity ReadLastNonGroupPhase();
        int ReadPhaseCount();
    }
}
