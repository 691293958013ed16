using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// Strongly typed collection of SpreadsheetSequenceGroupingElement objects.
    /// </summary>
    public sealed class SpreadsheetSequenceGroupingElementCollection : ObservableCollection<SpreadsheetSequenceGroupingElement>, IList, ICollection, IEnumerable, ICollection<SpreadsheetSequenceGroupingElement>, IEnumerable<SpreadsheetSequenceGroupingElement>
    {
        /// <summary>
        /// Gets Or Sets The Number Of Elements The Readonly collection Can Contain Without Resizing.
        /// </summary>
        public int Capacity
        {
            // Only the backing list's capacity changes, so no change notification is raised.
            // Setting it below Count throws, as List<T> does.
            get { return ItemsList.Capacity; }
            set { ItemsList.Capacity = value; }
        }

        /// <inheritdoc cref="IList.IsReadOnly"/>
        bool IList.IsReadOnly { get { return IsReadOnlyInternal; } }

        /// <inheritdoc cref="ICollection{T}.IsReadOnly"/>
        bool ICollection<SpreadsheetSequenceGroupingElement>.IsReadOnly { get { return IsReadOnlyInternal; } }

        internal bool IsReadOnlyInternal { get; set; }

        /// <summary>
        /// The cast holds because the collection is built on its default List&lt;T&gt; store.
        /// Passing a different backing list to a base constructor would make this throw.
        /// </summary>
        internal List<SpreadsheetSequenceGroupingElement> ItemsList { get { return (List<SpreadsheetSequenceGroupingElement>)Items; } }

        /// <inheritdoc cref="List{T}.TrimExcess"/>
        public void TrimExcess()
        {
            ItemsList.TrimExcess();
        }

        /// <inheritdoc cref="List{T}.AddRange"/>
        public void AddRange(IEnumerable<SpreadsheetSequenceGroupingElement> items)
        {
            if (items == null) // Nothing To Add
                return;

            // Adding the collection to itself is done from a copy taken first, so the enumeration
            // is not invalidated. For example, three items become six.
            if (items == this)
                items = new List<SpreadsheetSequenceGroupingElement>(items); // In case they've passed our list of items - we'd be trying to enumerate it and insert at the same time - cycles not currently supported.

            // Each item goes through Add, so every element raises its own Add notification and the
            // read-only check in turn.
            foreach (SpreadsheetSequenceGroupingElement item in items)
            {
                if (item != null) // Null Values Not Allowed
                    Add(item);
            }
        }

        /// <summary>
        /// Removes All Spreadsheet Sequence Grouping Elements From This List That Exist In The Passed In List.
        /// </summary>
        public void RemoveAll(IEnumerable<SpreadsheetSequenceGroupingElement> items)
        {
            if (items == null) // Nothing To Remove
                return;

            // When the collection is passed to itself, Clear runs instead, raising one Reset
            // notification rather than one per item.
            if (this == items) // Proper Crazy Talk To Remove Everything
            {
                Clear();
            }
            else
            {
                // Each entry removes only the first equal element it finds. An element listed
                // twice in items removes two matches, and entries not found are skipped.
                foreach (SpreadsheetSequenceGroupingElement item in items)
                {
                    int index = IndexOf(item);
                    if (index != -1)
                        RemoveAt(index);
                }
            }
        }

        /// <inheritdoc cref="List{T}.FindIndex(System.Predicate{T})"/>
        public int FindIndex(System.Predicate<SpreadsheetSequenceGroupingElement> match)
        {
            // The search runs straight over the backing list and raises no notifications. A bad
            // startIndex or count throws as List<T> does.
            return ItemsList.FindIndex(match);
        }

        /// <inheritdoc cref="List{T}.FindIndex(int, System.Predicate{T})"/>
        public int FindIndex(int startIndex, System.Predicate<SpreadsheetSequenceGroupingElement> match)
        {
            return ItemsList.FindIndex(startIndex, match);
        }

        /// <inheritdoc cref="List{T}.FindIndex(int, int, System.Predicate{T})"/>
        public int FindIndex(int startIndex, int count, System.Predicate<SpreadsheetSequenceGroupingElement> match)
        {
            return ItemsList.FindIndex(startIndex, count, match);
        }

        /// <inheritdoc cref="List{T}.FindLastIndex(System.Predicate{T})"/>
        public int FindLastIndex(System.Predicate<SpreadsheetSequenceGroupingElement> match)
        {
            return ItemsList.FindLastIndex(match);
        }

        /// <inheritdoc cref="List{T}.FindLastIndex(int, System.Predicate{T})"/>
        public int FindLastIndex(int startIndex, System.Predicate<SpreadsheetSequenceGroupingElement> match)
        {
            return ItemsList.FindLastIndex(startIndex, match);
        }

        /// <inheritdoc cref="List{T}.FindLastIndex(int, int, System.Predicate{T})"/>
        public int FindLastIndex(int startIndex, int count, System.Predicate<SpreadsheetSequenceGroupingElement> match)
        {
            return ItemsList.FindLastIndex(startIndex, count, match);
        }

        /// <inheritdoc cref="Collection{T}.ClearItems"/>
        internal void ClearIgnoreReadOnly()
        {
            // The flag is saved and restored in finally, so a failing Clear leaves read-only
            // exactly as it was.
            var readOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;
            try
            {
                Clear();
            }
            finally
            {
                IsReadOnlyInternal = readOnly;
            }
        }

        /// <inheritdoc cref="Collection{T}.this"/>  
        internal void ReplaceAtIgnoreReadOnly(int index, SpreadsheetSequenceGroupingElement item)
        {
            // Here the read-only check is suspended only for the duration of the set.
            var readOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;
            try
            {
                this[index] = item;
            }
            finally
            {
                IsReadOnlyInternal = readOnly;
            }
        }

        /// <inheritdoc cref="Collection{T}.Add"/>
        internal void AddIgnoreReadOnly(SpreadsheetSequenceGroupingElement item)
        {
            // If Add throws, the previous read-only state still comes back.
            var readOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;
            try
            {
                Add(item);
            }
            finally
            {
                IsReadOnlyInternal = readOnly;
            }
        }

        /// <inheritdoc cref="List{T}.AddRange"/>
        internal void AddRangeIgnoreReadOnly(IEnumerable<SpreadsheetSequenceGroupingElement> items)
        {
            // AddRange handles null and self input, so the same rules apply while read-only is
            // lifted.
            var readOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;
            try
            {
                AddRange(items);
            }
            finally
            {
                IsReadOnlyInternal = readOnly;
            }
        }

        /// <inheritdoc cref="Collection{T}.RemoveItem"/>
        internal void RemoveAtIgnoreReadOnly(int index)
        {
            // An out-of-range index throws after the flag is restored, and the collection is left
            // unchanged.
            var readOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;
            try
            {
                RemoveAt(index);
            }
            finally
            {
                IsReadOnlyInternal = readOnly;
            }
        }

        /// <inheritdoc cref="Collection{T}.InsertItem"/>
        protected override void InsertItem(int index, SpreadsheetSequenceGroupingElement item)
        {
            if (IsReadOnlyInternal)
                throw CreateAttemptModifyCollectionException();
            base.InsertItem(index, item);
        }

        /// <inheritdoc cref="Collection{T}.SetItem"/>
        protected override void SetItem(int index, SpreadsheetSequenceGroupingElement item)
        {
            if (IsReadOnlyInternal)
                throw CreateAttemptModifyCollectionException();
            base.SetItem(index, item);
        }

        /// <inheritdoc cref="Collection{T}.RemoveItem"/>
        protected override void RemoveItem(int index)
        {
            if (IsReadOnlyInternal)
                throw CreateAttemptModifyCollectionException();
            base.RemoveItem(index);
        }

        /// <inheritdoc cref="Collection{T}.ClearItems"/>
        protected override void ClearItems()
        {
            if (IsReadOnlyInternal)
                throw CreateAttemptModifyCollectionException();
            base.ClearItems();
        }

        /// <inheritdoc cref="ObservableCollection{T}.MoveItem"/>
        protected override void MoveItem(int oldIndex, int newIndex)
        {
            if (IsReadOnlyInternal)
                throw CreateAttemptModifyCollectionException();
            base.MoveItem(oldIndex, newIndex);
        }

        /// <inheritdoc cref="ObservableCollection{T}.OnCollectionChanged"/>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Every base change path (insert, set, remove, move, clear) checks read-only before
            // the backing list is altered; this check remains as a final guard on the notification.
            if (IsReadOnlyInternal)
                throw CreateAttemptModifyCollectionException();
            base.OnCollectionChanged(e);
        }

        private static Exception CreateAttemptModifyCollectionException()
        {
            return new NotSupportedException(Strings.AttemptModifyReadonlyCollectionExceptionMsg);
        }
    }
}
