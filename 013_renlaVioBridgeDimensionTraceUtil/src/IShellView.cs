/*
 * Contract the shell controller drives for the main window. It covers layout and per-ResourceType
 * tree state, search and filters, and expand or collapse of all resources. It can retitle the
 * window and refresh one data row. It also reads the current selection as trace items, WBS codes
 * or extensions. MainWindowLoaded and SearchModeActive are read-only flags.
 * DisableLoadingSelectedResourceItems can be set from outside.
 */
using System.Collections.Generic;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
namespace renlaVio.Bridge.DimensionTraceUtility
{
    using System.Waf.Applications;
    using Core.Model;
    using System.Collections.Generic;
    using Common;

    public interface IShellView : IView
    {
        void SaveLayout();
        bool MainWindowLoaded { get; }
        bool SearchModeActive { get; }
        bool DisableLoadingSelectedResourceItems { get; set; }
        void ClearState();
        /// <summary>
        /// LoadState and SaveTreeState take the ResourceType whose tree state is restored or
        /// stored.
        /// </summary>
        void LoadState(ResourceType item);
        void SaveTreeState(ResourceType assembly);
        void OpenSearchPanel();
        void OnSearchCompleted();
        void ClearAllFilters();
        /// <summary>
        /// When called with no argument, closePanel is true, so the search panel closes as well as
        /// the filter being cleared.
        /// </summary>
        void ClearSearchFilter(bool closePanel = true);
        IEnumerable<DimensionTraceInfo> GetSelectedItems();
        void SelectFirstTraceItem(DimensionTraceInfo currentResourceItem);
        void UpdateTitle(string title);
        void UpdateCurrentResourceType();
        void LoadOptionalColumnCollection();
        void ActivateTsxImportView();
        void ActivateSageDbImportView();
        void ExpandAllResources();
        void CollapseAllResources();
        /// <summary>
        /// rowHandle is a grid row handle, which is not necessarily the index of an item.
        /// </summary>
        void RefreshDataRow(int rowHandle);
        void ScrollSelectedItemDetailsView();
        IEnumerable<WbsCode> GetSelectedWbsItems();
        IEnumerable<DimensionExtension> GetSelectedExtensions();
    }
}
