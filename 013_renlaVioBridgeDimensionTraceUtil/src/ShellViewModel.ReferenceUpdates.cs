/*
 * Keeps popup windows and cached trace records in step when extension, layer, WBS code or
 * extension variable reference data changes. Rename handlers walk _resourceCollectionCache, mostly
 * its Level 0 entries, and rewrite matching values in place. Extension changes are also logged in
 * _traceModifiedInfoCollection as one TraceModifiedInfo per initial trace name, holding the
 * current variable list and the list from before the first change. Variable lists reach the child
 * windows as message bus messages, and each send is skipped while its Show flag is off. The window
 * helpers scan the application's open windows and keep the matching _display flags in line with
 * what is open.
 */
namespace renlaVio.Bridge.DimensionTraceUtility
{
    #region References

    using Core.SageInterface;
    using renlaVio.Bridge.Core;
    using renlaVio.Bridge.DimensionTraceUtility.Core;
    using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
    using renlaVio.Bridge.Core.Model;
    using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
    using renlaVio.Bridge.DimensionTraceUtility.Properties;
    using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
    using renlaVio.Bridge.DimensionTraceUtility.Views;
    using renlaVio.Bridge.UILib;
    using CommonServiceLocator;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Waf.Applications;
    using System.Waf.Applications.Services;
    using System.Windows;
    using DialogResult = System.Windows.Forms.DialogResult;
    #endregion

    /// <summary>
    /// Shell View Model
    /// </summary>
    public partial class ShellViewModel : ViewModelBase<IShellView>
    {
        #region Methods

        /// <summary>
        /// If an ExtensionVariableView is open, it is brought to the front when
        /// ShowExtensionVariables is true and closed otherwise. If none is open, a new one is
        /// shown. The current extension selection is then pushed to it.
        /// </summary>
        private void ToggleExtensionVariablesViewWindow()
        {
            bool extensionVariableWindowExists = false;
            foreach (var win in System.Windows.Application.Current.Windows)
            {
                // The shell itself is in Application.Current.Windows, so it is skipped to avoid
                // activating or closing the main window.
                if (win is ShellView)
                {
                    continue;
                }

                if (win is ExtensionVariableView)
                {
                    if (ShowExtensionVariables == true)
                    {
                        ((Window)win).Activate();
                        extensionVariableWindowExists = true;
                        break;
                    }
                    else
                    {
                        ((Window)win).Close();
                        _displayExtensionVariablesWindow = false;
                        // Returning here skips the final send, so a window that has just been
                        // closed receives no data.
                        return;
                    }
                }
            }

            // Reached when the loop found no ExtensionVariableView to activate, including when no
            // popup is open at all.
            if (!extensionVariableWindowExists == true)
            {
                _displayExtensionVariablesWindow = true;
                IEnumerable<DimensionTraceInfo> selectedItems = base.ViewCore.GetSelectedItems();
                if (selectedItems != null && selectedItems.Count() > 1)
                {
                    // A view model is resolved from the service locator for each opening and shown
                    // through _dialogService with a callback that does nothing.
                    var child = ServiceLocator.Current.GetInstance<ExtensionVariableViewModel>();
                    var view = child.View as IExtensionVariableView;
                    _dialogService.Show(view, child, a => { });
                }
                else
                {
                    var child = ServiceLocator.Current.GetInstance<ExtensionVariableViewModel>();
                    var view = child.View as IExtensionVariableView;
                    _dialogService.Show(view, child, a => { });
                }
            }

            // Fills the activated or new window with the view's selected extensions.
            // LoadExtensionVariableCollection returns early while ShowExtensionVariables is false.
            this.LoadExtensionVariableCollection(base.ViewCore.GetSelectedExtensions());
        }

