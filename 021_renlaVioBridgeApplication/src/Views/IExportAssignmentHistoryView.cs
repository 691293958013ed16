/*
 * Modal export dialog. It combines progress-bar control, focused-row handling and loading of the
 * Tko column view.
 */
using System.Security.Policy;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    public interface IExportAssignmentHistoryView : IModalView
    {
        void SetProgressManagerMaximum(double value);
        void SetProgressManagerValue(double value);
        void UpdateProgressManagerType(bool isInderminateProgress);
        int GetCurrentFocussedNode();
        /// <summary>
        /// Takes an int row handle of the same kind that GetCurrentFocussedNode returns.
        /// </summary>
        void SetFocusOnAdjacentNode(int currentFocusedRowHandle);
        void LoadTkoColumnView();
    }
}
