namespace renlaVio.Bridge.DimensionTraceUtility
{
    using BridgeHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;
    using TraceHistoryType = renlaVio.Bridge.DimensionTraceUtility.Core.Model.AssignmentHistoryType;

    /// <summary>
    /// The mapping windows offer the Bridge's two history types; a trace's assignment history
    /// stores them as 'F' (fully automatic) and 'S' (semi automatic), which the trace core names
    /// ItemHeader and Takeoff.
    /// </summary>
    internal static class AssignmentHistoryTypeMapping
    {
        internal static TraceHistoryType ToTraceHistoryType(this BridgeHistoryType type) =>
            type == BridgeHistoryType.FullyAutomatic ? TraceHistoryType.ItemHeader : TraceHistoryType.Takeoff;

        internal static BridgeHistoryType ToBridgeHistoryType(this TraceHistoryType type) =>
            type == TraceHistoryType.ItemHeader ? BridgeHistoryType.FullyAutomatic : BridgeHistoryType.SemiAutomatic;
    }
}