        /// <summary>
        /// Publishes the selected traces as the "LoadTraceExtensionVariableCollection" message for
        /// whichever window listens. It does nothing while ShowTraceExtensionVariables is false.
        /// </summary>
        internal void LoadTraceExtensionVariableCollection(IEnumerable<DimensionTraceInfo> selectedItems)
        {
            try
            {
                if (ShowTraceExtensionVariables == false)
                {
                    return;
                }

                if (selectedItems == null)
                {
                    // A null selection is sent as an empty list, so listeners get an empty
                    // collection instead of null.
                    selectedItems = new List<DimensionTraceInfo>();
                }

                int selectedCount = selectedItems.Count();
                _messageBusService.SendMessage("LoadTraceExtensionVariableCollection", new NotificationEventArgs<IEnumerable<DimensionTraceInfo>>(selectedItems));
            }
            catch (Exception ex)
            {
                // Any exception from the send is shown to the user and swallowed, so the caller
                // carries on.
                _messageService.ShowError(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Same pattern as the trace version, but for DimensionExtension selections and the
        /// "LoadExtensionVariableCollection" message, gated by ShowExtensionVariables.
        /// </summary>
        internal void LoadExtensionVariableCollection(IEnumerable<DimensionExtension> selectedItems)
        {
            try
            {
                if (ShowExtensionVariables == false)
                {
                    return;
                }

                if (selectedItems == null)
                {
                    selectedItems = new List<DimensionExtension>();
                }

                int selectedCount = selectedItems.Count();
                _messageBusService.SendMessage("LoadExtensionVariableCollection", new NotificationEventArgs<IEnumerable<DimensionExtension>>(selectedItems));
            }
            catch (Exception ex)
            {
                _messageService.ShowError(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Makes the extension current. When it is null, CurrentExtensionVariableCollection keeps
        /// its previous contents.
        /// </summary>
        internal void LoadExtension(DimensionExtension extension)
        {
            SelectedExtension = extension;

            if (SelectedExtension != null)
            {
                // Starting from an empty collection means an extension with a null or empty
                // variable list shows no variables instead of the previous extension's.
                CurrentExtensionVariableCollection = new ObservableCollection<ExtensionVariable>();
                if (SelectedExtension != null && SelectedExtension.ExtensionVariableCollection != null && SelectedExtension.ExtensionVariableCollection.Any())
                {
                    // Variables flagged IgnoreExtensionVariable are filtered out; for example,
                    // three variables with one ignored give a collection of two.
                    CurrentExtensionVariableCollection = new ObservableCollection<ExtensionVariable>(SelectedExtension.ExtensionVariableCollection.Where(a => a.IgnoreExtensionVariable == false));
                }
            }

            if (ShowExtensionVariables)
            {
                // The data sent comes from the view's current selection, not from the extension
                // passed in.
                this.LoadExtensionVariableCollection(base.ViewCore.GetSelectedExtensions());
            }
        }

        /// <summary>
        /// Renames the layer in ReferenceDataService first, then in cached Level 0 entries.
        /// Matching ignores case, so renaming "Walls" also updates entries stored as "WALLS".
        /// </summary>
        internal void OnLayerUpdated(string oldValue, string newValue)
        {
            ReferenceDataService.UpdateLayer(oldValue, newValue);

            // The two passes split Level 0 entries by IsItem; together they cover every Level 0
            // entry, non-items first.
            foreach (var item in _resourceCollectionCache.Where(a => a.IsItem == false && a.Level == 0))
            {
                if (string.Equals(item.Layer, oldValue, StringComparison.InvariantCultureIgnoreCase))
                {
                    item.Layer = newValue;
                }
            }

            foreach (var item in _resourceCollectionCache.Where(a => a.IsItem == true && a.Level == 0))
            {
                if (string.Equals(item.Layer, oldValue, StringComparison.InvariantCultureIgnoreCase))
                {
                    item.Layer = newValue;
                }
            }
        }

        internal bool IsSageEssentialInstalled()
        {
            // Reads the flag straight from _standardDbContext.
            return _standardDbContext.SageEssentialInstalled;
        }

        /// <summary>
        /// Closes every open popup of the listed view types and clears each one's display flag.
        /// Windows of other types and the shell stay open.
        /// </summary>
        private void CloseAllPopupWindows()
        {
            foreach (var win in System.Windows.Application.Current.Windows)
            {
                if (win is ShellView)
                {
                    continue;
                }

                if (win is WbsCodeDefaultView)
                {
                    ((Window)win).Close();
                    _displayWbsDefaultsWindow = false;
                }

                if (win is WbsCodeDefaultView)
                {
                    ((Window)win).Close();
                    _displayWbsDefaultsWindow = false;
                }

                if (win is TraceWbsDefaultView)
                {
                    ((Window)win).Close();
                    _displayTraceDefaultWbsValuesWindow = false;
                }

                if (win is TraceExtensionVariableView)
                {
                    ((Window)win).Close();
                    _displayTraceExtensionVariablesWindow = false;
                }

                if (win is ExtensionVariableView)
                {
                    ((Window)win).Close();
                    _displayExtensionVariablesWindow = false;
                }
            }
        }

        /// <summary>
        /// data.Description names the extension whose variable was renamed. A change is recorded
        /// for every cached trace of any level whose ExtensionName matches exactly, and nothing is
        /// recorded when the extension is not in ExtensionCollection.
        /// </summary>
        internal void OnExtensionVariableNameUpdated(ExtensionVariableModifiedInfo data)
        {
            DimensionExtension extension = ExtensionCollection.FirstOrDefault(a => string.Equals(a.Description, data.Description));

            var item = _resourceCollectionCache.Where(a => string.Equals(a.ExtensionName, data.Description));
            foreach (var trace in item)
            {
                if (extension != null)
                {
                    // The lookup key is the initial trace name, so a trace that has since been
                    // renamed still finds its existing record.
                    var traceItem = _traceModifiedInfoCollection.FirstOrDefault(a => a.TraceName == trace.InitialTraceName);
                    if (traceItem == null)
                    {
                        traceItem = new TraceModifiedInfo(trace.InitialTraceName, trace.InitialExtensionName);
                        _traceModifiedInfoCollection.Add(traceItem);
                    }

                    traceItem.IsExtensionVariableModifed = true;

                    // The current list is rebuilt on each call from the extension's variables,
                    // which already carry the new name.
                    traceItem.ExtensionVariableCollection = new List<ModifiedExtensionVariable>();
                    if (traceItem.OldExtensionVariableCollection == null)
                    {
                        traceItem.OldExtensionVariableCollection = new List<ModifiedExtensionVariable>();
                    }

                    foreach (ExtensionVariable var in extension.ExtensionVariableCollection)
                    {
                        traceItem.ExtensionVariableCollection.Add(new ModifiedExtensionVariable() { Order = var.Order, VariableName = var.Name });
                    }

                    // The old list is filled only once, by mapping NewValue back to OldValue. For
                    // example, renaming Depth to Depth2 with variables Width and Depth2 stores old
                    // [Width, Depth]. A later rename of Depth2 to Depth3 leaves that list as it
                    // is.
                    if (traceItem.OldExtensionVariableCollection.Any() == false)
                    {
                        foreach (ExtensionVariable var in extension.ExtensionVariableCollection)
                        {
                            string name = var.Name;
                            if (string.Equals(var.Name, data.NewValue))
                            {
                                name = data.OldValue;
                            }

                            traceItem.OldExtensionVariableCollection.Add(new ModifiedExtensionVariable() { Order = var.Order, VariableName = name });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive, and covers Level 0 entries only. Entries with an
        /// empty ExtensionName are skipped, so an empty oldValue renames nothing.
        /// </summary>
        internal void OnExtensionNameUpdated(string oldValue, string newValue)
        {
            foreach (var item in _resourceCollectionCache.Where(a => a.Level == 0))
            {
                if (!string.IsNullOrEmpty(item.ExtensionName) && string.Equals(item.ExtensionName, oldValue))
                {
                    item.ExtensionName = newValue;

                    // Each renamed entry must have its data types and modification record
                    // refreshed for the new extension.
                    this.UpdateAssignmentHistoryOnExtensionChanged(item);
                }
            }
        }

        internal void OnWbsCodeUpdated(string oldValue, string newValue)
        {
            foreach (var item in _resourceCollectionCache.Where(a => a.Level == 0))
            {
                if (item.WbsDefaultCollection != null && item.WbsDefaultCollection.Any())
                {
                    // Only the first WbsDefault per entry with the old description is renamed.
                    WbsDefault wbs = item.WbsDefaultCollection.FirstOrDefault(a => string.Equals(a.Description, oldValue));
                    if (wbs != null)
                    {
                        wbs.Description = newValue;
                    }
                }
            }
        }

        /// <summary>
        /// Only values still equal to data.OldValue are replaced, so entries whose value was set to
        /// something else keep it.
        /// </summary>
        internal void OnWbsDefaultValueUpdated(WbsCodeValueModifiedInfo data)
        {
            foreach (var item in _resourceCollectionCache.Where(a => a.Level == 0))
            {
                if (item.WbsDefaultCollection != null)
                {
                    WbsDefault wbs = item.WbsDefaultCollection.FirstOrDefault(a => string.Equals(a.Description, data.WbsCode));
                    if (wbs != null && string.Equals(wbs.Value, data.OldValue))
                    {
                        wbs.Value = data.NewValue;
                    }
                }
            }
        }

        private void UpdateAssignmentHistoryOnExtensionChanged(DimensionTraceInfo record)
        {
            // The data types are reloaded for the new extension name, which must happen before the
            // DimensionQuantityRefId check below.
            record.DataTypeCollection = ReferenceDataService.GetDataTypeCollectionByExtensionName(record.ExtensionName, false);
                                                                              
            if (string.IsNullOrEmpty(record.ExtensionName) == false)
            {
                // The quantity reference is cleared if the new data types do not offer it. For
                // example, reference 7 against new types with ids 3 and 5 becomes null.
                if (record.DimensionQuantityRefId != null && record.DataTypeCollection.Select(a => a.DimensionQuantityRefId).Contains(record.DimensionQuantityRefId.Value) == false)
                {
                    record.DimensionQuantityRefId = null;
                }
            }
            else
            {
                // An empty extension name leaves no data types to refer to, so the reference is
                // always cleared.
                record.DimensionQuantityRefId = null;
            }

            var traceItem = _traceModifiedInfoCollection.FirstOrDefault(a => a.TraceName == record.InitialTraceName);
            if (traceItem == null)
            {
                traceItem = new TraceModifiedInfo(record.InitialTraceName, record.InitialExtensionName);
                _traceModifiedInfoCollection.Add(traceItem);
            }

            traceItem.ModifedExtensionName = record.ExtensionName;
            traceItem.IsExtensionNameModifed = true;

            // The new extension is looked up by the current name and the old one by the name the
            // trace started with.
            DimensionExtension newExtension = ExtensionCollection.FirstOrDefault(a => a.Description == record.ExtensionName);
            DimensionExtension oldExtension =  ExtensionCollection.FirstOrDefault(a => a.Description == record.InitialExtensionName);

            // The current list is reset on each call; it stays empty if the new name matches no
            // extension in ExtensionCollection.
            traceItem.ExtensionVariableCollection = new List<ModifiedExtensionVariable>();
            if (traceItem.OldExtensionVariableCollection == null)
            {
                traceItem.OldExtensionVariableCollection = new List<ModifiedExtensionVariable>();
            }

            if (newExtension != null)
            {
                traceItem.ExtensionVariableCollection = new List<ModifiedExtensionVariable>();
                foreach (ExtensionVariable var in newExtension.ExtensionVariableCollection)
                {
                    traceItem.ExtensionVariableCollection.Add(new ModifiedExtensionVariable() { Order = var.Order, VariableName = var.Name });
                }
            }

            // The old variables are added only while the old list is empty, so it keeps the state
            // before the first change.
            if (oldExtension != null && traceItem.OldExtensionVariableCollection.Any() == false)
            {
                foreach (ExtensionVariable var in oldExtension.ExtensionVariableCollection)
                {
                    traceItem.OldExtensionVariableCollection.Add(new ModifiedExtensionVariable() { Order = var.Order, VariableName = var.Name });
                }
            }
        }

        #endregion
    }
}
