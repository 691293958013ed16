/*
 * Serves as the base for the top-level estimate, standard database and address book containers. It
 * holds a header object plus connection and read options, and forwards entity visits to that
 * header.
 */
using System;

namespace DorriVia.Data
{
	/// <summary>
	/// Base class for both estimates, standard databases and address book database.
	/// </summary>
	public abstract class EstimateOrStandardDBOrAddressBookDBEntities : IEntityContainer
	{
		internal EstimateOrStandardDBOrAddressBookDBEntities
			(EstimateOrStandardDBOrAddressBookDBHeaderEntities headers)
		{
			this.Headers = headers;
		}

		public EstimateOrStandardDBOrAddressBookDBHeaderEntities Headers
		{
			get;
			internal set;
		}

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

		/// <summary>
		/// Requires a connection; a null ReadOptions counts as enabled, so lazy reading is the
		/// default.
		/// </summary>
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
			// Rejects a null visitor before any entity is visited.
			if (visitor == null)
			{
				throw new ArgumentNullException("visitor");
			}
			VisitEntitiesInternal(visitor);
		}

		internal virtual void VisitEntitiesInternal(IEntityVisitor visitor)
		{
			// A container without headers visits nothing; the cast is needed because the header
			// implements VisitEntities explicitly.
			if (Headers != null)
			{
				((IEntityContainer) Headers).VisitEntities(visitor);
			}
		}
	}
}
