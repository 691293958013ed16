/*
 * Roots the header hierarchy by holding the connection and read options that decide whether
 * sections load lazily. It loads build info lazily through the subclass's ReadBuildInfo.
 * Subclasses extend VisitEntitiesInternal to report their own sections.
 */
using System;

namespace DorriVia.Data
{
	/// <summary>
	/// Base class for both estimate headers, standard db headers and address book db headers.
	/// </summary>
	public abstract class EstimateOrStandardDBOrAddressBookDBHeaderEntities : IEntityContainer
	{
		private BuildInfoEntity buildInfo;
		
		internal abstract BuildInfoEntity ReadBuildInfo();
		
		public ConnectionInfo ConnectionInfo
		{
			
			get;
			internal set;
		}
		
		public EntityReadOptions ReadOptions
		{
			
			get;
			set;
		}
		
		public bool IsWritePending
		{
			
			get
			{
				return Entity.GetIsWritePending(this);
			}
		}

		public BuildInfoEntity BuildInfo
		{
			
			get
			{
				// Reads once while pending; a null result keeps the read pending for the next
				// access.
				if (IsBuildInfoReadPending)
				{
					this.BuildInfo = ReadBuildInfo();
				}
				return buildInfo;
			}
			internal set
			{
				buildInfo = value;
			}
		}

		public bool IsBuildInfoReadPending
		{
			

			get
			{
				return buildInfo == null && IsLazyReadingEnabled;
			}
		}
		
		internal bool IsLazyReadingEnabled
		{
			
			get
			{
				return this.ConnectionInfo != null &&
					(ReadOptions == null || ReadOptions.LazyReadingEnabled);
			}
		}

		void IEntityContainer.VisitEntities(IEntityVisitor visitor)
		{
			if (visitor == null)
			{
				throw new ArgumentNullException("visitor");
			}
			VisitEntitiesInternal(visitor);
			// Goes through the property, unlike VisitEntitiesInternal, so this can load build info
			// when a read is pending; build info is thus visited once from the field and again
			// here.
			visitor.VisitEntity(this.BuildInfo, e => { });
		}

		internal virtual void VisitEntitiesInternal(IEntityVisitor visitor)
		{
			// Overrides call this first, so build info is visited before any subclass section.
			visitor.VisitEntity(buildInfo, e => { });
		}
	}
}
