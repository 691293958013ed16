namespace Sage.Wpf
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Threading;




    /// <summary>
    /// An observable collection whose collection and property change notifications
    /// can be suspended and enabled again. Collection change notifications are raised
    /// on the dispatcher of the first handler that belongs to a dispatcher object.
    /// This collection will preserve the order in which items were original added.
    /// </summary>
    /// <typeparam name="T">The type to make the collection out of.</typeparam>
    public class ExtendedObservableCollection<T> : Collection<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        #region Public Events

        /// <summary>
        /// Occurs when the collection changes, either by adding or removing an item.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Occurs when a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Whether the <see cref="CollectionChanged"/> event is raised.
        /// </summary>
        private bool notifyCollectionChanged = true;
        /// <summary>
        /// Whether the <see cref="PropertyChanged"/> event is raised.
        /// </summary>
        private bool notifyPropertyChanged = true;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedObservableCollection{T}"/> class.
        /// </summary>
        public ExtendedObservableCollection()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedObservableCollection{T}"/> class.
        /// </summary>
        /// <param name="collection">The collection.</param>
        public ExtendedObservableCollection(IEnumerable<T> collection)
        {
            // Items are copied straight into the backing list, so construction raises no events.
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            CopyFrom(collection);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedObservableCollection{T}"/> class.
        /// </summary>
        /// <param name="list">The list.</param>
        public ExtendedObservableCollection(List<T> list)
            : base((list != null) ? new List<T>(list.Count) : new List<T>())
        {
            // A null list gives an empty collection here, while the IEnumerable overload throws.
            // The backing list is presized to the source count.
            CopyFrom(list);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the items list.
        /// </summary>
        /// <value>The items list.</value>
        public List<T> ItemsList
        {
            // The cast holds because every constructor leaves Collection<T> with a List<T>.
            // Changes made through this list bypass all notifications.
            get { return (List<T>)Items; }
        }

        #endregion

        #region Public Methods

        #region SuspendNotification

        /// <summary>
        /// Suspends the collection changed.
        /// </summary>
        public void SuspendCollectionChanged()
        {
            // These are flags, not counters, and changes made while suspended are never replayed.
            this.notifyCollectionChanged = false;
        }

        /// <summary>
        /// Enables the collection changed.
        /// </summary>
        public void EnableCollectionChanged()
        {
            this.notifyCollectionChanged = true;
        }

        /// <summary>
        /// Suspends the property changed.
        /// </summary>
        public void SuspendPropertyChanged()
        {
            this.notifyPropertyChanged = false;
        }

        /// <summary>
        /// Enables the property changed.
        /// </summary>
        public void EnablePropertyChanged()
        {
            this.notifyPropertyChanged = true;
        }
        #endregion

        /// <summary>
        /// Moves the item at the specified index to a new location in the collection.
        /// </summary>
        /// <param name="oldIndex">The zero-based index specifying the location of the item to be moved.</param>
        /// <param name="newIndex">The zero-based index specifying the new location of the item.</param>
        public void Move(int oldIndex, int newIndex)
        {
            this.MoveItem(oldIndex, newIndex);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Clears the items.
        /// </summary>
        protected override void ClearItems()
        {
            // OnClearItems runs after the items are gone, so the hook cannot see what was removed.
            // The clear is reported as Reset, which carries no items.
            base.ClearItems();
            this.OnClearItems();

            // "Count" and "Item[]" are the names WPF bindings listen for. They are raised before
            // the CollectionChanged event.
            this.OnPropertyChanged("Count");
            this.OnPropertyChanged("Item[]");

            this.OnCollectionReset();
        }

        /// <summary>
        /// Raises when <see cref="ClearItems"/> is called.
        /// </summary>
        protected virtual void OnClearItems()
        {
        }

        /// <summary>
        /// Inserts the item.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            this.OnInsertItem(item);

            this.OnPropertyChanged("Count");
            this.OnPropertyChanged("Item[]");
            this.OnCollectionChanged(NotifyCollectionChangedAction.Add, item, index);
        }

        /// <summary>
        /// Raises when <see cref="InsertItem"/> is called.
        /// </summary>
        /// <param name="item">The item that was inserted.</param> 
        protected virtual void OnInsertItem(T item)
        {
        }

        /// <summary>
        /// Moves the item.
        /// </summary>
        /// <param name="oldIndex">The old index.</param>
        /// <param name="newIndex">The new index.</param>
        protected virtual void MoveItem(int oldIndex, int newIndex)
        {
            // Calls the base remove and insert so no Remove or Add events fire. Count is
            // unchanged, so only "Item[]" and one Move are raised. newIndex refers to the list
            // after removal: [A, B, C] with Move(0, 2) gives [B, C, A].
            T value = this[oldIndex];
            base.RemoveItem(oldIndex);
            base.InsertItem(newIndex, value);
            this.OnMoveItem(value, oldIndex, newIndex);

            this.OnPropertyChanged("Item[]");
            this.OnCollectionChanged(NotifyCollectionChangedAction.Move, value, newIndex, oldIndex);
        }

        /// <summary>
        /// Raises when <see cref="MoveItem"/> is called.
        /// </summary>
        /// <param name="item">The item being moved.</param>
        /// <param name="oldIndex">The previous index of the item.</param> 
        /// <param name="newIndex">The new index of the item.</param> 
        protected virtual void OnMoveItem(T item, int oldIndex, int newIndex)
        {
        }

        /// <summary>
        /// Raises the <see cref="CollectionChanged"/> event.
        /// </summary>
        /// <param name="e">Arguments of the event being raised.</param>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (this.notifyCollectionChanged)
            {
                NotifyCollectionChangedEventHandler collectionChanged = this.CollectionChanged;
                if (collectionChanged != null)
                {
                    // The first handler whose target is a DispatcherObject picks the thread;
                    // static handlers and plain objects are skipped. With no such handler, the
                    // event runs on the calling thread.
                    Dispatcher dispatcher = collectionChanged.GetInvocationList()
                        .Cast<NotifyCollectionChangedEventHandler>()
                        .Select(ncceh => new { ncceh, dpo = ncceh.Target as DispatcherObject })
                        .Where(c => (c.dpo != null))
                        .Select(c => c.dpo.Dispatcher).FirstOrDefault();

                    // Invoke blocks the caller until the dispatcher thread has run the handlers.
                    // The re-entrant call reads the flag and handler list again there, so a
                    // suspension or unsubscription made in between applies.
                    if (dispatcher != null && !dispatcher.CheckAccess())
                    {
                        dispatcher.Invoke(DispatcherPriority.DataBind, (Action)delegate { OnCollectionChanged(e); });
                        return;
                    }

                    // Walk thru invocation list
                    foreach (NotifyCollectionChangedEventHandler handler in collectionChanged.GetInvocationList())
                    {
                        // Call handler
                        handler(this, e);
                    }
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="e">Arguments of the event that is being raised.</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.notifyPropertyChanged)
            {
                PropertyChangedEventHandler propertyChanged = this.PropertyChanged;

                if (propertyChanged != null)
                {
                    propertyChanged(this, e);
                }
            }
        }

        /// <summary>
        /// Removes an item.
        /// </summary>
        /// <param name="index">The index of the item to be removed.</param>
        protected override void RemoveItem(int index)
        {
            // The item is captured before removal because the event needs the removed item and its
            // former index.
            T item = this[index];

            base.RemoveItem(index);
            this.OnRemoveItem(item);

            this.OnPropertyChanged("Count");
            this.OnPropertyChanged("Item[]");
            this.OnCollectionChanged(NotifyCollectionChangedAction.Remove, item, index);
        }

        /// <summary>
        /// Raises when <see cref="RemoveItem"/> is called.
        /// </summary>
        /// <param name="item">The item that was removed in the Remove call.</param> 
        protected virtual void OnRemoveItem(T item)
        {
        }

        /// <summary>
        /// Sets an item at the given index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The new item.</param>
        protected override void SetItem(int index, T item)
        {
            T originalItem = this[index];
            // Count is unchanged, so only "Item[]" and Replace are raised.
            base.SetItem(index, item);

            this.OnPropertyChanged("Item[]");
            this.OnCollectionChanged(NotifyCollectionChangedAction.Replace, originalItem, item, index);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Copies the items from the specified collection.
        /// </summary>
        /// <param name="collection">The collection to copy.</param>
        private void CopyFrom(IEnumerable<T> collection)
        {
            IList<T> items = this.Items;
            if ((collection != null) && (items != null))
            {
                // The enumerator is disposed even if the source throws partway; items copied
                // before that remain.
                using (IEnumerator<T> enumerator = collection.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        items.Add(enumerator.Current);
                    }
                }
            }
        }

        /// <summary>
        /// Fires the collection changed event for item added/removed.
        /// </summary>
        /// <param name="action">The action for the firing. <see cref="NotifyCollectionChangedAction.Add"/> or <see cref="NotifyCollectionChangedAction.Remove"/></param>
        /// <param name="item">The item that was added/removed.</param>
        /// <param name="index">The index at which the action occurred.</param>
        private void OnCollectionChanged(NotifyCollectionChangedAction action, object item, int index)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, item, index));
        }

        /// <summary>
        /// Fires the collection changed event for an item that was moved.
        /// </summary>
        /// <param name="action">The action for the firing, i.e. <see cref="NotifyCollectionChangedAction.Move"/>.</param>
        /// <param name="item">The item that was moved.</param>
        /// <param name="index">The index that the item was moved to.</param>
        /// <param name="oldIndex">The old index of the item that was moved.</param>
        private void OnCollectionChanged(NotifyCollectionChangedAction action, object item, int index, int oldIndex)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, item, index, oldIndex));
        }

        /// <summary>
        /// Fires the collection changed event for an item that was replaced.
        /// </summary>
        /// <param name="action">The action for the firing, i.e. <see cref="NotifyCollectionChangedAction.Replace"/>.</param>
        /// <param name="oldItem">The old item that was replaced.</param>
        /// <param name="newItem">The new item that was set at the <paramref name="index"/>.</param>
        /// <param name="index">The index where the item was set.</param>
        private void OnCollectionChanged(NotifyCollectionChangedAction action, object oldItem, object newItem, int index)
        {
            // The event args constructor takes the new item before the old one, hence the swapped
            // order.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, newItem, oldItem, index));
        }

        /// <summary>
        /// Fires the property changed event for items <see cref="Collection{T}.Count"/>, and indexer changes.
        /// Need to call these explicitly when not going through <see cref="Collection{T}"/>'s indexed get/set.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Fires the collection changed event for a collection that was reset.
        /// </summary>
        private void OnCollectionReset()
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        #endregion
    }
}
