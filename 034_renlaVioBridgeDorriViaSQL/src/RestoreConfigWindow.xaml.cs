/*
 * WPF window that acts as the restore configuration view. MEF exports it as IRestoreConfigView,
 * and it works with a RestoreConfigViewModel found in its DataContext. Init fills the project list
 * box with backup file names. IsValid checks a proposed project name against the view model before
 * a restore goes ahead. The OK button routes to Submit.
 */
using DevExpress.Xpf.Grid;
using renlaVio.Bridge.EstimatingInterface;
using DorriVia;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Interaction logic for RestoreConfigWindow.xaml
    /// </summary>
    [Export(typeof(IRestoreConfigView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class RestoreConfigWindow : EstimatingInterface.RestoreConfigWindow, IRestoreConfigView
    {
        private TreeListControl _gvEstimateListing;
        private SageProjectInfo _projectMetadata;
        private string _backupFileName;
        public RestoreConfigWindow()
        {
            InitializeComponent();
            _projectMetadata = new SageProjectInfo();
        }
        /// <summary>
        /// Keeps the grid once it has loaded. The field stays null until this event fires.
        /// </summary>
        void gvEstimateListing_OnLoaded(object sender, RoutedEventArgs e)
        {
            _gvEstimateListing = sender as TreeListControl;
        }
        /// <summary>
        /// The checks run in order. First it asks whether backup is supported at all and passes
        /// that error through unchanged. Only then does it check whether the name is taken. For
        /// example, if 'Job' already exists, it returns false with a message that names 'Job' and
        /// asks for a different name. DataContext must be a RestoreConfigViewModel.
        /// </summary>
        public override bool IsValid(string projectName, out string error)
        {
            error = string.Empty;
            var v = DataContext as RestoreConfigViewModel;
            if (!v.CanSupportBackup(out error))
            {
                return false;
            }
            if (v.EstimateExists(projectName))
            {
                error = string.Format("An Estimate with the name '{0}' already exists in the database. ", projectName) + "Please specify a different name.";
                return false;
            }
            return true;
        }

        void LookUp_OnPopupOpening(object sender, DevExpress.Xpf.Editors.OpenPopupEventArgs e)
        {
        }
        private void okBtn_Click(object sender, RoutedEventArgs e)
        {
            Submit();
        }

        private void cancelBtn_Click(object sender, RoutedEventArgs e)
        {
        }

        private void GvEstimateListing_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }
        private void LookUp_OnPopupOpened(object sender, RoutedEventArgs e)
        {
        }

        private void lookUp_ProcessNewValue(System.Windows.DependencyObject sender, DevExpress.Xpf.Editors.ProcessNewValueEventArgs e)
        {

        }
        private void Submit()
        {

        }
        /// <summary>
        /// Duplicates are dropped and the names are sorted with the default string comparer, so the
        /// input b, a, b is shown as a, b.
        /// </summary>
        public void Init(IEnumerable<string> estimateProjectNameCollection)
        {
            lbProjects.ItemsSource = new ObservableCollection<string>(estimateProjectNameCollection.Distinct().OrderBy(a => a));
        }
    }
}
