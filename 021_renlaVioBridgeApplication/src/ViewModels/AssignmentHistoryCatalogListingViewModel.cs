/*
 * Loads the assignment history catalogs from the bridge data service on a background task, sorts
 * them by name and publishes them as a bindable collection with a selected item and a busy flag.
 * InitAsync starts the load, and each load clears the current selection. IsItemSelected guards
 * actions that need a selection by showing a warning when nothing is chosen. The services come
 * from ServiceLocatorHelper in the constructor, so that helper must be ready before MEF creates
 * this view model.
 */
using renlaVio.Bridge.Application.Controllers;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// NonShared creation gives each import its own instance, so the loaded list and the selection
    /// belong to one view only.
    /// </summary>
    [Export(typeof(AssignmentHistoryCatalogListingViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AssignmentHistoryCatalogListingViewModel : ViewModelBase<IAssignmentHistoryCatalogListingView>
    {
        #region Fields
        private readonly IBridgeDataService _bridgeDataService;
        private readonly IMessageService _messageService;
        private readonly Infrastructure.Settings.IBridgeSettings _bridgeSettings;
        private readonly BridgeController _bridgeController;
        /// <summary>
        /// Each load replaces this collection rather than changing it, so the setter's change
        /// notification is what rebinds the view.
        /// </summary>
        private ObservableCollection<AssignmentHistoryCatalog> _assignmentHistoryCatalogCollection;
        private AssignmentHistoryCatalog _selectedItem;
        private bool _isBusy;
        private ObservableCollection<BridgeSummary> _bridgeCollectionCache;
        

        #endregion

        #region Constructor

        [ImportingConstructor]
        public AssignmentHistoryCatalogListingViewModel(IAssignmentHistoryCatalogListingView view, BridgeController bridgeController) : base(view)
        {
            _bridgeController = bridgeController;
            // The services are resolved from the ServiceLocatorHelper singleton rather than
            // injected through the importing constructor.
            _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
        }
        #endregion

        #region Public Properties

        public ObservableCollection<AssignmentHistoryCatalog> AssignmentHistoryCatalogCollection
        {
            get => _assignmentHistoryCatalogCollection;
            set
            {
                _assignmentHistoryCatalogCollection = value;
                RaisePropertyChanged(() => AssignmentHistoryCatalogCollection);
            }
        }
        public AssignmentHistoryCatalog SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                RaisePropertyChanged(() => SelectedItem);
            }
        }
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The busy flag is raised before the fetch and cleared on both success and failure, so the
        /// view is not left in a busy state.
        /// </summary>
        private async Task LoadAssignmentHistoryCatalogCollectionAsync()
        {
            try
            {
                IsBusy = true;
                // The data service call and the sort run on a thread-pool task to keep the calling
                // thread free. The result is assigned after the await, which resumes on the
                // captured context.
                var bridges = await Task.Run(() =>
                {
                    // OrderBy sorts by Name in ascending order, for example "Beta", "Alpha"
                    // becomes "Alpha", "Beta".
                    return new ObservableCollection<AssignmentHistoryCatalog>(_bridgeDataService.GetAssignmentHistoryCatalogCollection().OrderBy(item => item.Name));
                });
                IsBusy = false;
                AssignmentHistoryCatalogCollection = bridges;
                // The selection is reset because the previous item is not part of the newly built
                // collection.
                SelectedItem = null;

            }
            catch (Exception)
            {
                IsBusy = false;
                // A bare throw keeps the original stack trace after the busy flag is cleared.
                throw;
            }
        }
        #endregion

        #region Public Methods
        public void DeleteBridge()
        {
            var selectedItem = SelectedItem;
             
        }

        /// <summary>
        /// Because this method is async void, the caller gets control back at the first await and
        /// receives no Task to await.
        /// </summary>
        public async void InitAsync()
        {
            await LoadAssignmentHistoryCatalogCollectionAsync();
        }

        /// <summary>
        /// Returns false and shows warning W001, owned by ViewCore, when no row is selected.
        /// Callers check this before acting on SelectedItem.
        /// </summary>
        public bool IsItemSelected()
        {
            if (SelectedItem == null)
            {
                _messageService.ShowWarning(this.ViewCore, Messages.W001, "Warning", false, string.Empty, MessageBoxButton.OK, false, true);
                
                return false;
            }
            return true;
        }


        public void SelectRecord(string recordId)
        {
            // A null, empty or whitespace id returns at once.
            if (string.IsNullOrWhiteSpace(recordId)) return;
            if (_bridgeCollectionCache != null)
            {
                _bridgeCollectionCache.Any();
            }
        }
        #endregion

    }
}
