/*
 * Handles the current pass's selected takeoff object and the grab of a takeoff quantity into a
 * variable. Selections are stored per pass in `_selectedTakeoffObjectCollection`, keyed by
 * `PassSequenceId`. Each change restyles the view and, when source sync is on and the object's
 * takeoff system is licensed, posts a drill-down message on the bus. A grab has two steps.
 * `GrabTakeoffQuantity` stores a pending `_currentGrabRequest` holding the pass id, the variable
 * and a request id. Later, `OnWMCopyDataReceived` checks the reply against that request, adds the
 * takeoff object as primary or secondary if it is missing, and writes the variable. If the write
 * fails, it takes back the added object.
 */
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;

using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Infrastructure.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Core.Extensions;

namespace renlaVio.Bridge.Application.ViewModels
{
    public partial class AssignmentDetailViewModel : MainRegionViewModelBase<IAssignmentDetailView>
    {
        /// <summary>
        /// Keeps one entry per pass. An existing entry is replaced when `isNewRequest` is true or
        /// when the `TkoRefId` differs. A repeat of the same `TkoRefId` keeps the entry. A null
        /// argument changes nothing and only restyles.
        /// </summary>
        public void UpdateSelectedTakeoffObjectCollection(BridgeAssignmentTakeoffObject selectedTakeoffObject,bool isNewRequest= false)
        {
            if (_selectedTakeoffObjectCollection == null)
            {
                _selectedTakeoffObjectCollection = new Dictionary<int, BridgeAssignmentTakeoffObject>();
            }
            
            if (selectedTakeoffObject != null)
            {
                if (_selectedTakeoffObjectCollection.ContainsKey(CurrentPass.PassSequenceId))
                {
                    if (isNewRequest)
                    {
                        _selectedTakeoffObjectCollection.Remove(CurrentPass.PassSequenceId);
                        _selectedTakeoffObjectCollection.Add(CurrentPass.PassSequenceId, selectedTakeoffObject);
                    }
                    else if(_selectedTakeoffObjectCollection[CurrentPass.PassSequenceId].TkoRefId != selectedTakeoffObject.TkoRefId)
                    {
                        _selectedTakeoffObjectCollection.Remove(CurrentPass.PassSequenceId);
                        _selectedTakeoffObjectCollection.Add(CurrentPass.PassSequenceId, selectedTakeoffObject);
                    }
                    else
                    {
                        _selectedTakeoffObject = null;
                    }
                }
                else
                {
                    _selectedTakeoffObjectCollection.Add(CurrentPass.PassSequenceId, selectedTakeoffObject);
                }

                // Drill-down is sent only when the shell asks for the selection to be synced in
                // the source application.
                if (_selectedTakeoffObjectCollection.ContainsKey(CurrentPass.PassSequenceId) && ShellService.SyncSelectedTakeoffObjectInSource)
                {
                    // Focus is deduplicated by system, project and type, not by `TkoRefId`. Two
                    // different objects of the same type in the same project and system therefore
                    // send only one drill-down in a row. This early return also skips the restyle
                    // below.
                    if(_lastFocussedTko != null && _lastFocussedTko.TkoSystemId == selectedTakeoffObject.TkoSystemId && _lastFocussedTko.TkoProjectId == selectedTakeoffObject.TkoProjectId
                        && _lastFocussedTko.TkoTypeId == selectedTakeoffObject.TkoTypeId)
                    {
                       return;
                    }
                    _lastFocussedTko = selectedTakeoffObject;
                    // The drill-down message is posted only for takeoff systems whose interface
                    // the license manager reports as registered. `_lastFocussedTko` is updated
                    // either way.
                    if (LicenseManager.IsTakeoffInterfaceRegistered(selectedTakeoffObject.TkoSystemId))
                    {
                        MessageBusService.SendMessage("SubmitDrillDownRequested", new NotificationEventArgs<BridgeAssignmentTakeoffObject>(selectedTakeoffObject));
                    }
                }
            }
            UpdateStyleForSelectedTakeoffObject();
        }

