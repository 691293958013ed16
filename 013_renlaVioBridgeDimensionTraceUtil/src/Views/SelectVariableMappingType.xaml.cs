/*
 * Code-behind for a modal dialog where the user chooses to replace or append an assembly name or
 * item description. The constructor restores the last stored position and size from the app
 * settings and makes the visible "Bridge Mapping" window its owner. On closing it writes the
 * current geometry back to the same settings and reactivates the owner. Radio buttons forward the
 * choice to the view model, Loaded preselects one from the view model's default, and OK closes
 * only once one of the two options is set.
 */
using System;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using DevExpress.Xpf.Core;
using System.Windows;
using System.ComponentModel;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using CommonServiceLocator;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.UILib;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    /// <summary>
    /// Interaction logic for SelectVariableMappingType.xaml
    /// </summary>
    [Export(typeof(ISelectVariableMappingTypeView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SelectVariableMappingType : DXWindow, ISelectVariableMappingTypeView
    {
        private IAppConfigService _appConfigService;

        public SelectVariableMappingType()
        {
            this.InitializeComponent();

            double? windowLeft = null;
            double? windowTop = null;
            double? windowHeight = null;
            double? windowWidth = null;

            _appConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();

            // Restore the associated co-ordiantes and size last used
            if(_appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowHeight.HasValue)
            {
                if (_appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowTop.HasValue)
                    windowTop = _appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowTop.Value;
                if (_appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowLeft.HasValue)
                    windowLeft = _appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowLeft.Value;
                if (_appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowHeight.HasValue)
                    windowHeight = _appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowHeight.Value;
                if (_appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowWidth.HasValue)
                    windowWidth = _appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowWidth.Value;
            }

            // All four values must exist and the stored rectangle must pass Utility.IsOnScreen;
            // any gap or failed check falls back to centring the window on screen.
            if (windowLeft.HasValue && windowTop.HasValue && windowWidth.HasValue && windowHeight.HasValue
                && Utility.IsOnScreen(windowLeft.Value, windowTop.Value, windowWidth.Value, windowHeight.Value))
            {
                this.Top = windowTop.Value;
                this.Left = windowLeft.Value;
                this.Height = windowHeight.Value;
                this.Width = windowWidth.Value;
            }
            else
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            // Takes the first open window that is visible and titled "Bridge Mapping", ignoring
            // case; if none matches, Owner stays null and the dialog has no owner.
            Window owner = null;
            foreach (Window window in Application.Current.Windows)
            {
                if (window.IsVisible && String.Equals(window.Title, "Bridge Mapping", StringComparison.InvariantCultureIgnoreCase))
                {
                    owner = window;
                    break;
                }
            }
            Owner = owner;

            this.Closing += new CancelEventHandler((sender, args) =>
            {
                // Stores the geometry on the settings object, where the constructor reads it back
                // for the next instance of this window.
                _appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowTop = this.Top;
                _appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowLeft = this.Left;
                _appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowHeight = this.Height;
                _appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowWidth = this.Width;

                if (Owner != null)
                    Owner.Activate();
            });
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as SelectVariableMappingTypeViewModel;
            if (viewModel != null)
            {
                // With neither option chosen, the view model reports the validation error and the
                // dialog stays open, so DialogResult becomes true only after a choice is made.
                if (viewModel.ReplaceOptionSelected || viewModel.AppendOptionSelected)
                {
                    DialogResult = true;
                    Close();
                }
                else
                {
                    viewModel.DisplayValidationError();
                }
            }
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        /// <summary>
        /// Forwards the radio choice to the view model, whose option flags are what btnOk_Click
        /// checks.
        /// </summary>
        private void replaceAssemblyName_Checked(object sender, RoutedEventArgs e)
        {
            (this.DataContext as SelectVariableMappingTypeViewModel).SelectReplaceOption();
        }

        private void appendAssemblyName_Checked(object sender, RoutedEventArgs e)
        {
            (this.DataContext as SelectVariableMappingTypeViewModel).SelectAppendOption();
        }

        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var viewmodel = this.DataContext as SelectVariableMappingTypeViewModel;

            // A null default leaves both radio buttons unchecked, so the user must pick one before
            // OK will close the dialog.
            if (viewmodel.DefaultOptionUpdatedAsAppend.HasValue)
            {
                if (viewmodel.DefaultOptionUpdatedAsAppend.Value)
                {
                    appendAssemblyName.IsChecked = true;
                }
                else
                {
                    replaceAssemblyName.IsChecked = true;
                }
            }

            if (!viewmodel.CanCancel)
            {
                // Hidden rather than Collapsed, so the button keeps its space in the layout.
                btnCancel.Visibility = Visibility.Hidden;
            }
        }

        public void SetResourceType(ResourceType resourceType)
        {
            // Any resource type other than Item gets the assembly wording and title.
            if (resourceType == ResourceType.Item)
            {
                txtMessage.Text = "You can replace or append the Item description:";
                this.Title = "Item Description Mapping";
            }
            else
            {
                txtMessage.Text = "You can replace or append the assembly name:";
                this.Title = "Assembly Mapping";
            }
        }
    }
}
