/*
 * Flattens a model Person entity into a record of plain contact fields. A missing company link
 * becomes Guid.Empty, and the audit timestamp is held as an OLE Automation date. Copy makes one
 * record match another and can keep the target's own PersonId. The Address property is a separate
 * ABAddressRecord that neither the entity constructor nor Copy fills, so it stays at its defaults
 * unless a caller sets its fields directly.
 */
using System;

namespace DorriVia.AddressBook
{
    public sealed class ABPersonRecord
    {
        public ABPersonRecord()
        {
        }
        /// <summary>
        /// Throws on a null entity before setting any field.
        /// </summary>
        public ABPersonRecord(DorriVia.AddressBook.Model.Person record)
        {
            if (record == null)
                throw new ArgumentNullException("record");

            PersonId = record.PersonId;
            // A person with no company gets Guid.Empty, so callers test for that value rather than
            // null.
            CompanyId = (record.CompanyId != null) ? record.CompanyId.Value : Guid.Empty;
            Name = record.Name;
            SortAs = record.SortAs;
            JobTitle = record.JobTitle;
            Department = record.Department;
            BusinessPhone = record.BusinessPhone;
            BusinessFax = record.BusinessFax;
            BusinessPhoneExtension = record.BusinessPhoneExtension;
            MobilePhone = record.MobilePhone;
            OtherPhone1 = record.OtherPhone1;
            OtherPhone2 = record.OtherPhone2;
            OtherPhone3 = record.OtherPhone3;
            EmailAddress = record.EmailAddress;
            WebAddress = record.WebAddress;
            IsInactive = record.IsInactive;
            // The entity's Note maps to Notes. AuditDate becomes a double through ToOADate, so
            // noon on 31 December 1899 becomes 1.5.
            Notes = record.Note;
            AuditDate = record.AuditDate.ToOADate();
            AuditName = record.AuditName;
            IsPrimaryEstimatingContact = record.IsPrimaryEstimatingContact;
        }

        public Guid PersonId { get; set; }
        public Guid CompanyId { get; set; }
        public string Name { get; set; } = System.String.Empty;
        public string SortAs { get; set; } = System.String.Empty;
        public string JobTitle { get; set; } = System.String.Empty;
        public string Department { get; set; } = System.String.Empty;
        /// <summary>
        /// Created together with the record and get-only, so it is never null. Its contents can be
        /// changed, but the reference cannot.
        /// </summary>
        public ABAddressRecord Address { get; } = new ABAddressRecord();
        public string BusinessPhone { get; set; } = System.String.Empty;
        public string BusinessFax { get; set; } = System.String.Empty;
        public string BusinessPhoneExtension { get; set; } = System.String.Empty;
        public string MobilePhone { get; set; } = System.String.Empty;
        public string OtherPhone1 { get; set; } = System.String.Empty;
        public string OtherPhone2 { get; set; } = System.String.Empty;
        public string OtherPhone3 { get; set; } = System.String.Empty;
        public string EmailAddress { get; set; } = System.String.Empty;
        public string WebAddress { get; set; } = System.String.Empty;
        public bool IsInactive { get; set; }
        public string Notes { get; set; } = System.String.Empty;
        public double AuditDate { get; set; }
        public string AuditName { get; set; } = System.String.Empty;
        public bool IsPrimaryEstimatingContact { get; set; }

        /// <summary>
        /// A null source throws before any field changes. PersonId is overwritten only when
        /// overwritePersonId is true, while CompanyId is always taken from the source. The Address
        /// child is not touched.
        /// </summary>
        public void Copy(ABPersonRecord record, bool overwritePersonId)
        {
            if (record == null)
                throw new ArgumentNullException("record");

            if (overwritePersonId)
                PersonId = record.PersonId;
            CompanyId = record.CompanyId;
            Name = record.Name;
            SortAs = record.SortAs;
            JobTitle = record.JobTitle;
            Department = record.Department;
            BusinessPhone = record.BusinessPhone;
            BusinessFax = record.BusinessFax;
            BusinessPhoneExtension = record.BusinessPhoneExtension;
            MobilePhone = record.MobilePhone;
            OtherPhone1 = record.OtherPhone1;
            OtherPhone2 = record.OtherPhone2;
            OtherPhone3 = record.OtherPhone3;
            EmailAddress = record.EmailAddress;
            WebAddress = record.WebAddress;
            IsInactive = record.IsInactive;
            Notes = record.Notes;
            AuditDate = record.AuditDate;
            AuditName = record.AuditName;
            IsPrimaryEstimatingContact = record.IsPrimaryEstimatingContact;
        }
    }
}
