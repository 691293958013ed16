namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    using System.Waf.Applications;

    /// <summary>
    /// Modal view of the dialog that picks the unit of a dimension variable.
    /// </summary>
    public interface IDimensionUnitSelectionView : IModalView
    {
    }
}
