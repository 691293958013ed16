/*
 * Splits a set of dropped takeoff objects into primary and secondary measurements, using the
 * assignment history stored for an estimate, takeoff project, takeoff type and resource.
 * GetAssignmentNewTkoCollection works out the primary type, either as given or as the one type
 * whose history matches the resource, and pairs each primary with its secondaries. It reports
 * failure through an error code and message rather than by throwing.
 * TryAddSecondaryTkoFromAssignmentHistory works on the current pass: it reads the secondary types
 * linked in history for the first resource of the assignment and adds one matching unused
 * secondary object per type that the pass lacks.
 */
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure;
using static renlaVio.Bridge.Infrastructure.Extensions;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Waf.Presentation.Services;
using System.Windows;
using System.Windows.Input;

namespace renlaVio.Bridge.Application.ViewModels
{ 
    public partial class AssignmentDetailViewModel : MainRegionViewModelBase<IAssignmentDetailView>
    {
        #region Methods 

        /// <summary>
        /// Results go through out parameters. If no history is found, primaryTkoCollection stays
        /// the whole input and secondaryTkoInfoCollection stays empty. Callers must check
        /// tkoAssignErrorCode, because some failures set only the code and leave the message empty.
        /// </summary>
        protected void GetAssignmentNewTkoCollection(List<BridgeAssignmentTakeoffObject> takeoffObjectDtoCollection, string primaryTkoTypeId, string resourceId, ResourceType resourceType, out List<BridgeAssignmentTakeoffObject> primaryTkoCollection
                                                     , out List<BridgeAssignmentSecondaryTakeoffObject> secondaryTkoInfoCollection, out string tkoAssignErrorCode, out string tkoAssignError)
        {
            tkoAssignError = string.Empty;
            tkoAssignErrorCode = string.Empty;
            // Despite its name, this flag is false exactly when the caller passed no primary type
            // and the first object's type is used as a placeholder.
            bool isPrimaryTkoAutoDetected = true;
            primaryTkoCollection = takeoffObjectDtoCollection;
            secondaryTkoInfoCollection = new List<BridgeAssignmentSecondaryTakeoffObject>();
            AssignmentHistory assHistory = null;
            var groups = takeoffObjectDtoCollection.GroupBy(a => a.TkoTypeId);
            if (string.IsNullOrEmpty(primaryTkoTypeId))
            {
                isPrimaryTkoAutoDetected = false;
                primaryTkoTypeId = takeoffObjectDtoCollection.FirstOrDefault().TkoTypeId;
            }
            else
            {
                // History is looked up only when a primary type is given and a resource is known;
                // otherwise assHistory stays null and the later split is skipped.
                var projSysId = BridgeContext.Instance.Bridge.TakeoffProjectCollection.First().TkoSystemId;
                if (!string.IsNullOrEmpty(resourceId))
                {
                    assHistory = AssignmentManager.GetAssignmentHistoryForCurrentAssignment(BridgeContext.Instance.Bridge.Estimate.EstSystemId, projSysId, primaryTkoTypeId, resourceType, resourceId);
                }
            }
            // With no given primary type, a uniform drop keeps the placeholder type, but a mixed
            // drop needs history to decide which type is primary.
            if (!isPrimaryTkoAutoDetected && takeoffObjectDtoCollection.Any(takeoffObject => takeoffObject.TkoTypeId != primaryTkoTypeId))
            {
                primaryTkoTypeId = null;
                if (string.IsNullOrEmpty(resourceId))
                {

                    tkoAssignErrorCode = "SecondaryMeasurementLinkFailed"; ;
                    tkoAssignError = "Bridge needs to know the Item/Assembly you’re using so the multiple measurements can be properly mapped. Drop the set of measurements onto the appropriate item/assembly in the Resource Pane.";

                    return;
                }
                else
                {
                    // Takes the first type group that has exactly one history record for this
                    // resource as primary. If no group qualifies, primaryTkoTypeId stays null and
                    // the split below is skipped. Example: groups A (0 records), B (1 record), C
                    // (1 record) make B primary.
                    foreach (var groupItem in groups)
                    {
                        var assIds = AssignmentManager.GetAssignmentHistoryRecords(BridgeContext.Instance.Bridge.Estimate.EstSystemId, BridgeContext.Instance.Bridge.TakeoffProjectCollection.First().TkoSystemId, groupItem.Key, ShellService.ResourceTypeInManualMode, resourceId);
                        if (assIds != null && assIds.Count() == 1)
                        {
                            assHistory = assIds.First();
                            primaryTkoTypeId = groupItem.Key;
                            break;
                        }
                    }

                }
            }
            // From here on, objects of the primary type are primaries and all other objects are
            // candidate secondaries.
            if (!string.IsNullOrEmpty(primaryTkoTypeId) && assHistory != null)
            {
                primaryTkoCollection = takeoffObjectDtoCollection.Where(a => a.TkoTypeId == primaryTkoTypeId).ToList();
                var secondaryTkoCollection = takeoffObjectDtoCollection.Where(a => a.TkoTypeId != primaryTkoTypeId).ToList();
                // With auto-assign off, secondaries can only be attached when there is a single
                // primary, because there is no rule for sharing them among several primaries.
                if (!BridgeSettings.User.AssignmentPreference.AutoAssignSecondaryMeasurements)
                {

                    if (primaryTkoCollection.Count() > 1 && secondaryTkoCollection.Count() > 0)
                    {
                        tkoAssignErrorCode = "AutoAssignSecondaryMeasurementDisabled"; //"AutoAssignSecondaryMeasurementDisabled";
                        tkoAssignError = "Bridge cannot automatically assign Secondary Measurements unless the <b>Auto Assign</b> option is active. See the Secondary Measurements tab in SETTINGS.";
                        return;
                    }
                    else if (primaryTkoCollection.Count > 1)
                    {
                        // Several primaries with no secondaries: each primary gets its own entry
                        // with an empty secondary list.
                        foreach (var a in primaryTkoCollection)
                        {
                            secondaryTkoInfoCollection.Add(new BridgeAssignmentSecondaryTakeoffObject(a, new List<BridgeAssignmentTakeoffObject>()));
                        }
                    }
                    else if (primaryTkoCollection.Count == 1)
                    {

                        // A single primary takes every secondary in the drop, whatever its type;
                        // no history mapping is checked on this path.
                        secondaryTkoInfoCollection.Add(new BridgeAssignmentSecondaryTakeoffObject(primaryTkoCollection.First(), secondaryTkoCollection));
                        return;
                    }
                }
                else
                {
                    // With auto-assign on, these two ID lists are compared afterwards to confirm
                    // that every passed secondary was linked to a primary.
                    var passSecondaryTkoIdCollection = secondaryTkoCollection.Select(a => a.TkoId).ToList();
                    var existingAssSecondaryTkoIdCollection = new List<string>();
                    if (secondaryTkoCollection.Any())
                    {


                        // Every distinct secondary type in the drop must appear among the types
                        // linked in history. Example: drop types {X, Y}, history links {X}, so the
                        // intersection count is 1, not 2, and the method fails.
                        var secondaryTkoTypeCollection = secondaryTkoCollection.Select(a => a.TkoTypeId).Distinct().ToList();
                        var linkedSecondaryTkoTypeCollection = assHistory.GetSecondaryTkoTypeCollection();
                        int same = secondaryTkoTypeCollection.Intersect(linkedSecondaryTkoTypeCollection).Count();
                        if (same != secondaryTkoTypeCollection.Count())
                        {

                            tkoAssignErrorCode = "SecondaryMeasurementLinkFailed";
                            tkoAssignError = "One or more multiple measurements is not mapped. Please check the mapping for all secondary measurements and try again";
                            return;
                        }

                        // Each primary asks the history service for its matching secondaries.
                        // Primaries with no match get no entry in secondaryTkoInfoCollection.
                        foreach (var tko in primaryTkoCollection)
                        {
                            var linkedSecondaryTkoCollection = _assignmentHistoryService.GetLinkedSecondaryMeasurements(tko, secondaryTkoCollection, true);
                            if (linkedSecondaryTkoCollection != null && linkedSecondaryTkoCollection.Any())
                            {
                                existingAssSecondaryTkoIdCollection.AddRange(linkedSecondaryTkoCollection.Select(a => a.TkoId));
                                secondaryTkoInfoCollection.Add(new BridgeAssignmentSecondaryTakeoffObject(tko, linkedSecondaryTkoCollection));
                            }
                        }

                        // The comparison is by count, not by identity. Example: 3 secondaries
                        // passed but only 2 linked gives 3 ≠ 2 and an error. A secondary linked to
                        // two primaries is counted twice, so the counts can also differ upward.
                        if (passSecondaryTkoIdCollection.Count != existingAssSecondaryTkoIdCollection.Count)
                        {
                            tkoAssignErrorCode = "InvalidSecondaryMeasurementTag";
                            return;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns silently when the takeoff object is null or the assignment has no resources.
        /// Only the first resource's type and ID are used for the history lookup.
        /// </summary>
        private void TryAddSecondaryTkoFromAssignmentHistory(BridgeAssignmentTakeoffObject takeoffObject)
        {
            IProgressManager progressManager = null;
            try
            {
                if (takeoffObject == null || BridgeAssignment.ResourceCollection == null || !BridgeAssignment.ResourceCollection.Any())
                {
                    return;
                }


                var assHistory = AssignmentManager.GetAssignmentHistoryForCurrentAssignment(BridgeContext.Instance.Bridge.Estimate.EstSystemId, takeoffObject.TkoSystemId, takeoffObject.TkoTypeId, BridgeAssignment.ResourceCollection.First().ResourceType, BridgeAssignment.ResourceCollection.First().ResourceId);
                if (assHistory != null)
                {
                    // Secondary types come from the non-primary entries of the stored history, not
                    // from the objects in the current pass.
                    var allSecondaryTko = assHistory.TkoCollection.Where(a => !a.IsPrimaryTko);
                    if (allSecondaryTko != null && allSecondaryTko.Any())
                    {

                        var allSecondaryTkoTypeCollection = allSecondaryTko.Select(b => b.TakeoffObjectType);
                        var request = new SecondaryTkoLoadRequest();
                        request.PrimaryTko = takeoffObject;
                        request.SecondaryTkoTypeCollection = allSecondaryTkoTypeCollection.ToList();

                        // The pool of unused secondary objects is obtained differently per
                        // operation mode: a scan with a progress display in Manual mode, or a
                        // message-bus request whose callback replaces this list in other modes.
                        List<BridgeAssignmentTakeoffObject> unusedSecondaryTkoCollection = new List<BridgeAssignmentTakeoffObject>();

                        if (ShellService.RootAssignmentViewOperationMode == RootAssignmentViewOperationMode.Manual)
                        {
                            progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
                            // The progress manager is created only on this path, so the finally
                            // block ends waiting only when BeginWaiting was reached.
                            progressManager.BeginWaiting(true, false, "Scanning for Auto Takeoff Objects . . .", 1000, "Stop");

                            unusedSecondaryTkoCollection = _assignmentHelper.GetCurrentUnusedSecondaryTko(null, progressManager);
                        }
                        else
                        {
                            this.MessageBusService.SendMessage("GetUnusedSecondaryTkoCollection", new NotificationEventArgs<bool,List<BridgeAssignmentTakeoffObject>>("GetUnusedSecondaryTkoCollection", true, result=> { unusedSecondaryTkoCollection = result; }));
                        }

                        // Linked candidates are turned into nodes. Those whose TkoId is already
                        // among the pass's secondaries are then removed, so the same object is not
                        // added twice.
                        var secondaryTkoCollection = BridgeExtensions.GetSecondaryTkoNodeCollection(_assignmentHelper.GetLinkedSecondaryTkoCollection(request, unusedSecondaryTkoCollection, true));
                        if (this.CurrentPass.SecondaryTakeoffObjectCollection != null && this.CurrentPass.SecondaryTakeoffObjectCollection.Any())
                        {
                            var currentPassSecondaryTkoIdCollection = this.CurrentPass.SecondaryTakeoffObjectCollection.Select(a => a.TkoId);

                            secondaryTkoCollection = secondaryTkoCollection.Where(a => !currentPassSecondaryTkoIdCollection.Contains(a.TkoId)).ToList();
                        }

                        foreach (var secondaryTkoType in allSecondaryTkoTypeCollection)
                        {
                            // A type is skipped when the pass already holds a secondary of that
                            // type. At most one object per history type is added.
                            if (this.CurrentPass.SecondaryTakeoffObjectCollection == null || !this.CurrentPass.SecondaryTakeoffObjectCollection.Any(a => a.TkoTypeId == secondaryTkoType))
                            {
                                var node = secondaryTkoCollection.Where(a => a.TakeoffObjectType == secondaryTkoType);
                                // Exactly one candidate of the type is required. Zero candidates
                                // add nothing and show no message; more than one shows the warning
                                // below.
                                if (node != null && node.Count() == 1)
                                {
                                    var data = node.First();
                                    if (data.TakeoffObject != null && data.TakeoffObject.TkoProject != null && data.TakeoffObject.TkoProject.TakeoffProjectContext != null)
                                    {
                                        // The object is fetched again from its project's takeoff
                                        // context, and the result is what gets validated and
                                        // added.
                                        var secondaryTakeoffObjectDto = TakeoffEngineExtensions.GetTakeoffObject(data.TakeoffObject.TkoProject.TakeoffProjectContext, data.TakeoffObject.TkoSystemId, data.TakeoffObject.TkoId);
                                        if (secondaryTakeoffObjectDto != null)
                                        {
                                            var results = TakeoffEngineExtensions.CheckForInvalidMeasurements(new List<BridgeAssignmentTakeoffObject>() { secondaryTakeoffObjectDto });
                                            // The object is added when it has no invalid
                                            // measurements, or when
                                            // ShowInvalidMeasurementExistsWarning returns true for
                                            // the reported results.
                                            if (!results.InvalidMeasurementExists || ShowInvalidMeasurementExistsWarning(results))
                                            {
                                                AddSecondaryTko(secondaryTakeoffObjectDto);
                                            }
                                        }
                                    }                                                                       
                                }
                                else if (node != null && node.Count() > 1)
                                {
                                    // Duplicates are ambiguous because the candidates share the
                                    // tag used to match them, so none of that type is added.
                                    string warningMessge = String.Format("There are multiple Secondary measurements of type <b>'{0}'</b>", secondaryTkoType) + " having same identifying tag (measurement desc or wbs) and will NOT be processed." + Environment.NewLine + "BRIDGE will skip adding the secondary measurement.";
                                    MessageService.ShowWarning(this, warningMessge, "Warning", false, "", MessageBoxButton.OK, false, true);
                                }
                            }
                        }
                    }

                }
            }
            finally
            {
                // Runs even when an exception occurs, so the waiting display opened in Manual mode
                // is always closed.
                if (progressManager != null)
                {
                    progressManager.EndWaiting();
                }
            }
        }
        #endregion
    }

}
