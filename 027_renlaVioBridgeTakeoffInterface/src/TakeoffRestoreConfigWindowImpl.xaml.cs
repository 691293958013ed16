/*
 * Default restore settings page. It titles itself with the engine's display name, lists the backup
 * file names to restore, and checks that a proposed project name is not already taken in the
 * engine. The backup configurations are copied into a list when the window is built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Windows;
using System.Windows.Threading;

using System.Linq;
using renlaVio.Domain;
using Action = System.Action;

namespace renlaVio.Bridge.TakeoffInterface
{
    /// <summary>
    /// Interaction logic for TakeoffRestoreConfigWindowImpl.xaml
    /// </summary>
    public partial class TakeoffRestoreConfigWindowImpl : TakeoffRestoreConfigWindow
    {
        public TakeoffRestoreConfigWindowImpl(TakeoffProjectContext tkoContext, IEnumerable<TakeoffBackupConfig> takeoffBackupConfigCollection)
        {
            InitializeComponent();
            DataContext = this;

            _tkoContext = tkoContext;
            // ToList copies the sequence once, so later changes to the caller's collection are not
            // seen and a lazy query is evaluated only here.
            _takeoffBackupConfigCollection = takeoffBackupConfigCollection.ToList();
        }

        private void ProjectSettings_Loaded(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    var exportTkoAttr = (ExportTakeoffEngineAttribute)Attribute.GetCustomAttribute(_tkoContext.GetType(), typeof(ExportTakeoffEngineAttribute));
                    string appName = exportTkoAttr.ApplicationDisplayName;
                    if (appName.ToLowerInvariant() == "renlavio dimension")
                    {
                        appName = "Dimension";
                    }
                    appName += " Project";
                    txtTitle.Text = appName;
                    container.Width = txtTitle.Text.Length * 9;

                    // Duplicate file names across configurations show once, in sorted order.
                    lbProjects.ItemsSource = new ObservableCollection<string>(_takeoffBackupConfigCollection.Select(a => a.FileName).Distinct().OrderBy(a => a));
                }
                catch (TakeoffEngineException ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }));
        }

        /// <summary>
        /// Returns true when the name is free; a null projectName matches no non-null existing
        /// name.
        /// </summary>
        public override bool IsValid(string projectName, out string error)
        {
            var exportTkoAttr = (ExportTakeoffEngineAttribute)Attribute.GetCustomAttribute(_tkoContext.GetType(), typeof(ExportTakeoffEngineAttribute));
            string appId = exportTkoAttr.ApplicationId;
            // Fetches the engine's project names on every call; engine exceptions are not caught
            // here and reach the caller.
            var currentTkoProjectNameCollection = _tkoContext.GetAllProjects().Select(a => a.Name);
            // For the 'Naviswork' application id, existing names are compared without their
            // extension. An existing 'Plant.nwd' therefore blocks the name 'plant', because the
            // match below ignores case.
            if (appId == "Naviswork")
            {
                currentTkoProjectNameCollection = currentTkoProjectNameCollection.Select(a => Path.GetFileNameWithoutExtension(a));
            }

            var tkoProject = currentTkoProjectNameCollection.FirstOrDefault(a => string.Equals(projectName, a, StringComparison.CurrentCultureIgnoreCase));

            error = string.Empty;
            if (tkoProject != null)
            {
                // The message names 'Naviswork' for that application and 'Dimension' for every
                // other engine.
                string drawingOrPdfText = "Dimension";
                if (appId == "Naviswork")
                {
                    drawingOrPdfText = "Naviswork";
                }

                error = string.Format("{0} project with the name '{1}' already exists in the database. ", drawingOrPdfText, projectName) + "Please specify a different name.";
                return false;
            }
            return true;
        }

        private TakeoffProjectContext _tkoContext;
        private List<TakeoffBackupConfig> _takeoffBackupConfigCollection;
    }
}