        /// <summary>
        /// Re-applies the focus after the current pass changes. A stored selection with sync on is
        /// re-sent through `SubmitDrillDownRequest`. Otherwise the first primary object is
        /// selected, and that call restyles the view itself.
        /// </summary>
        public void UpdateFocusingTakeoffObject()
        {
            if (CurrentPass == null)
            {
                return;
            }

            // The else branch also runs when an entry exists but sync is off. The stored selection
            // is then replaced by the first primary object whenever their `TkoRefId`s differ. For
            // example, with stored ref 7 and first primary ref 3, the selection becomes ref 3.
            if (_selectedTakeoffObjectCollection.ContainsKey(CurrentPass.PassSequenceId) && ShellService.SyncSelectedTakeoffObjectInSource)
            {
                if (LicenseManager.IsTakeoffInterfaceRegistered(_selectedTakeoffObjectCollection[CurrentPass.PassSequenceId].TkoSystemId))
                {
                    SubmitDrillDownRequest(_selectedTakeoffObjectCollection[CurrentPass.PassSequenceId],false);
                }
            }
            else
            {
                if (CurrentPass.PrimaryTakeoffObjectCollection != null && CurrentPass.PrimaryTakeoffObjectCollection.Any())
                {
                    UpdateSelectedTakeoffObjectCollection(CurrentPass.PrimaryTakeoffObjectCollection.FirstOrDefault(),false);
                    return;
                }
            }
            UpdateStyleForSelectedTakeoffObject();
        }

        public void UpdateStyleForSelectedTakeoffObject()
        {
            bool isTkoSet = false;

            if (CurrentPass == null)
            {
                return;
            }

            // A match in the primary collection wins. The secondary collection is searched only
            // when no primary object has the same `TkoRefId`. If neither matches, the primary
            // styling call is given null.
            if (_selectedTakeoffObjectCollection != null && _selectedTakeoffObjectCollection.ContainsKey(CurrentPass.PassSequenceId))
            {
                BridgeAssignmentTakeoffObject selectedTakeoffObject = _selectedTakeoffObjectCollection[CurrentPass.PassSequenceId];

                if (selectedTakeoffObject != null)
                {
                    //Find matching takeoffobject in Primary
                    if (CurrentPass.PrimaryTakeoffObjectCollection != null && CurrentPass.PrimaryTakeoffObjectCollection.Any()
                        && CurrentPass.PrimaryTakeoffObjectCollection.Any(tko => tko.TkoRefId == selectedTakeoffObject.TkoRefId))
                    {
                        isTkoSet = true;
                        ViewCore.UpdateStyleForPrimaryTakeoffObject(selectedTakeoffObject);
                    }

                    if (!isTkoSet)
                    {
                        //Find matching takeoffobject in Secondary
                        if (CurrentPass.SecondaryTakeoffObjectCollection != null && CurrentPass.SecondaryTakeoffObjectCollection.Any()
                            && CurrentPass.SecondaryTakeoffObjectCollection.Any(tko => tko.TkoRefId == selectedTakeoffObject.TkoRefId))
                        {
                            isTkoSet = true;
                            ViewCore.UpdateStyleForSecondaryTakeoffObject(selectedTakeoffObject);
                        }
                    }
                }
            }

            if (!isTkoSet)
            {
                ViewCore.UpdateStyleForPrimaryTakeoffObject(null);
            }
        }
        #region Paste Commands
        #region PrimaryTkoPasteCommand
        /// <summary>
        /// Pasting is allowed whenever the assignment is not read-only.
        /// </summary>
        public bool CanExecutePrimaryTkoPasteCommand
        {
            get
            {
                return !IsReadOnly;
            }
        }
        #endregion
        #region PrimaryTkoPasteCommand
        private void ExecutePrimaryTkoPaste()
        {
            // The row style is refreshed after the add, so that the pasted rows are styled with
            // the rest.
            AddPrimaryTkoFromClipboard();
            ViewCore.RefreshPrimaryMeasurementViewRowStyle();
        }
        #endregion

