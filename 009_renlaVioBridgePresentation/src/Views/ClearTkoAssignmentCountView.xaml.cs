/*
 * Confirmation dialog for clearing every takeoff assignment count of a project. The constructor
 * attaches it to the main window when that is visible and has a ModalWindowLayoutHelper restore
 * its layout; on load the view model's OnLoaded runs. OK asks for a second confirmation before
 * closing with a true result, and Cancel closes with false.
 */
namespace renlaVio.Bridge.Presentation.Views
{
    using renlaVio.Bridge.Application.ViewModels;
    using renlaVio.Bridge.Application.Views;
    using renlaVio.Bridge.Common;
    using renlaVio.Bridge.UILib;
    using System.ComponentModel.Composition;
    using System.Windows;

    [Export(typeof(IClearTkoAssignmentCountView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ClearTkoAssignmentCountView : DevExpress.Xpf.Core.DXWindow, IClearTkoAssignmentCountView
    {
        private readonly ModalWindowLayoutHelper _windowLayoutHelper;

        public ClearTkoAssignmentCountView()
        {
            this.InitializeComponent();
            // Owner is set only when the main window is visible; otherwise the dialog has no
            // owner.
            if (System.Windows.Application.Current.MainWindow.IsVisible)
            {
                this.Owner = System.Windows.Application.Current.MainWindow;
            }

            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            _windowLayoutHelper.RestoreLayout(true);
            // OnLoaded runs once the window has loaded, and only if a data context has been
            // assigned by then.
            this.Loaded += (s, e) =>
            {
                if (this.DataContext != null)
                {
                    (this.DataContext as ClearTkoAssignmentCountViewModel).OnLoaded();
                }
            };
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        public void UpdateSelectBridgeLabel()
        {
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            ClearTkoAssignmentCountViewModel dataContext = this.DataContext as ClearTkoAssignmentCountViewModel;
            if (dataContext != null)
            {
                // Nothing happens unless TkoProjectSelected returns true, so the dialog stays
                // open.
                if (dataContext.TkoProjectSelected())
                {
                    bool ok = dataContext.MessageService.ShowWarning(null, "You are about to clear ALL assignment counts for this project. This will reset the takeoff counts to reflect that none of the takeoff measurements have been sent to the estimate. Okay to continue ?", "Warning", false, "", MessageBoxButton.OKCancel, false, true);
                    // Cancelling the warning returns to the dialog without calling OnClose, so the
                    // user can still change the selection or cancel.
                    if (!ok)
                    {
                        return;
                    }

                    // OnClose runs before the dialog result is set, so the view model finishes
                    // before ShowDialog returns to the caller.
                    dataContext.OnClose();
                    this.DialogResult = true;
                    this.Close();
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            var dataContext = this.DataContext as ClearTkoAssignmentCountViewModel;
            // Cancel still calls OnClose, then closes with a false result.
            dataContext.OnClose();
            this.DialogResult = false;
            this.Close();
        }
    }
}
