using System.ComponentModel.Composition;
using System.Windows;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for AddNotesView.xaml
    /// </summary>
    [Export(typeof(IAddNotesView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class AddNotesView : DXWindow, IAddNotesView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddNotesView"/> class.
        /// </summary>
        public AddNotesView()
        {
            this.InitializeComponent();
            // The main window owns the dialog so it centres on it and is reactivated on close.
            this.Owner = System.Windows.Application.Current.MainWindow;
            // Focus is requested before the window is shown, so the notes box can receive focus
            // once it appears.
            this.txtBoxNotes.Focus();
            this.Closing += (sender, args) =>
            {
                if(this.Owner != null)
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
            // OK closes only when a notes view model is bound; the notes themselves are not
            // checked.
            if (this.DataContext is AddNotesViewModel)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        /// <summary>
        /// Shows the dialog ex.
        /// </summary>
        public void ShowDialogEx()
        {
            this.ShowDialog();
        }
    }
}
