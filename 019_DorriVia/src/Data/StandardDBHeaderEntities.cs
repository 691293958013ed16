
/*
 * Holds the StandardDB header entities and answers the reads the base class requests. Every read
 * goes through a new StandardDBService built from the current connection and read options.
 * Construct info is the one member read lazily here. The build, crew, general settings and user
 * field name overrides call the service directly on each call.
 */
namespace DorriVia.Data
{
    /// <summary>
    /// A container for StandardDB header entities. A reference to this class is returned from calls such as from StandardDBService.ReadAllHeaderEntities
    /// </summary>
    public sealed class StandardDBHeaderEntities : EstimateOrStandardDBHeaderEntities
    {
        private ConstructInfoEntity constructInfo;

        public new StandardDBConnectionInfo ConnectionInfo
        {
            get { return (StandardDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        /// <summary>
        /// The setter keeps null and there is no empty fallback. A read that returns null leaves
        /// the member pending, so the next get reads again.
        /// </summary>
        internal ConstructInfoEntity ConstructInfo
        {
            get 
            {
                if (this.IsConstructInfoReadPending)
                {
                    StandardDBService service = this.CreateService();
                    this.ConstructInfo = service.ReadConstructInfo();
                }
                return this.constructInfo; 
            }
            set { this.constructInfo = value; }
        }
        internal bool IsConstructInfoReadPending 
        {
            get { return this.constructInfo == null && IsLazyReadingEnabled; }
        }
        
        internal override BuildInfoEntity ReadBuildInfo()
        {
            return this.CreateService().ReadBuildInfo();
        }

        internal override CrewInfoEntity ReadCrewInfo()
        {
            return this.CreateService().ReadCrewInfo();
        }

        internal override GeneralSettingsInfoEntity ReadGeneralSettingsInfo()
        {
            return this.CreateService().ReadGeneralSettingsInfo();
        }

        internal override UserFieldNamesEntity ReadUserFieldNames()
        {
            return this.CreateService().ReadUserFieldNames();
        }

        internal override void VisitEntitiesInternal(IEntityVisitor visitor)
        {
            base.VisitEntitiesInternal(visitor);
            // Passes the field, not the property, so visiting never starts the construct info
            // read; the delegate passed with it has an empty body.
            visitor.VisitEntity<ConstructInfoEntity>(this.constructInfo, delegate { });            
        }

        /// <summary>
        /// Builds a new service on every call; this class keeps no service between reads.
        /// </summary>
        private StandardDBService CreateService()
        {
            return new StandardDBService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
        }
    }
}
