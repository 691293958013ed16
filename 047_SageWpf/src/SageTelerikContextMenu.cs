/*
 * Context menu for Telerik tree views, grid views and list boxes. It builds its entries at open
 * time from descriptions returned by the SageMenuItems callback. OnOpened works out which item was
 * clicked, or the whole selection when multi-select menus are enabled. It passes that target to
 * the callback and to every entry's visibility, disabled and checked predicates, and uses it as
 * each command's parameter. The menu closes itself whenever there is no clicked item, no callback
 * or no resulting entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Primitives;

namespace Sage.Wpf
{
    public class SageTelerikContextMenu : RadContextMenu
    {
        #region Properties

        /// <summary>
        /// Called with the context target on every open; a null callback or a null result keeps the
        /// menu closed.
        /// </summary>
        public static readonly DependencyProperty SageMenuItemsProperty = DependencyProperty.Register("SageMenuItems", typeof(SageTelerikContextMenuCallback), typeof(SageTelerikContextMenu), new PropertyMetadata(null));

        public SageTelerikContextMenuCallback SageMenuItems
        {
            get { return (SageTelerikContextMenuCallback)GetValue(SageMenuItemsProperty); }
            set { SetValue(SageMenuItemsProperty, value); }
        }

        /// <summary>
        /// False by default, so menus act on the single clicked item unless this is set.
        /// </summary>
        public static readonly DependencyProperty SupportMultipleSelectMenusProperty = DependencyProperty.Register("SupportMultipleSelectMenus", typeof(bool), typeof(SageTelerikContextMenu), new PropertyMetadata(false));

        public bool SupportMultipleSelectMenus
        {
            get { return (bool)GetValue(SupportMultipleSelectMenusProperty); }
            set { SetValue(SupportMultipleSelectMenusProperty, value); }
        }

        #endregion

        #region Constructor

        public SageTelerikContextMenu() :
            base()
        {
            MinWidth = 150;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The event is marked handled first, then the clicked tree item, grid row and list box
        /// item are checked in that order, and the first match wins.
        /// </summary>
        protected override void OnOpened(RadRoutedEventArgs e)
        {
            if (e != null)
            {
                e.Handled = true;
            }

            object selecteditem = null;

            var treeViewItem = this.GetClickedElement<RadTreeViewItem>();
            var gridViewItem = this.GetClickedElement<GridViewRow>();
            var listBoxItem = this.GetClickedElement<RadListBoxItem>();

            if (treeViewItem != null)
            {
                if (SupportMultipleSelectMenus &&
                    treeViewItem.ParentTreeView != null &&
                    treeViewItem.ParentTreeView.SelectionMode != SelectionMode.Single &&
                    treeViewItem.ParentTreeView.SelectedItems != null)
                {
                    // Right-clicking an item outside the selection clears the selection, so the
                    // menu then applies only to that item.
                    if (treeViewItem.IsSelected == false)
                    {
                        // Deselect everything.
                        treeViewItem.ParentTreeView.SelectedItems.Clear();
                    }
                    else if (treeViewItem.ParentTreeView.SelectedItems.Count > 1)
                    {
                        // The selected items are copied into a new collection, so the target stays
                        // fixed even if the selection changes later.
                        var list = new Collection<object>();
                        foreach (object item in treeViewItem.ParentTreeView.SelectedItems)
                        {
                            list.Add(item);
                        }
                        selecteditem = list;
                    }
                }

                // This covers a disabled multi-select mode, single selection mode, or exactly one
                // selected item.
                if (selecteditem == null)
                {
                    selecteditem = treeViewItem.Item;
                }
            }
            else if (gridViewItem != null)
            {
                // Grid rows always use the single clicked row, regardless of
                // SupportMultipleSelectMenus.
                selecteditem = gridViewItem.Item;                
            }
            else if (listBoxItem != null)
            {
                if (SupportMultipleSelectMenus &&
                    listBoxItem.ParentSelector != null &&
                    listBoxItem.ParentSelector.SelectionMode != SelectionMode.Single &&
                    listBoxItem.ParentSelector.SelectedItems != null)
                {
                    if (listBoxItem.IsSelected == false)
                    {
                        // Deselect everything.
                        listBoxItem.ParentSelector.SelectedItems.Clear();
                    }
                    else if (listBoxItem.ParentSelector.SelectedItems.Count > 1)
                    {
                        var list = new Collection<object>();
                        foreach (object item in listBoxItem.ParentSelector.SelectedItems)
                        {
                            list.Add(item);
                        }
                        selecteditem = list;
                    }
                }

                if (selecteditem == null)
                {
                    // List box items use DataContext as the target, not an Item property.
                    selecteditem = listBoxItem.DataContext;
                }
            }
            else
            {
                // A click that lands on none of the three item types closes the menu without
                // calling the callback.
                this.IsOpen = false;
                return;
            }

            if (SageMenuItems == null)
            {
                this.IsOpen = false;
                return;
            }

            SetContextMenu(SageMenuItems(selecteditem), selecteditem);
        }

        #endregion

        #region Private Methods

        private void SetContextMenu(IEnumerable<SageMenuItem> menuitems, object selecteditem)
        {
            // Entries from the previous open are discarded before the new ones are added.
            Items.Clear();
            if (menuitems == null)
            {
                this.IsOpen = false;
                return;
            }

            var menulist = CreateMenuItems(menuitems, selecteditem);
            foreach (var i in menulist)
            {
                Items.Add(i);
            }

            // This happens when every description was null or hidden by its VisibilityOverride.
            if (Items.Count == 0)
            {
                this.IsOpen = false;
                return;
            }

            // Keyboard focus is set through the dispatcher at Render priority instead of
            // immediately, so the menu can take keyboard input once shown.
            Dispatcher.BeginInvoke((Action)(() => Keyboard.Focus(this)), DispatcherPriority.Render);
        }

        /// <summary>
        /// Null descriptions are skipped, and any description whose VisibilityOverride returns
        /// false is skipped too. Separators become separator items, and all other descriptions
        /// become menu items with a header, icon, tooltip, bold or checked state and a command
        /// whose parameter is the target.
        /// </summary>
        private IEnumerable<RadMenuItem> CreateMenuItems(IEnumerable<SageMenuItem> menuitems, object selecteditem)
        {
            if (menuitems == null)
            {
                return null;
            }

            var result = new List<RadMenuItem>();

            foreach (var menu in menuitems)
            {
                if (menu == null)
                {
                    continue;
                }
                if (menu.VisibilityOverride != null && menu.VisibilityOverride(selecteditem) == false)
                {
                    continue;
                }

                // AlwaysDisabled wins over the predicate; IsDisabledOverride is only called when
                // AlwaysDisabled is false.
                bool disableItem = (menu.AlwaysDisabled ||
                    ((menu.IsDisabledOverride != null) && menu.IsDisabledOverride(selecteditem)));

                if (menu.IsSeparator)
                {
                    result.Add(new RadMenuSeparatorItem());
                }
                else
                {
                    var item = new RadMenuItem
                    {
                        Icon = (menu.Icon != null) ? new Image {Source = menu.Icon } : null,
                        Command = menu.MenuCommand,
                        CommandParameter = selecteditem,
                        Header = menu.MenuText,
                        IsSeparator = menu.IsSeparator,
                        ToolTip = String.IsNullOrEmpty(menu.ToolTip) ? null : menu.ToolTip
                    };

                    if (menu.BoldText)
                    {
                        item.FontWeight = FontWeights.Bold;
                    }
                    if (menu.IsChecked != null && menu.IsChecked(selecteditem))
                    {
                        item.IsChecked = true;
                    }
                    // A disabled item also drops its command and parameter, so it carries nothing
                    // to execute.
                    if (disableItem)
                    {
                        item.IsEnabled = false;
                        item.Command = null;
                        item.CommandParameter = null;
                    }

                    // Submenu entries are built by the same rules with the same target.
                    foreach (var subitem in CreateMenuItems(menu.Submenu, selecteditem))
                    {
                        item.Items.Add(subitem);
                    }

                    result.Add(item);
                }
            }

            return result;
        }

        #endregion
    }
}
