namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    using System.Waf.Applications;

    /// <summary>
    /// Modal view of the dialog that picks how an assembly name is mapped.
    /// </summary>
    public interface ISelectAssemblyMappingTypeView : IModalView
    {
    }
}
