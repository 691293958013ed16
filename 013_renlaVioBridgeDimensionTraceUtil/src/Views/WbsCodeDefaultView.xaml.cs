/*
 * Code-behind for a modal window that edits the default WBS values of a selected WBS item through
 * a grid. Like the other dialogs, it restores and saves its geometry in the app settings and is
 * owned by the main window. Closing also sets the shell view model's ShowDefaultWbsCode flag to
 * false and calls OnClose on this window's view model. The view model reference is cached on
 * Loaded, so cell edits depend on the window having loaded. Each edited cell is validated here,
 * reverted when invalid, and otherwise passed to the view model's UpdateWbsDefaultValue.
 */
using DevExpress.Xpf.Core;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Waf.Applications;
using System.Linq;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using System.Windows.Media;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using CommonServiceLocator;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.UILib;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    /// <summary>
    /// Interaction logic for WbsCodeDefaultView.xaml
    /// </summary>
    [Export(typeof(IWbsDefaultView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class WbsCodeDefaultView : DXWindow, IWbsDefaultView
    {
        private WbsDefaultViewModel _viewModel;
        private IAppConfigService _appConfigService;

        /// <summary>
        /// Set while a cell edit is handled, so that writing the old value back with SetCellValue
        /// is not validated a second time if it raises CellValueChanged again.
        /// </summary>
        private bool _wbsItemValidationInProgress = false;

        /// <summary>
        /// An instance field, so a do-not-show choice lasts only for this window instance; each new
        /// instance shows the warning again.
        /// </summary>
        private bool _doNotShowWbsValueModifiedWarningMessage;

        public WbsCodeDefaultView()
        {
            this.InitializeComponent();

            // _viewModel is cached when the window loads; the closing and cell-edit handlers below
            // use it and so assume Loaded has run.
            this.Loaded += new RoutedEventHandler((s, args) =>
            {
                _viewModel = this.DataContext as WbsDefaultViewModel;
            });

            double? windowLeft = null;
            double? windowTop = null;
            double? windowHeight = null;
            double? windowWidth = null;

            _appConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();

            // Restore the associated co-ordiantes and size last used
            if (_appConfigService.Settings.UISetings.WBSDefaultViewHeight.HasValue)
            {
                if (_appConfigService.Settings.UISetings.WBSDefaultViewTop.HasValue)
                    windowTop = _appConfigService.Settings.UISetings.WBSDefaultViewTop.Value;
                if (_appConfigService.Settings.UISetings.WBSDefaultViewLeft.HasValue)
                    windowLeft = _appConfigService.Settings.UISetings.WBSDefaultViewLeft.Value;
                if (_appConfigService.Settings.UISetings.WBSDefaultViewHeight.HasValue)
                    windowHeight = _appConfigService.Settings.UISetings.WBSDefaultViewHeight.Value;
                if (_appConfigService.Settings.UISetings.WBSDefaultViewWidth.HasValue)
                    windowWidth = _appConfigService.Settings.UISetings.WBSDefaultViewWidth.Value;
            }

            // All four stored values must exist and pass Utility.IsOnScreen; otherwise the window
            // is centred.
            if (windowLeft.HasValue && windowTop.HasValue && windowWidth.HasValue && windowHeight.HasValue
                && Utility.IsOnScreen(windowLeft.Value, windowTop.Value, windowWidth.Value, windowHeight.Value))
            {
                this.Top = windowTop.Value;
                this.Left = windowLeft.Value;
                this.Height = windowHeight.Value;
                this.Width = windowWidth.Value;
            }
            else
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            Owner = Application.Current.MainWindow;

            this.Closing += new CancelEventHandler((s, args) =>
            {
                (Owner.DataContext as ShellViewModel).ShowDefaultWbsCode = false;
                _appConfigService.Settings.UISetings.WBSDefaultViewTop = this.Top;
                _appConfigService.Settings.UISetings.WBSDefaultViewLeft = this.Left;
                _appConfigService.Settings.UISetings.WBSDefaultViewHeight = this.Height;
                _appConfigService.Settings.UISetings.WBSDefaultViewWidth = this.Width;

                if (Owner != null)
                    Owner.Activate();
                _viewModel.OnClose();
            });
        }

        private void gvDetailsView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
        }

        public void OnResourceDragLeave()
        {
        }

        /// <summary>
        /// Depth-first search of the visual tree: each child is tested before its own descendants,
        /// so a match anywhere under an earlier child wins over a later sibling. It returns null
        /// when nothing under obj has the requested type, and obj itself is never tested.
        /// </summary>
        public static childItem FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is childItem)
                    return (childItem)child;
                else
                {
                    childItem childOfChild = WbsCodeDefaultView.FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        private void gvWBSItemValues_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (!_wbsItemValidationInProgress)
            {
                try
                {
                    _wbsItemValidationInProgress = true;

                    bool isValidationOk = true;
                    var currentWbsCodeValueData = e.Row as WbsCodeValue;

                    IMessageService messageService = ServiceLocator.Current.GetInstance<IMessageService>();

                    // Trimming first means a value made only of spaces counts as empty, as does a
                    // null Name.
                    if (string.IsNullOrEmpty(currentWbsCodeValueData.Name?.Trim()))
                    {
                        messageService.ShowError("The WBS value cannot be empty", "Error");
                        isValidationOk = false;
                    }
                    else if (_viewModel.CurrentWBSItemValueCollection.Count(i => string.Equals(i.Name, currentWbsCodeValueData.Name)) > 1)
                    {
                        messageService.ShowError(string.Format("A record with wbs value '{0}' already exists", currentWbsCodeValueData.Name), "Error");
                        isValidationOk = false;
                    }

                    if (!isValidationOk)
                    {
                        // Restores the cell to its previous value; the rejected edit is not sent
                        // to the view model.
                        gvWBSItemValues.SetCellValue(e.RowHandle, e.Column, e.OldValue);
                    }
                    else
                    {
                        // The warning applies only to Tsx-sourced data and to the first visible
                        // column, and stops once the user ticks the do-not-show option.
                        if (!_doNotShowWbsValueModifiedWarningMessage && _viewModel.DatabaseSource == Bridge.DimensionTraceUtility.Core.DatabaseSource.Tsx 
                            && e.Column.VisibleIndex == 0)
                        {
                            messageService.ShowWarning(
                                        owner: null,
                                        message: "Changing the WBS value will create a new WBS value in Dimension. " + Environment.NewLine + 
                                                 "You should delete the old WBS value in Dimension Settings if it is no longer needed.",
                                        caption: "Warning", displayDoNotShowMessageOption: true,
                                        hint: string.Empty,
                                        messageBoxButton: MessageBoxButton.OK,
                                        setDefaultButton: false,
                                        topMost: true
                                        );
                            _doNotShowWbsValueModifiedWarningMessage = messageService.IsDoNotShowMessageOptionSelected;
                        }

                        // Passes the selected WBS item's description, the previous cell value as
                        // text (null if there was none) and the row's current name.
                        _viewModel.UpdateWbsDefaultValue(
                            _viewModel.SelectedWBSItem.Description, 
                            e.OldValue?.ToString(), 
                            currentWbsCodeValueData.Name);
                    }
                }
                finally
                {
                    // Cleared in finally so that an exception during validation does not leave
                    // every later edit skipped.
                    _wbsItemValidationInProgress = false;
                }
            }
        }
    }
}
