using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DorriVia.Data
{
	/// <summary>
	/// Contains all of the entities read from an estimate or standard database.
	/// </summary>
	public abstract class EstimateOrStandardDBEntities : EstimateOrStandardDBOrAddressBookDBEntities
	{
		/// <summary>
		/// Each field stays null until its collection is read or assigned. Null combined with lazy
		/// reading enabled is exactly what marks a read as pending.
		/// </summary>
		private AlternateStatusEntityCollection alternateStatuses;
		private AssemblyAttachmentEntityCollection assemblyAttachments;
		private CityCostIndexEntityCollection cityCostIndexes;
		private CrewResourceEntityCollection crewResources;
		private CrewEntityCollection crews;
		private ItemAttachmentEntityCollection itemAttachments;
		private MaterialClassEntityCollection materialClasses;
		private PhaseEntityCollection phases;
		private RateTableColumnHeadingEntityCollection noRateTableColumnHeadings;
		private RateTableEntityCollection rateTables;
		private SubcategoryEntityCollection subcategories;
		private UnitEntityCollection units;
		private WbsDefinitionEntityCollection wbsDefinitions;
		private XmlValueEntityCollection xmlValues;

		/// <summary>
		/// Called by the Assemblies getter, which then returns AssembliesNoLazyLoad as is. An
		/// implementation should leave it non-null, and must not read Assemblies itself or it
		/// recurses.
		/// </summary>
		internal abstract void EnsureAssembliesLoaded();
		/// <summary>
		/// The same contract holds for ItemsNoLazyLoad and the Items getter.
		/// </summary>
		internal abstract void EnsureItemsLoaded();

		/// <summary>
		/// Internal, so only types in this assembly can derive, even though the class is public.
		/// </summary>
		internal EstimateOrStandardDBEntities(EstimateOrStandardDBHeaderEntities headers) : base(headers) { }

		/// <summary>
		/// Gets or sets the entities which deal with the header info of the estimate or standarddb.
		/// </summary>
		public new EstimateOrStandardDBHeaderEntities Headers { get { return (EstimateOrStandardDBHeaderEntities)base.Headers; } internal set { base.Headers = value; } }

		/// <summary>
		/// Gets the alternate statuses.
		/// </summary>
		/// <value>The alternate statuses.</value>
		public AlternateStatusEntityCollection AlternateStatuses
		{
			get
			{
				if (IsAlternateStatusesReadPending)
				{
					var service = new AlternateService(ConnectionInfo) { ReadOptions = ReadOptions, };
					alternateStatuses = service.ReadAlternateStatuses();
				}

				// This handles lazy reading being off or a null read. The stored empty collection
				// ends the pending state, so the store is not queried again.
				if (alternateStatuses == null) AlternateStatuses = new AlternateStatusEntityCollection();

				return alternateStatuses;
			}
			internal set { alternateStatuses = value ?? new AlternateStatusEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="AlternateStatuses"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="AlternateStatuses"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsAlternateStatusesReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsAlternateStatusesReadPending { get { return (alternateStatuses == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the assemblies.
		/// </summary>
		/// <value>The assemblies.</value>
		public IEnumerable<AssemblyEntity> Assemblies
		{
			get
			{
				// Loading is delegated because each derived type picks its own service and
				// concrete collection type.
				EnsureAssembliesLoaded();
				return AssembliesNoLazyLoad;
			}
			// Unlike the other setters, null is stored as given, which makes the assemblies read
			// pending again on the next access.
			internal set { AssembliesNoLazyLoad = value; }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="Assemblies"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="Assemblies"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsAssembliesReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsAssembliesReadPending { get { return (AssembliesNoLazyLoad == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the assembly attachments.
		/// </summary>
		/// <value>The assembly attachments.</value>
		public AssemblyAttachmentEntityCollection AssemblyAttachments
		{
			get
			{
				if (IsAssemblyAttachmentsReadPending)
				{
					AssemblyService service;

					// Estimate connections use the estimate service. Any other connection is cast
					// to StandardDBConnectionInfo, which throws for a non-null connection of a
					// third type.
					var estimateConnectionInfo = ConnectionInfo as EstimateConnectionInfo;
					if (estimateConnectionInfo != null)
					{
						service = new EstimateAssemblyService(estimateConnectionInfo) { ReadOptions = ReadOptions, };
					}
					else
					{
						service = new StandardDBAssemblyService((StandardDBConnectionInfo)ConnectionInfo) { ReadOptions = ReadOptions, };
					}

					// A null result is caught by the fallback below.
					assemblyAttachments = service.ReadAssemblyAttachments();
				}

				if (assemblyAttachments == null) AssemblyAttachments = new AssemblyAttachmentEntityCollection();

				return assemblyAttachments;
			}
			internal set { assemblyAttachments = value ?? new AssemblyAttachmentEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="AssemblyAttachments"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="AssemblyAttachments"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsAssemblyAttachmentsReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsAssemblyAttachmentsReadPending { get { return (assemblyAttachments == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the city cost indexes.
		/// </summary>
		/// <value>The city cost indexes.</value>
		public CityCostIndexEntityCollection CityCostIndexes
		{
			get
			{
				if (IsCityCostIndexesReadPending)
				{
					var service = new CityCostIndexService(ConnectionInfo) { ReadOptions = ReadOptions, };
					// Assigned through the setter, so a null read result is already replaced with
					// an empty collection here.
					CityCostIndexes = service.ReadCityCostIndexes();
				}

				if (cityCostIndexes == null) CityCostIndexes = new CityCostIndexEntityCollection();

				return cityCostIndexes;
			}
			internal set { cityCostIndexes = value ?? new CityCostIndexEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="CityCostIndexes"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="CityCostIndexes"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsCityCostIndexesReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsCityCostIndexesReadPending { get { return (cityCostIndexes == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the crew resources.
		/// </summary>
		/// <value>The crew resources.</value>
		public CrewResourceEntityCollection CrewResources
		{
			get
			{
				if (IsCrewResourcesReadPending)
				{
					// CrewResources, Crews, NoRateTableColumnHeadings and RateTables all come from
					// CrewService. Each access still builds its own service and runs its own read.
					var service = new CrewService(ConnectionInfo) { ReadOptions = ReadOptions, };
					CrewResources = service.ReadCrewResources();
				}

				if (crewResources == null) CrewResources = new CrewResourceEntityCollection();

				return crewResources;
			}
			internal set { crewResources = value ?? new CrewResourceEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="CrewResources"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="CrewResources"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsCrewResourcesReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsCrewResourcesReadPending { get { return (crewResources == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the crews.
		/// </summary>
		/// <value>The crews.</value>
		public CrewEntityCollection Crews
		{
			get
			{
				if (IsCrewsReadPending)
				{
					var service = new CrewService(ConnectionInfo) { ReadOptions = ReadOptions, };
					Crews = service.ReadCrews();
				}

				if (crews == null) Crews = new CrewEntityCollection();

				return crews;
			}
			internal set { crews = value ?? new CrewEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="Crews"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="Crews"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsCrewsReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsCrewsReadPending { get { return (crews == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the item attachments.
		/// </summary>
		/// <value>The item attachments.</value>
		public ItemAttachmentEntityCollection ItemAttachments
		{
			get
			{
				if (IsItemAttachmentsReadPending)
				{
					ItemService service;

					// The same connection switch as for assembly attachments applies: estimate, or
					// else cast to standard database.
					var estimateConnectionInfo = ConnectionInfo as EstimateConnectionInfo;
					if (estimateConnectionInfo != null)
					{
						service = new EstimateItemService(estimateConnectionInfo) { ReadOptions = ReadOptions, };
					}
					else
					{
						service = new StandardDBItemService((StandardDBConnectionInfo)ConnectionInfo) { ReadOptions = ReadOptions, };
					}

					itemAttachments = service.ReadItemAttachments();
				}

				if (itemAttachments == null) ItemAttachments = new ItemAttachmentEntityCollection();

				return itemAttachments;
			}
			internal set { itemAttachments = value ?? new ItemAttachmentEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="ItemAttachments"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="ItemAttachments"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsItemAttachmentsReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsItemAttachmentsReadPending { get { return (itemAttachments == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the items.
		/// </summary>
		/// <value>The items.</value>
		public IEnumerable<ItemEntity> Items
		{
			get
			{
				EnsureItemsLoaded();
				return ItemsNoLazyLoad;
			}
			// Null is stored as given, which makes the items read pending again on the next
			// access.
			internal set { ItemsNoLazyLoad = value; }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="Items"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="Items"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsItemsReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsItemsReadPending { get { return (ItemsNoLazyLoad == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the material classes.
		/// </summary>
		/// <value>The material classes.</value>
		public MaterialClassEntityCollection MaterialClasses
		{
			get
			{
				if (IsMaterialClassesReadPending)
				{
					ItemService service;

					// Material classes come from the item service, so they follow the same
					// connection switch as item attachments.
					var estimateConnectionInfo = ConnectionInfo as EstimateConnectionInfo;
					if (estimateConnectionInfo != null)
					{
						service = new EstimateItemService(estimateConnectionInfo) { ReadOptions = ReadOptions, };
					}
					else
					{
						service = new StandardDBItemService((StandardDBConnectionInfo)ConnectionInfo) { ReadOptions = ReadOptions, };
					}

					MaterialClasses = service.ReadMaterialClasses();
				}

				if (materialClasses == null) MaterialClasses = new MaterialClassEntityCollection();

				return materialClasses;
			}
			internal set { materialClasses = value ?? new MaterialClassEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="MaterialClasses"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="MaterialClasses"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsMaterialClassesReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsMaterialClassesReadPending { get { return (materialClasses == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the no-rate table column headings.
		/// </summary>
		/// <value>The no-rate table column headings.</value>
		public RateTableColumnHeadingEntityCollection NoRateTableColumnHeadings
		{
			get
			{
				if (IsNoRateTableColumnHeadingsReadPending)
				{
					var service = new CrewService(ConnectionInfo) { ReadOptions = ReadOptions, };
					NoRateTableColumnHeadings = service.ReadNoRateTableColumnHeadings();
				}

				if (noRateTableColumnHeadings == null) NoRateTableColumnHeadings = new RateTableColumnHeadingEntityCollection();

				return noRateTableColumnHeadings;
			}
			internal set { noRateTableColumnHeadings = value ?? new RateTableColumnHeadingEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="NoRateTableColumnHeadings"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="NoRateTableColumnHeadings"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsNoRateTableColumnHeadingsReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsNoRateTableColumnHeadingsReadPending { get { return (noRateTableColumnHeadings == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the cost code phases.
		/// </summary>
		/// <value>The cost code phases.</value>
		public PhaseEntityCollection Phases
		{
			get
			{
				if (IsPhasesReadPending)
				{
					var service = new PhaseService(ConnectionInfo) { ReadOptions = ReadOptions, };
					Phases = service.ReadPhases();
				}

				if (phases == null) Phases = new PhaseEntityCollection();

				return phases;
			}
			internal set { phases = value ?? new PhaseEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="Phases"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="Phases"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsPhasesReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsPhasesReadPending { get { return (phases == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the rate tables.
		/// </summary>
		/// <value>The rate tables.</value>
		public RateTableEntityCollection RateTables
		{
			get
			{
				if (IsRateTablesReadPending)
				{
					var service = new CrewService(ConnectionInfo) { ReadOptions = ReadOptions, };
					RateTables = service.ReadRateTables();
				}

				if (rateTables == null) RateTables = new RateTableEntityCollection();

				return rateTables;
			}
			internal set { rateTables = value ?? new RateTableEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="RateTables"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="RateTables"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsRateTablesReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsRateTablesReadPending { get { return (rateTables == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the subcategories.
		/// </summary>
		/// <value>The subcategories.</value>
		public SubcategoryEntityCollection Subcategories
		{
			get
			{
				if (IsSubcategoriesReadPending)
				{
					var service = new SubcategoryService(ConnectionInfo) { ReadOptions = ReadOptions, };
					Subcategories = service.ReadSubcategories();
				}

				if (subcategories == null) Subcategories = new SubcategoryEntityCollection();

				return subcategories;
			}
			internal set { subcategories = value ?? new SubcategoryEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="Subcategories"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="Subcategories"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsSubcategoriesReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsSubcategoriesReadPending { get { return (subcategories == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the units.
		/// </summary>
		/// <value>The units.</value>
		public UnitEntityCollection Units
		{
			get
			{
				if (IsUnitsReadPending)
				{
					var service = new UnitService(ConnectionInfo) { ReadOptions = ReadOptions, };
					Units = service.ReadUnits();
				}

				if (units == null) Units = new UnitEntityCollection();

				return units;
			}
			internal set { units = value ?? new UnitEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="Units"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="Units"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsUnitsReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsUnitsReadPending { get { return (units == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the WBS definitions.
		/// </summary>
		/// <value>The WBS definitions.</value>
		public WbsDefinitionEntityCollection WbsDefinitions
		{
			get
			{
				if (IsWbsDefinitionsReadPending)
				{
					var service = new WbsService(ConnectionInfo) { ReadOptions = ReadOptions, };
					WbsDefinitions = service.ReadWbsDefinitions();
				}

				if (wbsDefinitions == null) WbsDefinitions = new WbsDefinitionEntityCollection();

				return wbsDefinitions;
			}
			internal set { wbsDefinitions = value ?? new WbsDefinitionEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="WbsDefinitions"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="WbsDefinitions"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsWbsDefinitionsReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsWbsDefinitionsReadPending { get { return (wbsDefinitions == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Gets the XML values.
		/// </summary>
		/// <value>The XML values.</value>
		public XmlValueEntityCollection XmlValues
		{
			get
			{
				if (IsXmlValuesReadPending)
				{
					var service = new XmlValueService(ConnectionInfo) { ReadOptions = ReadOptions, };
					XmlValues = service.ReadXmlValues();
				}

				if (xmlValues == null) XmlValues = new XmlValueEntityCollection();

				return xmlValues;
			}
			internal set { xmlValues = value ?? new XmlValueEntityCollection(); }
		}
		/// <summary>
		/// Gets a value indicating whether <see cref="XmlValues"/> had not yet been read.
		/// </summary>
		/// <value><c>true</c> if <see cref="XmlValues"/> had not yet been read; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para><see cref="IsXmlValuesReadPending"/> is automatically reset to <c>true</c> when <see cref="EstimateOrStandardDBEntities"/> is cleared via <see cref="ClearReads"/>.</para>
		/// </remarks>
		public bool IsXmlValuesReadPending { get { return (xmlValues == null) && IsLazyReadingEnabled; } }

		/// <summary>
		/// Hidden from IntelliSense. It gives derived types the stored assemblies without running
		/// EnsureAssembliesLoaded, and null means not yet read.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected IEnumerable<AssemblyEntity> AssembliesNoLazyLoad { get; set; }

		/// <summary>
		/// Hidden from IntelliSense. It gives derived types the stored items without running
		/// EnsureItemsLoaded, and null means not yet read.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected IEnumerable<ItemEntity> ItemsNoLazyLoad { get; set; }

		internal override void VisitEntitiesInternal(IEntityVisitor visitor)
		{
			base.VisitEntitiesInternal(visitor);

			// Fields are passed rather than properties, so visiting reads nothing from the store;
			// collections not yet read are passed as null.
			visitor.VisitEntities(alternateStatuses);
			visitor.VisitEntities(assemblyAttachments);
			visitor.VisitEntities(cityCostIndexes);
			visitor.VisitEntities(crewResources);
			visitor.VisitEntities(crews);
			visitor.VisitEntities(itemAttachments);
			visitor.VisitEntities(materialClasses);
			visitor.VisitEntities(phases);
			visitor.VisitEntities(noRateTableColumnHeadings);
			visitor.VisitEntities(rateTables);
			visitor.VisitEntities(subcategories);
			visitor.VisitEntities(units);
			visitor.VisitEntities(wbsDefinitions);
			visitor.VisitEntities(xmlValues);
		}
	}
}
