 /*
  * Declares a preference store that reads one BridgePreference by bridge ID, key and user ID,
  * writes one back, or clears them all.
  */
 using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.Core.Services
{
    public interface IBridgePreferenceService
    {
        void Clear();
        BridgePreference GetValue(string bridgeId, string key, string userId);
        void SetValue(BridgePreference bridgePreference);
    }
}
