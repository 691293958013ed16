/*
 * Fills the view's variable list from the extensions sent with the
 * "LoadExtensionVariableCollection" message and titles the window after the extension. When a
 * variable is renamed in the view, it sends "ExtensionVariableModified" with the extension's
 * description and the old and new names. The subscription made in the constructor stays active
 * until OnClose, which removes it and announces the closing; until then every message of that name
 * reaches Load. NonShared creation gives each window its own instance and subscription.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using CommonServiceLocator;

namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    /// <summary>
    /// Edits the variables of the one extension selected in the shell's extension list; renaming
    /// a variable is reported to the shell, which records it for the traces using the extension.
    /// </summary>
    [Export(typeof(ExtensionVariableViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class ExtensionVariableViewModel : ViewModelBase<IExtensionVariableView>
    {
        private readonly IMessageBusService _messageBusService;
        /// <summary>
        /// Null unless exactly one extension was sent; while it is null, renames are not reported.
        /// </summary>
        private DimensionExtension _currentExtension;
        private ObservableCollection<ExtensionVariable> _currentExtensionVariableCollection = new ObservableCollection<ExtensionVariable>();

        [ImportingConstructor]
        public ExtensionVariableViewModel(IExtensionVariableView view) : base(view)
        {
            // The message bus comes from the service locator and not from the importing
            // constructor.
            _messageBusService = ServiceLocator.Current.GetInstance<IMessageBusService>();
            _messageBusService.RegisterToReceiveMessages<IEnumerable<DimensionExtension>>("LoadExtensionVariableCollection", Load);
        }

        public ObservableCollection<ExtensionVariable> CurrentExtensionVariableCollection
        {
            get { return _currentExtensionVariableCollection; }
            // The setter replaces the whole collection and raises the change, so the bound grid
            // switches to the new instance.
            set { _currentExtensionVariableCollection = value; RaisePropertyChanged(() => CurrentExtensionVariableCollection); }
        }

        internal void OnClose()
        {
            // Uses the same message name and handler as the constructor, so this removes that
            // registration and Load stops receiving messages.
            _messageBusService.UnregisterToReceiveMessages<IEnumerable<DimensionExtension>>("LoadExtensionVariableCollection", Load);
            _messageBusService.SendMessage("ExtensionVariableWindowClosed", new NotificationEventArgs());
        }

        internal void OnExtensionVariableNameUpdated(string oldName, string newName)
        {
            // Nothing is sent for an unchanged name or while no single extension is loaded.
            if (_currentExtension == null || oldName == newName)
                return;
            _messageBusService.SendMessage("ExtensionVariableModified", new NotificationEventArgs<ExtensionVariableModifiedInfo>(
                new ExtensionVariableModifiedInfo { Description = _currentExtension.Description, OldValue = oldName, NewValue = newName }));
        }

        /// <summary>
        /// No selection, or several extensions, leave the list empty.
        /// </summary>
        private void Load(object sender, NotificationEventArgs<IEnumerable<DimensionExtension>> e)
        {
            // Example: two extensions sent makes Count() 2, so the extension is null, the title
            // gets null and the list below ends up empty.
            _currentExtension = e.Data != null && e.Data.Count() == 1 ? e.Data.First() : null;
            ViewCore.UpdateTitle(_currentExtension?.Description);
            // Variables flagged IgnoreExtensionVariable are left out, and an extension with no
            // variable collection gives an empty list.
            CurrentExtensionVariableCollection = new ObservableCollection<ExtensionVariable>(
                _currentExtension?.ExtensionVariableCollection?.Where(a => !a.IgnoreExtensionVariable) ?? Enumerable.Empty<ExtensionVariable>());
        }
    }
}
