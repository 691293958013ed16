namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    using System.Waf.Applications;

    /// <summary>
    /// Modal view of the dialog that picks the standard database to open.
    /// </summary>
    public interface ISelectDatabaseView : IModalView
    {
    }
}
