namespace Sage.JobCostIntegration
{
    using System.Windows;

    using Sage.JobCostIntegration.MVVMInfrastructure.Events;

    /// <summary>
    /// Interaction logic for ExportErrorsWindow.xaml
    /// </summary>
    public partial class ExportErrorsWindow : Window
    {
        /// <summary>
        /// The view model becomes the DataContext that the XAML binds ErrorTextLines and both
        /// commands to. OK reaches this window through CloseViewEvent and closes it.
        /// </summary>
        public ExportErrorsWindow(ExportErrorsWindowViewModel vm)
        {
            this.ViewModel = vm;
            this.InitializeComponent();

            // Wire up close event for View Model to send the call through View
            // This is specifically here to work around the issue where the ViewModel would
            // trigger a Close only once.
            this.ViewModel.CloseViewEvent += new CloseViewEventHandler(this.ViewModel_CloseViewEvent);
        }

        private void ViewModel_CloseViewEvent(object sender, Sage.JobCostIntegration.MVVMInfrastructure.Events.CloseViewEventHandlerArgs args)
        {
            this.Close();
        }

        /// <summary>
        /// Reads back DataContext, so this is null if DataContext is later set to another type.
        /// </summary>
        public ExportErrorsWindowViewModel ViewModel
        {
            get { return  this.DataContext as ExportErrorsWindowViewModel; }
            private set { this.DataContext = value; }
        }
    }
}
