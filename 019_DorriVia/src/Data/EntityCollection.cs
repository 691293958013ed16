/*
 * Serves as the base list for entity collections, built on ObservableCollection. Every insert,
 * replace, remove, move and clear made through the collection's own methods passes CheckWritable
 * first. Setting IsReadOnlyInternal therefore blocks all callers, while each *IgnoreReadOnly
 * method lifts the flag for one call and then restores it. OnCollectionChanged and ClearItems turn
 * the change notices into ItemsAddedRemoved events that list the entities added and removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace DorriVia.Data
{
    /// <summary>
    /// The base of the entity collections: an observable list that can be made read-only for its
    /// callers while the data layer still fills it (the *IgnoreReadOnly methods), and that tells
    /// which entities were added and removed.
    /// </summary>
    public abstract class EntityCollection<TEntity> : ObservableCollection<TEntity>, IList, ICollection<TEntity>
        where TEntity : Entity
    {
        /// <summary>
        /// Raised after CollectionChanged; moves raise nothing because the set of members is
        /// unchanged.
        /// </summary>
        internal event EventHandler<EntityCollectionItemsAddedRemovedEventArgs> ItemsAddedRemoved;

        bool IList.IsReadOnly
        {
            get { return IsReadOnlyInternal; }
        }

        bool ICollection<TEntity>.IsReadOnly
        {
            get { return IsReadOnlyInternal; }
        }

        internal bool IsReadOnlyInternal { get; set; }

        /// <summary>The list behind the collection; changes made through it raise no events.</summary>
        internal List<TEntity> ItemsList
        {
            // The cast holds because ObservableCollection's default constructor backs Items with a
            // List; writing through this list also skips CheckWritable.
            get { return (List<TEntity>)Items; }
        }

        public int Capacity
        {
            get { return ItemsList.Capacity; }
            set { ItemsList.Capacity = value; }
        }

        /// <summary>
        /// Marks every entity of the collection for deletion; the entities stay in the collection
        /// so that writing them deletes their rows.
        /// </summary>
        public virtual void DeleteAll()
        {
            // Loops over a snapshot, so the loop still works if Delete changes the collection.
            foreach (TEntity entity in this.ToList())
            {
                entity.Delete();
            }
        }

        public void AddRange(IEnumerable<TEntity> items)
        {
            if (items == null)
            {
                return;
            }

            // The snapshot lets a caller pass this collection itself. Each item is then added
            // once, and each Add raises its own events.
            foreach (TEntity item in items.ToList())
            {
                Add(item);
            }
        }

        /// <summary>Deep-copies one entity through the shared copy map (see <see cref="Entity.DeepCopy{TEntity}"/>).</summary>
        protected static T DeepCopy<T>(T entity, IDictionary<Type, IDictionary<Entity, Entity>> map) where T : Entity
        {
            return Entity.DeepCopy(entity, map);
        }

        internal void AddIgnoreReadOnly(TEntity item)
        {
            IgnoreReadOnly(() => Add(item));
        }

        internal void AddRangeIgnoreReadOnly(IEnumerable<TEntity> items)
        {
            IgnoreReadOnly(() => AddRange(items));
        }

        internal void RemoveAtIgnoreReadOnly(int index)
        {
            IgnoreReadOnly(() => RemoveAt(index));
        }

        internal void ReplaceAtIgnoreReadOnly(int index, TEntity item)
        {
            IgnoreReadOnly(() => this[index] = item);
        }

        internal void ClearIgnoreReadOnly()
        {
            IgnoreReadOnly(Clear);
        }

        protected override void InsertItem(int index, TEntity item)
        {
            CheckWritable();
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, TEntity item)
        {
            CheckWritable();
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            CheckWritable();
            base.RemoveItem(index);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            CheckWritable();
            base.MoveItem(oldIndex, newIndex);
        }

        protected override void ClearItems()
        {
            CheckWritable();
            // The base raises a Reset notice with no old items, and OnCollectionChanged skips
            // Reset, so the removed entities are captured here first. For example, clearing three
            // entities raises one event that lists three removed and none added; clearing an empty
            // collection raises none.
            List<Entity> removed = this.Cast<Entity>().ToList();
            base.ClearItems();
            if (removed.Count > 0)
            {
                ItemsAddedRemoved?.Invoke(this, new EntityCollectionItemsAddedRemovedEventArgs(null, removed));
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            // A replace carries both NewItems and OldItems, so one event reports the added entity
            // and the removed one together.
            if (e.Action != NotifyCollectionChangedAction.Move && e.Action != NotifyCollectionChangedAction.Reset)
            {
                ItemsAddedRemoved?.Invoke(this, new EntityCollectionItemsAddedRemovedEventArgs(
                    e.NewItems?.Cast<Entity>().ToList(), e.OldItems?.Cast<Entity>().ToList()));
            }
        }

        private void CheckWritable()
        {
            if (IsReadOnlyInternal)
            {
                throw new NotSupportedException(DorriVia.Resources.Strings.AttemptModifyReadonlyCollectionExceptionMsg);
            }
        }

        private void IgnoreReadOnly(Action action)
        {
            // Restoring the earlier flag in finally keeps a read-only collection read-only even if
            // the action throws, and lets nested calls unwind to the right state.
            bool wasReadOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;
            try
            {
                action();
            }
            finally
            {
                IsReadOnlyInternal = wasReadOnly;
            }
        }
    }
}
