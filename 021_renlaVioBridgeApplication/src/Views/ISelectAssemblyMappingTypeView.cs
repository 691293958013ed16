using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog for selecting the assembly mapping type.
    /// </summary>
    public interface ISelectAssemblyMappingTypeView : IModalView
    {
    }
}
