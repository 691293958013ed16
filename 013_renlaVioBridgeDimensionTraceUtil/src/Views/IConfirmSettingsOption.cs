namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    using System.Waf.Applications;

    /// <summary>
    /// Modal view of the dialog that confirms which user-preference settings to apply.
    /// </summary>
    public interface IConfirmSettingsOption : IModalView
    {
    }
}
