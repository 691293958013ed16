/*
 * Holds the license status that Program prints as JSON; flags left null are omitted from that
 * output.
 */
namespace renlaVio.Bridge.InterfaceHelper
{
    public class LicenseResponse
    {
        public string Product { get; set; }
        public bool IsLicenseInstalled { get; set; }

        public bool IsActive { get; set; }

        public bool? IsConcurrent { get; set; }

        public bool? IsLicenseCheckedOut { get; set; }

        public string Error { get; set; }
    }
}
