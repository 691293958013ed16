/*
 * Shows the open bridge's estimating resources as a lazily loaded tree and connects them to
 * assignment editing and takeoff drops. LoadRootNodes reads the top level from the estimate,
 * either in full or for a search text, in the current sort order. PopulateChildren adds one level
 * below a node when the node is first expanded. The records sit in one flat collection linked by
 * ParentId, and each carries the resource type it was loaded for. Picking a resource or dropping
 * takeoff objects on it acts on the AssignmentDetailViewModel that the shell currently shows. A
 * "BridgeLoaded" message triggers a reload, and the view saves and restores the expanded state
 * separately for items and assemblies.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>The search panel's state.</summary>
    public class ResourceSearchModel
    {
        public string SearchText { get; set; }
        public bool IsValidationEnabled { get; set; }
    }

    /// <summary>
    /// The estimating resources of the open bridge (items or assemblies, as the shell's manual
    /// mode resource type says) as a tree that is read level by level from the estimate. Picking
    /// a resource adds it to the assignment being edited; dropping takeoff objects on a resource
    /// starts a new assignment or a one-time item.
    /// </summary>
    [Export(typeof(ResourceListingViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ResourceListingViewModel : ViewModelBase<IResourceListingView>
    {
        private readonly IShellService _shellService;
        private readonly IMessageService _messageService;
        private ObservableCollection<ResourceItemTreeRecord> _resourceItemCollection = new ObservableCollection<ResourceItemTreeRecord>();
        private bool _isBusy;
        private bool _isResourceListingVisible = true;
        /// <summary>
        /// Empty until a sort order is chosen; an empty value is passed to the estimate as the
        /// current order.
        /// </summary>
        private string _sortOrder = string.Empty;
        /// <summary>
        /// None means no tree is shown, so there is no state to save before the next load.
        /// </summary>
        private ResourceType _shownResourceType = ResourceType.None;

        [ImportingConstructor]
        public ResourceListingViewModel(IResourceListingView view, IShellService shellService) : base(view)
        {
            _shellService = shellService;
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            MessageBusService = ServiceLocatorHelper.Instance.MessageBusService;
            SearchViewModel = new ResourceSearchModel();
            // The search command is only enabled while a project is loaded.
            _shellService.SearchResourceCommand = new DelegateCommand(() => ViewCore.OpenSearchPanel(), () => _shellService.IsProjectLoaded);
            // Every loaded bridge triggers a reload of the roots, keeping the current sort order.
            MessageBusService.RegisterToReceiveMessages("BridgeLoaded", (sender, args) => DisplayResources(string.Empty));
        }

        public IMessageBusService MessageBusService { get; }

        public ResourceSearchModel SearchViewModel { get; }

        public ObservableCollection<ResourceItemTreeRecord> ResourceItemCollection
        {
            get { return _resourceItemCollection; }
            private set { _resourceItemCollection = value; RaisePropertyChanged(() => ResourceItemCollection); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; RaisePropertyChanged(() => IsBusy); }
        }

        public bool IsResourceListingVisible
        {
            get { return _isResourceListingVisible; }
            set { _isResourceListingVisible = value; RaisePropertyChanged(() => IsResourceListingVisible); }
        }

        public ResourceType ResourceTypeInManualMode => _shellService.ResourceTypeInManualMode;

        public bool IsAssignmentInProgress => _shellService.IsAssignmentInProgress;

        /// <summary>True when the last resource added was an assembly.</summary>
        public bool IsAssemblySelected { get; private set; }

        public ResourceItemTreeRecord FocussedResourceItemNode
        {
            get { return _shellService.FocussedResourceItemNode; }
            set { _shellService.FocussedResourceItemNode = value; }
        }

        /// <summary>
        /// Null unless the shell's current view is an assignment detail view, which disables adding
        /// resources and drops.
        /// </summary>
        private AssignmentDetailViewModel CurrentAssignment => _shellService.CurrentView?.DataContext as AssignmentDetailViewModel;

        /// <summary>
        /// Every type other than Assembly, None included, reads items.
        /// </summary>
        private bool IsItems => ResourceTypeInManualMode != ResourceType.Assembly;

        public async Task OnLoaded()
        {
            // The roots are loaded only once per bridge here; later reloads come through
            // DisplayResources.
            if (_shellService.IsProjectLoaded && !ResourceItemCollection.Any())
                await LoadRootNodes(null);
        }

        /// <summary>
        /// Reloads the roots of the resource type shown by the shell in the given sort order (an
        /// empty order keeps the current one), keeping each type's expanded nodes.
        /// </summary>
        public async void DisplayResources(string sortOrder)
        {
            if (!string.IsNullOrEmpty(sortOrder))
                _sortOrder = sortOrder;
            // The expanded state of the type on screen is saved before the roots are replaced, so
            // switching between items and assemblies keeps each tree's state.
            if (_shownResourceType != ResourceType.None)
                ViewCore.SaveTreeState(_shownResourceType);
            await LoadRootNodes(null);
            ViewCore.SetTreeListMultiSelectMode(ResourceTypeInManualMode);
            // Saved state is restored only once the tree control exists.
            if (ViewCore.TreeControlLoaded)
                await ViewCore.LoadState(ResourceTypeInManualMode);
        }

        public async Task FilterResource(string searchText)
        {
            SearchViewModel.SearchText = searchText;
            // Search input is disabled while the filtered roots load.
            ViewCore.DisableSearch();
            await LoadRootNodes(searchText);
            ViewCore.EnableSearch();
            ViewCore.OnSearchCompleted();
        }

        public void OnCloseSearchPanel()
        {
            SearchViewModel.SearchText = null;
            // The estimate is told the search ended before the full tree is reloaded.
            BridgeContext.Instance.Bridge?.Estimate?.EstimateContext?.CloseResourceSearch();
            DisplayResources(string.Empty);
        }

        public void OnBridgeClosed()
        {
            ResourceItemCollection = new ObservableCollection<ResourceItemTreeRecord>();
            // Resetting to None keeps the next display from saving the closed bridge's tree state.
            _shownResourceType = ResourceType.None;
            foreach (var type in new[] { ResourceType.Item, ResourceType.Assembly })
                ViewCore.ClearState(type);
            ViewCore.OnBridgeClosed();
        }

        /// <summary>Reads the children of a node once, the first time it is expanded.</summary>
        public void PopulateChildren(ResourceItemTreeRecord record, bool refresh)
        {
            // A node already expanded is not read again unless refresh is asked for. A refresh
            // first removes the records whose ParentId is this node.
            if (record.WasExpanded && !refresh)
                return;
            foreach (var child in ResourceItemCollection.Where(item => item.ParentId == record.Id).ToList())
                ResourceItemCollection.Remove(child);
            var children = record.FetchChildRecords(record.Id);
            foreach (var child in children?.Items ?? Enumerable.Empty<ResourceItemTreeRecord>())
            {
                // Children take the parent's resource type, not one reported by the estimate.
                child.ResourceType = record.ResourceType;
                ResourceItemCollection.Add(child);
            }
            record.WasExpanded = true;
        }

        /// <summary>Adds the resource to the assignment being edited; false when there is none or it is refused.</summary>
        public bool AddResource(ResourceItemTreeRecord record)
        {
            var assignment = CurrentAssignment;
            // The assignment may refuse the record before anything is added.
            if (record == null || assignment == null || !assignment.CanAddResource(record))
                return false;
            var resourceType = record.IsItem ? ResourceType.Item : ResourceType.Assembly;
            var result = assignment.AddResource(record, resourceType, out var error);
            // An error text is shown whether or not the add succeeded; only the result decides the
            // return value.
            if (!string.IsNullOrEmpty(error))
                _messageService.ShowError(error);
            if (result != AddResourceResult.Success)
                return false;
            // Set only after a successful add, so a refused resource leaves the previous value.
            IsAssemblySelected = resourceType == ResourceType.Assembly;
            return true;
        }

        public bool GetResourceStream(string resourceId, bool isItem, out string xml)
        {
            xml = BridgeContext.Instance.Bridge?.Estimate?.EstimateContext?.GetResourceStream(resourceId, isItem);
            // Returns true only when a non-empty stream came back; false also covers having no
            // open bridge or estimate.
            return !string.IsNullOrEmpty(xml);
        }

        /// <summary>Takeoff objects may be dropped on a resource while the shell is idle and an engine accepts the data.</summary>
        public bool AllowTakeoffDropObject(IDataObject data, ResourceItemTreeRecord resourceItem, out string error)
        {
            error = string.Empty;
            // Refusals for local reasons (no target, or this list or the shell busy) leave the
            // error empty; only the takeoff engines supply a message.
            if (resourceItem == null || IsBusy || _shellService.IsBusy)
                return false;
            return ServiceLocatorHelper.Instance.TakeoffEngineFactory.IsDropOk(data, out error);
        }

        public string GetResourceItemDropAreaPreviewMessage()
        {
            return "Drop here to create a new assignment";
        }

        public ICollection<BridgeAssignmentTakeoffObject> GetTkoFromDropObject(IDataObject data)
        {
            // A takeoff object dragged from inside the application arrives whole and is returned
            // as a one-item list; other data goes to the takeoff engines.
            if (data.GetDataPresent(typeof(BridgeAssignmentTakeoffObject)))
                return new List<BridgeAssignmentTakeoffObject> { (BridgeAssignmentTakeoffObject)data.GetData(typeof(BridgeAssignmentTakeoffObject)) };
            var collection = ServiceLocatorHelper.Instance.TakeoffEngineFactory.LoadFromDrop(data);
            // An empty result is turned into null, so callers test for null only.
            return collection != null && collection.Any() ? collection : null;
        }

        /// <summary>Only items (or the tree root) can take a one-time item.</summary>
        public bool CanAddOneTimeItem(ResourceItemTreeRecord resourceItem)
        {
            // A null resource stands for dropping on the tree itself.
            return resourceItem == null || resourceItem.IsItem;
        }

        public void AddOneTimeItem(ResourceItemTreeRecord resourceItem, IEnumerable<BridgeAssignmentTakeoffObject> takeoffObjects)
        {
            // Only the first takeoff object is sent with the request; an empty sequence makes
            // First throw.
            MessageBusService.SendMessage("NewOneTimeItemRequested", new NotificationEventArgs<OneTimeItemRequest>(
                new OneTimeItemRequest { ResourceItemTreeRecord = resourceItem, Tko = takeoffObjects.First() }));
        }

        /// <summary>
        /// Takeoff objects dropped on a resource: the resource is added to the assignment being
        /// edited, and every takeoff object that can be added becomes a primary takeoff object.
        /// </summary>
        public void BuildNewAssignmentRequest(IEnumerable<BridgeAssignmentTakeoffObject> takeoffObjects, ResourceItemTreeRecord resourceItem)
        {
            var assignment = CurrentAssignment;
            // The resource must be added first; if the add fails, no takeoff objects are added.
            if (assignment == null || !AddResource(resourceItem))
                return;
            var resourceType = resourceItem.IsItem ? ResourceType.Item : ResourceType.Assembly;
            foreach (var takeoffObject in takeoffObjects)
            {
                // Each object is checked on its own against the resource, so a drop can add some
                // objects and skip others.
                if (assignment.CanAddPrimaryTko(takeoffObject, resourceItem.ResourceId, resourceType))
                    assignment.AddPrimaryAndSecondaryTko(takeoffObject);
            }
        }

        public List<string> GetResourceSortOptions()
        {
            // Without an open estimate the sort list is empty rather than null.
            return BridgeContext.Instance.Bridge?.Estimate?.EstimateContext?.GetResourceSortOptions(IsItems) ?? new List<string>();
        }

        public string GetCurrentSortOrder() => _sortOrder;

        /// <summary>
        /// An ordinal comparison in which null and an empty string count as different.
        /// </summary>
        public bool SortOrderModified(string sortOrder) => !string.Equals(sortOrder, _sortOrder);

        private async Task LoadRootNodes(string searchText)
        {
            var estimate = BridgeContext.Instance.Bridge?.Estimate?.EstimateContext;
            // Without an estimate nothing is loaded, and the list and busy flag stay as they were.
            if (estimate == null)
                return;
            IsBusy = true;
            try
            {
                var roots = string.IsNullOrEmpty(searchText)
                    ? await estimate.GetResourceRootNodeCollectionEx(IsItems, _sortOrder)
                    : await estimate.GetResourceRootNodeCollectionEx(searchText, IsItems, _sortOrder);
                // Roots are stamped with the type they were read for; PopulateChildren passes this
                // type down to their children.
                var type = IsItems ? ResourceType.Item : ResourceType.Assembly;
                var records = roots?.Items ?? new Collection<ResourceItemTreeRecord>();
                foreach (var record in records)
                    record.ResourceType = type;
                // The whole collection is replaced, so children loaded before are dropped and
                // nodes are read again when expanded.
                ResourceItemCollection = new ObservableCollection<ResourceItemTreeRecord>(records);
                _shownResourceType = ResourceTypeInManualMode;
            }
            finally
            {
                // The busy flag is cleared even when the estimate call throws.
                IsBusy = false;
            }
        }
    }
}
