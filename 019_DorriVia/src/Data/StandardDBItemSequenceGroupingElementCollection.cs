namespace DorriVia.Data {
    /// <summary>
    /// A collection that stores <see cref="T:DorriVia.Data.StandardDBItemSequenceGroupingElement"></see> objects.
    /// </summary>
    /// <seealso cref="T:System.Collections.Generic.List{T}">List<StandardDBItemSequenceGroupingElement></seealso>
    public sealed class StandardDBItemSequenceGroupingElementCollection : System.Collections.ObjectModel.ObservableCollection<StandardDBItemSequenceGroupingElement>, System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable, System.Collections.Generic.ICollection<StandardDBItemSequenceGroupingElement>, System.Collections.Generic.IEnumerable<StandardDBItemSequenceGroupingElement> {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:DorriVia.Data.StandardDBItemSequenceGroupingElementCollection"></see> class.
        /// </summary>
        public StandardDBItemSequenceGroupingElementCollection() { }

        /// <summary>
        /// Capacity
        /// </summary>
        public int Capacity {
            // This reads and sets the backing List directly, so it raises no change notification
            // and ignores the read-only flag. Setting a value below Count throws
            // ArgumentOutOfRangeException.
            get { return ItemsList.Capacity; }
            set { ItemsList.Capacity = value; }
        }

        /// <summary>
        /// These explicit implementations report the internal flag only to callers that go through
        /// the interfaces.
        /// </summary>
        bool System.Collections.IList.IsReadOnly {
            get { return IsReadOnlyInternal; }
        }

        bool System.Collections.Generic.ICollection<StandardDBItemSequenceGroupingElement>.IsReadOnly {
            get { return IsReadOnlyInternal; }
        }

        internal bool IsReadOnlyInternal { get; set; }

        /// <summary>
        /// The cast holds because the parameterless ObservableCollection constructor backs the
        /// collection with a List; a constructor that wraps another IList would break every member
        /// that uses this property.
        /// </summary>
        internal System.Collections.Generic.List<StandardDBItemSequenceGroupingElement> ItemsList {
            get { return (System.Collections.Generic.List<StandardDBItemSequenceGroupingElement>)Items; }
        }

        /// <summary>
        /// Trims the excess.
        /// </summary>
        public void TrimExcess() {
            ItemsList.TrimExcess();
        }
        /// <summary>
        /// Adds the range.
        /// </summary>
        /// <param name="items">The items.</param>
        public void AddRange(System.Collections.Generic.IEnumerable<StandardDBItemSequenceGroupingElement> items) {
            if (items == null) {
                return;
            }
            if (ReferenceEquals(this, items)) {
                // Adding to this collection while enumerating it would make the enumerator throw
                // InvalidOperationException. A snapshot copy avoids that, so a self-add doubles
                // the contents: for example, 3 items become 6.
                items = new System.Collections.Generic.List<StandardDBItemSequenceGroupingElement>(items);
            }
            foreach (StandardDBItemSequenceGroupingElement item in items) {
                // Null entries are skipped rather than added.
                if (item != null) {
                    Add(item);
                }
            }
        }
        /// <summary>
        /// Removes all.
        /// </summary>
        /// <param name="items">The items.</param>
        public void RemoveAll(System.Collections.Generic.IEnumerable<StandardDBItemSequenceGroupingElement> items) {
            if (items == null) {
                return;
            }
            if (ReferenceEquals(this, items)) {
                // A self-remove empties the collection with one Reset notification. Enumerating
                // this collection while removing from it would throw.
                Clear();
                return;
            }
            foreach (StandardDBItemSequenceGroupingElement item in items) {
                // Each entry removes only the first matching occurrence. An item listed twice
                // removes two occurrences, and items that are not present are ignored.
                int index = IndexOf(item);
                if (index != -1) {
                    RemoveAt(index);
                }
            }
        }
        /// <summary>
        /// Finds the index.
        /// </summary>
        /// <param name="match">The match.</param>
        /// <returns></returns>
        public int FindIndex(System.Predicate<StandardDBItemSequenceGroupingElement> match) => ItemsList.FindIndex(match);
        /// <summary>
        /// Finds the index.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="match">The match.</param>
        /// <returns></returns>
        public int FindIndex(int startIndex, System.Predicate<StandardDBItemSequenceGroupingElement> match) => ItemsList.FindIndex(startIndex, match);
        /// <summary>
        /// Finds the index.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="count">The count.</param>
        /// <param name="match">The match.</param>
        /// <returns></returns>
        public int FindIndex(int startIndex, int count, System.Predicate<StandardDBItemSequenceGroupingElement> match) => ItemsList.FindIndex(startIndex, count, match);
        /// <summary>
        /// Finds the last index.
        /// </summary>
        /// <param name="match">The match.</param>
        /// <returns></returns>
        public int FindLastIndex(System.Predicate<StandardDBItemSequenceGroupingElement> match) => ItemsList.FindLastIndex(match);
        /// <summary>
        /// Finds the last index.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="match">The match.</param>
        /// <returns></returns>
        public int FindLastIndex(int startIndex, System.Predicate<StandardDBItemSequenceGroupingElement> match) => ItemsList.FindLastIndex(startIndex, match);
        /// <summary>
        /// Finds the last index.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="count">The count.</param>
        /// <param name="match">The match.</param>
        /// <returns></returns>
        public int FindLastIndex(int startIndex, int count, System.Predicate<StandardDBItemSequenceGroupingElement> match) => ItemsList.FindLastIndex(startIndex, count, match);
        /// <summary>
        /// Clears the ignore read only.
        /// </summary>
        internal void ClearIgnoreReadOnly() {
            // The previous flag is saved and restored in finally, so the flag comes back even if
            // the operation throws. Nested IgnoreReadOnly calls also leave the outer state intact.
            bool wasReadOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;
            try {
                Clear();
            } finally {
                IsReadOnlyInternal = wasReadOnly;
            }
        }
        /// <summary>
        /// Replaces at ignore read only.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        internal void ReplaceAtIgnoreReadOnly(int index, StandardDBItemSequenceGroupingElement item) {
            bool wasReadOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;
            try {
                base[index] = item;
            } finally {
                IsReadOnlyInternal = wasReadOnly;
            }
        }
        /// <summary>
        /// Adds the ignore read only.
        /// </summary>
        /// <param name="item">The item.</param>
        internal void AddIgnoreReadOnly(StandardDBItemSequenceGroupingElement item) {
            bool wasReadOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;
            try {
                Add(item);
            } finally {
                IsReadOnlyInternal = wasReadOnly;
            }
        }
        /// <summary>
        /// Adds the range ignore read only.
        /// </summary>
        /// <param name="items">The items.</param>
        internal void AddRangeIgnoreReadOnly(System.Collections.Generic.IEnumerable<StandardDBItemSequenceGroupingElement> items) {
            bool wasReadOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;
            try {
                // AddRange keeps its own null and self-reference handling here.
                AddRange(items);
            } finally {
                IsReadOnlyInternal = wasReadOnly;
            }
        }
        /// <summary>
        /// Removes at ignore read only.
        /// </summary>
        /// <param name="index">The index.</param>
        internal void RemoveAtIgnoreReadOnly(int index) {
            bool wasReadOnly = IsReadOnlyInternal;
            IsReadOnlyInternal = false;
            try {
                RemoveAt(index);
            } finally {
                IsReadOnlyInternal = wasReadOnly;
            }
        }
        protected override void InsertItem(int index, StandardDBItemSequenceGroupingElement item) {
            ThrowIfReadOnly();
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index) {
            ThrowIfReadOnly();
            base.RemoveItem(index);
        }

        protected override void ClearItems() {
            ThrowIfReadOnly();
            base.ClearItems();
        }

        protected override void SetItem(int index, StandardDBItemSequenceGroupingElement item) {
            ThrowIfReadOnly();
            base.SetItem(index, item);
        }

        protected override void MoveItem(int oldIndex, int newIndex) {
            ThrowIfReadOnly();
            base.MoveItem(oldIndex, newIndex);
        }

        private void ThrowIfReadOnly() {
            if (IsReadOnlyInternal) {
                throw CreateAttemptModifyCollectionException();
            }
        }

        /// <summary>
        /// Called when [collection changed].
        /// </summary>
        /// <param name="e">The <see cref="T:System.Collections.Specialized.NotifyCollectionChangedEventArgs"></see> instance containing the event data.</param>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            // The item overrides above check the flag before the backing list is updated; this
            // check in the change notification remains as a second guard. When the flag is set, the exception reaches
            // the caller and no CollectionChanged handlers run. Because of this, the
            // IgnoreReadOnly methods must clear the flag before making the change, not after.
            if (IsReadOnlyInternal) {
                throw CreateAttemptModifyCollectionException();
            }
            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// The message comes from the shared resource strings, so all read-only violations report
        /// the same text.
        /// </summary>
        private static System.Exception CreateAttemptModifyCollectionException() {
            return new System.NotSupportedException(DorriVia.Resources.Strings.AttemptModifyReadonlyCollectionExceptionMsg);
        }
    }
}
