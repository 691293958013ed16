using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// The Open dialog: every bridge of the database, from which one is opened or several are
    /// deleted.
    /// </summary>
    [Export(typeof(BridgeListingViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class BridgeListingViewModel : ViewModelBase<IBridgeListingView>
    {
        private readonly IBridgeDataService _bridgeDataService;
        private readonly IMessageService _messageService;
        private readonly IMessageBusService _messageBusService;
        private ObservableCollection<BridgeSummary> _bridgeCollection = new ObservableCollection<BridgeSummary>();
        private BridgeSummary _selectedBridge;
        private bool _isBusy;
        private bool _canExecuteRowAction;
        private bool _canExecuteRowActionWithMultipleRecords;

        [ImportingConstructor]
        public BridgeListingViewModel(IBridgeListingView view) : base(view)
        {
            _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _messageBusService = ServiceLocatorHelper.Instance.MessageBusService;
        }

        public ObservableCollection<BridgeSummary> BridgeCollection
        {
            get { return _bridgeCollection; }
            set { _bridgeCollection = value; RaisePropertyChanged(() => BridgeCollection); }
        }

        public BridgeSummary SelectedBridge
        {
            get { return _selectedBridge; }
            set { _selectedBridge = value; RaisePropertyChanged(() => SelectedBridge); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; RaisePropertyChanged(() => IsBusy); }
        }

        /// <summary>Set by the view from the grid selection: nothing or several rows selected.</summary>
        public bool CanExecuteRowAction
        {
            get { return _canExecuteRowAction; }
            set { _canExecuteRowAction = value; RaisePropertyChanged(() => CanExecuteRowAction); }
        }

        /// <summary>Set by the view from the grid selection: more than one row selected.</summary>
        public bool CanExecuteRowActionWithMultipleRecords
        {
            get { return _canExecuteRowActionWithMultipleRecords; }
            set { _canExecuteRowActionWithMultipleRecords = value; RaisePropertyChanged(() => CanExecuteRowActionWithMultipleRecords); }
        }

        /// <summary>
        /// Reads the bridges in the background, sorted by name, and asks the view to select the
        /// first row.
        /// </summary>
        public async Task InitAsync()
        {
            IsBusy = true;
            try
            {
                var multipleEstSources = ServiceLocatorHelper.Instance.EstimatingEngineFactory.MultipleEstSourceExists;
                var bridges = await Task.Run(() => _bridgeDataService.GetBridgeSummaryCollection(multipleEstSources).OrderBy(bridge => bridge.Name).ToList());
                BridgeCollection = new ObservableCollection<BridgeSummary>(bridges);
                ViewCore.InitRowSelection();
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// True when a bridge is selected; otherwise the user is told (when asked to) and false
        /// is returned.
        /// </summary>
        public bool IsItemSelected(bool showMessage)
        {
            if (SelectedBridge != null)
                return true;
            if (showMessage)
                _messageService.ShowWarning(Messages.W001);
            return false;
        }

        /// <summary>
        /// Deletes the given bridges after the user confirms. The bridge that is open cannot be
        /// deleted here. Each deletion is announced on the message bus.
        /// </summary>
        public async Task DeleteBridge(List<BridgeSummary> bridges)
        {
            bridges = bridges.Where(bridge => bridge != null).ToList();
            if (!bridges.Any())
                return;
            var openBridgeId = BridgeContext.Instance.Bridge?.BridgeId;
            if (bridges.Any(bridge => bridge.BridgeId == openBridgeId))
            {
                _messageService.ShowWarning("The bridge that is open cannot be deleted. Close it first.");
                return;
            }
            var question = bridges.Count == 1 ? $"Delete the bridge '{bridges[0].Name}'?" : $"Delete the {bridges.Count} selected bridges?";
            if (_messageService.ShowYesNoQuestion(null, question, Resources.ApplicationTitle, false, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                return;
            IsBusy = true;
            try
            {
                foreach (var bridge in bridges)
                {
                    await Task.Run(() => _bridgeDataService.DeleteBridge(bridge.Id, bridge.BridgeId));
                    BridgeCollection.Remove(bridge);
                    _messageBusService.SendMessage("BridgeDeleted", new NotificationEventArgs<string>("BridgeDeleted", bridge.BridgeId));
                }
                SelectedBridge = null;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
