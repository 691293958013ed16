/*
 * Contract for the assignment detail screen. It is a main-region view that also takes resource
 * drag-and-drop through IDragDropView. Its column and layout widths are settable doubles, so
 * callers can read sizes and put them back. It also has refresh, row-style and focus operations
 * for the resource grid and for the primary and secondary measurement lists.
 */
using renlaVio.Bridge.Core.Model;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    public interface IAssignmentDetailView : IMainRegionView,IDragDropView
    {
        double EstResNameColumnWidth { get; set; }
        double EstResQuantityColumnWidth { get; set; }
        double EstResTkoQuantityColumnWidth { get; set; }
        double EstResUnitColumnWidth { get; set; }
        double EstResTkoNameColumnWidth { get; set; }
        double EstimatingLayoutWidth { get; set; }
        double PrimaryLayoutWidth { get; set; }
        double SecondaryLayoutWidth { get; set; }

        void CommitAnyPendingInResourceGrid();
        void CorrectToolbarDisplay();
        void LoadNewAssignmentState();
        void RefreshPrimaryMeasurements();
        void RefreshResources();
        void RefreshSecondaryMeasurements();
        /// <summary>
        /// Takes two plain ints, the current index and a variable index, with no range given by the
        /// contract.
        /// </summary>
        void SetLastAccessedIndex(int currentIndex, int variableIndex);
        void UpdateResourceVariableGrid(bool isColumnHeadersVisible);
        void UpdateStyleForPrimaryTakeoffObject(BridgeAssignmentTakeoffObject selectedTakeoffObject);
        void UpdateStyleForSecondaryTakeoffObject(BridgeAssignmentTakeoffObject selectedTakeoffObject);
        void SaveAssignmentPanelControlsWidth();
        void RefreshPrimaryMeasurementViewRowStyle();
        void RefreshSecondaryMeasurementViewRowStyle();
        void SetErrorVariableIndex(int errorVariableIndex);
        void ExpandPrimaryMeasurementRow(int rowHandle);
    }
}
