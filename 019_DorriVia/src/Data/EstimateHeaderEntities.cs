/*
 * Represents an estimate header whose cover page, project and totals sections load on first access
 * through an EstimateService. The Read overrides supply the crew, settings, field names and build
 * info that the base classes load lazily. Each read builds a new service from the current
 * connection and read options. Without a connection, lazy reading is off, and the getters return
 * only what was assigned.
 */
using DorriVia.Data;

namespace DorriVia.Data
{
	///<summary>
	///This object corresponds to a row in the Estimate table in the ED database. The estimate header is used to represent an ED estimate, which contains all
	///estimate specific information. Currently all rows are read. This object is read-only.
	///</summary>
	public sealed class EstimateHeaderEntities : EstimateOrStandardDBHeaderEntities
	{
		/// <summary>
		/// Null means not yet read or not assigned; the getter reads it only while lazy reading is
		/// enabled.
		/// </summary>
		private CoverPageInfoEntity coverPageInfo;
		
		private ProjectInfoEntity projectInfo;
		
		private TotalsInfoEntity totalsInfo;
		
		/// <summary>
		/// Hides the base property with the estimate type; the getter's cast throws
		/// InvalidCastException if the base holds a ConnectionInfo of another type, while null
		/// passes through as null.
		/// </summary>
		new public EstimateConnectionInfo ConnectionInfo
		{
			
			get
			{
				return (EstimateConnectionInfo) base.ConnectionInfo;
			}
			internal set
			{
				base.ConnectionInfo = value;
			}
		}

		public EstimateInfo EstimateInfo
		{
			
			get; internal set;
		}
		
		public CoverPageInfoEntity CoverPageInfo
		{
			
			get
			{
				// The setter caches the result, so later gets skip the read; if the service
				// returns null the field stays null and the next get reads again.
				if (IsCoverPageInfoReadPending)
				{
					var service = CreateService();
					this.CoverPageInfo = service.ReadCoverPageInfo();
				}
				return coverPageInfo;
			}
			internal set
			{
				coverPageInfo = value;
			}
		}
		
		/// <summary>
		/// True only when nothing is cached and lazy reading is on, meaning a connection is set and
		/// ReadOptions is null or permits it.
		/// </summary>
		public bool IsCoverPageInfoReadPending
		{
			
			get
			{
				return coverPageInfo == null && IsLazyReadingEnabled;
			}
		}
		
		public ProjectInfoEntity ProjectInfo
		{
			
			get
			{
				if (IsProjectInfoReadPending)
				{
					var service = CreateService();
					this.ProjectInfo = service.ReadProjectInfo();
				}
				return projectInfo;
			}
			internal set
			{
				projectInfo = value;
			}
		}
		
		public bool IsProjectInfoReadPending
		{
			
			get
			{
				return projectInfo == null && IsLazyReadingEnabled;
			}
		}

		public TotalsInfoEntity TotalsInfo
		{
			
			get
			{
				if (IsTotalsInfoReadPending)
				{
					RefreshTotalsInfo();
				}
				return totalsInfo;
			}
			internal set
			{
				totalsInfo = value;
			}
		}

		public bool IsTotalsInfoReadPending
		{
			

			get
			{
				return totalsInfo == null && IsLazyReadingEnabled;
			}
		}

		/// <summary>
		/// Always reads, even when totals are already loaded, and replaces the cached value; the
		/// TotalsInfo getter also uses it for the first load.
		/// </summary>
		public void RefreshTotalsInfo()
		{
			var service = CreateService();
			this.TotalsInfo = service.ReadTotalsInfo();
		}

		/// <summary>
		/// Supplies the base classes' lazy loads with estimate data through a fresh
		/// EstimateService.
		/// </summary>
		internal override BuildInfoEntity ReadBuildInfo()
		{
			return CreateService().ReadBuildInfo();
		}

		internal override CrewInfoEntity ReadCrewInfo()
		{
			return CreateService().ReadCrewInfo();
		}

		internal override GeneralSettingsInfoEntity ReadGeneralSettingsInfo()
		{
			return CreateService().ReadGeneralSettingsInfo();
		}

		internal override UserFieldNamesEntity ReadUserFieldNames()
		{
			return CreateService().ReadUserFieldNames();
		}

		/// <summary>
		/// Visits the fields rather than the properties, so walking entities starts no read and
		/// passes null for any section not loaded; base sections are visited first.
		/// </summary>
		internal override void VisitEntitiesInternal(IEntityVisitor visitor)
		{
			base.VisitEntitiesInternal(visitor);
			visitor.VisitEntity(coverPageInfo, e => { });
			visitor.VisitEntity(projectInfo, e => { });
			visitor.VisitEntity(totalsInfo, e => { });
		}


		private EstimateService CreateService()
		{
			// Copies ReadOptions onto each new service so its reads follow the header's current
			// options.
			return new EstimateService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
		}
	}
}
