using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface
{
    /// <summary>
    /// Assembly group row at level 1. NextGroupPhaseCode is the name of the following group, the
    /// upper bound of the assembly names this group holds.
    /// </summary>
    public class EstRowDataAGrp : EstRowData
    {
        public EstRowDataAGrp(ISageEstimateDbContext context) : base(false)
        {
            Level = 1;
        }

        public override string ResourceId => GroupPhaseCode;

        public string GroupPhaseCode { get; set; }
        public string NextGroupPhaseCode { get; set; }
    }
}
