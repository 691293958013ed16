/*
 * A modal DevExpress window that confirms saving a duplicate catalog, shows progress while the
 * save runs, and refuses to close while the view model reports it is busy. The constructor
 * attaches the dialog to a visible "Restore Project" or "Copy Project" window. The OK handler
 * shows a wait cursor and awaits the view model's Save. A callback from Save closes the dialog
 * with a true result only when it reports success. The progress methods all go through the
 * Dispatcher, so they can be called from outside the UI thread.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

using renlaVio.Bridge.Application.Views;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Forms;

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction code for DuplicateCatalogWarning.xaml
    /// </summary>
    [Export(typeof(IDuplicateCatalogWarning))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class DuplicateCatalogWarning : DXWindow, IDuplicateCatalogWarning
    {
        public DuplicateCatalogWarning()
        {
            this.InitializeComponent();

            // Owner is the first visible window whose title matches either name, compared
            // case-insensitively. If none matches, Owner stays null, the dialog opens unowned and
            // OnClosing skips reactivation.
            foreach (Window window in System.Windows.Application.Current.Windows)
            {
                if (window.IsVisible)
                {
                    if (String.Equals(window.Title, "Restore Project", StringComparison.InvariantCultureIgnoreCase) ||
                        String.Equals(window.Title, "Copy Project", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.Owner = window;
                        break;
                    }
                }
            }
            // Keyboard focus starts in the name box, so the user can type immediately.
            this.txtName.Focus();
        }

        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        private async void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as renlaVio.Bridge.Application.ViewModels.DuplicateCatalogWarningViewModel;
            if (viewModel != null)
            {
                // The current Windows Forms cursor is kept in ss so it can be put back once Save
                // completes. DoEvents lets the wait cursor appear before the save starts.
                var ss = System.Windows.Forms.Cursor.Current;
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();

                // Only a true result closes the window, so on failure the dialog stays open for
                // another try. DialogResult and Close are marshalled through Dispatcher.Invoke so
                // they run on the UI thread wherever the callback is raised.
                await viewModel.Save(result =>
                {
                    if (result)
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            this.DialogResult = true;
                            this.Close();
                        }));
                    }
                });
                // This runs after Save's task completes. It restores the saved cursor and clears
                // the application-wide wait cursor.
                System.Windows.Forms.Cursor.Current = ss;
                System.Windows.Forms.Application.UseWaitCursor = false;
                System.Windows.Forms.Application.DoEvents();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// True switches the bar to the marquee (indeterminate) style. False clears StyleSettings
        /// so the bar draws from Value and Maximum again.
        /// </summary>
        public void UpdateProgressManagerType(bool isInderminateProgress)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (isInderminateProgress)
                {
                    this.progressBar.StyleSettings = new DevExpress.Xpf.Editors.ProgressBarMarqueeStyleSettings();
                }
                else
                {
                    this.progressBar.StyleSettings = null;
                }
            }));
        }

        /// <summary>
        /// Value is reset to 0 before Maximum changes, so every new range starts empty, and the bar
        /// then switches to determinate. For example, SetProgressManagerMaximum(200) followed by
        /// SetProgressManagerValue(50) shows the bar a quarter full.
        /// </summary>
        public void SetProgressManagerMaximum(double value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                this.progressBar.Value = 0;
                this.progressBar.Maximum = value;
                this.UpdateProgressManagerType(false);
            }));
        }

        public void SetProgressManagerValue(double value)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                this.progressBar.Value = value;
            }));
        }

        /// <summary>
        /// Setting e.Cancel from IsBusy blocks every way of closing the window, including Cancel
        /// and the title bar, while work runs. Once it is idle, the owner is activated so focus
        /// returns to the window the dialog came from.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            var viewModel = this.DataContext as renlaVio.Bridge.Application.ViewModels.DuplicateCatalogWarningViewModel;
            e.Cancel = viewModel.IsBusy;
            if (!viewModel.IsBusy)
            {
                if (this.Owner != null)
                {
                    this.Owner.Activate();
                }
            }
        }
    }
}
