namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    using System.Waf.Applications;

    /// <summary>
    /// Modal view of the About dialog.
    /// </summary>
    public interface IAboutView : IModalView
    {
    }
}
