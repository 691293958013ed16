/*
 * Backs a dialog for choosing a takeoff system and a project within it. OnLoaded lists the active
 * takeoff engines sorted by name and preselects the first registered one. When a bridge project is
 * loaded, it then switches to the system of the bridge's first takeoff project. Selecting a
 * licensed system gets that engine's context and project-settings window, subscribes to the
 * window's ProjectSelected event and points the window at the current project. An unlicensed
 * choice shows an error and falls back to the system with Id "renlaVio". The window's event builds
 * the selected project, TkoProjectSelected reports whether both choices exist, and OnClose
 * detaches from the window.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.TakeoffInterface;
using renlaVio.Bridge.Infrastructure.Logging;

namespace renlaVio.Bridge.Application.ViewModels
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ClearTkoAssignmentCountViewModel))]
    public class ClearTkoAssignmentCountViewModel : ViewModelBase<IClearTkoAssignmentCountView>
    {
        #region Attributes

        private readonly IMessageService _messageService;
        private readonly SbLicenseManager _licenseManager;
        private BridgrenlaVioProject _selectedTakeoffProject;
        private TakeoffSystemDto _selectedTakeoffSystem;
        private ObservableCollection<SelectedTkoProject> _selectedTkoProjectCollection;
        private readonly ITakeoffEngineFactory _takeoffEngineFactory;
        /// <summary>
        /// Engine context of the current system. It is replaced on each
        /// LoadTkoProjectSettingsWindow call and cleared by OnClose.
        /// </summary>
        private ITakeoffProjectContext _tkoContext;
        private ProjectSettings _tkoProjectConfigurationView;
        private ObservableCollection<TakeoffSystemDto> _takeoffSystemCollection;
        private readonly ILogger _logger;

        #endregion Attributes

        #region Constructors

        [ImportingConstructor]
        public ClearTkoAssignmentCountViewModel(IClearTkoAssignmentCountView view)
           : base(view)
        {
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
            _takeoffEngineFactory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
            _logger = ServiceLocatorHelper.Instance.Logger;
        }

        #endregion Constructors

        #region Properties

        public ObservableCollection<TakeoffSystemDto> TakeoffSystemCollection
        {
            get { return _takeoffSystemCollection; }
            set
            {
                _takeoffSystemCollection = value;
                RaisePropertyChanged(() => TakeoffSystemCollection);
            }
        }

        /// <summary>
        /// Also points the new window at the selected project's id when both exist. The message
        /// returned by SetCurrent is discarded.
        /// </summary>
        public ProjectSettings TkoProjectConfigurationView
        {
            get { return _tkoProjectConfigurationView; }
            set
            {
                _tkoProjectConfigurationView = value;

                string message = string.Empty;
                if (value != null && this._selectedTakeoffProject != null)
                {
                    value.SetCurrent(this._selectedTakeoffProject.TkoProjectId, out message);
                }

                RaisePropertyChanged(() => TkoProjectConfigurationView);
            }
        }

        /// <summary>
        /// Call when the dialog closes, so the held settings window stops calling back into this
        /// view model and the engine context is released.
        /// </summary>
        public void OnClose()
        {
            if (TkoProjectConfigurationView != null)
            {
                TkoProjectConfigurationView.ProjectSelected -= TkoProjectConfigurationView_ProjectSelected;
            }

            _tkoContext = null;
        }

        /// <summary>
        /// A non-null project moves the settings window to it. Null clears the selection but leaves
        /// the window where it is.
        /// </summary>
        public BridgrenlaVioProject SelectedTakeoffProject
        {
            get { return _selectedTakeoffProject; }
            set
            {
                _selectedTakeoffProject = value;
                if (TkoProjectConfigurationView != null && value != null)
                {
                    string message = string.Empty;
                    TkoProjectConfigurationView.SetCurrent(value.TkoProjectId, out message);
                }

                RaisePropertyChanged(() => SelectedTakeoffProject);
            }
        }

        public TakeoffSystemDto SelectedTakeoffSystem
        {
            get { return _selectedTakeoffSystem; }
            set
            {
                if (value != null)
                {
                    _selectedTakeoffSystem = value;
                    this.RaisePropertyChanged(() => this.SelectedTakeoffSystem);

                    // The license check uses the system id. Only a registered system gets a
                    // settings window loaded.
                    if (_licenseManager.IsTakeoffInterfaceRegistered(value.Id))
                    {
                        this.LoadTkoProjectSettingsWindow(value);

                        // If no window loaded or no project is chosen, the project is cleared
                        // through the property, so bindings update.
                        if (TkoProjectConfigurationView != null && _selectedTakeoffProject != null)
                        {
                            var message = string.Empty;
                            TkoProjectConfigurationView.SetCurrent(_selectedTakeoffProject.TkoProjectId, out message);
                        }
                        else
                        {
                            SelectedTakeoffProject = null;
                        }
                    }
                    else
                    {
                        MessageService.ShowError(this, string.Format(Messages.E083, _takeoffEngineFactory.GetTkoSystemDescription(value.Id)), "License Not Found", false, MessageBoxImage.Error, MessageBoxButton.OK);

                        // The fallback to the "renlaVio" system is queued rather than applied
                        // inline, so it runs after the binding that set the rejected value
                        // finishes. It assumes that system is in the collection.
                        System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                        {
                            // Written to the field rather than the property, so the fallback skips
                            // the license check and the project handling of the normal path.
                            _selectedTakeoffSystem = TakeoffSystemCollection.FirstOrDefault(item => item.Id == "renlaVio");
                            LoadTkoProjectSettingsWindow(_selectedTakeoffSystem);

                            this.RaisePropertyChanged(() => this.SelectedTakeoffSystem);
                        }), DispatcherPriority.Send);
                    }
                }
                else
                {
                    // Clearing the system leaves the settings window and the selected project as
                    // they are.
                    _selectedTakeoffSystem = null;
                    this.RaisePropertyChanged(() => this.SelectedTakeoffSystem);
                }
            }
        }

        public ObservableCollection<SelectedTkoProject> SelectedTkoProjectCollection
        {
            get { return _selectedTkoProjectCollection; }
            set
            {
                _selectedTkoProjectCollection = value;
                RaisePropertyChanged(() => SelectedTkoProjectCollection);
            }
        }

        public IMessageService MessageService
        {
            get { return _messageService; }
        }

        #endregion Properties

        #region Methods

        public void OnLoaded()
        {
            LoadRegisteredTakeoffApps();
            if (BridgeContext.Instance.IsProjectLoaded)
            {
                var tkoProject = BridgeContext.Instance.Bridge.TakeoffProjectCollection.FirstOrDefault();
                var tkoSystem = TakeoffSystemCollection.FirstOrDefault(a => a.Id == tkoProject.TkoSystemId);
                if (tkoSystem != null)
                {
                    // The field is set before the system so that the SelectedTakeoffSystem setter
                    // finds a project and calls SetCurrent with its id, instead of taking the
                    // branch that clears the project.
                    _selectedTakeoffProject = tkoProject;
                    SelectedTakeoffSystem = tkoSystem;
                }
            }
        }

        /// <summary>
        /// Lists only active engines, ordered by name, then selects the first registered one
        /// through the property, which runs the license check and loads the window. For example,
        /// active engines B (registered) and A (not registered) give the list A, B with B selected.
        /// A thrown exception is logged, shown, and turned into false.
        /// </summary>
        private bool LoadRegisteredTakeoffApps()
        {
            try
            {
                var sysList = new ObservableCollection<TakeoffSystemDto>(this._takeoffEngineFactory.GetAllTakeoffEngines().Where(item => item.IsActive));

                this.TakeoffSystemCollection = new ObservableCollection<TakeoffSystemDto>(sysList.OrderBy(sys => sys.Name));

                if (this.TakeoffSystemCollection != null && this.TakeoffSystemCollection.Any())
                {
                    var tkoSystemId = string.Empty;
                    if (string.IsNullOrEmpty(tkoSystemId))
                    {
                        var tkoSystem = this.TakeoffSystemCollection.FirstOrDefault(a => a.IsRegistered);
                        if (tkoSystem != null)
                        {
                            tkoSystemId = tkoSystem.Id;
                        }
                    }

                    if (!string.IsNullOrEmpty(tkoSystemId))
                    {
                        var tkoSystem = this.TakeoffSystemCollection.FirstOrDefault(item => string.Equals(item.Id, tkoSystemId, StringComparison.InvariantCultureIgnoreCase));
                        if (tkoSystem != null)
                        {
                            SelectedTakeoffSystem = tkoSystem;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
                MessageService.ShowError("There was an error when trying to communicate with the registered takeoff system(s). Please contact IT support.", "Error");
                return false;
            }
            return true;
        }

        /// <summary>
        /// A failure from the factory or the engine is logged and shown. If GetTakeoffEngine
        /// succeeds but GetProjectSettingsWindow throws, _tkoContext is already replaced while the
        /// window property keeps its previous value.
        /// </summary>
        private void LoadTkoProjectSettingsWindow(TakeoffSystemDto tkoSystem)
        {
            try
            {
                this._tkoContext = this._takeoffEngineFactory.GetTakeoffEngine(tkoSystem.Id);
                // Assigning through the property lets its setter point the new window at the
                // selected project before the handler is attached.
                this.TkoProjectConfigurationView = this._tkoContext.GetProjectSettingsWindow(OperationMode.Create);
                this.TkoProjectConfigurationView.ProjectSelected += TkoProjectConfigurationView_ProjectSelected;
            }
            catch (TakeoffEngineException takeoffEngineException)
            {
                _logger.LogError(takeoffEngineException);
                MessageService.ShowError(takeoffEngineException.Message, "Error");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
                MessageService.ShowError(string.Format("There was an error when trying to communicate with the registered '{0}' takeoff system. Please contact IT support.", tkoSystem.Name), "Error");
            }
        }

        /// <summary>
        /// Builds a new project record from the current system and the picked project's name and
        /// id. It is written to the field, so no property change is raised and SetCurrent is not
        /// called back on the window.
        /// </summary>
        private void TkoProjectConfigurationView_ProjectSelected(object sender, ProjectSelectedEventArgs e)
        {
            _selectedTakeoffProject = new BridgrenlaVioProject(false)
            {
                TkoSystemId = this.SelectedTakeoffSystem.Id,
                TkoProjectName = e.Project.Name,
                TkoProjectId = e.Project.Id,
                TkoSystemName = this.SelectedTakeoffSystem.Name
            };
        }

        /// <summary>
        /// True only when both a system and a project are set. This is read from the properties, so
        /// a project chosen in the window through ProjectSelected counts too.
        /// </summary>
        public bool TkoProjectSelected()
        {
            if (SelectedTakeoffSystem == null)
            {
                return false;
            }

            if (SelectedTakeoffProject == null)
            {
                return false;
            }

            return true;
        }

        #endregion Methods
    }
}
