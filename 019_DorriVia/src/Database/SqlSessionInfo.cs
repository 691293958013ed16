using DorriVia.Licensing;
using System;

namespace DorriVia.Database
{
    /// <summary>
    /// Holds the global state of connection specific information.
    /// </summary>
    internal static class SqlSessionInfo
    {
        /// <summary>
        /// Get/Set connection information to an estimates and related databases.
        /// </summary>
        public static EstimateDBConnectionInfo EstimateDBConnectionInfo
        {
            get => estimateDBConnectionInfo;
            // Null is replaced by empty info, so the getter never returns null.
            set => estimateDBConnectionInfo = value ?? new EstimateDBConnectionInfo();
        }

        /// <summary>
        /// Reads connection information from the settings (Licensing module).
        /// </summary>
        public static EstimateDBConnectionInfo UpdateFromDisk()
        {
            EstimateDBConnectionInfo result = null;

            try
            {
                // get the most recent information from the settings.
                EstimatingSystemInfo systemInfo = EstimatingSystemInfoHelper.ActiveSystemInfo;
                // A null active system info passes a null database name.
                result = new EstimateDBConnectionInfo(InstanceConnectionInfo.FromSystemInfo(systemInfo), systemInfo?.EstimatesDatabase);
            }
            catch(Exception)
            {
            }

            if(result == null)
            {
                result = new EstimateDBConnectionInfo();
            }

            estimateDBConnectionInfo = result;

            return result;
        }

        // Cached value of connection information to avoid always needing to read it from the settings.
        private static EstimateDBConnectionInfo estimateDBConnectionInfo = SqlSessionInfo.UpdateFromDisk();
    }
}
