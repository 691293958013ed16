using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog for choosing how the assignment listing is laid out.
    /// </summary>
    public interface IAssignmentListingConfigurationView : IModalView
    {
        /// <summary>
        /// Sets the assembly option visiblity state
        /// </summary>
        /// <param name="value"></param>
        void SetAssemblyOptionVisibilityState(bool value);
    }
}