        #region ExecuteSecondaryTkoPaste
        private void ExecuteSecondaryTkoPaste()
        {
            AddSecondaryTkoFromClipboard();
            ViewCore.RefreshSecondaryMeasurementViewRowStyle();
        }
        #endregion
        #endregion

        #region GeneratorDropOver
        /// <summary>
        /// The primary and secondary drop previews share the same tooltip text. The queue variant
        /// uses its own.
        /// </summary>
        public string GetPrimaryTakeoffObjectPreviewMessage()
        {
            return Resources.DropAddMeasurementTooltip;
        }

        public string GetPrimaryTakeoffObjectPreviewMessageForQueue()
        {
            return Resources.DropQueuePassesTooltip;
        }
        public string GetSecondaryTakeoffObjectPreviewMessage()
        {
            return Resources.DropAddMeasurementTooltip;
        }
        #endregion

        /// <summary>
        /// Determines whether this instance [can grab takeoff quantity].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance [can grab takeoff quantity]; otherwise, <c>false</c>.
        /// </returns>
        public bool CanGrabTakeoffQuantity()
        {
            // Read-only assignments never allow a grab, whatever the takeoff project would say.
            if (IsReadOnly)
            {
                return false;
            }
            // Only the first takeoff project of the bridge context is asked. `First()` throws on
            // an empty collection, so at least one project must exist.
            return Core.BridgeContext.Instance.Bridge.TakeoffProjectCollection.First().TakeoffProjectContext.CanGrabTakeoffQuantity();
        }
     
        /// <summary>
        /// Command parameters that are not a `VariableAssignment` are silently ignored.
        /// </summary>
        public void GrabTakeoffQuantityCommandWrapper(object data)
        {
            var variableAssignment = data as VariableAssignment;
            if (variableAssignment!=null && CanGrabTakeoffQuantity())
            {
                GrabTakeoffQuantity(variableAssignment);
            }
        }

        /// <summary>
        /// Grabs the takeoff quantity.
        /// </summary>
		public void GrabTakeoffQuantity(VariableAssignment variableAssignment)
        {
            // The native handle of the application's main window is passed with the request id.
            // The reply is then read in `OnWMCopyDataReceived` against this same id.
            IntPtr MyApp = new System.Windows.Interop.WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle;

            // A new request replaces any pending one, so only a reply to the latest grab can be
            // matched. `CurrentPass` must be set here.
            _currentGrabRequest = new TkoGrabRequestInfo();
            _currentGrabRequest.PassId = CurrentPass.PassId;
            _currentGrabRequest.VariableAssignment = variableAssignment;
            AssignmentManager.GrabTakeoffQuantity(MyApp, _currentGrabRequest.GrabRequestId);
        }

      

