/*
 * Connection info for an external report database, built on DBConnectionInfo. The typed copy
 * methods return this class, and the protected clone overrides send base-class cloning to them.
 */
namespace DorriVia
{
    /// <summary>
    /// Contains connection information that DorriVia can use for connecting
    /// to an external report database.
    /// </summary>
    public sealed class ExternalReportDBConnectionInfo : DBConnectionInfo
    {
        public ExternalReportDBConnectionInfo()
        {
        }

        public ExternalReportDBConnectionInfo(InstanceConnectionInfo instanceConnectionInfo)
            : base(instanceConnectionInfo)
        {
        }

        public ExternalReportDBConnectionInfo(InstanceConnectionInfo instanceConnectionInfo, string databaseName)
            : base(instanceConnectionInfo, databaseName)
        {
        }

        public new ExternalReportDBConnectionInfo ShallowCopy()
        {
            // MemberwiseClone leaves the original and the copy sharing one InstanceConnectionInfo,
            // so a change to it shows in both.
            return (ExternalReportDBConnectionInfo)MemberwiseClone();
        }

        public new ExternalReportDBConnectionInfo DeepCopy()
        {
            var connectionInfo = (ExternalReportDBConnectionInfo)MemberwiseClone();
            // The copy gets its own InstanceConnectionInfo; a null one stays null.
            connectionInfo.InstanceConnectionInfo = InstanceConnectionInfo?.DeepCopy();
            return connectionInfo;
        }

        protected override ConnectionInfo ShallowClone()
        {
            // Base-class cloning comes here, so the runtime type is kept when a copy is made
            // through ConnectionInfo.
            return ShallowCopy();
        }

        protected override ConnectionInfo DeepClone()
        {
            return DeepCopy();
        }
    }
}
