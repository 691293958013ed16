#region Using Directives

using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Model;
using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.TakeoffInterface;
using CommonServiceLocator;
using Microsoft.Win32;
using Environment = System.Environment;
using renlaVio.Bridge.Core.License;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using Clipboard = System.Windows.Clipboard;
using DataObject = System.Windows.DataObject;
using Messages = renlaVio.Bridge.Common.Properties.Messages;
using UserControl = System.Windows.Controls.UserControl;
#endregion

namespace renlaVio.Bridge.Application.ViewModels
{
    #region AssignmentDetailViewModel

    /// <summary>
    /// ViewModel class for Assignment Detail view.
    /// </summary>
    public partial class AssignmentDetailViewModel : MainRegionViewModelBase<IAssignmentDetailView>
    {
        #region Properties

        /// <summary>
        /// Gets the command bag for Paste Secondary Takeoff.
        /// </summary>
        public DelegateCommand PasteSecondaryTkoCommand { get; set; }

        public DelegateCommand GrabTkoCommand { get; set; }
        #endregion
        #region Virtual Properties
        /// <summary>
        /// Determines whether takeoff objects (Replace/Paste) can be changed for current assignment.
        /// </summary>
        public virtual bool CanChangrenlaVioObject
        {
            get { return true; }
        }

