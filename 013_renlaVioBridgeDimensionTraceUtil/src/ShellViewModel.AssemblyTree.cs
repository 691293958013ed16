/*
 * Builds and refreshes the assembly tree of trace rows, and keeps selection and hidden state in
 * step with the data service. DisplayAssemblies derives the tree from cached rows. It keeps the
 * non-item nodes that are the parent or group of matching level-0 rows. RefreshTreelisting saves
 * the view's tree state, rebuilds either the item or the assembly tree, restores that state, picks
 * a default node and loads that node's items. Checkbox edits go through UpdateSelectedState and
 * hidden-state edits through OnItemHiddenStateChanged, and both persist rows with UpdateTraceItem.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;

using DevExpress.Xpf.Core;
using DevExpress.Mvvm;


using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.UILib;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellViewModel : ViewModelBase<IShellView>
    {
        #region Public Methods

        public void DisplayAssemblies(String sortOrder = "")
        {
            CurrentResourceType = ResourceType.Assembly;
            base.ViewCore.UpdateCurrentResourceType();

            // Past switching the resource type, nothing is rebuilt until the main window has
            // loaded.
            if (base.ViewCore.MainWindowLoaded)
            {
                try
                {
                    base.ViewCore.DisableLoadingSelectedResourceItems = true;
                    IsBusy = true;

                    // The tree holds only non-item rows above level 0, and level-0 rows serve as
                    // the filters below. The query is lazy and only runs when the collection is
                    // built at the end.
                    var treeCollection = _resourceCollectionCache.Where(a => a.IsItem == false && a.Level != 0);

                    if (ShowHidden)
                    {
                        // A node is kept when its Id is the ParentId or GroupId of a hidden
                        // level-0 row, or when it is at level 3. Because of the cross join, an
                        // empty filter set yields an empty tree, level-3 nodes included. Example:
                        // a hidden row with ParentId 10 and GroupId 20 keeps nodes 10 and 20.
                        // Distinct drops the copies made when several rows share a parent.
                        var rowIdCollection = _resourceCollectionCache.Where(a => a.IsItem == false && a.Level == 0 && a.IsHidden).Select(a => new { a.GroupId, a.ParentId });
                        treeCollection = treeCollection.SelectMany(item => rowIdCollection, (item, filterRow) => new { item, filterRow })
                                                    .Where(a => a.item.Id == a.filterRow.ParentId || a.item.Id == a.filterRow.GroupId || a.item.Level == 3)
                                                    .Select(a => a.item)
                                                    .Distinct();
                    }
                    else if (DisplayOnlySelectedItems)
                    {
                        // Same parent/group match as above, against visible level-0 rows that are
                        // selected.
                        var rowIdCollection = _resourceCollectionCache.Where(a => a.IsItem == false && a.Level == 0 && a.IsHidden == false && a.IsSelected == true).Select(a => new { a.GroupId, a.ParentId });
                        treeCollection = treeCollection.SelectMany(item => rowIdCollection, (item, filterRow) => new { item, filterRow })
                                                    .Where(a => a.item.Id == a.filterRow.ParentId || a.item.Id == a.filterRow.GroupId || a.item.Level == 3)
                                                    .Select(a => a.item)
                                                    .Distinct();
                    }
                    else if(DisplayOnlyIncompleteItems)
                    {
                        // Same parent/group match, against visible level-0 rows whose IsValid is
                        // false.
                        var rowIdCollection = _resourceCollectionCache.Where(a => a.IsItem == false && a.Level == 0 && a.IsHidden == false && a.IsValid == false).Select(a => new { a.GroupId, a.ParentId });
                        treeCollection = treeCollection.SelectMany(item => rowIdCollection, (item, filterRow) => new { item, filterRow })
                                                    .Where(a => a.item.Id == a.filterRow.ParentId || a.item.Id == a.filterRow.GroupId || a.item.Level == 3)
                                                    .Select(a => a.item)
                                                    .Distinct();
                    }

                    if (base.ViewCore.SearchModeActive)
                    {
                        // Search narrows whatever the branch above left. It matches level-0 rows
                        // whose FullDescription contains SearchString, ignoring case, taken from
                        // the hidden or visible set according to ShowHidden.
                        var rowIdCollection = _resourceCollectionCache.Where(a => a.IsItem == false && a.Level == 0 && ((ShowHidden == true && a.IsHidden == true) || (ShowHidden == false && a.IsHidden == false)) && a.FullDescription.IndexOf(SearchViewModel.SearchString, StringComparison.OrdinalIgnoreCase) >= 0).Select(a => new { a.GroupId, a.ParentId });
                        treeCollection = treeCollection.SelectMany(item => rowIdCollection, (item, filterRow) => new { item, filterRow })
                                                    .Where(a => a.item.Id == a.filterRow.ParentId || a.item.Id == a.filterRow.GroupId || a.item.Level == 3)
                                                    .Select(a => a.item)
                                                    .Distinct();
                    }

                    // Excel-sourced trees are ordered by Id, while other sources keep the cache
                    // order.
                    if (DatabaseSource == DatabaseSource.Excel)
                    {
                        ResourceTreeItemCollection = new ObservableCollection<DimensionTraceInfo>(treeCollection.OrderBy(a => a.Id));
                    }
                    else
                    {
                        ResourceTreeItemCollection = new ObservableCollection<DimensionTraceInfo>(treeCollection);
                    }
                }
                finally
                {
                    // Both flags are cleared even if a query throws, so the view is not left busy.
                    base.ViewCore.DisableLoadingSelectedResourceItems = false;
                    IsBusy = false;
                }
            }
        }

        #endregion

        #region Bridge Internal Methods

        /// <summary>
        /// call back for when item hidden state is changed
        /// </summary>
        internal void OnItemHiddenStateChanged(IEnumerable<DimensionTraceInfo> collection)
        {
            // Each changed row is written back before the current list is filtered.
            foreach (var row in collection)
            {
                _appDataService.UpdateTraceItem(row);
            }
            // Re-evaluated so that the CanExecute check below sees the new hidden states.
            ShowHiddenItemsCommand.RaiseCanExecuteChanged();

            if (ShowHidden)
            {
                // In show-hidden mode, rows that were just unhidden drop out of the current list.
                CurrentResourceItemCollectionView = new ObservableCollection<DimensionTraceInfo>(CurrentResourceItemCollectionView.Where(a => a.IsHidden == true));
                // When the command can no longer run, show-hidden mode is left and the tree is
                // rebuilt in normal mode.
                if(!ShowHiddenItemsCommand.CanExecute(null))
                {
                    ShowHidden = false;
                    RefreshTreelisting();
                }
            }
            else
            {
                // Otherwise, rows that were just hidden drop out of the current list.
                CurrentResourceItemCollectionView = new ObservableCollection<DimensionTraceInfo>(CurrentResourceItemCollectionView.Where(a => a.IsHidden == false));
            }
        }

        /// <summary>
        /// Returns true only for a non-null primary row with fieldName IsSelected or
        /// CreateExtension. A false result means nothing was applied or persisted.
        /// </summary>
        internal Boolean UpdateSelectedState(DimensionTraceInfo rowObj, Boolean isChecked, String fieldName)
        {
            if (rowObj == null)
                return false;

            if (rowObj.IsSecondaryTraceItem)
                return false;

            if (fieldName == "IsSelected")
            {
                // Checking an invalid row still unselects it, so an invalid row never ends up
                // selected here.
                if (isChecked && rowObj.IsValid)
                {
                    rowObj.Select();
                }
                else
                {
                    rowObj.UnSelect();
                }
                _appDataService.UpdateTraceItem(rowObj);

                // Secondary items linked to this row's Id follow the same check, judged by their
                // own IsValid, and each is persisted. A null result skips this step.
                var secondaryTraceItems = _appDataService.GetAllSecondaryTraceItems(rowObj.Id);
                if (secondaryTraceItems != null)
                {
                    foreach (var item in secondaryTraceItems)
                    {
                        if (item.DimensionTraceInfo != null)
                        {
                            if (isChecked && item.DimensionTraceInfo.IsValid)
                            {
                                item.DimensionTraceInfo.IsSelected = true;
                            }
                            else
                            {
                                item.DimensionTraceInfo.IsSelected = false;
                            }
                            _appDataService.UpdateTraceItem(item.DimensionTraceInfo);
                        }
                    }
                }
                return true;
            }
            else if (fieldName == "CreateExtension")
            {
                // Extension selection needs a formula. Checking a row without one clears the
                // extension selection instead.
                if (isChecked && rowObj.HasFormula)
                {
                    rowObj.SelectForExtension();
                }
                else
                {
                    rowObj.UnSelectForExtension();
                }
                _appDataService.UpdateTraceItem(rowObj);

                return true;
            }

            return false;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// When resourceType is given, it overrides the type to rebuild. Otherwise
        /// _currentResourceType is kept.
        /// </summary>
        private void RefreshTreelisting(ResourceType? resourceType = null)
        {
            try
            {
                this.HideLeftNavigationBar = false;
                this.ResourceDisplayMode = ResourceDisplayMode.Resources;
                this.ResourceHeader = "Resources";

                base.ViewCore.DisableLoadingSelectedResourceItems = true;
                IsBusy = true;

                // The outgoing tree's state is saved before the collection is replaced, so that
                // LoadState can restore it after rebuilding.
                if (CurrentResourceType == ResourceType.Assembly)
                {
                    base.ViewCore.SaveTreeState(ResourceType.Assembly);
                }
                else if (CurrentResourceType == ResourceType.Item)
                {
                    base.ViewCore.SaveTreeState(ResourceType.Item);
                }

                // Clearing the selection lets the null checks below tell whether LoadState
                // restored one.
                SelectedTreeResourceItem = null;
                var newType = _currentResourceType;
                if (resourceType != null)
                {
                    newType = resourceType.Value;
                }

                if (newType == ResourceType.Item)
                {
                    DisplayItems("");

                    base.ViewCore.LoadState(ResourceType.Item);

                    // If no selection was restored, the item tree defaults to its first level-2
                    // node.
                    if (SelectedTreeResourceItem == null)
                    {
                        SelectedTreeResourceItem = ResourceTreeItemCollection.FirstOrDefault(a => a.Level == 2);
                    }
                }
                else
                {
                    // DisplayAssemblies clears the busy and loading flags in its own finally
                    // block, so they are already reset when LoadState and
                    // LoadSelectedResourceItemCollection run.
                    DisplayAssemblies("");

                    base.ViewCore.LoadState(ResourceType.Assembly);

                    if (SelectedTreeResourceItem == null)
                    {
                        // If no selection was restored, the assembly tree defaults to its first
                        // level-1 node.
                        SelectedTreeResourceItem = ResourceTreeItemCollection.FirstOrDefault(a => a.Level == 1);
                    }
                }

                // Loads the rows of whichever node ended up selected.
                LoadSelectedResourceItemCollection();
            }
            finally
            {
                // The flags are reset here as well, which covers the item path and any exception.
                IsBusy = false;
                base.ViewCore.DisableLoadingSelectedResourceItems = false;
            }
        }

        /// <summary>
        /// Selects the node that owns the first level-0 row in the tree: its GroupId node in Item
        /// mode, its ParentId node otherwise. With no level-0 row present, the selection is left
        /// unchanged.
        /// </summary>
        public void SelectResourceItem()
        {
            var firstItem = ResourceTreeItemCollection.FirstOrDefault(a => a.Level == 0);
            if (firstItem != null)
            {
                if (_currentResourceType == ResourceType.Item)
                {
                    SelectedTreeResourceItem = ResourceTreeItemCollection.FirstOrDefault(a => a.Id == firstItem.GroupId);
                }
                else
                {
                    SelectedTreeResourceItem = ResourceTreeItemCollection.FirstOrDefault(a => a.Id == firstItem.ParentId);
                }
            }
        }
        #endregion
    }
}
