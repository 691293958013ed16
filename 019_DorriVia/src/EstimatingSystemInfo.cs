using System.Configuration;

namespace DorriVia.Licensing
{
    /// <summary>
    /// The SQL Server instance and estimates database of an estimating system.
    /// </summary>
    public sealed class EstimatingSystemInfo
    {
        public string ServerInstance { get; set; }

        public string EstimatesDatabase { get; set; }
    }

    /// <summary>
    /// Finds the estimating system this program works with.
    /// </summary>
    public static class EstimatingSystemInfoHelper
    {
        /// <summary>
        /// The active system, from the application settings "ServerInstance" and
        /// "EstimatesDatabase"; null when no server instance is set.
        /// </summary>
        public static EstimatingSystemInfo ActiveSystemInfo
        {
            get
            {
                string serverInstance = ConfigurationManager.AppSettings["ServerInstance"];
                if (string.IsNullOrEmpty(serverInstance))
                    return null;
                return new EstimatingSystemInfo
                {
                    ServerInstance = serverInstance,
                    EstimatesDatabase = ConfigurationManager.AppSettings["EstimatesDatabase"]
                };
            }
        }
    }
}
