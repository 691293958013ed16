/*
 * Adds three lazily loaded sections shared by estimate and standard database headers: crew,
 * general settings and user field names. Each getter calls an abstract Read method supplied by the
 * subclass and caches the result in a private field. Visiting reports those fields as they
 * currently stand.
 */
using DorriVia.Data;

namespace DorriVia.Data
{
	/// <summary>
	/// Base class for both estimate headers and standard db headers
	/// </summary>
	public abstract class EstimateOrStandardDBHeaderEntities : EstimateOrStandardDBOrAddressBookDBHeaderEntities
	{
		private CrewInfoEntity crewInfo;
        
        private GeneralSettingsInfoEntity generalSettingsInfo;

        private UserFieldNamesEntity userFieldNames;
		
		/// <summary>
		/// Each subclass fetches the section from its own data source; only the matching getter
		/// calls this, and only while a read is pending.
		/// </summary>
		internal abstract CrewInfoEntity ReadCrewInfo();

		internal abstract GeneralSettingsInfoEntity ReadGeneralSettingsInfo();

		internal abstract UserFieldNamesEntity ReadUserFieldNames();

		public CrewInfoEntity CrewInfo
		{
			
			get
			{
				// Reads only on first access with lazy reading on; a null result leaves the field
				// empty, so the next get reads again.
				if (IsCrewInfoReadPending)
				{
					this.CrewInfo = ReadCrewInfo();
				}
				return crewInfo;
			}
			internal set
			{
				crewInfo = value;
			}
		}
		
		public bool IsCrewInfoReadPending
		{
			
			get
			{
				// False once a value is cached, when there is no connection, or when ReadOptions
				// turns lazy reading off. In those cases the getter returns the field unchanged,
				// possibly null.
				return crewInfo == null && IsLazyReadingEnabled;
			}
		}
        public GeneralSettingsInfoEntity GeneralSettingsInfo
        {

            get
            {
                if (IsGeneralSettingsInfoReadPending)
                {
                    this.GeneralSettingsInfo = ReadGeneralSettingsInfo();
                }
                return generalSettingsInfo;
            }
            internal set
            {
                generalSettingsInfo = value;
            }
        }

        public bool IsGeneralSettingsInfoReadPending
        {

            get
            {
                return generalSettingsInfo == null && IsLazyReadingEnabled;
            }
        }

        public UserFieldNamesEntity UserFieldNames
        {

            get
            {
                if (IsUserFieldNamesReadPending)
                {
                    this.UserFieldNames = ReadUserFieldNames();
                }
                return userFieldNames;
            }
            internal set
            {
                userFieldNames = value;
            }
        }

        public bool IsUserFieldNamesReadPending
        {

            get
            {
                return userFieldNames == null && IsLazyReadingEnabled;
            }
        }


        /// <summary>
        /// Passes the cached fields, not the properties, so visiting never triggers a read; base
        /// entities are visited first.
        /// </summary>
        internal override void VisitEntitiesInternal(IEntityVisitor visitor)
		{
            base.VisitEntitiesInternal(visitor);
			visitor.VisitEntity(crewInfo, e => { });
            visitor.VisitEntity(generalSettingsInfo, e => { });
            visitor.VisitEntity(userFieldNames, e => { });
		}
	}
}