        /// <summary>
        /// Every step from here on returns quietly unless it shows a message. Any exception is
        /// logged and swallowed rather than rethrown.
        /// </summary>
        private void OnWMCopyDataReceived(object sender, NotificationEventArgs<WMCopyData> e)
        {
            try
            {
                if (!IsAssignmentInProgress)
                {
                    return;
                }

                if(!LicenseManager.RenlaVioIntegrationEnabled)
                {
                    MessageService.ShowError(Messages.E054, "Error");
                    return;
                }

                if (!CanGrabTakeoffQuantity())
                {
                    return;
                }

                // The reply is ignored when no grab is pending or when the user has switched
                // passes since the grab started.
                if (_currentGrabRequest == null || _currentGrabRequest.PassId != CurrentPass.PassId
                    || CurrentPass.VariableAssignmentList == null)
                {
                    return;
                }

                // The variable is looked up again by name, case-insensitively, in the current
                // pass's list. The instance that gets updated is therefore the one currently in
                // the pass.
                VariableAssignment VariableAssignment = CurrentPass.VariableAssignmentList.FirstOrDefault(a => string.Equals(a.ToVariableName, _currentGrabRequest.VariableAssignment.ToVariableName, StringComparison.InvariantCultureIgnoreCase));

                if (VariableAssignment == null)
                {
                    return;
                }

                InvalidMeasurementsSearchResult methodInfoResult = null;

                // `methodInfoResult` is read directly afterwards, so the parser must always set
                // it, even when it returns no object.
                BridgeAssignmentTakeoffObject takeoffObjectDto = AssignmentManager.GetTakeoffObjectFromWMCopyData(e.Data, _currentGrabRequest.GrabRequestId, out methodInfoResult);

                // Error text is shown even when an object was returned. Processing then continues
                // if the object is not null.
                if (!string.IsNullOrEmpty(methodInfoResult.ErrorInfo))
                {
                    MessageService.ShowWarning(this, methodInfoResult.ErrorInfo, "Error",false,"",System.Windows.MessageBoxButton.OK,false,true);
                }
                if (takeoffObjectDto == null)
                {
                    return;
                }

                if (methodInfoResult.InvalidMeasurementExists)
                {
                    // Each listed code stops the grab. Code `E003` shows fixed text instead of
                    // `ErrorInfo`, and as an OK-only warning, unlike the Yes/No prompt in
                    // `ShowInvalidMeasurementExistsWarning`. Unlisted codes fall through and the
                    // grab continues.
                    switch (methodInfoResult.ErrorCode)
                    {
                        case "E001":
                            MessageService.ShowWarning(this, methodInfoResult.ErrorInfo, "Warning", false, string.Empty, System.Windows.MessageBoxButton.OK, false, true);
                            return;
                        case "E002":
                            MessageService.ShowWarning(this, methodInfoResult.ErrorInfo, "Warning", false, string.Empty, System.Windows.MessageBoxButton.OK, false, true);
                            return;
                        case "E003":
                            MessageService.ShowWarning(this, "The takeoff you’re trying to use is invalid and can’t be used", "Warning", false, string.Empty, System.Windows.MessageBoxButton.OK, false, true);
                            return ;
                        case "E004":
                            MessageService.ShowWarning(this, methodInfoResult.ErrorInfo, "Warning", false, string.Empty, System.Windows.MessageBoxButton.OK, false, true);
                            return;
                        case "E083":
                            MessageService.ShowError(this, methodInfoResult.ErrorInfo, "Error", false,System.Windows.MessageBoxImage.Hand, System.Windows.MessageBoxButton.OK);
                            return;
                    }
                }
                // Without the multiple-engine license, an object from a source that is not already
                // in the assignment is refused.
                if (!LicenseManager.CanUseMultiplrenlaVioEngines && !BridgeAssignment.IsTkoFromMultipleSourceNotAdded(takeoffObjectDto))
                {
                    MessageService.ShowError(Messages.E061, "Error");
                    return;
                }

                // Lacking access does not block the grab on its own. The user may still go on by
                // answering Yes.
                if (!CheckIfUserCanAccessTko(new List<BridgeAssignmentTakeoffObject>() { takeoffObjectDto}))
                {
                    if (!MessageService.ShowWarning(this, Messages.W103, "Warning", false, string.Empty, System.Windows.MessageBoxButton.YesNo, false, true))
                    {
                        return;
                    }
                }

                var defaultVariableName = takeoffObjectDto.DefaultQuantityVariableName;
                bool isPrimaryTkoAdded = false;
                bool isSecondaryTkoAdded = false;
               
                // An object already in the pass is matched by `TkoId`, project and system, all
                // case-insensitive, checking primary first and then secondary. A match is reused
                // and nothing is added.
                BridgeAssignmentTakeoffObject SelectTko = CurrentPass.PrimaryTakeoffObjectCollection.FirstOrDefault(b => string.Equals(b.TkoId, takeoffObjectDto.TkoId, StringComparison.InvariantCultureIgnoreCase)
                                && string.Equals(b.TkoProjectId, takeoffObjectDto.TkoProjectId, StringComparison.InvariantCultureIgnoreCase) && string.Equals(b.TkoSystemId, takeoffObjectDto.TkoSystemId, StringComparison.InvariantCultureIgnoreCase));

                if (SelectTko == null)
                {
                    SelectTko = CurrentPass.SecondaryTakeoffObjectCollection.FirstOrDefault(b => string.Equals(b.TkoId, takeoffObjectDto.TkoId, StringComparison.InvariantCultureIgnoreCase)
                    && string.Equals(b.TkoProjectId, takeoffObjectDto.TkoProjectId, StringComparison.InvariantCultureIgnoreCase) && string.Equals(b.TkoSystemId, takeoffObjectDto.TkoSystemId, StringComparison.InvariantCultureIgnoreCase));
                }

                if (SelectTko == null)
                {
                    // When the pass has no primary object, the assignment's first primary object
                    // decides where the new one goes. With none, or the same `TkoTypeId`, it goes
                    // to primary. Otherwise it goes to secondary. For example, an existing type
                    // "A" and a grabbed type "B" send it to secondary.
                    if ((CurrentPass.PrimaryTakeoffObjectCollection == null) || !CurrentPass.PrimaryTakeoffObjectCollection.Any())
                    {
                        //Automatic primary takeoff object is being added and should be added to primary collection only if existing tko type in existing primary tko are same. otherwise add to secondary collection
                        BridgeAssignmentTakeoffObject takeOffObjectFromPass = BridgeAssignment.PrimaryTkoCollection.FirstOrDefault();

                        if (takeOffObjectFromPass == null || string.Equals(takeOffObjectFromPass.TkoTypeId, takeoffObjectDto.TkoTypeId, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // `CanAddPrimaryTko` short-circuits, so the add runs only when it is
                            // allowed. A history result of `CancelAssignment` also aborts the
                            // grab.
                            if (CanAddPrimaryTko(takeoffObjectDto) && AddPrimaryAndSecondaryTko(takeoffObjectDto,null) != HistoryValidationResult.CancelAssignment)
                            {
                                isPrimaryTkoAdded = true;
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (CanAddSecondaryTko(takeoffObjectDto))
                            {
                                AddSecondaryTko(takeoffObjectDto);
                                isSecondaryTkoAdded = true;
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (CanAddSecondaryTko(takeoffObjectDto))
                        {
                            AddSecondaryTko(takeoffObjectDto);
                            isSecondaryTkoAdded = true;
                        }
                        else
                        {
                            return;
                        }
                    }

                    // From here on the newly added object is the one whose variables are read.
                    SelectTko = takeoffObjectDto;
                }

                // Without a default quantity variable name, nothing is written, and the warning
                // below may be shown instead.
                if (!string.IsNullOrEmpty(defaultVariableName))
                {
                    string failureValNameOrQty = string.Empty; string failureMappVarType = string.Empty;
                    string newValue = VariableAssignment.VariableValue;
                    // takeOffDto can be null if no variable matches; the update is then treated
                    // as failed without an error display.
                    TakeoffVariableDto takeOffDto = SelectTko.TakeoffVariableCollection.FirstOrDefault(a => string.Equals(a.DefaultQuantityVariableName, defaultVariableName, StringComparison.InvariantCultureIgnoreCase));

                    // A missing variable match counts as a failure just like a rejected write.
                    // Both paths take back any object this grab added.
                    if (takeOffDto == null || !SetResourceVariable(VariableAssignment, takeOffDto, newValue, false, out failureValNameOrQty,out failureMappVarType))
                    {
                        if (takeOffDto != null)
                        {
                            DisplayResourceVariableUpdateError(failureValNameOrQty, failureMappVarType, VariableAssignment, takeOffDto.Quantity, newValue);
                        }
                        // The variable's error state is cleared after the message, so the failed
                        // value does not leave it flagged.
                        VariableAssignment.ClearError();
                        if (isPrimaryTkoAdded)
                        {
                            // Only an object added by this call is removed. Objects that were
                            // already in the pass are kept when the write fails.
                            RemovePrimaryTko();
                        }
                        else if (isSecondaryTkoAdded)
                        {
                            RemoveSecondaryTko(SelectTko);
                        }
                    }
                }


                // The pending request is cleared only on this path. Every earlier return leaves it
                // set, so a later reply for the same id can still be handled.
                _currentGrabRequest = null;

                OnAssignmentContextChanged();
                // This warning only appears when the object has no default quantity variable and
                // the variable is not yet mapped by hand.
                if (string.IsNullOrEmpty(defaultVariableName) && VariableAssignment != null && !VariableAssignment.IsMappedToTakeoffVariable)
                {
                    MessageService.ShowWarning("The DEFAULT Quantity variable for the selected measurement could not be accessed. " + Environment.NewLine + Environment.NewLine +
                                     "After you have manually mapped this measurement variable, you may now use the right-click 'Get Takeoff Quantity' for this variable and it will operate correctly from this point forward. ", "Warning", "", false);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        private void ExecuteDrillDown()
        {
        }

        /// <summary>
        /// Secondary objects are auto-assigned from history only when the view model flag and the
        /// user's saved preference are both on.
        /// </summary>
        private void OnPrimaryTkoAdded(object sender, BridgeAssignmentTakeoffObject takeoffObject)
        {
            if (AutoAssignSecondaryTko && BridgeSettings.User != null && BridgeSettings.User.AssignmentPreference != null && BridgeSettings.User.AssignmentPreference.AutoAssignSecondaryMeasurements)
            {
                TryAddSecondaryTkoFromAssignmentHistory(takeoffObject);
            }
        }

        

        /// <summary>
        /// Called when [measurement collection changed].
        /// </summary>
        private void OnSecondaryTkoCollectionChanged()
        {
            // The secondary objects of every pass are broadcast as one flat list. When the
            // assignment or its passes are missing, an empty list is still sent.
            if (ShellService.ShowSecondaryMeasurements)
            {
                List<BridgeAssignmentTakeoffObject> TakeoffObjectList = new List<BridgeAssignmentTakeoffObject>();
                if (BridgeAssignment != null && BridgeAssignment.AssignmentPassCollection != null)
                {
                    TakeoffObjectList = BridgeAssignment.AssignmentPassCollection.SelectMany(a => a.SecondaryTakeoffObjectCollection).ToList();
                }
                MessageBusService.SendMessage("AddSecondaryTkoSelection", new NotificationEventArgs<List<BridgeAssignmentTakeoffObject>>(TakeoffObjectList));
            }
        }

        /// <summary>
        /// Shows the invalid measurement exist warning.
        /// </summary>
        /// <param name="methodInfoResult">The method info result.</param>
        /// <returns></returns>
        protected bool ShowInvalidMeasurementExistsWarning(InvalidMeasurementsSearchResult methodInfoResult)
        {
            // Returns true when there is no invalid measurement, when the code is not listed, or
            // when the user answers Yes to code `E003`. Each other listed code shows its message
            // and returns false.
            bool result = true;
            if (methodInfoResult.InvalidMeasurementExists)
            {
                switch (methodInfoResult.ErrorCode)
                {
                    case "E001":
                        MessageService.ShowWarning(this, methodInfoResult.ErrorInfo, "Warning", false, string.Empty, System.Windows.MessageBoxButton.OK, false, true);
                        result = false;
                        break;
                    case "E002":
                        MessageService.ShowWarning(this, methodInfoResult.ErrorInfo, "Warning", false, string.Empty, System.Windows.MessageBoxButton.OK, false, true);
                        result = false;
                        break;
                    case "E003":
                        if (!MessageService.ShowWarning(this, methodInfoResult.ErrorInfo, "Warning", false, string.Empty, System.Windows.MessageBoxButton.YesNo, false, true))
                        {
                            result = false;
                        }
                        break;
                    case "E004":
                        MessageService.ShowWarning(this, methodInfoResult.ErrorInfo, "Warning", false, string.Empty, System.Windows.MessageBoxButton.OK, false, true);
                        result = false;
                        break;
                    case "E083":
                        MessageService.ShowError(this, methodInfoResult.ErrorInfo, "Error", false, System.Windows.MessageBoxImage.Hand, System.Windows.MessageBoxButton.OK);
                        result = false;
                        break;
                }
            }

            return result;
        }

    }
}
