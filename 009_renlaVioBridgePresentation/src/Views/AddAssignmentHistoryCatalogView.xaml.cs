/*
 * Dialog for adding or editing an assignment history catalog, exported through MEF as a new
 * instance per request. The constructor picks an owner among the open windows and focuses the name
 * box. Loading starts the view model's InitAsync, and the OK, Delete and Cancel buttons hand their
 * work to the view model and close the dialog with a DialogResult. While the view model reports
 * IsBusy, closing and deleting are refused. Each progress method wraps its work in the window's
 * dispatcher, and the name box rejects edits containing characters that are invalid in file names
 * or paths.
 */
namespace renlaVio.Bridge.Presentation.Views
{
    #region

    using System;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Forms;

    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Editors.Settings;

    using renlaVio.Bridge.Application.ViewModels;
    using renlaVio.Bridge.Application.Views;

    #endregion

    /// <summary>
    ///     Interaction logic for AddAssignmentHistoryCatalogView.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAddAssignmentHistoryCatalogView))]
    public partial class AddAssignmentHistoryCatalogView : DXWindow, IAddAssignmentHistoryCatalogView
    {
        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="AddAssignmentHistoryCatalogView" /> class.
        /// </summary>
        public AddAssignmentHistoryCatalogView()
        {
            this.InitializeComponent();
            // The first matching window becomes the owner and the loop stops; if none matches,
            // Owner stays unset. Because of the grouping, the visibility check applies only to the
            // create bridge, edit bridge and export titles, so a window titled with the import
            // label matches whether or not it is visible.
            foreach (Window wnd in System.Windows.Application.Current.Windows)
            {
                if ((wnd.IsVisible
                     && (string.Equals(wnd.Title, renlaVio.Bridge.Common.Properties.Resources.CreateBridgeTitle, StringComparison.InvariantCultureIgnoreCase)
                         || string.Equals(wnd.Title, renlaVio.Bridge.Common.Properties.Resources.EditBridgeTitle, StringComparison.InvariantCultureIgnoreCase)
                         || string.Equals(wnd.Title, renlaVio.Bridge.Common.Properties.Resources.ExportAssignmentHistoryTitle, StringComparison.InvariantCultureIgnoreCase)))
                    || string.Equals(wnd.Title, renlaVio.Bridge.Common.Properties.Resources.ImportAssignmentHistoryLabel, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.Owner = wnd;
                    break;
                }
            }

            this.txtName.Focus();
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// The on load.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            ((AddAssignmentHistoryCatalogViewModel)this.DataContext).InitAsync();
        }

        #endregion

        #region IView Members

        /// <summary>
        ///     The show dialog ex.
        /// </summary>
        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        /// <summary>
        /// The btn ok_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private async void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Cursor currentCursor = null;
            var viewModel = this.DataContext as AddAssignmentHistoryCatalogViewModel;
            if (viewModel != null)
            {
                // Keeps the previous WinForms cursor so it can be restored after the save;
                // DoEvents pumps pending messages so the wait cursor appears before the await.
                currentCursor = System.Windows.Forms.Cursor.Current;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();
                // Save receives OnSaveCompleted as a callback, so the dialog closes there rather
                // than here. Once the save task completes, the previous cursor comes back and the
                // wait cursor is turned off.
                await viewModel.Save(this.OnSaveCompleted);
                System.Windows.Forms.Cursor.Current = currentCursor;
                System.Windows.Forms.Application.UseWaitCursor = false;
                System.Windows.Forms.Application.DoEvents();
                currentCursor = null;
            }
        }

        /// <summary>
        /// The on save completed.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        private void OnSaveCompleted(bool result)
        {
            // A false result leaves the dialog open. Dispatcher.Invoke runs the close on the
            // window's thread, whichever thread invokes the callback.
            if (result)
            {
                this.Dispatcher.Invoke(
                    new Action(
                        () =>
                            {
                                this.DialogResult = true;
                                this.Close();
                            }));
            }
        }

        /// <summary>
        /// The btn cancel_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.Invoke(
                new Action(
                    () =>
                        {
                            this.DialogResult = false;
                            this.Close();
                        }));
        }

        /// <summary>
        /// The btn delete_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private async void btnDelete_Click(object sender, RoutedEventArgs e)
        {
             
            var viewModel = this.DataContext as AddAssignmentHistoryCatalogViewModel;
            // Ignored while the view model is busy, so a delete cannot start during a running
            // operation. The dialog closes with a true DialogResult only when DeleteAsync reports
            // success.
            if (viewModel != null && !viewModel.IsBusy)
            {
                if (await viewModel.DeleteAsync())
                {
                    this.DialogResult = true;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// The update progress manager type.
        /// </summary>
        /// <param name="isInderminateProgress">
        /// The is inderminate progress.
        /// </param>
        public void UpdateProgressManagerType(bool isInderminateProgress)
        {
            this.Dispatcher.Invoke(
             new Action(
                 () =>
                 {
                     // The marquee style shows indeterminate progress; null removes it so the bar
                     // uses its default style again.
                     if (isInderminateProgress)
                     {
                         this.progressBar.StyleSettings = new ProgressBarMarqueeStyleSettings();
                     }
                     else
                     {
                         this.progressBar.StyleSettings = null;
                     }
                 }));
        }

        /// <summary>
        /// The set progress manager maximum.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public void SetProgressManagerMaximum(double value)
        {
            this.Dispatcher.Invoke(
                     new Action(
                         () =>
                         {
                             // Value is reset to 0 before the new maximum is applied, so the bar
                             // starts empty. The nested UpdateProgressManagerType call runs
                             // inline, because Dispatcher.Invoke on the dispatcher's own thread
                             // executes directly, and it switches the bar back to determinate.
                             // Example: SetProgressManagerMaximum(50) followed by
                             // SetProgressManagerValue(25) shows the bar half full.
                             this.progressBar.Value = 0;
                             this.progressBar.Maximum = value;
                             this.UpdateProgressManagerType(false);
                         }));
        }

        /// <summary>
        /// The set progress manager value.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        public void SetProgressManagerValue(double value)
        {
            this.Dispatcher.Invoke(
            new Action(
                () =>
                {
                    this.progressBar.Value = value;
                }));
        }

        #endregion

        /// <summary>
        ///     The edit mode.
        /// </summary>
        public void EditMode()
        {
            // Only the caption changes, and it is a fixed string rather than a resource.
            this.Title = "Edit Assignment History Catalog";
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            var viewModel = this.DataContext as AddAssignmentHistoryCatalogViewModel;
            // Cancelling while IsBusy keeps the window open until the running save or delete
            // finishes. This covers a close from the title bar as well as one started by the
            // Cancel button.
            e.Cancel = viewModel.IsBusy;
        }

        private void txtName_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            if (e.NewValue != null)
            {
                // Each typed character is checked against both the invalid file-name and the
                // invalid path characters. One hit cancels the whole edit, so the previous text
                // stays. Example: "a/b" is refused because '/' is not allowed in file names, while
                // "a-b" passes.
                char[] invalidchars = e.NewValue.ToString().ToCharArray();
                foreach (char invalidchar in invalidchars)
                {
                    if (Path.GetInvalidFileNameChars().Contains(invalidchar) || Path.GetInvalidPathChars().Contains(invalidchar))
                    {
                        e.Handled = true;
                        e.IsCancel = true;
                        break;
                    }
                }
            }
        }
    }
}
