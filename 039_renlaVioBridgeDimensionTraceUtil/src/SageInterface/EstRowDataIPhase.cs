using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface
{
    /// <summary>
    /// Detail phase row at level 1. Its resource id is the group code followed by the phase code.
    /// </summary>
    public class EstRowDataIPhase : EstRowData
    {
        public EstRowDataIPhase(ISageEstimateDbContext context) : base(true)
        {
            Level = 1;
        }

        public override string ResourceId => $"{GroupPhaseCode}{PhaseCode}";

        public string GroupPhaseCode { get; set; }
        public string PhaseCode { get; set; }
    }
}
