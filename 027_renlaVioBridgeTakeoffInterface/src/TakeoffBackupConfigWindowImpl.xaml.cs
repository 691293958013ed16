/*
 * Default backup settings page. Once loaded, it shows the engine's display name as a title and
 * lists the backup file names for the given project ids. The names are built from the engine's
 * current projects plus its backup file extension.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using renlaVio.Domain;
using System.Linq;
using Action = System.Action;

namespace renlaVio.Bridge.TakeoffInterface
{
    /// <summary>
    /// Interaction logic for TakeoffBackupConfigWindowImpl.xaml
    /// </summary>
    public partial class TakeoffBackupConfigWindowImpl : TakeoffBackupConfigWindow
    {
        public TakeoffBackupConfigWindowImpl(TakeoffProjectContext tkoContext, List<string> tkoProjectIdCollection)
        {
            InitializeComponent();
            DataContext = this;

            _tkoContext = tkoContext;
            _tkoProjectIdCollection = tkoProjectIdCollection;
        }

        private void ProjectSettings_Loaded(object sender, RoutedEventArgs e)
        {
            // Work is queued on the dispatcher, so it runs after the Loaded handler returns. Only
            // TakeoffEngineException is caught and shown; other exceptions leave the queued
            // callback.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    List<string> projectNameCollection = new List<string>();
                    var projectCollection = _tkoContext.GetAllProjects();
                    foreach (var tkoProjectId in _tkoProjectIdCollection)
                    {
                        // An id that is not among the current projects is skipped.
                        var tkoProject = projectCollection.FirstOrDefault(a => a.Id == tkoProjectId);
                        if (tkoProject == null)
                        {
                            continue;
                        }
                        // Each resolved project yields its name followed by the engine's
                        // extension. An engine must override GetProjectBackupFileExtension,
                        // because the base version throws.
                        projectNameCollection.Add(string.Format("{0}{1}", tkoProject.Name, _tkoContext.GetProjectBackupFileExtension()));
                    }

                    var exportTkoAttr = (ExportTakeoffEngineAttribute)Attribute.GetCustomAttribute(_tkoContext.GetType(),
                        typeof(ExportTakeoffEngineAttribute));
                    string appName = exportTkoAttr.ApplicationDisplayName;
                    // The comparison ignores case, so a display name of 'renlaVio Dimension'
                    // becomes the title 'Dimension Project'.
                    if (appName.ToLowerInvariant() == "renlavio dimension")
                    {
                        appName = "Dimension";
                    }
                    appName += " Project";
                    txtTitle.Text = appName;
                    // The width grows with the title: 'Dimension Project' has 17 characters,
                    // giving 153.
                    container.Width = txtTitle.Text.Length * 9;

                    // Distinct removes repeats, such as two ids whose projects share a name, and
                    // the list is sorted with the default string comparer.
                    lbProjects.ItemsSource = new ObservableCollection<string>(projectNameCollection.Distinct().OrderBy(a => a));
                }
                catch (TakeoffEngineException ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }));
        }

        public override bool IsValid(out string error)
        {
            error = string.Empty;
            return true;
        }

        private TakeoffProjectContext _tkoContext;
        private readonly List<string> _tkoProjectIdCollection;
        private TakeoffBackupConfig _backupConfig;
    }
}
