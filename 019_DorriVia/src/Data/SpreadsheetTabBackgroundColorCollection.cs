using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using DorriVia.Resources;

namespace DorriVia.Data
{

    /// <summary>
    /// Represents a collection of <see cref="SpreadsheetTabBackgroundColor"/> objects.
    /// </summary>
    /// <remarks>
    /// All members of this collection must be unique (<see cref="Object.Equals(Object)"/> and <see cref="GetHashCode"/> must be unique).
    /// </remarks>
    public sealed class SpreadsheetTabBackgroundColorCollection : ObservableCollection<SpreadsheetTabBackgroundColor>, IList, ICollection<SpreadsheetTabBackgroundColor>
    {

        /// <summary>
        /// Gets or sets the total number of [SpreadsheetTabBackgroundColor]s the collection can hold without resizing.
        /// </summary>
        /// <returns>The number of [SpreadsheetTabBackgroundColor]s that the collection can contain before resizing is required.</returns>
        public int Capacity
        {
            // The cast in ItemsList only works because ObservableCollection backs its items with a
            // List<T> when it is created without an argument.
            get => ItemsList.Capacity;
            set => ItemsList.Capacity = value;
        }

        /// <summary>
        /// Both explicit IsReadOnly implementations report the internal flag, which the collection
        /// sets for the static All list.
        /// </summary>
        bool IList.IsReadOnly => IsReadOnlyInternal;

        bool ICollection<SpreadsheetTabBackgroundColor>.IsReadOnly => IsReadOnlyInternal;

        internal bool IsReadOnlyInternal { get; set; }

        /// <summary>
        /// Reading or changing the list through this property skips change notification and the
        /// read-only check in OnCollectionChanged.
        /// </summary>
        internal List<SpreadsheetTabBackgroundColor> ItemsList => (List<SpreadsheetTabBackgroundColor>)Items;

        /// <summary>
        /// Sets the capacity of the collection to the actual number of [SpreadsheetTabBackgroundColor]s in the pool, if that number is less than 90 percent of current capacity.
        /// </summary>
        public void TrimExcess()
        {
            // Calls List.TrimExcess directly, so no CollectionChanged event is raised and the
            // read-only flag does not block it.
            ItemsList.TrimExcess();
        }

        /// <summary>
        /// Adds the [SpreadsheetTabBackgroundColor]s of the specified collection to the end of the collection.
        /// </summary>
        /// <param name="items">
        /// The collection whose [SpreadsheetTabBackgroundColor]s should be added to the end of the collection.
        /// If the collection is null, nothing is added; [SpreadsheetTabBackgroundColor]s in it that are null are skipped.
        /// </param>
        public void AddRange(IEnumerable<SpreadsheetTabBackgroundColor>? items)
        {
            // When items is this collection, it is copied into a new list and the loop runs once
            // more, so that adding to the collection does not change the sequence still being
            // enumerated.
            while (true)
            {
                if (items is null)
                {
                    return;
                }

                // The loop stops only when items is null or is a different object from this
                // collection.
                if (!ReferenceEquals(this, items))
                {
                    // Skip allocation when adding self to self...
                    break;
                }

                items = new List<SpreadsheetTabBackgroundColor>(items);
            }

            foreach (SpreadsheetTabBackgroundColor item in items)
            {
                // Null entries are skipped instead of added.
                if (item != null)
                {
                    // Each Add raises its own CollectionChanged event; on a read-only collection
                    // the first Add throws before the item is stored.
                    Add(item);
                }
            }
        }

