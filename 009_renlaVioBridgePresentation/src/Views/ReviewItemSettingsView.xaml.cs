/*
 * Code-behind for a modal dialog, exported through MEF as a non-shared view so that each import
 * gets a new window. The constructor ties it to the main window, and ShowDialogEx blocks until it
 * closes. Closing happens with a true result in two ways: the OK button, only when the view model
 * reports a selected project, or a double-click on a grid row.
 */
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using System.ComponentModel.Composition;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.NavBar;
using System.Windows;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace renlaVio.Bridge.Presentation.Views
{
    [Export(typeof(IReviewItemSettingsView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ReviewItemSettingsView : DXWindow, IReviewItemSettingsView
    {
        public ReviewItemSettingsView()
        {
            InitializeComponent();

            // The owner is set without checking whether the main window is visible.
            Owner = System.Windows.Application.Current.MainWindow;
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as ReviewItemSettingsViewModel;

            if (viewModel != null)
            {
                // If DataContext is not a ReviewItemSettingsViewModel, or no project is selected,
                // the window stays open.
                if (viewModel.IsProjectSelected())
                {
                    DialogResult = true;
                    Close();
                }
            }
        }

        private void gridView_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Unlike the button, this closes with a true result without asking the view model
            // about the selection.
            DialogResult = true;
            Close();
        }
    }
}
