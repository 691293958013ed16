using System.Windows;
using Sage.JobCostIntegration.MVVMInfrastructure.Events;

namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Summary description for Window
    /// </summary>
    public partial class ExportErrorsWindow
    {
		#region Constructor

		/// <summary>
		/// Creates an instance of the ExportErrorsWindow class.
		/// </summary>
		/// <param name="viewModel">The view model that supplies the error lines.</param>
		public ExportErrorsWindow(ExportErrorsWindowViewModel viewModel)
        {
            // Set the view model as the data context
            ViewModel = viewModel;

            // Initialize the components
            InitializeComponent();

            // Set up the event handlers
            ViewModel.CloseViewEvent += ViewModel_CloseViewEvent;
        }

        #endregion //Constructor

        #region Properties

        /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ExportErrorsWindowViewModel"]/ViewModel/*'/>
        public ExportErrorsWindowViewModel ViewModel
        {
            // Returns null if DataContext was later set to something other than this view model
            // type.
            get => DataContext as ExportErrorsWindowViewModel;
            // Private, so the view model can be supplied only through the constructor.
            private set => DataContext = value;
        }

        #endregion //Properties

        #region Methods

        /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ExportErrorsWindowViewModel"]/ViewModel_CloseViewEvent/*'/>
        private void ViewModel_CloseViewEvent(object sender, CloseViewEventHandlerArgs e)
        {
            // Closes without using the DialogResult value carried by the event args.
            Close();
        }

        #endregion //Methods
    }
}
