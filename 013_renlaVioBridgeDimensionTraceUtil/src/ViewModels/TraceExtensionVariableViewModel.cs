/*
 * Shows the extension variables for the single trace the shell has selected. The constructor
 * subscribes Load to the "LoadTraceExtensionVariableCollection" message on the bus, and each
 * message replaces the list and the window title. Load looks up the trace's extension in
 * TsxDbContext by matching Description to the trace's ExtensionName. OnClose has to run when the
 * window closes: it drops the subscription and sends "TraceExtensionVariableWindowClosed" so the
 * sender knows the window is gone.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using CommonServiceLocator;

namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    /// <summary>
    /// Shows the extension variables of the one trace selected in the shell; the shell sends each
    /// new selection over the message bus.
    /// </summary>
    [Export(typeof(TraceExtensionVariableViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class TraceExtensionVariableViewModel : ViewModelBase<ITraceExtensionVariableView>
    {
        private readonly IMessageBusService _messageBusService;
        private ObservableCollection<ExtensionVariable> _extensionVariableCollection = new ObservableCollection<ExtensionVariable>();

        [ImportingConstructor]
        public TraceExtensionVariableViewModel(ITraceExtensionVariableView view) : base(view)
        {
            _messageBusService = ServiceLocator.Current.GetInstance<IMessageBusService>();
            // The subscription starts here, so a selection sent before this view model exists is
            // not shown until the next message arrives.
            _messageBusService.RegisterToReceiveMessages<IEnumerable<DimensionTraceInfo>>("LoadTraceExtensionVariableCollection", Load);
        }

        public ObservableCollection<ExtensionVariable> ExtensionVariableCollection
        {
            get { return _extensionVariableCollection; }
            set { _extensionVariableCollection = value; RaisePropertyChanged(() => ExtensionVariableCollection); }
        }

        internal void OnClose()
        {
            // The key and handler must match the registration exactly; otherwise later selections
            // still reach this closed view model.
            _messageBusService.UnregisterToReceiveMessages<IEnumerable<DimensionTraceInfo>>("LoadTraceExtensionVariableCollection", Load);
            _messageBusService.SendMessage("TraceExtensionVariableWindowClosed", new NotificationEventArgs());
        }

        /// <summary>
        /// No selection, or several traces, leave the list empty.
        /// </summary>
        private void Load(object sender, NotificationEventArgs<IEnumerable<DimensionTraceInfo>> e)
        {
            // Count() walks the sequence, so a lazy query sent over the bus is evaluated here and
            // again by First().
            var trace = e.Data != null && e.Data.Count() == 1 ? e.Data.First() : null;
            // When several extensions share the same Description, the first one in
            // ExtensionCollection wins.
            var extension = trace == null ? null : TsxDbContext.Instance.ExtensionCollection.FirstOrDefault(a => a.Description == trace.ExtensionName);
            // A null description leaves the view to show its default title.
            ViewCore.UpdateTitle(extension?.Description);
            // Variables flagged IgnoreExtensionVariable are dropped. A missing extension or a null
            // variable collection gives an empty list rather than null, so the grid always has a
            // source.
            ExtensionVariableCollection = new ObservableCollection<ExtensionVariable>(
                extension?.ExtensionVariableCollection?.Where(a => !a.IgnoreExtensionVariable) ?? Enumerable.Empty<ExtensionVariable>());
        }
    }
}
