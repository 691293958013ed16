/*
 * Holds one address as plain settable fields, filled either from a model Address entity or by
 * copying another instance field by field. The audit timestamp is kept as an OLE Automation date
 * double: the entity constructor converts it with ToOADate, while Copy passes the double through
 * unchanged.
 */
using System;

namespace DorriVia.AddressBook
{
    public sealed class ABAddressRecord
    {
        public ABAddressRecord()
        {
        }
        /// <summary>
        /// Throws on a null entity before setting anything. The entity's Address1 becomes Address,
        /// and AuditDate becomes a double through ToOADate, so midnight on 31 December 1899 becomes
        /// 1.0.
        /// </summary>
        public ABAddressRecord(DorriVia.AddressBook.Model.Address record)
        {
            if (record == null)
                throw new ArgumentNullException("record");

            AddressId = record.AddressId;
            Address = record.Address1;
            City = record.City;
            State = record.State;
            PostalCode = record.PostalCode;
            Country = record.Country;
            AuditDate = record.AuditDate.ToOADate();
            AuditName = record.AuditName;
        }

        public int AddressId { get; set; }
        public string Address { get; set; } = System.String.Empty;
        public string City { get; set; } = System.String.Empty;
        public string State { get; set; } = System.String.Empty;
        public string PostalCode { get; set; } = System.String.Empty;
        public string Country { get; set; } = System.String.Empty;
        public double AuditDate { get; set; }
        public string AuditName { get; set; } = System.String.Empty;

        /// <summary>
        /// Overwrites every field with the source's values, AddressId included. A null source
        /// throws before any field changes.
        /// </summary>
        public void Copy(ABAddressRecord record)
        {
            if (record == null)
                throw new ArgumentNullException("record");

            AddressId = record.AddressId;
            Address = record.Address;
            City = record.City;
            State = record.State;
            PostalCode = record.PostalCode;
            Country = record.Country;
            AuditDate = record.AuditDate;
            AuditName = record.AuditName;
        }
    }
}
