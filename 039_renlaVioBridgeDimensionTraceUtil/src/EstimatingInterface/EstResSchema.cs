using System.Collections.ObjectModel;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface
{
    /// <summary>
    /// Defines a schema for a leaf data object in a Resource.
    /// </summary>
    public class EstResSchema : KeyedCollection<string, EstResFieldSchema>
    {
        /// <summary>
        /// Adds a field to the schema.
        /// </summary>
        /// <param name="field">New field.</param>
        public new void Add(EstResFieldSchema field)
        {
            // Index is the position the field will occupy: the first field gets 0, the second 1.
            // This holds only while fields are appended through this method. Because it hides
            // rather than overrides Add, adding through a Collection or ICollection reference
            // skips this assignment.
            field.Index = this.Count;
            base.Add(field);
        }

        /// <summary>
        /// Gets the Name for a field to use as the index.
        /// </summary>
        /// <param name="item">Item to provide key for.</param>
        /// <returns>Name of item.</returns>
        protected override string GetKeyForItem(EstResFieldSchema item)
        {
            return item.Name;
        }
    }
}
