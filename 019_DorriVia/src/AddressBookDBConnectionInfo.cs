/*
 * Describes an address book database connection, adding only typed copy methods to
 * DBConnectionInfo. The three constructors pass their arguments straight to the base. The
 * protected clone overrides route the base class's untyped cloning to the typed ShallowCopy and
 * DeepCopy.
 */
using System.ComponentModel;


namespace DorriVia
{
    public sealed class AddressBookDBConnectionInfo : DBConnectionInfo
    {
        public AddressBookDBConnectionInfo()
            :
            base()
        {

        }


        public AddressBookDBConnectionInfo(InstanceConnectionInfo instanceConnectionInfo)
            :
            base(instanceConnectionInfo)
        {

        }


        public AddressBookDBConnectionInfo(InstanceConnectionInfo instanceConnectionInfo, string databaseName)
            :
            base(instanceConnectionInfo, databaseName)
        {

        }


        public AddressBookDBConnectionInfo ShallowCopy()
        {
            return (AddressBookDBConnectionInfo)this.MemberwiseClone();
        }


        /// <summary>
        /// MemberwiseClone shares every reference field with the source. Only
        /// InstanceConnectionInfo is replaced by its own DeepCopy, so InstanceConnectionInfo must
        /// be non-null here.
        /// </summary>
        public AddressBookDBConnectionInfo DeepCopy()
        {
            AddressBookDBConnectionInfo connectionInfo = (AddressBookDBConnectionInfo)this.MemberwiseClone();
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
