using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace renlaVio.Bridge.DimensionTraceUtility.Model
{
    /// <summary>
    /// Sorts in place with Move, so bound views get move notices and the same item instances stay
    /// in the list.
    /// </summary>
    public class SortableObservableCollection<T> : ObservableCollection<T>
       {
        public SortableObservableCollection(List<T> list) : base(list){}
 
        public SortableObservableCollection(IEnumerable<T> collection) : base(collection){}
         
 
        /// <summary>
        /// This method sorts the collection. It's like LINQ order by, 
        /// objects are sorted internally
        /// </summary>
        /// <typeparam name="TKey">Type of propert to sort by</typeparam>
        /// <param name="keySelector">Property to sort by</param>
        /// <param name="direction">Sort direction (default is ascending)</param>
        public void Sort<TKey>(Func<T, TKey> keySelector, ListSortDirection direction)
        {
            // Any direction other than these two leaves the collection unchanged.
            switch(direction)
            {
                case ListSortDirection.Ascending:
                        {
                            // OrderBy is stable, so items with equal keys keep their relative
                            // order.
                            ApplySort(Items.OrderBy(keySelector));
                        }
                        break;
                case ListSortDirection.Descending:
                        {
                            ApplySort(Items.OrderByDescending(keySelector));
                        }
                        break;
            }
        }
     
        /// <summary>
        /// This method sorts the collection. It's like LINQ order by, 
        /// objects are sorted internally
        /// </summary> 
        /// <typeparam name="TKey">Type of property to sort by</typeparam>
        /// <param name="keySelector">property to sort by</param>
        /// <param name="comparer">Comparer object</param>
        public void Sort<TKey>(Func<T, TKey> keySelector, IComparer<TKey> comparer)
        {
            ApplySort(this.Items.OrderBy(keySelector, comparer));
        }
     
        /// <summary>
        /// Apply the given sort
        /// </summary>
        /// <param name="sortedItems">Ordered items</param>
        private void ApplySort(IEnumerable<T> sortedItems)
        {
            // The sorted list is built first because OrderBy is deferred and would otherwise
            // re-read Items while they are being moved.
            var sortedItemsList = sortedItems.ToList();
     
            foreach (var item in sortedItemsList)
            {
                // Items are placed in sorted order. For example, [C,A,B] becomes [A,C,B] after A
                // moves from 1 to 0, then [A,B,C] after B moves from 2 to 1.
                Move(IndexOf(item), sortedItemsList.IndexOf(item));
            }
        }
    }
}
