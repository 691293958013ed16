/*
 * Shows a modal window for choosing how an assembly is mapped, restoring its saved position and
 * size and saving them again whenever it closes. The constructor applies the saved bounds only
 * when all four exist and lie on screen, and otherwise centres the window. Radio-button handlers
 * forward the choice to the SelectAssemblyMappingTypeViewModel in DataContext, and OK closes with
 * DialogResult true only once an option is chosen.
 */
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
using renlaVio.Bridge.UILib;

using CommonServiceLocator;

using System;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ISelectAssemblyMappingTypeView))]
    public partial class SelectAssemblyMappingType : DXWindow, ISelectAssemblyMappingTypeView
    {
        #region Fields

        /// <summary>
        /// Application config service instance.
        /// </summary>
        private IAppConfigService _appConfigService;
        #endregion


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectAssemblyMappingType"/> class.
        /// </summary>
        public SelectAssemblyMappingType()
        {
            InitializeComponent();

            double? windowLeft = null;
            double? windowTop = null;
            double? windowWidth = null;
            double? windowHeight = null;

            // Kept in a field because the Closing handler writes the bounds back to the same
            // settings object.
            this._appConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();
            
            // Saved values are read only when a height was stored, and each is copied only if
            // present, so a partial set leaves some nulls and falls through to centring.
            if (this._appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowHeight != null)
            {
                if (this._appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowTop != null)
                {
                    windowTop = this._appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowTop;
                }

                if (this._appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowLeft != null)
                {
                    windowLeft = this._appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowLeft;
                }

                if (this._appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowHeight != null)
                {
                    windowHeight = this._appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowHeight;
                } 

                if (this._appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowWidth != null)
                {
                    windowWidth = this._appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowWidth;
                }
            }

            // For example, a saved left 100, top 80, width 600 and height 400 are applied only if
            // Utility.IsOnScreen accepts that rectangle.
            if(windowLeft != null 
                && windowTop != null 
                && windowWidth != null 
                && windowHeight != null 
                && Utility.IsOnScreen(windowLeft.Value, windowTop.Value, windowWidth.Value, windowHeight.Value)) 
            {
                this.Top = windowTop.Value;
                this.Left = windowLeft.Value;

                this.Height = windowHeight.Value;
                this.Width = windowWidth.Value;
            }
            else
            {
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            }

            // The first visible window titled Bridge Mapping, compared ignoring case, becomes the
            // owner; if there is none, Owner stays null.
            foreach (Window window in Application.Current.Windows)
            {
                if (window.IsVisible && string.Equals(window.Title, "Bridge Mapping", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.Owner = window;
                    break;
                }
            }

            // Saves the current bounds into the settings on any close, not only after OK, and then
            // hands focus back to the owner.
            this.Closing += (sender, args) =>
            {
                this._appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowTop = this.Top;
                this._appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowLeft = this.Left;
                this._appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowHeight = this.Height;
                this._appConfigService.Settings.UISetings.SelectAssemblyMappingTypeWindowWidth = this.Width;
                if (this.Owner != null)
                    this.Owner.Activate();
            };
        }
        #endregion Constructors

        #region Event Handlers

        /// <summary>
        /// OK does nothing when DataContext is not the view model, and with neither option chosen
        /// the dialog stays open and shows a warning.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as SelectAssemblyMappingTypeViewModel;
            if (viewModel != null)
            {
                if(viewModel.ReplaceOptionSelected || viewModel.AppendOptionSelected)
                {
                    // Setting DialogResult makes the pending ShowDialog call return true.
                    DialogResult = true;
                    Close();
                }
                else
                {
                    viewModel.DisplayValidationError();
                }
            }
        }
        #endregion Event Handlers

        /// <summary>
        /// Blocks until the window closes and discards the result of ShowDialog.
        /// </summary>
        public void ShowDialogEx()
        {
            ShowDialog();
        }

        private void replaceAssemblyName_Checked(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as SelectAssemblyMappingTypeViewModel;
            viewModel.SelectReplaceOption();
        }

        private void appendAssemblyName_Checked(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as SelectAssemblyMappingTypeViewModel;
            viewModel.SelectAppendOption();
        }

        /// <summary>
        /// Checking a radio button here fires its Checked handler, so a preset default also sets
        /// the view model flag and OK passes validation without any click.
        /// </summary>
        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as SelectAssemblyMappingTypeViewModel;
            if (viewModel.DefaultOptionUpdatedAsAppendAssembly != null)
            {
                if (viewModel.DefaultOptionUpdatedAsAppendAssembly.Value)
                {
                    this.appendAssemblyName.IsChecked = true;
                }
                else
                {
                    this.replaceAssemblyName.IsChecked = true;
                }
            }

            if (!viewModel.CanCancel)
            {
                // Collapsed rather than hidden, so the button takes no layout space.
                this.btnCancel.Visibility = Visibility.Collapsed;
            }
        }        
    }
}
