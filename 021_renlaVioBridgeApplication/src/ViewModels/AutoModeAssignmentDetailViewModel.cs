/*
 * Runs the automatic assignment flow. It takes review-item rows chosen elsewhere and checks them
 * against the license, the takeoff source, measurement validity and the existing assignment, then
 * adds their resources and takeoff objects through the inherited AssignmentManager.
 * LoadAutoAssignmentRequestWrapper is the busy-guarded entry point that calls
 * LoadAutoAssignmentRequest, which picks one of two private adders by
 * ShellService.ReviewItemDisplayHierarchy; both adders call AddResource and
 * AddPrimaryAndSecondaryTko. AssignmentInProgress is the shared flag: it is set when resources are
 * added and read by the load, refresh and close paths. Save and CanClose end the flow, and Close
 * removes the message and license subscriptions made in the constructor.
 */
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using static renlaVio.Bridge.Common.Constants;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.TakeoffInterface;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Waf.Presentation.Services;
using System.Windows;
using System.Windows.Threading;
using CommonServiceLocator;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// NonShared makes MEF create a new instance for each import, so every instance registers its
    /// own message-bus and license handlers in the constructor and drops them again in Close.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(AutoModeAssignmentDetailViewModel))]
    public class AutoModeAssignmentDetailViewModel : AssignmentDetailViewModel
    {
        #region Public
        /// <summary>
        /// Sets the busy and loading flags on ShellService and shows a progress indicator around
        /// the load. The finally block clears them whether the load returns true, returns false or
        /// throws.
        /// </summary>
        public bool LoadAutoAssignmentRequestWrapper(Collection<ReviewItemNodeDto> data)
        {
            var pm = ServiceLocator.Current.GetInstance<IProgressManager>();
            pm.BeginWaiting(true, false, "Loading Assignment . . .", 5000, "Stop");
            try
            {
                ShellService.IsAssignmentBusy = true;
                //Mark when loading an auto assignment request
                ShellService.LoadingAutoAssignmentRequest = true;
                // Both flags stay true for the whole load, including any message boxes it shows,
                // because finally only runs after this call returns.
                return LoadAutoAssignmentRequest(data);
            }
            catch (Exception ex)
            {
                // The error is logged and the view is closed as cancelled before the exception
                // goes back to the caller.
                Logger.LogError(ex);
                Close(true);
                throw ex;
            }
            finally
            {
                pm.EndWaiting();
                ShellService.IsAssignmentBusy = false;
                //Unmark when loading an auto assignment request
                ShellService.LoadingAutoAssignmentRequest = false;
            }
        }

        /// <summary>
        /// Returns true when the rows were added and false after any refusal. Most refusals close
        /// the view as cancelled, but the resource-type, type-id and duplicate-pass checks against
        /// an existing assignment return false and leave the view open. The order is fixed:
        /// license, takeoff refresh, invalid measurements, single takeoff type, compatibility with
        /// existing passes, and only then the add.
        /// </summary>
        public bool LoadAutoAssignmentRequest(Collection<ReviewItemNodeDto> data)
        {
            //If the license is expired close the assignment detail view
            if (!LicenseManager.RenlaVioIntegrationEnabled)
            {
                // The license is checked before anything else, so an expired license never reaches
                // InitializeNewAssignment.
                Close(true);
                MessageService.ShowError(this, Messages.E054, "Error", false, MessageBoxImage.Error, MessageBoxButton.OK);
                return false;
            }

            // When an assignment is already in progress it is reused, so the incoming rows extend
            // it instead of starting a new one.
            if (!AssignmentInProgress)
            {
                InitializeNewAssignment();
            }

            // Duplicates are removed with TakeoffObjectNodeComparer. This list drives the takeoff
            // refresh, validation and the takeoff-first adder, while the original data list feeds
            // the duplicate-pass screening and the resource lookups.
            var distinctTkoDataCollection = data.Distinct(new TakeoffObjectNodeComparer()).ToList();
            if (distinctTkoDataCollection != null && distinctTkoDataCollection.Any())
            {
                ITakeoffEngineFactory takeoffFactory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
                var options = distinctTkoDataCollection.Select(a => a.TakeoffObject).ToList();
                var source = options.FirstOrDefault();

                // The takeoff engine is chosen from the first row's TkoSystemId only, so every row
                // in one request is refreshed through that one engine's setting.
                ITakeoffProjectContext context = takeoffFactory.GetTakeoffEngine(source.TkoSystemId);
                if (context.IgnorrenlaVioVariableFromUnusedTakeoffObjects())
                {
                    // Objects for all distinct ids are cached before the per-row lookups below;
                    // ClearTakeoffObjectCache after the loop releases them once every row has been
                    // refreshed.
                    var idList = options.Select(a => a.TkoId).Distinct().ToList();
                    context.CachrenlaVioObjects(idList);
                    //Update the tkoObjects so that the context of the most recent variable name are reflected.
                    foreach (var option in options)
                    {
                        BridgeAssignmentTakeoffObject resolvedTakeoffObject = null;
                        // Mock rows have no live takeoff project, so the row is its own source and
                        // keeps its current values.
                        if(option.IsMockData) resolvedTakeoffObject = option;
                        else
                        {
                            // Each row is reread from its own project context, so the default
                            // quantity, unit, validity, error info and variables copied below
                            // reflect the source application's current state.
                            resolvedTakeoffObject = option.TkoProject.TakeoffProjectContext.GetTakeoffObject(option.TkoSystemId, option.TkoId);
                            //Handling invalid measurement id
                            if (resolvedTakeoffObject == null || resolvedTakeoffObject.IsDeleted)
                            {
                                // One missing or deleted measurement aborts the whole request: the
                                // view closes and none of the request's rows are added.
                                MessageServiceExtensions.ShowError(MessageService, "Error occurred when loading the assignment." +
                                                         $" The measurement <b>\'{option.Description}\'</b> is not available in the source takeoff application. " +
                                                         "Please refresh the list and try again. ", "Error");
                                Close(true);
                                return false;
                            }
                        }
                        option.DefaultQuantityValue = resolvedTakeoffObject.DefaultQuantityValue;
                        option.DefaultQuantityVariableName = resolvedTakeoffObject.DefaultQuantityVariableName;
                        option.DefaultUnit = resolvedTakeoffObject.DefaultUnit;
                        option.IsValid = resolvedTakeoffObject.IsValid;
                        option.ErrorInfo = resolvedTakeoffObject.ErrorInfo;
                        option.TakeoffVariableCollection = resolvedTakeoffObject.TakeoffVariableCollection;
                    }
                    // Reached only when every row resolved; an earlier return leaves this loop
                    // before the clear.
                    context.ClearTakeoffObjectCache();
                }
            }

            // check if measurements are valid - must be done before closing of the gap. If the selected take-off objects are resource than children will be added. 
            var checkForInvalidMeasurements = distinctTkoDataCollection.Select(rec => rec.TakeoffObject).CheckForInvalidMeasurements();
            // A false result from the warning closes the view. Any other result lets the load
            // continue with the invalid rows still present, and the adders later skip them.
            if (checkForInvalidMeasurements.InvalidMeasurementExists && !ShowInvalidMeasurementExistsWarning(checkForInvalidMeasurements))
            {
                Close(true);
                return false;
            }

            // Filled only inside the branch below for an assignment that already has passes, where
            // each row is screened against the existing passes.
            var tkoDataCollection = new Collection<ReviewItemNodeDto>();

            //Check multi select rule
            if (distinctTkoDataCollection.Select(item => item.TakeoffObjectType).Distinct().Count() > 1)
            {
                // For example, rows with two different TakeoffObjectType values give a distinct
                // count of 2, and the request is refused here.
                MessageService.ShowError(System.Windows.Application.Current.MainWindow, Messages.E034, Messages.C008,
                    messageBoxImage: MessageBoxImage.Error);
                Close(true);
                return false;
            }

            //If we already found an assignment with different type of pass across assignment then throw an error.
            if (BridgeAssignment != null && BridgeAssignment.AssignmentPassCollection.Any())
            {
                // CurrentResourceType None means no type is fixed yet, so the resource-type checks
                // are skipped.
                var type = AssignmentManager.CurrentResourceType;
                if (type != ResourceType.None)
                {
                    // Only the first row's EstResourceType is compared with the assignment.
                    var newResourceType = distinctTkoDataCollection.FirstOrDefault().EstResourceType;
                    // An assembly row is refused against any typed assignment: a different type
                    // shows E038 and the same type shows E024. Both paths return false without
                    // closing the view.
                    if (newResourceType == ResourceType.Assembly)
                    {
                        if (type != newResourceType)
                        {
                            MessageService.ShowError(System.Windows.Application.Current.MainWindow, Messages.E038, Messages.C008,
                                messageBoxImage: MessageBoxImage.Error);
                        }
                        else
                        {
                            if (type == newResourceType)
                            {
                                MessageService.ShowError(System.Windows.Application.Current.MainWindow, Messages.E024, Messages.C008,
                                    messageBoxImage: MessageBoxImage.Error);
                            }
                        }
                        return false;
                    }

                    // An item row is accepted only when the assignment already has item type; any
                    // other fixed type gives E039.
                    if (newResourceType == ResourceType.Item && type != newResourceType)
                    {
                        MessageService.ShowError(System.Windows.Application.Current.MainWindow, Messages.E039, Messages.C008,
                            messageBoxImage: MessageBoxImage.Error);
                        return false;
                    }
                }
                // Only passes that already hold primary takeoff objects count here. When none do,
                // the else branch takes every incoming row unchanged.
                var newPasses = BridgeAssignment.AssignmentPassCollection.Where(
                    item => item.PrimaryTakeoffObjectCollection.Any()).ToList();

                //Check for multi type selection rule between existing and new types
                if (newPasses.Any())
                {
                    var newType = distinctTkoDataCollection.FirstOrDefault().TakeoffObjectType;
                    var firstTkoObject = newPasses.FirstOrDefault().PrimaryTakeoffObjectCollection.FirstOrDefault();
                    // The first row's type is compared only with the type id of the first primary
                    // object in the first filled pass.
                    if (firstTkoObject != null && !string.Equals(firstTkoObject.TkoTypeId, newType))
                    {
                        MessageService.ShowError(System.Windows.Application.Current.MainWindow,
                            string.Format(Messages.E010, newType, firstTkoObject.TkoTypeId), Messages.C008,
                            messageBoxImage: MessageBoxImage.Error);
                        return false;
                    }

                    // Reset on every load, so an apply-to-all answer from an earlier request is
                    // not reused. Within this loop it becomes true only through the prompt below.
                    AssignmentManager.SuppressWarningW030 = false;
 
                    // Walks every incoming row, not the deduplicated list.
                    foreach (var node in data)
                    {
                        // If two passes contains the same tko, ask the user if they still want to add to the pass.
                        // If yes, then add it as a pass point.
                        var passWithSameTko = newPasses.SelectMany(pass => pass.PrimaryTakeoffObjectCollection, (pass, tkoObject) => new
                        {
                            pass,
                            tkoObject
                        }).Where(a => a.tkoObject.TkoId == node.TakeoffObject.TkoId &&
                                      a.tkoObject.TkoTypeId == node.TakeoffObject.TkoTypeId).Select(a => a.pass).LastOrDefault();
                        // A match needs both TkoId and TkoTypeId to agree, and the last matching
                        // pass is used. After apply-to-all with No, later duplicates are refused
                        // without a prompt: the load fails while an assignment is in progress, and
                        // otherwise the row is skipped. With a stored Yes neither branch fires,
                        // and the row falls through to be added.
                        if (passWithSameTko != null && AssignmentManager.SuppressWarningW030 && !AssignmentManager.WarningW030UserAnswer)
                        {
                            // If the user refused to copy the tko before, now he doesn't do so. 
                            if (AssignmentInProgress)
                            {
                                // User said no, cancel the gap. 
                                return false;
                            }
                            continue;
                        }
                        if(passWithSameTko != null && !AssignmentManager.SuppressWarningW030)
                        {
                            // W076 names the first primary object of the matching pass, and W030
                            // is the generic text. Both show "Item" when the assignment type read
                            // above is Item, and "Assembly" for any other type.
                            var userAnswer=false;
                            if (passWithSameTko.PrimaryTakeoffObjectCollection != null
                                && passWithSameTko.PrimaryTakeoffObjectCollection.FirstOrDefault() != null)
                            {
                                userAnswer = MessageService.ShowWarning(this,
                                    string.Format(Messages.W076, passWithSameTko.PrimaryTakeoffObjectCollection.FirstOrDefault().Description, type == ResourceType.Item ? "Item" : "Assembly"),
                                    Messages.C009,
                                    false, "", MessageBoxButton.YesNo, false, true);
                            }
                            else
                            {
                                userAnswer = MessageService.ShowWarning(this, string.Format(Messages.W030, type == ResourceType.Item ? "Item" : "Assembly"),
                                    Messages.C009,
                                    false, "", MessageBoxButton.YesNo, false, true);
                            }
                            // Apply-to-all stores both the suppression and the answer, so the
                            // check above applies them to the rest of this loop.
                            if (MessageService.IsApplyToAllSelected)
                            {
                                AssignmentManager.SuppressWarningW030 = true;
                                AssignmentManager.WarningW030UserAnswer = userAnswer;
                            }
                            // A No aborts the whole load while an assignment is in progress;
                            // otherwise only this row is dropped.
                            if (!userAnswer)
                            {
                                // If the user refused to copy the tko, move to other tko. 
                                // SuppressWarningW030 variable availability preserves his decision.
                                if (AssignmentInProgress)
                                {
                                    // User said no, cancel the gap. 
                                    return false;
                                }
                                continue;
                            }
                        }
                        // A row gets here either because no pass holds it yet or because the
                        // answer was Yes, given now or stored.
                        tkoDataCollection.Add(node);
                    }
                }
                else
                {
                    // No pass holds takeoff objects yet, so all incoming rows are used, including
                    // any duplicates that distinctTkoDataCollection removed.
                    tkoDataCollection = data;
                }
            }

            //Start a new assignment
            if (ShellService.ReviewItemDisplayHierarchy == ResourcrenlaVioDisplayHierarchy.ResourceFirst)
            {
                // In this hierarchy, rows are deduplicated by resource, and the adder collects
                // each resource's takeoff rows by ParentId.
                var distinctResourceDataCollection =
                    tkoDataCollection.Distinct(new ResourceNodeComparer()).ToList();
                ServiceLocatorHelper.Instance.MessageBusService.NotifyMethodInvocation("AddAssignmentInResourceFirstHierarchy");
                //Add resources and takeoff objects in the new pass
                if (!AddAssignmentInResourceFirstHierarchy(tkoDataCollection, distinctResourceDataCollection))
                {
                    // The adder has already shown its error, so the view is only closed as
                    // cancelled here. Nothing added before the failure is undone by this method.
                    Close(true);
                    return false;
                }
                AssignmentInProgress = true;
            }
            else if (ShellService.ReviewItemDisplayHierarchy == ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
            {
                ServiceLocatorHelper.Instance.MessageBusService.NotifyMethodInvocation("AddAssignmentInTakeoffFirstHierarchy");
                //Add resources and takeoff objects in the new pass
                if (!AddAssignmentInTakeoffFirstHierarchy(tkoDataCollection, distinctTkoDataCollection))
                {
                    Close(true);
                    return false;
                }
                // If the hierarchy is neither of these two values, no rows are added and the
                // method still goes on to return true.
                AssignmentInProgress = true;
            }

            // Only multi-row requests write the current pass's active variables again and then
            // move to the first pass. GoToFirstPass is queued on the dispatcher at Input priority,
            // so it runs after this method returns, not during it.
            if (tkoDataCollection.Count() > 1)
            {
                //Add variables to the current assignment before gap closure
                var variables =
                    AssignmentManager.CurrentPass.VariableAssignmentList.Where(var => !var.IsRemoved).ToList();

                // isLast is true only on the final variable. With three variables, i runs 1, 2, 3,
                // so SetResourceVariable gets true only on the third call.
                int i = 1; bool isLast = false;
                foreach (var var in variables)
                {
                    if (i == variables.Count)
                    {
                        isLast = true;
                    }
                    i++;
                    // Each variable is set again from its current value with no old value, and the
                    // caching argument is the inverse of RestrictCaching.
                    var input = new ModifiedVariableInput(var.ToVariableName, var.VariableValue) { OldValue = null };
                    AssignmentManager.SetResourceVariable(input, AssignmentManager.CurrentPass, isLast,
                        true, !var.RestrictCaching);
                }

                //Go to the first pass
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(GoToFirstPass), DispatcherPriority.Input);
            }
            // Uses the assignment's resource type after the add, whichever hierarchy was used.
            if (BridgeAssignment.ResourceType == ResourceType.Assembly)
            {
                IsAssemblyTakeoffInProgress = true;
            }
            //Send a request to remove the focus on review item view
            var remRecords = new Collection<ReviewItemNodeDto>(distinctTkoDataCollection.Where(rec => rec.TakeoffObject != null && !rec.TakeoffObject.IsValid).ToList());
            // The payload holds only the distinct rows whose takeoff object is invalid; when every
            // row is valid, an empty collection is still sent.
            MessageBusService.SendMessage("RemoveFocusOnReviewItemRequested", new NotificationEventArgs<Collection<ReviewItemNodeDto>>(remRecords));
            return true;
        }

        /// <summary>
        /// For each distinct resource, adds the resource and then every valid takeoff row that
        /// shares its ParentId, so a resource is added even when none of its rows are valid.
        /// Returns false after showing the first exception's error, and undoes nothing added before
        /// it.
        /// </summary>
        private bool AddAssignmentInResourceFirstHierarchy(Collection<ReviewItemNodeDto> data,
            IEnumerable<ReviewItemNodeDto> distinctResourceDataCollection)
        {
            try
            {
                foreach (var resourceData in distinctResourceDataCollection)
                {
                    // ParentId ties takeoff rows to a resource node. For example, a resource row
                    // with ParentId 7 picks every row in data whose ParentId is 7.
                    IEnumerable<ReviewItemNodeDto> allTkoItemsForResource = data.Where(rec => rec.ParentId == resourceData.ParentId);
                    AddResource(resourceData.EstResourceId, resourceData.EstResourceType);
                    foreach (var tkoData in allTkoItemsForResource)
                    {
                        if (tkoData.TakeoffObject.IsValid)
                            AddPrimaryAndSecondaryTko(tkoData.TakeoffObject, null);
                    }
                }
            }
            catch (TkoNotFoundException tkoNotFoundEx)
            {
                // A missing takeoff object gets E092 with its description. Estimate-engine errors
                // show their own message, or E020 when it is empty. Any other exception shows E020
                // followed by its message.
                Logger.LogError(tkoNotFoundEx);
                MessageServiceExtensions.ShowError(MessageService, string.Format(Messages.E092, tkoNotFoundEx.TkoDescription), "Error");
                return false;
            }
            catch (EstimateEngineException estEx)
            {
                Logger.LogError(estEx);
                string error = estEx != null && !string.IsNullOrEmpty(estEx.Message) ? estEx.Message : Messages.E020;
                MessageServiceExtensions.ShowError(MessageService, error, "Error");
                return false;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                string error = ex != null && !string.IsNullOrEmpty(ex.Message) ? Messages.E020 + Environment.NewLine + Environment.NewLine + ex.Message : Messages.E020;
                MessageServiceExtensions.ShowError(MessageService, error, "Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// For each valid distinct takeoff row, adds the resources from the rows sharing its
        /// ParentId and then the takeoff object itself. Invalid rows add neither. Errors are
        /// reported as in the resource-first adder.
        /// </summary>
        private bool AddAssignmentInTakeoffFirstHierarchy(Collection<ReviewItemNodeDto> data, IEnumerable<ReviewItemNodeDto> distinctTkoDataCollection)
        {
            try
            {
                // Declared outside the loop, so at most one assembly resource is added per
                // request, even across several takeoff rows; item resources are added for every
                // matching row.
                bool assemblyResourceAddded = false;
                foreach (var tkoData in distinctTkoDataCollection)
                {
                    if (tkoData.TakeoffObject.IsValid)
                    {
                        var tko = tkoData;
                        IEnumerable<ReviewItemNodeDto> res = data.Where(rec => rec.ParentId == tko.ParentId);
                        foreach (var resourceData in res)
                        {
                            // The type comes from the takeoff row, not from the resource row being
                            // added.
                            if(tkoData.EstResourceType == ResourceType.Assembly)
                            {
                                if (!assemblyResourceAddded)
                                {
                                    AddResource(resourceData.EstResourceId, tkoData.EstResourceType);
                                    assemblyResourceAddded = true;
                                }
                            }
                            else
                            {
                                AddResource(resourceData.EstResourceId, tkoData.EstResourceType);
                            }
                            
                        }
                        // Added only after all of its resources for this row have been added.
                        AddPrimaryAndSecondaryTko(tkoData.TakeoffObject, null);
                    }
                }
            }
            catch (TkoNotFoundException tkoNotFoundEx)
            {
                Logger.LogError(tkoNotFoundEx);
                MessageServiceExtensions.ShowError(MessageService, string.Format(Messages.E092, tkoNotFoundEx.TkoDescription), "Error");
                return false;
            }
            catch (EstimateEngineException estEx)
            {
                Logger.LogError(estEx);
                string error = estEx != null && !string.IsNullOrEmpty(estEx.Message) ? estEx.Message : Messages.E020;
                MessageServiceExtensions.ShowError(MessageService, error, "Error");
                return false;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                string error = ex != null && !string.IsNullOrEmpty(ex.Message) ? Messages.E020 + Environment.NewLine + Environment.NewLine + ex.Message : Messages.E020;
                MessageServiceExtensions.ShowError(MessageService, error, "Error");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Wraps the base save in a progress indicator and the busy flag, and finally resets both
        /// even if the base save throws. After a successful save, the listing's last selection is
        /// cleared, the shell switches to the review item request view, and this view closes as not
        /// cancelled.
        /// </summary>
        public override bool Save(bool checkForLastUnSavedPass = false)
        {
            //Show the progress bar while the control is saving the assignment
            var pm = ServiceLocator.Current.GetInstance<IProgressManager>();
            pm.BeginWaiting(true, false, "Saving Assignment . . .", 5000, "Stop");
            bool isSaved = false;
            //Mark the app busy while the assignment is saving
            try
            {
                ShellService.IsAssignmentBusy = true;

                //If there is only one pass, automatically include the pass./
                IncludeLastPass = BridgeAssignment.AssignmentPassCollection.Count == 1;
                isSaved = base.Save(true);
                if (isSaved)
                {
                    //Switch from current option
                    ServiceLocator.Current.GetInstance<ReviewItemListingViewModel>().LastSelectedNodes = null;
                    var reviewItemViewModel = ServiceLocator.Current.GetInstance<ReviewItemRequestHandlerViewModel>();
                    ShellService.CurrentView = reviewItemViewModel.View;
                    Close(false);
                }
            }
            finally
            {
                pm.EndWaiting();
                ShellService.IsAssignmentBusy = false;
            }
            return isSaved;
        }

        /// <summary>
        /// Fixed at true for every instance of this auto mode.
        /// </summary>
        public override bool AutoAssignSecondaryTko
        {
            get { return true; }
        }

        /// <summary>
        /// Adds a new resource(assembly or resource) in a new pass when in auto mode.
        /// </summary>
        /// <param name="resourceId"></param>
        /// <param name="resourceType"></param>
        public bool AddResource(string resourceId, ResourceType resourceType)
        {
            // After every add the assignment is marked in progress and the context-changed
            // notification is raised; the return value is always true.
            AssignmentManager.AddResource(resourceId, resourceType);
            AssignmentInProgress = true;
            OnAssignmentContextChanged();
            return true;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// IncludeLastPass starts false until Save sets it from the pass count. Each handler
        /// registered here is removed again in Close.
        /// </summary>
        [ImportingConstructor]
        public AutoModeAssignmentDetailViewModel(IAssignmentDetailView view, IShellService shellService)
            : base(view)
        {
            MessageBusService.RegisterToReceiveMessages<object, bool>("ProcessingRefresh", OnProcessingRefresh);
            IncludeLastPass = false;
            //Register for license context change
            LicenseManager.LicenseContextChanged += OnLicenseContextChanged;
            MessageBusService.RegisterToReceiveMessages<OneTimeItemRequest>("NewOneTimeItemRequested", OnOneTimeItemReceived);
        }

        /// <summary>
        /// Closes the view as cancelled as soon as the license no longer allows automatic
        /// assignment.
        /// </summary>
        private void OnLicenseContextChanged(object sender, EventArgs e)
        {
            if (!LicenseManager.CanPerformAutomaticAssignment || !LicenseManager.CanPerformAutomaticAssignment)
            {
                Close(true);
            }
        }

        /// <summary>
        /// An assignment in progress is closed as cancelled before the refresh goes on.
        /// Completed(true) is signalled whether or not anything was closed.
        /// </summary>
        private void OnProcessingRefresh(object sender, NotificationEventArgs<object, bool> e)
        {
            if (AssignmentInProgress)
            {
                Close(true);
            }
            e.Completed(true);
        }

        #endregion

        #region Close
        /// <summary>
        /// Can close confirmation
        /// </summary>
        /// <returns></returns>
        public override bool CanClose()
        {
            //Check for property value which decides whether needs to show warning
            if (AssignmentInProgress && BridgeContext.Instance.BridgeSettings.User.ShowWarningOnUnSavedBridgeAssignmentExit)
            {
                // Yes saves and returns the save result, No cancels the assignment and allows the
                // close, and Cancel gives no value and keeps the view open. With nothing in
                // progress or the warning turned off, closing is always allowed.
                var result = MessageService.ShowQuestion(System.Windows.Application.Current.MainWindow, string.Format(Messages.W016, BridgeContext.Instance.Bridge.Name), "Bridge", MessageBoxImage.Warning, true, MessageBoxButton.YesNoCancel);

                //Set show message property value.
                if (MessageService.IsDoNotShowMessageOptionSelected)
                {
                    // Choosing do-not-show turns the warning off in the user settings for later
                    // closes, whichever button was pressed.
                    BridgeContext.Instance.BridgeSettings.User.ShowWarningOnUnSavedBridgeAssignmentExit = false;
                }

                if (!result.HasValue)
                {
                    return false;
                }
                if (result.Value)
                {
                    return Save(true);
                }
                //Cancel assignment without confirmation as land on user selection is already informed.
                CancelAssignment(false);
                return true;
            }
            return true;
        }

        /// <summary>
        /// The base close runs first. The constructor's subscriptions are then removed, so a closed
        /// instance no longer reacts to refresh, one-time item or license messages.
        /// </summary>
        public override void Close(bool isCancelled = true)
        {
            base.Close(isCancelled);
            MessageBusService.UnregisterToReceiveMessages<OneTimeItemRequest>("NewOneTimeItemRequested", OnOneTimeItemReceived);
            MessageBusService.UnregisterToReceiveMessages<object, bool>("ProcessingRefresh", OnProcessingRefresh);
            LicenseManager.LicenseContextChanged -= OnLicenseContextChanged;
        }
        #endregion
    }
}
