/*
 * A leaf resource row at level 0 for one item, with no children since Data is null. Its
 * AddResource asks the context to accept a new mapping for the item.
 */
using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.DorriVia.SQL.Resources
{
    /// <summary>
    /// class for an item row data
    /// </summary>
    public class EstRowDataItem : EstRowData
    {
        private readonly SageEstimateContext _estimateContext;

        internal EstRowDataItem(EstimateContext context, EstResSchema schema)
            : base(schema, true)
        {
            Level = 0;
            _estimateContext = context as SageEstimateContext;
        }

        public override string ResourceId => Helper.CreateItemId( PhaseCode, ItemCode);

        public override bool CanAddOneTimeItem(out string error)
        {
            error = string.Empty;
            return true;
        }

        public override EstRowDataCollection Data => null;

        public string GroupPhaseCode { get; set; }
        public string PhaseCode { get; set; }
        public string ItemCode { get; set; }
        public string Desc { get; set; }

        public override EstMapping AddResource(int currentPassIndex)
        {
            #region create mapping
            // The mapping label joins the trimmed phase code, the trimmed item code and the
            // description with spaces, so phase "01 ", item "100" and Desc "Slab" give "01 100
            // Slab".
            var mapping = new EstMappingItem(_estimateContext, PhaseCode, ItemCode, $"{PhaseCode.Trim()} {ItemCode.Trim()} {Desc}");
            // If the context declines the request, no mapping is kept and the caller gets null.
            if (!_estimateContext.OnNewResourceRequested(currentPassIndex, mapping, true))
            {
                return null;
            }
            #endregion
            return mapping;
        }
    }
}
