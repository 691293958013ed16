namespace renlaVio.Bridge.DimensionTraceUtility
{
    using System.Waf.Applications;

    /// <summary>
    /// Modal view of the window with the default values of the selected WBS codes.
    /// </summary>
    public interface IWbsDefaultView : IModalView
    {
    }
}
