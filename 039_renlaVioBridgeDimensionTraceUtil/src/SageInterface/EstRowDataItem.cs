using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface
{
    /// <summary>
    /// Item row at level 0. Its resource id is "phase|item", the form the estimating source splits
    /// again to find the item.
    /// </summary>
    public class EstRowDataItem : EstRowData
    {
        public EstRowDataItem() : base(true)
        {
            Level = 0;
        }

        public override string ResourceId => $"{PhaseCode}|{ItemCode}";

        public string PhaseCode { get; set; }
        public string ItemCode { get; set; }

        /// <summary>
        /// Data type codes of the four quantity slots as read from a standards file.
        /// </summary>
        public int DataType { get; set; }
        public int DataType2Id { get; set; }
        public int DataType3Id { get; set; }
        public int DataType4Id { get; set; }
    }
}
