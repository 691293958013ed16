namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    /// <summary>
    /// Kind of a trace's assignment history. Full, ItemHeader, Takeoff and Modified are stored as
    /// 'N', 'F', 'S' and 'M'; Record marks a history built for a trace record and SecondaryTrace
    /// one that belongs to a sub-measurement.
    /// </summary>
    public enum AssignmentHistoryType
    {
        Full,
        ItemHeader,
        Takeoff,
        Modified,
        Record,
        SecondaryTrace
    }
}
