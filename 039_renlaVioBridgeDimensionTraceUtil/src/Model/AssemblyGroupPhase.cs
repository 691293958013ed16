/*
 * Plain holder pairing a phase code with its description text.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class AssemblyGroupPhase
    {
        public string PhaseCode { get; set; }

        public string Description { get; set; }
    }
}
