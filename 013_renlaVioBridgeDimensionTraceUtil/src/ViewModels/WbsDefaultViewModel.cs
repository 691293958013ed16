/*
 * Drives a window that shows the default values of a single WBS code. When created, it subscribes
 * to "LoadWbsDefaultValues" on the message bus. Each message either clears the list or, when it
 * carries exactly one code, selects that code, shows its values sorted by description and asks the
 * bus for the database source. Edits leave as "WbsDefaultValuesModified" messages. OnClose drops
 * the subscription and announces that the window closed.
 */
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.Infrastructure.Logging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    /// <summary>
    /// NonShared gives every import its own instance, and each instance adds its own bus
    /// registration in the constructor.
    /// </summary>
    [Export(typeof(WbsDefaultViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class WbsDefaultViewModel : ViewModelBase<IWbsDefaultView>
    {
        #region Private Fields

        private IMessageService _messageService;
        private readonly IMessageBusService _messageBusService;
        private readonly IAppDataService _appDataService;
        private bool _isBusy;
        ObservableCollection<WbsCodeValue> _currentWBSItemValueCollection;
        private WbsCode _selectedWBSItem;
        private readonly ILogger _logger;

        #endregion

        [ImportingConstructor]
        public WbsDefaultViewModel(IWbsDefaultView view)
            : base(view)
        {
            
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _messageBusService = ServiceLocator.Current.GetInstance<IMessageBusService>();
            _logger = ServiceLocatorHelper.Instance.Logger;
            _appDataService = ServiceLocator.Current.GetInstance<IAppDataService>();

            // Load runs for every message published under this name until OnClose removes the
            // registration with the same name and handler.
            _messageBusService.RegisterToReceiveMessages<IEnumerable<WbsCode>>("LoadWbsDefaultValues", Load);
        }

        #region Properties

        public ObservableCollection<WbsCodeValue> CurrentWBSItemValueCollection
        {
            get { return _currentWBSItemValueCollection; }
            set
            {
                _currentWBSItemValueCollection = value;
                RaisePropertyChanged(() => CurrentWBSItemValueCollection);
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        /// <summary>
        /// Assigned only by the callback passed in Load, and this setter raises no change
        /// notification.
        /// </summary>
        public DatabaseSource DatabaseSource { get; private set; }
        public WbsCode SelectedWBSItem
        {
            get { return _selectedWBSItem; }
            set
            {
                _selectedWBSItem = value;
                RaisePropertyChanged(()=>SelectedWBSItem);
            }
        }

        #endregion

        #region Private Methods


        private void Load(object sender, NotificationEventArgs<IEnumerable<WbsCode>> e)
        {
            // A null payload, or any count other than one, shows an empty list, and
            // SelectedWBSItem and DatabaseSource keep their earlier values; for example, a message
            // with two codes clears the list but leaves the previous selection in place.
            if (e.Data == null || e.Data.Count() == 0 || e.Data.Count() > 1)
            {
                CurrentWBSItemValueCollection = new ObservableCollection<WbsCodeValue>();
            }
            else
            {
                SelectedWBSItem = e.Data.First();
                // A new collection is assigned rather than the existing one being refilled, so the
                // property setter raises a change notification for bindings.
                CurrentWBSItemValueCollection = new ObservableCollection<WbsCodeValue>(e.Data.First().Values.OrderBy(a => a.Description));

                // The reply arrives through the lambda, which stores the returned source in
                // DatabaseSource.
                _messageBusService.SendMessage<string, DatabaseSource>("GetDatabaseSource", new NotificationEventArgs<string, DatabaseSource>("GetDatabaseSource", "GetDatabaseSource", data => DatabaseSource = data));
            }
        }

        #endregion

        #region Internal Methods

        internal void OnClose()
        {
            _messageBusService.UnregisterToReceiveMessages<IEnumerable<WbsCode>>("LoadWbsDefaultValues", Load);
            // Sent after unregistering, so this instance no longer reacts to load messages while
            // the close is handled.
            _messageBusService.SendMessage("WbsDefaultWindowClosed", new NotificationEventArgs());
        }

        internal void UpdateWbsDefaultValue(string wbsDescription, string oldWbsDefaultValue, string newWbsDefaultValue)
        {
           // The description is passed as WbsCode together with both the old and new value, so
           // receivers can tell which entry changed and what it held before.
           _messageBusService.SendMessage("WbsDefaultValuesModified", new NotificationEventArgs<WbsCodeValueModifiedInfo>(new WbsCodeValueModifiedInfo { NewValue = newWbsDefaultValue, OldValue = oldWbsDefaultValue , WbsCode = wbsDescription}));
        }

       
        #endregion
    }
}
