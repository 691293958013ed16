using System.ComponentModel;
using System.Globalization;
using DorriVia.Database;

namespace DorriVia.Models
{
	/// <summary>
	/// Represents a catalog of assemblies, items and other costing elements.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class Catalog
	{
		/// <summary>
		/// Creates a new <see cref="Catalog"/>
		/// </summary>
		public Catalog()
		{
		}

		/// <summary>
		/// Creates a new <see cref="Catalog"/> with the provided <see cref="EstimateDBConnectionInfo"/>.
		/// </summary>
		/// <param name="estimateDBConnectionInfo"></param>
		public Catalog(EstimateDBConnectionInfo estimateDBConnectionInfo)
		{
			// A null argument is replaced by a fresh connection info with a 15 second connect and
			// 120 second command timeout, so a catalog never holds null here.
			if (estimateDBConnectionInfo == null)
			{
				estimateDBConnectionInfo = new EstimateDBConnectionInfo();
				estimateDBConnectionInfo.InstanceConnectionInfo.ConnectionTimeoutSeconds = 15;
				estimateDBConnectionInfo.InstanceConnectionInfo.CommandTimeoutSeconds = 120;
			}

			EstimateDBConnectionInfo = estimateDBConnectionInfo;
		}

		/// <summary>
		/// Gets the estimate database connection for this catalog.
		/// </summary>
		public EstimateDBConnectionInfo EstimateDBConnectionInfo { get; } = SqlSessionInfo.EstimateDBConnectionInfo;

		/// <summary>
		/// Gets the name for this catalog.
		/// </summary>
		public string Name
		{
			get
			{
				// Produces "database (instance)", e.g. "Estimates (SQLEXPRESS)".
				return string.Format(CultureInfo.CurrentCulture, "{0} ({1})", EstimateDBConnectionInfo.Name, EstimateDBConnectionInfo.InstanceConnectionInfo.Name);
			}
		}
	}
}
