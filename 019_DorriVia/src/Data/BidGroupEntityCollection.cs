using System.Runtime.CompilerServices;
using DorriVia.Data;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using BidGroupEntity = DorriVia.Data.BidGroupEntity;

namespace DorriVia.Data
{
    /// <summary>
    /// <para>A collection of <see cref="BidGroupEntity" />'s.</para>
    /// </summary>    
    [EntityCollectionType(typeof(BidGroupEntity))]
    internal sealed class BidGroupEntityCollection : EntityCollection<BidGroupEntity>
    {
        #region "Constructors"

        /// <summary>
        /// <para>Initializes a new instance of the <see cref="BidGroupEntityCollection" /> class.</para>
        /// </summary>
        public BidGroupEntityCollection()
        {
        }

        #endregion
    }
}
