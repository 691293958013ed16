/*
 * Runs a modal dialog where the user picks and orders the items of the quick access toolbar. The
 * left list shows every available item and the right list holds the chosen ones. Each chosen item
 * carries an Order from 0 to count minus 1 with no gaps. The load, add, remove and reset handlers
 * keep that numbering, and the move handlers depend on it. On OK the chosen items and their Order
 * values are written to the user settings and saved; Cancel closes without writing.
 */
namespace renlaVio.Bridge.Presentation.Views
{
    using DevExpress.Xpf.Core;
    using Infrastructure.Settings;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Waf.Applications;
    using System.Windows;
    using Core.Services;
    using UILib;

    /// <summary>
    /// Interaction logic for ManageQuickAccessToolbar.xaml
    /// </summary>
    public partial class ManageQuickAccessToolBar : DXWindow, IModalView
    {
        #region Private Members
        /// <summary>
        /// Every available item, built on load; items added to the right list are these same
        /// objects, so setting Order on one changes the object in both lists.
        /// </summary>
        ObservableCollection<BarItemInfo> _sourceCollection;
        /// <summary>
        /// Working list behind the right list box; the list box is always given a fresh sorted
        /// copy, so changing this collection does not refresh the screen by itself.
        /// </summary>
        ObservableCollection<BarItemInfo> _destCollection;
        private readonly IBridgeSettings _bridgeSettings;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ManageQuickAccessToolBar class.
        /// </summary>
        public ManageQuickAccessToolBar()
        {
            InitializeComponent();
            Owner = System.Windows.Application.Current.MainWindow;
            _destCollection = new ObservableCollection<BarItemInfo>();
            // Settings come from the shared service locator, and OK saves through this instance.
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
        }
        #endregion

        #region Public Methods
        public void ShowDialogEx()
        {
            ShowDialog();
        }
        #endregion

        #region Event Handlers
        private void btnMoveUp_Click(object sender, RoutedEventArgs e)
        {
            if (listBoxEdit2.SelectedItem != null)
            {
                BarItemInfo barItemInfo = listBoxEdit2.SelectedItem as BarItemInfo;

                // Order 0 is the top, so it cannot move up.
                if (barItemInfo.Order == 0) //Is first item
                    return;

                // Swaps with the item one place above: for a selected Order of 2, the item at 1
                // gets 2 and the selected item gets 1; First throws if the numbering has a gap.
                var otherBarItemInfo = _destCollection.First(a => a.Order == barItemInfo.Order - 1);
                var currentBarItemInfo = _destCollection.First(a => a.Order == barItemInfo.Order);
                otherBarItemInfo.Order = barItemInfo.Order;
                currentBarItemInfo.Order -= 1;
                // Only the displayed copy is sorted; _destCollection keeps its old sequence, and
                // the Order values alone carry the new arrangement.
                listBoxEdit2.ItemsSource = new ObservableCollection<BarItemInfo>(_destCollection.OrderBy(a => a.Order).ToList());
            }
        }