        public DelegateCommand DrillDownCommand { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Indicate if any of the variables has been modified in any point of the assignment life.
        /// </summary>
        public bool TkoVariableModifiedInAnyPass
        {
            // Returns true as soon as any pass has a modified variable. An assignment with no
            // passes, or a null assignment, gives false.
            get
            {
                if (BridgeAssignment != null)
                {
                    foreach (var assignmentPass in BridgeAssignment.AssignmentPassCollection)
                    {
                        if (assignmentPass.VariableAssignmentList != null)
                        {
                            if (assignmentPass.VariableAssignmentList.Any(item => item.IsModified))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }

    
        /// <summary>
        /// Indicate if the variables has been modified in the current pass.
        /// </summary>
        public bool IsAnyTkoVariableModified
        {
            get
            {
                var modifiedValuesFound = false;
                if (CurrentPass != null && CurrentPass.VariableAssignmentList != null)
                {
                    modifiedValuesFound = CurrentPass.VariableAssignmentList.Any(item => item.IsModified);
                }
                // In review mode, modifications stored on the item details also count, not only
                // those of the current pass.
                if (!modifiedValuesFound)
                {
                    if (IsAssignmentInReviewMode)
                    {
                        var variableAssignmentList = BridgeAssignment?.ItemDetailCollection?.SelectMany(item => item.VariableAssignmentList);
                        if (variableAssignmentList!=null)
                        {
                            if (variableAssignmentList.Any(var => var.IsModified))
                            {
                                modifiedValuesFound = true;
                            }
                        }
                    }
                }
                return modifiedValuesFound;
            }
        }

        #endregion

        public BridgeAssignmentTakeoffObject SelectedTakeoffObject
        {
            get
            {
                return _selectedTakeoffObject;
            }
            set
            {
                _selectedTakeoffObject = value;
                RaisePropertyChanged(() => SelectedTakeoffObject);
            }
        }

      

        /// <summary>
        /// Gets or sets the visibility of auto assign secondary takeoff control.
        /// </summary>
        public Visibility SecondaryTakeoffObjectVisibility
        {
            get
            {
                return _secondaryTakeoffObjectVisibility;
            }
            set
            {
                _secondaryTakeoffObjectVisibility = value; RaisePropertyChanged(() => SecondaryTakeoffObjectVisibility);
            }
        }

        /// <summary>
        /// Gets or sets the collection of measurements to be assigned.
        /// </summary>
        public ObservableCollection<BridgeAssignmentTakeoffObject> MeasurementItems
        {
            get
            {
                return _measurementItems;
            }
            set { _measurementItems = value; RaisePropertyChanged(() => MeasurementItems); }
        }
        #region Virtual Properties
        /// <summary>
        /// Determines whether secondary takeoff should be added to current assignment.
        /// </summary>
        public virtual bool AutoAssignSecondaryTko
        {
            get { return false; }
        }
        #endregion
        /// <summary>
        /// Builds the drill-down menu for the current pass: at most one primary measurement,
        /// followed by its secondaries.
        /// </summary>
        private void OnLoadDrillDownMenuItemsRequested(object sender, NotificationEventArgs<object, ICollection<BridgeAssignmentTakeoffObject>> e)
        {

            var primariesAndSecondariesMenueItems = new Collection<BridgeAssignmentTakeoffObject>();
            //clear any remaining selections
            if (CurrentPass != null 
                && (CurrentPass.PrimaryTakeoffObjectCollection == null || !CurrentPass.PrimaryTakeoffObjectCollection.Any()) 
                && (CurrentPass.SecondaryTakeoffObjectCollection == null || !CurrentPass.SecondaryTakeoffObjectCollection.Any()))
            {
                SelectedTakeoffObject = null;
            }
            else
            {
                // Restores the selection remembered for this pass, looked up by PassSequenceId. If
                // no entry exists, SelectedTakeoffObject keeps whatever value it already had.
                if (_selectedTakeoffObjectCollection !=null && _selectedTakeoffObjectCollection.ContainsKey(CurrentPass.PassSequenceId))
                {
                    SelectedTakeoffObject = _selectedTakeoffObjectCollection[CurrentPass.PassSequenceId];
                }

                var primaryTko = CurrentPass.PrimaryTakeoffObjectCollection != null ? CurrentPass.PrimaryTakeoffObjectCollection.FirstOrDefault() : null;
                var secondaryTkos = CurrentPass.SecondaryTakeoffObjectCollection;

                // Measurements are matched by TkoId together with TkoSystemId, ignoring case. The
                // same id from two source systems counts as two different measurements. Deleted
                // measurements are never offered in the menu.
                if (primaryTko != null && !primariesAndSecondariesMenueItems.Any(takeoffObject => string.Equals(takeoffObject.TkoId, primaryTko.TkoId, StringComparison.InvariantCultureIgnoreCase) &&
                                string.Equals(takeoffObject.TkoSystemId, primaryTko.TkoSystemId, StringComparison.InvariantCultureIgnoreCase)) && !primaryTko.IsDeleted)
                {
                    primariesAndSecondariesMenueItems.Add(primaryTko);
                }

                if (secondaryTkos != null && secondaryTkos.Any())
                {
                    // The loop walks a snapshot made by ToList, so the pass collection can change
                    // while the menu is built without breaking the enumeration.
                    foreach (var item in secondaryTkos.ToList())
                    {
                        if (!primariesAndSecondariesMenueItems.Any(
                                takeoffObject => string.Equals(takeoffObject.TkoId, item.TkoId, StringComparison.InvariantCultureIgnoreCase) &&
                                string.Equals(takeoffObject.TkoSystemId, item.TkoSystemId, StringComparison.InvariantCultureIgnoreCase)) && !item.IsDeleted)
                        {
                            primariesAndSecondariesMenueItems.Add(item);
                        }
                    }
                }
            }

           
            // Menu items are the pass's own takeoff objects, not copies. Clearing IsSelected here
            // changes the shared objects, so the flags set below are the only ones left when the
            // menu opens.
            foreach (var selectedItem in primariesAndSecondariesMenueItems)
            {
                selectedItem.IsSelected = false;
            }


            if (SelectedTakeoffObject != null)
            {
                if ((CurrentPass.PrimaryTakeoffObjectCollection != null && CurrentPass.PrimaryTakeoffObjectCollection.Any())
                || (CurrentPass.SecondaryTakeoffObjectCollection != null && CurrentPass.SecondaryTakeoffObjectCollection.Any()))
                {
                    var tko = primariesAndSecondariesMenueItems.FirstOrDefault(takeoffObject => string.Equals(takeoffObject.TkoId, SelectedTakeoffObject.TkoId, StringComparison.InvariantCultureIgnoreCase) &&
                                                                                                string.Equals(takeoffObject.TkoSystemId, SelectedTakeoffObject.TkoSystemId, StringComparison.InvariantCultureIgnoreCase));
                    if (tko != null)
                    {
                        // A match in the menu list is only ticked if the selected object still
                        // exists in the pass's primary or secondary collections. The primary
                        // collection is checked first.
                        bool selected = CurrentPass.PrimaryTakeoffObjectCollection != null && CurrentPass.PrimaryTakeoffObjectCollection.Any(takeoffObject => string.Equals(takeoffObject.TkoId, SelectedTakeoffObject.TkoId, StringComparison.InvariantCultureIgnoreCase) &&
                                                                                                                                            string.Equals(takeoffObject.TkoSystemId, SelectedTakeoffObject.TkoSystemId, StringComparison.InvariantCultureIgnoreCase));
                        if (!selected)//If not a primary tko
                        {
                            selected = CurrentPass.SecondaryTakeoffObjectCollection.Any(takeoffObject => string.Equals(takeoffObject.TkoId, SelectedTakeoffObject.TkoId, StringComparison.InvariantCultureIgnoreCase) &&
                                                                                                                                       string.Equals(takeoffObject.TkoSystemId, SelectedTakeoffObject.TkoSystemId, StringComparison.InvariantCultureIgnoreCase));
                        }
                        tko.IsSelected = selected;
                    }
                }
            }
            
            // When exactly one measurement is left in the menu, it is always marked as selected,
            // even if it does not match the remembered selection. This step runs after the loop
            // that clears selection flags, so it must stay after it.
            if (primariesAndSecondariesMenueItems.Count == 1)
            {
                primariesAndSecondariesMenueItems.First().IsSelected = true;
            }
            // The caller gets the list through e.Completed, even when it is empty.
            e.Completed(primariesAndSecondariesMenueItems);
        }

        /// <summary>
        /// Drill-down is only offered when the current pass holds at least one primary or secondary
        /// measurement.
        /// </summary>
        protected bool CanExecuteDrillDown
        {
            get
            {
                if (CurrentPass != null)
                {
                    if ((CurrentPass.PrimaryTakeoffObjectCollection != null && CurrentPass.PrimaryTakeoffObjectCollection.Any()) ||
                        (CurrentPass.SecondaryTakeoffObjectCollection != null && CurrentPass.SecondaryTakeoffObjectCollection.Any()))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Determines whether primary takeoff object can be removed from current assignment.
        /// </summary>
        /// <returns><c>true</c> if primary takeoff object can be removed; otherwise, <c>false</c>.</returns>
        private bool CanRemovePrimaryTakeoffObject()
        {
            // Read-only assignments still allow removal when the subclass permits takeoff object
            // changes.
            return !IsReadOnly || CanChangrenlaVioObject;
        }

        /// <summary>
        /// Checks if the clipboard has a valid Tko.
        /// </summary>
        /// <param name="data">Pass clipboard data.</param>
        /// <param name="error">Error if it's not valid Tko.</param>
        /// <returns>True, if clipboard has valid takeoff object; otherwise, false.</returns>
        private bool IsValidTkoClipboard(IDataObject data, out string error)
        {
            // Both conditions must hold: the clipboard content must pass AssignmentManager's
            // check, and the assignment must be editable or allow takeoff object changes.
            return AssignmentManager.IsValidTkoClipboard(data, out error) && (!IsReadOnly || CanChangrenlaVioObject);
        }

        /// <summary>
        /// Removes the primary TKO from the current assignment.
        /// </summary>
        private void RemovePrimaryTko()
        {
            // Panel widths are saved before the removal, because the context change that follows
            // rebuilds the panels.
            ViewCore.SaveAssignmentPanelControlsWidth();
            AssignmentManager.RemovePrimaryTko();
            OnAssignmentContextChanged();
        }

        /// <summary>
        /// Removes the secondary TKO.
        /// </summary>
        /// <param name="tko">The takeoff object to be removed.</param>
        private void RemoveSecondaryTko(object tko)
        {
            var secondaryTko = tko as BridgeAssignmentTakeoffObject;
            AssignmentManager.RemoveSecondaryTko(secondaryTko);
            OnAssignmentContextChanged();
            // The secondary collection notification is raised after the general context change, so
            // it sees the updated assignment.
            OnSecondaryTkoCollectionChanged();
        }

        /// <summary>
        /// Adds primary takeoff object to assignment.
        /// </summary>
        /// <param name="primaryTkoCollection">The primary takeoff collection.</param>
        /// <param name="secondaryTkoCollection">The secondary takeoff collection.</param>
        /// <returns><c>true</c> If the takeoff object was successfully added; otherwise, <c>false</c>.</returns>
        protected HistoryValidationResult AddPrimaryAndSecondaryTko(List<BridgeAssignmentTakeoffObject> primaryTkoCollection, List<BridgeAssignmentSecondaryTakeoffObject> secondaryTkoCollection = null)
        {
            // A null secondary list is replaced with an empty one, so AssignmentManager always
            // receives a list.
            MessageBusService.NotifyMethodInvocation("AddPrimaryTko");
            if (secondaryTkoCollection == null)
            {
                secondaryTkoCollection = new List<BridgeAssignmentSecondaryTakeoffObject>();
            }

            // Skip adding secondary takeoffs from invalid measurements. Invalid measurement here means the tko type of passed secondary takeoff objects is not supported by phrase.
            AssignmentManager.AddPrimaryAndSecondaryTko(primaryTkoCollection, secondaryTkoCollection, (tko) => CanAddSecondaryTko(tko));

            // The secondary panel is shown after any add, even when no secondary measurement was
            // accepted.
            SecondaryTakeoffObjectVisibility = Visibility.Visible;

            OnAssignmentContextChanged();

            ViewCore.RefreshPrimaryMeasurements();

            // The history type is validated only after the measurements are added, because the
            // result depends on them. A fallback resets the history type to None. A cancel rolls
            // back the whole assignment.
            var validationResult = ValidateSelectedAssignmentHistoryType(SelectedAssignmentHistoryType);

            // Unlikely, just handle other option
            if (validationResult == HistoryValidationResult.ResetToSemiHistoryType)
            {
                SelectedAssignmentHistoryType = AssignmentHistoryType.SemiAutomatic;
            }

            // we need this. Why?
            // When admin created an assignment with SelectedAssignmentHistoryType = Item, when takeoff object is added
            // in our takeoff editor, there is more chance that the validation result is ValidationCancel.
            // In some cases it worked and in some it's not. The cause is (probably) out of our scope.
            // For example equipment has several formulas which is not supported currently by phrase.
            // Note that as soon as we cancel this assignment here without updating the SelectedAssignmentHistoryType, the changes
            // to SelectedAssignmentHistoryType becomes ineffective and the prevoius state (before we changed the combobox selection)
            // is back. Including visibility of related combobox and labels.
            else if (validationResult == HistoryValidationResult.CancelAssignment)
            {
                CancelAssignment(true);
            }

            return validationResult;
        }

        public HistoryValidationResult AddPrimaryAndSecondaryTko(BridgeAssignmentTakeoffObject primaryTko, List<BridgeAssignmentSecondaryTakeoffObject> secondaryTkoCollection = null)
        {
            MessageBusService.NotifyMethodInvocation("AddPrimaryTko");
            if (secondaryTkoCollection == null)
            {
                secondaryTkoCollection = new List<BridgeAssignmentSecondaryTakeoffObject>();
            }

            // This overload takes a single primary measurement and passes false as the last
            // argument. The list overload omits that argument.
            AssignmentManager.AddPrimaryAndSecondaryTko(primaryTko, secondaryTkoCollection, (tko) => CanAddSecondaryTko(tko), false);

            SecondaryTakeoffObjectVisibility = Visibility.Visible;

            OnAssignmentContextChanged();

            ViewCore.RefreshPrimaryMeasurements();

            var validationResult = ValidateSelectedAssignmentHistoryType(SelectedAssignmentHistoryType);

            // Unlikely, just handle other option
            if (validationResult == HistoryValidationResult.ResetToSemiHistoryType)
            {
                SelectedAssignmentHistoryType = AssignmentHistoryType.SemiAutomatic;
            }

            // we need this. Why?
            // When admin created an assignment with SelectedAssignmentHistoryType = Item, when takeoff object is added
            // in our takeoff editor, there is more chance that the validation result is ValidationCancel.
            // In some cases it worked and in some it's not. The cause is (probably) out of our scope.
            // For example equipment has several formulas which is not supported currently by phrase.
            // Note that as soon as we cancel this assignment here without updating the SelectedAssignmentHistoryType, the changes
            // to SelectedAssignmentHistoryType becomes ineffective and the prevoius state (before we changed the combobox selection)
            // is back. Including visibility of related combobox and labels.
            else if (validationResult == HistoryValidationResult.CancelAssignment)
            {
                CancelAssignment(true);
            }

            return validationResult;
        }


        /// <summary>
        /// Adds primary takeoff object from primary takeoff clipboard.
        /// </summary>
        public void AddPrimaryTkoFromClipboard()
        {
            // Pasting is refused outright when integration is not licensed. No clipboard access
            // happens before this check.
            if (LicenseManager.RenlaVioIntegrationEnabled == false)
            {
                MessageService.ShowError(Messages.E054);

                return;
            }

            string error = string.Empty;

            var data = Clipboard.GetDataObject();

            if (!IsValidTkoClipboard(data, out error))
            {
                MessageService.ShowError(error, Messages.C007);

                return;
            }

            InvalidMeasurementsSearchResult searchResult;

            var primaryTkoCollection = AssignmentManager.GetTkoCollectionFromClip(out searchResult);

            // E001, E002, E004 and E083 abort the paste. E003 asks the user: No aborts, Yes
            // continues with only the measurements flagged IsValid. Any other code falls through
            // and continues with the full collection.
            if (searchResult.InvalidMeasurementExists)
            {
                if (searchResult.ErrorCode == "E001")
                {
                    MessageService.ShowWarning(this, searchResult.ErrorInfo, "Warning", false);

                    return;
                }
                else if (searchResult.ErrorCode == "E002")
                {
                    MessageService.ShowWarning(this, searchResult.ErrorInfo, "Warning", false);

                    return;
                }
                else if (searchResult.ErrorCode == "E003")
                {
                    var result = MessageService.ShowWarning(this, searchResult.ErrorInfo, "Warning", false, string.Empty, MessageBoxButton.YesNo);

                    // Exclude all secondary Tko which do not have same tag as the primary.
                    if (result == false)
                    {
                        return;
                    }
                    else
                    {
                        primaryTkoCollection = primaryTkoCollection.Where(item => item.IsValid).ToList();
                    }
                }
                else if (searchResult.ErrorCode == "E004")
                {
                    MessageService.ShowWarning(this, searchResult.ErrorInfo, "Warning", false);

                    return;
                }
                else if (searchResult.ErrorCode == "E083")
                {
                    MessageService.ShowError(this, searchResult.ErrorInfo);

                    return;
                }
            }

            if (primaryTkoCollection.FirstOrDefault() != null)
            {
                string primaryTkoType = null;

                string resourceId = null;

                string error2 = null;

                ResourceType resourceType = ResourceType.None;

                // The type of the first pass's primary measurement, if there is one, is passed on
                // so new measurements can be checked against it.
                var primaryAssignmentPass = BridgeAssignment.AssignmentPassCollection?.FirstOrDefault();

                if (primaryAssignmentPass?.PrimaryTakeoffObject != null)
                {
                    primaryTkoType = primaryAssignmentPass.PrimaryTakeoffObject.TkoTypeId;
                }

                // A resource id and type are only passed when the assignment has exactly one
                // resource. With zero or several resources they stay null and Unknown.
                if (BridgeAssignment.ResourceCollection != null && BridgeAssignment.ResourceCollection.Count == 1)
                {
                    resourceId = BridgeAssignment.ResourceCollection.First().ResourceId;

                    resourceType = BridgeAssignment.ResourceCollection.First().ResourceType;
                }

                var finalError = String.Empty;

                GetAssignmentNewTkoCollection(primaryTkoCollection.ToList(), primaryTkoType, resourceId, resourceType, out List<BridgeAssignmentTakeoffObject> assignmentTkoCollection, out List<BridgeAssignmentSecondaryTakeoffObject> secondaryTkoCollection, out error2, out finalError);

                if (!String.IsNullOrEmpty(error2))
                {
                    // A tag mismatch on secondaries is only a warning and processing continues.
                    // Any other error from GetAssignmentNewTkoCollection stops the paste.
                    if (error2 == "InvalidSecondaryMeasurementTag")
                    {
                        finalError = @"One or more secondary measurements has a different identifying tag (measurement desc or wbs) and will NOT be processed.";

                        MessageService.ShowWarning(System.Windows.Application.Current.MainWindow, finalError, "Warning", false);
                    }
                    else
                    {
                        MessageService.ShowError(finalError);

                        return;
                    }
                }

                // A copy of assignmentTkoCollection, so the secondaries appended below do not join
                // the primaries that are type-checked, counted and added.
                var allAssignmentTkoCollection = new List<BridgeAssignmentTakeoffObject>(assignmentTkoCollection);

                if (secondaryTkoCollection != null)
                {
                    allAssignmentTkoCollection.AddRange(secondaryTkoCollection.Where(a=>a.SecondaryTkoCollection != null).SelectMany(a=>a.SecondaryTkoCollection));
                }

                if (assignmentTkoCollection != null && assignmentTkoCollection.Any())
                {
                    string tkoTypeId = assignmentTkoCollection.First().TkoTypeId;

                    // Every measurement in the list must share the TkoTypeId of the first one.
                    // Otherwise E027 is shown and nothing is added.
                    if (assignmentTkoCollection.Any(takeoffObject => takeoffObject.TkoTypeId != tkoTypeId))

                    {
                        MessageService.ShowError(Messages.E027);

                        return;
                    }
                }
                else
                {
                    if(!LicenseManager.CanUseMultiplrenlaVioEngines && !BridgeAssignmentExtension.IsTkoFromMultipleSourceNotAdded(BridgeAssignment,
                                   allAssignmentTkoCollection))
                    {
                        MessageService.ShowError(Messages.E061);
                        return;
                    }

                    if (allAssignmentTkoCollection != null && allAssignmentTkoCollection.Any())
                    {
                        if (!CheckIfUserCanAccessTko(allAssignmentTkoCollection))
                        {
                            if (!MessageService.ShowWarning(this, Messages.W103, "Warning", false, string.Empty, MessageBoxButton.YesNo))
                            {
                                return;
                            }
                        }
                    }
                }

                // The current pass index is saved before adding and restored at the end, because
                // adding measurements can move to another pass.
                int currentPassIndex = AssignmentManager.CurrentPassIndex;

                var addTkoCollection = new List<BridgeAssignmentTakeoffObject>();

                // W030 is re-enabled for this paste, so that a suppression left over from an
                // earlier run does not hide it.
                AssignmentManager.SuppressWarningW030 = false;
                // Setting the count of row to be progress indicator
                AssignmentManager.TotalTkoInQueue = assignmentTkoCollection.Count;
                ApplicationContext.InitiateMessage(Constants.E010);

                // The resource is derived from the first measurement only, before any measurement
                // is filtered out.
                if (assignmentTkoCollection.Any())
                {
                    TryAddResource(assignmentTkoCollection.First());
                }

                foreach (var tko in assignmentTkoCollection)
                {
                    // Each measurement is checked on its own. Rejected ones are skipped silently.
                    // If none pass, nothing is added, but the view still returns to the saved
                    // pass.
                    if (CanAddPrimaryTko(tko))
                    {
                        addTkoCollection.Add(tko);
                    }
                }

                if (addTkoCollection.Any())
                {
                    AddPrimaryAndSecondaryTko(addTkoCollection, secondaryTkoCollection);
                }

                GoToPassByIndex(currentPassIndex, false);
            }
        }
    }

    #endregion
}
