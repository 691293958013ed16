/*
 * Builds the assignment detail view model and holds its basic state and history-type checks. The
 * constructor pulls its services from two service locators and creates its commands. It then
 * creates an AssignmentManager and subscribes to its events, registers message-bus handlers by
 * name, and calls OnLoad and then LoadAssignmentHistoryTypes. Most properties forward to the shell
 * service or the manager. Changing the history type runs a validation that can show errors or a
 * Yes/No warning before anything is stored. Assembly-name edits go through the manager and, on
 * success, are copied onto the first resource and the current pass.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;
using System.Windows.Controls;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.Extensions;

namespace renlaVio.Bridge.Application.ViewModels
{
    public partial class AssignmentDetailViewModel : MainRegionViewModelBase<IAssignmentDetailView>
    {
        #region Fields

        string _estResourceGridHeader = Resources.ResourceTitle;

        List<string> _itemVariableInitializationErrors = new List<string>();

        int _lastRequestedTkoForDrillDown = -1;

        #endregion

        #region Constructor

        /// <summary>
        /// MEF calls this constructor and passes in the view; the base class receives it before any
        /// service is resolved here.
        /// </summary>
        [ImportingConstructor]
        public AssignmentDetailViewModel(IAssignmentDetailView view)
            : base(view)
        {
            // The get-only service properties can only be assigned in this constructor. Some
            // services come from ServiceLocator.Current and others from
            // ServiceLocatorHelper.Instance, so both locators must be set up before this view
            // model is composed.
            ApplicationContext = ServiceLocator.Current.GetInstance<IApplicationContext>();
            BridgePreferenceService = ServiceLocatorHelper.Instance.BridgePreferenceService;
            BridgeSecurityService = ServiceLocator.Current.GetInstance<IBridgeSecurityService>();
            ShellService = ServiceLocator.Current.GetInstance<IShellService>();
            DataService = ServiceLocatorHelper.Instance.BridgeDataService;
            MessageBusService = ServiceLocatorHelper.Instance.MessageBusService;
            MessageService = ServiceLocatorHelper.Instance.MessageService;
            ModalDialogService = ServiceLocatorHelper.Instance.ModalDialogService;
            Logger = ServiceLocatorHelper.Instance.Logger;
            LicenseManager = ServiceLocatorHelper.Instance.LicenseManager;
            _assignmentHelper = ServiceLocator.Current.GetInstance<AssignmentHelper>();
            _assignmentHistoryService = ServiceLocator.Current.GetInstance<IAssignmentHistoryService>();

            // Each DelegateCommand pairs an action with an optional can-execute check. The checks
            // are only re-queried when RaiseCanExecuteChanged is called, as the
            // AssignmentInProgress setter does for Cancel and Submit.
            AddNotesCommand = new DelegateCommand(AddNotes, () => CanAddNotes);
            GoToFirstPassCommand = new DelegateCommand(GoToFirstPass, CanGoToFirstPass);
            GoToPreviousPassCommand = new DelegateCommand(GoToPreviousPass, CanGoToPreviousPass);
            GoToNextPassCommand = new DelegateCommand(GoToNextPass, CanGoToNextPass);
            // GoToLastPass, AddPass, DeletePass, CancelAssignment and Save are wrapped in
            // parameterless lambdas, so the arguments they need are fixed here.
            GoToLastPassCommand = new DelegateCommand(() => GoToLastPass(), CanGoToLastPass);
            AddPassCommand = new DelegateCommand(() => AddPass(), () => CanAddPass);
            DeletePassCommand = new DelegateCommand(() => DeletePass(false), () => CanDeletePass);            
            RemovePrimaryTakeoffObjectCommand = new DelegateCommand(RemovePrimaryTko, CanRemovePrimaryTakeoffObject);
            // RemoveSecondaryTakeoffObjectCommand, PasteSecondaryTkoCommand and GrabTkoCommand
            // have no can-execute check, so they are always enabled.
            RemoveSecondaryTakeoffObjectCommand = new DelegateCommand(RemoveSecondaryTko);
            CancelAssignmentCommand = new DelegateCommand(() => { CancelAssignment(false); }, () => CanCancelAssignment);
            SubmitAssignmentCommand = new DelegateCommand(() => { Save(false); }, () => CanSaveAssignment);
            DrillDownCommand = new DelegateCommand(ExecuteDrillDown, () => CanExecuteDrillDown);
            PastePrimaryTkoCommand = new DelegateCommand(ExecutePrimaryTkoPaste, () => CanExecutePrimaryTkoPasteCommand);
            PasteSecondaryTkoCommand = new DelegateCommand(ExecuteSecondaryTkoPaste);
            GrabTkoCommand = new DelegateCommand(data=>GrabTakeoffQuantityCommandWrapper(data));
            // The secondary takeoff area starts hidden.
            SecondaryTakeoffObjectVisibility = System.Windows.Visibility.Collapsed;
            ItemDetailsViewModel = ServiceLocator.Current.GetInstance<ItemDetailsViewModel>();
            // Hands the item details view to the shell service, which keeps it in its
            // ItemDetailsView property.
            ShellService.ItemDetailsView = ItemDetailsViewModel.View;

            // The manager is created and its events are wired before OnLoad runs, so any of these
            // events the manager raises during loading reach this view model's handlers.
            AssignmentManager = new AssignmentManager();
            _selectedTakeoffObjectCollection=new Dictionary<int, BridgeAssignmentTakeoffObject>();
            // Registering handlers for the events of the Assign Manager
            AssignmentManager.OnItemCollectionChanged += OnItemCollectionChanged;
            AssignmentManager.OnEstVariableCollectionChanged += OnEstVariableCollectionChanged;
            AssignmentManager.OnPrimaryTkoAdded += OnPrimaryTkoAdded;

            // Handlers are keyed by message name. Registrations with two type arguments take a
            // payload and return a result, for example a bool for the item value updates.
            MessageBusService.RegisterToReceiveMessages<object, ICollection<BridgeAssignmentTakeoffObject>>("LoadDrillDownMenuItemsRequested", OnLoadDrillDownMenuItemsRequested);
            MessageBusService.RegisterToReceiveMessages("AddNewTimeItemRequested", OnAddNewItem);
            MessageBusService.RegisterToReceiveMessages<ItemValueUpdateFromManualEntryEventArgs, bool>("ItemValueUpdateFromManualEntry", OnItemValueUpdateFromManualEntry);
            MessageBusService.RegisterToReceiveMessages<ItemValueUpdateFromChangedTakeoffValueEventArgs, bool>("ItemValueUpdateFromChangedTakeoffValue", OnItemValueUpdateFromChangedTakeoffValue);
            MessageBusService.RegisterToReceiveMessages<ItemValueUpdateFromDropObjectEventArgs, bool>("ItemValueUpdateFromDropObject", OnItemValueUpdateFromDropObject);
            MessageBusService.RegisterToReceiveMessages<BridgeAssignmentEstItem>("SelectItemAtTakeoffRequested", OnSelectItemAtTakeoffRequested);
            MessageBusService.RegisterToReceiveMessages<BridgeAssignmentEstItem>("SubstituteItemRequested", OnSubstituteItemRequested);
            MessageBusService.RegisterToReceiveMessages<AddAndSubstituteItemRequest, bool>("AddAndSubstituteItemRequested", OnAddAndSubstituteItemRequest);
            MessageBusService.RegisterToReceiveMessages<WMCopyData>("WM_COPYDATA_Received", OnWMCopyDataReceived);
   
            // OnLoad runs after the first group of registrations but before DeleteItemRequested,
            // GetSelectedSecondaryTkoCollection, AddSecondaryMeasurement and
            // CanClearItemTableHeaderDropInfo are registered. Messages of those names sent while
            // OnLoad runs are not handled by this instance.
            OnLoad();
            MessageBusService.RegisterToReceiveMessages<int>("DeleteItemRequested", OnDeleteItemRequested);
            // The constructor sets this text after OnLoad, so any value assigned during OnLoad is
            // replaced.
            TakeoffObjectWarningMessage = "Standalone Takeoff - Generated from Bridge";
            MessageBusService.RegisterToReceiveMessages<bool, List<BridgeAssignmentTakeoffObject>>("GetSelectedSecondaryTkoCollection", OnGetSelectedSecondaryTkoCollection);
            MessageBusService.RegisterToReceiveMessages<BridgeAssignmentTakeoffObject, bool>("AddSecondaryMeasurement", OnAddSecondaryMeasurementRequestReceived);
            MessageBusService.RegisterToReceiveMessages<CanClearItemTableHeaderDropInfoRequest, bool>("CanClearItemTableHeaderDropInfo", OnCanClearItemTableHeaderDropInfo);
            // Loading the history types is the last step, after the manager and all message
            // handlers are in place.
            LoadAssignmentHistoryTypes();
        }
        

        #endregion

        #region Properties
        protected IBridgeDataService DataService { get; }

        protected IMessageBusService MessageBusService { get; }

        protected IShellService ShellService { get; }

        public IMessageService MessageService { get; }

        protected IModalDialogService ModalDialogService { get; }

        protected IBridgePreferenceService BridgePreferenceService { get; }

        protected IBridgeSecurityService BridgeSecurityService { get; }

        protected ILogger Logger { get; }

        protected IApplicationContext ApplicationContext { get; }

        public SbLicenseManager LicenseManager { get; }

        /// <summary>
        /// Read from the BridgeContext singleton on every access rather than kept here.
        /// </summary>
        public IBridgeSettings BridgeSettings
        {
            get { return BridgeContext.Instance.BridgeSettings; }
        }

        /// <summary>
        /// Reads the shell's flag. The separate AssignmentInProgress property keeps its own local
        /// field, and the two are not synchronised in this file.
        /// </summary>
        public bool IsAssignmentInProgress
        {
            get { return ShellService.IsAssignmentInProgress; }
        }

        /// <summary>
        /// Uses only the first resource; First throws InvalidOperationException when the resource
        /// collection is empty.
        /// </summary>
        public string GetOriginalAssemblyName()
        {
            var resourceId = BridgeAssignment.ResourceCollection.First().ResourceId;
            return BridgeContext.Instance.Bridge.Estimate.EstimateContext.GetResourceAssemblyName(resourceId);
        }

        /// <summary>
        /// Returns true when any pass has a description variable whose value differs from the
        /// estimate's original assembly name; passes without a description variable are ignored.
        /// Example: original "Wall A" and pass values "Wall A", "Wall B" gives true; all "Wall A"
        /// gives false.
        /// </summary>
        public bool CanResetAssemblyDescription()
        {
            // Callers must check IsAssemblyTakeoffInProgress first, or they get an exception.
            if (!IsAssemblyTakeoffInProgress) throw new InvalidOperationException();

            var resourceId = BridgeAssignment.ResourceCollection.First().ResourceId;
            var originalAssemblyName = BridgeContext.Instance.Bridge.Estimate.EstimateContext.GetResourceAssemblyName(resourceId);
            return BridgeAssignment.AssignmentPassCollection.Select(a=>a.DescriptionVariable).Any(a => a != null && a.VariableValue != originalAssemblyName);
        }

        public bool IsAssignmentInReviewMode
        {
            get { return _isAssignmentInReviewMode; }
            // Raises the change notification on every set, even when the value is unchanged.
            set 
            { 
                _isAssignmentInReviewMode = value;
                RaisePropertyChanged(() => IsAssignmentInReviewMode);
            }
        }

        protected AssignmentManager AssignmentManager { get; }

        public ObservableCollection<Core.Model.AssignmentHistoryType> AssignmentHistoryTypeCollection
        {
            get { return _assignmentHistoryTypeCollection; }
            set
            {
                _assignmentHistoryTypeCollection = value;
                RaisePropertyChanged(() => AssignmentHistoryTypeCollection);
            }
        }

        public Common.AssignmentHistoryType SelectedAssignmentHistoryType
        {
            get { return AssignmentManager.SelectedAssignmentHistoryType; }
            // The new value is stored in the manager and the shell, and the change is announced,
            // only when validation returns Success. On ResetToSemiHistoryType or CancelAssignment
            // nothing is stored and no notification is raised. Validation itself may show an error
            // or a Yes/No warning.
            set
            {
                var validationResult = ValidateSelectedAssignmentHistoryType(value);

                if (HistoryValidationResult.Success == validationResult)
                {
                    AssignmentManager.SelectedAssignmentHistoryType = value;
                    ShellService.SelectedAssignmentHistoryType = value;
                    RaisePropertyChanged(() => SelectedAssignmentHistoryType);
                }
            }
        }

        public bool IsReadOnly
        {
            get
            {
                // Returns false when there is no manager; otherwise the manager decides.
                if (AssignmentManager == null)
                    return false;
                return AssignmentManager.IsReadOnly;
            }
        }

        /// <summary>
        /// Shows the variable-mapping dialog for an assembly. The result starts as true, becomes
        /// false if the user picked an existing variable, and stays true if the first dialog value
        /// is not an ExistingVariableOrCreateNew.
        /// </summary>
        public bool? CanAssignVariableToAssemblyName()
        {
            bool? result = true;
            var modalDialogService = ServiceLocatorHelper.Instance.ModalDialogService;
            var viewModel = ServiceLocator.Current.GetInstance<SelectVariableMappingTypeViewModel>();
            var view = viewModel.View as ISelectVariableMappingTypeView;
            view.SetResourceType(ResourceType.Assembly);
            modalDialogService.ShowDialog(view, viewModel, vm =>
            {
                var item = viewModel.GetViewModelData() as object[];
                if (item[0] is ExistingVariableOrCreateNew)
                    result = (ExistingVariableOrCreateNew)item[0] == ExistingVariableOrCreateNew.CreateNew;
            });
            return result;
        }

        public bool AssignmentInProgress
        {
            get { return _assignmentInProgress; }
            // Besides its own notification, the setter refreshes CanChangeAssignmentHistoryType
            // and DisplayAssignmentLabel. It also re-queries the Cancel and Submit commands, whose
            // enabled state depends on this flag.
            set
            {
                _assignmentInProgress = value;
                RaisePropertyChanged(() => AssignmentInProgress);
                RaisePropertyChanged(() => CanChangeAssignmentHistoryType);
                CancelAssignmentCommand.RaiseCanExecuteChanged();
                SubmitAssignmentCommand.RaiseCanExecuteChanged();
                RaisePropertyChanged(() => DisplayAssignmentLabel);
            }
        }

        public BridgeAssignment BridgeAssignment
        {
            // Unlike IsReadOnly, this does not check the manager for null.
            get { return AssignmentManager.BridgeAssignment; }
        }

        protected virtual bool CanAddNotes
        {
            get
            {
                // Notes can only be added while an assignment is in progress; subclasses may
                // override this.
                if (!AssignmentInProgress)
                    return false;

                return true;
            }
        }

        public virtual bool CanChangeAssignmentHistoryType
        {
            get { return AssignmentInProgress; }
        }

        public virtual bool DisplayAssignmentLabel
        {
            get { return _displayAssignmentLabel; }
            set
            {
                _displayAssignmentLabel = value;
                RaisePropertyChanged(() => DisplayAssignmentLabel);
            }
        }

        public virtual string TakeoffObjectWarningMessage
        {
            get { return _takeoffObjectWarningMessage; }
            set
            {
                _takeoffObjectWarningMessage = value;
                RaisePropertyChanged(() => TakeoffObjectWarningMessage);
            }
        }

        public RootAssignmentViewOperationMode RootAssignmentViewOperationMode
        {
            get { return ShellService.RootAssignmentViewOperationMode; }
        }
        public AssignmentViewOperationMode AssignmentViewOperationMode
        {
            get { return ShellService.AssignmentViewOperationMode; }
        }
        public bool CanEditAssemblyName
        {
            get {
                // Same answer as IsAssemblyTakeoffInProgress.
                if (!IsAssemblyTakeoffInProgress) return false;
                return true;
            }
        }
        public bool IsNotesNotEmpty {
            // Notes made only of whitespace count as empty.
            get { if (AssignmentManager == null) return false; return !String.IsNullOrWhiteSpace(AssignmentManager.Notes); }
        }
        public string GetCurrentAssemblyName(out string error)
        {
            return AssignmentManager.GetCurrentAssemblyName(out error);
        }

        /// <summary>
        /// The current pass's description variable, when present, overrides the manager's name. The
        /// error output still comes from the manager call.
        /// </summary>
        public string GetCurrentPassAssemblyName(out string error)
        {
            var currentAssemblyName = AssignmentManager.GetCurrentAssemblyName(out error);
            if (CurrentPass != null && CurrentPass.DescriptionVariable != null)
                currentAssemblyName = CurrentPass.DescriptionVariable.VariableValue;
            return currentAssemblyName;
        }

        /// <summary>
        /// Returns true only when a changed name is saved. Example: resource description "Wall A"
        /// with newValue "Wall A" returns false without saving. "Wall B" is sent to the manager,
        /// and a non-empty returned string counts as success.
        /// </summary>
        public virtual bool SaveCurrentAssemblyName(string newValue)
        {
            if (!IsAssemblyTakeoffInProgress)
            {
                // Leaves header edit mode when no assembly takeoff is in progress, since the name
                // cannot be edited then.
                IsEstResourceGridHeaderInEditMode = false;
                return false;
            }

            var resource = BridgeAssignment.ResourceCollection.First();

            if (IsAssemblyTakeoffInProgress && !string.Equals(newValue, resource.Description))
            {
                var errorString = string.Empty;

                // On success, the returned string is the stored name. It may differ from newValue
                // and is what gets written to the resource and the pass.
                var successValue = AssignmentManager.SaveCurrentAssemblyName(resource.ResourceId, newValue, out errorString);
                if (!string.IsNullOrEmpty(successValue))
                {
                    resource.ModifiedDescription = successValue;
                   
                    // Now whenever we save a new value for the assembly name we should clear out the appended value otherwise the assembly name would show up wrong
                    resource.AppendedDescription = string.Empty;
                    
                    // Assumes the current pass has a description variable; a null one here throws.
                    CurrentPass.DescriptionVariable.VariableDisplayValue = successValue;
                    CurrentPass.DescriptionVariable.AppendedVariableValue= string.Empty;
                    return true;
                }
                // Gives a generic message when the manager reports failure without one.
                if (string.IsNullOrEmpty(errorString)) errorString = "The save operation failed.";
                MessageService.ShowError(errorString, "Error");
                // Set the assembly name back to original value
                CurrentPass.DescriptionVariable.VariableValue = resource.Description;
                return false;
            }

            return false;
        }

        /// <summary>
        /// Acts only when the pass's notes variable is mapped to a takeoff variable. Unchanged text
        /// is skipped. When the variable update fails, the error is shown and then cleared from the
        /// variable.
        /// </summary>
        protected internal virtual void OnNotesModified(string oldValue, string newValue)
        {
            if (CurrentPass.NotesVariable != null && CurrentPass.NotesVariable.IsMappedToTakeoffVariable)
            {
                string ErrorMessage = string.Empty;
                string originalValue = string.Empty;
                if (CurrentPass.NotesVariable == null)
                    return;

                if (string.Equals(newValue, oldValue))
                    return;
               
                if (!SetResourceVariable(CurrentPass.NotesVariable, newValue, oldValue, out ErrorMessage, out originalValue))
                {
                    DisplayResourceVariableUpdateError(ErrorMessage, originalValue, CurrentPass.NotesVariable, newValue, oldValue);
                    CurrentPass.NotesVariable.ClearError();
                }
            }
        }
        
        #endregion
        #region Commands

        /// <summary>
        /// The dialog starts with the manager's notes, or with the mapped notes variable's value
        /// when the current pass has one mapped to a takeoff variable.
        /// </summary>
        private void AddNotes()
        {
            var viewModel = ServiceLocator.Current.GetInstance<AddNotesViewModel>();
            var view = viewModel.View as IAddNotesView;

            var originalValue = AssignmentManager.Notes;
            if (CurrentPass.NotesVariable != null && CurrentPass.NotesVariable.IsMappedToTakeoffVariable)
                originalValue = CurrentPass.NotesVariable.VariableValue;

            viewModel.Notes = originalValue;

            if (!IsAssignmentInReviewMode)
                viewModel.IsNotesEditable = true;
            else if(IsAssignmentInReviewMode)
                viewModel.IsNotesEditable = CanSaveAssignment || IsAssignmentInReviewMode;

            // The dialog's close callback is empty, so this method does nothing with the dialog's
            // result.
            ModalDialogService.ShowDialog(view, viewModel, vm =>
            {
            });
        }

        #endregion

        #region Methods
        /// <summary>
        /// Delegates to the assignment with the current settings; error and errorCode come back
        /// unchanged.
        /// </summary>
        bool ValidateSelectedAssignmentHistoryType(Common.AssignmentHistoryType assignmentHistoryType,out string error,out string errorCode)
        {
            var result = BridgeAssignment.ValidateAssignmentHistoryType(BridgeSettings, assignmentHistoryType, out error,out errorCode);
            return result;
        }
        
        /// <summary>
        /// Returns null when the target variable is Unknown. Each other call uses the current
        /// request count for the code suffix and then increments it, so successive calls pass 0, 1,
        /// 2 and so on. The stream covers every resource id and whether this is an assembly.
        /// </summary>
        public string GetResourceVariableStream(VariableAssignment variableAssignment)
        {
            if (variableAssignment.ToVariableName == ResourceVariableKnownFieldType.Unknown.ToString()) 
                return null;

            var estimatingCodeSuffix = ServiceLocator.Current.GetInstance<IEstimateCacheService>().GetResourceVariableCodeSuffix(_secondaryTraceRequestCount);
            _secondaryTraceRequestCount++;
            return BridgeContext.Instance.Bridge.Estimate.EstimateContext.GetResourceVariableStream(BridgeAssignment.ResourceCollection.Select(a => a.ResourceId).ToList(), BridgeAssignment.ResourceType == ResourceType.Assembly, variableAssignment.ToVariableName, estimatingCodeSuffix);
        }
        #endregion
        #region Helper Methods
        /// <summary>
        /// Failed validation gives ResetToSemiHistoryType. Passing validation gives Success, unless
        /// the user declines the multiple-mapping warning, which gives CancelAssignment.
        /// </summary>
        protected HistoryValidationResult ValidateSelectedAssignmentHistoryType(Common.AssignmentHistoryType assignmentHistoryType)
        {
            string error;
            string errorCode;
            if (!ValidateSelectedAssignmentHistoryType(assignmentHistoryType,out error,out errorCode))
            {
                // Only these four codes show the error to the user; other failures reset silently.
                if (errorCode == "E068" || errorCode == "E051" || errorCode == "E088" || errorCode == "E089")
                    MessageService.ShowError(error, "Error");
               
                return HistoryValidationResult.ResetToSemiHistoryType;
            }
            else
            {
                // Success is returned early for a one-time assignment, when there are no
                // resources, and when no pass has primary takeoff objects.
                if (SelectedAssignmentHistoryType == Common.AssignmentHistoryType.OnetimeAssignment)
                    return HistoryValidationResult.Success;

                if (BridgeAssignment == null || BridgeAssignment.ResourceCollection == null || !BridgeAssignment.ResourceCollection.Any()) 
                    return HistoryValidationResult.Success;

                var firstPass = BridgeAssignment.AssignmentPassCollection.FirstOrDefault(pass => pass.PrimaryTakeoffObjectCollection != null && pass.PrimaryTakeoffObjectCollection.Any());
                if (firstPass == null) 
                    return HistoryValidationResult.Success;


                var showMessageFlag = false;
                // Example: two resources set the flag even when no history record exists.
                showMessageFlag = (BridgeAssignment.ResourceCollection.Count > 1);

                var takeoffObject = firstPass.PrimaryTakeoffObjectCollection.FirstOrDefault();
                //Checks if there is a SearchFirst item in Assignment History, for the combination of
                //EstSystemId, TkoSystemId and TkoTypeId
                var resource = BridgeAssignment.ResourceCollection.FirstOrDefault();
                // The lookup uses the estimate system id with the takeoff system and type ids of
                // the first primary takeoff object in the first pass that has any.
                var assignementHistoryRecords = AssignmentManager.GetAssignmentHistoryRecords(BridgeContext.Instance.Bridge.Estimate.EstSystemId, takeoffObject.TkoSystemId, takeoffObject.TkoTypeId);
                // Warns when history records exist and none belong to the first resource, or when
                // more than one resource is assigned.
                if ((assignementHistoryRecords != null && assignementHistoryRecords.Any() && assignementHistoryRecords.All(a => a.EstResourceId != resource.ResourceId)) || showMessageFlag)
                {
                    // A missing preference is treated the same as false; a true preference
                    // suppresses the warning.
                    if (BridgeSettings.User.AssignmentPreference.GenerateSingleAssignmentOnlyInFullAuto == null ||
                        BridgeSettings.User.AssignmentPreference.GenerateSingleAssignmentOnlyInFullAuto.Value == false)
                    {
                        if (!AssignmentManager.BridgeAssignment.IsOnetimeItemAssignment())
                        {
                            if (!ShellService.LoadingAutoAssignmentRequest && !AssignmentManager.MultipleResourceMappingWarningMessageDisplayed)
                            {
                                // The flag is set before the dialog, so the warning appears at
                                // most once for this manager, even when the user answers No.
                                AssignmentManager.MultipleResourceMappingWarningMessageDisplayed = true;
                                error = "This takeoff measurement has already been mapped to an estimating item/assembly." + Environment.NewLine +
                                        "You are now assigning this measurement to an additional estimate item/assembly. " + Environment.NewLine +
                                        "That means that in Auto mode, this one measurement will generate multiple items/assemblies to Estimating." + Environment.NewLine +
                                        Environment.NewLine +
                                        "The takeoff HIDE ASSIGNED function will not hide this takeoff measurement until ALL the multiple assignments have been sent to the estimate." + Environment.NewLine +
                                        Environment.NewLine + "Okay to continue?";
                                if (!MessageService.ShowWarning(this, error, "Warning", false, string.Empty, MessageBoxButton.YesNo, true, true))
                                    return HistoryValidationResult.CancelAssignment;
                            }
                        }
                    }
                }
            }

            return HistoryValidationResult.Success;
        }
        #endregion
    }
}
