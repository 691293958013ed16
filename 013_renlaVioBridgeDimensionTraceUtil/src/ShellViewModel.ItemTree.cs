/*
 * Builds the tree view's list of parent items from the cached resource rows. It keeps item rows
 * that are not at level 0. It may then narrow them to the parents of level-0 rows that are hidden,
 * selected or invalid, and after that to the parents of rows matching the search text. The result
 * is published as ResourceTreeItemCollection, with the view's loading of selected items switched
 * off while the list is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DimensionTraceUtility;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility
{
	//This class contains all the logic for the part of the UI containing the tree view
	public partial class ShellViewModel : ViewModelBase<IShellView>
	{
		public void DisplayItems(string sortOrder = "")
		{
			// The resource type is switched and the view told even when the window is not loaded
			// yet; in that case the list is left unchanged.
			CurrentResourceType = ResourceType.Item;
			ViewCore.UpdateCurrentResourceType();
			if (ViewCore.MainWindowLoaded)
			{
				try
				{
					// The query below is lazy and only runs when the ObservableCollection is
					// built, so an exception from it still reaches the finally block.
					IsBusy = true;
					ViewCore.DisableLoadingSelectedResourceItems = true;
					var items = _resourceCollectionCache.Where(a => a.IsItem && a.Level != 0); //Return Only Top Parents (Items Only )

					//Return Hidden Items
					if (ShowHidden)
					{
						// Only one of the three filters applies, checked in this order. This
						// sequence is not materialised, so the cache is queried again for each
						// candidate item. An item is kept when some hidden level-0 row's ParentId
						// contains its Id.
						IEnumerable<FilterObj<string>> rowIdCollection = _resourceCollectionCache.Where(a => a.IsItem == true && a.Level == 0 && a.IsHidden == true).Select(a => new FilterObj<string>(a.ParentId));//Return List of Parents of Hidden Items
						items = items.SelectMany(item => rowIdCollection,
							(item, filterRow) => new { item = item, filterRow = filterRow })
							.Where(a => a.filterRow != null && a.filterRow.ParentId != null && a.filterRow.ParentId.Contains(a.item.Id)) //select Only Items Whose Parents are in List of Parent of Hidden Items
							.Select(a => a.item)
							.Distinct();
					}
					//Return Only Selected Items
					else if (DisplayOnlySelectedItems)
					{
						List<FilterObj<string>> rowIdCollection = _resourceCollectionCache.Where(a => a.IsItem == true && a.Level == 0 && a.IsHidden == false && a.IsSelected == true).Select(a => new FilterObj<string>(a.ParentId)).ToList();//Return List of Parent of Selected Items
						items = items.SelectMany(item => rowIdCollection,
							(item, filterRow) => new { item = item, filterRow = filterRow })
							.Where(a => a.filterRow != null && a.filterRow.ParentId != null && a.filterRow.ParentId.Contains(a.item.Id)) //select Only Items Whose Parents are in List of Parent of Selected Items
						.Select(a => a.item)
						.Distinct();
					}
					else if (DisplayOnlyIncompleteItems)
					{
						// Keeps the parents of visible level-0 rows whose IsValid is false.
						List<FilterObj<string>> rowIdCollection = _resourceCollectionCache.Where(a => a.IsItem == true && a.Level == 0 && a.IsHidden == false && a.IsValid == false).Select(a => new FilterObj<string>(a.ParentId)).ToList();
						items = items.SelectMany(item => rowIdCollection,
							(item, filterRow) => new { item = item, filterRow = filterRow })
							.Where(a => a.filterRow != null && a.filterRow.ParentId != null && a.filterRow.ParentId.Contains(a.item.Id))
							.Select(a => a.item)
							.Distinct();
					}


					if (ViewCore.SearchModeActive)
					{
						// Narrows whatever the filter above left. A level-0 row counts when its
						// hidden state matches ShowHidden and its FullDescription contains the
						// search string, ignoring case, so "beam" matches "Main BEAM 2".
						List<FilterObj<string>> rowIdCollection = _resourceCollectionCache.Where(a => a.IsItem == true && a.Level == 0 && ((ShowHidden == true && a.IsHidden == true) || (ShowHidden == false && a.IsHidden == false)) && a.FullDescription.IndexOf(SearchViewModel.SearchString, StringComparison.OrdinalIgnoreCase) >= 0).Select(a => new FilterObj<string>(a.ParentId)).ToList();
						items = items.SelectMany(item => rowIdCollection,
							(item, filterRow) => new { item = item, filterRow = filterRow })
							.Where(a => a.filterRow != null && a.filterRow.ParentId != null && a.filterRow.ParentId.Contains(a.item.Id))
							.Select(a => a.item)
							.Distinct();
					}

					// Only Tsx sources are sorted by Id; others keep the cache order.
					if (DatabaseSource == DatabaseSource.Tsx)
					{
						ResourceTreeItemCollection = new ObservableCollection<DimensionTraceInfo>(items.OrderBy(a => a.Id));
					}
					else
					{
						ResourceTreeItemCollection = new ObservableCollection<DimensionTraceInfo>(items);
					}
				}
				finally
				{
					// Runs even when building the list throws, so the view is not left busy.
					ViewCore.DisableLoadingSelectedResourceItems = false;
					IsBusy = false;
				}
			}
		}		
	}
}
