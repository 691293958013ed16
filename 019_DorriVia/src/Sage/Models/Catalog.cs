/*
 * Holds an estimate database connection description, taken from the session default or supplied by
 * the caller, and builds a display name from it.
 */
using System.Globalization;
using DorriVia;
using DorriVia.Database;

namespace Sage.Models
{
    /// <summary>
    /// Used internally in the SDK.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class Catalog
    {
        public EstimateDBConnectionInfo EstimateDBConnectionInfo { get; } = SqlSessionInfo.EstimateDBConnectionInfo;

        public Catalog() { }

        public Catalog(EstimateDBConnectionInfo estimateDBConnectionInfo)
        {
            // A null argument gets a new description with 15-second connection and 120-second
            // command timeouts, not the session default.
            if (estimateDBConnectionInfo == null)
            {
                estimateDBConnectionInfo = new EstimateDBConnectionInfo
                {
                    InstanceConnectionInfo =
                    {
                        ConnectionTimeoutSeconds = 15,
                        CommandTimeoutSeconds = 120
                    }
                };
            }
            EstimateDBConnectionInfo = estimateDBConnectionInfo;
        }

        /// <summary>
        /// Puts the database name first and the instance name in parentheses, so "Main" on instance
        /// "Local" gives "Main (Local)".
        /// </summary>
        public string Name => string.Format(CultureInfo.CurrentCulture, "{0} ({1})", 
            EstimateDBConnectionInfo.Name, EstimateDBConnectionInfo.InstanceConnectionInfo.Name);
    }
}
