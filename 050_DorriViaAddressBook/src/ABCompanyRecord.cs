/*
 * Flattens a model Company entity into a record of plain string fields, flags, four addresses, up
 * to five trade names and an OLE Automation audit date. The entity constructor copies the scalars
 * and takes the region's name. It builds one ABAddressRecord per address slot, using an empty one
 * where the entity has none, and fills the trade array in enumeration order. Both constructors set
 * all four get-only address properties, so they are never null. That lets Copy update the
 * addresses in place through ABAddressRecord.Copy instead of replacing them.
 */
using System;

namespace DorriVia.AddressBook
{
    public sealed class ABCompanyRecord
    {
        /// <summary>
        /// Fixed capacity of the trade array. GetTrade and SetTrade use it as their upper bound,
        /// and the entity constructor stops after this many trades.
        /// </summary>
        private const int s_maxTrades = 5;

        /// <summary>
        /// Slots never assigned stay null rather than empty, unlike the string properties, so
        /// GetTrade can return null for an index below five.
        /// </summary>
        private readonly string[] m_trade = new string[s_maxTrades];

        public ABCompanyRecord()
        {
            ShippingAddress = new ABAddressRecord();
            RemittanceAddress = new ABAddressRecord();
            StreetAddress = new ABAddressRecord();
            OtherAddress = new ABAddressRecord();
        }
        public ABCompanyRecord(DorriVia.AddressBook.Model.Company record)
        {
            if (record == null)
                throw new ArgumentNullException("record");

            CompanyId = record.CompanyId;
            Name = record.Name;
            SortAs = record.SortAs;
            // With no region on the entity, Region keeps its empty-string default.
            if (record.Region != null)
                Region = record.Region.Name;
            Location = record.Location;
            PrimaryPhone = record.PrimaryPhone;
            OtherPhone = record.OtherPhone;
            PrimaryFax = record.PrimaryFax;
            EmailAddress = record.EmailAddress;
            WebAddress = record.WebAddress;
            IsMinorityBusinessEnterprise = record.IsMinorityBusinessEnterprise;
            IsWomenBusinessEnterprise = record.IsWomenBusinessEnterprise;
            IsSmallBusinessEnterprise = record.IsSmallBusinessEnterprise;
            IsDisadvantagedBusinessEnterprise = record.IsDisadvantagedBusinessEnterprise;
            IsVeteranBusinessEnterprise = record.IsVeteranBusinessEnterprise;
            IsInactive = record.IsInactive;

            // Each address slot gets a fresh record even when the entity has no address there, so
            // callers and Copy never see a null address.
            if (record.ShippingAddress != null)
                ShippingAddress = new ABAddressRecord(record.ShippingAddress);
            else
                ShippingAddress = new ABAddressRecord();

            if (record.RemittanceAddress != null)
                RemittanceAddress = new ABAddressRecord(record.RemittanceAddress);
            else
                RemittanceAddress = new ABAddressRecord();

            if (record.StreetAddress != null)
                StreetAddress = new ABAddressRecord(record.StreetAddress);
            else
                StreetAddress = new ABAddressRecord();

            if (record.OtherAddress != null)
                OtherAddress = new ABAddressRecord(record.OtherAddress);
            else
                OtherAddress = new ABAddressRecord();

            // Trades fill slots in enumeration order. For example, seven trades fill slots 0 to 4
            // and the last two are dropped. An entry whose Trade is null still uses up its slot,
            // which stays null.
            if ((record.CompanyTrades != null) && (record.CompanyTrades.Count > 0))
            {
                int count = 0;

                foreach (DorriVia.AddressBook.Model.CompanyTrade companyTrade in record.CompanyTrades)
                {
                    if (count >= s_maxTrades)
                        break;

                    if (companyTrade.Trade != null)
                        m_trade[count] = companyTrade.Trade.Name;

                    count++;
                }
            }

            Notes = record.Note;
            // Stored as an OLE Automation date, as on the address and person records.
            AuditDate = record.AuditDate.ToOADate();
            AuditName = record.AuditName;
        }

