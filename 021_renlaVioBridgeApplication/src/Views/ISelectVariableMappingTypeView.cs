/*
 * Modal variable mapping type dialog that callers set up with a ResourceType.
 */
using renlaVio.Bridge.Common;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    public interface ISelectVariableMappingTypeView : IModalView
    {
        void SetResourceType(ResourceType resourceType);
    }
}
