/*
 * Modal view that is given the ResourceType to pick a variable mapping type for.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    using renlaVio.Bridge.Common;
    using System.Waf.Applications;
    public interface ISelectVariableMappingTypeView : IModalView
    {
        void SetResourceType(ResourceType resourceType);
    }
}
