/*
 * Sorts a ListView bound to a collection by the GridView column whose header was clicked. A new
 * header sorts ascending, and clicking the same header again flips the direction. The sorter keeps
 * the last header and direction between calls and swaps arrow header templates taken from the
 * ListView's resources. SortListView is meant to receive the routed args of a header click, and
 * only clicks on real column headers are acted on.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Sage.Wpf
{
    public class ListViewSorter
    {
        #region private members
        /// <summary>
        /// The ListView whose default collection view is sorted and whose Resources supply the
        /// arrow templates; set once in the constructor and never null.
        /// </summary>
        private readonly ListView mlistView;
        /// <summary>
        /// Header sorted last; null until the first sort. It is used to toggle the direction and to
        /// clear the old arrow.
        /// </summary>
        private GridViewColumnHeader lastHeaderClicked;
        private ListSortDirection lastDirection;
        #endregion private members

        /// <summary>
        /// Creates a new sorter for the specified <see cref="ListView"/>.
        /// </summary>
        /// <param name="lv">The <see cref="ListView"/> to make sortable.</param>
        public ListViewSorter(ListView lv)
        {
            if (lv == null)
                throw new ArgumentNullException("lv");

            mlistView = lv;
        }

        /// <summary>
        /// Sort the current <see cref="ListView"/>.
        /// </summary>
        /// <param name="e">Routed event data.</param>
        public void SortListView(RoutedEventArgs e)
        {
            if (e != null)
            {
                GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
                if (headerClicked != null)
                {
                    if (headerClicked.Role != GridViewColumnHeaderRole.Padding)
                    {
                        ListSortDirection direction;
                        // On the first click lastHeaderClicked is null, so any header starts
                        // ascending. A repeat click on the same header reverses lastDirection.
                        if (headerClicked != lastHeaderClicked)
                        {
                            direction = ListSortDirection.Ascending;
                        }
                        else
                        {
                            if (lastDirection == ListSortDirection.Ascending)
                                direction = ListSortDirection.Descending;
                            else
                                direction = ListSortDirection.Ascending;
                        }

                        // The header text is used as the property path to sort by. A header that
                        // is not a string gives a null sort property.
                        string header = headerClicked.Column.Header as string;
                        DoSort(header, direction);

                        // Templates are looked up by key in the ListView's own resources. A
                        // missing key makes the as-cast return null, which leaves the header with
                        // no template.
                        if (direction == ListSortDirection.Ascending)
                            headerClicked.Column.HeaderTemplate = mlistView.Resources["HeaderTemplateArrowUp"] as DataTemplate;
                        else
                            headerClicked.Column.HeaderTemplate = mlistView.Resources["HeaderTemplateArrowDown"] as DataTemplate;

                        // Remove arrow from previously sorted header
                        if (lastHeaderClicked != null && lastHeaderClicked != headerClicked)
                            lastHeaderClicked.Column.HeaderTemplate = null;
                        // Saved only after a successful sort, so the next click on this header
                        // toggles from this direction.
                        lastHeaderClicked = headerClicked;
                        lastDirection = direction;
                    }
                }
            }
        }
        #region private methods
        private void DoSort(string sortBy, ListSortDirection direction)
        {
            // The default view is shared by every control bound to the same ItemsSource, so they
            // are all re-sorted too. Clearing first keeps the sort to one column, and Refresh
            // reapplies it at once.
            ICollectionView dataView = CollectionViewSource.GetDefaultView(mlistView.ItemsSource);
            dataView.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(sortBy, direction);
            dataView.SortDescriptions.Add(sd);
            dataView.Refresh();
        }
        #endregion private methods
    }
}
