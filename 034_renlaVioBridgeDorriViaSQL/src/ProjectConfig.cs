/*
 * Lets the user link a project to an estimate in the active SAGE estimate database, using a combo
 * box of estimates and buttons that open select and create dialogs. Load must run first. It checks
 * that the active database can be read and is supported, then LoadEstimates fills the sorted
 * estimate list and decides whether the controls are locked. A change in the combo box passes a
 * link check before the chosen estimate is copied into ProjectMetadata. IsValid reports the
 * metadata's state and invokes the callback given to RegisterProjectChangeNotification when that
 * state is valid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Editors;
using renlaVio.Bridge.EstimatingInterface;
using CommonServiceLocator;
using DorriVia;
using DorriVia.Data;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Interaction logic for ProjectConfig.xaml
    /// </summary>
    public partial class ProjectConfig : ProjectSettings
    {
        private readonly SageEstimateContext _sageEstimateContext;
        private SageProjectInfo _projectMetadata;
        /// <summary>
        /// Callback set by RegisterProjectChangeNotification. IsValid invokes it, if set, each time
        /// the metadata passes validation, so it can run more than once.
        /// </summary>
        private Action _onSuccess;
        private readonly IMessageService _messageService;
        /// <summary>
        /// Estimates from the active database, sorted by name and looked up by Id in several
        /// places. It is null until LoadEstimates runs, and it is left empty when the database
        /// returns no estimates.
        /// </summary>
        private List<EstimateInfo> _estimates;
        private EstimateDBService _estimateDbService;
        /// <summary>
        /// Kept from Load so that btnAdd_OnClick can reload the estimates in the same mode.
        /// </summary>
        private OperationMode _operationMode;

        public ProjectConfig(SageEstimateContext sageEstimateContext)
        {
            _sageEstimateContext = sageEstimateContext;
            InitializeComponent();
            _projectMetadata = new SageProjectInfo();
            this.DataContext = this;
            // Resolved through the global service locator when the control is constructed.
            _messageService = ServiceLocator.Current.GetInstance<IMessageService>();
        }

        internal SageProjectInfo ProjectMetadata
        {
            get { return _projectMetadata; }
            set { _projectMetadata = value; }
        }

        public override bool IsValid(out string error)
        {
            //check whether everything is rght
            var projectMetatdataIsValid = _projectMetadata.IsValid(out error);
            if (projectMetatdataIsValid)
            {
                // Runs only on success. When validation fails, the callback is skipped and the
                // error from SageProjectInfo.IsValid is passed back to the caller.
                _onSuccess?.Invoke();
            }

            return projectMetatdataIsValid;
        }

        public override void HideAddNewOption()
        {
            btnAdd.IsEnabled = false;
        }

        public override void SelectEstimate(string estimateId)
        {
            // An Id with no match clears the selection, because FirstOrDefault yields null. Either
            // way, the combo box and the select button are then unlocked.
            this.cbEstimateFiles.SelectedItem = _estimates.FirstOrDefault(item => item.Id == estimateId);
            this.cbEstimateFiles.IsEnabled = true;
            this.btnSelectEstimate.IsEnabled = true;
        }

        public void RegisterProjectChangeNotification(Action onSuccess)
        {
            _onSuccess = onSuccess;
        }

        /// <summary>
        /// Throws EstimateEngineException when the active database's info cannot be read. A
        /// DBNotSupportedException from VerifySupported is turned into the same exception type with
        /// the same message.
        /// </summary>
        internal void Load(SageProjectInfo projectMetadata, OperationMode operationMode)
        {
            try
            {
                //get the active estimatedb
                EstimateDBConnectionInfo activeEstimateDBConnectionInfo = EstimateDBService.ReadActiveEstimateDB();

                //Read the database information of the active estimate database
                DBInfo estimateInfo = new DBService(activeEstimateDBConnectionInfo.InstanceConnectionInfo)
                    .ReadDBInfo(activeEstimateDBConnectionInfo.Name);

                if (estimateInfo == null)
                {
                    throw new EstimateEngineException(
                        string.Format(
                            "BRIDGE could not connect to the SAGE estimate database '{0}'. ",
                            activeEstimateDBConnectionInfo.Name) +
                        "You don't have permission to access the database or the database has been removed.");
                }
                // Checked before the service is created, so an unsupported database leaves
                // _estimateDbService and _operationMode unchanged.
                estimateInfo.VerifySupported(typeof(EstimateDBConnectionInfo));

                _estimateDbService = new EstimateDBService(activeEstimateDBConnectionInfo);
                _operationMode = operationMode;
                LoadEstimates(projectMetadata,operationMode);
            }
            catch (DBNotSupportedException ex)
            {
                throw new EstimateEngineException(ex.Message);
            }

        }

        /// <summary>
        /// Rebuilds _estimates from the database on each call. With no estimates it only shows an
        /// error, so ProjectMetadata, ViewMode, the controls and the combo box's ItemsSource keep
        /// their previous values.
        /// </summary>
        private void LoadEstimates(SageProjectInfo projectMetadata,OperationMode operationMode,bool forceEnableEstimateSelection = false)
        {
            var estimates = _estimateDbService.ReadEstimatesInfo();
            _estimates = new List<EstimateInfo>();
            if (estimates != null && estimates.Count > 0)
            {
                foreach (var info in estimates)
                {
                    _estimates.Add(new EstimateInfo()
                    {
                        Name = info.Name,
                        ConnectionInfo = info.ConnectionInfo,
                        Id = info.ConnectionInfo.Id.ToString()
                    });
                }

                //Sort the Estimate Metadata
                _estimates = _estimates.OrderBy(a => a.Name).ToList();

                //Assign the Estimates information to the combobox
                cbEstimateFiles.ItemsSource = _estimates;

                ProjectMetadata = projectMetadata;
                ViewMode = operationMode;
                // Controls are locked in View mode, or in any mode where the project already has
                // an estimate Id. forceEnableEstimateSelection skips the lock so that a newly
                // created estimate can still be changed.
                if (ViewMode == OperationMode.View || (projectMetadata != null && !string.IsNullOrEmpty(projectMetadata.Id)))
                {
                        if (!forceEnableEstimateSelection)
                        {
                            btnSelectEstimate.IsEnabled = false;
                            btnAdd.IsEnabled = false;
                            this.cbEstimateFiles.IsEnabled = false;
                            // Shows the linked estimate read-only. If its Id is not in the list,
                            // nothing is selected.
                            this.cbEstimateFiles.SelectedItem = _estimates.FirstOrDefault(item => item.Id == projectMetadata.Id);
                            return;
                        }
                }
                // Reached in an editable mode with no linked estimate, or when the lock is
                // skipped, and enables all three controls.
                btnSelectEstimate.IsEnabled = true;
                btnAdd.IsEnabled = true;
                this.cbEstimateFiles.IsEnabled = true;
            }
            else
            {
                _messageService.ShowError("There are no estimates created availabe in the active estimate database.", "Error");
            }
        }
        /// <summary>
        /// Runs before a new value is accepted. An empty value passes unchecked. Otherwise the
        /// estimate with that Id is looked up and its active standard database link is read.
        /// Setting IsCancel rejects the change, so the previous selection stays.
        /// </summary>
        private void CbEstimateFiles_OnEditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            var selectedItem = e.NewValue?.ToString();
            if (string.IsNullOrEmpty(selectedItem))
            {
                return;
            }

            StandardDBLinkEntity activeStandardDbLinkEntity = new StandardDBLinkService(
                _estimates.First(a => a.Id == selectedItem.ToString()).ConnectionInfo).ReadActivateStandardDBLink();

            if (activeStandardDbLinkEntity == null || activeStandardDbLinkEntity.StandardDBConnectionInfo == null)
            {
                _messageService.ShowError("The estimate you selected is not linked to a database." + Environment.NewLine + "Please select an estimate that has an activated database associated with it.", "Error");
                e.IsCancel = true;
                e.Handled = true;
            }
        }

        private void cbEstimateFiles_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // A cleared selection leaves the Id and Name in ProjectMetadata unchanged.
            if (((LookUpEditBase)sender).SelectedItem != null)
            {
                ProjectMetadata.Id = ((EstimateInfo)((LookUpEditBase)sender).SelectedItem).Id;
                ProjectMetadata.Name = ((EstimateInfo)((LookUpEditBase)sender).SelectedItem).Name;
            }
        }

        private void btnSelectEstimate_OnClick(object sender, RoutedEventArgs e)
        {
            var modalDialogService = ServiceLocator.Current.GetInstance<IModalDialogService>();
            var viewModel = ServiceLocator.Current.GetInstance<SelectEstimateViewModel>();
            viewModel.Initialize(_sageEstimateContext);

            var view = viewModel.View as SelectEstimateView;
            modalDialogService.ShowDialog(view, viewModel, (data) =>
            {
                if (view.DialogResult.HasValue && view.DialogResult.Value)
                {
                    // Setting SelectedItem goes through the link check in EditValueChanging, and
                    // the metadata below is set only when that change is kept.
                    this.cbEstimateFiles.SelectedItem = _estimates.FirstOrDefault(a => a.Id == viewModel.SelectedEstimatingInfo.Id);
                    var shownEstimate = this.cbEstimateFiles.SelectedItem as EstimateInfo;
                    // Fails when the link check rejected the change, or when the chosen Id was not
                    // in _estimates, because the selection then no longer matches the dialog's
                    // choice.
                    if (shownEstimate != null && shownEstimate.Id == viewModel.SelectedEstimatingInfo.Id)
                    {
                        ProjectMetadata.Id = viewModel.SelectedEstimatingInfo.Id;
                        ProjectMetadata.Name = viewModel.SelectedEstimatingInfo.Name;
                    }
                }
            });
        }

        private void btnAdd_OnClick(object sender, RoutedEventArgs e)
        {
            // The hosting window becomes the owner of the create dialog.
            Window owner = Window.GetWindow(this);
            var modalDialogService = ServiceLocator.Current.GetInstance<IModalDialogService>();
            var viewModel = ServiceLocator.Current.GetInstance<CreateEstimateViewModel>();
            viewModel.Init(_sageEstimateContext);

            var view = viewModel.View as ICreateEstimateView;
            view.SetOwner(owner);
            modalDialogService.ShowDialog(view, viewModel, (data) =>
            {
                if (view.DialogResult.HasValue && view.DialogResult.Value)
                {
                    ProjectMetadata.Id = viewModel.SelectedEstimatingInfo.Id;
                    ProjectMetadata.Name = viewModel.SelectedEstimatingInfo.Name;
                    // The reload is needed because the new estimate is not yet in _estimates.
                    // Passing true keeps the controls enabled, even though ProjectMetadata now has
                    // an Id that would otherwise lock them.
                    LoadEstimates(ProjectMetadata, _operationMode,true);
                    // Selected only after the reload, so that the lookup can find the new
                    // estimate.
                    this.cbEstimateFiles.SelectedItem = _estimates.FirstOrDefault(item => item.Id == ProjectMetadata.Id);
                }
            });
        }
    }
}
