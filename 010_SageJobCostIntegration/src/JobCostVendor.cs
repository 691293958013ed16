using System.Diagnostics.CodeAnalysis;

namespace Sage.JobCostIntegration
{
    /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/JobCostVendor/*'/>
    public class JobCostVendor
    {
        /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/ID/*'/>
        public string ID { get; set; }

        /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/Name/*'/>
        public string Name { get; set; }

        /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/ShortName/*'/>
        public string ShortName { get; set; }

        /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/ContactName/*'/>
        public string ContactName { get; set; }

        /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/Address/*'/>
        public string Address { get; set; }

        /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/Address2/*'/>
        public string Address2 { get; set; }

        /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/City/*'/>
        public string City { get; set; }

	    /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/States/*'/>
	    public string State { get; set; }

        /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/ZipCode/*'/>
        public string ZipCode { get; set; }

        /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/PhoneNumber/*'/>
        [SuppressMessage("Design", "CA1720:Identifier contains type name", MessageId = "Phone", Justification = "This comes from the vendor")]
        public string PhoneNumber { get; set; }

        /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/PagerPhoneNumber/*'/>
        public string PagerPhoneNumber { get; set; }

        /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/FaxPhoneNumber/*'/>
        [SuppressMessage("Design", "CA1720:Identifier contains type name", MessageId = "Phone", Justification = "This comes from the vendor")]
        public string FaxPhoneNumber { get; set; }

        /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/MobilePhoneNumber/*'/>
        public string MobilePhoneNumber { get; set; }

        /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/HomePhoneNumber/*'/>
        public string HomePhoneNumber { get; set; }

        /// <include file="Documentation/JobCostVendorDocs.xml" path='docs/members[@name="JobCostVendor"]/EmailAddress/*'/>
        public string EmailAddress { get; set; }
    }
}
