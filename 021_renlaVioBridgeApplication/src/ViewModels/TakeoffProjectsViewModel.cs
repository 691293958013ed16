/*
 * Lets the user choose a takeoff system and one of its projects, and saves the choice as a
 * per-user preference. BindTakeoffDetails reduces TakeoffProjects to one entry per system using
 * BridgrenlaVioProjectComparer, then selects a system. Through the setter, that runs
 * LoadTakeoffProjects, which lists the system's projects and selects the first. When
 * BridgeContext.Instance.TkoSourceForAutoAssignment is set, it decides the initial system and
 * project instead. IsProjectSelected shows an error and returns false if either choice is missing;
 * otherwise it hands the choice to the preference service under the current user id.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Settings;

namespace renlaVio.Bridge.Application.ViewModels
{
    [Export(typeof(TakeoffProjectsViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TakeoffProjectsViewModel : ViewModelBase<ITakeoffProjectsView>
    {
        #region Field
        private BridgrenlaVioProject _selectedTakeoffProject;
        private ObservableCollection<BridgrenlaVioProject> _takeoffProjectCollection;
        private BridgrenlaVioProject _selectedTakeoffSystem;
        /// <summary>
        /// The full input list set by the caller; the systems and per-system project lists are
        /// derived from it.
        /// </summary>
        private ObservableCollection<BridgrenlaVioProject> _takeoffProjects;
        private ObservableCollection<BridgrenlaVioProject> _takeoffSystems;
        private readonly IMessageService _messageBoxService;
        /// <summary>
        /// Supplies the current user id that IsProjectSelected saves under.
        /// </summary>
        private readonly IBridgeSettings _bridgeSettings;
        private readonly IBridgePreferenceService _bridgePreferenceService;
        #endregion
        #region Constructor

        [ImportingConstructor]
        public TakeoffProjectsViewModel(ITakeoffProjectsView view)
            : base(view)
        {

            _messageBoxService = ServiceLocatorHelper.Instance.MessageService;
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
            _bridgePreferenceService = ServiceLocatorHelper.Instance.BridgePreferenceService;
        }

        #endregion
        #region Methods
        #region Property Setters

        public ObservableCollection<BridgrenlaVioProject> TakeoffProjects
        {
            get { return _takeoffProjects; }
            set
            {
                _takeoffProjects = value;
                RaisePropertyChanged(() => TakeoffProjects);
            }
        }

        public ObservableCollection<BridgrenlaVioProject> TakeoffProjectCollection
        {
            get { return _takeoffProjectCollection; }
            set
            {
                _takeoffProjectCollection = value;
                RaisePropertyChanged(() => TakeoffProjectCollection);
            }
        }

        public ObservableCollection<BridgrenlaVioProject> TakeoffSystems
        {
            get
            {
                return _takeoffSystems;
            }
            set
            {
                _takeoffSystems = value;
                RaisePropertyChanged(() => TakeoffSystems);
            }
        }

        public BridgrenlaVioProject SelectedTakeoffProject
        {
            get { return _selectedTakeoffProject; }
            set
            {
                _selectedTakeoffProject = value;
                RaisePropertyChanged(() => SelectedTakeoffProject);
            }
        }

        public BridgrenlaVioProject SelectedTakeoffSystem
        {
            get { return _selectedTakeoffSystem; }
            set
            {
                _selectedTakeoffSystem = value;
                // A non-null system reloads the project list before the change is raised. Setting
                // null leaves the old project list in place.
                if (value != null)
                {
                    LoadTakeoffProjects();
                }
                RaisePropertyChanged(() => SelectedTakeoffSystem);
            }
        }
        #endregion
        #region Bind data
        public void BindTakeoffDetails()
        {
            // Only null is rejected. An empty list yields an empty TakeoffSystems, so
            // FirstOrDefault below selects null and no project list is loaded.
            if (TakeoffProjects != null)
            {
                // BridgrenlaVioProjectComparer decides which entries count as the same system.
                // Each kept entry is a full project record.
                var lstTakeoffProjects = TakeoffProjects.Distinct(new BridgrenlaVioProjectComparer()).ToList();

                // Distinct keeps the first record of each group in input order and does not sort,
                // so systems appear in input order.
                TakeoffSystems = new ObservableCollection<BridgrenlaVioProject>(lstTakeoffProjects);

                if (TakeoffSystems != null)
                {
                    var takeOffProject = BridgeContext.Instance.TkoSourceForAutoAssignment;

                    if (takeOffProject != null)
                    {
                        // Uses exact == on system ids, while LoadTakeoffProjects matches them
                        // ignoring case.
                        var tkoSystem = TakeoffSystems.FirstOrDefault(item => item.TkoSystemId == takeOffProject.TkoSystemId);
                        if (tkoSystem != null)
                            SelectedTakeoffSystem = tkoSystem;
                        // Read after the system was set, so it holds that system's projects. If
                        // the stored system was not found, it may be an earlier list or null.
                        if (TakeoffProjectCollection != null)
                        {
                            var project = TakeoffProjectCollection.FirstOrDefault(item => item.TkoSystemId == takeOffProject.TkoSystemId && item.TkoProjectId == takeOffProject.TkoProjectId);
                            if (project != null)
                            {
                                SelectedTakeoffProject = project;
                            }
                        }
                    }
                    else
                    {
                        // With no stored source, the first system is taken, and through the setter
                        // its first project by name is selected.
                        SelectedTakeoffSystem = TakeoffSystems.FirstOrDefault();
                    }
                }
            }
        }
        #endregion
        #region Load Takeoff Project
        public void LoadTakeoffProjects()
        {
            if (SelectedTakeoffSystem != null)
            {
                // Matches system ids case-insensitively under the invariant culture and sorts the
                // matches by project name.
                var projects = TakeoffProjects.Where(
                    tko =>
                        string.Equals(tko.TkoSystemId, SelectedTakeoffSystem.TkoSystemId, StringComparison.InvariantCultureIgnoreCase)).OrderBy(rec => rec.TkoProjectName);
                TakeoffProjectCollection = new ObservableCollection<BridgrenlaVioProject>(projects);
                // The first project by name becomes the default and replaces any earlier
                // selection. BindTakeoffDetails may then override it with the stored project.
                if (TakeoffProjectCollection != null)
                    SelectedTakeoffProject = TakeoffProjectCollection.FirstOrDefault();

            }
            else
                TakeoffProjectCollection = null;

        }
        #endregion
        #region Save Takeoff Project

        public bool IsProjectSelected()
        {
            // Both checks always run here; unlike the settings model, there is no case that skips
            // them when no projects exist.
            if (SelectedTakeoffSystem == null)
            {
                _messageBoxService.ShowError(Messages.E028, "Error");
                return false;
            }
            if (SelectedTakeoffProject == null)
            {
                _messageBoxService.ShowError(Messages.E029, "Error");
                return false;
            }
            // The saved record takes the project id and name from the chosen project, but the
            // system id and TakeoffProjectContext from the system record.
            var bridgrenlaVioProject = new BridgrenlaVioProject(false)
            {
                TkoProjectId = SelectedTakeoffProject.TkoProjectId,
                TkoProjectName = SelectedTakeoffProject.TkoProjectName,
                TkoSystemId = SelectedTakeoffSystem.TkoSystemId,
                TakeoffProjectContext = SelectedTakeoffSystem.TakeoffProjectContext
            };
                       
            // Saved under the current user id; this method itself does not write
            // BridgeContext.Instance.
            _bridgePreferenceService.SaveTkoSourceForAutoAssignment(_bridgeSettings.CurrentUserId,bridgrenlaVioProject);
            return true;
        }
        #endregion
        #endregion
    }
}
