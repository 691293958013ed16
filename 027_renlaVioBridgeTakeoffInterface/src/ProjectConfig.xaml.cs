/*
 * Project picker control that lists the engine's projects by name and reports the user's choice
 * through ProjectSelected. The project list is fetched once from the takeoff context, sorted by
 * name, and cached in _projects by whichever runs first, the Loaded handler or SetCurrent.
 * SetCurrent can run before the combo box is filled, so the deferred Loaded work re-applies the
 * remembered _currentProject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Security.Permissions;
using System.Windows.Controls;

using renlaVio.Domain;
using Action = System.Action;
using System.Linq;
using CheckBox = System.Windows.Controls.CheckBox;
using DataGrid = System.Windows.Controls.DataGrid;

namespace renlaVio.Bridge.TakeoffInterface
{
    public partial class ProjectConfig : ProjectSettings
    {
        public ProjectConfig(TakeoffProjectContext tkoContext, OperationMode operationMode)
        {
            InitializeComponent();
            DataContext = this;

            _tkoContext = tkoContext;
        }

        private void ProjectSettings_Loaded(object sender, RoutedEventArgs e)
        {
            // The list is filled in a callback queued on the dispatcher, so a SetCurrent call made
            // before the callback runs may already have cached the projects and chosen the current
            // one.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    _projects = _projects ??
                        _tkoContext.GetAllProjects().OrderBy(a => a.Name).ToList();
                }
                catch (TakeoffEngineException ex)
                {
                    // An engine failure is shown to the user rather than thrown, and the fallback
                    // below then leaves the combo box empty.
                    MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                }

                if (_projects == null)
                {
                    _projects = new List<TakeoffProject>();
                }

                cmbProjects.DisplayMember = "Name";
                cmbProjects.ValueMember = "Id";

                foreach (var project in _projects)
                {
                    cmbProjects.Items.Add(project);
                }

                // If nothing is selected once the items are added, the project remembered by
                // SetCurrent is selected now.
                if (cmbProjects.SelectedItem == null && _currentProject != null)
                {
                    cmbProjects.SelectedItem = _currentProject;
                }
            }));
        }

        private void cmbProjects_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (cmbProjects.SelectedItem != null)
            {
                TakeoffProject project = cmbProjects.SelectedItem as TakeoffProject;
                OnProjectSelected(new ProjectSelectedEventArgs(project));
            }
        }

        public override bool IsValid(out string error)
        {
            error = string.Empty;
            return true;
        }

        public override void SetReadOnly()
        {
            cmbProjects.IsEnabled = false;
        }

        /// <summary>
        /// Matches projectId exactly against the cached Ids. On a hit it records the project and
        /// selects it; otherwise it returns false with a not-found message. An engine failure while
        /// fetching also returns false, with the exception's message.
        /// </summary>
        public override bool SetCurrent(string projectId, out string error)
        {
            error = string.Empty;
            try
            {
                if (_projects == null)
                {
                    _projects =
                        _tkoContext.GetAllProjects().OrderBy(a => a.Name).ToList();
                }

                var tkoProject = _projects.FirstOrDefault(item => item.Id == projectId);
                if (tkoProject != null)
                {
                    _currentProject = tkoProject;
                    cmbProjects.SelectedItem = tkoProject;
                    return true;
                }

                error = "The takeoff project does not exist, it may have been deleted.";
                return false;
            }
            catch (TakeoffEngineException ex)
            {
                error = ex.Message;
                return false;
            }
        }

        private TakeoffProjectContext _tkoContext;
        private ICollection<TakeoffProject> _projects;
        private TakeoffProject _currentProject;
    }
}
