using System.Diagnostics.CodeAnalysis;
using System.Dynamic;

namespace DorriVia.Data
{
    /// <summary>
    ///   Represents a collection of <see cref = "TradeEntity" /> objects.
    /// </summary>
    [EntityCollectionType(typeof(TradeEntity))]
    public sealed class TradeEntityCollection : EntityCollection<TradeEntity>
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref = "TradeEntityCollection" /> class.
        /// </summary>
        public TradeEntityCollection()
        {
        }
    }
}
