/*
 * A modal dialog for choosing concurrent licenses from a grid. The window keeps its own list of
 * selected SbLicense objects. The list is seeded on Loaded from the view model's licenses already
 * flagged IsSelected, and row double-clicks toggle entries in it. OK passes the list to the view
 * model's Save while a wait cursor is shown. Two checkboxes act as mutually exclusive options, and
 * choosing offline use fills in a default end date and time when none has been entered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using System.Windows.Input;
using DevExpress.Xpf.Grid.LookUp;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using System.Windows.Interactivity;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Model;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.UILib; 

namespace renlaVio.Bridge.Presentation.Views
{
    [Export(typeof(IConcurrentLicenseSelectionView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ConcurrentLicenseSelectionView : DXWindow, IConcurrentLicenseSelectionView
    {
        /// <summary>
        /// Holds the licenses the user has chosen. It is seeded on load, changed by double-clicks,
        /// and handed to Save on OK.
        /// </summary>
        private List<SbLicense> _selectedLicenseCollection;

        public ConcurrentLicenseSelectionView()
        {
            InitializeComponent();
            GridControl.AllowInfiniteGridSize = true;
            // Ownership is skipped when there is no main window or when this window is itself the
            // main window, because WPF rejects a window as its own owner.
            if (System.Windows.Application.Current.MainWindow != null && !(System.Windows.Application.Current.MainWindow is ConcurrentLicenseSelectionView))
            {
                Owner = System.Windows.Application.Current.MainWindow;
            }
            Interaction.GetBehaviors(this.tvLicenses).Add(new FocusNullRowBehavior());//For Forcing Null row focus when Grid is loaded.
            this.tvLicenses.RowStyle = null; // To care have consistent behaviour of Grid rows
            _selectedLicenseCollection = new List<SbLicense>();
            Closing += delegate(object sender, System.ComponentModel.CancelEventArgs args)
            {
                if (Owner != null)
                {
                    Owner.Activate();
                }
            };
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // A WinForms wait cursor is shown around the save. DoEvents lets the cursor change
            // take effect before Save starts and again after it is restored.
            var previousCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            System.Windows.Forms.Application.UseWaitCursor = true;
            System.Windows.Forms.Application.DoEvents();
            var viewModel = DataContext as ConcurrentLicenseSelectionViewModel;
            if (viewModel != null)
            {
                // On success the window closes first and the status report is shown after that. On
                // failure the dialog stays open and the current selection is kept.
                viewModel.Save(_selectedLicenseCollection, result =>
                    {
                        if (result)
                        {
                            Close();
                            viewModel.DisplayStatusReport();
                        }
                    });
            }
            System.Windows.Forms.Cursor.Current = previousCursor;
            System.Windows.Forms.Application.UseWaitCursor = false;
            System.Windows.Forms.Application.DoEvents();
        }

        private void tvLicenses_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Double-clicks with the right mouse button change nothing.
            if (e.ChangedButton == MouseButton.Right)
                return;
            // The license is read from the focused row's data, not from the event arguments. A row
            // whose item is not an SbLicense is ignored.
            var rows = this.tvLicenses.GetRowElementByRowHandle(this.tvLicenses.FocusedRowHandle);
            var license = ((RowData)rows.DataContext).Row as SbLicense;

            if (license != null)
            {
                // Selection is matched by product abbreviation, ignoring case. If a selected entry
                // for the same product exists, it is unflagged; otherwise this license is flagged
                // and added. Example: with a selected license for product "abc", double-clicking a
                // row for product "ABC" unflags the earlier entry.
                var selectedRow = _selectedLicenseCollection.FirstOrDefault(lic => (String.Equals(lic.Product.Abbreviation, license.Product.Abbreviation, StringComparison.InvariantCultureIgnoreCase)) && (lic.IsSelected));

                if (selectedRow != null)
                {
                    selectedRow.IsSelected = false;
                    _selectedLicenseCollection.Remove(license);
                }
                else
                {
                    license.IsSelected = true;
                    _selectedLicenseCollection.Add(license);
                }
            }
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        private void ConcurrentLicenseSelectionView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Pre-selected licenses are copied into the local list, so Save receives them even if
            // the user double-clicks nothing.
            var preSelectedLicenses = (DataContext as ConcurrentLicenseSelectionViewModel).SbLicenseCollection.Where(a => a.IsSelected).ToList();
            if (preSelectedLicenses.Any())
            {
                foreach (var license in preSelectedLicenses)
                {
                    _selectedLicenseCollection.Add(license);
                }
            }
        }

        private void chkbxLicensesForOfflineUse_Checked(object sender, RoutedEventArgs e)
        {
            // Checking either box clears the other. When the offline end date box is empty, the
            // current local date and time are written to the view model in short format as
            // defaults.
            chkbxLicensesNow.IsChecked = false;
            if (String.IsNullOrEmpty(this.txtLicensesForOfflineUseToDate.Text))
            {
                var vm = (DataContext as ConcurrentLicenseSelectionViewModel);
                vm.ConcurrentLicenseConfiguration.LicensesForOfflineUseToDateString = DateTime.Now.ToShortDateString();
                vm.ConcurrentLicenseConfiguration.LicensesForOfflineUseToTimeString = DateTime.Now.ToShortTimeString();
            }
        }

        private void chkbxLicensesNow_Checked(object sender, RoutedEventArgs e)
        {
            chkbxLicensesForOfflineUse.IsChecked = false;
        }
    }
}
