/*
 * Event arguments that hand listeners an EstMapItem collection, set at construction and exposed
 * with no setter.
 */
using System;
using System.Collections.Generic;


namespace renlaVio.Bridge.EstimatingInterface
{
    public class ItemCollectionChangedEventArgs : EventArgs
    {
        private ICollection<EstMapItem> _itemCollection;
        public ItemCollectionChangedEventArgs(ICollection<EstMapItem> itemCollection)
        {
            // Keeps the given reference itself, null included, without copying it.
            _itemCollection = itemCollection;
        }
        public ICollection<EstMapItem> ItemCollection
        {
            get
            {
                return _itemCollection;
            }
        }

    }
}
