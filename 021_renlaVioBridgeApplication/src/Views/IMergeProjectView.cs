using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog for merging projects.
    /// </summary>
    public interface IMergeProjectView : IModalView
    {
        /// <summary>
        /// Shows the project saved dialog.
        /// </summary>
        void ShowProjectSavedDialog();
    }
}
