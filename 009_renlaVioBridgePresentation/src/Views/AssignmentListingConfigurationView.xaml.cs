/*
 * A modal dialog for adding or deleting saved assignment listing configurations. When the window
 * loads, it sets its context help keyword from the view model's ViewType. OK asks the view model
 * to save the option. Delete passes the list box's selected configurations to the view model. In
 * both cases the window closes with a true dialog result only when the view model call returns
 * true, and otherwise stays open for correction.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Application.Commands;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.UILib;

namespace renlaVio.Bridge.Presentation.Views
{
    [Export(typeof(IAssignmentListingConfigurationView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class AssignmentListingConfigurationView : DXWindow, IAssignmentListingConfigurationView
    {
        public AssignmentListingConfigurationView()
        {
            InitializeComponent();

            Owner = System.Windows.Application.Current.MainWindow;

            // The keyword is chosen on Loaded, so it follows whatever DataContext the window has
            // by then. A null DataContext, or any ViewType other than AddNew or Delete, leaves the
            // help keyword unset.
            Loaded += (s, e) =>
                          {
                              if (DataContext != null)
                              {
                                  var viewModel = DataContext as AssignmentListingConfigurationViewModel;
                                  if (viewModel.ViewType == CustomAssignmentViewCommandType.AddNew)
                                  {
                                      BridgeHelpProvider.SetKeyword(this, "CustomAssignment.html#AddNew");
                                  }
                                  else if (viewModel.ViewType == CustomAssignmentViewCommandType.Delete)
                                  {
                                      BridgeHelpProvider.SetKeyword(this, "DeleteCustomAssignment.html");
                                  }
                              }
                          };
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        /// <summary>
        /// The assemblies option is unchecked before its enabled state changes. Disabling it
        /// therefore never leaves a checked box the user cannot clear, and enabling it also starts
        /// unchecked.
        /// </summary>
        public void SetAssemblyOptionVisibilityState(bool value)
        {
            checkEditAssemblies.IsChecked = false;
            checkEditAssemblies.IsEnabled = value;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AssignmentListingConfigurationViewModel;
            if (viewModel != null)
            {
                if (viewModel.SaveAssignmentViewOption())
                {
                    DialogResult = true;
                    Close();
                }
            }
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // The multi-selection is copied into a typed list before the view model is asked. Cast
            // throws if any selected entry is not an AssignmentListingConfiguration. An empty
            // selection produces an empty list that is still passed on.
            IList<AssignmentListingConfiguration> assignmentListingConfigurationCollection = listBoxAssignmentListingConfiguration.SelectedItems.Cast<AssignmentListingConfiguration>().ToList();

            var viewModel = DataContext as AssignmentListingConfigurationViewModel;
            if (viewModel != null)
            {
                if (viewModel.DeleteAssignmentViewOption(assignmentListingConfigurationCollection))
                {
                    DialogResult = true;
                    Close();
                }
            }
        }
    }
}
