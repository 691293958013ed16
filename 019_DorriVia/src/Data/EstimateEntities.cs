using System.Linq;

namespace DorriVia.Data
{
	/// <summary>
	/// Contains all of the entities read from an estimate.
	/// </summary>
	public sealed class EstimateEntities : EstimateOrStandardDBEntities
	{
		private EstimateAddonEntityCollection addons;
		private EstimateAddonBasisEntityCollection addonBases;
		private SpreadsheetSequenceEntityCollection spreadsheetSequences;
		private StandardDBLinkEntityCollection standardDBLinks;
		private LocationEntityCollection locations;
		private AlternateEntityCollection alternates;
		private NamedNoteEntityCollection namedNotes;

		/// <summary>
		/// Initializes a new instance of the <see cref="EstimateEntities"/> class.
		/// </summary>
		public EstimateEntities() : base(new EstimateHeaderEntities()) { }

		/// <summary>
		/// Gets or sets the entities which deal with the header info of the estimate.
		/// </summary>
		public new EstimateHeaderEntities Headers
		{
			// The cast holds only while headers are assigned as EstimateHeaderEntities. The
			// constructor and the setter below always do that, but a different header type stored
			// through the base property would make it throw.
			get { return (EstimateHeaderEntities)base.Headers; }
			// Null is replaced with an empty header set, so this getter and EstimateInfo never
			// dereference null.
			internal set { base.Headers = value ?? new EstimateHeaderEntities(); }
		}

		/// <summary>
		/// Gets or sets the estimate-specific connection information.
		/// </summary>
		/// <value>The connection info.</value>
		public new EstimateConnectionInfo ConnectionInfo
		{
			// The setter accepts only EstimateConnectionInfo, which keeps this cast valid for
			// values assigned here. Any other type stored through the base property would make it
			// throw.
			get { return (EstimateConnectionInfo)base.ConnectionInfo; }
			internal set { base.ConnectionInfo = value; }
		}

		/// <summary>
		/// Gets the Estimate/SDK project type.
		/// </summary>
		public EstimateInfo EstimateInfo { get { return Headers.EstimateInfo; } }

