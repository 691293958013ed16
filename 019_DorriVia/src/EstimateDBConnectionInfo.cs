using System.ComponentModel;

using DorriVia.Data;

namespace DorriVia
{
    public class EstimateDBConnectionInfo : DBConnectionInfo
    {
        public EstimateDBConnectionInfo()
            :
            base()
        {

        }


        public EstimateDBConnectionInfo(InstanceConnectionInfo instanceConnectionInfo)
            :
            base(instanceConnectionInfo)
        {

        }


        public EstimateDBConnectionInfo(InstanceConnectionInfo instanceConnectionInfo, string databaseName)
            :
            base(instanceConnectionInfo, databaseName)
        {

        }


        /// <summary>
        /// The copy shares the same InstanceConnectionInfo object as this instance.
        /// </summary>
        public EstimateDBConnectionInfo ShallowCopy()
        {
            return (EstimateDBConnectionInfo)this.MemberwiseClone();
        }


        public EstimateDBConnectionInfo DeepCopy()
        {
            EstimateDBConnectionInfo connectionInfo = (EstimateDBConnectionInfo)this.MemberwiseClone();
            // The instance settings are cloned so that changing the copy's server details leaves
            // the original unchanged.
            connectionInfo.InstanceConnectionInfo = this.InstanceConnectionInfo.DeepCopy();


            return connectionInfo;
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override ConnectionInfo ShallowClone()
        {
            return ShallowCopy();
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override ConnectionInfo DeepClone()
        {
            return DeepCopy();
        }
    }
}
