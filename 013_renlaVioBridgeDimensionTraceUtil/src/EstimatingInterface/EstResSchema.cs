using renlaVio.Domain;
using System;
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.DimensionTraceUtility.EstimatingInterface
{
    /// <summary>
    /// Fields are keyed by Name. A duplicate name makes Add throw ArgumentException.
    /// </summary>
    public class EstResSchema : KeyedCollection<string, EstResFieldSchema>
    {
        /// <summary>
        /// Adds the Field passed in adding to the collection. the field must be a fully defined FieldSchema, index 
        /// should not be set since this will be done by the add method on the collection.
        /// </summary>
        /// <param name="field"></param>
        public void Add(EstResFieldSchema field)
        {
            // The index is set to the count before adding, so fields are numbered 0, 1, 2 in
            // insertion order. Any index set beforehand is overwritten, and the index is not
            // renumbered if an earlier field is removed.
            field.Index = this.Count;
            base.Add(field);
        }

        #region KeyedCollection overrides
        protected override string GetKeyForItem(EstResFieldSchema item)
        {
            return item.Name;
        }
        #endregion KeyedCollection overrides
    }    
}
