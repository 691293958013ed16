using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Logging;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Model;
using CommonServiceLocator;
using renlaVio.Bridge.Core.Extensions;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// With the Shared policy, MEF hands out one instance per container, so every importer sees the
    /// same collection and the bus registrations in the constructor are made once for that
    /// instance.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(SecondaryTkoViewModel))]
    public class SecondaryTkoViewModel : ViewModelBase<ISecondaryTkoView>
    {
        private readonly ILogger _logger;
        private IShellService _shellService;
        private readonly System.Waf.Applications.Services.IMessageBusService _messageBusService;
        private readonly System.Waf.Applications.Services.IMessageService _messageService;
        /// <summary>
        /// Load and clear replace this collection as a whole rather than editing it in place, so
        /// the property's change notification is what makes the view rebind.
        /// </summary>
        private ObservableCollection<SecondaryTkoNodeDto> _secondaryTkoCollectionView;
        private bool _noSecondaryMeasurementsExist;

        #region Constructor

        [ImportingConstructor]
        public SecondaryTkoViewModel(ISecondaryTkoView view, IShellService shellService)
            : base(view)
        {
            _secondaryTkoCollectionView = new ObservableCollection<SecondaryTkoNodeDto>();
            _logger = ServiceLocator.Current.GetInstance<ILogger>();
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _shellService = ServiceLocator.Current.GetInstance<IShellService>();
            _messageBusService = ServiceLocatorHelper.Instance.MessageBusService;
            // Each handler is registered under a message name together with its payload type, so a
            // sender must use both the same name and the same generic type to reach it.
            _messageBusService.RegisterToReceiveMessages<List<SecondaryTkoNodeDto>>("LoadNewSecondaryTkoCollection", OnLoadSecondaryMeasurementRequest);
            _messageBusService.RegisterToReceiveMessages<List<BridgeAssignmentTakeoffObject>>("AddSecondaryTkoSelection", OnUpdateSecondaryTkoSelectionRequest);
            // The clear message carries no payload, so the non-generic registration is used.
            _messageBusService.RegisterToReceiveMessages("ClearAllSecondaryMeasurement", OnClearAllSecondaryMeasurement);
        }

        #endregion

        #region View properties

        public bool NoSecondaryMeasurementsExist
        {
            get { return _noSecondaryMeasurementsExist; }
            set
            {
                _noSecondaryMeasurementsExist = value;
                RaisePropertyChanged(() => NoSecondaryMeasurementsExist);
            }
        }

        public ObservableCollection<SecondaryTkoNodeDto> SecondaryTkoCollectionView
        {
            get { return _secondaryTkoCollectionView; }
            set
            {
                _secondaryTkoCollectionView = value;
                RaisePropertyChanged(() => SecondaryTkoCollectionView);
            }
        }


        #endregion

        #region Event handlers

        private void OnClearAllSecondaryMeasurement(object sender, NotificationEventArgs e)
        {
            ClearSecondaryMeasurementList();
            // After the clear the collection is a new empty one, so the flag ends up true.
            NoSecondaryMeasurementsExist = !SecondaryTkoCollectionView.Any();
        }

        /// <summary>
        /// Mirrors a selection made elsewhere by first unchecking every node and then checking each
        /// node whose TakeoffObject.TkoId equals a TkoId in the payload. FirstOrDefault checks only
        /// the first node that matches each id. Ids with no matching node are ignored, and nodes
        /// without a TakeoffObject are skipped.
        /// </summary>
        private void OnUpdateSecondaryTkoSelectionRequest(object sender, NotificationEventArgs<List<BridgeAssignmentTakeoffObject>> e)
        {
            ClearAllSecondaryMeasurementSelection();
            foreach (var item in e.Data)
            {
                var measurement = SecondaryTkoCollectionView.FirstOrDefault(a => a.TakeoffObject != null && a.TakeoffObject.TkoId == item.TkoId);
                if (measurement != null)
                {
                    measurement.IsChecked = true;
                }
            }
        }

        private void OnLoadSecondaryMeasurementRequest(object sender, NotificationEventArgs<List<SecondaryTkoNodeDto>> e)
        {
            SecondaryTkoCollectionView = new ObservableCollection<SecondaryTkoNodeDto>(e.Data);
            NoSecondaryMeasurementsExist = !SecondaryTkoCollectionView.Any();
        }
        #endregion

        #region Private Methods

        private void ClearSecondaryMeasurementList()
        {
            SecondaryTkoCollectionView = new ObservableCollection<SecondaryTkoNodeDto>();
            // Clears the selection held by the view as well as replacing the bound collection.
            ViewCore.ClearAllSecondaryMeasurementSelection();
            NoSecondaryMeasurementsExist = !SecondaryTkoCollectionView.Any();
        }

        #endregion

        #region Public Methods

        public void OnLoaded()
        {

        }

        /// <summary>
        /// Besides hiding the window, this broadcasts "OnSecondaryMeasurementsWindowHidden".
        /// HideWindow below hides the window without sending any message.
        /// </summary>
        public void RequestHideWindow()
        {
            ViewCore.HideWindow();
            _messageBusService.SendMessage("OnSecondaryMeasurementsWindowHidden", new NotificationEventArgs());
        }

        public void HideWindow()
        {
            ViewCore.HideWindow();
        }

        public void ShowWindow()
        {
            ViewCore.ShowWindow();
        }

        public void Close()
        {

        }

        public void SubmitDrillDownRequest(SecondaryTkoNodeDto reviewItem)
        {
            // A null node, or a node without a TakeoffObject, is ignored. Otherwise the takeoff
            // object is broadcast under "SubmitDrillDownRequested".
            if (reviewItem != null && reviewItem.TakeoffObject != null)
            {
                _messageBusService.SendMessage("SubmitDrillDownRequested", new NotificationEventArgs<BridgeAssignmentTakeoffObject>(reviewItem.TakeoffObject));
            }
        }

        /// <summary>
        /// Returns false without changing anything when the node disallows secondary measurements
        /// or no assignment is in progress. Otherwise it looks up the current takeoff object from
        /// the node's project context by system id and id, rather than passing the node's own copy.
        /// The result is that of the shell's AddSecondaryMeasurement.
        /// </summary>
        public bool AddSecondaryMeasurement(SecondaryTkoNodeDto data)
        {
            // Checks to be able to say if the measurement can be allowed to add as secondary measurements
            if (!data.CanAddSecondaryMeasurements)
            {
                return false;
            }

            // The listing view model is resolved at call time; it holds the assignment state and
            // performs the actual add.
            ReviewItemListingViewModel shell = ServiceLocator.Current.GetInstance<ReviewItemListingViewModel>();

            // if assignment is not in progress then secondary measurements cannot be added
            if (!shell.IsAssignmentInProgress)
            {
                return false;
            }

            var tkoObject = data.TakeoffObject.TkoProject.TakeoffProjectContext.GetTakeoffObject(data.TakeoffObject.TkoSystemId, data.TakeoffObject.TkoId);
            // A null lookup is treated as a deleted or unreachable measurement: the user sees an
            // error and nothing is added.
            if (tkoObject == null)
            {
                _messageService.ShowError("The selected measurement is not accessible or deleted. Please refresh the list and try again.", "Error");
                return false;
            }

            return shell.AddSecondaryMeasurement(tkoObject);
        }

        /// <summary>
        /// Performs the same context lookup as AddSecondaryMeasurement but without the permission
        /// checks or the null handling. A null result from the lookup is passed straight to the
        /// caller.
        /// </summary>
        public BridgeAssignmentTakeoffObject GetBridgeAssignmentTakeoffObject(SecondaryTkoNodeDto data)
        {
            var tkoObject = data.TakeoffObject.TkoProject.TakeoffProjectContext.GetTakeoffObject(data.TakeoffObject.TkoSystemId, data.TakeoffObject.TkoId);
            return tkoObject;
        }

        public void ClearAllSecondaryMeasurementSelection()
        {
            // The guard is there because the public setter can assign null. This unchecks every
            // node and leaves the collection itself unchanged.
            if (SecondaryTkoCollectionView != null)
            {
                foreach (var item in SecondaryTkoCollectionView)
                {
                    item.IsChecked = false;
                }
            }
        }
        
        #endregion
    }
}
