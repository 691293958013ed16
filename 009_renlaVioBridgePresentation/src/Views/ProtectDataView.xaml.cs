/*
 * A modal window for protecting data. It is always owned by the main window and restores its saved
 * layout when it is constructed. The view model loads on Loaded, and the OK and generate-password
 * buttons call into ProtectDataViewModel. On closing, it saves the layout and then reactivates the
 * owner.
 */
#region References

using System.ComponentModel.Composition;
using System.Waf.Applications;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.UILib;

#endregion

namespace renlaVio.Bridge.Presentation.Views
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IProtectDataView))]

    /// <summary>
    /// Interaction logic for ProtectDataView.xaml
    /// </summary>
    public partial class ProtectDataView : DXWindow, IProtectDataView
    {
        #region Fields

        /// <summary>
        /// Created in the constructor with this window. It is used twice: to restore the layout at
        /// construction and to save it on Closing.
        /// </summary>
        private readonly ModalWindowLayoutHelper _windowLayoutHelper;

        #endregion

        #region Constructors

        public ProtectDataView()
        {
            this.InitializeComponent();
            Owner = System.Windows.Application.Current.MainWindow;
            this._windowLayoutHelper = new ModalWindowLayoutHelper(this);
            // The layout is restored before the window is shown, so a saved size or position
            // applies from the first frame.
            this._windowLayoutHelper.RestoreLayout(true);
            this.Loaded += this.ProtectDataView_Loaded;
            this.Closing += (sender, args) =>
            {
                // The layout is saved before the owner is reactivated, on every close path,
                // including closing the window from its title bar.
                this._windowLayoutHelper.SaveLayout();
                if (this.Owner != null)
                    this.Owner.Activate();
            };
        }

        #endregion

        #region Methods

        private void ProtectDataView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            (this.DataContext as ProtectDataViewModel).Load();
        }

        private void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ProtectDataViewModel context = this.DataContext as ProtectDataViewModel;
            // Save is skipped when the DataContext is not a ProtectDataViewModel. This handler
            // neither sets DialogResult nor closes the window.
            if (context != null)
                context.Save();
        }

        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        #endregion

        private void btnGeneratePassword_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            (this.DataContext as ProtectDataViewModel).GenerateTempPassword();
        }
    }
}
