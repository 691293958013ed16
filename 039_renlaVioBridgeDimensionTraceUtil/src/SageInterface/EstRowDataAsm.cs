using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface
{
    /// <summary>
    /// Assembly row at level 0. Its resource id is the assembly name itself.
    /// </summary>
    public class EstRowDataAsm : EstRowData
    {
        public EstRowDataAsm(ISageEstimateDbContext context) : base(false)
        {
            Level = 0;
        }

        public override string ResourceId => Assembly;

        public string Group { get; set; }
        public string Assembly { get; set; }
    }
}
