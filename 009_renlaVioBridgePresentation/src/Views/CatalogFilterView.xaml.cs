/*
 * A dialog for choosing catalog filters, opened over one of the two assignment history windows.
 * The constructor finds the first visible window whose title matches the import or export history
 * title and makes it the owner. It then restores this dialog's saved position and size for that
 * caller, and the Closing handler writes them back under the same keys. The check box handlers
 * update each CatalogFilter's Selected flag, mark the view model busy and run the callback passed
 * to OnFilterUpdated. The owner later calls Activate to clear the busy flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.UILib;
using CommonServiceLocator;
using System.Waf.Applications;

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for CatalogFilterView.xaml
    /// </summary>
    [Export(typeof(ICatalogFilterView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class CatalogFilterView : DXWindow, ICatalogFilterView
    {
        #region Fields
        /// <summary>
        /// Callback stored by OnFilterUpdated and run by both check box handlers after a filter
        /// changes. It must be set before the user toggles a check box, because the handlers call
        /// it without a null check.
        /// </summary>
        private Action _onFilterUpdated;
        /// <summary>
        /// True when the owner is the import history window; this picks which settings keys the
        /// Closing handler writes.
        /// </summary>
        private readonly bool _invokedFromImportHistoryScreen;
        /// <summary>
        /// The same flag for the export history window. Only one of the two flags can be set,
        /// because the window scan stops at the first match.
        /// </summary>
        private readonly bool _invokedFromExporttHistoryScreen;
        /// <summary>
        /// Raised while ToggleButton_OnUnchecked re-checks a box, so ToggleButton_OnChecked ignores
        /// that programmatic change and does not run the callback.
        /// </summary>
        private bool _suppressCheckedEvent;
        /// <summary>
        /// Resolved only when a history window is found. Otherwise it stays null, and the Closing
        /// handler never reads it because both flags are false.
        /// </summary>
        private IBridgeSettings _bridgeSettings;
        #endregion

        #region Properties
        /// <summary>
        ///   Gets whether the dialog was confirmed
        /// </summary>
        public bool Result { get; private set; }
        #endregion

        #region Constructor(s)
        /// <summary>
        ///   Constructor
        /// </summary>
        public CatalogFilterView()
        {
            InitializeComponent();

            // Only visible windows are considered, and titles are compared without regard to case.
            // The loop breaks at the first match. If nothing matches, the dialog has no owner and
            // keeps its default startup placement.
            foreach (Window wnd in System.Windows.Application.Current.Windows)
            {
                if (!wnd.IsVisible)
                {
                    continue;
                }

                if (string.Equals(wnd.Title, renlaVio.Bridge.Common.Properties.Resources.ImportAssignmentHistoryTitle, StringComparison.InvariantCultureIgnoreCase))
                {
                    _invokedFromImportHistoryScreen = true;
                    _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();

                    double val;
                    var data = _bridgeSettings.User.Get("CatalogFilterFromImportAssignmentHistoryTop");
                    // A saved Height marks that geometry was stored before; without it the dialog
                    // is centered. Each value is then applied on its own, so a valid Top with a
                    // missing Left still moves the window vertically.
                    if (!string.IsNullOrEmpty(_bridgeSettings.User.Get("CatalogFilterFromImportAssignmentHistoryHeight")))
                    {
                        // Top and Left must parse and be zero or more. Height and Width below must
                        // parse and be non-zero, so a stored 0 leaves the XAML size in place.
                        if (!string.IsNullOrEmpty(data) && double.TryParse(data, out val) && val >= 0)
                        {
                            Top = val;
                        }

                        data = _bridgeSettings.User.Get("CatalogFilterFromImportAssignmentHistoryLeft");
                        if (!string.IsNullOrEmpty(data) && double.TryParse(data, out val) && val >= 0)
                        {
                            Left = val;
                        }

                        data = _bridgeSettings.User.Get("CatalogFilterFromImportAssignmentHistoryHeight");
                        if (!string.IsNullOrEmpty(data) && double.TryParse(data, out val) && val != 0)
                        {
                            Height = val;
                        }

                        data = _bridgeSettings.User.Get("CatalogFilterFromImportAssignmentHistoryWidth");
                        if (!string.IsNullOrEmpty(data) && double.TryParse(data, out val) && val != 0)
                        {
                            Width = val;
                        }
                    }
                    else
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    }

                    Owner = wnd;
                    break;
                }

                if (string.Equals(wnd.Title, renlaVio.Bridge.Common.Properties.Resources.ExportAssignmentHistoryTitle, StringComparison.InvariantCultureIgnoreCase))
                {
                    _invokedFromExporttHistoryScreen = true;
                    _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();

                    double val;
                    // Unlike the import branch, this branch collects all four values first and
                    // applies them only as a complete set.
                    double? windowTop = null;
                    double? windowLeft = null;
                    double? windowHeight = null;
                    double? windowWidth = null;

                    var data = _bridgeSettings.User.Get("CatalogFilterFromExportAssignmentHistoryTop");
                    if (!string.IsNullOrEmpty(_bridgeSettings.User.Get("CatalogFilterFromExportAssignmentHistoryHeight")))
                    {
                        if (!string.IsNullOrEmpty(data) && double.TryParse(data, out val) && val >= 0)
                        {
                            windowTop = val;
                        }

                        data = _bridgeSettings.User.Get("CatalogFilterFromExportAssignmentHistoryLeft");
                        if (!string.IsNullOrEmpty(data) && double.TryParse(data, out val) && val >= 0)
                        {
                            windowLeft = val;
                        }

                        data = _bridgeSettings.User.Get("CatalogFilterFromExportAssignmentHistoryHeight");
                        if (!string.IsNullOrEmpty(data) && double.TryParse(data, out val) && val != 0)
                        {
                            windowHeight = val;
                        }

                        data = _bridgeSettings.User.Get("CatalogFilterFromExportAssignmentHistoryWidth");
                        if (!string.IsNullOrEmpty(data) && double.TryParse(data, out val) && val != 0)
                        {
                            windowWidth = val;
                        }
                    }

                    // All four values must be present and Utility.IsOnScreen must accept the
                    // rectangle. For example, a stored Left of -1 is rejected above, which leaves
                    // windowLeft null and centers the dialog instead.
                    if (windowLeft.HasValue && windowTop.HasValue && windowWidth.HasValue && windowHeight.HasValue && Utility.IsOnScreen(windowLeft.Value, windowTop.Value, windowWidth.Value, windowHeight.Value))
                    {
                        Top = windowTop.Value;
                        Left = windowLeft.Value;
                        Height = windowHeight.Value;
                        Width = windowWidth.Value;
                    }
                    else
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    }

                    Owner = wnd;
                    break;
                }
            }

            // Saves the current geometry under the keys of whichever history window owns the
            // dialog. The values are written with double.ToString in the current culture and read
            // back by the constructor with double.TryParse. The handler then brings the owner back
            // to the foreground.
            Closing += (sender, args) =>
            {
                if (_invokedFromImportHistoryScreen)
                {
                    _bridgeSettings.User.Save("CatalogFilterFromImportAssignmentHistoryTop", Top.ToString());
                    _bridgeSettings.User.Save("CatalogFilterFromImportAssignmentHistoryLeft", Left.ToString());
                    _bridgeSettings.User.Save("CatalogFilterFromImportAssignmentHistoryHeight", Height.ToString());
                    _bridgeSettings.User.Save("CatalogFilterFromImportAssignmentHistoryWidth", Width.ToString());
                }

                else if (_invokedFromExporttHistoryScreen)
                {
                    _bridgeSettings.User.Save("CatalogFilterFromExportAssignmentHistoryTop", Top.ToString());
                    _bridgeSettings.User.Save("CatalogFilterFromExportAssignmentHistoryLeft", Left.ToString());
                    _bridgeSettings.User.Save("CatalogFilterFromExportAssignmentHistoryHeight", Height.ToString());
                    _bridgeSettings.User.Save("CatalogFilterFromExportAssignmentHistoryWidth", Width.ToString());
                }

                // activate owner window
                Owner?.Activate();
            };
        }
        #endregion

        #region Event(s)

        private void CatalogFilterView_OnLoaded(object sender, RoutedEventArgs e)
        {
            var stackPanelTabChildren = LayoutHelper.FindElementByName((sender as FrameworkElement),"stackPanel") as StackPanel;

            // Searches the loaded window's visual tree for the element named PART_CloseButton and
            // collapses it, leaving the dialog without its title bar close button. While
            // searching, names containing Close or close are written to the console.
            var closeBtnElements = LayoutHelper.FindElement(sender as FrameworkElement, (frameworkElement =>
            {
                if (frameworkElement == null)
                {
                    return false;
                }

                if (frameworkElement.Name.Contains("Close") || frameworkElement.Name.Contains("close"))
                {
                    Console.WriteLine(frameworkElement.Name);
                }

                return frameworkElement.Name == "PART_CloseButton";
            })) as Button;

            if (closeBtnElements != null)
            {
                closeBtnElements.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Occurs on BtnOk clicked
        /// </summary>
        private void BtnOk_OnClick(object sender, RoutedEventArgs e)
        {
            // Result stays false for every other way of closing, so callers can tell an OK
            // confirmation from a plain close.
            Result = true;
            Close();
        }

        /// <summary>
        /// Occurs on Manage Record Catalog Filter Changed
        /// </summary>
        public void OnFilterUpdated(Action action)
        {
            _onFilterUpdated = action;
        }

        /// <summary>
        /// Gets the collection of filter for manage record catalogs
        /// </summary>
        public List<CatalogFilter> GetFilterCollection()
        {
            // Requires DataContext to be a CatalogFilterViewModel; any other value leaves
            // viewModel null and the call throws.
            var viewModel = DataContext as CatalogFilterViewModel;
            return viewModel.GetFilterCollection();
        }

        /// <summary>
        /// Occurs on Check Button clicked
        /// </summary>
        private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
        {
            // Skips the programmatic re-check made by ToggleButton_OnUnchecked.
            if (_suppressCheckedEvent)
            {
                return;
            }

            var viewModel = DataContext as CatalogFilterViewModel;

            var checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                CatalogFilter filter = checkBox.DataContext as CatalogFilter;
                // The check box's DataContext is the CatalogFilter row it represents.
                filter.Selected = true;

                // The busy flag stays set until the owner calls Activate.
                viewModel.IsBusy = true;
                _onFilterUpdated();
            }
        }

        /// <summary>
        /// Occurs on Check Button clicked
        /// </summary>
        private void ToggleButton_OnUnchecked(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as CatalogFilterViewModel;

            var checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                CatalogFilter filter = checkBox.DataContext as CatalogFilter;
                // The filter is cleared first so that the count below reflects the state after
                // unchecking.
                filter.Selected = false;

                // Can't uncheck if only one selected
                if (viewModel.GetFilterCollection().Count(a => a.FilterType == filter.FilterType && a.Selected) == 0)
                {
                    // No filter of this type is still selected. For example, with two takeoff
                    // systems of which only this one was selected, the count is 0. The box and the
                    // filter are restored, with the flag raised so the Checked event fired by
                    // setting IsChecked does not run the callback.
                    _suppressCheckedEvent = true;
                    checkBox.IsChecked = true;
                    filter.Selected = true;
                    _suppressCheckedEvent = false;

                    var messageService = ServiceLocatorHelper.Instance.MessageService;
                    // Only the takeoff system type gets its own message; every other filter type
                    // gets the estimating system message.
                    if (filter.FilterType == CatalogFilterType.TakeoffSystem)
                    {
                        messageService.ShowError(this, "You must select at least one takeoff system", "Error");
                    }
                    else
                    {
                        messageService.ShowError(this, "You must select at least one estimating system", "Error");
                    }

                    // Returns without setting the busy flag or running the callback, since the
                    // selection ends up unchanged.
                    return;
                }

                viewModel.IsBusy = true;
                _onFilterUpdated();
            }
        }
        #endregion

        #region Implementation of ICatalogFilterView

        /// <summary>
        ///     Shows the view as application modal dialog.
        /// </summary>
        public void ShowDialogEx()
        {
            // Blocks until the dialog closes; read Result afterwards.
            ShowDialog();
        }

        /// <summary>
        ///     Marks the view model as no longer busy.
        /// </summary>
        public void Activate()
        {
            // Counterpart to the check box handlers, which set IsBusy before running the filter
            // callback.
            var viewModel = DataContext as CatalogFilterViewModel;
            viewModel.IsBusy = false;
        }

        #endregion
    }
}
