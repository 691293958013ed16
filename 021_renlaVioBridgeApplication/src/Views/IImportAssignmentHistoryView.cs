/*
 * Modal import dialog with a tree list that can be refreshed or expanded to a row by record id,
 * plus progress-bar control.
 */
using System.Security.Policy;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    public interface IImportAssignmentHistoryView : IModalView
    {
        void ExpandTreeListRowData(string recordId);
        void SetProgressManagerMaximum(double value);
        void SetProgressManagerValue(double value);
        void UpdateProgressManagerType(bool isInderminateProgress);
        void RefreshTreeList();
    }
}