        /// <summary>
        /// Removes the specified range of [SpreadsheetTabBackgroundColor]s from the collection.
        /// </summary>
        /// <param name="items">The specified range of [SpreadsheetTabBackgroundColor]s to remove.
        /// If the collection is null, nothing is removed.
        /// </param>
        public void RemoveAll(IEnumerable<SpreadsheetTabBackgroundColor>? items)
        {
            if (items is null)
            {
                return;
            }

            // Removing a collection from itself empties it, and calling Clear here avoids
            // enumerating a list while removing from it.
            if (ReferenceEquals(this, items))
            {
                // Avoid allocation when removing self from self...
                Clear();
                return;
            }


            foreach (SpreadsheetTabBackgroundColor item in items)
            {
                // IndexOf uses Equals, which compares RgbColor, so the first item with a matching
                // colour is removed, even a different instance. Only one match is removed for each
                // entry in items.
                int index = IndexOf(item);
                if (index != -1)
                {
                    RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Searches for a [SpreadsheetTabBackgroundColor] that matches the conditions defined by the specified predicate, and
        /// returns the zero-based index of the first occurrence within the entire collection.
        /// </summary>
        /// <param name="match">The <see cref="Predicate{T}"/> delegate that defines the conditions of the element to search for.</param>
        public int FindIndex(Predicate<SpreadsheetTabBackgroundColor> match) =>
            ItemsList.FindIndex(match);

        /// <summary>
        /// Searches for a [SpreadsheetTabBackgroundColor] that matches the conditions defined by the specified predicate, and
        /// returns the zero-based index of the first occurrence within the range of [SpreadsheetTabBackgroundColor]s in the collection that
        /// extends from the specified index to the last element.
        /// </summary>
        /// <param name="startIndex">The zero-based starting index of the search.</param>
        /// <param name="match">The System.Predicate`1 delegate that defines the conditions of the element to search for.</param>
        public int FindIndex(int startIndex, Predicate<SpreadsheetTabBackgroundColor> match) =>
            ItemsList.FindIndex(startIndex, match);

        /// <summary>
        /// Searches for a [SpreadsheetTabBackgroundColor] that matches the conditions defined by the specified predicate, and
        /// returns the zero-based index of the first occurrence within the range of [SpreadsheetTabBackgroundColor]s in the collection that
        /// starts at the specified index and contains the specified number of [SpreadsheetTabBackgroundColor]s.
        /// </summary>
        /// <param name="startIndex">The zero-based starting index of the search.</param>
        /// <param name="count">The number of [SpreadsheetTabBackgroundColor]s in the section to search.</param>
        /// <param name="match">The System.Predicate`1 delegate that defines the conditions of the element to search for.</param>
        public int FindIndex(int startIndex, int count, Predicate<SpreadsheetTabBackgroundColor> match) =>
            ItemsList.FindIndex(startIndex, count, match);

        /// <summary>
        /// Searches for a [SpreadsheetTabBackgroundColor] that matches the conditions defined by the specified predicate,
        /// and returns the zero-based index of the last occurrence within the entire collection.
        /// </summary>
        /// <param name="match">The <see cref="Predicate{T}"/> delegate that defines the conditions of the element to search for.</param>
        public int FindLastIndex(Predicate<SpreadsheetTabBackgroundColor> match) =>
            ItemsList.FindLastIndex(match);

        /// <summary>
        /// Searches for a [SpreadsheetTabBackgroundColor] that matches the conditions defined by the specified predicate,
        /// and returns the zero-based index of the last occurrence within the range of [SpreadsheetTabBackgroundColor]s in the
        /// collection that extends from the first [SpreadsheetTabBackgroundColor] to the specified index.
        /// </summary>
        /// <param name="startIndex">The zero-based starting index of the backward search.</param>
        /// <param name="match">The System.Predicate`1 delegate that defines the conditions of the element to search for.</param>
        public int FindLastIndex(int startIndex, Predicate<SpreadsheetTabBackgroundColor> match) =>
            ItemsList.FindLastIndex(startIndex, match);

        /// <summary>
        /// Searches for a [SpreadsheetTabBackgroundColor] that matches the conditions defined by the specified predicate,
        /// and returns the zero-based index of the last occurrence within the range of [SpreadsheetTabBackgroundColor]s in the
        /// collection that contains the specified number of [SpreadsheetTabBackgroundColor]s and ends at the specified index.
        /// </summary>
        /// <param name="startIndex">The zero-based starting index of the backward search.</param>
        /// <param name="count">The number of [SpreadsheetTabBackgroundColor]s in the section to search.</param>
        /// <param name="match">The System.Predicate`1 delegate that defines the conditions of the element to search for.</param>
        public int FindLastIndex(int startIndex, int count, Predicate<SpreadsheetTabBackgroundColor> match) =>
            ItemsList.FindLastIndex(startIndex, count, match);

        /// <summary>
        /// Each IgnoreReadOnly method turns the flag off for the one change and restores its
        /// previous value in finally, so an exception thrown by the change does not leave the
        /// collection writable.
        /// </summary>
        internal void ClearIgnoreReadOnly()
        {
            bool isReadOnly = IsReadOnlyInternal;

            IsReadOnlyInternal = false;
            try
            {
                Clear();
            }
            finally
            {
                IsReadOnlyInternal = isReadOnly;
            }
        }

        internal void ReplaceAtIgnoreReadOnly(int index, SpreadsheetTabBackgroundColor item)
        {
            bool isReadOnly = IsReadOnlyInternal;

            IsReadOnlyInternal = false;
            try
            {
                // The indexer setter raises a Replace notification, which would throw while the
                // flag is still set.
                this[index] = item;
            }
            finally
            {
                IsReadOnlyInternal = isReadOnly;
            }
        }


        internal void AddIgnoreReadOnly(SpreadsheetTabBackgroundColor item)
        {
            bool isReadOnly = IsReadOnlyInternal;

            IsReadOnlyInternal = false;
            try
            {
                Add(item);
            }
            finally
            {
                IsReadOnlyInternal = isReadOnly;
            }
        }


        internal void AddRangeIgnoreReadOnly(IEnumerable<SpreadsheetTabBackgroundColor>? items)
        {
            bool isReadOnly = IsReadOnlyInternal;

            IsReadOnlyInternal = false;
            try
            {
                AddRange(items);
            }
            finally
            {
                IsReadOnlyInternal = isReadOnly;
            }
        }


        internal void RemoveAtIgnoreReadOnly(int index)
        {
            bool isReadOnly = IsReadOnlyInternal;

            IsReadOnlyInternal = false;
            try
            {
                RemoveAt(index);
            }
            finally
            {
                IsReadOnlyInternal = isReadOnly;
            }
        }

        protected override void InsertItem(int index, SpreadsheetTabBackgroundColor item)
        {
            if (IsReadOnlyInternal)
            {
                throw CreateAttemptModifyCollectionException();
            }

            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, SpreadsheetTabBackgroundColor item)
        {
            if (IsReadOnlyInternal)
            {
                throw CreateAttemptModifyCollectionException();
            }

            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            if (IsReadOnlyInternal)
            {
                throw CreateAttemptModifyCollectionException();
            }

            base.RemoveItem(index);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            if (IsReadOnlyInternal)
            {
                throw CreateAttemptModifyCollectionException();
            }

            base.MoveItem(oldIndex, newIndex);
        }

        protected override void ClearItems()
        {
            if (IsReadOnlyInternal)
            {
                throw CreateAttemptModifyCollectionException();
            }

            base.ClearItems();
        }

        /// <summary>
        /// The item overrides above check the flag before the base class changes the items; this
        /// check guards any other notification raised while the collection is read-only.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (IsReadOnlyInternal)
            {
                throw CreateAttemptModifyCollectionException();
            }

            base.OnCollectionChanged(e);
        }

        private static Exception CreateAttemptModifyCollectionException()
        {
            return new NotSupportedException(Strings.AttemptModifyReadonlyCollectionExceptionMsg);
        }
    }
}
