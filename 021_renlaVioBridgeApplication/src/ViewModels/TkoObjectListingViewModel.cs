/*
 * Keeps the list of takeoff objects that a view shows and opens a chosen object in its takeoff
 * system. LoadTkoObjects asks for the list over the message bus and fills the collection from the
 * reply callback. Drill-down requests come either from the view through SubmitDrillDownRequest or
 * as "SubmitDrillDownRequested" bus messages. Both paths pass the same license checks before the
 * takeoff engine factory is called.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// Shared creation policy gives one instance per container, so the bus handler in the
    /// constructor is registered once for it.
    /// </summary>
    [Export(typeof(TkoObjectListingViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TkoObjectListingViewModel : ViewModelBase<ITkoObjectListing>
    {
        #region Fields

        private readonly IMessageBusService _messageBusService;
        private readonly IMessageService _messageService;
        private readonly SbLicenseManager _licenseManager;

        private ObservableCollection<BridgeAssignmentTakeoffObject> _takeoffObjectCollection;
        #endregion

        #region Constructors

        [ImportingConstructor]
        public TkoObjectListingViewModel(ITkoObjectListing view) : base(view)
        {
            _messageBusService = ServiceLocatorHelper.Instance.MessageBusService;
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            // Objects published under this message name are routed to OnSubmitDrillDownRequested,
            // which drops messages with null data.
            _messageBusService.RegisterToReceiveMessages<BridgeAssignmentTakeoffObject>(
                "SubmitDrillDownRequested", OnSubmitDrillDownRequested);
            _licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
        }

        #endregion

        #region Properties
        public ObservableCollection<BridgeAssignmentTakeoffObject> TakeoffObjectCollection
        {
            get
            {
                return _takeoffObjectCollection;
            }
            set
            {
                // The setter swaps the whole collection and raises a change notification, so
                // bindings follow the new instance that LoadTkoObjects assigns.
                _takeoffObjectCollection = value;
                RaisePropertyChanged(() => TakeoffObjectCollection);
            }
        }

        #endregion

        #region Methods
        private void OnSubmitDrillDownRequested(object sender, NotificationEventArgs<BridgeAssignmentTakeoffObject> e)
        {
            if (e.Data != null)
            {
                SubmitDrillDownRequest(e.Data);
            }
        }

        public void LoadTkoObjects()
        {
            // The collection is null until the first reply arrives, so it is only cleared when it
            // exists.
            if (TakeoffObjectCollection != null)
            {
                TakeoffObjectCollection.Clear();
            }

            // The reply comes back through the callback; a null reply keeps the cleared
            // collection, which is now empty.
            _messageBusService.SendMessage<object, ICollection<BridgeAssignmentTakeoffObject>>("LoadDrillDownMenuItemsRequested", new NotificationEventArgs<object, ICollection<BridgeAssignmentTakeoffObject>>((string)null, "LoadDrillDownMenuItemsRequested", data =>
            {
                if (data != null)
                {
                    TakeoffObjectCollection = new ObservableCollection<BridgeAssignmentTakeoffObject>(data.ToList());
                }
                // An error is shown when there was never a collection or when it has zero items,
                // such as after a null or empty reply.
                if (TakeoffObjectCollection == null || !TakeoffObjectCollection.Any())
                {
                    _messageService.ShowError(Messages.E045, "Error");
                }

            }));
        }

        public void SubmitDrillDownRequest(BridgeAssignmentTakeoffObject selectedTakeoffObject)
        {
            // The checks run in this order: integration license, null object, license for the
            // object's takeoff system, then deleted flag.
            if (!_licenseManager.RenlaVioIntegrationEnabled)
            {
                _messageService.ShowError(this, Messages.E054, "Error", false, MessageBoxImage.Hand, MessageBoxButton.OK);
                return;
            }

            if (selectedTakeoffObject == null)
            {
                return;
            }
            ITakeoffEngineFactory factory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
            if (!_licenseManager.IsTakeoffInterfaceRegistered(selectedTakeoffObject.TkoSystemId))
            {
                factory.GetTakeoffEngine(selectedTakeoffObject.TkoSystemId);
                _messageService.ShowError(this, string.Format(Messages.E083, factory.GetTkoSystemDescription(selectedTakeoffObject.TkoSystemId)), "License Not Found", false, MessageBoxImage.Hand, MessageBoxButton.OK);
                return;
            }
            // Deleted objects return without a message, but only after the license checks have
            // passed.
            if (selectedTakeoffObject.IsDeleted)
            {
                return;
            }
            // The engine is chosen by TkoSystemId, and the drill-down uses the object's TkoId
            // within that system.
            var iTko = factory.GetTakeoffEngine(selectedTakeoffObject.TkoSystemId);
            iTko.DrillDown(selectedTakeoffObject.TkoId);
        }
        #endregion

    }
}
