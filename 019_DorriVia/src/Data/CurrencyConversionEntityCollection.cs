using System.Runtime.CompilerServices;
using DorriVia.Data;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using CurrencyConversionEntity = DorriVia.Data.CurrencyConversionEntity;

namespace DorriVia.Data
{
    /// <summary>
    /// <para>A collection of <see cref="CurrencyConversionEntity" />'s.</para>
    /// </summary>    
    [EntityCollectionType(typeof(CurrencyConversionEntity))]
    internal sealed class CurrencyConversionEntityCollection : EntityCollection<CurrencyConversionEntity>
    {
        #region "Constructors"

        /// <summary>
        /// <para>Initializes a new instance of the <see cref="CurrencyConversionEntityCollection" /> class.</para>
        /// </summary>
        public CurrencyConversionEntityCollection()
        {
        }

        #endregion
    }
}
