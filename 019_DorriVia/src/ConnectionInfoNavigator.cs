/*
 * Resolves a connection info to its database level and then its instance level, and maps the
 * database level to a kind. An estimate info yields the database info it holds, a database info
 * yields itself, and the instance is read from that database info. Any other input gives null, and
 * its kind is Undefined.
 */
namespace DorriVia
{
    /// <summary>
    /// Walks from any connection info up to its database and instance levels.
    /// </summary>
    public static class ConnectionInfoNavigator
    {
        public static InstanceConnectionInfo GetInstanceConnectionInfo(ConnectionInfo connectionInfo)
        {
            if (connectionInfo is InstanceConnectionInfo instance)
                return instance;
            // The null-conditional makes a missing database level, such as a null or unrelated
            // info, give null instead of throwing.
            return GetDBConnectionInfo(connectionInfo)?.InstanceConnectionInfo;
        }

        public static DBConnectionInfo GetDBConnectionInfo(ConnectionInfo connectionInfo)
        {
            if (connectionInfo is EstimateConnectionInfo estimate)
                return estimate.DBConnectionInfo;
            return connectionInfo as DBConnectionInfo;
        }

        public static EstimatingDBKind GetDatabaseType(ConnectionInfo connectionInfo)
        {
            switch (GetDBConnectionInfo(connectionInfo))
            {
                case EstimateDBConnectionInfo _:
                    return EstimatingDBKind.Estimate;
                case StandardDBConnectionInfo _:
                    return EstimatingDBKind.Standard;
                case AddressBookDBConnectionInfo _:
                    return EstimatingDBKind.AddressBook;
                case ReportDesignDBConnectionInfo _:
                    return EstimatingDBKind.ReportDesign;
                case ExternalReportDBConnectionInfo _:
                    return EstimatingDBKind.ExternalReport;
                default:
                    return EstimatingDBKind.Undefined;
            }
        }
    }
}
