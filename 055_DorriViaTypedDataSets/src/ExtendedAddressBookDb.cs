/*
 * Extends the address-book data set by adding unique constraints once the base constructor has
 * built its tables, so duplicate trade links, region names or trade names are rejected in memory.
 */
using System;
using System.Runtime.Serialization;
using System.Data;

namespace DorriVia.TypedDataSets
{
    [Serializable]
    public class ExtendedAddressBookDb : AddressBookDb
    {
        public ExtendedAddressBookDb() : base()
        {
            // Uniqueness covers the pair: one company may link to many trades, but each trade only
            // once.
            CompanyTrade.Constraints.Add(new UniqueConstraint("UIX_TradeId_CompanyId", CompanyTrade.TradeIdColumn, CompanyTrade.CompanyIdColumn));
            Region.Constraints.Add(new UniqueConstraint("UIX_CompanyRegion_Name", Region.NameColumn));
            Trade.Constraints.Add(new UniqueConstraint("UIX_Trade_Name", Trade.NameColumn));
        }

        protected ExtendedAddressBookDb(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
