/*
 * Code-behind for a modal database picker owned by the main window. Loading the window calls Init
 * on its view model. OK stores the chosen database name with the source fixed to Sage, saves the
 * settings and closes with a true dialog result. Closing hands focus back to the owner.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using DevExpress.Xpf.Core;
using System.Windows;
using System.ComponentModel;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    /// <summary>
    /// Interaction logic for SelectDatabaseView.xaml
    /// </summary>
    [Export(typeof(ISelectDatabaseView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SelectDatabaseView : DXWindow, ISelectDatabaseView
    {
        public SelectDatabaseView()
        {
            this.InitializeComponent();

            Owner = Application.Current.MainWindow;

            this.Closing += new CancelEventHandler((sender, args) =>
            {
                if (Owner != null)
                    Owner.Activate();
            });
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as SelectDatabaseViewModel;
            
            // With no view model or no selected name the click does nothing and the window stays
            // open.
            if (viewModel != null && viewModel.SelectedDbNameItem != null)
            {
                // Both values are set before Save so they are written together.
                viewModel.ApplicationConfigService.Settings.LastUsedDatabaseSource = Core.DatabaseSource.Sage;
                viewModel.ApplicationConfigService.Settings.LastSelectedDbName = viewModel.SelectedDbNameItem;
                viewModel.ApplicationConfigService.Save();
                DialogResult = true;
                Close();
            }
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as SelectDatabaseViewModel).Init();
        }
    }
}
