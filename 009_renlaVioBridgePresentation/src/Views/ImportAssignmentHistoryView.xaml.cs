/*
 * Code-behind for the modal window that lists assignment history records in a DevExpress tree list
 * so the user can check records and import them. The constructor restores the window's saved
 * position and size, and a Closing handler writes them back along with the selected catalog id.
 * When the tree list loads, ViewModel.LoadAsync runs at idle priority, and the window closes if it
 * reports failure. Hierarchy switches, catalog changes and filter changes all save the tree's
 * expansion and scroll state, await a view-model reload, and then restore that state at
 * ApplicationIdle. Two flags stop the select-all checkbox and the per-node check events from
 * triggering each other.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.UILib;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for ImportAssignmentHistoryView.xaml
    /// </summary>
    [Export(typeof(IImportAssignmentHistoryView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ImportAssignmentHistoryView : IImportAssignmentHistoryView
    {
        /// <summary>
        /// True while code is writing selectAllCheckEdit.EditValue, so that its change handler
        /// returns without checking or unchecking every node.
        /// </summary>
        private bool _selectAllInnerSelection;
        /// <summary>
        /// Set once the first ViewModel.LoadAsync has finished, whatever its result; catalog
        /// selection changes are ignored until then.
        /// </summary>
        private bool _isLoaded = false;
        /// <summary>
        /// Saved expansion and scroll state; SaveTreeState and LoadTreeState both use this one for
        /// ResourceFirst, so a state is restored for the same hierarchy it was saved under.
        /// </summary>
        private TreeListViewState _tkoFirst;
        /// <summary>
        /// Saved expansion and scroll state used for every hierarchy value other than
        /// ResourceFirst.
        /// </summary>
        private TreeListViewState _resourceFirst;
        /// <summary>
        /// True while select-all is checking or unchecking every node, so
        /// treeListView_NodeCheckStateChanged ignores the resulting per-node events.
        /// </summary>
        private bool _disableCheckBoxMonitor;
        private readonly IBridgeSettings _bridgeSettings;
        /// <summary>
        /// Tracks whether the catalog filter dialog is open, so DisplayFilter can close it on a
        /// second call instead of opening another.
        /// </summary>
        private bool _filterOpen;
        /// <summary>
        /// The filter dialog opened by DisplayFilter; it is read again in its update and close
        /// callbacks.
        /// </summary>
        private ICatalogFilterView _catalogView;

        public ImportAssignmentHistoryView()
        {
            InitializeComponent();
            _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();
            txtFilterWarning.Visibility = Visibility.Hidden;
            double location;

            string top = _bridgeSettings.User.Get("ImportAssignmentHistoryTop");
            double? topValue = null, leftValue = null, heightValue = null, widthValue = null;
            // Saved geometry is read only when a height was stored, so on a first run all four
            // values stay null and the window is centred.
            if (!String.IsNullOrEmpty(_bridgeSettings.User.Get("ImportAssignmentHistoryHeight")))
            {
                if (!string.IsNullOrEmpty(top))
                {
                    if (double.TryParse(top, out location))
                    {
                        // Top and Left must be zero or more; a negative saved value leaves the
                        // value null and leads to centring.
                        if (location >= 0)
                        {
                            topValue = location;
                        }
                    }
                }
                top = _bridgeSettings.User.Get("ImportAssignmentHistoryLeft");
                if (!string.IsNullOrEmpty(top))
                {
                    if (double.TryParse(top, out location))
                    {
                        if (location >= 0)
                        {
                            leftValue = location;
                        }
                    }
                }
                top = _bridgeSettings.User.Get("ImportAssignmentHistoryHeight");
                if (!string.IsNullOrEmpty(top))
                {
                    if (double.TryParse(top, out location))
                    {
                        // Height and Width only reject zero, so a negative saved number still
                        // counts as present here.
                        if (location != 0)
                        {
                            heightValue = location;
                        }
                    }
                }
                top = _bridgeSettings.User.Get("ImportAssignmentHistoryWidth");
                if (!string.IsNullOrEmpty(top))
                {
                    if (double.TryParse(top, out location))
                    {
                        if (location != 0)
                        {
                            widthValue = location;
                        }
                    }
                }

            }
            // All four values must parse and pass Utility.IsOnScreen; for example, Left "-5" gives
            // a null leftValue, so the window is centred even if the other three values are valid.
            if (leftValue != null && topValue != null && widthValue != null && heightValue != null && Utility.IsOnScreen(leftValue.Value, topValue.Value, widthValue.Value, heightValue.Value))
            {
                this.Top = topValue.Value;
                this.Left = leftValue.Value;
                this.Height = heightValue.Value;
                this.Width = widthValue.Value;
            }
            else
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            // The main window becomes the owner only when it is visible; otherwise the dialog has
            // no owner, and the Owner?.Activate on close does nothing.
            if (System.Windows.Application.Current.MainWindow.IsVisible)
            {
                this.Owner = System.Windows.Application.Current.MainWindow;
            }

            // Both state objects wrap the same treeListView; they differ only in which hierarchy's
            // snapshot each one holds.
            _tkoFirst = new TreeListViewState(treeListView, true);
            _resourceFirst = new TreeListViewState(treeListView, true);

            // Geometry is stored with ToString and read back with double.TryParse, both using the
            // current culture, so the constructor can parse what is saved here.
            Closing += delegate
            {
                _bridgeSettings.User.Save("ImportAssignmentHistoryTop", this.Top.ToString());
                _bridgeSettings.User.Save("ImportAssignmentHistoryLeft", this.Left.ToString());
                _bridgeSettings.User.Save("ImportAssignmentHistoryHeight", this.Height.ToString());
                _bridgeSettings.User.Save("ImportAssignmentHistoryWidth", this.Width.ToString());
                if (ViewModel.SelectedAssignmentHistoryCatalog != null)
                {
                    ServiceLocatorHelper.Instance.BridgeSettings.User.LastUsedAssignmentHistoryCatalogIdInHistoryScreen = ViewModel.SelectedAssignmentHistoryCatalog.Id;
                }
                // Gives focus back to the owning window once this one closes.
                this.Owner?.Activate();
            };

        }

        public ImportAssignmentHistoryViewModel ViewModel
        {
            // Null when DataContext is not an ImportAssignmentHistoryViewModel.
            get => DataContext as ImportAssignmentHistoryViewModel;
        }

        #region Private Methods
        /// <summary>
        /// Saves the tree state object to save the expanded nodes and scroll position state
        /// </summary>
        /// <param name="displayHierarchy"></param>

        public void SaveTreeState(ResourcrenlaVioDisplayHierarchy displayHierarchy)
        {
            // Pair each call with LoadTreeState and the same hierarchy value, because the choice
            // of snapshot slot depends on that value.
            if (displayHierarchy == ResourcrenlaVioDisplayHierarchy.ResourceFirst)
            {
                _tkoFirst.SaveState();
            }
            else
            {
                _resourceFirst.SaveState();
            }
        }

        /// <summary>
        /// Loads the tree state object to load the expanded nodes and scroll position state
        /// </summary>
        /// <param name="displayHierarchy"></param>
        public void LoadTreeState(ResourcrenlaVioDisplayHierarchy displayHierarchy)
        {
            if (displayHierarchy == ResourcrenlaVioDisplayHierarchy.ResourceFirst)
            {
                _tkoFirst.LoadState();
            }
            else
            {
                _resourceFirst.LoadState();
            }
        }
        #endregion

        /// <summary>
        /// New function call added for avoiding the active window becomes the previous window 
        /// after pressing Esc key when import assignment history view is active.
        /// </summary>
        public void ShowDialogEx()
        {
            // Shows the window modally and returns only after it closes.
            ShowDialog();
        }

        /// <summary>
        /// Event handler for preview key down event on TreeList.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeListControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //Expand/collapse the node when right/left arrow key is pressed.
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                // The event is never marked handled, so the tree list's own key handling still
                // runs after these changes.
                var treeListView = e.Source as TreeListView;
                if (treeListView?.FocusedNode != null)
                {
                    if (e.Key == Key.Right)
                    {
                        treeListView.FocusedNode.IsExpanded = true;
                    }
                    else
                    {
                        // Left on a node that is already collapsed collapses its parent; for
                        // example, Left on a collapsed child under an expanded parent folds that
                        // parent, while Left on an expanded node folds the node itself.
                        if (!treeListView.FocusedNode.IsExpanded && treeListView.FocusedNode.ParentNode != null)
                        {
                            treeListView.FocusedNode.ParentNode.IsExpanded = false;
                        }
                        else
                        {

                            treeListView.FocusedNode.IsExpanded = false;
                        }
                    }
                }
            }
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
        }

        private async void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // The window closes only when the import reports success; on false it stays open
                // so the user can retry or cancel.
                if (await ViewModel.ImportSelectedRecords())
                {
                    ViewModel.OnClose();
                    Close();
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Close raises Closing, and OnClosing can still cancel it while a save is in progress.
            ViewModel.OnClose();
            Close();
        }
        private async void displayHierarchyBarCheckItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (ViewModel != null)
            {
                // The clicked item is identified by comparing its displayed content with localized
                // resource strings; the item labelled TakeoffObjectFirstComboboxItem switches to
                // ResourceFirst, and the ResourceFirst label switches to TakeoffObjectFirst.
                if (((BarItem)e.Item).Content.ToString() == renlaVio.Bridge.Common.Properties.Resources.TakeoffObjectFirstComboboxItem)
                {
                    SaveTreeState(ViewModel.DisplayHierarchy);
                    ViewModel.IsBusy = true;
                    ViewModel.StatusText = "Loading records...";
                    await ViewModel.SetDisplayHierarchy(ResourcrenlaVioDisplayHierarchy.ResourceFirst);
                    ViewModel.IsBusy = false;
                    // Restoring at ApplicationIdle lets the reloaded rows be processed at higher
                    // dispatcher priorities before the expansion and scroll state is applied to
                    // them.
                    Dispatcher.BeginInvoke((Action)(delegate
                    {
                        LoadTreeState(ResourcrenlaVioDisplayHierarchy.ResourceFirst);
                    }), DispatcherPriority.ApplicationIdle);
                }
                else if (((BarItem)e.Item).Content.ToString() == renlaVio.Bridge.Common.Properties.Resources.ResourceFirstComboboxItem)
                {
                    SaveTreeState(ViewModel.DisplayHierarchy);
                    ViewModel.IsBusy = true;
                    ViewModel.StatusText = "Loading records...";
                    await ViewModel.SetDisplayHierarchy(ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst);
                    ViewModel.IsBusy = false;
                    Dispatcher.BeginInvoke((Action)(delegate
                    {
                        LoadTreeState(ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst);
                    }), DispatcherPriority.ApplicationIdle);
                }
                else if (((BarItem)e.Item).Content.ToString() == renlaVio.Bridge.Common.Properties.Resources.ExpandAllLabel)
                {
                    // Expand All and Collapse All act only on the view and do not reload data.
                    treeListView.ExpandAllNodes();
                }
                else if (((BarItem)e.Item).Content.ToString() == renlaVio.Bridge.Common.Properties.Resources.CollapseAllLabel)
                {
                    treeListView.CollapseAllNodes();
                }

            }
        }

        private void selectAllCheckEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // This change came from code that syncs the checkbox to the node states, so the nodes
            // must not be rewritten.
            if (_selectAllInnerSelection)
            {
                return;
            }
            var checkEdit = sender as CheckEdit;
            // Suppresses the per-node events raised by the bulk check, which would otherwise write
            // back to this checkbox during the operation.
            _disableCheckBoxMonitor = true;
            if (checkEdit.IsChecked.Value)
            {
                treeListView.CheckAllNodes();
            }
            else
            {
                treeListView.UncheckAllNodes();
            }
            _disableCheckBoxMonitor = false;
        }

        private void treeListView_NodeCheckStateChanged(object sender, TreeListNodeEventArgs e)
        {
            if (_disableCheckBoxMonitor)
            {
                return;
            }
            // Set before writing EditValue so selectAllCheckEdit_EditValueChanged ignores the
            // write.
            _selectAllInnerSelection = true;
            // Any unchecked node makes select-all false at once, with no need to scan the other
            // nodes.
            if (!e.Node.IsChecked.GetValueOrDefault(false))
            {
                selectAllCheckEdit.EditValue = false;
                _selectAllInnerSelection = false;
                return;
            }
            // Select-all becomes true only when the Nodes collection is non-empty and every entry
            // is definitely checked; a null (indeterminate) state counts as unchecked.
            selectAllCheckEdit.EditValue = treeListView.Nodes.Any() && treeListView.Nodes.All(
                       a => a.IsChecked != null && a.IsChecked.Value);
            _selectAllInnerSelection = false;
        }

        private void buttonResourceType_ItemClick(object sender, ItemClickEventArgs e)
        {
            //Load the unimported items which are pulled with the opposite hierarchy set
            Reload(true);
        }

        private async void Reload(bool changeHierarchy = false)
        {
            // Call the loading of additional data from the view model
            var viewModel = (DataContext as ImportAssignmentHistoryViewModel);
            // With changeHierarchy the hierarchy flips between ResourceFirst and
            // TakeoffObjectFirst; without it, the current hierarchy is reloaded.
            ResourcrenlaVioDisplayHierarchy newHierarchy = viewModel.DisplayHierarchy;
            if (changeHierarchy)
            {
                if (newHierarchy == ResourcrenlaVioDisplayHierarchy.ResourceFirst)
                {
                    newHierarchy = ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst;
                }
                else
                {
                    newHierarchy = ResourcrenlaVioDisplayHierarchy.ResourceFirst;
                }
            }
            // The state is saved under the old hierarchy before DisplayHierarchy changes, so
            // returning to that hierarchy later can restore it.
            SaveTreeState(viewModel.DisplayHierarchy);
            ViewModel.IsBusy = true;
            ViewModel.StatusText = "Loading records...";
            // DisplayHierarchy is assigned here before SetDisplayHierarchy is awaited.
            viewModel.DisplayHierarchy = newHierarchy;
            await viewModel.SetDisplayHierarchy(newHierarchy);
            ViewModel.IsBusy = false;
            // newHierarchy is captured by the delegate, so the restore uses the hierarchy
            // requested here even if DisplayHierarchy changes before idle time.
            Dispatcher.BeginInvoke((Action)(delegate
            {
                LoadTreeState(newHierarchy);
            }), DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Expands tree list rows of particular data
        /// </summary>
        /// <param name="recordId"></param>
        public void ExpandTreeListRowData(string recordId)
        {
            // Looks the node up by key value; when no node has that key, nothing happens.
            TreeListNode node = treeListView.GetNodeByKeyValue(recordId);
            if (node != null)
            {
                node.IsExpanded = true;
            }
        }
        /// <summary>
        /// Refreshes tree list
        /// </summary>
        public void RefreshTreeList()
        {
            // Queued at idle priority and not awaited, so the clear and refresh happen after this
            // method returns.
            Dispatcher.BeginInvoke(() =>
            {
                treeListView.Nodes.Clear();
                treeListControl.RefreshData();
            }, DispatcherPriority.ApplicationIdle);
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            var viewModel = (DataContext as ImportAssignmentHistoryViewModel);
            // Closing is blocked while the view model reports a save in progress; the view model
            // is disposed only when the close goes ahead.
            e.Cancel = viewModel.IsSaveInProgress;
            if (!e.Cancel)
            {
                viewModel.Dispose();
            }
        }

        private async void catalog_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // Selection changes raised before the initial load finishes are ignored, so no reload
            // starts while LoadAsync is still running.
            if (_isLoaded)
            {
                //Reset the tree states
                SaveTreeState(ViewModel.DisplayHierarchy);
                ViewModel.IsBusy = true;
                ViewModel.StatusText = "Loading records...";
                //If filters are set, apply those to the import
                if (ViewModel.FilterApplied)
                {
                    // Reapplies the current filter collection to the newly selected catalog, so
                    // the filter stays in force across catalog changes.
                    await ViewModel.UpdateFilter(ViewModel.GetCurrentFilterCollection());
                }
                //Otherwise just reload it
                else
                {
                    await ViewModel.UpdateFilter();
                }
                ViewModel.IsBusy = false;
                Dispatcher.BeginInvoke((Action)(delegate
                {
                    LoadTreeState(ViewModel.DisplayHierarchy);
                }), DispatcherPriority.ApplicationIdle);
            }
        }
        #region Progress Manager Methods

        public void SetProgressManagerMaximum(double value)
        {
            // Dispatcher.Invoke is synchronous, so these methods can be called from a background
            // thread and return once the bar has been updated.
            Dispatcher.Invoke(new Action(() =>
            {
                progressBar.Value = 0;
                progressBar.Maximum = value;
                // Setting a maximum starts a fresh determinate run: the value returns to 0 and the
                // marquee style is removed.
                UpdateProgressManagerType(false);
            }));
        }

        public void SetProgressManagerValue(double value)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                progressBar.Value = value;
            }));
        }

        private void TreeListControl_OnLoaded(object sender, RoutedEventArgs e)
        {
            // LoadAsync is deferred until the application is idle, so the window and tree are
            // shown before records load.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(async () =>
            {
                var loaded = await ViewModel.LoadAsync();
                // Set before checking the result, so catalog changes are handled even after a
                // failed load, up to the moment the window closes.
                _isLoaded = true;

                if (!loaded)
                {
                    Dispatcher.Invoke(new Action(Close));
                }
            }));
        }

        public void UpdateProgressManagerType(bool isInderminateProgress)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (isInderminateProgress == true)
                {
                    // A marquee style gives an indeterminate animation; null returns the bar to
                    // the default style that shows Value against Maximum.
                    progressBar.StyleSettings = new ProgressBarMarqueeStyleSettings();

                }
                else
                {
                    progressBar.StyleSettings = null;
                }
            }));
        }
        #endregion

        #region Filtering        
        private async void FilterHistory_OnItemClick(object sender, ItemClickEventArgs e)
        {
            //If we're loading, ignore the filter click -- Prevent concurrent access to this location
            if (!ViewModel.IsBusy)
            {
                //See if we're currently filtering
                if (ViewModel.FilterApplied)
                {
                    //We're filtering - reset the filter and unset the check-box
                    ViewModel.FilterApplied = false;
                    // Turning the filter off reloads the records unfiltered, hides the warning and
                    // recomputes select-all for the new node set.
                    SaveTreeState(ViewModel.DisplayHierarchy);
                    await ViewModel.UpdateFilter();
                    Dispatcher.BeginInvoke(() =>
                    {
                        LoadTreeState(ViewModel.DisplayHierarchy);
                        txtFilterWarning.Visibility = Visibility.Hidden;
                        //Same for the CheckBox
                        _selectAllInnerSelection = true;
                        // Select-all is recomputed under _selectAllInnerSelection so the write
                        // does not check or uncheck every node.
                        selectAllCheckEdit.EditValue = treeListView.Nodes.Any() 
                                                       && treeListView.Nodes.All(a => a.IsChecked != null && a.IsChecked.Value);
                        _selectAllInnerSelection = false;
                    }, DispatcherPriority.ApplicationIdle);
                }
                else
                {
                    // FilterApplied is already false in this branch.
                    ViewModel.FilterApplied = false; 
                    
                    var currentFilter = ViewModel.GetCurrentFilterCollection();
                    // When every filter entry is selected, including when the collection is empty,
                    // there is nothing to narrow, so the filter dialog opens instead of applying
                    // the filter.
                    if (currentFilter.All(a => a.Selected))
                    {
                        DisplayFilter();
                        return;
                    }
                    
                    SaveTreeState(ViewModel.DisplayHierarchy);
                    // Applies the stored selection and shows the warning text that marks the list
                    // as filtered.
                    await ViewModel.UpdateFilter(currentFilter);
                    Dispatcher.BeginInvoke(() =>
                    {
                        LoadTreeState(ViewModel.DisplayHierarchy);
                        txtFilterWarning.Visibility = Visibility.Visible;
                        _selectAllInnerSelection = true;
                        selectAllCheckEdit.EditValue = treeListView.Nodes.Any() && treeListView.Nodes.All(a => a.IsChecked != null && a.IsChecked.Value);
                        _selectAllInnerSelection = false;
                    }, DispatcherPriority.ApplicationIdle);
                }
            }
        }

        private void FilterPopup_OnOpening(object sender, CancelEventArgs e)
        {
            //The Opening event was not allowing for updating, but the popup container tracks whether or not it is open
            //On the main Save button, the BarButtonItem has an IsChecked property that it was to bind to, but is is also trigger happy, and firing with no knowledge
            //that the content was changed.  So we'll use this as our event source, and set Cancel = True to prevent the popup from displaying and force it to remain closed,
            //Displaying the filter dialog when we're really supposed to open the popup.
            e.Cancel = true;
            DisplayFilter();
        }

        private void DisplayFilter()
        {

            // A second call while the dialog is open closes it instead of opening another.
            if (_filterOpen)
            {
                _catalogView.Close();
                _filterOpen = false;
            }
            else
            {
                _filterOpen = true;
                // The dialog's view model is loaded with the current filter collection, so it
                // opens showing the present selection.
                var dialog = ServiceLocator.Current.GetInstance<IModalDialogService>();
                var viewModel = ServiceLocator.Current.GetInstance<CatalogFilterViewModel>();
                viewModel.Load(ViewModel.GetCurrentFilterCollection());
                _catalogView = viewModel.View as ICatalogFilterView;
                // The OnFilterUpdated callback applies each change from the dialog at once, while
                // the dialog stays open.
                _catalogView.OnFilterUpdated(
                    async () =>
                    {
                        try
                        {
                            SaveTreeState(ViewModel.DisplayHierarchy);
                            await ViewModel.UpdateFilter(_catalogView.GetFilterCollection());
                            Dispatcher.BeginInvoke(() =>
                            {
                                LoadTreeState(ViewModel.DisplayHierarchy);
                                // The warning shows whenever at least one filter entry is
                                // unselected.
                                if (_catalogView.GetFilterCollection().Any(a => !a.Selected))
                                {
                                    txtFilterWarning.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    txtFilterWarning.Visibility = Visibility.Hidden;
                                }

                                _selectAllInnerSelection = true;
                                selectAllCheckEdit.EditValue = treeListView.Nodes.Any()
                                                               && treeListView.Nodes.All(a => a.IsChecked != null && a.IsChecked.Value);
                                _selectAllInnerSelection = false;
                            }, DispatcherPriority.ApplicationIdle);
                        }
                        finally
                        {
                            // Runs in finally, so the filter dialog gets focus back after the list
                            // reloads, even when UpdateFilter throws.
                            _catalogView.Activate();
                        }
                    });
                _filterOpen = true;
                // The close callback applies the dialog's selection only if no filter is applied
                // and the dialog's Result is true.
                dialog.Show(_catalogView, viewModel, async data =>
                {
                    if (!ViewModel.FilterApplied && _catalogView.Result)
                    {
                        SaveTreeState(ViewModel.DisplayHierarchy);
                        await ViewModel.UpdateFilter(_catalogView.GetFilterCollection());
                        Dispatcher.BeginInvoke(() =>
                        {
                            LoadTreeState(ViewModel.DisplayHierarchy);
                            if (_catalogView.GetFilterCollection().Any(a => !a.Selected))
                            {
                                txtFilterWarning.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                txtFilterWarning.Visibility = Visibility.Hidden;
                            }

                            _selectAllInnerSelection = true;
                            selectAllCheckEdit.EditValue = treeListView.Nodes.Any() 
                                                           && treeListView.Nodes.All(a => a.IsChecked != null && a.IsChecked.Value);
                            _selectAllInnerSelection = false;
                        }, DispatcherPriority.ApplicationIdle);
                    }
                    // Cleared on every close, so the next call opens a new dialog.
                    _filterOpen = false;
                });
            }
        }

        #endregion
    }
}
