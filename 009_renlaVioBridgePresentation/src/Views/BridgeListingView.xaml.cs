/*
 * Shows bridge summaries in a DevExpress grid inside a modal window, exported through MEF as a
 * non-shared IBridgeListingView and bound to a BridgeListingViewModel held in DataContext. Column
 * widths are restored on construction only when the window layout restores, and saved on closing
 * under "BridgeListing:" plus each column's Name. Grid selection is pushed into the view model,
 * and the OK button, the Return key and a double-click use it before closing with DialogResult
 * true. The Delete key and the Delete button pass the selected rows to the view model's
 * DeleteBridge, and loading starts when the window's Loaded handler runs.
 */
using System;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Input;

using DevExpress.Xpf.Grid;

using renlaVio.Bridge.Infrastructure;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.UILib;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.Presentation.Views
{
  /// <summary>
  /// Bridge Listing View.
  /// </summary>
  [System.ComponentModel.Composition.PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
  [System.ComponentModel.Composition.Export(typeof(IBridgeListingView))]
  public partial class BridgeListingView : DevExpress.Xpf.Core.DXWindow, IBridgeListingView
  {
    /// <summary>
    /// Provides helper methods to save and restore the window layout.
    /// </summary>
    private readonly ModalWindowLayoutHelper _windowLayoutHelper;
    /// <summary>
    /// Store for user-scoped values; the constructor reads column widths from it and the Closing
    /// handler writes them back.
    /// </summary>
    private readonly IBridgeSettings _bridgeSettings;

    /// <summary>
    /// Initializes a new instance of the BridgeListingView class.
    /// </summary>
    public BridgeListingView()
    {
      InitializeComponent();
      // Resolved through the service locator, and it must be set before the restore block below
      // reads from it.
      _bridgeSettings = CommonServiceLocator.ServiceLocator.Current.GetInstance<IBridgeSettings>();
      // Clears the current row so none is current when the window opens; InitRowSelection can
      // later pick the first row.
      gvBridgeProjectList.CurrentItem = null;
      // Makes the main window the owner, so this window sits over it; the Closing handler
      // re-activates it.
      this.Owner = System.Windows.Application.Current.MainWindow;
      _windowLayoutHelper = new ModalWindowLayoutHelper(this);
      // Stored column widths are applied only when RestoreLayout(true) reports success; otherwise
      // every column keeps its XAML width.
      if (_windowLayoutHelper.RestoreLayout(true))
      {
        var colWidthStr = _bridgeSettings.User.Get("BridgeListing:colName");
        GridColumn gridColumn = null;
        colWidthStr = _bridgeSettings.User.Get("BridgeListing:colName");
        double newWidth;
        // A stored value must be non-empty, parse as a double and be zero or more: "120.5" gives
        // width 120.5, while "abc" or "-5" leaves the column unchanged. Each block below repeats
        // this for one column, and TryParse and the later ToString both use the current culture.
        if (!String.IsNullOrEmpty(colWidthStr) && Double.TryParse(colWidthStr, out newWidth) && newWidth >= 0)
        {
          // FirstOrDefault lets a missing column skip its stored width instead of throwing.
          gridColumn = gvBridgeProjectList.Columns.FirstOrDefault(a => a.Name == "colName");
          if (gridColumn != null)
          {
            gridColumn.Width = newWidth;
          }
        }
        colWidthStr = _bridgeSettings.User.Get("BridgeListing:colAssignmentHistoryCatalogName");
        if (!String.IsNullOrEmpty(colWidthStr) && Double.TryParse(colWidthStr, out newWidth) && newWidth >= 0)
        {
          gridColumn = gvBridgeProjectList.Columns.FirstOrDefault(a => a.Name == "colAssignmentHistoryCatalogName");
          if (gridColumn != null)
          {
            gridColumn.Width = newWidth;
          }
        }
        colWidthStr = _bridgeSettings.User.Get("BridgeListing:colAssignmentHistoryTkoSystem");
        if (!String.IsNullOrEmpty(colWidthStr) && Double.TryParse(colWidthStr, out newWidth) && newWidth >= 0)
        {
          gridColumn = gvBridgeProjectList.Columns.FirstOrDefault(a => a.Name == "colAssignmentHistoryTkoSystem");
          if (gridColumn != null)
          {
            gridColumn.Width = newWidth;
          }
        }
        colWidthStr = _bridgeSettings.User.Get("BridgeListing:colTakeoffProjectName");
        if (!String.IsNullOrEmpty(colWidthStr) && Double.TryParse(colWidthStr, out newWidth) && newWidth >= 0)
        {
          gridColumn = gvBridgeProjectList.Columns.FirstOrDefault(a => a.Name == "colTakeoffProjectName");
          if (gridColumn != null)
          {
            gridColumn.Width = newWidth;
          }
        }
        colWidthStr = _bridgeSettings.User.Get("BridgeListing:colEstSystem");
        if (!String.IsNullOrEmpty(colWidthStr) && Double.TryParse(colWidthStr, out newWidth) && newWidth >= 0)
        {
          gridColumn = gvBridgeProjectList.Columns.FirstOrDefault(a => a.Name == "colEstSystem");
          if (gridColumn != null)
          {
            gridColumn.Width = newWidth;
          }
        }
        colWidthStr = _bridgeSettings.User.Get("BridgeListing:colEstimateName");
        if (!String.IsNullOrEmpty(colWidthStr) && Double.TryParse(colWidthStr, out newWidth) && newWidth >= 0)
        {
          gridColumn = gvBridgeProjectList.Columns.FirstOrDefault(a => a.Name == "colEstimateName");
          if (gridColumn != null)
          {
            gridColumn.Width = newWidth;
          }
        }
        colWidthStr = _bridgeSettings.User.Get("BridgeListing:colCreatedOn");
        if (!String.IsNullOrEmpty(colWidthStr) && Double.TryParse(colWidthStr, out newWidth) && newWidth >= 0)
        {
          gridColumn = gvBridgeProjectList.Columns.FirstOrDefault(a => a.Name == "colCreatedOn");
          if (gridColumn != null)
          {
            gridColumn.Width = newWidth;
          }
        }
        colWidthStr = _bridgeSettings.User.Get("BridgeListing:colNotes");
        if (!String.IsNullOrEmpty(colWidthStr) && Double.TryParse(colWidthStr, out newWidth) && newWidth >= 0)
        {
          gridColumn = gvBridgeProjectList.Columns.FirstOrDefault(a => a.Name == "colNotes");
          if (gridColumn != null)
          {
            gridColumn.Width = newWidth;
          }
        }
        colWidthStr = _bridgeSettings.User.Get("BridgeListing:colAutoBackupEnabled");
        if (!String.IsNullOrEmpty(colWidthStr) && Double.TryParse(colWidthStr, out newWidth) && newWidth >= 0)
        {
          gridColumn = gvBridgeProjectList.Columns.FirstOrDefault(a => a.Name == "colAutoBackupEnabled");
          if (gridColumn != null)
          {
            gridColumn.Width = newWidth;
          }
        }
        colWidthStr = _bridgeSettings.User.Get("BridgeListing:colLastBackupProcessedOn");
        if (!String.IsNullOrEmpty(colWidthStr) && Double.TryParse(colWidthStr, out newWidth) && newWidth >= 0)
        {
          gridColumn = gvBridgeProjectList.Columns.FirstOrDefault(a => a.Name == "colLastBackupProcessedOn");
          if (gridColumn != null)
          {
            gridColumn.Width = newWidth;
          }
        }
        colWidthStr = _bridgeSettings.User.Get("BridgeListing:colBackupFolderPath");
        if (!String.IsNullOrEmpty(colWidthStr) && Double.TryParse(colWidthStr, out newWidth) && newWidth >= 0)
        {
          gridColumn = gvBridgeProjectList.Columns.FirstOrDefault(a => a.Name == "colBackupFolderPath");
          if (gridColumn != null)
          {
            gridColumn.Width = newWidth;
          }
        }
      }

      // Runs on every close path, including Cancel, Escape, OK, Return and double-click, so width
      // saving happens in one place.
      Closing += (sender, args) =>
      {
        var viewModel = DataContext as BridgeListingViewModel;
        // While the view model reports busy, the close is cancelled and no layout or widths are
        // saved.
        args.Cancel = viewModel.IsBusy;
        if (args.Cancel)
          return;

        _windowLayoutHelper.SaveLayout();
        // ActualWidth is the rendered width, so the user's resizing persists. First, unlike the
        // restore's FirstOrDefault, requires each named column to exist when closing.
        _bridgeSettings.User.Save("BridgeListing:colName", gvBridgeProjectList.Columns.First(a => a.Name == "colName").ActualWidth.ToString());
        _bridgeSettings.User.Save("BridgeListing:colAssignmentHistoryCatalogName", gvBridgeProjectList.Columns.First(a => a.Name == "colAssignmentHistoryCatalogName").ActualWidth.ToString());
        _bridgeSettings.User.Save("BridgeListing:colAssignmentHistoryTkoSystem", gvBridgeProjectList.Columns.First(a => a.Name == "colAssignmentHistoryTkoSystem").ActualWidth.ToString());
        _bridgeSettings.User.Save("BridgeListing:colTakeoffProjectName", gvBridgeProjectList.Columns.First(a => a.Name == "colTakeoffProjectName").ActualWidth.ToString());
        _bridgeSettings.User.Save("BridgeListing:colEstSystem", gvBridgeProjectList.Columns.First(a => a.Name == "colEstSystem").ActualWidth.ToString());
        _bridgeSettings.User.Save("BridgeListing:colEstimateName", gvBridgeProjectList.Columns.First(a => a.Name == "colEstimateName").ActualWidth.ToString());
        _bridgeSettings.User.Save("BridgeListing:colCreatedOn", gvBridgeProjectList.Columns.First(a => a.Name == "colCreatedOn").ActualWidth.ToString());
        _bridgeSettings.User.Save("BridgeListing:colNotes", gvBridgeProjectList.Columns.First(a => a.Name == "colNotes").ActualWidth.ToString());
        _bridgeSettings.User.Save("BridgeListing:colAutoBackupEnabled", gvBridgeProjectList.Columns.First(a => a.Name == "colAutoBackupEnabled").ActualWidth.ToString());
        _bridgeSettings.User.Save("BridgeListing:colLastBackupProcessedOn", gvBridgeProjectList.Columns.First(a => a.Name == "colLastBackupProcessedOn").ActualWidth.ToString());
        _bridgeSettings.User.Save("BridgeListing:colBackupFolderPath", gvBridgeProjectList.Columns.First(a => a.Name == "colBackupFolderPath").ActualWidth.ToString());

        // Returns activation to the owner once this window goes away.
        if (this.Owner != null)
          this.Owner.Activate();
      };
    }

    private void OnLoad(object sender, RoutedEventArgs e)
    {
      var viewModel = DataContext as BridgeListingViewModel;

      // The returned task is not awaited, so Loaded returns at once and the window renders while
      // the view model loads.
      viewModel.InitAsync();
    }

    /// <summary>
    /// Does nothing without a view model or when BridgeCollection is empty; otherwise it queues the
    /// selection of the first row.
    /// </summary>
    public void InitRowSelection()
    {
      var viewModel = DataContext as BridgeListingViewModel;

      if (viewModel != null && viewModel.BridgeCollection.Any())
      {
        // ApplicationIdle priority delays the selection until the dispatcher has finished
        // higher-priority work queued ahead of it, such as layout and rendering.
        System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
        {
          // Clearing first leaves the item at 0 as the only selection.
          gvBridgeProjectList.UnselectAll();
          gvBridgeProjectList.SelectItem(0);
        }));
      }
    }

    public void ShowDialogEx()
    {
      // Blocks until the window closes; callers read the outcome from DialogResult.
      this.ShowDialog();
    }

    /// <summary>
    /// Handled at window level in the preview phase, so these keys act wherever focus is inside the
    /// window.
    /// </summary>
    private async void DXWindow_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return)
      {
        OpenBridge();
      }
      else if (e.Key == Key.Delete)
      {
        // Passes false here, while OpenBridge passes true to the same check.
        if ((DataContext as BridgeListingViewModel).IsItemSelected(false))
        {
          await DeleteBridge();
        }
      }
      else if (e.Key == Key.Escape)
      {
        // A first Escape only clears the selection; a second Escape with nothing selected closes
        // the window without setting DialogResult, so ShowDialog returns false.
        if (gvBridgeProjectList.SelectedItems != null && gvBridgeProjectList.SelectedItems.Count > 0)
        {
          gvBridgeProjectList.UnselectAll();
        }
        else
        {
          this.Close();
        }
      }
    }

    /// <summary>
    /// Same path as the Return key.
    /// </summary>
    private void btnOk_Click(object sender, RoutedEventArgs e)
    {
      OpenBridge();
    }

    /// <summary>
    /// Stays open unless a view model exists and IsItemSelected(true) holds; only then does the
    /// window close with true.
    /// </summary>
    private void OpenBridge()
    {
      var viewModel = DataContext as BridgeListingViewModel;
      if (viewModel != null && viewModel.IsItemSelected(true))
      {
        this.DialogResult = true;
        this.Close();
      }
    }

    /// <summary>
    /// A double-click closes the dialog with true without checking the selection; the row it
    /// lands on is already selected, so the view model holds it as SelectedBridge.
    /// </summary>
    private void gridView_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
    {
      this.DialogResult = true;
      this.Close();
    }

    /// <summary>
    /// Unlike the Delete key, this path does not call IsItemSelected before deleting.
    /// </summary>
    private async void btnDelete_Click(object sender, RoutedEventArgs e)
    {
      await DeleteBridge();
    }

    /// <summary>
    /// Copies the grid's selected items into a new list, so the view model gets a list separate
    /// from the grid's selection. An item that is not a BridgeSummary becomes a null entry, and an
    /// empty selection gives an empty list.
    /// </summary>
    private async System.Threading.Tasks.Task DeleteBridge()
    {
      var viewModel = DataContext as BridgeListingViewModel;
      if (viewModel != null)
      {
        var summaryList = new System.Collections.Generic.List<BridgeSummary>();
        foreach (var item in gvBridgeProjectList.SelectedItems)
        {
          summaryList.Add(item as BridgeSummary);
        }
        await viewModel.DeleteBridge(summaryList);
      }
    }

    private void gvBridgeProjectList_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
    {
      var vm = DataContext as BridgeListingViewModel;
      if (vm != null)
      {
        vm.CanExecuteRowAction = gvBridgeProjectList.SelectedItems == null || gvBridgeProjectList.SelectedItems.Count == 0 || gvBridgeProjectList.SelectedItems.Count > 1;
        // True only with two or more selected rows: one selected gives false, three give true.
        vm.CanExecuteRowActionWithMultipleRecords = !(gvBridgeProjectList.SelectedItems == null || gvBridgeProjectList.SelectedItems.Count <= 1);
        // The grid's selected row is the bridge that OK, Return and a double-click open.
        vm.SelectedBridge = gvBridgeProjectList.SelectedItem as BridgeSummary;
      }

    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
      // Still passes through the Closing handler, so a busy view model can keep the window open.
      this.DialogResult = false;
      this.Close();
    }

    private void btnMerge_Click(object sender, RoutedEventArgs e)
    {
    }
  }
}
