using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DorriVia.Catalog
{
	/// <summary>
	/// Settings that apply to an instance (estimate database server).
	/// </summary>
    [Serializable,
    XmlRoot("SqlCatalogInstanceUserSettings", Namespace="")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class CatalogInstanceUserSettings
	{
		/// <summary>
		/// The name of the instance (estimate database server).
		/// </summary>
		[XmlAttribute("Instance")]
		public string Instance
		{
			get;
			set;
		}

		/// <summary>
		/// The name of the estimate database.
		/// </summary>
		[XmlAttribute("EstimateDBName")]
		public string EstimateDBName
		{
			get;
			set;
		}

		/// <summary>
		/// Collection of <see cref="CatalogMostRecentItem" />.
		/// </summary>
		public CatalogMostRecentItemCollection MostRecentItems
		{
			// No XmlAttribute is applied here, so this collection, like the ones below, serializes
			// as a child element. Any of them may deserialize as null when absent.
			get;
			set;
		}

		/// <summary>
		/// Collection of most recent/frequent Estimate branch paths.
		/// </summary>
		public Collection<string> MostRecentEstimateBranchPaths
		{
			get;
			set;
		}

		/// <summary>
		/// Collection of most recent/frequent Standard DB branch paths.
		/// </summary>
		public Collection<string> MostRecentStandardDBBranchPaths
		{
			get;
			set;
		}

        /// <summary>
        /// Collection of most recent/frequent Report Manager Report paths.
        /// </summary>
        public Collection<string> MostRecentReportManagerPaths
        {
            get;
            set;
        }

		/// <summary>
		/// Collection of most recent/frequent External Report Configuration branch paths.
		/// </summary>
		public Collection<string> MostRecentExternalReportDBConfigurationBranchPaths
		{
			get;
			set;
		}

		/// <summary>
		/// Collection of user estimate branch state.
		/// {branch path, whether to use the default branch (true) or not (false)}
		/// </summary>
		public CatalogBranchStateCollection UserEstimateBranchStates
		{
			// Each entry pairs a branch path with a flag. True means use the default branch, false
			// means use the stored path.
			get;
			set;
		}

		/// <summary>
		/// Collection of user standard db branch state.
		/// {branch path, whether to use the default branch (true) or not (false)}
		/// </summary>
		public CatalogBranchStateCollection UserStandardDBBranchStates
		{
			get;
			set;
		}

        /// <summary>
        /// Collection of user report manager branch state.
        /// {branch path, whether to use the default branch (true) or not (false)}
        /// </summary>
        public CatalogBranchStateCollection UserReportManagerBranchStates
        {
            get;
            set;
        }

		/// <summary> 
		/// Collection of user external report config branch state.
		/// {branch path, whether to use the default branch (true) or not (false)}
		/// </summary>
		public CatalogBranchStateCollection UserExternalReportDBConfigurationBranchStates
		{
			get;
			set;
		}

        /// <summary>
        /// Sets connection information for the instance.
        /// </summary>
        /// <param name="connectionInfo">The new connection information.</param>
        internal void UpdateConnectionInfo(EstimateDBConnectionInfo connectionInfo)
        {
            // The null check comes before both assignments, so a failed call leaves Instance and
            // EstimateDBName unchanged.
            if (connectionInfo == null)
                throw new ArgumentNullException(nameof(connectionInfo));

            // Instance takes the server name and EstimateDBName takes the database name, which
            // together identify which settings record applies.
            Instance = connectionInfo.InstanceConnectionInfo.Name;
            EstimateDBName = connectionInfo.Name;
        }
	}
}
