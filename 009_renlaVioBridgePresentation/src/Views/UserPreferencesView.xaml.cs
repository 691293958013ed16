/*
 * Code-behind for the preferences dialog. It takes the main window as owner when that window is
 * visible and enables its WBS code box from the view model's link choice once loaded. On OK it
 * asks the view model to save before closing with a true result. Cancel closes without saving, and
 * either way focus goes back to the owner. The asynchronous preference hooks are empty.
 */
using System.ComponentModel.Composition;
using System.Windows;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for UserPreferencesView.xaml
    /// </summary>
    [Export(typeof(IUserPreferencesView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class UserPreferencesView : DXWindow, IUserPreferencesView
    {
        public UserPreferencesView()
        {
            this.InitializeComponent();
            // WPF refuses an owner window that has not been shown, so the owner is set only when
            // the main window is visible.
            if (System.Windows.Application.Current.MainWindow.IsVisible)
            {
                this.Owner = System.Windows.Application.Current.MainWindow;
            }

            // The bindings have set the link choice by the time the window loads.
            this.Loaded += (sender, args) => this.UpdateSecondaryMeasurementConfigControls();
            // Reactivates the owner on closing so focus returns to it rather than to another
            // application.
            this.Closing += (sender, args) => this.Owner?.Activate();
        }

        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        /// <summary>
        /// No settings class holds an asynchronous preference, so there is no control to act on.
        /// </summary>
        public void EnableAsyncPreference()
        {
        }

        public void DisableAsyncPreference()
        {
        }

        public void SetAssemblyOptionVisibilityState(bool value)
        {
            // This changes only whether the check box can be used, not its value.
            chkShowWarningForSelectAtTakeoffDefaults.IsEnabled = value;
        }

        public void UpdateSecondaryMeasurementConfigControls()
        {
            // The box is disabled when the flag is false or when no UserPreferencesViewModel is
            // the DataContext.
            txtWbsCode.IsEnabled = (this.DataContext as UserPreferencesViewModel)?.LinkSecondaryMeasurementUsingWbsCode == true;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as UserPreferencesViewModel)?.SaveSettings();
            // Settings are saved before the result is set. The Cancel path below saves nothing.
            this.DialogResult = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
