using System;
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.Common
{
    public class SortedObservableCollection<T> : ObservableCollection<T> where T: IComparable
    {
        /// <summary>
        /// Ignores the given index; each item goes before the first existing item it is not greater
        /// than.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            // go through the items and find the first item that this item
            // is less than
            for (int i = 0; i < this.Count; i++)
            {
                T newItem = this[i];
                switch ((Math.Sign(newItem.CompareTo(item))))
                {
                    case -1: break;
                    // Equal items go ahead of existing equals: inserting 2 into [1,2,3] gives
                    // index 1.
                    default:
                        base.InsertItem(i, item);
                        return;
                }
            }

            // otherwise it's greater than all items, so add it to the end
            base.InsertItem(this.Count, item);
        }
    }
}
