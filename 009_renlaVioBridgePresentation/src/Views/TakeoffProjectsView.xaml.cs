/*
 * Code-behind for a modal project dialog, exported through MEF as a non-shared view. It is
 * parented to the main window when possible and hands focus back to that window on closing. The OK
 * handler closes it with a true result only after the view model confirms a project is selected.
 */
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using System.ComponentModel.Composition;

namespace renlaVio.Bridge.Presentation.Views
{
    [Export(typeof(ITakeoffProjectsView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TakeoffProjectsView : DevExpress.Xpf.Core.DXWindow, ITakeoffProjectsView
    {
        public TakeoffProjectsView()
        {
            InitializeComponent();

            // The owner is set only when the main window is visible, so the dialog can open before
            // that window is shown; in that case there is no owner to reactivate.
            if (System.Windows.Application.Current.MainWindow.IsVisible)
            {
                Owner = System.Windows.Application.Current.MainWindow;
            }

            Closing += (sender, args) =>
            {
                // Transfer focus back to main window, so that user can continue without re-focus
                if (Owner != null)
                    Owner.Activate();
            };
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        private void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var viewModel = DataContext as TakeoffProjectsViewModel;

            if (viewModel != null)
            {
                // The dialog stays open when DataContext is not a TakeoffProjectsViewModel or when
                // no project is selected.
                if (viewModel.IsProjectSelected())
                {
                    DialogResult = true;
                    Close();
                }
            }
        }
    }
}
