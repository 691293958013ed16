/*
 * A modal DevExpress window, exported through MEF as ISelectAssemblyMappingTypeView with a new
 * instance per import, that asks the user to choose between a replace option and an append option.
 * The window expects a SelectAssemblyMappingTypeViewModel as its DataContext. Checking either
 * radio button passes the choice to the view model, and on load the view model's stored default
 * preselects a button. OK closes the window with a true result only once an option is chosen.
 */
using System;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.UILib;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Application.Views;

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for SelectAssemblyMappingType.xaml
    /// </summary>
    [Export(typeof(ISelectAssemblyMappingTypeView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SelectAssemblyMappingType : DXWindow, ISelectAssemblyMappingTypeView
    {
        private readonly ModalWindowLayoutHelper _windowLayoutHelper;

        public SelectAssemblyMappingType()
        {
            this.InitializeComponent();
            // The main window is the default owner; a visible window whose title matches
            // ExportAssignmentHistoryTitle, compared ignoring case, takes over so the dialog
            // centers and reactivates on that window instead.
            Owner = System.Windows.Application.Current.MainWindow;

            foreach (Window window in System.Windows.Application.Current.Windows)
            {
                if (window.IsVisible && string.Equals(window.Title, Common.Properties.Resources.ExportAssignmentHistoryTitle, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    Owner = window;
                    break;
                }
            }

            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            _windowLayoutHelper.RestoreLayout();
            // Saving the layout on Closing and reactivating the owner runs for every close path,
            // whether OK, Cancel or the window's close button.
            Closing += (sender, args) =>
            {
                _windowLayoutHelper.SaveLayout();
                if (Owner != null) Owner.Activate();
            };
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as SelectAssemblyMappingTypeViewModel;
            if (viewModel != null)
            {
                // Without a selection the dialog stays open and the view model shows its
                // validation error; if the DataContext is not this view model, the click does
                // nothing.
                if (viewModel.ReplaceOptionSelected || viewModel.AppendOptionSelected)
                {
                    DialogResult = true;
                    Close();
                    return;
                }
                viewModel.DisplayValidationError();
            }
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        /// <summary>
        /// The explicit interface members map the view abstractions straight onto the window's own
        /// events, properties and methods.
        /// </summary>
        event EventHandler IModalView.Closed
        {
            add { Closed += value; }
            remove { Closed -= value; }
        }

        object IView.DataContext
        {
            get { return DataContext; }
            set
            {
                DataContext = value;
            }
        }

        bool? IModalView.DialogResult
        {
            get { return DialogResult; }
            set { DialogResult = value; }
        }

        void IModalView.Close()
        {
            Close();
        }

        void IModalView.Show()
        {
            Show();
        }

        private void replaceAssemblyName_Checked(object sender, RoutedEventArgs e)
        {
            (this.DataContext as SelectAssemblyMappingTypeViewModel).SelectReplaceOption();
        }

        private void appendAssemblyName_Checked(object sender, RoutedEventArgs e)
        {
            (this.DataContext as SelectAssemblyMappingTypeViewModel).SelectAppendOption();
        }

        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as SelectAssemblyMappingTypeViewModel;

            // A null default leaves both buttons unchecked; true checks append and false checks
            // replace.
            if (viewModel.DefaultOptionUpdatedAsAppendAssembly.HasValue)
            {
                if (viewModel.DefaultOptionUpdatedAsAppendAssembly.Value)
                    appendAssemblyName.IsChecked = true;
                else
                    replaceAssemblyName.IsChecked = true;
            }

            // When the view model disallows cancelling, the button is collapsed so it takes no
            // layout space.
            if (!viewModel.CanCancel)
            {
                btnCancel.Visibility = Visibility.Collapsed;
            }
        }
    }
}
