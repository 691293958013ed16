namespace renlaVio.Bridge.Presentation.Views
{
    #region using directives

    using System.ComponentModel.Composition;
    using System.Waf.Applications;
    using System.Windows;
    using Application.ViewModels;
    using Application.Views;
    using Bridge.Common;
    using Core.Services;
    using DevExpress.Xpf.Core;
    using Infrastructure.Settings;
    using CommonServiceLocator;
    using UILib;

    #endregion

    /// <summary>
    /// Interaction logic for SelectEstimateProjectView.xaml
    /// </summary>
    [Export(typeof(ISelectEstimateProjectView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SelectEstimateProjectView : DXWindow, ISelectEstimateProjectView
    {
        #region Private Members
        /// <summary>
        /// The Window Layout helper.
        /// </summary>
        private readonly ModalWindowLayoutHelper _windowLayoutHelper;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the SelectEstimateProjectView class.
        /// </summary>
        public SelectEstimateProjectView()
        {
            InitializeComponent();
            // The main window becomes owner only while it is visible; owning a hidden window would
            // hide this dialog with it.
            if (System.Windows.Application.Current.MainWindow.IsVisible)
            {
                Owner = System.Windows.Application.Current.MainWindow;
            }

            // Layout is restored before the window is shown, so the saved size and position apply
            // from the first frame.
            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            _windowLayoutHelper.RestoreLayout(true);

            // OnLoaded runs after the view is loaded, so the view model can rely on the bound
            // controls existing.
            Loaded += (s, e) =>
            {
                if (DataContext != null)
                {
                    (DataContext as SelectEstimateProjectViewModel).OnLoaded();
                }
            };
        }
        #endregion

        #region ISelectEstimateProjectView Members

        /// <summary>
        ///  Show Modal Dialog
        /// </summary>
        public void ShowDialogEx()
        {            
            ShowDialog();
        }

        public void UpdateSelectBridgeLabel()
        {
            
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Occurs when the Ok button is clicked .
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var selectEstimateProjectViewModel = DataContext as SelectEstimateProjectViewModel;
            // The dialog stays open until the view model confirms a project is selected.
            if (selectEstimateProjectViewModel != null && selectEstimateProjectViewModel.EstimateProjectSelected())
            {
                // Cancelling the warning returns without setting DialogResult, so the dialog stays
                // open for another choice.
                if (!ServiceLocatorHelper.Instance.MessageService.ShowWarning(null,
                   "You are about to refresh ALL assignment counts for this project to match the current estimate. Okay to continue?", "Warning",
                   false, "", MessageBoxButton.OKCancel, false, true))
                    return;

                // Setting DialogResult to true is what ShowDialog reports back as confirmation.
                DialogResult = true;
                Close();
            }
        }

      

        /// <summary>
        /// Occurs when the Cancel button is clicked .
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }       

       
      
       #endregion
    }
}
