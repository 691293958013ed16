/*
 * Gathers fully automatic review items from the user's selection in the item listing, or from the
 * whole review item cache when the selection yields no nodes, and submits them as multiple-pass
 * assignments to the current estimate. The selection is trimmed and expanded into a flat node
 * list, filtered to non-dummy fully automatic items, checked for takeoff licenses, then confirmed
 * through an optional truncation warning dialog. The estimate's UseDefaultForSelectAtTakeoffItems
 * flag is switched on for the submission and switched off again in the finally block, whatever the
 * outcome. Engine errors show their own message; any other exception shows a generic one.
 */
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.Model;
using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Bridge.TakeoffInterface;
using CommonServiceLocator;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// ViewModel to manage the ItemListing view.
    /// </summary>
    public partial class ReviewItemListingViewModel : ViewModelBase<IReviewItemListingView>
    {
        #region Private Methods

        private void SubmitFullyAutomaticAssignments()
        {
            // Stays null unless the whole bridge, estimate and context chain is present, so the
            // finally block only resets a context that was actually obtained.
            IEstimateContext estimate = null;
            if (BridgeContext.Instance.Bridge != null && BridgeContext.Instance.Bridge.Estimate != null
                && BridgeContext.Instance.Bridge.Estimate.EstimateContext != null)
            {
                estimate = BridgeContext.Instance.Bridge.Estimate.EstimateContext;
            }

            try
            {
                List<ReviewItemNodeDto> fullAutoItems = new List<ReviewItemNodeDto>();
                // Selected nodes are copied into a working list that the next block prunes.
                List<ReviewItemNodeDto> nodeCollection = ((IReviewItemListingView)this.ViewCore).GetSelectedNodes();
                // When a user-id parent node is selected, the user-id items under it are removed
                // from the selection, so they are not processed a second time on their own.
                var userIdParentList = nodeCollection.Where(a => a.IsUserIdNode).ToList();
                if (userIdParentList.Any())
                {
                    userIdParentList.ForEach(node => {
                        var enclosedUserIds = this.ReviewItemNodeCollectionView.Where(item => item.ReviewItemType == ReviewItemType.UserId && item.ParentId == node.Id).ToList();
                        if (enclosedUserIds.Any())
                        {
                            enclosedUserIds.ForEach(id => nodeCollection.Remove(id));
                        }
                    });
                }
                var fullAutoNodeCollection = new List<ReviewItemNodeDto>();

                // User-id nodes are dropped here; only item nodes go on to expansion.
                var modifiedNodeCollection = nodeCollection.Where(a => !a.IsUserIdNode).ToList();
                foreach (var item in modifiedNodeCollection)
                {
                    if (item.Level == 0)
                    {
                        //Check if any subitems are selected
                        var isOnlyWorkchildNode = nodeCollection.Any(a => a.Id == item.ParentId);
                        if (!isOnlyWorkchildNode)
                        {
                            fullAutoNodeCollection.Add(item);
                        }
                    }
                    else
                    {
                        // Nodes above level 0 are replaced by whatever SelectAllChildNodes returns
                        // for them, and the node itself is not added directly.
                        var allChildNodes = SelectAllChildNodes(item);
                        foreach (var child in allChildNodes)
                        {
                            fullAutoNodeCollection.Add(child);
                        }
                    }
                }
                if (fullAutoNodeCollection != null && fullAutoNodeCollection.Count > 0)
                {
                    // Only non-dummy items whose history type is FullyAutomatic are submitted; a
                    // selection holding none of them stops with an error instead of falling back
                    // to the cache.
                    fullAutoItems = fullAutoNodeCollection.Where(item => !item.IsDummy && item.AssignmentHistoryType == AssignmentHistoryType.FullyAutomatic).ToList();
                    if (!fullAutoItems.Any())
                    {
                        _messageService.ShowError(System.Windows.Application.Current.MainWindow, "There are no full automatic items in the selected list of items.", "Error");
                        return;
                    }
                }
                else
                {
                    //Usecase 2 - If no Items are selected and filtered view is opted
                    // default to all items in the complete list of Review items available
                    fullAutoItems = _reviewItemNodeCollectionCache.Select(item => item.Value).Where(item => !item.IsDummy && item.AssignmentHistoryType == AssignmentHistoryType.FullyAutomatic).ToList();

                    // Falling back to the full cache can also find nothing, which ends the
                    // submission with a different message.
                    if (!fullAutoItems.Any())
                    {
                        _messageService.ShowError(System.Windows.Application.Current.MainWindow, Messages.E044, "Error");
                        return;
                    }
                }
                var takeoffEngineFactory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
                var licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
                //Validate if a takeoff engine license is available for a specified takeoff system, before proceeding further.
                if (fullAutoItems.Any())
                {
                    // The first item whose takeoff system has no registered interface stops the
                    // whole submission, so no partial set of items is sent.
                    var firstReviewItemNode = fullAutoItems.FirstOrDefault(a => !licenseManager.IsTakeoffInterfaceRegistered(a.TakeoffSystemId));
                    if (firstReviewItemNode != null)
                    {
                        var takeoffSystemName = takeoffEngineFactory.GetTkoSystemDescription(firstReviewItemNode.TakeoffSystemId);
                        { _messageService.ShowError(string.Format(Messages.E083, takeoffSystemName, "License Not Found"), "Error"); return; }
                    }
                }

                // Set before anything is submitted and reset in the finally block, which also runs
                // on every early return below.
                estimate.UseDefaultForSelectAtTakeoffItems = true;
                bool truncateAllowed = false;//Customer feedback BCTRLWTXIN-85 
                var settingsProvider = ServiceLocator.Current.GetInstance<IBridgeSettings>();

                // The user setting overrides the default false only when it is present and parses
                // as a boolean; a value such as "yes" fails TryParse and leaves truncation off.
                if (!string.IsNullOrEmpty(settingsProvider.User.Get("TruncateWBSInFullAutoMode")))
                {
                    var enableBlockOption = false;
                    if (bool.TryParse(settingsProvider.User.Get("TruncateWBSInFullAutoMode"), out enableBlockOption))
                        truncateAllowed = enableBlockOption;
                }
                bool continueSubmitOperation = true;
                //BCTRLWFARW-1251:: Eng: What's telling WBS truncation :: By default the item details is truncating.
                //Show an warning message using which user can cancel the submit operation and select the option to avoid truncation from User settings.
                if (BridgeContext.Instance.BridgeSettings.User.ShowWarningforItemDetailTruncationInFullAuto)
                {
                    // When the warning is enabled, the dialog's result replaces the
                    // setting-derived truncation choice.
                    var showdailog = ServiceLocator.Current.GetInstance<IModalDialogService>();
                    FullAutoWarningDialogViewModel fullAutoWarningSetting = ServiceLocator.Current.GetInstance<FullAutoWarningDialogViewModel>();
                    IFullAutoWarningDialog view = fullAutoWarningSetting.View as IFullAutoWarningDialog;
                    showdailog.ShowDialog(
                                   view,
                                   fullAutoWarningSetting,
                                   (returnedViewModel) =>
                                   {
                                       // Only a confirmed dialog keeps the submission going and
                                       // takes the dialog's TruncateAllowed; a null result or a
                                       // dismissed dialog cancels it.
                                       if (returnedViewModel != null && returnedViewModel.IsActionPerformed)
                                       {
                                           continueSubmitOperation = true;
                                           truncateAllowed = returnedViewModel.TruncateAllowed;
                                       }
                                       else
                                       {
                                           continueSubmitOperation = false;
                                       }
                                   });
                }
                // Reads the flag that the dialog callback sets, so a cancelled warning stops the
                // submission before anything is sent.
                if (!continueSubmitOperation)
                {
                    return;
                }
                #region Deferred takeoff non reload logic 
                ITakeoffProjectContext takeoffEngine = null;
                bool reloadTkoVariable = false;
                if (fullAutoItems != null && fullAutoItems.Any())
                {
                    var tkoObjects = (from a in fullAutoItems
                                      select a.TakeoffObject).ToList();
                    // The takeoff engine is looked up from the first item's takeoff object system
                    // id only.
                    takeoffEngine = _takeoffEngineFactory.GetTakeoffEngine(tkoObjects.FirstOrDefault().TkoSystemId);
                    // The engine's answer is recorded so it can be passed into
                    // AddMultiplePassAssignments as reloadTkoVariable.
                    reloadTkoVariable = takeoffEngine.IgnorrenlaVioVariableFromUnusedTakeoffObjects();
                    if (takeoffEngine.IgnorrenlaVioVariableFromUnusedTakeoffObjects())
                    {
                        takeoffEngine.CachrenlaVioObjects(tkoObjects.Select(a => a.TkoId).Distinct().ToList());
                    }
                    tkoObjects = null;
                }
                // Items are submitted in ascending EstResourceId order.
                AddMultiplePassAssignments(fullAutoItems.OrderBy(item => item.EstResourceId),
                    truncateAllowed, reloadTkoVariable, estimate);
                if (takeoffEngine != null && takeoffEngine.IgnorrenlaVioVariableFromUnusedTakeoffObjects())
                {
                    takeoffEngine.ClearTakeoffObjectCache();
                }
                #endregion Deferred takeoff non reload logic
            }
            catch (EstimateEngineException eEngineException)
            {
                // Estimate engine failures show the exception's own message to the user.
                _logger.LogError(eEngineException);
                _messageService.ShowError(System.Windows.Application.Current.MainWindow, eEngineException.Message, "Error");
            }
            catch (Exception all)
            {
                // Every other exception is logged, and only a generic message is shown.
                _logger.LogError(all);
                _messageService.ShowError(System.Windows.Application.Current.MainWindow, renlaVio.Bridge.Common.Properties.Messages.E020, "Error");
            }
            finally
            {
                if (estimate != null)
                {
                    estimate.UseDefaultForSelectAtTakeoffItems = false;
                }
            }
        }

        #endregion Private Methods
    }
}
