/*
 * Takes takeoff objects that are dragged onto the assignment detail view or pasted from the
 * clipboard and adds them as primary or secondary measurements. For a drop, GetTkoFromDropObject
 * checks the license, the read-only state and the drop data, gets the collection from
 * AssignmentManager and settles invalid-measurement codes through dialogs. It returns the
 * collection type that AddPrimaryTkoFromDropObject and AddSecondaryTkoFromDropObject accept. Each
 * item then passes through CanAddPrimaryTko or CanAddSecondaryTko, which can show dialogs and
 * refuse it. The primary path shares SuppressWarningW030, WarningW030UserAnswer and
 * TotalTkoInQueue on AssignmentManager, so one "apply to all" answer can be reused across items.
 */
namespace renlaVio.Bridge.Application.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Waf.Applications;
    using System.Waf.Applications.Services;
    using System.Windows;

    using renlaVio.Bridge.Application.Views;
    using renlaVio.Bridge.Common;
    using renlaVio.Bridge.Common.Properties;
    using renlaVio.Bridge.Core;
    using renlaVio.Bridge.Core.Extensions;
    using renlaVio.Bridge.Core.Model;
    using renlaVio.Bridge.Infrastructure;

    /// <summary>
    /// AssignmentDetailViewModel class.
    /// </summary>
    public partial class AssignmentDetailViewModel : MainRegionViewModelBase<IAssignmentDetailView>
    {
        /// <summary>
        /// Gets the Domain TkoObjects from dropped dataObject using AssignmentManager
        /// </summary>
        /// <param name="data">IDataObject to act as a source.</param>
        /// <param name="secondaryTkoDrop">Flag to set context for secondary takeoff drop</param>
        /// <returns>list of takeoffObjects.</returns>
        public IEnumerable<BridgeAssignmentTakeoffObject> GetTkoFromDropObject(IDataObject data, bool secondaryTkoDrop = false)
        {
            var errorMessgae = string.Empty;

            // The license check comes before the drop data is read; a disabled integration shows
            // E054 and returns null, which AddPrimaryTkoFromDropObject treats as nothing to add.
            if (!this.LicenseManager.RenlaVioIntegrationEnabled)
            {
                this.MessageService.ShowError(Messages.E054, "Error");
                return null;
            }

            // A refused drop returns null without showing the error text, unlike the clipboard
            // path, which displays it.
            if (!this.IsValidTkoDropObject(data, out errorMessgae, secondaryTkoDrop))
            {
                return null;
            }

            // CanAddSecondaryTko with no object only re-checks the license and returns true when
            // integration is enabled, so this step adds no per-item checks.
            if (secondaryTkoDrop && !this.CanAddSecondaryTko())
            {
                return null;
            }

            // If there is invalid measurements and user unchecks the confirmation in case of E003, do not proceed
            InvalidMeasurementsSearchResult invalidResult = null;

            // AssignmentManager turns the drop into takeoff objects and fills invalidResult, which
            // the switch below reads.
            var takeoffCollection = this.AssignmentManager.GetTkoCollectionFromDropObject(data, out invalidResult);

            // Without the multiple-engines license, a secondary drop that fails
            // BridgeAssignment.IsTkoFromMultipleSourceNotAdded is refused with E061; primary drops
            // get their source check later, in AddPrimaryTkoFromDropObject.
            if (secondaryTkoDrop && !this.LicenseManager.CanUseMultiplrenlaVioEngines && !this.BridgeAssignment.IsTkoFromMultipleSourceNotAdded(takeoffCollection))
            {
                this.MessageService.ShowError(Messages.E061, "Error");
                return null;
            }

            // E001, E002, E004 and E083 show their message and discard the whole drop; only E003
            // lets the user accept part of it.
            if (invalidResult.InvalidMeasurementExists)
            {
                switch (invalidResult.ErrorCode)
                {
                    case "E001":
                        this.MessageService.ShowWarning(this, invalidResult.ErrorInfo, "Warning");
                        return null;
                    case "E002":
                        this.MessageService.ShowWarning(this, invalidResult.ErrorInfo, "Warning");
                        return null;
                    case "E003":
                        // For E003, Yes falls through to the IsValid filter after the switch and
                        // No discards the drop.
                        if (!this.MessageService.ShowWarning(this, invalidResult.ErrorInfo, "Warning", false, string.Empty, MessageBoxButton.YesNo))
                        {
                            return null;
                        }

                        break;
                    case "E004":
                        this.MessageService.ShowWarning(this, invalidResult.ErrorInfo, "Warning");
                        return null;
                    case "E083":
                        this.MessageService.ShowError(this, invalidResult.ErrorInfo, "Error", false, MessageBoxImage.Hand, MessageBoxButton.OK);
                        return null;
                    // An unlisted code returns the collection as it is, skipping the IsValid
                    // filter after the switch.
                    default:
                        return takeoffCollection;
                }

                // Reached only after an E003 confirmation; for example, 5 dropped items with 2
                // invalid return 3.
                takeoffCollection = takeoffCollection.Where(item => item.IsValid).ToList();
            }

            return takeoffCollection;
        }

        /// <summary>
        /// Adds the primary Tko From Drop Object depending on condition and update repsective collection.
        /// </summary>
        /// <param name="takeoffObjectDtoCollection">The dto takeoff collection to add from.</param>        
        public void AddPrimaryTkoFromDropObject(IEnumerable<BridgeAssignmentTakeoffObject> takeoffObjectDtoCollection)
        {
            // A null collection, which GetTkoFromDropObject returns on every refusal, ends here
            // without a message.
            if (takeoffObjectDtoCollection == null)
            {
                return;
            }

            // An empty collection does nothing, and so does one whose first element is null.
            if (takeoffObjectDtoCollection.FirstOrDefault() != null)
            {
                List<BridgeAssignmentTakeoffObject> primaryTkoCollection;
                List<BridgeAssignmentSecondaryTakeoffObject> secondaryTkoCollection;

                string externalPrimaryTkoTypeId = null;
                string resourceId = null;
                var resourceType = ResourceType.None;
                // The first pass's primary takeoff type, when there is one, is passed on as the
                // expected primary type; otherwise null is passed.
                if (BridgeAssignment.AssignmentPassCollection?.FirstOrDefault()?.PrimaryTakeoffObject != null)
                {
                    externalPrimaryTkoTypeId = BridgeAssignment.AssignmentPassCollection?.FirstOrDefault()?.PrimaryTakeoffObject.TkoTypeId;
                }

                // Resource id and type are passed on only when the assignment has exactly one
                // resource; with none or several they stay null and None.
                if (BridgeAssignment.ResourceCollection != null && BridgeAssignment.ResourceCollection.Count == 1)
                {
                    resourceId = BridgeAssignment.ResourceCollection.First().ResourceId;
                    resourceType = BridgeAssignment.ResourceCollection.First().ResourceType;
                }

                var errorMessage = string.Empty;
                var errorCode = string.Empty;
                // Fills the primary and secondary collections and the error outputs that the
                // checks below read.
                this.GetAssignmentNewTkoCollection(takeoffObjectDtoCollection.ToList(), externalPrimaryTkoTypeId, resourceId, resourceType, out primaryTkoCollection, out secondaryTkoCollection, out errorCode, out errorMessage);

                if (!string.IsNullOrEmpty(errorCode))
                {
                    // InvalidSecondaryMeasurementTag is only a warning: its text is replaced by a
                    // fixed message and processing continues. Any other code shows the error and
                    // stops.
                    if (errorCode == "InvalidSecondaryMeasurementTag")
                    {
                        errorMessage = "One or more secondary measurements has a different identifying tag (measurement desc or wbs) and will NOT be processed.";
                        this.MessageService.ShowWarning(
                            Application.Current.MainWindow,
                            errorMessage,
                            "Warning",
                            false,
                            string.Empty);
                    }
                    else
                    {
                        this.MessageService.ShowError(errorMessage, "Error");

                        return;
                    }
                }

                // Set source for the task
                var allTakeoffObject = new List<BridgeAssignmentTakeoffObject>();
                // The combined list holds the primaries plus the nested SecondaryTkoCollection of
                // each secondary entry, with null nested lists skipped. Only the else branch below
                // reads it.
                allTakeoffObject.AddRange(primaryTkoCollection);
                if (secondaryTkoCollection != null)
                {
                    allTakeoffObject.AddRange(secondaryTkoCollection.Where(a => a.SecondaryTkoCollection != null).SelectMany(a => a.SecondaryTkoCollection));
                }

                // Verify if all the items that will be processed are of the same takeoff Type
                if (primaryTkoCollection != null && primaryTkoCollection.Any())
                {
                    // The first primary's type is the reference, so types A, A, B reject the whole
                    // drop with E027.
                    string tkoTypeId = primaryTkoCollection.First().TkoTypeId;
                    if (primaryTkoCollection.Any(takeoffObject => takeoffObject.TkoTypeId != tkoTypeId))
                    {
                        this.MessageService.ShowError(Messages.E027, "Error");
                        return;
                    }
                }
                else
                {
                    // Only when there are no primaries do the multiple-source license check and
                    // the user-access check run on the combined list.
                    if (!this.LicenseManager.CanUseMultiplrenlaVioEngines && !this.BridgeAssignment.IsTkoFromMultipleSourceNotAdded(allTakeoffObject))
                    {
                        this.MessageService.ShowError(Messages.E061, "Error");
                        return;
                    }

                    if (allTakeoffObject != null && allTakeoffObject.Any())
                    {
                        if (!this.CheckIfUserCanAccessTko(allTakeoffObject))
                        {
                            // Answering Yes to W103 continues despite the access check; No stops
                            // the add.
                            if (!this.MessageService.ShowWarning(this, Messages.W103, "Warning", false, string.Empty, MessageBoxButton.YesNo))
                            {
                                return;
                            }
                        }
                    }
                }

                var currentPassIndex = this.AssignmentManager.CurrentPassIndex;
                List<BridgeAssignmentTakeoffObject> checkedTakeoffObject = new List<BridgeAssignmentTakeoffObject>();
                // Resetting the suppression flag keeps an "apply to all" answer from an earlier
                // drop from applying to this one.
                this.AssignmentManager.SuppressWarningW030 = false;
                // The count is taken from the dropped collection, not the type-checked primaries;
                // for example, 3 dropped items give 3, and CanAddPrimaryTko offers "Apply to all"
                // when it is above 1.
                this.AssignmentManager.TotalTkoInQueue = takeoffObjectDtoCollection.Count();
                // CanAddPrimaryTko asks ApplicationContext.CanShowMessage with this same
                // Constants.E010 key before it shows E010.
                this.ApplicationContext.InitiateMessage(Constants.E010);

                // Add resource for first item
                if (primaryTkoCollection.Any())
                {
                    // The resource is added from the first primary before any item has passed
                    // CanAddPrimaryTko.
                    this.TryAddResource(primaryTkoCollection.First());
                }

                // Each primary is checked on its own: a refused item is left out and the rest go
                // on, with possibly one dialog per item.
                foreach (var takeoffObject in primaryTkoCollection)
                {
                    if (this.CanAddPrimaryTko(takeoffObject))
                    {
                        checkedTakeoffObject.Add(takeoffObject);
                    }
                }

                if (checkedTakeoffObject.Any())
                {
                    // The secondary collection is passed whole and does not go through
                    // CanAddSecondaryTko here.
                    this.AddPrimaryAndSecondaryTko(checkedTakeoffObject, secondaryTkoCollection);
                }
            }
        }

        /// <summary>
        /// Check if the user has rights to access primary or secondary measurements
        /// </summary>
        protected bool CheckIfUserCanAccessTko(IEnumerable<BridgeAssignmentTakeoffObject> takeoffObjectDtoCollection)
        {
            // When the user-id filter preference is off, every object is accepted without
            // comparing creators.
            if (!this.BridgeSettings.User.AssignmentPreference.ApplyUserIdFilter)
            {
                return true;
            }

            var confirmationMessage = true;
            // Creators are compared only when BridgeContext allows filtering. The first object
            // whose CreatedBy differs from the current user id, ignoring case, makes the result
            // false, so "ABC" matches "abc". An empty collection gives true.
            if (BridgeContext.Instance.CanFilterTakeoffObject())
            {
                foreach (var tko in takeoffObjectDtoCollection)
                {
                    if (!string.Equals(tko.CreatedBy, this.BridgeSettings.CurrentUserId, StringComparison.InvariantCultureIgnoreCase))
                    {
                        confirmationMessage = false;
                        break;
                    }
                }
            }

            return confirmationMessage;
        }

        /// <summary>
        /// Add to the secondary takeoff object to Assignment Manager and Fire events.
        /// </summary>
        /// <param name="takeoffObject">BridgeAssignmentTakeoffObject domain to add</param>
        public void AddSecondaryTko(BridgeAssignmentTakeoffObject takeoffObject)
        {
            // Does no validation itself; both callers in this class run CanAddSecondaryTko first.
            // The context-changed event is raised before the secondary-collection event.
            this.AssignmentManager.AddSecondaryTko(takeoffObject);
            this.OnAssignmentContextChanged();
            this.OnSecondaryTkoCollectionChanged();
        }

        /// <summary>
        /// Add secondary tko from clipboard
        /// </summary>
        public void AddSecondaryTkoFromClipboard()
        {
            // Same license gate as the drop path, here with no return value.
            if (!this.LicenseManager.RenlaVioIntegrationEnabled)
            {
                this.MessageService.ShowError(Messages.E054, "Error");
                return;
            }

            var errorMessgae = string.Empty;
            // Validated as a secondary drop; a failure shows the error text with caption C007.
            bool isValidTkoDropObject = this.IsValidTkoDropObject(Clipboard.GetDataObject(), out errorMessgae, true);
            if (!isValidTkoDropObject)
            {
                this.MessageService.ShowError(errorMessgae, Messages.C007);
                return;
            }

            // If there is invalid measurements and user unchecks the confirmation in case of E003, do not proceed
            InvalidMeasurementsSearchResult invalidResult = null;

            // AssignmentManager reads the clipboard again for the objects, apart from the data
            // object checked above.
            var takeoffCollection = this.AssignmentManager.GetTkoCollectionFromClip(out invalidResult);

            // Without the multiple-engines license, objects that fail the multiple-source check
            // stop the paste with E061.
            if (!this.LicenseManager.CanUseMultiplrenlaVioEngines && !this.BridgeAssignment.IsTkoFromMultipleSourceNotAdded(takeoffCollection))
            {
                this.MessageService.ShowError(Messages.E061, "Error");
                return;
            }

            // Here the user-access check runs before the invalid-measurement codes are handled,
            // the reverse of the drop path.
            if (takeoffCollection != null && takeoffCollection.Any())
            {
                if (!this.CheckIfUserCanAccessTko(takeoffCollection))
                {
                    if (!this.MessageService.ShowWarning(this, Messages.W103, "Warning", false, string.Empty, MessageBoxButton.YesNo))
                    {
                        return;
                    }
                }
            }

            // Same code handling as GetTkoFromDropObject, except that E003 filters inside its case
            // and an unlisted code keeps the whole collection.
            if (invalidResult.InvalidMeasurementExists)
            {
                switch (invalidResult.ErrorCode)
                {
                    case "E001":
                        this.MessageService.ShowWarning(this, invalidResult.ErrorInfo, "Warning");
                        return;
                    case "E002":
                        this.MessageService.ShowWarning(this, invalidResult.ErrorInfo, "Warning");
                        return;
                    case "E003":
                        if (!this.MessageService.ShowWarning(this, invalidResult.ErrorInfo, "Warning", false, string.Empty, MessageBoxButton.YesNo))
                        {
                            return;
                        }

                        takeoffCollection = takeoffCollection.Where(item => item.IsValid).ToList();
                        break;
                    case "E004":
                        this.MessageService.ShowWarning(this, invalidResult.ErrorInfo, "Warning");
                        return;
                    case "E083":
                        this.MessageService.ShowError(this, invalidResult.ErrorInfo, "Error", false, MessageBoxImage.Hand, MessageBoxButton.OK);
                        return;
                    default:
                        break;
                }
            }

            // Objects refused by CanAddSecondaryTko are skipped, and the rest are still added.
            foreach (var takeoffObject in takeoffCollection)
            {
                if (this.CanAddSecondaryTko(takeoffObject))
                {
                    this.AddSecondaryTko(takeoffObject);
                }
            }

            // The view refresh and DrillDownCommand re-evaluation run once, after every object has
            // been handled.
            this.ViewCore.RefreshSecondaryMeasurements();
            this.DrillDownCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Adds the secondary tko from drop object.
        /// </summary>
        /// <param name="takeoffObjectDtoCollection">The takeoff object to add.</param>
        public void AddSecondaryTkoFromDropObject(IEnumerable<BridgeAssignmentTakeoffObject> takeoffObjectDtoCollection)
        {
            // The license is checked per item in CanAddSecondaryTko, not at the start of this
            // method.
            if (!this.LicenseManager.CanUseMultiplrenlaVioEngines && !this.BridgeAssignment.IsTkoFromMultipleSourceNotAdded(takeoffObjectDtoCollection))
            {
                this.MessageService.ShowError(Messages.E061, "Error");
                return;
            }

            // Answering Yes to W103 adds objects created by other users; No stops the whole add.
            if (takeoffObjectDtoCollection != null && takeoffObjectDtoCollection.Any())
            {
                if (!this.CheckIfUserCanAccessTko(takeoffObjectDtoCollection))
                {
                    if (!this.MessageService.ShowWarning(this, Messages.W103, "Warning", false, string.Empty, MessageBoxButton.YesNo))
                    {
                        return;
                    }
                }
            }

            // Each object is gated and added on its own, and refused ones are skipped.
            foreach (var takeoffObject in takeoffObjectDtoCollection)
            {
                if (this.CanAddSecondaryTko(takeoffObject))
                {
                    this.AddSecondaryTko(takeoffObject);
                }
            }

            this.ViewCore.RefreshSecondaryMeasurements();
            this.DrillDownCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Check if can add primary TKO
        /// </summary>
        /// <param name="takeoffObject">takeoffObject to add</param>
        /// <returns>True if the primary TKO Object has the same TKO type as the other primary TKo objects.</returns>
        public bool AllowPrimaryTko(BridgeAssignmentTakeoffObject takeoffObject)
        {
            // A null object is refused without a message.
            if (takeoffObject == null)
            {
                return false;
            }

            // Only the first existing primary is compared; when the assignment has no primary yet,
            // any type is allowed.
            BridgeAssignmentTakeoffObject primaryTkoObject = this.BridgeAssignment.PrimaryTkoCollection.FirstOrDefault();
            if (primaryTkoObject != null && primaryTkoObject.TkoTypeId != takeoffObject.TkoTypeId)
            {
                // Whether E010 is shown depends on ApplicationContext.CanShowMessage for this
                // type, but the object is refused either way, so a refusal can happen without a
                // message.
                if (this.ApplicationContext.CanShowMessage(Constants.E010, takeoffObject.TkoTypeId))
                {
                    this.MessageService.ShowError(
                        Application.Current.MainWindow, string.Format(Messages.E010, takeoffObject.TkoTypeId, primaryTkoObject.TkoTypeId),
                        Messages.C008, false, MessageBoxImage.Hand, MessageBoxButton.OK);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Method to check whether secondary tko can be added
        /// </summary>
        /// <param name="takeoffObject">takeoffObject</param>
        /// <param name="resourceId">resourceId - Default null</param>
        /// <param name="resourceType">resourceType - Default null</param>
        /// <returns>True if secondary tko can be added, else False.</returns>
        public bool CanAddSecondaryTko(BridgeAssignmentTakeoffObject takeoffObject = null, string resourceId = "", ResourceType resourceType = ResourceType.None)
        {
            // The license is checked even for a null object, so a disabled integration shows E054
            // on every call.
            if (!this.LicenseManager.RenlaVioIntegrationEnabled)
            {
                this.MessageService.ShowError(Messages.E054, "Error");
                return false;
            }

            // A null object means only the license check is wanted; GetTkoFromDropObject calls it
            // this way.
            if (takeoffObject == null)
            {
                return true;
            }

            // The link and same-type checks run only when the AutoAssignSecondaryMeasurements
            // preference is on; otherwise any object is accepted.
            if (this.BridgeSettings.User.AssignmentPreference.AutoAssignSecondaryMeasurements)
            {
                // An object that _assignmentHistoryService does not report as linked to the
                // current pass's primary is refused with a warning.
                if (this.CurrentPass != null && this.CurrentPass.PrimaryTakeoffObject != null && !this._assignmentHistoryService.IsMeasurementLinked(this.CurrentPass.PrimaryTakeoffObject, takeoffObject))
                {
                    this.MessageService.ShowWarning(this, "One or more secondary measurements has a different identifying tag (measurement desc or wbs) and will NOT be processed.", "Warning");
                    return false;
                }

                // When the current pass already has a secondary of the same type, the object goes
                // in only after a Yes answer.
                if (this.CurrentPass != null && this.CurrentPass.SecondaryTakeoffObjectCollection != null && this.CurrentPass.SecondaryTakeoffObjectCollection.Any(a =>
                  a.TkoTypeId == takeoffObject.TkoTypeId))
                {
                    if (this.MessageService.ShowYesNoQuestion(
                        this, string.Format("A secondary measurement of the same type <b>{0}</b> already exists in the current pass.", takeoffObject.TkoTypeId) + " Okay to continue ?", "Warning", false, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Method to check whether primary tko can be added
        /// </summary>
        /// <param name="takeoffObject">takeoffObject</param>
        /// <param name="resourceId">resourceId - Default null</param>
        /// <param name="resourceType">resourceType - Default null</param>
        /// <returns>True if primary tko can be added, else False.</returns>
        public bool CanAddPrimaryTko(BridgeAssignmentTakeoffObject takeoffObject, string resourceId = "", ResourceType resourceType = ResourceType.None)
        {
            string displayedResourceType;

            // The license is checked before the null check, so a disabled integration shows E054
            // even for a null object.
            if (!this.LicenseManager.RenlaVioIntegrationEnabled)
            {
                this.MessageService.ShowError(Messages.E054, "Error");
                return false;
            }

            if (takeoffObject == null)
            {
                return false;
            }

            // The first existing primary becomes the reference type for the mismatch check further
            // down.
            BridgeAssignmentTakeoffObject primaryTkoObject = this.BridgeAssignment.PrimaryTkoCollection.FirstOrDefault();

            // When a new-pass request is queued, an object whose type differs from the queued
            // primary needs OK on E047. OK raises the context-changed event and goes on to the
            // checks below.
            if (this.AssignmentManager.NewPassRequestInQueue.Any())
            {
                string queuePrimaryTkoType = this.AssignmentManager.NewPassRequestInQueue.FirstOrDefault().PrimaryTko.TkoTypeId;
                if (takeoffObject.TkoTypeId != queuePrimaryTkoType)
                {
                    if (
                        !this.MessageService.ShowWarning(Application.Current.MainWindow, string.Format(Messages.E047, Environment.NewLine), Messages.C008, false, string.Empty, MessageBoxButton.OKCancel, false, true))
                    {
                        return false;
                    }

                    this.OnAssignmentContextChanged();
                }
            }

            // Same mismatch rule as AllowPrimaryTko: a type that differs from the first existing
            // primary is refused, with E010 shown only when CanShowMessage allows.
            if (primaryTkoObject != null && primaryTkoObject.TkoTypeId != takeoffObject.TkoTypeId)
            {
                if (this.ApplicationContext.CanShowMessage(Constants.E010, takeoffObject.TkoTypeId))
                {
                    this.MessageService.ShowError(
                        Application.Current.MainWindow, string.Format(Messages.E010, takeoffObject.TkoTypeId, primaryTkoObject.TkoTypeId),
                        Messages.C008, false, MessageBoxImage.Hand, MessageBoxButton.OK);
                }

                return false;
            }

            // Check if Pass exists for given takeoffObject and ResourceInfo
            var isWarningDialogNeeded = this.AssignmentManager.CheckIfPastAssignmentExists(takeoffObject, resourceId, resourceType, true);

            // Once "apply to all" has been chosen, the stored answer is returned for later items
            // without another dialog.
            if (isWarningDialogNeeded && this.AssignmentManager.SuppressWarningW030)
            {
                return this.AssignmentManager.WarningW030UserAnswer;
            }

            if (isWarningDialogNeeded)
            {
                // None is replaced by the manager's current resource type for the dialog text.
                if (resourceType == ResourceType.None)
                {
                    resourceType = this.AssignmentManager.CurrentResourceType;
                }

                // The "Apply to all Passes" button is offered only when more than one item is
                // being processed.
                if (this.AssignmentManager.TotalTkoInQueue > 1)
                {
                    this.MessageService.ShowApplyToAllItemsButton("Apply to all Passes");
                }

                MessageBoxResult result = MessageBoxResult.No;
                if (takeoffObject != null)
                {
                    // Any resource type other than Item is shown as "Assembly".
                    displayedResourceType = resourceType == ResourceType.Item ? "Item" : "Assembly";

                    result = this.MessageService.ShowYesNoQuestion(
                        Application.Current.MainWindow,
                        string.Format(Messages.W076, takeoffObject.Description, displayedResourceType),
                        Messages.C009, false, MessageBoxButton.YesNo, MessageBoxImage.Question);
                }
                else
                {
                    displayedResourceType = resourceType == ResourceType.Item ? "Item" : "Assembly";

                    result = this.MessageService.ShowYesNoQuestion(
                        Application.Current.MainWindow,
                        string.Format(Messages.W030, displayedResourceType),
                        Messages.C009, false, MessageBoxButton.YesNo, MessageBoxImage.Question);
                }

                // If "apply to all" is ticked for a batch, the answer is stored. For example,
                // answering No on the first of 3 items refuses the other 2 silently whenever they
                // also need the warning.
                if (this.MessageService.IsApplyToAllSelected && this.AssignmentManager.TotalTkoInQueue > 1)
                {
                    this.AssignmentManager.SuppressWarningW030 = true;
                    this.AssignmentManager.WarningW030UserAnswer = result == MessageBoxResult.Yes;
                }

                return result == MessageBoxResult.Yes;
            }

            return true;
        }

        /// <summary>
        /// Determines whether [can queue primary Tko].
        /// </summary>
        /// <returns>A value indicating whether [can queue primary Tko].</returns>
        public bool CanQueuePrimaryTko()
        {
            // && binds tighter than ||, so the result is true when there are more than one pass,
            // or when the current pass already has a primary; for example, one pass with a primary
            // gives true.
            return this.BridgeAssignment.AssignmentPassCollection != null &&
                this.BridgeAssignment.AssignmentPassCollection.Count() > 1 ||
                this.CurrentPass.PrimaryTakeoffObjectCollection.Any();
        }

        /// <summary>
        /// Method to submit drill down request
        /// </summary>
        /// <param name="variableAssignment">variableAssignment</param>
        public void SubmitDrillDownRequest(VariableAssignment variableAssignment)
        {
            // A negative or missing FromTakeoffNumber sends nothing. The primaries are searched
            // before the secondaries, and forcing the request sends it even when the same id was
            // the last one requested.
            if (variableAssignment != null && variableAssignment.FromTakeoffNumber >= 0)
            {
                BridgeAssignmentTakeoffObject takeOffObject = this.CurrentPass.PrimaryTakeoffObjectCollection.FirstOrDefault(a => a.TkoRefId == variableAssignment.FromTakeoffNumber);

                if (takeOffObject == null)
                {
                    takeOffObject = this.CurrentPass.SecondaryTakeoffObjectCollection.FirstOrDefault(a => a.TkoRefId == variableAssignment.FromTakeoffNumber);
                }

                if (takeOffObject != null)
                {
                    this.SubmitDrillDownRequest(takeOffObject, true);
                }
            }
        }

        /// <summary>
        /// Submit Drill Down Request
        /// </summary>
        /// <param name="selectedTakeoffObject">selectedTakeoffObject</param>
        /// <param name="force">force</param>
        public void SubmitDrillDownRequest(BridgeAssignmentTakeoffObject selectedTakeoffObject, bool force = false)
        {
            // A request for the same TkoRefId as the previous one is skipped unless forced, so
            // selecting the same object again does not send it again.
            if (!force && this._lastRequestedTkoForDrillDown == selectedTakeoffObject.TkoRefId)
            {
                return;
            }

            // The id is stored before the message is sent, so the next call compares against this
            // request.
            this._lastRequestedTkoForDrillDown = selectedTakeoffObject.TkoRefId;
            this.MessageBusService.SendMessage("SubmitDrillDownRequested", new NotificationEventArgs<BridgeAssignmentTakeoffObject>(selectedTakeoffObject));
        }

        /// <summary>
        /// Check whether the drop object is valid tko Drop Object Or Not
        /// </summary>
        /// <param name="data">DataObject dragged and dropped</param>
        /// <param name="error">out string - Contains error message in case of invalid Tko Object</param>
        /// <param name="secondaryTkoDrop">boolean secondaryTkoDrop</param>
        /// <returns>True if dropped data is an valid Tko Object, else False.</returns>
        public bool IsValidTkoDropObject(IDataObject data, out string error, bool secondaryTkoDrop = false)
        {
            error = string.Empty;
            // A read-only screen still accepts drops when CanChangrenlaVioObject is set. The error
            // is cleared first, so a read-only refusal returns false with an empty message.
            return (!this.IsReadOnly || this.CanChangrenlaVioObject) && this.AssignmentManager.IsValidTkoDropObject(data, out error, secondaryTkoDrop);
        }
    }
}
