/*
 * WPF view for choosing the restore branch. MEF exports it as IRestoreParamatersConfigView, and it
 * is driven by a RestoreParametersConfigViewModel held in DataContext. Clicking a row cell or node
 * image in the tree list passes the focused node's EstimateInfo to the view model and closes the
 * lookup popup. IsValid leaves the whole decision to the view model, which also copies the branch
 * choice into the backup configs.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using renlaVio.Bridge.EstimatingInterface;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Interaction logic for RestoreParametersConfigWindow.xaml
    /// </summary>
    [Export(typeof(IRestoreParamatersConfigView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class RestoreParametersConfigWindow : EstimatingInterface.RestoreParametersConfigWindow, IRestoreParamatersConfigView
    {
        private TreeListControl _gvEstimateListing;
        private SageProjectInfo _projectMetadata;
        private string _backupFileName;
        public RestoreParametersConfigWindow()
        {
            InitializeComponent();        
            _projectMetadata = new SageProjectInfo();
        }
        void gvEstimateListing_OnLoaded(object sender, RoutedEventArgs e)
        {         
            _gvEstimateListing = sender as TreeListControl;
        }
        /// <summary>
        /// Returns the view model's result and error text unchanged. DataContext must be a
        /// RestoreParametersConfigViewModel.
        /// </summary>
        public override bool IsValid(out string error)
        {
            error = string.Empty;
            if (!(DataContext as RestoreParametersConfigViewModel).IsValid(out error))
            {
                return false;
            }
            return true;
        }

       

        /// <summary>
        /// Hit testing on the original source means only clicks on a row cell or node image select
        /// anything. Clicks anywhere else do nothing. A click that lands when no node is focused is
        /// also ignored.
        /// </summary>
        private void GvEstimateListing_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TreeListView view = (sender as TreeListControl).View;

            TreeListViewHitInfo hitInfo = view.CalcHitInfo((DependencyObject)e.OriginalSource);
            if (hitInfo.InRowCell || hitInfo.InNodeImage)
            {
                if(view.FocusedNode == null)
                {
                    return;
                }
                Submit(view.FocusedNode.Content as EstimateInfo);
            }
        }

        private void lookUp_ProcessNewValue(System.Windows.DependencyObject sender, DevExpress.Xpf.Editors.ProcessNewValueEventArgs e)
        {

        }
        /// <summary>
        /// The node content is cast with as, so a node that holds some other type sets the
        /// selection to null. The popup is closed after the selection is set.
        /// </summary>
        private void Submit(EstimateInfo info)
        {
            (DataContext as RestoreParametersConfigViewModel).SelectedEstimateBranch = info;
            lookUp.ClosePopup();
        }
    }
}
