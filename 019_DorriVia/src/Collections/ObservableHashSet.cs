/*
 * A hash set that raises CollectionChanged only when its contents actually change. Add and Remove
 * report the single item, while Clear and the bulk set operations report Reset. Read-only set
 * queries and enumeration pass straight to the inner HashSet, which uses the default equality
 * comparer for T.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace DorriVia.Collections.Generic
{
    /// <summary>
    /// A set that raises <see cref="CollectionChanged"/> whenever it gains or loses items.
    /// </summary>
    public sealed class ObservableHashSet<T> : ISet<T>, IReadOnlyCollection<T>, INotifyCollectionChanged
    {
        private readonly HashSet<T> items = new HashSet<T>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public int Count => items.Count;

        public bool IsReadOnly => false;

        public bool Add(T item)
        {
            // A duplicate is rejected by the inner set and raises no event, e.g. adding 3 to {1,3}
            // returns false.
            if (!items.Add(item))
                return false;
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
            return true;
        }

        /// <summary>
        /// The ICollection form discards the result, so adding a duplicate through it is silently
        /// ignored.
        /// </summary>
        void ICollection<T>.Add(T item) => Add(item);

        public bool Remove(T item)
        {
            if (!items.Remove(item))
                return false;
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
            return true;
        }

        public void Clear()
        {
            // Clearing an empty set raises nothing, so a Reset is only ever raised for a real
            // change.
            if (items.Count == 0)
                return;
            items.Clear();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool Contains(T item) => items.Contains(item);

        public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

        public void UnionWith(IEnumerable<T> other) => Change(set => set.UnionWith(other));

        public void IntersectWith(IEnumerable<T> other) => Change(set => set.IntersectWith(other));

        public void ExceptWith(IEnumerable<T> other) => Change(set => set.ExceptWith(other));

        public void SymmetricExceptWith(IEnumerable<T> other) => Change(set => set.SymmetricExceptWith(other));

        public bool IsSubsetOf(IEnumerable<T> other) => items.IsSubsetOf(other);

        public bool IsSupersetOf(IEnumerable<T> other) => items.IsSupersetOf(other);

        public bool IsProperSupersetOf(IEnumerable<T> other) => items.IsProperSupersetOf(other);

        public bool IsProperSubsetOf(IEnumerable<T> other) => items.IsProperSubsetOf(other);

        public bool Overlaps(IEnumerable<T> other) => items.Overlaps(other);

        public bool SetEquals(IEnumerable<T> other) => items.SetEquals(other);

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        private void Change(System.Action<HashSet<T>> change)
        {
            // Each bulk change copies the set first, which costs time and memory in line with its
            // size. Because of that copy, UnionWith({1}) on {1,2} leaves the contents the same and
            // raises no event.
            var before = new HashSet<T>(items);
            change(items);
            // Bulk changes report Reset rather than lists of added and removed items, so listeners
            // must re-read the whole set.
            if (!items.SetEquals(before))
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
    }
}
