/*
 * Modal view that loads assignment history and shows or hides its main, details and
 * group-edit-activation parts.
 */
using System.Waf.Applications;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    public interface IHistoryMappingView : IModalView
    {
        void LoadAssignmentHistory();
        void ShowMappingDetails();
        /// <summary>
        /// message defaults to null when omitted.
        /// </summary>
        void HideMappingDetails(string message = null);
        void ShowMainView();
        void HideMainView();
        void ShowGroupEditActivateOption();
        void HideGroupEditActivateOption();
        void HistoryMappingLoaded();
    }
}
