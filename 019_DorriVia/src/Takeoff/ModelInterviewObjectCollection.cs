/*
 * Observable collection for interview objects that rejects null items and can be locked read-only
 * through an internal flag. The base hooks for insert, set, remove, clear and move each throw
 * NotSupportedException while the lock is set. Internal code changes a locked collection through
 * the IgnoreReadOnly helpers, which lower the flag for a single call and restore it afterwards.
 * The class also offers List-style members that reach the List<T> behind Items, and its range add
 * and remove go through the observable path one item at a time, so each item raises its own
 * notification.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using DorriVia.Resources;

namespace DorriVia.Takeoff
{
    public class ModelInterviewObjectCollection<TObject> : ObservableCollection<TObject>, IList, ICollection<TObject>
    {
        internal ModelInterviewObjectCollection()
        {
        }

        /// <summary>
        /// Setting Capacity below Count throws from List&lt;T&gt;.
        /// </summary>
        public int Capacity
        {
            get { return ItemsList.Capacity; }
            set { ItemsList.Capacity = value; }
        }

        /// <summary>
        /// Both IsReadOnly views report the internal lock instead of the base value.
        /// </summary>
        bool IList.IsReadOnly => IsReadOnlyInternal;

        bool ICollection<TObject>.IsReadOnly => IsReadOnlyInternal;

        internal bool IsReadOnlyInternal { get; set; }

        /// <summary>
        /// The cast holds because the parameterless ObservableCollection constructor stores its
        /// items in a List&lt;T&gt;; the members that read this list directly raise no change
        /// notifications.
        /// </summary>
        internal List<TObject> ItemsList => (List<TObject>)Items;

        public void TrimExcess()
        {
            ItemsList.TrimExcess();
        }

        public void AddRange(IEnumerable<TObject> collection)
        {
            if (collection == null)
                return;

            // Adding the collection to itself copies it first, because enumerating the list while
            // Add grows it would throw; for example, [a, b] becomes [a, b, a, b].
            if (ReferenceEquals(this, collection))
            {
                var array = new List<TObject>(collection);
                AddRange(array);

                return;
            }

            // Do NOT want to call collection.Add directly since that would bypass all of the other properties like CheckReentrancy, etc. 
            foreach (var item in collection)
            {
                // Null items are skipped here, whereas a direct Add of null throws from
                // InsertItem.
                if (item != null)
                    Add(item);
            }
        }

        public void RemoveAll(IEnumerable<TObject> collection)
        {
            if (collection == null)
                return;

            // Removing the collection from itself clears it in one step, which raises a single
            // reset notification.
            if (ReferenceEquals(this, collection))
            {
                Clear();
                return;
            }

            // Do NOT want to call collection.Remove directly since that would bypass all of the other properties like CheckReentrancy, etc. 
            foreach (var item in collection)
            {
                // call IndexOf instead of Contains to get and then individually remove the index
                //   (rather than using the RemoveRange method).
                int index = IndexOf(item);
                // Only the first occurrence of each given item is removed, and items that are not
                // present are ignored; for example, removing [a] from [a, b, a] leaves [b, a].
                if (index != -1)
                    RemoveAt(index);
            }
        }

        public int FindIndex(Predicate<TObject> match)
        {
            return ItemsList.FindIndex(match);
        }

        public int FindIndex(int startIndex, Predicate<TObject> match)
        {
            return ItemsList.FindIndex(startIndex, match);
        }

        public int FindIndex(int startIndex, int count, Predicate<TObject> match)
        {
            return ItemsList.FindIndex(startIndex, count, match);
        }

        public int FindLastIndex(Predicate<TObject> match)
        {
            return ItemsList.FindLastIndex(match);
        }

        public int FindLastIndex(int startIndex, Predicate<TObject> match)
        {
            return ItemsList.FindLastIndex(startIndex, match);
        }

        public int FindLastIndex(int startIndex, int count, Predicate<TObject> match)
        {
            return ItemsList.FindLastIndex(startIndex, count, match);
        }

        internal void ClearIgnoreReadOnly()
        {
            // Each IgnoreReadOnly helper saves the lock, clears it for one call and restores it in
            // finally, so the lock is restored even when the call throws.
            bool oldIsReadOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;

            try
            {
                Clear();
            }
            finally
            {
                IsReadOnlyInternal = oldIsReadOnly;
            }
        }

        internal void ReplaceAtIgnoreReadOnly(int index, TObject obj)
        {
            bool oldIsReadOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;

            try
            {
                this[index] = obj;
            }
            finally
            {
                IsReadOnlyInternal = oldIsReadOnly;
            }
        }

        internal void AddIgnoreReadOnly(TObject obj)
        {
            bool oldIsReadOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;

            try
            {
                Add(obj);
            }
            finally
            {
                IsReadOnlyInternal = oldIsReadOnly;
            }
        }

        internal void AddRangeIgnoreReadOnly(IEnumerable<TObject> collection)
        {
            bool oldIsReadOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;

            try
            {
                AddRange(collection);
            }
            finally
            {
                IsReadOnlyInternal = oldIsReadOnly;
            }
        }

        internal void RemoveAtIgnoreReadOnly(int index)
        {
            bool oldIsReadOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;

            try
            {
                RemoveAt(index);
            }
            finally
            {
                IsReadOnlyInternal = oldIsReadOnly;
            }
        }

        protected override void InsertItem(int index, TObject item)
        {
            // Null is rejected before the lock is checked, so a null insert throws
            // ArgumentNullException even on a locked collection.
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            if (IsReadOnlyInternal)
                throw CreateAttemptModifyCollectionException();

            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, TObject item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            TObject defaultItem = default(TObject);
            // An out-of-range index leaves the comparison item at its default, and the base
            // SetItem then rejects the index.
            if (index >= 0 && index < Count)
                defaultItem = this[index];

            // Assigning the object already at that index returns before the lock check, so it
            // succeeds on a locked collection and raises no event.
            if (ReferenceEquals(item, defaultItem))
                return;

            if (IsReadOnlyInternal)
                throw CreateAttemptModifyCollectionException();

            // ObservableCollection<T>.SetItem triggers a CollectionChanged event.
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            if (IsReadOnlyInternal)
                throw CreateAttemptModifyCollectionException();

            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            if (IsReadOnlyInternal)
                throw CreateAttemptModifyCollectionException();

            base.ClearItems();
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            if (IsReadOnlyInternal)
                throw CreateAttemptModifyCollectionException();

            base.MoveItem(oldIndex, newIndex);
        }

        /// <summary>
        /// The read-only lock is checked before base storage changes, and again here. A locked
        /// collection throws and keeps its items, so internal writes must use the IgnoreReadOnly
        /// helpers.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (IsReadOnlyInternal)
                throw CreateAttemptModifyCollectionException();

            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// The exception is built here and thrown by each caller, so every lock violation carries
        /// the same message.
        /// </summary>
        private static Exception CreateAttemptModifyCollectionException()
        {
            return new NotSupportedException(Strings.AttemptModifyReadonlyCollectionExceptionMsg);
        }
    }
}