        public Guid CompanyId { get; set; }
        public string Name { get; set; } = System.String.Empty;
        public string SortAs { get; set; } = System.String.Empty;
        public string Region { get; set; } = System.String.Empty;
        public string Location { get; set; } = System.String.Empty;
        public string PrimaryPhone { get; set; } = System.String.Empty;
        public string OtherPhone { get; set; } = System.String.Empty;
        public string PrimaryFax { get; set; } = System.String.Empty;
        public string EmailAddress { get; set; } = System.String.Empty;
        public string WebAddress { get; set; } = System.String.Empty;
        public ABAddressRecord ShippingAddress { get; }
        public ABAddressRecord RemittanceAddress { get; }
        public ABAddressRecord StreetAddress { get; }
        public ABAddressRecord OtherAddress { get; }
        /// <summary>
        /// An index of five or more returns an empty string instead of reaching the array. Below
        /// that, the stored slot is returned as is, which may be null.
        /// </summary>
        public string GetTrade(int tradeNumber)
        {
            if (tradeNumber >= s_maxTrades)
                return System.String.Empty;

            return m_trade[tradeNumber];
        }
        /// <summary>
        /// An index of five or more is ignored without any signal to the caller that the trade was
        /// not stored.
        /// </summary>
        public void SetTrade(int tradeNumber, string trade)
        {
            if (tradeNumber < s_maxTrades)
                m_trade[tradeNumber] = trade;
        }
        public bool IsMinorityBusinessEnterprise { get; set; }
        public bool IsWomenBusinessEnterprise { get; set; }
        public bool IsSmallBusinessEnterprise { get; set; }
        public bool IsDisadvantagedBusinessEnterprise { get; set; }
        public bool IsVeteranBusinessEnterprise { get; set; }
        public bool IsInactive { get; set; }
        public string Notes { get; set; } = System.String.Empty;
        public string AuditName { get; set; } = System.String.Empty;
        public double AuditDate { get; set; }

        /// <summary>
        /// Copies all properties from the source, but the trade slots are not part of the copy and
        /// keep their current values. CompanyId is taken only when overwriteCompanyId is true, so a
        /// record can take another's contents while keeping its own identity. A null source throws
        /// before anything changes.
        /// </summary>
        public void Copy(ABCompanyRecord record, bool overwriteCompanyId)
        {
            if (record == null)
                throw new ArgumentNullException("record");

            if (overwriteCompanyId)
                CompanyId = record.CompanyId;
            Name = record.Name;
            SortAs = record.SortAs;
            Region = record.Region;
            Location = record.Location;
            PrimaryPhone = record.PrimaryPhone;
            OtherPhone = record.OtherPhone;
            PrimaryFax = record.PrimaryFax;
            EmailAddress = record.EmailAddress;
            WebAddress = record.WebAddress;
            // Addresses are copied into the existing child records rather than replaced, so
            // references to them held elsewhere see the new values.
            ShippingAddress.Copy(record.ShippingAddress);
            RemittanceAddress.Copy(record.RemittanceAddress);
            StreetAddress.Copy(record.StreetAddress);
            OtherAddress.Copy(record.OtherAddress);
            IsMinorityBusinessEnterprise = record.IsMinorityBusinessEnterprise;
            IsWomenBusinessEnterprise = record.IsWomenBusinessEnterprise;
            IsSmallBusinessEnterprise = record.IsSmallBusinessEnterprise;
            IsDisadvantagedBusinessEnterprise = record.IsDisadvantagedBusinessEnterprise;
            IsVeteranBusinessEnterprise = record.IsVeteranBusinessEnterprise;
            IsInactive = record.IsInactive;
            Notes = record.Notes;
            AuditName = record.AuditName;
            AuditDate = record.AuditDate;
        }
    }
}
