/*
 * Lets the user pick one of the active estimating systems and an estimate project inside it.
 * OnLoaded fills EstimatingSystemCollection from the estimating engine factory. It then preselects
 * the loaded project's system or, when no project is loaded, a fixed default id. Setting
 * SelectedEstimatingSystem runs LoadEstimatingProjectConfigurationView, which asks the factory for
 * that system's engine context and stores it in EstimateContext. It then gets a create-mode
 * ProjectSettings window with the add-new option hidden, preselecting the project's current
 * estimate when the systems match. EstimateProjectSelected validates that settings view and checks
 * that a system is chosen.
 */
namespace renlaVio.Bridge.Application.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Waf.Applications;
    using System.Waf.Applications.Services;
    using renlaVio.Bridge.Application.Views;
    using renlaVio.Bridge.Core;
    using renlaVio.Bridge.Core.Integration;
    using renlaVio.Bridge.Core.License;
    using renlaVio.Bridge.Core.Model;
    using renlaVio.Bridge.Core.Services;
    using renlaVio.Bridge.EstimatingInterface;
    using renlaVio.Bridge.Infrastructure.Logging;
    using CommonServiceLocator;

    /// <summary>
    /// With the NonShared policy, each import gets its own instance, with its own selection and
    /// EstimateContext.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(SelectEstimateProjectViewModel))]
    public class SelectEstimateProjectViewModel : ViewModelBase<ISelectEstimateProjectView>
    {
        private EstimatingSystemDto _selectedEstimatingSystem;
        private readonly System.Waf.Applications.Services.IMessageService _messageService;
        private readonly SbLicenseManager _licenseManager;
        private readonly IEstimatingEngineFactory _estimatingEngineFactory;
        private ObservableCollection<EstimatingSystemDto> _estimatingSystemCollection;
        /// <summary>
        /// This stays null until a system has been selected. EstimateProjectSelected reads it
        /// directly, so a selection has to come first.
        /// </summary>
        private ProjectSettings _estimatingProjectConfigurationView = null;
        /// <summary>
        /// Replaced on every system selection by the context the factory returns for that system,
        /// and exposed through EstimateContext.
        /// </summary>
        private IEstimateContext _estimateContext = null;
        private readonly ILogger _logger;

        #region Constructors

        [ImportingConstructor]
        public SelectEstimateProjectViewModel(ISelectEstimateProjectView view)
              : base(view)
        {
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
            _estimatingEngineFactory = ServiceLocator.Current.GetInstance<IEstimatingEngineFactory>();
            _logger = ServiceLocatorHelper.Instance.Logger;
        }

        #endregion

        #region Public properties

        public ObservableCollection<EstimatingSystemDto> EstimatingSystemCollection
        {
            get { return _estimatingSystemCollection; }
            set
            {
                _estimatingSystemCollection = value;
                RaisePropertyChanged(() => EstimatingSystemCollection);
            }
        }

        public bool EstimateProjectSelected()
        {
            string validationMessage;
            // Validation of the settings view comes first. If it fails, its message is shown as a
            // warning and false is returned even when a system is selected. Only after it passes
            // does the result depend on SelectedEstimatingSystem.
            if (!_estimatingProjectConfigurationView.IsValid(out validationMessage))
            {
                _messageService.ShowWarning(validationMessage, "Warning", "", false);
                return false;
            }
            return SelectedEstimatingSystem != null;
        }

        public EstimatingSystemDto SelectedEstimatingSystem
        {
            get { return _selectedEstimatingSystem; }
            // The settings view and EstimateContext are rebuilt before PropertyChanged is raised,
            // so listeners already see the ones that match the new system.
            set
            {
                _selectedEstimatingSystem = value;
                LoadEstimatingProjectConfigurationView(value);
                RaisePropertyChanged(() => SelectedEstimatingSystem);
            }
        }

        public ProjectSettings EstimatingProjectConfigurationView
        {
            get { return _estimatingProjectConfigurationView; }
            set
            {
                _estimatingProjectConfigurationView = value;
                RaisePropertyChanged(() => EstimatingProjectConfigurationView);
            }
        }

        public System.Waf.Applications.Services.IMessageService MessageService
        {
            get { return _messageService; }
        }

        public IEstimateContext EstimateContext
        {
            get { return _estimateContext; }
            set { _estimateContext = value; }
        }
        #endregion

        #region View actions

        public void OnLoaded()
        {
            // Stops here if loading the systems failed; the error has already been logged and
            // shown.
            if (!LoadRegisteredEstimatingApps())
            {
                return;
            }
            // LoadRegisteredEstimatingApps has already selected the first active system, so a
            // match below selects a second time and rebuilds the settings view again. Without a
            // match, the first entry stays selected.
            if (BridgeContext.Instance.IsProjectLoaded)
            {
                // With a project loaded, the dialog reuses the estimating system that the
                // project's estimate records.
                var estimatingSystemId = BridgeContext.Instance.Bridge.Estimate.EstSystemId;
                var estimatingEngine = EstimatingSystemCollection.FirstOrDefault(a => a.Id == estimatingSystemId);
                if (estimatingEngine != null)
                {
                    SelectedEstimatingSystem = estimatingEngine;
                }
            }
            else
            {
                // With no project loaded, a fixed default id is preferred, falling back to the
                // first active entry.
                var estimatingEngine = EstimatingSystemCollection.FirstOrDefault(a => a.Id == "SAGESQL");
                if (estimatingEngine != null)
                {
                    SelectedEstimatingSystem = estimatingEngine;
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns false only when reading or filtering the engines throws. In that case the
        /// exception is logged and a generic error is shown. An empty set of active engines still
        /// returns true, with nothing selected.
        /// </summary>
        private bool LoadRegisteredEstimatingApps()
        {
            try
            {
                // Inactive engines are filtered out before they reach the view.
                EstimatingSystemCollection = new ObservableCollection<EstimatingSystemDto>(_estimatingEngineFactory.GetAllEstimatingEngines().Where((item) => item.IsActive));
                if (EstimatingSystemCollection != null && EstimatingSystemCollection.Any())
                {
                    SelectedEstimatingSystem = EstimatingSystemCollection.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
                _messageService.ShowError("There was an error when trying to communicate with the registered estimating system/s. Please contact IT support.", "Error");
                return false;
            }
            return true;
        }

        private void LoadEstimatingProjectConfigurationView(EstimatingSystemDto estimatingSystem)
        {
            EstimateContext = _estimatingEngineFactory.GetEstimatingEngine(estimatingSystem.Id);

            string currentEstimate = string.Empty;
            // The loaded project's estimate id is carried over only when the chosen system is the
            // project's own. For any other system, currentEstimate stays empty and no estimate is
            // preselected.
            if (BridgeContext.Instance.IsProjectLoaded && estimatingSystem.Id == BridgeContext.Instance.Bridge.Estimate.EstSystemId)
            {
                currentEstimate = BridgeContext.Instance.Bridge.Estimate.EstimateContext.GetEstimateProjectId();
            }

            if (!string.IsNullOrEmpty(currentEstimate))
            {
                // The id is set on the new context before GetProjectSettingsWindow is called, and
                // it is selected in the window once the window exists.
                EstimateContext.SetEstimateProjectId(currentEstimate);
            }

            EstimatingProjectConfigurationView = EstimateContext.GetProjectSettingsWindow(OperationMode.Create);
            EstimatingProjectConfigurationView.HideAddNewOption();

            if (!string.IsNullOrEmpty(currentEstimate))
            {
                EstimatingProjectConfigurationView.SelectEstimate(currentEstimate);
            }
        }

        #endregion
    }
}
