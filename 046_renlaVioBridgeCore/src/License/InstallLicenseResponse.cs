/*
 * Carries the result of a license install: product, site id, the concurrency and validation flags,
 * and the maintenance expiration date.
 */
using System;

namespace renlaVio.Bridge.Core.License
{
    public class InstallLicenseResponse
    {
        public string Product { get; set; }
        public string SiteId { get; set; }
        public bool IsConcurrentLicense { get; set; }
        public bool ValidationRequired { get; set; }
        public DateTime MaintainenceExpirationDate { get; set; }
    }
}
