#region Imports

using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using renlaVio.Bridge.UILib;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Application.ViewModels;

#endregion

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for UpdateAssignmentAttributesView.xaml
    /// </summary>
    [Export(typeof(IUpdateAssignmentAttributesView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class UpdateAssignmentAttributesView : DXWindow, IUpdateAssignmentAttributesView
    {
        /// <summary>
        /// Owns this window's saved size and position; restored on construction and saved on close.
        /// </summary>
        private readonly ModalWindowLayoutHelper _windowLayoutHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateAssignmentAttributesView"/> class.
        /// </summary>
        public UpdateAssignmentAttributesView()
        {
            this.InitializeComponent();
            this.Owner = System.Windows.Application.Current.MainWindow;
            this._windowLayoutHelper = new ModalWindowLayoutHelper(this);
            this._windowLayoutHelper.RestoreLayout(true);
            // Height is forced to 320 after the layout restore, so a saved height never takes
            // effect.
            this.Height = 320;
            this.Loaded += (sender, args) =>
            {
                // Maximize and minimize are hidden and made unclickable rather than removed,
                // keeping the title bar layout of the DXWindow template.
                var buttonMax = (Button)LayoutHelper.FindElementByName(this, DXWindow.ButtonParts.PART_Maximize.ToString());
                buttonMax.IsHitTestVisible = false;
                buttonMax.Opacity = 0;
                var buttonMin = (Button)LayoutHelper.FindElementByName(this, DXWindow.ButtonParts.PART_Minimize.ToString());
                buttonMin.IsHitTestVisible = false;
                buttonMin.Opacity = 0;
            };
            this.Closing += (sender, args) =>
            {
                // Layout is saved on every close, whether by OK, Cancel or Enter.
                this._windowLayoutHelper.SaveLayout();
                this.Owner?.Activate();
            };
        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.SaveSettings();
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        private void SaveSettings()
        {
            // Requires DataContext to be an UpdateAssignmentAttributesViewModel; the view model
            // persists the values before the dialog reports true.
            var UpdateAssignmentAttributesViewModel = this.DataContext as renlaVio.Bridge.Application.ViewModels.UpdateAssignmentAttributesViewModel;
            UpdateAssignmentAttributesViewModel.SaveSettings();
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Shows the dialog ex.
        /// </summary>
        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Handles the key down event of the DXWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void DXWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter saves and closes like OK, since the OK button is not marked as default.
            if (e.Key == Key.Enter)
            {
                this.SaveSettings();
            }
        }
    }
}
