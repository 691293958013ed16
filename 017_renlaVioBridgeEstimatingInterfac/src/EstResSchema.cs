using System;
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Estimating resource query interface passed to renlaVio3 applications
    /// </summary>
    public class EstResSchema : KeyedCollection<string, EstResFieldSchema>
    {
        #region Public Methods

        /// <summary>
        /// Adds a field and assigns its index
        /// </summary>
        /// <param name="field"></param>
        public new void Add(EstResFieldSchema field)
        {
            // The index is the position the field is about to take, so fields get 0, 1, 2 in the
            // order they are added; adding through the base Add or Insert skips this and leaves
            // Index at -1.
            field.Index = Count;
            base.Add(field);
        }

        /// <summary>
        /// Item key selector
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override string GetKeyForItem(EstResFieldSchema item)
        {
            // Names are the key, so adding a second field with the same name throws, and lookups
            // by name are case-sensitive.
            return item.Name;
        }

        #endregion
    }

}
