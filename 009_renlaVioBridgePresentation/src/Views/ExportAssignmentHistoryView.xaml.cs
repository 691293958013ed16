/*
 * Drives a modal DevExpress window that shows assignment history as a checkable tree, switches it
 * between takeoff-object-first and resource-first layouts, filters it through a catalog filter
 * dialog, and maps takeoff variables onto resource and item variables by dragging grid cells. The
 * constructor restores window, panel and column sizes from user settings, and the Closing handler
 * writes them back. Data work goes through the ExportAssignmentHistoryViewModel held in
 * DataContext. Each reload saves the tree state of the current hierarchy, awaits the view model,
 * then restores that state at ApplicationIdle so the tree has rebuilt first. Two boolean guards
 * keep the select-all box and the node check handlers from re-triggering each other.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows.Data;
using System.Windows.Media;
using CommonServiceLocator;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Presentation.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using renlaVio.Bridge.UILib;
using renlaVio.Bridge.Application.Services;
using System.ComponentModel;
using DevExpress.Xpf.Bars;
using System.Windows.Controls;
using renlaVio.Bridge.Core.Model;
using DevExpress.Xpf.Editors;
using System.Linq;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Application.Views;
using DevExpress.Data;
using System.Text;
using System.Windows.Input;
using System.IO;
using System.Windows.Markup;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid.DragDrop;
using DevExpress.Xpf.Core.Native;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Common.Properties;
using CommonResources = renlaVio.Bridge.Common.Properties.Resources;

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Window for reviewing, mapping and exporting the assignment history.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IExportAssignmentHistoryView))]
    public partial class ExportAssignmentHistoryView : DXWindow, IExportAssignmentHistoryView, IDragDropView
    {
        /// <summary>
        /// Set to true while code writes selectAllCheckEdit.EditValue, so
        /// selectAllCheckEdit_EditValueChanged returns early instead of checking or unchecking
        /// every node in response to a recomputed value.
        /// </summary>
        private bool _selectAllInnerSelection;
        private readonly ITakeoffEngineFactory _takeoffEngineFactory;
        /// <summary>
        /// Set to true while select-all checks or unchecks every node, so
        /// treeListView_NodeCheckStateChanged does not recompute the select-all box once for each
        /// node that changes.
        /// </summary>
        private bool _disableCheckBoxMonitor;
        /// <summary>
        /// Holds separate saved tree states for the two display hierarchies, both wrapping the same
        /// treeListView; SaveTreeState and LoadTreeState pick one by hierarchy, so switching back
        /// restores that layout's expansion.
        /// </summary>
        private TreeListViewState _tkoFirst;
        private TreeListViewState _resourceFirst;
        private readonly IBridgeSettings _bridgeSettings;
        /// <summary>
        /// True while the catalog filter dialog is shown; DisplayFilter treats a second request as
        /// a close, and OnCatalogFilterClosed resets it.
        /// </summary>
        private bool _filterOpen = false;
        /// <summary>
        /// Filter dialog view from the latest DisplayFilter call; the update and close callbacks
        /// read its filter collection and Result from here.
        /// </summary>
        private ICatalogFilterView _catalogView;
        /// <summary>
        /// Written by GetCurrentFocussedNode: the focused node's root index in row-handle order and
        /// its index among that root's children, where -1 means the focused node was not a level-1
        /// child. SetFocusOnAdjacentNode reads them.
        /// </summary>
        private int _childRowId, _parentRowId;
        private string _parentRowKey;
        /// <summary>
        /// Takeoff variable taken from the cell where a drag started; OnResourceDrop reads it to
        /// build the mapping, and null means there is nothing to drop.
        /// </summary>
        private HistoryTkoVariable _sourceCellValue = null;
        /// <summary>
        /// Stays false until ViewModel.InitAsync finishes, so the edit-value-changing handlers
        /// ignore changes made while the window is first filled.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// Keeps OnResourceDragOver from starting a second monitoring timer while one is already
        /// running for the current drag.
        /// </summary>
        private bool _gridDropMonitorTimerEnabled;
        /// <summary>
        /// Restores the saved layout, wires the closing logic and attaches drag-drop managers to
        /// both mapping grids; the XAML controls exist only after InitializeComponent.
        /// </summary>
        public ExportAssignmentHistoryView()
        {
            InitializeComponent();

            // Settings are resolved first because every restore step below reads them.
            _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();

            txtFilterWarning.Visibility = Visibility.Hidden;

            //Variables to keep the last saved window size and location
            double dValue;
            // Top is read before the check, but the whole restore block runs only when a saved
            // height exists, so on first use every size, column and panel width keeps its XAML
            // default.
            string resString = _bridgeSettings.User.Get("ExportAssignmentHistoryTop");
            double? currentPosX = null;
            double? currentPosY = null;
            double? currentWidth = null;
            double? currentHeight = null;
            if (!string.IsNullOrEmpty(_bridgeSettings.User.Get("ExportAssignmentHistoryHeight")))
            {
                //Load the last saved window top position
                if (!string.IsNullOrEmpty(resString) && double.TryParse(resString, out dValue))
                {
                    // Positions must be zero or more and sizes non-zero to be kept. A saved Top of
                    // "-8" leaves currentPosY null, which later makes the window open centered.
                    if (dValue >= 0)
                        currentPosY = dValue;
                }

                //Load the last saved window left position
                resString = _bridgeSettings.User.Get("ExportAssignmentHistoryLeft");
                if (!string.IsNullOrEmpty(resString) && double.TryParse(resString, out dValue))
                {
                    if (dValue >= 0)
                        currentPosX = dValue;
                }

                //Load the last saved window height
                resString = _bridgeSettings.User.Get("ExportAssignmentHistoryHeight");
                if (!string.IsNullOrEmpty(resString) && double.TryParse(resString, out dValue))
                {
                    if (dValue != 0)
                        currentHeight = dValue;
                }

                //Load the last saved window width
                resString = _bridgeSettings.User.Get("ExportAssignmentHistoryWidth");
                if (!string.IsNullOrEmpty(resString) && double.TryParse(resString, out dValue))
                {
                    if (dValue != 0)
                        currentWidth = dValue;
                }

                // A failed double.TryParse sets its out value to 0, so an unparsable entry here
                // has the same effect as a missing one. Both values must be non-zero before the
                // auto-hide size is applied.
                double pipHeight = 0;
                double pipWidth = 0;
                resString = _bridgeSettings.User.Get("ExportAssignmentHistoryPanelAutoHideSizeHeight");
                if (!string.IsNullOrEmpty(resString))
                    double.TryParse(resString, out pipHeight);

                resString = _bridgeSettings.User.Get("ExportAssignmentHistoryPanelAutoHideSizeWidth");
                if (!string.IsNullOrEmpty(resString))
                    double.TryParse(resString, out pipWidth);

                if (pipHeight != 0 && pipWidth != 0)
                {
                    pnlAutoHideGroupDetails.AutoHideSize = new Size(pipWidth, pipHeight);

                }

                // One variable is reused for every column and panel width; each stored value is
                // applied only when it parses to a non-zero number, otherwise the XAML width
                // stays.
                double columnWidth = 0;
                resString = _bridgeSettings.User.Get("ResourceVariableMappingEstimatingColumnWidth");
                if (!string.IsNullOrEmpty(resString) && double.TryParse(resString, out columnWidth))
                {
                    if (columnWidth != 0)
                        gvDetails.Columns[0].Width = columnWidth;
                }

                resString = _bridgeSettings.User.Get("ResourceVariableMappingTakeoffColumnWidth");
                if (!string.IsNullOrEmpty(resString) && double.TryParse(resString, out columnWidth))
                {
                    if (columnWidth != 0)
                        gvDetails.Columns[1].Width = columnWidth;
                }

                resString = _bridgeSettings.User.Get("ItemVariableMappingEstimatingColumnWidth");
                if (!string.IsNullOrEmpty(resString) && double.TryParse(resString, out columnWidth))
                {
                    if (columnWidth != 0)
                        gvItemDetails.Columns[0].Width = columnWidth;
                }

                resString = _bridgeSettings.User.Get("ItemVariableMappingTakeoffColumnWidth");
                if (!string.IsNullOrEmpty(resString) && double.TryParse(resString, out columnWidth))
                {
                    if (columnWidth != 0)
                        gvItemDetails.Columns[1].Width = columnWidth;
                }

                // When this key is missing, pnlMappingDetails.Width stays NaN, which
                // pnlDetails_Loaded detects to split the available width itself.
                resString = _bridgeSettings.User.Get("MappingDetailsPanelWidth");
                if (!string.IsNullOrEmpty(resString) && double.TryParse(resString, out columnWidth))
                {
                    if (columnWidth != 0)
                        pnlMappingDetails.Width = columnWidth;
                }
            }


            //Only set window size if previously set, otherwise use default
            if (currentPosX != null && currentPosY != null && currentHeight != null && currentWidth != null && Utility.IsOnScreen(currentPosX.Value, currentPosY.Value, currentWidth.Value, currentHeight.Value))
            {
                // Reached only when all four values were loaded and Utility.IsOnScreen accepts
                // that rectangle, so a window saved on a screen that is no longer reachable opens
                // centered.
                Top = (double)currentPosY;
                Left = (double)currentPosX;
                Height = (double)currentHeight;
                Width = (double)currentWidth;
            }
            else
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

            //Set the window to be owned by the application's main window
            Owner = System.Windows.Application.Current.MainWindow;

            // Used in treeListControl_Drop to turn dropped data into takeoff objects.
            _takeoffEngineFactory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;

            // Both states wrap the same tree; only the one matching the current hierarchy is saved
            // or loaded at any time.
            _tkoFirst = new TreeListViewState(treeListView, true);
            _resourceFirst = new TreeListViewState(treeListView, true);

            // Closing is cancelled while an export is running or when CheckForPendingChanges
            // returns false. Only a close that goes ahead clears HistoricalAssignmentCollection,
            // but the layout below is saved even when the close is cancelled.
            Closing += (sender, args) =>
            {
                var viewModel = DataContext as ExportAssignmentHistoryViewModel;
                args.Cancel = viewModel.ExportInProgress;
                // The || short-circuits, so during an export CheckForPendingChanges is not called
                // and the user gets no pending-changes prompt.
                var cancel = args.Cancel || !ViewModel.CheckForPendingChanges();
                args.Cancel = cancel;
                if (!args.Cancel)
                {
                    viewModel.HistoricalAssignmentCollection = null;
                }
                //Save the screen layout for the next use (location, width and height)
                _bridgeSettings.User.Save("ExportAssignmentHistoryTop", Top.ToString());
                _bridgeSettings.User.Save("ExportAssignmentHistoryLeft", Left.ToString());
                _bridgeSettings.User.Save("ExportAssignmentHistoryHeight", Height.ToString());
                _bridgeSettings.User.Save("ExportAssignmentHistoryWidth", Width.ToString());
                // The actual size of pnlDetails is stored under the auto-hide keys and later
                // applied to pnlAutoHideGroupDetails.AutoHideSize.
                _bridgeSettings.User.Save("ExportAssignmentHistoryPanelAutoHideSizeWidth", pnlDetails.ActualWidth.ToString());
                _bridgeSettings.User.Save("ExportAssignmentHistoryPanelAutoHideSizeHeight", pnlDetails.ActualHeight.ToString());

                _bridgeSettings.User.Save("ResourceVariableMappingEstimatingColumnWidth", gvDetails.Columns[0].ActualWidth.ToString().ToString());
                _bridgeSettings.User.Save("ResourceVariableMappingTakeoffColumnWidth", gvDetails.Columns[1].ActualWidth.ToString().ToString());
                _bridgeSettings.User.Save("ItemVariableMappingEstimatingColumnWidth", gvItemDetails.Columns[0].ActualWidth.ToString().ToString());
                _bridgeSettings.User.Save("ItemVariableMappingTakeoffColumnWidth", gvItemDetails.Columns[1].ActualWidth.ToString().ToString());
                _bridgeSettings.User.Save("MappingDetailsPanelWidth", pnlMappingDetails.ActualWidth.ToString().ToString());
                _bridgeSettings.User.Save("TakeoffDetailsPanelWidth", pnlTakeoffDetails.ActualWidth.ToString().ToString());

                // The last chosen catalog id is kept in user settings for the next time the
                // history screen opens.
                if (ViewModel.SelectedAssignmentHistoryCatalog != null)
                    ServiceLocatorHelper.Instance.BridgeSettings.User.LastUsedAssignmentHistoryCatalogIdInHistoryScreen = ViewModel.SelectedAssignmentHistoryCatalog.Id;

                //If owner minimized while the dialog is open, deactivate the dialog caller after the dialog has been dismissed.
                if (Owner != null)
                    Owner.Activate();

            };

            // Each mapping grid gets a DragDropManagerFactory as its drop-target factory and its
            // own DragDropManager, built with this window as its IDragDropView.
            DragManager.SetDropTargetFactory(gvDetails, new DragDropManagerFactory());// Factory for Resource Screen drop target behaviour.
            var tkoVariableDragDropManager = new DragDropManager(this);
            tkoVariableDragDropManager.Attach(gvDetails);
            DragDropManagerBase.SetDragDropManager(gvDetails, tkoVariableDragDropManager);

            DragManager.SetDropTargetFactory(gvItemDetails, new DragDropManagerFactory());// Factory for Resource Screen drop target behaviour.
            var itemVariableDragDropManager = new DragDropManager(this);
            itemVariableDragDropManager.Attach(gvItemDetails);
            DragDropManagerBase.SetDragDropManager(gvItemDetails, itemVariableDragDropManager);

        }
        /// <summary>
        /// Returns null when DataContext is not an ExportAssignmentHistoryViewModel.
        /// </summary>
        public ExportAssignmentHistoryViewModel ViewModel
        {
            get { return this.DataContext as ExportAssignmentHistoryViewModel; }
        }
        /// <summary>
        /// Opens the window modally and returns only after it closes.
        /// </summary>
        public void ShowDialogEx()
        {
            this.ShowDialog();
        }
        /// <summary>
        /// The split is computed only when no saved width was restored and the container has been
        /// laid out.
        /// </summary>
        private void pnlDetails_Loaded(object sender, RoutedEventArgs e)
        {
            //adjust the screen allocation for name and takeoff. This condition will be true only first time settings do not exists.
            if (pnlMappingDetails.Width.Equals(double.NaN) && pnlMappingMain.ActualWidth!= 0)
            {
                // With an explicit takeoff panel width the mapping panel gets the rest, otherwise
                // half. Example: main 800 and takeoff 300 gives 500; with no takeoff width, 800
                // gives 400.
                if (!pnlTakeoffDetails.Width.Equals(double.NaN))
                    pnlMappingDetails.Width = pnlMappingMain.ActualWidth - pnlTakeoffDetails.ActualWidth;
                else
                    pnlMappingDetails.Width = pnlMappingMain.ActualWidth / 2;
            }
            AdjustGridSize();

        }
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            AdjustGridSize();
        }
        /// <summary>
        /// Caps both detail panels at pnlDetails height minus 150, and does nothing while that
        /// would be zero or less. Example: 600 gives MaxHeight 450; 120 leaves the caps unchanged.
        /// </summary>
        private void AdjustGridSize()
        {
            if (pnlDetails.ActualHeight <= 0 || pnlDetails.ActualHeight - 150 <= 0)
                return;
            gvTkoDetails.MinWidth = 100;
            pnlVariableDetails.MaxHeight = pnlDetails.ActualHeight - 150;//150 is to compensate for fixed header height and margin
            pnlTkoDetails.MaxHeight = pnlDetails.ActualHeight - 150;//150 is to compensate for fixed header height and margin
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The close button event, close the current view
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // OnClose runs first; Close still raises Closing, which can cancel while an export
            // runs or changes are pending.
            ViewModel.OnClose();
            Close();
        }

        /// <summary>
        /// Execute reports its outcome through the callback, and the window closes only when the
        /// result is true.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.Execute(result =>
                {
                    if (result)
                    {
                        ViewModel.OnClose();
                        Close();
                    }
                });
            }
        }
        private void pnlRoot_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
        }

        private void pnlVariableDetails_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            {
                // Wheel-up gives a positive Delta, 120 per notch, so subtracting it moves the
                // offset up by 120. Marking the event handled keeps the inner grid from using the
                // wheel itself.
                pnlVariableDetailsScrollbar.ScrollToVerticalOffset(pnlVariableDetailsScrollbar.VerticalOffset - (e.Delta));
                e.Handled = true;
            }

        }
        /// <summary>
        /// Same wheel handling as the variable panel, applied to the takeoff scroll viewer.
        /// </summary>
        private void pnlTkoDetails_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            {
                pnlTkoScrollbar.ScrollToVerticalOffset(pnlTkoScrollbar.VerticalOffset - (e.Delta));
                e.Handled = true;
            }
        }
        /// <summary>
        /// Menu items are told apart by their content text compared with resource strings. The two
        /// hierarchy items reload the tree; expand-all and collapse-all act on it directly. Every
        /// branch then clears focus, the takeoff columns and the selected history.
        /// </summary>
        private async void displayHierarchyBarCheckItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (ViewModel != null)
            {
                if (e.Item.Content.ToString() == CommonResources.TakeoffObjectFirstComboboxItem)
                {
                    // State is saved under the hierarchy still shown, before the view model
                    // switches, so it can be restored when the user comes back to it.
                    SaveTreeState(ViewModel.DisplayHierarchy);
                    ViewModel.IsBusy = true;
                    ViewModel.StatusText = "Loading records...";
                    await ViewModel.SetDisplayHierarchy(ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst);
                    ViewModel.IsBusy = false;
                    // Deferred to ApplicationIdle so the tree has built its new nodes before the
                    // saved expansion state is applied.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        LoadTreeState(ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst);
                    }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
                else
                    if (e.Item.Content.ToString() == CommonResources.ResourceFirstComboboxItem)
                {
                    SaveTreeState(ViewModel.DisplayHierarchy);
                    ViewModel.IsBusy = true;
                    ViewModel.StatusText = "Loading records...";
                    await ViewModel.SetDisplayHierarchy(ResourcrenlaVioDisplayHierarchy.ResourceFirst);
                    ViewModel.IsBusy = false;
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        LoadTreeState(ResourcrenlaVioDisplayHierarchy.ResourceFirst);
                    }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);

                }
                else
                    if (e.Item.Content.ToString() == CommonResources.ExpandAllLabel)
                    treeListView.ExpandAllNodes();
                else if (e.Item.Content.ToString() == CommonResources.CollapseAllLabel)
                    treeListView.CollapseAllNodes();
                // This reset runs right after the awaited reload, before the deferred
                // LoadTreeState; for expand and collapse it runs immediately.
                FocusedNode = null;
                ViewModel.ClearTkoColumnInfo();
                gvTkoDetails.ItemsSource = null;
                ViewModel.SelectedAssignmentHistory = null;
            }
        }

        private void selectAllCheckEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (_selectAllInnerSelection)
                return;

            // The monitor flag brackets the bulk change so each node's check event returns early
            // instead of recomputing the select-all box.
            var checkBox = sender as CheckEdit;
            _disableCheckBoxMonitor = true;
            if (checkBox.IsChecked.Value)
                this.treeListView.CheckAllNodes();
            else
                this.treeListView.UncheckAllNodes();
            _disableCheckBoxMonitor = false;

        }
        /// <summary>
        /// Unchecking any node clears the select-all box. Checking sets it only when the tree has
        /// nodes and every one in treeListView.Nodes is checked; an indeterminate null counts as
        /// unchecked. Example: 3 nodes with 2 checked gives false.
        /// </summary>
        private void treeListView_NodeCheckStateChanged(object sender, TreeListNodeEventArgs e)
        {
            if (_disableCheckBoxMonitor)
                return;
            _selectAllInnerSelection = true;
            if (!e.Node.IsChecked.GetValueOrDefault(false))
                this.selectAllCheckEdit.EditValue = false;
            else
                this.selectAllCheckEdit.EditValue = this.treeListView.Nodes.Any() &&
                    this.treeListView.Nodes.All(a => a.IsChecked.HasValue && a.IsChecked.Value);
            _selectAllInnerSelection = false;
        }

        /// <summary>
        /// Any hierarchy other than TakeoffObjectFirst is stored in _resourceFirst.
        /// </summary>
        public void SaveTreeState(ResourcrenlaVioDisplayHierarchy displayHierarchy)
        {
            if (displayHierarchy == ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                _tkoFirst.SaveState();
            else
                _resourceFirst.SaveState();
        }

        public void LoadTreeState(ResourcrenlaVioDisplayHierarchy displayHierarchy)
        {
            if (displayHierarchy == ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                _tkoFirst.LoadState();
            else
                _resourceFirst.LoadState();
        }

        /// <summary>
        /// Flips between the two hierarchies. Unlike the menu handler, it sets DisplayHierarchy
        /// before loading and clears focus and takeoff details inside the deferred action, after
        /// the tree state is restored.
        /// </summary>
        private async void buttonResourceType_ItemClick(object sender, ItemClickEventArgs e)
        {
            var viewModel = this.DataContext as ExportAssignmentHistoryViewModel;
            ResourcrenlaVioDisplayHierarchy newHierarchy = viewModel.DisplayHierarchy;
            if (newHierarchy == ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                newHierarchy = ResourcrenlaVioDisplayHierarchy.ResourceFirst;
            else
                newHierarchy = ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst;
            // The state is saved under the old hierarchy, read before DisplayHierarchy is changed.
            SaveTreeState(viewModel.DisplayHierarchy);
            ViewModel.IsBusy = true;
            ViewModel.StatusText = "Loading records...";
            viewModel.DisplayHierarchy = newHierarchy;
            await viewModel.SetDisplayHierarchy(newHierarchy);
            ViewModel.IsBusy = false;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                LoadTreeState(newHierarchy);
                FocusedNode = null;
                ViewModel.ClearTkoColumnInfo();
                gvTkoDetails.ItemsSource = null;
                ViewModel.SelectedAssignmentHistory = null;
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// A drop is refused with a warning when the mapping is locked. Otherwise the row under the
        /// drop point is the target; if CopyAssignmentHistory succeeds, the matching tree rows are
        /// selected and the select-all box is recomputed.
        /// </summary>
        private void treeListControl_Drop(object sender, System.Windows.DragEventArgs e)
        {
            if (!ViewModel.CanModifyAssignmentHistoryMapping())
            {
                this.ViewModel.MessageService.ShowWarning("The assignment history is locked. You are not allowed to update the mapping.");
                return;
            }

            Point location = e.GetPosition(treeListControl);
            DependencyObject obj = treeListControl.InputHitTest(location) as DependencyObject;

            if (obj != null)
            {
                var row = LayoutHelper.FindParentObject<RowControl>(obj);
                if (row != null)
                {
                    // A RowControl's DataContext is TreeListRowData, and its Row is the bound
                    // AssignmentHistory item.
                    var assignmentHistory = (row.DataContext as TreeListRowData).Row as AssignmentHistory;
                    if (ViewModel.CopyAssignmentHistory(e.Data, assignmentHistory))
                    {
                        foreach (var takeoffObject in _takeoffEngineFactory.LoadFromDrop(e.Data))
                        {
                            // Each dropped takeoff object selects the node whose Desc equals its
                            // TkoTypeId, so after the loop only the last object's match is
                            // selected; FirstOrDefault gives null when none matches.
                            var reportRow = treeListControl.View.Nodes.Select(item => item.Content as AssignmentHistory)
                                .ToList().FirstOrDefault(item => item.Desc == takeoffObject.TkoTypeId);
                            treeListControl.SelectedItem = reportRow;
                        }
                        // Update the screen with the changes.
                        _selectAllInnerSelection = true;
                        // The guard stops the select-all handler from checking or unchecking every
                        // node when this value is written.
                        selectAllCheckEdit.EditValue = this.treeListView.Nodes.Any() &&
                                this.treeListView.Nodes.All(a => a.IsChecked.HasValue && a.IsChecked.Value);
                        _selectAllInnerSelection = false;

                    }
                }
            }
        }

        /// <summary>
        /// Over a real (non-dummy) history row, a drag whose allowed effects are exactly Copy shows
        /// no-drop, so such drops are accepted only on dummy nodes or outside rows.
        /// </summary>
        private void treeListControl_DragOver(object sender, DragEventArgs e)
        {
            Point location = e.GetPosition(treeListControl);
            DependencyObject obj = treeListControl.InputHitTest(location) as DependencyObject;

            if (obj != null)
            {
                var row = LayoutHelper.FindParentObject<RowControl>(obj);
                if (row != null)
                {
                    var node = (row.DataContext as TreeListRowData).Row;
                    if (!(node as AssignmentHistory).IsDummyNode && e.AllowedEffects == DragDropEffects.Copy)
                        e.Effects = DragDropEffects.None;
                }
            }
        }
        /// <summary>
        /// Gives focus to the window and then to the tree when a drag enters it.
        /// </summary>
        private void treeListControl_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            Focus();
            treeListControl.Focus();
        }
        /// <summary>
        /// InitAsync is deferred to ApplicationIdle so the window renders first; _loaded becomes
        /// true only after it completes, which enables the edit-value-changing handlers.
        /// </summary>
        private void TreeListControl_OnLoaded(object sender, RoutedEventArgs e)
        {
            _loaded = false;
            System.Windows.Application.Current.Dispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(async () =>
                {
                    await ViewModel.InitAsync(null);
                    _loaded = true;
                }));
        }

        /// <summary>
        /// Dispatcher.Invoke runs synchronously on the UI thread, so callers on worker threads wait
        /// until the bar is updated.
        /// </summary>
        public void SetProgressManagerValue(double value)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                this.progressBar.Value = value;
            }));
        }

        /// <summary>
        /// The marquee style gives an indeterminate bar; null returns to the normal style.
        /// </summary>
        public void UpdateProgressManagerType(bool isInderminateProgress)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                if (isInderminateProgress)
                    this.progressBar.StyleSettings = new ProgressBarMarqueeStyleSettings();
                else
                    this.progressBar.StyleSettings = null;
            }));
        }

        /// <summary>
        /// Resets the value before setting the new maximum and switches to determinate style. The
        /// nested call runs inline, since Invoke on the dispatcher's own thread runs directly.
        /// </summary>
        public void SetProgressManagerMaximum(double value)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                this.progressBar.Value = 0;
                this.progressBar.Maximum = value;
                UpdateProgressManagerType(false);
            }));
        }

        public TreeListNode FocusedNode
        {
            get { return this.treeListView.FocusedNode; }
            set { this.treeListView.FocusedNode = value; }
        }

        /// <summary>
        /// Returns the focused row handle, or -1 when nothing is focused or an exception is
        /// swallowed. It also records positions for SetFocusOnAdjacentNode. Example: focus on the
        /// second child of the third root gives _parentRowId 2 and _childRowId 1.
        /// </summary>
        public int GetCurrentFocussedNode()
        {
            try
            {
                if (FocusedNode != null)
                {
                    var indexRowHandle = FocusedNode.RowHandle;
                    // A level-1 node is found through its parent's handle; any other node is
                    // looked up by its own handle among the roots.
                    var parentRowHandle = FocusedNode.Level == 1 ? FocusedNode.ParentNode.RowHandle : FocusedNode.RowHandle;
                    _parentRowId = 0;
                    _parentRowKey = string.Empty;
                    _childRowId = -1;
                    // Positions are counted in row-handle order among level-0 nodes, and the
                    // defaults 0 and -1 stay when no root matches.
                    var parentTreeListNodeParent = this.treeListView.Nodes.Where(a => a.Level == 0).OrderBy(a => a.RowHandle).ToList();
                    for (int i = 0; i < parentTreeListNodeParent.Count; i++)
                    {
                        if (parentTreeListNodeParent[i].RowHandle == parentRowHandle)
                        {
                            _parentRowId = i;
                            var treeListNode = parentTreeListNodeParent[i];
                            if (FocusedNode.Level == 1)
                            {
                                for (i = 0; i < treeListNode.Nodes.Count; i++)
                                {
                                    if (treeListNode.Nodes[i].RowHandle == indexRowHandle)
                                    {
                                        _childRowId = i;
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
                if (FocusedNode != null)
                    return FocusedNode.RowHandle;

            }
            catch
            {
            }
            return -1;
        }

        /// <summary>
        /// Runs at ApplicationIdle after the tree has reloaded. It clears focus, then, when a child
        /// position was recorded and _parentRowId is within the roots that have children, expands
        /// that root completely. Example: _parentRowId 1 and _childRowId 0 expand the second such
        /// root; -1 expands nothing.
        /// </summary>
        public void SetFocusOnAdjacentNode(int rowHandle)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    if (!this.treeListView.Nodes.Any())
                        return;
                    FocusedNode = null;
                    var parentTreeListNode = this.treeListView.Nodes.Where(a => a.Level == 0 && a.HasChildren).OrderBy(a => a.RowHandle).ToList();
                    if (_parentRowId < parentTreeListNode.Count)
                    {
                        for (int i = 0; i < parentTreeListNode.Count; i++)
                        {
                            if (i >= _parentRowId)
                            {
                                var treeListNode = parentTreeListNode[i];
                                if (_childRowId == -1)
                                    break;
                                treeListNode.ExpandAll();
                                break;
                            }
                        }
                    }
                }
                catch
                {
                }

            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle
);
        }

        /// <summary>
        /// Ignored while the view model is busy. When a filter is applied, the click removes it;
        /// otherwise it reapplies the current selection, or opens the dialog when every entry is
        /// selected. All returns true for an empty collection, so an empty filter also opens the
        /// dialog.
        /// </summary>
        private async void FilterHistory_OnItemClick(object sender, ItemClickEventArgs e)
        {
            if (!ViewModel.IsBusy)
            {
                if (ViewModel.FilterApplied)
                {
                    ViewModel.FilterApplied = false;
                    SaveTreeState(ViewModel.DisplayHierarchy);
                    await ViewModel.UpdateFilter(null);
                    Dispatcher.BeginInvoke(new Action(RestoreTreeStateWithoutFilter)
                         , System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
                else
                {
                    ViewModel.FilterApplied = false;
                    var filter = ViewModel.GetCurrentFilterCollection();
                    if (filter.All(a => a.Selected))
                        DisplayFilter();
                    else
                    {
                        SaveTreeState(ViewModel.DisplayHierarchy);
                        await ViewModel.UpdateFilter(filter);
                        Dispatcher.BeginInvoke(new Action(RestoreTreeStateWithFilter)
                         , System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    }
                }
            }
        }
        /// <summary>
        /// The built-in popup is cancelled and the catalog filter dialog is shown in its place.
        /// </summary>
        private void FilterPopup_OnOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            DisplayFilter();
        }

        /// <summary>
        /// Works as a toggle: a second call closes the open dialog. A new CatalogFilterViewModel is
        /// loaded from the current filter each time, gets a live-update callback, and is shown with
        /// a close callback; _filterOpen is set before Show.
        /// </summary>
        private void DisplayFilter()
        {
            if (_filterOpen)
            {
                _catalogView.Close();
                _filterOpen = false;
                return;
            }
            var dialogService = ServiceLocator.Current.GetInstance<IModalDialogService>();
            var catalogFilter = ServiceLocator.Current.GetInstance<CatalogFilterViewModel>();

            catalogFilter.Load(ViewModel.GetCurrentFilterCollection());
            _catalogView = catalogFilter.View as ICatalogFilterView;
            _catalogView.OnFilterUpdated(new Action(OnCatalogFilterUpdated));

            _filterOpen = true;

            dialogService.Show(_catalogView,
                catalogFilter,
                new Action<CatalogFilterViewModel>(OnCatalogFilterClosed));
        }
        private void TreeListView_OnNodeCheckStateChanged(object sender, TreeListNodeEventArgs e)
        {
        }

        /// <summary>
        /// The menu is rebuilt on every opening; only level-1 rows get the view-details link, so
        /// anywhere else it opens empty.
        /// </summary>
        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var position = Mouse.GetPosition(treeListView);
            var clickedObject = treeListView.InputHitTest(position);
            var hitInfo = treeListView.CalcHitInfo(clickedObject as DependencyObject);

            var menu = sender as PopupMenu;
            menu.ItemLinks.Clear();

            if (hitInfo != null && hitInfo.InRow)
            {
                var row = this.treeListView.GetNodeByRowHandle(hitInfo.RowHandle);
                if (row != null)
                {
                    if (row.Level == 1)
                    {
                        menu.ItemLinks.Add(new BarButtonItemLink()
                        {
                            BarItemName = "viewDetails"
                        });
                    }
                }
            }
        }

        private void treeListView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {

        }

        /// <summary>
        /// A closed dock panel must be restored before it can be activated.
        /// </summary>
        private void viewDetails_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.pnlDetails.IsClosed)
                Manager.DockController.Restore(pnlDetails);
            this.Manager.DockController.Activate(pnlDetails);
        }

        /// <summary>
        /// int.MinValue is the grid's invalid row handle, so after new data arrives no row stays
        /// selected or focused.
        /// </summary>
        private void gvDetails_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            var grid = sender as GridControl;
            if (grid != null)
            {
                grid.SelectedItems.Clear();
                grid.View.FocusedRowHandle = int.MinValue;

            }
        }

        private void gvSystemDetails_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            var grid = sender as GridControl;
            if (grid != null)
            {
                grid.SelectedItems.Clear();
                grid.View.FocusedRowHandle = int.MinValue;

            }
        }

        /// <summary>
        /// Finds the cell under the drag start and uses its visible column index as the key into
        /// TkoColumnNameCollection. That holds while columns keep the order LoadTkoColumnView added
        /// them in. The drag is refused when the cell has no variable or its name is empty.
        /// </summary>
        private void tkoVariableDragDropManager_StartDrag(object sender, DevExpress.Xpf.Grid.DragDrop.GridStartDragEventArgs e)
        {
            // Cleared first so a refused drag cannot leave an earlier cell's value for
            // OnResourceDrop.
            _sourceCellValue = null;
            TableViewHitInfo hitInfo = e.HitInfo;
            if (hitInfo == null || hitInfo.Column == null) return;

            FrameworkElement fe = gvTkoDetailsView.GetCellElementByRowHandleAndColumn(hitInfo.RowHandle, hitInfo.Column);
            if (fe == null || fe.DataContext == null) return;
            var row = ((GridCellData)fe.DataContext).RowData?.Row as BindableDynamicDictionary;
            var columnIndex = hitInfo.Column.VisibleIndex;
            var colInfo = ViewModel.TkoColumnNameCollection[columnIndex];
            _sourceCellValue = row[colInfo.ColumnName] as HistoryTkoVariable;
            if (_sourceCellValue != null)
            {
                // The variable's display name is also written into the row dictionary under
                // "VariableDisplayName".
                row["VariableDisplayName"] = _sourceCellValue.VariableDisplayName;
                if (string.IsNullOrEmpty(_sourceCellValue?.VariableName.ToString()))
                    e.CanDrag = false;
            }
            else
                e.CanDrag = false;
        }

        /// <summary>
        /// The first drag-over inside the window starts a 5 ms WinForms timer that stops once the
        /// left button is released. While it runs it auto-scrolls the variable panel by 0.5 per
        /// tick: up when Y is below 218, down when Y is above ActualHeight minus 138. Example: in
        /// an 800-high window, Y 100 scrolls up and Y 700 scrolls down.
        /// </summary>
        public void OnResourceDragOver(object objSourceManager, UIElement source, Point pt)
        {
            if (!(objSourceManager is DragDropManagerBase))
                return;

            //Start a timer to monitor if the left button is still pressed, as the target window doesn't always get the drag complete/leave event.
            //As DevExpress has to keep the drag active, to handle movement of mouse out side of the parent window.
            System.Windows.Point position = Mouse.GetPosition(this);
            var clickedObject = this.InputHitTest(position);
            if (clickedObject is DependencyObject)
            {
                if (_gridDropMonitorTimerEnabled)
                    return;
                _gridDropMonitorTimerEnabled = true;
                var dropMonitorTimer = new System.Windows.Forms.Timer();
                dropMonitorTimer.Interval = 5;
                dropMonitorTimer.Tick += (a, b) =>
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        // After the timer is stopped this tick still finishes, so one last scroll
                        // step can happen.
                        if (Mouse.LeftButton != MouseButtonState.Pressed)
                        {
                            dropMonitorTimer.Stop();
                            _gridDropMonitorTimerEnabled = false;
                        }
                        position = Mouse.GetPosition(this);

                        var border = 18;
                        double actualY = position.Y;
                        double scrollChange = 0.5;
                        if (actualY - 200 < border)
                        {// maximum scroll area
                            pnlVariableDetailsScrollbar.ScrollToVerticalOffset(pnlVariableDetailsScrollbar.VerticalOffset - (scrollChange));
                        }
                        else if (actualY + 120 > ActualHeight - border)
                        {//minimum scroll area
                            pnlVariableDetailsScrollbar.ScrollToVerticalOffset(pnlVariableDetailsScrollbar.VerticalOffset + (scrollChange));
                        }
                    }));
                };
                dropMonitorTimer.Start();
            }
        }
        /// <summary>
        /// Searches depth-first, checking each child before descending into it, and returns the
        /// first descendant of the type, or null when none exists.
        /// </summary>
        public static childItem FindVisualChild<childItem>(DependencyObject obj)
where childItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                    return (childItem)child;
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }
        /// <summary>
        /// Uses the takeoff variable captured in StartDrag. The resource grid is hit-tested first;
        /// the item grid is tried only when that hit test returns nothing. A mapping is written
        /// only over a row with data and only when the history can be modified; otherwise a warning
        /// is shown.
        /// </summary>
        public void OnResourceDrop(object objSourceManager, UIElement source, Point pt)
        {
            if (_sourceCellValue != null)
            {
                Point location = Mouse.GetPosition(gvDetails);
                DependencyObject obj = gvDetails.InputHitTest(location) as DependencyObject;
                if (obj != null)
                {
                    var row = LayoutHelper.FindParentObject<GridRow>(obj);
                    if (row != null && row.DataContext != null)
                    {
                        if (ViewModel.CanModifyAssignmentHistoryMapping())
                        {
                            var resourceRow = (row.DataContext as DevExpress.Xpf.Grid.RowData).Row as ResourceVariableAssignment;
                            // The mapping gets the variable name, its takeoff object type and
                            // whether it came from the primary measurement.
                            ViewModel.UpdateResourceVariableMapping(resourceRow, _sourceCellValue.VariableName.ToString(), _sourceCellValue.TakeoffObjectType, _sourceCellValue.IsPrimary);
                        }
                        else
                        {
                            this.ViewModel.MessageService.ShowWarning("The assignment history is locked. You are not allowed to update the mapping.");
                            return;
                        }
                    }
                }
                else //itemVariableAssignment
                {
                    // Reached only when the pointer is not over gvDetails; a point on gvDetails
                    // that misses a row does not fall through to the item grid.
                    location = Mouse.GetPosition(gvItemDetails);
                    obj = gvItemDetails.InputHitTest(location) as DependencyObject;
                    if (obj != null)
                    {
                        var row = LayoutHelper.FindParentObject<GridRow>(obj);
                        if (row != null && row.DataContext != null)
                        {
                            if (ViewModel.CanModifyAssignmentHistoryMapping())
                            {
                                var itemRow = (row.DataContext as DevExpress.Xpf.Grid.RowData).Row as ItemVariableAssignment;
                                ViewModel.UpdateItemVariableMapping(itemRow, _sourceCellValue.VariableName.ToString(), _sourceCellValue.TakeoffObjectType, _sourceCellValue.IsPrimary);
                            }
                            else
                            {
                                this.ViewModel.MessageService.ShowWarning("The assignment history is locked. You are not allowed to update the mapping.");
                                return;
                            }
                        }
                    }
                }
            }
        }
        public void OnResourceDragLeave()
        {
        }

        /// <summary>
        /// Returning false from CheckForPendingChanges vetoes the catalog change; Handled plus
        /// IsCancel keeps the old value selected.
        /// </summary>
        private void assignmentHistoryCatalog_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            if (!_loaded)
                return;

            if (!ViewModel.CheckForPendingChanges())
            {
                e.Handled = true;
                e.IsCancel = true;
            }
        }

        /// <summary>
        /// Adds "Delete Mapping" only when the focused cell's row has a source variable name; the
        /// lambda keeps that row for when the item is clicked.
        /// </summary>
        private void gvDetailsView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            FrameworkElement fe = gvDetailsView.GetCellElementByRowHandleAndColumn(gvDetailsView.FocusedRowHandle, gvDetailsView.FocusedColumn);
            if (fe == null || fe.DataContext == null) return;
            var rvAssignment = ((GridCellData)fe.DataContext).RowData?.Row as ResourceVariableAssignment;
            if (string.IsNullOrEmpty(rvAssignment?.FromVariableName))
                return;
            if (rvAssignment != null)
            {
                var menuItem = new BarButtonItem();
                menuItem.Name = "btnDeleteMapping";
                menuItem.Content = "Delete Mapping";
                menuItem.ItemClick += (s, args) =>
                {
                    ViewModel.DeleteResourceVariableMapping(rvAssignment);
                };
                e.Customizations.Add(menuItem);
            }
        }
        /// <summary>
        /// Same as the resource grid menu, but removes an item variable mapping.
        /// </summary>
        private void gvItemDetailsView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            FrameworkElement fe = gvItemDetailsView.GetCellElementByRowHandleAndColumn(gvItemDetailsView.FocusedRowHandle, gvItemDetailsView.FocusedColumn);
            if (fe == null || fe.DataContext == null) return;
            var itemAssignment = ((GridCellData)fe.DataContext).RowData?.Row as ItemVariableAssignment;
            if (string.IsNullOrEmpty(itemAssignment?.FromVariableName))
                return;
            if (itemAssignment != null)
            {
                var menuItem = new BarButtonItem();
                menuItem.Name = "btnDeleteMapping";
                menuItem.Content = "Delete Mapping";
                menuItem.ItemClick += (s, args) =>
                {
                    ViewModel.DeleteItemVariableMapping(itemAssignment);
                };
                e.Customizations.Add(menuItem);
            }
        }

        /// <summary>
        /// Checking the hide box passes false, meaning used measurements become hidden; unchecking
        /// passes true.
        /// </summary>
        private void ckHideUsedMeassurement_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.ToggleUsedMeasurementVisibility(false);
        }

        private void ckHideUsedMeassurement_Unchecked(object sender, RoutedEventArgs e)
        {
            ViewModel.ToggleUsedMeasurementVisibility(true);
        }

        /// <summary>
        /// The new value is a database char converted to an assignment history type. The change is
        /// skipped before loading finishes, for null values, or while history is loading, and it is
        /// cancelled when the view model rejects it.
        /// </summary>
        private void assignmentHistory_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            if (!_loaded)
                return;
            if (e.NewValue == null || ViewModel.AssignmentHistoryLoading)
                return;
            char newType = (char)e.NewValue;
            if (!ViewModel.UpdateAssignmentHistoryType(EnumHelper.GetAssignmentHistoryTypeFromDbChar(newType)))
            {
                e.Handled = true;
                e.IsCancel = true;
            }
        }
        private async void exportHistory_ItemClick(object sender, ItemClickEventArgs e)
        {
            await ViewModel.ExportHistory();
        }

        /// <summary>
        /// After a successful export-and-delete, the takeoff details grid and the selected history
        /// are cleared, as in the tree's other reset paths.
        /// </summary>
        private async void exportAndDeleteHistory_ItemClick(object sender, ItemClickEventArgs e)
        {
            var result = await ViewModel.ExportAndDeleteHistory();
            if (result)
            {
                ViewModel.ClearTkoColumnInfo();
                gvTkoDetails.ItemsSource = null;
                ViewModel.SelectedAssignmentHistory = null;
            }
        }
        /// <summary>
        /// Same reset as export-and-delete, but only after DeleteHistory reports success.
        /// </summary>
        private async void deleteHistory_ItemClick(object sender, ItemClickEventArgs e)
        {
            var result = await ViewModel.DeleteHistory();
            if (result)
            {
                ViewModel.ClearTkoColumnInfo();
                gvTkoDetails.ItemsSource = null;
                ViewModel.SelectedAssignmentHistory = null;
            }
        }

        /// <summary>
        /// Right expands the focused node. Left collapses it when expanded; when it is already
        /// collapsed, its parent collapses. Example: a collapsed child under an expanded root
        /// collapses the root. The event is not marked handled.
        /// </summary>
        private void treeListControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                // Keyboard arrow left key collapses the current node. Using the same way Right arrow expands the Node.
                // This code part makes it easier for the user to expand or collapse a node without any mouse click.
                var tListView = e.Source as TreeListView;
                if (tListView?.FocusedNode != null)
                {
                    if (e.Key == Key.Right)
                        tListView.FocusedNode.IsExpanded = true;
                    else
                    {//Collpase the parent also if there is no child nodes expanded.
                        if (!tListView.FocusedNode.IsExpanded && tListView.FocusedNode.ParentNode != null)
                            tListView.FocusedNode.ParentNode.IsExpanded = false;
                        else
                            tListView.FocusedNode.IsExpanded = false;
                    }
                }
            }
        }

        /// <summary>
        /// A click on a row cell always clears the takeoff details, then selects the history for
        /// level-1 rows and clears the selection for root rows or unresolved handles.
        /// </summary>
        private void treeListControl_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var position = Mouse.GetPosition(treeListView);
            var clickedObject = treeListView.InputHitTest(position);
            var hitInfo = treeListView.CalcHitInfo(clickedObject as DependencyObject);
            if (hitInfo != null && hitInfo.InRowCell)
            {
                var row = this.treeListView.GetNodeByRowHandle(hitInfo.RowHandle);
                if (row != null)
                {
                    ViewModel.ClearTkoColumnInfo();
                    gvTkoDetails.ItemsSource = null;
                    if (row.Level == 0)
                    {
                        ViewModel.SelectedAssignmentHistory = null;
                    }
                    else
                    {
                        ViewModel.SelectedAssignmentHistory = row.Content as AssignmentHistory;

                    }
                }
                else
                    ViewModel.SelectedAssignmentHistory = null;
            }
        }

        /// <summary>
        /// The refresh tooltip opens on click and is closed by the window's left-button-up handler.
        /// </summary>
        private void reloadHistoryTooltip_Click(object sender, RoutedEventArgs e)
        {
            txtRefreshHistoryTooltip.IsOpen = true;
        }
        private void reloadHistoryCloseTooltip_Click(object sender, RoutedEventArgs e)
        {
        }
        private void DXWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            txtRefreshHistoryTooltip.IsOpen = false;
        }
        /// <summary>
        /// Every drag over the tree through its drag-drop manager is refused and marked handled.
        /// </summary>
        private void TreeListControlDragDropManager_DragOver(object sender, DevExpress.Xpf.Grid.DragDrop.TreeListDragOverEventArgs e)
        {
            e.AllowDrop = false;
            e.Handled = true;
        }
        /// <summary>
        /// A click on a column already sorted descending clears the sort and is handled, giving the
        /// cycle none, ascending, descending, none.
        /// </summary>
        private void gvDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            if (e.Column.SortOrder == ColumnSortOrder.Descending)
            {
                e.Column.SortOrder = ColumnSortOrder.None;
                e.Handled = true;
            }
        }
        private void gvItemDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            if (e.Column.SortOrder == ColumnSortOrder.Descending)
            {
                e.Column.SortOrder = ColumnSortOrder.None;
                e.Handled = true;
            }
        }
        private void gvTkoItemDetailsView_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            if (e.Column.SortOrder == ColumnSortOrder.Descending)
            {
                e.Column.SortOrder = ColumnSortOrder.None;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Builds the cell template as XAML text in which the word columnName is a placeholder,
        /// then parses it with namespace prefixes registered on the parser context. The primaryTko
        /// argument does not change the result.
        /// </summary>
        private DataTemplate GetTkoCellTemplate(string columnName, bool primaryTko)
        {
            var context = new ParserContext();
            context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            context.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
            context.XmlnsDictionary.Add("localConverter", "clr-namespace:renlaVio.Bridge.Presentation.Converters;" +
                @"assembly=raldaVo");

            string xam = string.Empty;

            xam = "<DataTemplate>";
            xam += " <DataTemplate.Resources>";
            xam += " <localConverter:TakeoffTextFontConverter x:Key=\"TakeoffTextFontConverter\"/>";
            xam += " <localConverter:TransparentToInVisibilityConverter x:Key=\"TransparentToInVisibilityConverter\"/>";
            xam += " </DataTemplate.Resources>";
            xam += @"<Grid><Grid.ColumnDefinitions><ColumnDefinition Width=""Auto"" /> <ColumnDefinition Width=""*"" /></Grid.ColumnDefinitions>";
            xam += " <Border BorderThickness=\"1\" VerticalAlignment=\"Center\"  ";
            xam += " Visibility=\"{Binding RowData.Row.columnName.ItemVariableMappingColor, Converter ={StaticResource TransparentToInVisibilityConverter}, TargetNullValue=Hidden, FallbackValue=Hidden}\"";
            xam += " HorizontalAlignment=\"Center\" Margin=\"3,1,0,1\" BorderBrush=\"Gray\"> ";
            xam += " <Rectangle Height=\"8\" Width=\"3\" Fill=\"{Binding RowData.Row.columnName.ItemVariableMappingColor}\"";
            xam += " VerticalAlignment=\"Stretch\" HorizontalAlignment=\"Stretch\">";
            xam += @"</Rectangle></Border>";
            xam += " <TextBlock TextWrapping=\"NoWrap\" TextTrimming=\"CharacterEllipsis\" Grid.Column=\"1\" Foreground=\"{Binding RowData.Row.columnName.Color,TargetNullValue = 'Black'}\"";
            xam += " FontWeight=\"{Binding RowData.Row.columnName, Converter ={StaticResource TakeoffTextFontConverter},TargetNullValue = 'Normal'}\"";
            xam += " Margin=\"4,2,0,0\" Text=\"{Binding RowData.Row.columnName.VariableDisplayName}\" />";
            xam += @"</Grid>";
            xam += @"</DataTemplate>";

            // Every occurrence is replaced, so with column "C3" the bindings become
            // RowData.Row.C3.VariableDisplayName, .Color and .ItemVariableMappingColor.
            xam = xam.Replace("columnName", columnName);

            return (DataTemplate)XamlReader.Load(new MemoryStream(Encoding.ASCII.GetBytes(xam)), context);
        }
        /// <summary>
        /// The header shows two lines: the fixed label passed in, in semibold, and the column's
        /// Header bound with {Binding}, with a tooltip that shows its own text.
        /// </summary>
        private DataTemplate GetTkoColumnHeaderTemplate(string tkoType, bool primaryTko, string columnHeader)
        {
            var context = new ParserContext();
            context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            context.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
            context.XmlnsDictionary.Add("controls", "clr-namespace:renlaVio.Bridge.Presentation.Controls;" +
                @"assembly=raldaVo");

            string xam = string.Empty;

            xam = @"<DataTemplate>";
            xam += "<StackPanel Height=\"35\" HorizontalAlignment=\"Center\" Orientation=\"Vertical\">";
            xam += string.Format(@"<controls:ToolTipTextBlock FontSize=""12"" FontWeight=""SemiBold"" Text=""{0}"" " +
                @"TextWrapping=""NoWrap"" TextTrimming=""CharacterEllipsis""/>", columnHeader);
            // string.Format turns doubled braces into single ones even with no arguments, leaving
            // plain binding markup in the XAML.
            xam += string.Format(@"<controls:ToolTipTextBlock FontSize=""12"" ToolTip=""{{Binding Text,RelativeSource={{RelativeSource Self}}}}"" Text=""{{Binding}}"" " +
                @"TextWrapping=""NoWrap"" TextTrimming=""CharacterEllipsis""/>");
            xam += "</StackPanel>";
            xam += @"</DataTemplate>";

            return (DataTemplate)XamlReader.Load(new MemoryStream(Encoding.ASCII.GetBytes(xam)), context);
        }
        /// <summary>
        /// Double-clicking a cell of a level-1 row restores the details panel if it is closed and
        /// activates it.
        /// </summary>
        private void treeListControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var hitInfo = treeListControl.View.CalcHitInfo(e.OriginalSource as DependencyObject);
            if (hitInfo.InRowCell && treeListControl.View.GetNodeByRowHandle(hitInfo.RowHandle).Level == 1)
            {
                if (this.pnlDetails.IsClosed)
                    Manager.DockController.Restore(pnlDetails);
                this.Manager.DockController.Activate(pnlDetails);
            }
        }
        /// <summary>
        /// Sorts the takeoff grid by hand when a header is clicked with the left button. Other
        /// columns are cleared, then the clicked one cycles none, ascending, descending, none. Each
        /// step rebuilds the collection and rebinds it, and handling the event stops the grid's own
        /// sort.
        /// </summary>
        private void gvTkoDetailsView_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed) return;
            var hitInfo = (sender as DevExpress.Xpf.Grid.TableView).CalcHitInfo((DependencyObject)e.OriginalSource);
            if (hitInfo.HitTest == TableViewHitTest.ColumnHeader)
            {
                foreach (var column in gvTkoDetails.Columns)
                {
                    if (column.FieldName != hitInfo.Column.FieldName)
                        column.SortOrder = ColumnSortOrder.None;
                }
                if (hitInfo.Column.SortOrder == ColumnSortOrder.None)
                {
                    // Rows are ordered by the display-name key, e.g. FieldName "C1" sorts on
                    // dictionary key "C1DisplayName".
                    var sortColumnName = hitInfo.Column.FieldName + "DisplayName";
                    hitInfo.Column.SortOrder = ColumnSortOrder.Ascending;
                    ViewModel.DynamicTkoVariableCollectionView = new ObservableCollection<object>(
                        ((ObservableCollection<object>)ViewModel.DynamicTkoVariableCollectionView)
                        .OrderBy(a => (a as BindableDynamicDictionary)[sortColumnName])
                        );
                    gvTkoDetails.ItemsSource = (ObservableCollection<object>)ViewModel.DynamicTkoVariableCollectionView;
                }
                else if (hitInfo.Column.SortOrder == ColumnSortOrder.Ascending)
                {
                    var sortColumnName = hitInfo.Column.FieldName + "DisplayName";
                    hitInfo.Column.SortOrder = ColumnSortOrder.Descending;
                    ViewModel.DynamicTkoVariableCollectionView = new ObservableCollection<object>(
                        ((ObservableCollection<object>)ViewModel.DynamicTkoVariableCollectionView)
                        .OrderByDescending(a => (a as BindableDynamicDictionary)[sortColumnName])
                        );
                    gvTkoDetails.ItemsSource = (ObservableCollection<object>)ViewModel.DynamicTkoVariableCollectionView;
                }
                else
                {
                    hitInfo.Column.SortOrder = ColumnSortOrder.None;
                    // Clearing the sort restores the rows to the order in their "Order" key.
                    ViewModel.DynamicTkoVariableCollectionView = new ObservableCollection<object>(
                        ((ObservableCollection<object>)ViewModel.DynamicTkoVariableCollectionView)
                        .OrderBy(a => (a as BindableDynamicDictionary)["Order"])
                        );
                    gvTkoDetails.ItemsSource = (ObservableCollection<object>)ViewModel.DynamicTkoVariableCollectionView;
                }

                e.Handled = true;
            }
        }
        /// <summary>
        /// Rebuilds every takeoff column from TkoColumnNameCollection in Values order and rebinds
        /// the rows, which happens even when there are no columns. Labels: [primary, secondary,
        /// secondary] gives "Primary", "Secondary 1", "Secondary 2"; with a single secondary it is
        /// plain "Secondary".
        /// </summary>
        public void LoadTkoColumnView()
        {
            gvTkoDetails.Columns.Clear();
            var columns = (this.DataContext as ExportAssignmentHistoryViewModel).TkoColumnNameCollection;
            if (columns != null)
            {
                int secondaryIndex = 0;
                foreach (var column in columns.Values)
                {
                    if (!column.IsPrimary)
                        secondaryIndex++;
                    var gridCol = new GridColumn()
                    {
                        AllowSorting = DevExpress.Utils.DefaultBoolean.True,
                        SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText,
                        Header = column.TkoType,
                        FieldName = column.ColumnName,
                        AllowColumnFiltering = DevExpress.Utils.DefaultBoolean.False,
                        AllowEditing = DevExpress.Utils.DefaultBoolean.False,
                        HeaderTemplate = GetTkoColumnHeaderTemplate(column.TkoType, column.IsPrimary, column.IsPrimary ? "Primary" : (secondaryIndex == 1 && columns.Values.Count(a=>!a.IsPrimary)==1) ? "Secondary" : $"Secondary {secondaryIndex}"),
                        CellTemplate = GetTkoCellTemplate(column.ColumnName, column.ColumnIndex == 0),
                        MinWidth = 150
                    };
                    gvTkoDetails.Columns.Add(gridCol);
                }
            }
            gvTkoDetails.ItemsSource = (ObservableCollection<object>)ViewModel.DynamicTkoVariableCollectionView;
        }
        /// <summary>
        /// Closes any open editor and removes the built-in grouping, sorting, best-fit and
        /// column-chooser items. A header menu for a non-primary column gets "Delete Measurement"
        /// with that column's visible index captured.
        /// </summary>
        private void gvTkoDetailsView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            gvTkoDetailsView.CloseEditor();
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemColumnChooser" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupColumn" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemUnGroupColumn" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupBox" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFit" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFitColumns" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemSortAscending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemSortDescending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemClearSorting" });
            if (e.MenuType == GridMenuType.Column)
            {
                GridColumn dxColumn = e.MenuInfo.Column as GridColumn;
                var columnIndex = dxColumn.VisibleIndex;
                if (!ViewModel.TkoColumnNameCollection[columnIndex].IsPrimary)
                {
                    var menuItem = new BarButtonItem();
                    menuItem.Name = "btnDeleteMeasurement";
                    menuItem.IsEnabled = true;
                    menuItem.Content = "Delete Measurement";
                    menuItem.ItemClick += (s, args) =>
                    {
                        ViewModel.DeleteSecondaryMeasurement(columnIndex);
                    };
                    e.Customizations.Add(menuItem);
                }
            }
        }

        /// <summary>
        /// Restores the saved tree, hides the filter warning and recomputes the select-all box
        /// under the guard so no nodes change.
        /// </summary>
        private void RestoreTreeStateWithoutFilter()
        {
            LoadTreeState(ViewModel.DisplayHierarchy);
            txtFilterWarning.Visibility = Visibility.Hidden;
            this._selectAllInnerSelection = true;
            this.selectAllCheckEdit.EditValue = this.treeListView.Nodes.Any() &&
                this.treeListView.Nodes.All(a => a.IsChecked.HasValue && a.IsChecked.Value);
            this._selectAllInnerSelection = false;
        }

        /// <summary>
        /// Same as the unfiltered restore, but shows the filter warning.
        /// </summary>
        private void RestoreTreeStateWithFilter()
        {
            LoadTreeState(ViewModel.DisplayHierarchy);
            txtFilterWarning.Visibility = Visibility.Visible;
            this._selectAllInnerSelection = true;
            this.selectAllCheckEdit.EditValue = this.treeListView.Nodes.Any() &&
                this.treeListView.Nodes.All(a => a.IsChecked.HasValue && a.IsChecked.Value);
            this._selectAllInnerSelection = false;
        }

        /// <summary>
        /// Live update from the open filter dialog: saves the tree, applies the dialog's selection
        /// and restores state once idle. The finally block reactivates the dialog even when the
        /// update throws.
        /// </summary>
        private async void OnCatalogFilterUpdated()
        {
            try
            {
                this.SaveTreeState(ViewModel.DisplayHierarchy);
                await ViewModel.UpdateFilter(_catalogView.GetFilterCollection());

                Dispatcher.BeginInvoke(new Action(RestoreTreeStateAfterFilterUpdated)
                    , System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
            finally
            {
                _catalogView.Activate();
            }
        }

        private void RestoreTreeStateAfterFilterUpdated()
        {
            LoadTreeState(ViewModel.DisplayHierarchy);
            // The warning shows whenever at least one filter entry is unselected.
            if (_catalogView.GetFilterCollection().Any(a => !a.Selected))
            {
                txtFilterWarning.Visibility = Visibility.Visible;
            }
            else
            {
                txtFilterWarning.Visibility = Visibility.Hidden;
            }
            this._selectAllInnerSelection = true;
            this.selectAllCheckEdit.EditValue = this.treeListView.Nodes.Any() &&
                this.treeListView.Nodes.All(a => a.IsChecked.HasValue && a.IsChecked.Value);
            this._selectAllInnerSelection = false;
        }

        /// <summary>
        /// The dialog's selection is applied on close only when the dialog returned a positive
        /// result and no filter is marked applied; _filterOpen is reset in every case.
        /// </summary>
        private async void OnCatalogFilterClosed(CatalogFilterViewModel data)
        {
            if (!ViewModel.FilterApplied && _catalogView.Result)
            {
                SaveTreeState(ViewModel.DisplayHierarchy);
                await ViewModel.UpdateFilter(_catalogView.GetFilterCollection());
                Dispatcher.BeginInvoke(new Action(RestoreTreeStateAfterFilterClosed)
                    , System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }

            _filterOpen = false;
        }
        /// <summary>
        /// Mirrors RestoreTreeStateAfterFilterUpdated for a filter applied when the dialog closes.
        /// </summary>
        private void RestoreTreeStateAfterFilterClosed()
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
            this._selectAllInnerSelection = true;
            this.selectAllCheckEdit.EditValue = this.treeListView.Nodes.Any() &&
                this.treeListView.Nodes.All(a => a.IsChecked.HasValue && a.IsChecked.Value);
            this._selectAllInnerSelection = false;
        }

    }
}
