/*
 * Shows a modal confirmation window, exported through MEF as a new instance for each import. It
 * attaches to the first visible UserPreference window and opens at that window's top-left corner.
 * OK closes it with a true DialogResult only when ConfirmSettingsOptionViewModel.CanClose agrees,
 * and closing hands focus back to the owner.
 */
using System.ComponentModel.Composition;
using System.Windows;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    /// <summary>
    /// Interaction logic for ConfirmSettingsOption.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(IConfirmSettingsOption))]
    public partial class ConfirmSettingsOption : DevExpress.Xpf.Core.DXWindow, IConfirmSettingsOption
    {
        public ConfirmSettingsOption()
        {
            this.InitializeComponent();

            // If no UserPreference window is visible, Owner stays null and the window keeps its
            // default placement.
            foreach (Window window in Application.Current.Windows)
            {
                if (window.IsVisible && window is UserPreference)
                {
                    this.Owner = window;
                    this.Left = this.Owner.Left;
                    this.Top = this.Owner.Top;
                    break;
                }
            }

            this.Closing += (sender, args) =>
            {
                if (this.Owner != null)
                {
                    this.Owner.Activate();
                }
            };
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if ((this.DataContext as ConfirmSettingsOptionViewModel).CanClose())
            {
                // Setting DialogResult makes ShowDialog return true to the caller; when CanClose
                // refuses, the dialog stays open.
                this.DialogResult = true;
                Close();
            }
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }
    }
}
