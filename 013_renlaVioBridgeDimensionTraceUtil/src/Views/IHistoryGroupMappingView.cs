/*
 * Modal view that shows assignment history for groups. It shows or hides its main, details, edit
 * and edit-activation parts, and it sets tooltips for approval, history type and extension.
 */
using System.Waf.Applications;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    public interface IHistoryGroupMappingView : IModalView
    {
        /// <summary>
        /// message defaults to null when omitted.
        /// </summary>
        void HideMappingDetails(string message = null);
        void ShowMainView();
        void HideMainView();
        void ShowGroupMappingDetails();
        void HideGroupEditView();
        void ShowGroupEditActivateOption();
        void HideGroupEditActivateOption();
        void LoadGroupAssignmentHistory();
        void UpdateApproveHistoryTooltip(string value);
        void UpdateHistoryTypeSelectionTooltip(string value);
        void UpdateExtensionTooltip(string value);
        void HistoryMappingLoaded();
    }
}
