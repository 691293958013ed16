using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    /// <summary>
    /// SortableObservableCollection.
    /// </summary>
    /// <typeparam name="T">T.</typeparam>
    public class SortableObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SortableObservableCollection{T}"/> class.
        /// </summary>
        /// <param name="list">List.</param>
        public SortableObservableCollection(List<T> list) : base(list)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SortableObservableCollection{T}"/> class.
        /// </summary>
        /// <param name="collection">Collection.</param>
        public SortableObservableCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        /// <summary>
        /// Sorts the specified direction.
        /// </summary>
        /// <typeparam name="TKey">TKey.</typeparam>
        /// <param name="keySelector">Key selector.</param>
        /// <param name="direction">Direction.</param>
        public void Sort<TKey>(Func<T, TKey> keySelector, ListSortDirection direction)
        {
            // ListSortDirection has only these two values. Any other cast value leaves the order
            // unchanged.
            switch (direction)
            {
                case ListSortDirection.Ascending:
                    {
                        // OrderBy is stable, so items with equal keys keep their current relative
                        // order.
                        ApplySort(Items.OrderBy(keySelector));
                        break;
                    }
                case ListSortDirection.Descending:
                    {
                        ApplySort(Items.OrderByDescending(keySelector));
                        break;
                    }
            }
        }

        /// <summary>
        /// Sorts the specified comparer.
        /// </summary>
        /// <typeparam name="TKey">TKey.</typeparam>
        /// <param name="keySelector">Key selector.</param>
        /// <param name="comparer">Comparer.</param>
        public void Sort<TKey>(Func<T, TKey> keySelector, IComparer<TKey> comparer)
        {
            ApplySort(Items.OrderBy(keySelector, comparer));
        }

        /// <summary>
        /// Applies the sort.
        /// </summary>
        /// <param name="sortedItems">Sorted items.</param>
        private void ApplySort(IEnumerable<T> sortedItems)
        {
            // The sort result is taken as a snapshot first, so the moves below do not disturb the
            // target order.
            var sortedItemsList = sortedItems.ToList();

            // Items are placed in sorted order, so each move leaves the front of the list settled.
            // For example, [C, A, B] becomes [A, C, B] after moving A from 1 to 0, then [A, B, C]
            // after moving B from 2 to 1.
            for (var i = 0; i < sortedItemsList.Count; i++)
            {
                var oldIndex = i;
                while (!EqualityComparer<T>.Default.Equals(Items[oldIndex], sortedItemsList[i]))
                {
                    oldIndex++;
                }

                Move(oldIndex, i);
            }
        }
    }
}
