/*
 * Records a WBS code with its value before and after a change.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class WbsCodeValueModifiedInfo
    {
        public string WbsCode { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
    
    }
}
