#region Imports

using System.ComponentModel.Composition;
using System.Windows;
using renlaVio.Bridge.Application.Views;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Application.ViewModels;

#endregion

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for BridgeLicensePrompt.xaml
    /// </summary>
    [Export(typeof(IBridgeLicensePrompt))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class BridgeLicensePrompt : DXWindow, IBridgeLicensePrompt
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BridgeLicensePrompt"/> class.
        /// </summary>
        public BridgeLicensePrompt()
        {
            this.InitializeComponent();
            // An owner is set only when the main window is visible; a hidden owner would also hide
            // this prompt.
            if (System.Windows.Application.Current.MainWindow.IsVisible)
                this.Owner = System.Windows.Application.Current.MainWindow;
            this.Closing += (sender, args) =>
            {
                if (this.Owner != null)
                {
                    this.Owner.Activate();
                }
            };
        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Closes with true only when one of the two products is chosen; otherwise the view
            // model shows its validation error.
            if (this.DataContext is BridgeLicensePromptViewModel bridgeLicensePromptViewModel)
            {
                if (bridgeLicensePromptViewModel.BridgeSelected || bridgeLicensePromptViewModel.MPLSelected)
                {
                    this.DialogResult = true;
                    this.Close();
                }
                else
                {
                    bridgeLicensePromptViewModel.DisplayValidationError();
                }
            }
        }

        /// <summary>
        /// Shows the dialog ex.
        /// </summary>
        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        /// <summary>
        /// Requires DataContext to be a BridgeLicensePromptViewModel once a radio button can be
        /// checked.
        /// </summary>
        private void mplInstaller_Checked(object sender, RoutedEventArgs e)
        {
            (this.DataContext as BridgeLicensePromptViewModel).SelectMPL();
        }

        private void bridgeInstaller_Checked(object sender, RoutedEventArgs e)
        {
            (this.DataContext as BridgeLicensePromptViewModel).SelectBridge();
        }
    }
}
