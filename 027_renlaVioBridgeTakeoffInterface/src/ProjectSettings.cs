/*
 * Base user control for an engine's project settings page, plus the event data carrying the chosen
 * project. Derived controls implement validation, preselection by project id and a read-only mode,
 * and call OnProjectSelected to raise ProjectSelected.
 */
using System;
using System.Windows.Controls;

namespace renlaVio.Bridge.TakeoffInterface
{
    public class ProjectSelectedEventArgs : EventArgs
    {
        public ProjectSelectedEventArgs(TakeoffProject project)
        {
            _project = project;
        }

        public TakeoffProject Project
        {
            get
            {
                return _project;
            }
        }

        private TakeoffProject _project;
    }

    public abstract class ProjectSettings : UserControl
    {
        public delegate void ProjectSelectedEvenHandler(object sender, ProjectSelectedEventArgs e);
        public event ProjectSelectedEvenHandler ProjectSelected;

        public abstract bool IsValid(out string error);
        public abstract bool SetCurrent(string projectId, out string error);
        public abstract void SetReadOnly();

        /// <summary>
        /// Raising with no subscribers is a no-op because of the null check.
        /// </summary>
        protected void OnProjectSelected(ProjectSelectedEventArgs e)
        {
            if (ProjectSelected != null)
            {
                ProjectSelected(this, e);
            }
        }
    }
}
