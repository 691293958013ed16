/*
 * Contract for calling license and notification servers by URL; each call returns an integer code
 * and the reply text through an out string.
 */
namespace renlaVio.Bridge.Core
{
    public interface IRenlaVioServerCommunicationHelper
    {
        int CallLicenseServer(string url, out string response, bool postRequest = false, bool licensePrefixResponseRequired = true);
        int CallNotificationServer(string url, out string response);
    }
}
