// Stand-in for renlaVio.Common.ProxyHelper, the maker's wrapper of its native HTTP proxy DLL (not in the tree): it sends nothing and refuses every request.
namespace renlaVio.Common
{
    public class ProxyHelper
    {
        private static readonly ProxyHelper _instance = new ProxyHelper();

        public static ProxyHelper Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Refuses: no data is sent, the answer text says so and the status is 403 Forbidden.
        /// </summary>
        public bool SendRequest(string url, string postData, ref string receivedData, ref uint httpStatus)
        {
            receivedData = string.Format(EtkoFWHLib.HtmlErrorFormat(), "The proxy refused the request to " + url);
            httpStatus = 403;
            return false;
        }

        public string DLLVersion()
        {
            return typeof(ProxyHelper).Assembly.GetName().Version.ToString();
        }
    }
}
