/*
 * Manages the takeoff objects (tkos) of an assignment's passes. It adds primary and secondary
 * tkos, removes them, reads them from clipboard, drag-drop or window-message data, and builds the
 * fill-column drop cache. An add registers each tko with `_bridgeAssignment` and resets the
 * primary resource mappings. It then puts the tko into a pass collection, raises the
 * collection-changed events, reactivates links and, outside auto-submission mode, recolours the
 * pass. When `_currentPass` already has a primary, the primary and its secondaries go into
 * `_newPassRequestQueue` instead. The drop caches and `_clearColumnTkoDropCache` are shared with
 * the removal methods, which clear that filter.
 */
using System;
using System.Collections.Generic;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.Extensions;
using System.Windows;
using System.Linq;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Common.Properties;
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.Core
{
    public partial class AssignmentManager:ModelBase
    {
        /// <summary>
        /// Merges the direct fill-column cache with the one rebuilt from assignment history,
        /// skipping any key present in `_clearColumnTkoDropCache`; a null clear cache filters
        /// nothing. Example: key K in both sources keeps the direct value; if K is also in the
        /// clear cache it appears in neither.
        /// </summary>
        public TkoDropCache GetFillColumnTkoDropCache()
        {
            TkoDropCache cache = new TkoDropCache();
            foreach (var item in _fillColumnTkoDropCache.FetchAll())
            {
                if (_clearColumnTkoDropCache == null || !_clearColumnTkoDropCache.Contains(item.Key))
                {
                    cache.Add(item.Key, item.Value);
                }
            }
            // History entries only fill gaps, so on a duplicate key the direct cache entry added
            // above wins.
            foreach (var item in _fillColumnTkoDropCacheFromAssignmentHistory.FetchAll())
            {
                if (!cache.Exists(item.Key))
                {
                    if (_clearColumnTkoDropCache == null || !_clearColumnTkoDropCache.Contains(item.Key))
                    {
                        cache.Add(item.Key, item.Value);
                    }
                }
            }
            return cache;
        }

        public bool SuppressWarningW030 { get; set; }

        /// <summary>
        /// Only a settable counter; nothing in these methods reads or updates it.
        /// </summary>
        public int TotalTkoInQueue { get; set; }

        public bool WarningW030UserAnswer { get; set; }

        /// <summary>
        /// Returns a new list copied from the queue, so callers can enumerate or change it without
        /// touching the queue; a null queue yields an empty list.
        /// </summary>
        public List<NewPassRequest> NewPassRequestInQueue
        {
            get
            {
                if (_newPassRequestQueue == null)
                    return new List<NewPassRequest>();

                return _newPassRequestQueue.ToList();
            }
        }


        /// <summary>
        /// Collects the ref ids of the deleted first primary and all deleted secondaries of the
        /// current pass. It returns true when any given variable assignment draws from one of them.
        /// Example: a deleted secondary with `TkoRefId` 7 and an assignment whose
        /// `FromTakeoffNumber` is 7 gives true.
        /// </summary>
        public bool IsDeletedMeasurementExists(List<VariableAssignment> variableAssignmentCollection)
        {
            bool result = false;
            var tkoRefId = new List<int>();

            // Only the first primary tko is checked for deletion; further primaries are ignored.
            var primaryTko = CurrentPass.PrimaryTakeoffObjectCollection.FirstOrDefault();
            if (primaryTko != null && CurrentPass.PrimaryTakeoffObjectCollection != null && CurrentPass.PrimaryTakeoffObjectCollection.Any() &&
                primaryTko.IsDeleted)
            {
                var primTko = CurrentPass.PrimaryTakeoffObjectCollection.FirstOrDefault();
                if (primTko != null)
                    tkoRefId.Add(primTko.TkoRefId);
            }

            if (CurrentPass.SecondaryTakeoffObjectCollection != null && CurrentPass.SecondaryTakeoffObjectCollection.Any())
            {
                tkoRefId.AddRange(CurrentPass.SecondaryTakeoffObjectCollection.Where(tko => tko.IsDeleted).Select(tko => tko.TkoRefId));
            }

            // With no deleted tkos the assignment list is not inspected and the result stays
            // false.
            if (tkoRefId.Any())
            {
                result = variableAssignmentCollection.Any(variable => tkoRefId.Contains(variable.FromTakeoffNumber));
            }
            return result;
        }

        /// <summary>
        /// Refreshes engine-side used counts in two ways. For a new assignment it passes every
        /// non-deleted primary and secondary tko to the history service. For an existing one it
        /// compares the initial tko set with the current one, removes the missing tkos from storage
        /// for this assignment, then updates counts for those the history service reports as used.
        /// </summary>
        private void SyncUsedMeasurementCount()
        {
            if (_bridgeAssignment == null || _bridgeAssignment.TakeoffObjectCollection == null) return;

            if (_isNew)
            {
                var tkoCollection =
                    _bridgeAssignment.GetAllPrimaryTakeoffObjects().Where(a => !a.IsDeleted).ToList();
                tkoCollection.AddRange(_bridgeAssignment.GetAllSecondaryTakeoffObjects().Where(a => !a.IsDeleted));
                if (tkoCollection.Any())
                {
                    var usedTkoCollection =
                        _assignmentHistoryService.GetUsedTakeoffObjects(tkoCollection);

                    if (usedTkoCollection.Any())
                    {
                        _takeoffEngineFactory.UpdateTkoUsedCount(usedTkoCollection, true);
                    }
                }
            }
            else
            {
                // An empty initial collection makes the comparison below find no deleted tkos, so
                // nothing is removed.
                if (_intitialTkoCollection == null)
                {
                    _intitialTkoCollection = new ObservableCollection<BridgeAssignmentTakeoffObject>();
                }

                ObservableCollection<BridgeAssignmentTakeoffObject> currentTkoCollection =
                        _bridgeAssignment.TakeoffObjectCollection ?? new ObservableCollection<BridgeAssignmentTakeoffObject>();
                // A tko counts as deleted when no current tko matches it on all three of project
                // id, system id and tko id (ordinal string comparison).
                var deletedTkoCollection =
                    _intitialTkoCollection.Where(item => !currentTkoCollection.Any(
                        currentItem => string.Equals(currentItem.TkoProjectId, item.TkoProjectId)
                            && string.Equals(currentItem.TkoSystemId, item.TkoSystemId)
                            && string.Equals(currentItem.TkoId, item.TkoId)))
                        .ToList();

                if (deletedTkoCollection != null && deletedTkoCollection.Any())
                {
                    // Storage removal happens before the used-count lookup and is done even if
                    // none of the removed tkos are reported as used.
                    _bridgeDataService.RemoveTko(deletedTkoCollection, _bridgeAssignment.AssignmentId);
                    var usedTkoCollection =
                        _assignmentHistoryService.GetUsedTakeoffObjects(deletedTkoCollection);

                    if (usedTkoCollection.Any())
                    {
                        _takeoffEngineFactory.UpdateTkoUsedCount(usedTkoCollection, true);
                    }
                }
            }
        }

        /// <summary>
        /// Adds several primaries, each with the secondaries whose parent `TkoId` matches it. The
        /// first primary goes into `_currentPass` while it has no primary; later ones are queued as
        /// new pass requests. One exception applies: when an unused last pass exists beyond the
        /// current one, one chosen primary is placed in that last pass.
        /// </summary>
        public void AddPrimaryAndSecondaryTko(List<BridgeAssignmentTakeoffObject> primaryTkoCollection,
            List<BridgeAssignmentSecondaryTakeoffObject> secondaryTkoCollection = null,
            Func<BridgeAssignmentTakeoffObject, bool> canAddSecondaryTko = null)
        {
            if (primaryTkoCollection == null)
            {
                throw new ArgumentNullException("tkoCollection");
            }

            // Index of the last pass in the assignment, compared with `CurrentPassIndex` to see
            // whether a later, still empty pass exists.
            int currentPassIndex = BridgeAssignment.AssignmentPassCollection.Count - 1;
            var pass = BridgeAssignment.AssignmentPassCollection[BridgeAssignment.AssignmentPassCollection.Count - 1];
            bool isNewPassRequestFoundForSomeTko = false;
            int tkoIndexWithNewPassRequest = -1;
            // Picks which primary goes into the empty last pass: index 0 when the current pass
            // already has a primary, else index 1, whose predecessor fills the current pass.
            // Example: the current pass has no primary and three tkos arrive. Tko 0 goes to the
            // current pass, tko 1 to the last pass, and tko 2 is queued.
            if (CurrentPassIndex != currentPassIndex && pass.PrimaryTakeoffObjectCollection.Any() == false)
            {
                if (CurrentPass.PrimaryTakeoffObjectCollection.Any() || primaryTkoCollection.Count > 1)
                {
                    isNewPassRequestFoundForSomeTko = true;
                    tkoIndexWithNewPassRequest = CurrentPass.PrimaryTakeoffObjectCollection.Any() == true ? 0 : 1;
                }
            }

            int tkoIndex = 0;
            foreach (var primaryTko in primaryTkoCollection)
            {
                if (primaryTko == null)
                {
                    throw new ArgumentNullException("tkoCollection");
                }

                // Re-read every iteration, so a primary added on an earlier iteration makes the
                // current pass count as in use for later ones.
                BridgeAssignmentPass currentPass = _currentPass;

                bool currentPassInUse = _bridgeAssignment != null && _bridgeAssignment.AssignmentPassCollection != null &&
                                         currentPass.PrimaryTakeoffObjectCollection.Any();

                List<BridgeAssignmentTakeoffObject> childSecondaryTkoCollection = new List<BridgeAssignmentTakeoffObject>();
                // Only the first secondary group whose parent `TkoId` equals this primary's id is
                // used; without a match the primary gets no secondaries.
                if (secondaryTkoCollection != null && secondaryTkoCollection.Any())
                {
                    var childSecondaryTko =
                       secondaryTkoCollection.FirstOrDefault(a => a.PrimaryTko.TkoId == primaryTko.TkoId);

                    if (childSecondaryTko != null)
                    {
                        childSecondaryTkoCollection = childSecondaryTko.SecondaryTkoCollection;
                    }
                }

                if (!currentPassInUse || (isNewPassRequestFoundForSomeTko && tkoIndex == tkoIndexWithNewPassRequest))
                {
                    #region Logic to add primary Tko

                    // Redirects the target to the last pass for the chosen primary only; every
                    // other primary taking this branch goes to `_currentPass`.
                    if (isNewPassRequestFoundForSomeTko && tkoIndex == tkoIndexWithNewPassRequest)
                    {
                        if (_bridgeAssignment != null && _bridgeAssignment.AssignmentPassCollection != null)
                        {
                            currentPass = _bridgeAssignment.AssignmentPassCollection[
                                _bridgeAssignment.AssignmentPassCollection.Count - 1];
                        }
                    }

                    _bridgeAssignment.RegisterTakeoffObject(primaryTko, true);
                    // Runs before the primary is added, so the mapping reset sees the queue state
                    // as it was before this tko.
                    RemoveAllPrimaryEstResVariableMapping();
                    currentPass.PrimaryTakeoffObjectCollection.Add(primaryTko);

                    // `canAddSecondaryTko` acts as a filter; when it is null every matched
                    // secondary is registered and added.
                    foreach (BridgeAssignmentTakeoffObject tko in childSecondaryTkoCollection)
                    {
                        bool  addRequired = true;
                        if (canAddSecondaryTko != null)
                        {
                            addRequired = canAddSecondaryTko(tko);
                        }
                        if (addRequired)
                        {
                            _bridgeAssignment.RegisterTakeoffObject(tko, false);
                            currentPass.SecondaryTakeoffObjectCollection.Add(tko);
                        }
                    }

                    RaiseEstVariableCollectionChangedEvent();
                    RaiseItemCollectionChangedEvent();
                    ReActivateLinks();
                    CurrentPass.RaiseVariableAssignmentListChangedEvent();
                    RaisePrimaryTkoAddedEvent(primaryTko);
                    // Colour codes are computed from the item-table and merged fill-column drop
                    // caches, and are skipped during auto-submission.
                    if (!InAutoSubmissionMode)
                    {
                        UpdateColorCodes(currentPass, BridgeAssignment, GetItemTableColumnTkoDropCache(),
                                                GetFillColumnTkoDropCache());
                    }

                    #endregion
                }
                else
                {
                    #region Add new pass request in queue

                    // The queued request keeps the full secondary list; `canAddSecondaryTko` is
                    // not applied to queued tkos.
                    _newPassRequestQueue.Enqueue(new NewPassRequest(primaryTko) { SecondaryTkoCollection = childSecondaryTkoCollection });

                    #endregion
                }
                tkoIndex += 1;
            }
        }


        /// <summary>
        /// Adds one primary with its matching secondaries to `_currentPass`, or queues it when that
        /// pass already has a primary. Unlike the list overload, it never targets a later empty
        /// pass.
        /// </summary>
        public void AddPrimaryAndSecondaryTko(BridgeAssignmentTakeoffObject primaryTko,
            List<BridgeAssignmentSecondaryTakeoffObject> secondaryTkoCollection = null,
            Func<BridgeAssignmentTakeoffObject, bool> canAddSecondaryTko = null, bool reloadVariable = false)
        {

            if (primaryTko == null)
            {
                throw new ArgumentNullException("tko");
            }
            // On reload, validity, error info and variables are copied from a fresh lookup. The
            // lookup uses the tko's project context when it has one, otherwise the engine factory.
            // A missing or deleted result throws `TkoNotFoundException` before anything is added.
            if (reloadVariable)
            {
                if (primaryTko.TkoProject != null && primaryTko.TkoProject.TakeoffProjectContext != null)
                {
                    BridgeAssignmentTakeoffObject takeoffObjectResult = null;
                    // Mock data has no backing engine object, so the tko is its own lookup result
                    // and the copy below leaves it unchanged.
                    if (primaryTko.IsMockData)
                    {
                        takeoffObjectResult = primaryTko;
                    }
                    else
                    {
                        takeoffObjectResult = primaryTko.TkoProject.TakeoffProjectContext.GetTakeoffObject(
                            primaryTko.TkoSystemId, primaryTko.TkoId);

                        if (takeoffObjectResult == null || takeoffObjectResult.IsDeleted)
                        {
                            throw new TkoNotFoundException(primaryTko.Description);
                        }
                    }


                    primaryTko.IsValid = takeoffObjectResult.IsValid;
                    primaryTko.ErrorInfo = takeoffObjectResult.ErrorInfo;
                    primaryTko.TakeoffVariableCollection = takeoffObjectResult.TakeoffVariableCollection;
                }
                else
                {
                    BridgeAssignmentTakeoffObject takeoffObjectResult = _takeoffEngineFactory.GetTakeoffObject(
                        primaryTko.TkoSystemId, primaryTko.TkoId);
                    if (takeoffObjectResult == null || takeoffObjectResult.IsDeleted)
                    {
                        throw new TkoNotFoundException(primaryTko.Description);
                    }
                    primaryTko.IsValid = takeoffObjectResult.IsValid;
                    primaryTko.ErrorInfo = takeoffObjectResult.ErrorInfo;
                    primaryTko.TakeoffVariableCollection = takeoffObjectResult.TakeoffVariableCollection;
                }

            }
            // Only the presence of a primary in `_currentPass` decides between adding and queuing.
            bool currentPassInUse = _bridgeAssignment != null && _bridgeAssignment.AssignmentPassCollection != null &&
                                     _currentPass.PrimaryTakeoffObjectCollection.Any();

            List<BridgeAssignmentTakeoffObject> childSecondaryTkoCollection = new List<BridgeAssignmentTakeoffObject>();
            if (secondaryTkoCollection != null && secondaryTkoCollection.Any())
            {
                var childSecondaryTko =
                    secondaryTkoCollection.FirstOrDefault(a => a.PrimaryTko.TkoId == primaryTko.TkoId);

                if (childSecondaryTko != null)
                {
                    childSecondaryTkoCollection = childSecondaryTko.SecondaryTkoCollection;
                }
            }

            if (!currentPassInUse)
            {
                _bridgeAssignment.RegisterTakeoffObject(primaryTko, true);
                RemoveAllPrimaryEstResVariableMapping();
                _currentPass.PrimaryTakeoffObjectCollection.Add(primaryTko);
                // Same secondary filter as the list overload: a null predicate adds every matched
                // secondary.
                foreach (BridgeAssignmentTakeoffObject tko in childSecondaryTkoCollection)
                {
                    bool addRequired = true;
                    if (canAddSecondaryTko != null)
                    {
                        addRequired = canAddSecondaryTko(tko);
                    }
                    if (addRequired)
                    {
                        _bridgeAssignment.RegisterTakeoffObject(tko, false);
                        _currentPass.SecondaryTakeoffObjectCollection.Add(tko);
                    }
                }

                RaiseEstVariableCollectionChangedEvent();
                RaiseItemCollectionChangedEvent();
                ReActivateLinks();
                CurrentPass.RaiseVariableAssignmentListChangedEvent();
                RaisePrimaryTkoAddedEvent(primaryTko);
                if (!InAutoSubmissionMode)
                {
                    UpdateColorCodes(CurrentPass, BridgeAssignment, GetItemTableColumnTkoDropCache(),
                        GetFillColumnTkoDropCache());
                }
            }
            else
            {
                // The unfiltered secondary list travels with the request, as in the list overload.
                _newPassRequestQueue.Enqueue(new NewPassRequest(primaryTko) { SecondaryTkoCollection = childSecondaryTkoCollection });
            }
        }


        /// <summary>
        /// `&amp;&amp;` binds tighter than `||`, so primary mappings are flagged for change when
        /// the pass uses queued tkos pending submission, or when the queue exists and is non-empty.
        /// </summary>
        private void RemoveAllPrimaryEstResVariableMapping()
        {
            var changePrimaryTko = _currentPass.UsesQueueudTkoPendingForSubmission ||
                                   _newPassRequestQueue != null && _newPassRequestQueue.Any();
            BridgeAssignment.ResetPrimaryTkoMappingDetailsForResourceValues(_currentPass, changePrimaryTko);
        }

        /// <summary>
        /// Adds a secondary straight to the current pass, with no null check, no queuing and no
        /// requirement that the pass has a primary.
        /// </summary>
        public void AddSecondaryTko(BridgeAssignmentTakeoffObject tko)
        {
            BridgeAssignment.RegisterTakeoffObject(tko, false);
            CurrentPass.SecondaryTakeoffObjectCollection.Add(tko);
            RaiseEstVariableCollectionChangedEvent();
            RaiseItemCollectionChangedEvent();
            ReActivateLinks();
            CurrentPass.RaiseVariableAssignmentListChangedEvent();
            if (!InAutoSubmissionMode)
            {
                UpdateColorCodes(CurrentPass, BridgeAssignment, GetItemTableColumnTkoDropCache(),
                                                GetFillColumnTkoDropCache());
            }
        }


        /// <summary>
        /// Decodes a grabbed quantity using the first takeoff project's system id. A null result
        /// returns null with error code E004, using the reader's error text or `Messages.E072` when
        /// that is empty. Any exception, including `First` on an empty project list inside the try,
        /// is logged and returns the same E004 result with `Messages.E072`.
        /// </summary>
        public BridgeAssignmentTakeoffObject GetTakeoffObjectFromWMCopyData(WMCopyData data, int objectId, out InvalidMeasurementsSearchResult result)
        {
            try
            {
                Collection<BridgeAssignmentTakeoffObject> tkoCollection = new Collection<BridgeAssignmentTakeoffObject>();
                var project = BridgeContext.Instance.Bridge.TakeoffProjectCollection.First();
                String error = string.Empty;
                var tko = _takeoffEngineFactory.ReadGrabTkoQuantityResponse(project.TkoSystemId, data, objectId, out error);

                if (tko == null)
                {
                    if (string.IsNullOrEmpty(error))
                    {
                        error = Messages.E072;
                    }
                    result = new InvalidMeasurementsSearchResult { ErrorCode = "E004", ErrorInfo = error, InvalidMeasurementExists = true };
                    return null;
                }

                tkoCollection.Add(tko);
                // A decoded tko is still wrapped in a collection so the shared invalid-measurement
                // check can set `result`.
                result = tkoCollection.CheckForInvalidMeasurements();
                return tko;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
                result = new InvalidMeasurementsSearchResult { ErrorCode = "E004", ErrorInfo = Messages.E072, InvalidMeasurementExists = true };
                return null;
            }
        }

        /// <summary>
        /// Asks the first takeoff project's context to grab the quantity of `objectId` for the
        /// given window handle. The result arrives later as window data read by
        /// `GetTakeoffObjectFromWMCopyData`.
        /// </summary>
        public void GrabTakeoffQuantity(IntPtr hwnd, int objectId)
        {
            var project = BridgeContext.Instance.Bridge.TakeoffProjectCollection.First();
            project.TakeoffProjectContext.GrabTkoQuantity(hwnd.ToInt32(), objectId, project.TkoProjectId);
        }

        /// <summary>
        /// A null or empty clipboard load is returned as is, possibly null, together with an E004
        /// result using `Messages.E072`.
        /// </summary>
        public ICollection<BridgeAssignmentTakeoffObject> GetTkoCollectionFromClip(out InvalidMeasurementsSearchResult result)
        {
            var tkoCollection = _takeoffEngineFactory.LoadFromClip();
            if (tkoCollection == null || !tkoCollection.Any())
            {
                result = new InvalidMeasurementsSearchResult { ErrorCode = "E004", ErrorInfo = Messages.E072, InvalidMeasurementExists = true };
                return tkoCollection;
            }
            result = tkoCollection.CheckForInvalidMeasurements();
            return tkoCollection;
        }

        public ICollection<BridgeAssignmentTakeoffObject> GetTkoCollectionFromDropObject(IDataObject data, out InvalidMeasurementsSearchResult result)
        {
            // Data already carrying a `BridgeAssignmentTakeoffObject` is wrapped directly without
            // calling the engine factory; anything else is parsed by `LoadFromDrop`.
            if (data.GetDataPresent(typeof(BridgeAssignmentTakeoffObject)))
            {
                var tko = (BridgeAssignmentTakeoffObject)data.GetData(typeof(BridgeAssignmentTakeoffObject));

                var tkoCollection = new Collection<BridgeAssignmentTakeoffObject>() { tko };
                result = tkoCollection.CheckForInvalidMeasurements();
                return tkoCollection;
            }

            var tkoCol = _takeoffEngineFactory.LoadFromDrop(data);
            // An empty parsed drop returns the empty collection with an E004 invalid-measurement
            // result.
            if (!tkoCol.Any())
            {
                result = new InvalidMeasurementsSearchResult { ErrorCode = "E004", ErrorInfo = Messages.E072, InvalidMeasurementExists = true };
                return tkoCol;
            }
            result = tkoCol.CheckForInvalidMeasurements();
            return tkoCol;
        }

        public bool IsValidTkoClipboard(IDataObject data, out string error)
        {
            return _takeoffEngineFactory.IsPasteOk(data, out error);
        }

        /// <summary>
        /// For a secondary drop that carries a `BridgeAssignmentTakeoffObject` directly, the drop
        /// is accepted without asking the factory, and `error` stays empty.
        /// </summary>
        public bool IsValidTkoDropObject(IDataObject data, out string error, bool secondaryTkoDrop = false)
        {
            error = string.Empty;
            if (secondaryTkoDrop && data.GetDataPresent(typeof(BridgeAssignmentTakeoffObject)))
            {
                return true;
            }
            return _takeoffEngineFactory.IsDropOk(data, out error);
        }

        /// <summary>
        /// Does nothing when the current pass has no primary. Otherwise the primary is removed, and
        /// both clear caches are emptied. After that, `GetFillColumnTkoDropCache` no longer filters
        /// any keys. This path does not reactivate links or recolour.
        /// </summary>
        public void RemovePrimaryTko()
        {
            if (CurrentPass.PrimaryTakeoffObjectCollection != null && CurrentPass.PrimaryTakeoffObjectCollection.Any())
            {
                BridgeAssignment.RemovePrimaryTko(CurrentPass);
                RaiseItemCollectionChangedEvent();
                CurrentPass.RaiseVariableAssignmentListChangedEvent();
                _clearColumnTkoDropCache.Clear();
                _clearItemTableTkoDropCache.Clear();

            }
        }

        /// <summary>
        /// Raises only the variable-assignment list event; no item-collection event, link
        /// reactivation or recolouring follows.
        /// </summary>
        public void RemoveSecondaryTko(BridgeAssignmentTakeoffObject tko)
        {
            BridgeAssignment.RemoveSecondaryTko(CurrentPass, tko);
            CurrentPass.RaiseVariableAssignmentListChangedEvent();
        }
    }
}
