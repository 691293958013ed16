using Newtonsoft.Json;

namespace EstPresentationProxy.ViewModel.RenlaVio
{
    /// <summary>
    /// The licence flags of the JSON line the RaldaVo helper writes for "/license"; a property it leaves out reads as false.
    /// </summary>
    public class RaldaVoLicenseData
    {
        public bool IsLicenseInstalled { get; set; }
        public bool IsActive { get; set; }
        public bool IsConcurrent { get; set; }
        public bool IsLicenseCheckedOut { get; set; }

        public static RaldaVoLicenseData DeserializeFromJsonString(string json)
        {
            return JsonConvert.DeserializeObject<RaldaVoLicenseData>(json);
        }
    }
}