		/// <summary>
		/// Gets the spreadsheet sequences.
		/// </summary>
		/// <value>The spreadsheet sequences.</value>
		public SpreadsheetSequenceEntityCollection SpreadsheetSequences
		{
			get
			{
				// The read runs only while the field is null and lazy reading is enabled. Once a
				// non-null result is stored, later accesses return that same instance without
				// touching the store.
				if (IsSpreadsheetSequencesReadPending)
				{
					// A new service is built on each read, so the ReadOptions in force at access
					// time govern it, not those at construction.
					var service = new EstimateService(ConnectionInfo) { ReadOptions = ReadOptions, };
					SpreadsheetSequences = service.ReadSpreadsheetSequences();
				}

				// This getter has no empty fallback and the setter stores null as given. With lazy
				// reading off it returns null, and after a null read the next access reads again.
				return spreadsheetSequences;
			}
			internal set { spreadsheetSequences = value; }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="SpreadsheetSequences"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="SpreadsheetSequences"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsSpreadsheetSequencesReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsSpreadsheetSequencesReadPending { get { return (spreadsheetSequences == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the estimate's alternates.
		/// </summary>
		/// <value>The estimate's alternates.</value>
		public AlternateEntityCollection Alternates
		{
			get
			{
				// The result goes straight into the field; a null read is caught by the fallback
				// below.
				if (IsAlternatesReadPending)
				{
					var service = new AlternateService(ConnectionInfo) { ReadOptions = ReadOptions, };
					alternates = service.ReadAlternates();
				}

				// This handles lazy reading being off or the service returning null. Storing the
				// empty collection makes the field non-null, which ends the pending state for
				// good.
				if (alternates == null) Alternates = new AlternateEntityCollection();

				return alternates;
			}
			// Assigning null stores an empty collection. That also counts as read, so no lazy read
			// follows.
			internal set { alternates = value ?? new AlternateEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="Alternates"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="Alternates"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsAlternatesReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsAlternatesReadPending { get { return (alternates == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets or sets the estimate assemblies.
		/// </summary>
		/// <value>The estimate assemblies.</value>
		public new EstimateAssemblyEntityCollection Assemblies
		{
			// The base getter runs EnsureAssembliesLoaded first. The cast holds only if everything
			// stored through the base Assemblies setter is an EstimateAssemblyEntityCollection.
			get { return (EstimateAssemblyEntityCollection)base.Assemblies; }
			internal set { base.Assemblies = value ?? new EstimateAssemblyEntityCollection(); }
		}

		/// <summary>
		/// Gets or sets the estimate items.
		/// </summary>
		/// <value>The estimate items.</value>
		public new EstimateItemEntityCollection Items
		{
			get { return (EstimateItemEntityCollection)base.Items; }
			// As with Assemblies, null becomes an empty collection, which counts as read and
			// prevents any later lazy read.
			internal set { base.Items = value ?? new EstimateItemEntityCollection(); }
		}

		/// <summary>
		/// Gets the locations.
		/// </summary>
		/// <value>The locations.</value>
		public LocationEntityCollection Locations
		{
			get
			{
				if (IsLocationsReadPending)
				{
					var service = new LocationService(ConnectionInfo) { ReadOptions = ReadOptions, };
					locations = service.ReadLocations();
				}

				if (locations == null) Locations = new LocationEntityCollection();

				return locations;
			}
			internal set { locations = value ?? new LocationEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="Locations"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="Locations"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsLocationsReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsLocationsReadPending { get { return (locations == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the named notes.
		/// </summary>
		/// <value>The named notes.</value>
		public NamedNoteEntityCollection NamedNotes
		{
			get
			{
				if (IsNamedNotesReadPending)
				{
					var service = new EstimateService(ConnectionInfo) { ReadOptions = ReadOptions, };
					namedNotes = service.ReadNamedNotes();
				}

				if (namedNotes == null) NamedNotes = new NamedNoteEntityCollection();

				return namedNotes;
			}
			internal set { namedNotes = value ?? new NamedNoteEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="NamedNotes"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="NamedNotes"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsNamedNotesReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsNamedNotesReadPending { get { return (namedNotes == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the standard database links.
		/// </summary>
		/// <value>The standard database links.</value>
		public StandardDBLinkEntityCollection StandardDBLinks
		{
			get
			{
				if (IsStandardDBLinksReadPending)
				{
					var service = new StandardDBLinkService(ConnectionInfo) { ReadOptions = ReadOptions, };
					standardDBLinks = service.ReadStandardDBLinks();
				}

				if (standardDBLinks == null) StandardDBLinks = new StandardDBLinkEntityCollection();

				return standardDBLinks;
			}
			internal set { standardDBLinks = value ?? new StandardDBLinkEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="StandardDBLinks"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="StandardDBLinks"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsStandardDBLinksReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsStandardDBLinksReadPending { get { return (standardDBLinks == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Internal, but it follows the same read-once, empty-fallback rule as the public
		/// collections.
		/// </summary>
		internal EstimateAddonEntityCollection Addons
		{
			get
			{
				if (IsAddonsReadPending)
				{
					var service = new EstimateService(ConnectionInfo) { ReadOptions = ReadOptions, };
					addons = service.ReadAddons();
				}

				if (addons == null) Addons = new EstimateAddonEntityCollection();

				return addons;
			}
			set { addons = value ?? new EstimateAddonEntityCollection(); }
		}
		internal bool IsAddonsReadPending { get { return (addons == null) && IsLazyReadingEnabled; } }

		internal EstimateAddonBasisEntityCollection AddonBases
		{
			get
			{
				if (IsAddonBasesReadPending)
				{
					var service = new EstimateService(ConnectionInfo) { ReadOptions = ReadOptions, };
					// Assigned through the setter, so a null read result is already replaced with
					// an empty collection here.
					AddonBases = service.ReadAddonBases();
				}

				if (addonBases == null) AddonBases = new EstimateAddonBasisEntityCollection();

				return addonBases;
			}
			set { addonBases = value ?? new EstimateAddonBasisEntityCollection(); }
		}
		internal bool IsAddonBasesReadPending { get { return (addonBases == null) && IsLazyReadingEnabled; } }

		internal override void VisitEntitiesInternal(IEntityVisitor visitor)
		{
			base.VisitEntitiesInternal(visitor);

			// Assemblies and Items are reached through their getters, which could load from the
			// store, so they are visited only once already read. With lazy reading off the guard
			// passes, and the getter merely stores an empty collection.
			if (!IsAssembliesReadPending) visitor.VisitEntities(Assemblies);
			if (!IsItemsReadPending) visitor.VisitEntities(Items);
			// The remaining collections are passed as raw fields, so visiting never triggers a
			// read; any not yet read are passed as null.
			visitor.VisitEntities(alternates);
			visitor.VisitEntities(addons);
			visitor.VisitEntities(addonBases);
			visitor.VisitEntities(standardDBLinks);
			visitor.VisitEntities(locations);
			visitor.VisitEntities(spreadsheetSequences);
			visitor.VisitEntities(namedNotes);
		}

		/// <summary>
		/// Ensures the assemblies are laoded.
		/// </summary>
		internal override void EnsureAssembliesLoaded()
		{
			// Only the setter and AssembliesNoLazyLoad may be used here. The Assemblies getter
			// calls this method and would recurse.
			if (IsAssembliesReadPending)
			{
				var service = new EstimateAssemblyService(ConnectionInfo) { ReadOptions = ReadOptions, };
				Assemblies = service.ReadAssemblies();
			}

			// Reached when lazy reading is off or the read returned null; on return the collection
			// is always non-null.
			if (AssembliesNoLazyLoad == null) Assemblies = new EstimateAssemblyEntityCollection();
		}

		/// <summary>
		/// Ensures the items are loaded
		/// </summary>
		internal override void EnsureItemsLoaded()
		{
			// As with assemblies, touch only ItemsNoLazyLoad and the setter; reading Items here
			// would recurse.
			if (IsItemsReadPending)
			{
				var service = new EstimateItemService(ConnectionInfo) { ReadOptions = ReadOptions, };
				Items = service.ReadItems();
			}

			if (ItemsNoLazyLoad == null) Items = new EstimateItemEntityCollection();
		}
	}
}
