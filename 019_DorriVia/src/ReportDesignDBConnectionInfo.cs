namespace DorriVia
{
    /// <summary>
    /// Contains connection information that DorriVia can use for connecting
    /// to a Report Design database.
    /// </summary>
    public sealed class ReportDesignDBConnectionInfo : DBConnectionInfo
    {
        /// <summary>
        /// Creates a new instance of ReportDesignDBConnectionInfo with properties set to their default values.
        /// </summary>
        public ReportDesignDBConnectionInfo()
        {
        }

        /// <summary>
        /// Creates a new instance of ReportDesignDBConnectionInfo using the specified connection information.
        /// </summary>
        /// <param name="instanceConnectionInfo">The connection information of the instance.</param>
        public ReportDesignDBConnectionInfo(InstanceConnectionInfo instanceConnectionInfo)
            : base(instanceConnectionInfo)
        {
        }

        /// <summary>
        /// Creates a new instance of ReportDesignDBConnectionInfo using the specified instance connection information.
        /// </summary>
        /// <param name="instanceConnectionInfo">The connection information of the instance that the database is part of.</param>
        /// <param name="databaseName">The name of the database.</param>
        public ReportDesignDBConnectionInfo(InstanceConnectionInfo instanceConnectionInfo, string databaseName)
            : base(instanceConnectionInfo, databaseName)
        {
        }

        /// <summary>
        /// Creates a new <see cref="ReportDesignDBConnectionInfo"/> that is a clone of the current object.
        /// All properties of the new object will be references to the same child objects as the original, 
        /// so changes to an instance will be reflected in both.
        /// </summary>
        /// <returns>A new <see cref="ReportDesignDBConnectionInfo"/> that is a clone of the current object.</returns>
        public new ReportDesignDBConnectionInfo ShallowCopy()
        {
            // MemberwiseClone copies every field of this object as it stands, so the copy shares
            // the same InstanceConnectionInfo and any other reference-typed members. The cast
            // cannot fail because the class is sealed and MemberwiseClone keeps the runtime type.
            return (ReportDesignDBConnectionInfo)MemberwiseClone();
        }
        /// <summary>
        /// Creates a new <see cref="ReportDesignDBConnectionInfo"/> that is a deep copy of the current object.
        /// All the references to child objects (such as InstanceConnectionInfo) will be deep copied as well.  
        /// </summary>
        /// <returns>A new <see cref="ReportDesignDBConnectionInfo"/> that is a complete copy of the 
        /// current object.</returns>
        public new ReportDesignDBConnectionInfo DeepCopy()
        {
            // Start from a memberwise copy so every value field and the database name carry over,
            // then replace the shared instance details below.
            ReportDesignDBConnectionInfo connectionInfo = (ReportDesignDBConnectionInfo)MemberwiseClone();
            // Without this line the copy would still point at the original InstanceConnectionInfo,
            // and editing the server details on one object would change both. If
            // InstanceConnectionInfo is null, this line throws a NullReferenceException, so a
            // default-constructed object cannot be deep copied until it is set.
            connectionInfo.InstanceConnectionInfo = this.InstanceConnectionInfo.DeepCopy();
            // Only InstanceConnectionInfo is duplicated here; any other reference held by the base
            // class stays shared with the original.
            return connectionInfo;
        }

        /// <summary>
        /// Returns a new <see cref="ReportDesignDBConnectionInfo" /> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="ReportDesignDBConnectionInfo" /> object that is a copy of this instance.</returns>
        protected override ConnectionInfo ShallowClone()
        {
            // Callers that hold only a ConnectionInfo reach this type's shallow copy through this
            // override, so both paths give the same result.
            return ShallowCopy();
        }
        /// <summary>
        /// Returns a new <see cref="ReportDesignDBConnectionInfo" /> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="ReportDesignDBConnectionInfo" /> object that is a copy of this instance.</returns>
        protected override ConnectionInfo DeepClone()
        {
            // The base type's deep clone is routed here so that code holding a ConnectionInfo
            // still gets the InstanceConnectionInfo duplicated.
            return DeepCopy();
        }
    }
}
