using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface
{
    /// <summary>
    /// Group phase or folder row at level 2 unless set otherwise. Its resource id is the bare group
    /// phase code.
    /// </summary>
    public class EstRowDataIGrp : EstRowData
    {
        public EstRowDataIGrp() : base(true)
        {
            Level = 2;
        }

        public override string ResourceId => GroupPhaseCode;

        public string GroupPhaseCode { get; set; }
    }
}
