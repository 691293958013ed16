namespace DorriVia
{
    /// <summary>
    /// Contains connection information that DorriVia can use for connecting
    /// to a Standard database.
    /// </summary>
    public sealed class StandardDBConnectionInfo : DBConnectionInfo
    {
        /// <summary>
        /// Creates a new instance of StandardDBConnectionInfo with properties set to their default values.
        /// </summary>
        public StandardDBConnectionInfo()
        {
        }

        /// <summary>
        /// Creates a new instance of StandardDBConnectionInfo using the specified connection information.
        /// </summary>
        /// <param name="instanceConnectionInfo">The connection information of the instance.</param>
        public StandardDBConnectionInfo(InstanceConnectionInfo instanceConnectionInfo)
            : base(instanceConnectionInfo)
        {
        }

        /// <summary>
        /// Creates a new instance of StandardDBConnectionInfo using the specified instance connection information.
        /// </summary>
        /// <param name="instanceConnectionInfo">The connection information of the instance that the database is part of.</param>
        /// <param name="databaseName">The name of the database.</param>
        public StandardDBConnectionInfo(InstanceConnectionInfo instanceConnectionInfo, string databaseName)
            : base(instanceConnectionInfo, databaseName)
        {
        }

        /// <summary>
        /// Creates a new <see cref="StandardDBConnectionInfo"/> that is a clone of the current object.
        /// All properties of the new object will be references to the same child objects as the original, 
        /// so changes to an instance will be reflected in both.
        /// </summary>
        /// <returns>A new <see cref="StandardDBConnectionInfo"/> that is a clone of the current object.</returns>
        public new StandardDBConnectionInfo ShallowCopy()
        {
            // The copy shares InstanceConnectionInfo and any other referenced members with this
            // object, and the cast is always valid for this sealed type.
            return (StandardDBConnectionInfo)MemberwiseClone();
        }
        /// <summary>
        /// Creates a new <see cref="StandardDBConnectionInfo"/> that is a deep copy of the current object.
        /// All the references to child objects (such as InstanceConnectionInfo) will be deep copied as well.  
        /// </summary>
        /// <returns>A new <see cref="StandardDBConnectionInfo"/> that is a complete copy of the 
        /// current object.</returns>
        public new StandardDBConnectionInfo DeepCopy()
        {
            // The memberwise copy brings over the database name and all other fields before the
            // instance details are replaced.
            StandardDBConnectionInfo connectionInfo = (StandardDBConnectionInfo)MemberwiseClone();
            // This separates the server details of the copy from the original. It throws a
            // NullReferenceException when InstanceConnectionInfo is null, for example after the
            // parameterless constructor.
            connectionInfo.InstanceConnectionInfo = this.InstanceConnectionInfo.DeepCopy();
            return connectionInfo;
        }

        /// <summary>
        /// Returns a new <see cref="StandardDBConnectionInfo" /> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="StandardDBConnectionInfo" /> object that is a copy of this instance.</returns>
        protected override ConnectionInfo ShallowClone()
        {
            // Routing the base shallow clone through ShallowCopy keeps the two entry points
            // equivalent.
            return ShallowCopy();
        }
        /// <summary>
        /// Returns a new <see cref="StandardDBConnectionInfo" /> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="StandardDBConnectionInfo" /> object that is a copy of this instance.</returns>
        protected override ConnectionInfo DeepClone()
        {
            // This makes a deep clone requested through ConnectionInfo also duplicate the instance
            // details.
            return DeepCopy();
        }
    }
}