        private void btnMoveDown_Click(object sender, RoutedEventArgs e)
        {
            if (listBoxEdit2.SelectedItem != null)
            {
                BarItemInfo barItemInfo = listBoxEdit2.SelectedItem as BarItemInfo;

                // With gapless numbering the last item has Order Count - 1, e.g. 4 for five items.
                if (barItemInfo.Order == _destCollection.Count - 1) //Is last item
                    return;

                var otherBarItemInfo = _destCollection.First(a => a.Order == barItemInfo.Order + 1);
                var currentBarItemInfo = _destCollection.First(a => a.Order == barItemInfo.Order);
                otherBarItemInfo.Order -= 1;
                currentBarItemInfo.Order += 1;
                listBoxEdit2.ItemsSource = new ObservableCollection<BarItemInfo>(_destCollection.OrderBy(a => a.Order).ToList());
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            _bridgeSettings.User.QuickAccessToolBarItemCollection.Clear();
            // The saved list's sequence may differ from the display, but each item keeps its
            // Order, which loading sorts by.
            _bridgeSettings.User.QuickAccessToolBarItemCollection = _destCollection.ToList<BarItemInfo>();
            _bridgeSettings.Save();

            DialogResult = true;
            Close();
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (listBoxEdit1.SelectedItem != null)
            {
                var sourceSelectedItem = (listBoxEdit1.SelectedItem as BarItemInfo);
                // Items are matched by Id, so an item already in the right list is not added
                // twice.
                if (sourceSelectedItem != null && !_destCollection.Any(a => a.Id == sourceSelectedItem.Id))
                {
                    _destCollection = new ObservableCollection<BarItemInfo>(_destCollection.OrderBy(a => a.Order).ToList());

                    // With gapless numbering Count is one past the highest Order: three items
                    // numbered 0 to 2 put the new item at 3.
                    int maxOrder = _destCollection.Count;
                    sourceSelectedItem.Order = maxOrder;
                    _destCollection.Add(sourceSelectedItem);
                    listBoxEdit2.ItemsSource = new ObservableCollection<BarItemInfo>(_destCollection.ToList());
                }
            }
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            if (listBoxEdit2.SelectedItem != null)
            {
                _destCollection = new ObservableCollection<BarItemInfo>(_destCollection.OrderBy(a => a.Order).ToList());

                var destSelectedItem = (listBoxEdit2.SelectedItem as BarItemInfo);
                if (destSelectedItem != null && _destCollection.Any(a => a.Id == destSelectedItem.Id))
                {
                    _destCollection.Remove(destSelectedItem);
                }

                // Renumbers from 0 after removal so no gap is left: orders 0, 1, 3 become 0, 1, 2.
                int order = 0;
                foreach (BarItemInfo barItemInfo in _destCollection)
                {
                    barItemInfo.Order = order;
                    ++order;
                }

                listBoxEdit2.ItemsSource = new ObservableCollection<BarItemInfo>(_destCollection.OrderBy(a => a.Order));
            }
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            if (_destCollection != null)
            {
                _destCollection.Clear();
            }

            // Builds the list again from the defaults and numbers them in their given sequence.
            _destCollection = new ObservableCollection<BarItemInfo>(QuickAccessToolbarItemCollection.DefaultItems);
            int order = 0;
            foreach (BarItemInfo barItemInfo in _destCollection)
            {
                barItemInfo.Order = order;
                ++order;
            }
            listBoxEdit2.ItemsSource = new ObservableCollection<BarItemInfo>(_destCollection.OrderBy(a => a.Order));
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            _sourceCollection = new ObservableCollection<BarItemInfo>(QuickAccessToolbarItemCollection.Items);
            listBoxEdit1.ItemsSource = _sourceCollection;
            // First throws if there are no available items, so Items must not be empty.
            listBoxEdit1.SelectedItem = _sourceCollection.First();

            List<BarItemInfo> barItemInfoCollection = _bridgeSettings.User.QuickAccessToolBarItemCollection;
            if (barItemInfoCollection != null && barItemInfoCollection.Any())
            {
                foreach (BarItemInfo item in _sourceCollection)
                {
                    // Only available items whose Id appears in the saved settings are restored;
                    // saved Ids with no matching item are dropped.
                    if (barItemInfoCollection.Any(a => a.Id == item.Id))
                    {
                        // The saved Order is taken as stored; gaps are closed after loading.
                        item.Order = barItemInfoCollection.First(a => a.Id == item.Id).Order;
                        _destCollection.Add(item);
                    }
                }
            }

            if (_destCollection != null)
            {
                // If any Id appears more than once, the whole restored list is emptied rather than
                // trimmed.
                var uniqueTaskCount = _destCollection.Select(a => a.Id).Distinct().Count();
                if (_destCollection.Count != uniqueTaskCount)
                {
                    _destCollection.Clear();
                }
            }

            // Sorts by the saved Order and then renumbers from 0, so saved orders 0, 2, 5 become
            // 0, 1, 2.
            _destCollection = new ObservableCollection<BarItemInfo>(_destCollection.OrderBy(a => a.Order).ToList());
            int order = 0;
            foreach (BarItemInfo barItemInfo in _destCollection)
            {
                barItemInfo.Order = order;
                ++order;
            }

            listBoxEdit2.ItemsSource = new ObservableCollection<BarItemInfo>(_destCollection.OrderBy(a => a.Order));
        }
        #endregion
    }
}
