namespace renlaVio.Bridge.DimensionTraceUtility
{
    using System.Waf.Applications;

    /// <summary>
    /// Modal view of the window with the default WBS values of the selected traces.
    /// </summary>
    public interface ITraceWbsDefaultView : IModalView
    {
    }
}
