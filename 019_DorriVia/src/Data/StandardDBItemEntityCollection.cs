using System.Diagnostics.CodeAnalysis;
using System.Dynamic;

namespace DorriVia.Data
{
    /// <summary>
    ///   Represents a collection of <see cref = "StandardDBItemEntity" /> objects.
    /// </summary>
    [EntityCollectionType(typeof(StandardDBItemEntity))]
    public sealed class StandardDBItemEntityCollection : EntityCollection<StandardDBItemEntity>
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref = "StandardDBItemEntityCollection" /> class.
        /// </summary>
        public StandardDBItemEntityCollection()
        {
        }
    }
}
