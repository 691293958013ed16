using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DorriVia.Collections.ObjectModel
{
    /// <summary>
    /// A collection whose number of items is set by its initial values: items can be replaced
    /// (which raises CollectionChanged) but not added, removed or moved.
    /// </summary>
    public abstract class FixedSizeCollection<T> : ObservableCollection<T>
    {
        protected FixedSizeCollection(IList<T> initialValues)
            : base(new List<T>(initialValues ?? throw new ArgumentNullException(nameof(initialValues))))
        {
        }

        /// <summary>Starts with <paramref name="count"/> items, each set to <paramref name="initialValue"/>.</summary>
        protected FixedSizeCollection(int count, T initialValue)
            : this(Enumerable.Repeat(initialValue, count).ToList())
        {
        }

        protected override void InsertItem(int index, T item)
        {
            throw new NotSupportedException();
        }

        protected override void RemoveItem(int index)
        {
            throw new NotSupportedException();
        }

        protected override void ClearItems()
        {
            throw new NotSupportedException();
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            throw new NotSupportedException();
        }
    }
}
