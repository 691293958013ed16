namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// Tree levels of the review listing: user id nodes sit at -1, the grouping (resource or
    /// takeoff) nodes at 1 and their children at 0.
    /// </summary>
    public enum ReviewItemHierachyLevel
    {
        Item = 0,
        Resource = 1
    }

    /// <summary>Levels in the takeoff-first hierarchy: L1 the takeoff row, L0 its resources.</summary>
    public enum TakeoffReviewItemLevel
    {
        L0 = 0,
        L1 = 1
    }

    /// <summary>Levels in the resource-first hierarchy: L1 the resource row, L0 its takeoff rows.</summary>
    public enum ResourceReviewItemLevel
    {
        L0 = 0,
        L1 = 1
    }
}
