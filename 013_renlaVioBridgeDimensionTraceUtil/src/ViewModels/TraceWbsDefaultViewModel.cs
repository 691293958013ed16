/*
 * Shows and edits the WBS default values of one dimension trace item. The constructor subscribes
 * Load to the "LoadTraceWbsDefaultValues" bus message. Load pairs each of the item's WBS defaults
 * with the matching WBS code from the app data service and publishes a sorted list of
 * WbsSelectedValue rows for the view. Edits flow back through OnWbsValueUpdated and OnNewWbsValue,
 * which write into the DimensionTraceInfo held in _currentResourceItem. OnClose drops the
 * subscription and announces "TraceWbsDefaultWindowClosed".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.Infrastructure.Logging;

using CommonServiceLocator;

namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    /// <summary>
    /// NonShared creation means each instance registers its own Load handler in the constructor,
    /// and OnClose removes that registration.
    /// </summary>
    [Export(typeof(TraceWbsDefaultViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TraceWbsDefaultViewModel : ViewModelBase<ITraceWbsDefaultView>
    {
        #region Fields

        private IMessageService _messageService;
        private readonly IMessageBusService _messageBusService;
        private readonly IAppDataService _appDataService;

        private bool _isBusy;
        /// <summary>
        /// Holds the single item last accepted by Load. Edits change its WbsDefaultCollection
        /// directly, with no separate save step.
        /// </summary>
        private DimensionTraceInfo _currentResourceItem;
        private ObservableCollection<WbsSelectedValue> _wbsSelectedValueCollection;
        private ObservableCollection<WbsCodeValue> _currentWBSItemValueCollection;

        private WbsCode _selectedWBSItem;
        #endregion

        #region Constructors

        private readonly ILogger _logger;
        [ImportingConstructor]
        public TraceWbsDefaultViewModel(ITraceWbsDefaultView view) : base(view)
        {
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _messageBusService = ServiceLocator.Current.GetInstance<IMessageBusService>();
            _logger = ServiceLocatorHelper.Instance.Logger;
            _appDataService = ServiceLocator.Current.GetInstance<IAppDataService>();
            ReferenceDataService = ServiceLocator.Current.GetInstance<IReferenceDataService>();
            // OnClose unregisters with the same message name and payload type, which is needed to
            // remove this exact registration.
            _messageBusService.RegisterToReceiveMessages<IEnumerable<DimensionTraceInfo>>("LoadTraceWbsDefaultValues", Load);
        }
        #endregion

        #region Properties

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public IReferenceDataService ReferenceDataService { get; set; }

        public ObservableCollection<WbsSelectedValue> WbsSelectedValueCollection
        {
            get
            {
                return _wbsSelectedValueCollection;
            }
            set
            { 
                _wbsSelectedValueCollection = value; 
                RaisePropertyChanged(() => WbsSelectedValueCollection); 
            }
        }
        public ObservableCollection<WbsCodeValue> CurrentWBSItemValueCollection
        {
            get
            {
                return _currentWBSItemValueCollection;
            }
            set 
            { 
                _currentWBSItemValueCollection = value; 
                RaisePropertyChanged(() => CurrentWBSItemValueCollection); 
            }
        }
        public WbsCode SelectedWBSItem
        {
            get{return _selectedWBSItem;}
            set
            {
                _selectedWBSItem = value;
                RaisePropertyChanged(() => SelectedWBSItem);
            }
        }
        #endregion

        #region Methods

        #region Message_Methods
        internal void OnClose()
        {
            //Unregister the messages on closing the view
            _messageBusService.UnregisterToReceiveMessages<IEnumerable<DimensionTraceInfo>>("LoadTraceWbsDefaultValues", Load);
            _messageBusService.SendMessage("TraceWbsDefaultWindowClosed", new NotificationEventArgs());
            
        }
        private void Load(object sender, NotificationEventArgs<IEnumerable<DimensionTraceInfo>> e)
        {
            // Only a selection of exactly one item is edited. Null, empty, or two or more items
            // clear the rows and leave _currentResourceItem as it was.
            if (e.Data == null || e.Data.Count() == 0 || e.Data.Count() > 1)
            {
                WbsSelectedValueCollection = new ObservableCollection<WbsSelectedValue>();
                return;
            }

            _currentResourceItem = e.Data.First();
            // Rows are collected in the field without notification; the view is given the
            // finished, sorted list at the end.
            _wbsSelectedValueCollection = new ObservableCollection<WbsSelectedValue>();
            var wbsCodes = _appDataService.GetAlternateAndWbsCodes();
            foreach (var item in _currentResourceItem.WbsDefaultCollection)
            {
                // Codes are matched by Description. A default whose description matches no code is
                // skipped, and if several codes share a description the first one is used.
                var wbsCode = wbsCodes.FirstOrDefault(a => a.Description == item.Description);
                if (wbsCode != null)
                {
                    // Values is a new collection copied from the code's values, so the blank entry
                    // inserted next leaves the code's own list unchanged.
                    var wbsSelectedValue = new WbsSelectedValue()
                    {
                        Description = item.Description,
                        Values = new ObservableCollection<WbsCodeValue>(wbsCode.Values),
                        Id = item.Id,
                        MaxLength = wbsCode.MaxLength
                    };
                    // Index 0 holds an entry with an empty name and description, giving an empty
                    // choice at the top of the list.
                    wbsSelectedValue.Values.Insert(0, new WbsCodeValue() { Description = string.Empty, Name = string.Empty });
                    if (item != null)
                    {
                        // OldSelectedValue and SelectedValue both start equal to the stored
                        // default.
                        wbsSelectedValue.OldSelectedValue = item.Value;
                        wbsSelectedValue.SelectedValue = item.Value;
                    }
                    if (wbsSelectedValue.Values == null)
                    {
                        wbsSelectedValue.Values = new ObservableCollection<WbsCodeValue>();
                    }
                    _wbsSelectedValueCollection.Add(wbsSelectedValue);
                }

            }

            // Sorting by Description turns rows described Phase, Area and Zone into Area, Phase
            // and Zone.
            WbsSelectedValueCollection = new ObservableCollection<WbsSelectedValue>(WbsSelectedValueCollection.OrderBy(a => a.Description));
            RaisePropertyChanged(() => WbsSelectedValueCollection);
        }
        #endregion

        /// <summary>
        /// Writes the row's current selection into the loaded item's defaults, matched by
        /// Description. If the item has no default with that description, a new WbsDefault is added
        /// without an Id. Load must have accepted an item first. A null row is ignored.
        /// </summary>
        internal void OnWbsValueUpdated(WbsSelectedValue selectedValue)
        {
            if (selectedValue != null)
            {
                var item = _currentResourceItem.WbsDefaultCollection.FirstOrDefault(a => a.Description == selectedValue.Description);
                if (item != null)
                {
                    item.Value = selectedValue.SelectedValue;
                }
                else
                {
                    _currentResourceItem.WbsDefaultCollection.Add(new WbsDefault() { Description = selectedValue.Description, Value = selectedValue.SelectedValue });
                }
            }
        }
        /// <summary>
        /// A new value is stored only when no existing value has the same name or description,
        /// ignoring case. For example, "abc" is refused when "ABC" exists.
        /// </summary>
        internal void OnNewWbsValue(WbsSelectedValue data, string displayText)
        {
            if (data.Values.Any(a => string.Equals(displayText, a.Description, StringComparison.InvariantCultureIgnoreCase)
                || string.Equals(displayText, a.Name, StringComparison.InvariantCultureIgnoreCase)))
            {
                return;
            }
            // Accepted text is stored through the app data service under the WBS code's
            // description with an empty value description. It is then added to this row's list,
            // selected, and pushed into the loaded item by OnWbsValueUpdated. Setting
            // SelectedValue before that call is what makes it write the new text.
            _appDataService.AddNewWbsValue(data.Description, displayText, string.Empty);
            data.AddValue(new WbsCodeValue() { Name = displayText });
            data.SelectedValue = displayText;
            this.OnWbsValueUpdated(data);
        }
        internal void UpdateWbsDefaultValue(string wbsDescription, string oldWbsDefaultValue, string newWbsDefaultValue)
        {
        }

        #endregion
    }
}
