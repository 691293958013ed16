/*
 * Runs a modal dialog that asks whether a mapped name should replace or be appended to the
 * existing one. SetResourceType sets the wording: item description for items and assembly name for
 * any other type. The chosen option is kept in the view model in DataContext, which the radio
 * buttons update. OK closes the dialog only when one of the options is set. The window restores
 * its saved layout when built and saves it again on closing.
 */
namespace renlaVio.Bridge.Presentation.Views
{
    #region using directives

    using System;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Waf.Applications;
    using System.Windows;
    using Application.ViewModels;
    using Application.Views;
    using Bridge.Common;
    using Core.Services;
    using DevExpress.Xpf.Core;
    using CommonServiceLocator;
    using UILib;

    #endregion

    /// <summary>
    /// Interaction logic for SelectVariableMappingType.xaml
    /// </summary>
    [Export(typeof(ISelectVariableMappingTypeView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SelectVariableMappingType : DXWindow, ISelectVariableMappingTypeView
    {
        #region Private Members

        /// <summary>
        /// The Window Layout helper.
        /// </summary>
        private readonly ModalWindowLayoutHelper _windowLayoutHelper;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the SelectVariableMappingType class.
        /// </summary>
        public SelectVariableMappingType()
        {
            InitializeComponent();
            // The main window is the default owner. A visible window whose title matches the
            // export assignment history title, ignoring case, replaces it, and the first such
            // window found is used.
            Owner = System.Windows.Application.Current.MainWindow;

            foreach (Window w in System.Windows.Application.Current.Windows)
            {
                if (w.IsVisible && String.Equals(w.Title, Bridge.Common.Properties.Resources.ExportAssignmentHistoryTitle, StringComparison.InvariantCultureIgnoreCase))
                {
                    Owner = w;
                    break;
                }
            }

            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            _windowLayoutHelper.RestoreLayout(true);

            // Saves the layout on closing and activates the owner so focus goes back to the window
            // that opened this dialog.
            Closing += (sender, args) =>
            {
                _windowLayoutHelper.SaveLayout();
                if (Owner != null)
                    Owner.Activate();

            };
        }
        #endregion

        #region ISelectVariableMappingTypeView Members        
        /// <summary>
        /// Occurs when the Ok button is clicked .
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var selectEstimateProjectViewModel = DataContext as SelectVariableMappingTypeViewModel;
            // With no view model of this type as DataContext, OK does nothing and the dialog stays
            // open.
            if (selectEstimateProjectViewModel != null)
            {
                if (selectEstimateProjectViewModel.ReplaceOptionSelected || selectEstimateProjectViewModel.AppendOptionSelected)
                {
                    DialogResult = true;
                    Close();
                }
                else
                {
                    // With neither option chosen, the dialog stays open and the view model shows
                    // the error.
                    selectEstimateProjectViewModel.DisplayValidationError();
                }
            }
        }

        /// <summary>
        ///  Show Modal Dialog
        /// </summary>
        public void ShowDialogEx()
        {
            ShowDialog();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Checking a radio button records the choice in the view model, which OK then reads.
        /// </summary>
        private void replaceAssemblyName_Checked(object sender, RoutedEventArgs e)
        {
            (DataContext as SelectVariableMappingTypeViewModel).SelectReplaceOption();
        }

        private void appendAssemblyName_Checked(object sender, RoutedEventArgs e)
        {
            (DataContext as SelectVariableMappingTypeViewModel).SelectAppendOption();
        }

        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var viewModel = (DataContext as SelectVariableMappingTypeViewModel);
            // A null default leaves both buttons unchecked; true checks append and false checks
            // replace. Setting IsChecked raises Checked, so the view model is updated through the
            // handlers above.
            if (viewModel.DefaultOptionUpdatedAsAppend != null)
            {
                if (viewModel.DefaultOptionUpdatedAsAppend.Value)
                {
                    appendAssemblyName.IsChecked = true;
                }
                else
                {
                    replaceAssemblyName.IsChecked = true;
                }
            }

            // When the view model does not allow cancelling, the Cancel button is hidden, so the
            // dialog must be closed through OK.
            if (!viewModel.CanCancel)
                btnCancel.Visibility = Visibility.Collapsed;
        }

        public void SetResourceType(ResourceType resourceType)
        {
            // Item gets the item description wording; every other resource type gets the assembly
            // wording.
            if (resourceType == ResourceType.Item)
            {
                txtMessage.Text = "You can replace or append the Item description:";
                Title = "Item Description Mapping";
            }
            else
            {
                txtMessage.Text = "You can replace or append the assembly name:";
                Title = "Assembly Mapping";
            }
        }
        #endregion
    }
}
