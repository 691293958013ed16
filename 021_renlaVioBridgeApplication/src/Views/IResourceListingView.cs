/*
 * Contract for the resource tree listing. It covers the search panel, selection of item or
 * assembly resources, and per-ResourceType tree state that can be saved, loaded or cleared.
 */
using renlaVio.Bridge.Common;
using renlaVio.Bridge.EstimatingInterface;
using System.Threading.Tasks;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    public interface IResourceListingView : IView
    {
        void OpenSearchPanel();

        void SetTreeListMultiSelectMode(ResourceType resourceViewFilter);

        /// <summary>
        /// Clears any selectioj present.
        /// </summary>
        void ClearCustomSelection(bool isRefreshRequired = false);

        void SaveTreeState(ResourceType resourceType);

        /// <summary>
        /// Loading returns a Task, so callers can await the restored tree state for the given
        /// resource type.
        /// </summary>
        Task LoadState(ResourceType resourceType);

        void OnBridgeClosed();

        bool TreeControlLoaded { get; }
        void DisableSearch();
        void EnableSearch();

        void ClearState(ResourceType resourceType);
        void OnSearchCompleted();

        void SelectItemResource(EstResourceItem data);

        void SelectAssemblyResource(EstResourceAssembly data);
    }
}
