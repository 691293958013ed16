/*
 * Lets the user pick a takeoff system and one of its projects from the TakeoffProjects list, then
 * records the pick as the source for auto-assignment. BindTakeoffDetails must run after
 * TakeoffProjects is set. It builds one entry per system and selects a system, and that
 * selection's setter calls LoadTakeoffProjects to fill the project list for that system. The
 * initial pick comes from BridgeContext.Instance.TkoSourceForAutoAssignment when it is set.
 * IsProjectSelected checks the pick and writes it back to that same context, but it skips both
 * steps when there were no projects to bind.
 */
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

namespace renlaVio.Bridge.Application.ViewModels
{
    [Export(typeof(ReviewItemSettingsViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ReviewItemSettingsViewModel : ViewModelBase<IReviewItemSettingsView>
    {
        #region Field
        /// <summary>
        /// The project chosen within the selected system; IsProjectSelected takes its id and name.
        /// </summary>
        private BridgrenlaVioProject _selectedTakeoffProject;
        /// <summary>
        /// Holds only the projects of the selected system and is rebuilt by LoadTakeoffProjects.
        /// </summary>
        private ObservableCollection<BridgrenlaVioProject> _takeoffProjectCollection;
        /// <summary>
        /// An entry of TakeoffSystems, which is itself a full project record standing for its
        /// system.
        /// </summary>
        private BridgrenlaVioProject _selectedTakeoffSystem;
        /// <summary>
        /// The full input list; every other list here is derived from it.
        /// </summary>
        private ObservableCollection<BridgrenlaVioProject> _takeoffProjects;
        private ObservableCollection<BridgrenlaVioProject> _takeoffSystems;
        private readonly IMessageService _messageBoxService;
        /// <summary>
        /// False when TakeoffProjects was null or empty at the last bind, and then
        /// IsProjectSelected skips its checks.
        /// </summary>
        private bool _isTkoProjectAssociatedToBridge;
        #endregion
        #region Constructor

        [ImportingConstructor]
        public ReviewItemSettingsViewModel(IReviewItemSettingsView view)
            : base(view)
        {

            _messageBoxService = ServiceLocatorHelper.Instance.MessageService;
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

        public bool IsTkoProjectAssociatedToBridge
        {
            get { return _isTkoProjectAssociatedToBridge; }
            set { _isTkoProjectAssociatedToBridge = value; RaisePropertyChanged(() => IsTkoProjectAssociatedToBridge); }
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
                // A non-null system reloads the project list first, so when listeners see this
                // change, TakeoffProjectCollection and SelectedTakeoffProject already match it.
                // Setting null leaves the old project list in place.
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
            if (TakeoffProjects != null && TakeoffProjects.Any())
            {
                IsTkoProjectAssociatedToBridge = true;
                // Keeps one record per system id, the first in input order, then sorts by system
                // id. For example, projects A (system 2), B (system 1) and C (system 2) give
                // systems [B, A].
                var tkoSystems = TakeoffProjects.GroupBy(tko => tko.TkoSystemId).Select(grp => grp.First()).OrderBy(rec => rec.TkoSystemId);
                TakeoffSystems = new ObservableCollection<BridgrenlaVioProject>(tkoSystems);
                if (TakeoffSystems != null)
                {
                    var takeOffProject = BridgeContext.Instance.TkoSourceForAutoAssignment;

                    if (takeOffProject != null)
                    {
                        // The match is by system id only; if no system matches, the current
                        // selection is left as it was.
                        var tkoSystem = TakeoffSystems.FirstOrDefault(item => item.TkoSystemId == takeOffProject.TkoSystemId);
                        if (tkoSystem != null)
                            SelectedTakeoffSystem = tkoSystem;
                        // This runs after the system was set, so the collection is the one loaded
                        // for the stored system. If no system matched, it may be an earlier list
                        // or null.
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
                        // its default project is selected too.
                        SelectedTakeoffSystem = TakeoffSystems.FirstOrDefault();
                    }
                }
            }
            else
                IsTkoProjectAssociatedToBridge = false;
        }
        #endregion
        #region Load Takeoff Project
        public void LoadTakeoffProjects()
        {
            if (SelectedTakeoffSystem != null)
            {
                // Compares system ids with the default ordinal, case-sensitive string comparison
                // and sorts the matches by project name.
                var projects = TakeoffProjects.Where(
                    tko =>
                        string.Equals(tko.TkoSystemId, SelectedTakeoffSystem.TkoSystemId)).OrderBy(rec => rec.TkoProjectName);
                TakeoffProjectCollection = new ObservableCollection<BridgrenlaVioProject>(projects);
                // The default project is the one whose id equals the system record's own
                // TkoProjectId, which is the record picked to stand for the system. FirstOrDefault
                // gives null if no project matches.
                if (TakeoffProjectCollection != null)
                    SelectedTakeoffProject = TakeoffProjectCollection.FirstOrDefault(tkoProject => tkoProject.TkoProjectId == SelectedTakeoffSystem.TkoProjectId);
            }
            else
                TakeoffProjectCollection = null;

        }
        #endregion
        #region Save Takeoff Project

        public bool IsProjectSelected()
        {
            // With no projects to choose from, the method reports success without checking or
            // storing anything.
            if (IsTkoProjectAssociatedToBridge)
            {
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
                // The stored record takes the project id and name from the chosen project, but the
                // system id and TakeoffProjectContext from the system record.
                var bridgrenlaVioProject = new BridgrenlaVioProject(false)
                {
                    TkoProjectId = SelectedTakeoffProject.TkoProjectId,
                    TkoProjectName = SelectedTakeoffProject.TkoProjectName,
                    TkoSystemId = SelectedTakeoffSystem.TkoSystemId,
                    TakeoffProjectContext = SelectedTakeoffSystem.TakeoffProjectContext
                };

                // Written to the shared context, which BindTakeoffDetails reads to restore this
                // choice on the next bind.
                BridgeContext.Instance.TkoSourceForAutoAssignment = bridgrenlaVioProject; 
            }
            
            return true;
        }
        #endregion
        #endregion
    }
}
