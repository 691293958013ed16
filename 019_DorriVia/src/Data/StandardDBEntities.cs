/*
 * Holds the entity collections read from a StandardDB store and adds StandardDB typing over the
 * shared estimate-or-StandardDB base. Most collections load on the first get of their property.
 * When the backing field is null and lazy reading is enabled, a new service built from
 * ConnectionInfo and ReadOptions performs the read. Most getters then fall back to an empty
 * collection, so they never return null. Each Is…ReadPending property reports that condition
 * without reading. Assemblies and items live in the base class and follow the same pattern through
 * the Ensure…Loaded overrides.
 */
using System.Linq;

namespace DorriVia.Data
{
    /// <summary>
    /// A container for StandardDB entities. A reference to this class is returned from calls such as from StandardDBService.ReadAllEntities
    /// </summary>
    public sealed class StandardDBEntities : EstimateOrStandardDBEntities
    {
        /// <summary>
        /// A null field means nothing is stored yet. Setters for all but the two sequence
        /// collections replace null with an empty collection.
        /// </summary>
        StandardDBItemSequenceEntityCollection standardDBItemSequences;
        SpreadsheetSequenceEntityCollection defaultEstimateSpreadsheetSequences;
        StandardDBAddonEntityCollection addons;
        StandardDBAddonBasisEntityCollection addonBases;
        FormulaEntityCollection formulas;
        FormulaTableEntityCollection formulaTables;
        ItemTableEntityCollection itemTables;
        StandardDBModelEntityCollection models;
        TotalsPageTemplateEntityCollection totalsPageTemplates;
        VariableEntityCollection variables;

        /// <summary>
        /// Starts with an empty StandardDBHeaderEntities, which is the type the Headers getter
        /// casts back to.
        /// </summary>
        public StandardDBEntities()
            : base(new StandardDBHeaderEntities())
        {
        }

        public StandardDBHeaderEntities Headers
        {
            get { return (StandardDBHeaderEntities)base.Headers; }
            // A null assignment stores a fresh empty header set instead of null.
            internal set { base.Headers = value ?? new StandardDBHeaderEntities(); }
        }

        public new StandardDBConnectionInfo ConnectionInfo
        {
            get { return (StandardDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        /// <summary>
        /// Gets a read-only collection of the current standardDB item sequences.
        /// These are used for the StandardDB database items when they are added.
        /// </summary>
        public StandardDBItemSequenceEntityCollection StandardDBItemSequences
        {
            // The service is built on each lazy read, using this container's connection and read
            // options. Unlike most collections here, there is no empty fallback. The getter
            // returns null when lazy reading is off and nothing was assigned.
            get
            {
                if (this.IsStandardDBItemSequencesReadPending)
                {
                    StandardDBService service = new StandardDBService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
#pragma warning disable CA2245 // Do not assign a property to itself 
                    this.StandardDBItemSequences = service.ReadStandardDBItemSequences();
#pragma warning restore CA2245 // Do not assign a property to itself
                }
                return this.standardDBItemSequences;
            }
            internal set { this.standardDBItemSequences = value; }
        }

        /// <summary>
        /// Gets a value indicating whether or not a read has occurred yet on StandardDBItemSequences
        /// </summary>
        public bool IsStandardDBItemSequencesReadPending
        {
            // Stays true after a read that returned null, because this setter keeps null; the next
            // get then reads again.
            get { return this.standardDBItemSequences == null && IsLazyReadingEnabled; }
        }

        /// <summary>
        /// Gets a read-only collection of the current default spreadsheet sequences.
        /// These are used for the StandardDB spreadsheets (not stored in the Header anymore)
        /// </summary>
        public SpreadsheetSequenceEntityCollection DefaultEstimateSpreadsheetSequences
        {
            get
            {
                // Same lazy read as StandardDBItemSequences, with the same lack of an empty
                // fallback.
                if (this.IsDefaultEstimateSpreadsheetSequencesReadPending)
                {
                    StandardDBService service = new StandardDBService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
#pragma warning disable CA2245 // Do not assign a property to itself 
                    this.DefaultEstimateSpreadsheetSequences = service.ReadDefaultEstimateSpreadsheetSequences();
#pragma warning restore CA2245 // Do not assign a property to itself
                }
                return this.defaultEstimateSpreadsheetSequences;
            }
            internal set { this.defaultEstimateSpreadsheetSequences = value; }
        }

        /// <summary>
        /// Gets a value indicating whether or not a read has occurred yet on DefaultEstimateSpreadsheetSequences
        /// </summary>
        public bool IsDefaultEstimateSpreadsheetSequencesReadPending
        {
            get { return this.defaultEstimateSpreadsheetSequences == null && IsLazyReadingEnabled; }
        }

        /// <summary>
        /// Null assignments become an empty collection held in the base, and the getter casts it
        /// back to the StandardDB type.
        /// </summary>
        public new StandardDBAssemblyEntityCollection Assemblies
        {
            get { return (StandardDBAssemblyEntityCollection)base.Assemblies; }
            internal set { base.Assemblies = value ?? new StandardDBAssemblyEntityCollection(); }
        }

        /// <summary>
        /// Gets the read-only, implicitly loaded (lazy) formula information
        /// </summary>
        public FormulaEntityCollection Formulas
        {
            get
            {
                // Formulas are read through FormulaService, not StandardDBService.
                if (this.IsFormulasReadPending)
                {
                    FormulaService service = new FormulaService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
#pragma warning disable CA2245 // Do not assign a property to itself 
                    this.Formulas = service.ReadFormulas();
#pragma warning restore CA2245 // Do not assign a property to itself
                }

                // The setter already turns a null read into an empty collection, so this check
                // only matters when no read ran, such as when lazy reading is off. Once the empty
                // collection is stored the field is non-null. Later gets never read from the
                // database, even if lazy reading is enabled afterwards.
                if (this.formulas == null)
                    this.Formulas = new FormulaEntityCollection();

                return this.formulas;
            }
            internal set { this.formulas = value ?? new FormulaEntityCollection(); }
        }

        /// <summary>
        /// Gets a value indicating whether or not a read has occurred yet on Formulas
        /// </summary>
        public bool IsFormulasReadPending
        {
            get { return this.formulas == null && IsLazyReadingEnabled; }
        }

        public new StandardDBItemEntityCollection Items
        {
            get { return (StandardDBItemEntityCollection)base.Items; }
            internal set { base.Items = value ?? new StandardDBItemEntityCollection(); }
        }

        /// <summary>
        /// Gets the read-only, implicitly loaded (lazy) totals page templates with their line fields.
        /// Note that reading one line field causes all line fields to be read from the database.
        /// </summary>
        public TotalsPageTemplateEntityCollection TotalsPageTemplates
        {
            get
            {
                // Same two-step pattern as Formulas: read via StandardDBService when pending, then
                // an empty collection if still null.
                if (this.IsTotalsPageTemplatesReadPending)
                {
                    StandardDBService service = new StandardDBService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
#pragma warning disable CA2245 // Do not assign a property to itself 
                    this.TotalsPageTemplates = service.ReadTotalsPageTemplates();
#pragma warning restore CA2245 // Do not assign a property to itself
                }

                if (this.totalsPageTemplates == null)
                    this.TotalsPageTemplates = new TotalsPageTemplateEntityCollection();

                return this.totalsPageTemplates;
            }
            internal set { this.totalsPageTemplates = value ?? new TotalsPageTemplateEntityCollection(); }
        }

        /// <summary>
        /// Gets a value indicating whether or not a read has occurred yet on TotalsPageTemplates
        /// </summary>
        public bool IsTotalsPageTemplatesReadPending
        {
            get { return this.totalsPageTemplates == null && IsLazyReadingEnabled; }
        }
        
        /// <summary>
        /// Gets the read-only, implicitly loaded (lazy) variable information
        /// </summary>
        public VariableEntityCollection Variables
        {
            get
            {
                // Variables, like formulas, come from FormulaService.
                if (this.IsVariablesReadPending)
                {
                    FormulaService service = new FormulaService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
#pragma warning disable CA2245 // Do not assign a property to itself 
                    this.Variables = service.ReadVariables();
#pragma warning restore CA2245 // Do not assign a property to itself
                }

                if (this.variables == null)
                    this.Variables = new VariableEntityCollection();

                return this.variables;
            }
            internal set { this.variables = value ?? new VariableEntityCollection(); }
        }

        /// <summary>
        /// Gets a value indicating whether or not a read has occurred yet on Variables
        /// </summary>
        public bool IsVariablesReadPending
        {
            get { return this.variables == null && IsLazyReadingEnabled; }
        }

        /// <summary>
        /// Gets the read-only, implicitly loaded (lazy) item table information
        /// </summary>
        public ItemTableEntityCollection ItemTables
        {
            get
            {
                // Same pattern again: a pending read from StandardDBService, then an empty
                // fallback.
                if (this.IsItemTablesReadPending)
                {
                    StandardDBService service = new StandardDBService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
#pragma warning disable CA2245 // Do not assign a property to itself 
                    this.ItemTables = service.ReadItemTables();
#pragma warning restore CA2245 // Do not assign a property to itself
                }

                if (this.itemTables == null)
                    this.ItemTables = new ItemTableEntityCollection();

                return this.itemTables;
            }
            internal set { this.itemTables = value ?? new ItemTableEntityCollection(); }
        }

        /// <summary>
        /// Gets a value indicating whether or not a read has occurred yet on ItemTables
        /// </summary>
        public bool IsItemTablesReadPending
        {
            get { return this.itemTables == null && IsLazyReadingEnabled; }
        }
        
        internal StandardDBAddonEntityCollection Addons
        {
            get
            {
                if (this.IsAddonsReadPending)
                {
                    StandardDBService service = new StandardDBService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
                    // Unlike the other getters, this writes the read result straight into the
                    // field and bypasses the setter's null check. The check below supplies the
                    // empty collection if ReadAddons returns null.
                    this.addons = service.ReadAddons();
                }
                if (this.addons == null)
                    this.Addons = new StandardDBAddonEntityCollection();
                return this.addons;
            }
            set { this.addons = value ?? new StandardDBAddonEntityCollection(); }
        }

        internal bool IsAddonsReadPending
        {
            get { return this.addons == null && IsLazyReadingEnabled; }
        }

        internal StandardDBAddonBasisEntityCollection AddonBases
        {
            get
            {
                // Standard pattern through the setter, which replaces a null read with an empty
                // collection.
                if (this.IsAddonBasesReadPending)
                {
                    StandardDBService service = new StandardDBService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
                    this.AddonBases = service.ReadAddonBases();
                }
                if (this.addonBases == null)
                    this.AddonBases = new StandardDBAddonBasisEntityCollection();
                return this.addonBases;
            }
            set { this.addonBases = value ?? new StandardDBAddonBasisEntityCollection(); }
        }

        internal bool IsAddonBasesReadPending
        {
            get { return this.addonBases == null && IsLazyReadingEnabled; }
        }

        internal FormulaTableEntityCollection FormulaTables
        {
            get
            {
                // Formula tables are read through FormulaService.
                if (this.IsFormulaTablesReadPending)
                {
                    FormulaService service = new FormulaService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
                    this.FormulaTables = service.ReadFormulaTables();
                }
                if (this.formulaTables == null)
                    this.FormulaTables = new FormulaTableEntityCollection();
                return this.formulaTables;
            }
            set { this.formulaTables = value ?? new FormulaTableEntityCollection(); }
        }

        internal bool IsFormulaTablesReadPending
        {
            get { return this.formulaTables == null && IsLazyReadingEnabled; }
        }

        internal StandardDBModelEntityCollection Models
        {
            get
            {
                // Same lazy pattern; a null result from ReadModels ends up as an empty collection
                // through the setter.
                if (this.IsModelsReadPending)
                {
                    StandardDBService service = new StandardDBService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
                    this.Models = service.ReadModels();
                }
                if (this.models == null)
                    this.Models = new StandardDBModelEntityCollection();
                return this.models;
            }
            set { this.models = value ?? new StandardDBModelEntityCollection(); }
        }

        internal bool IsModelsReadPending
        {
            get { return this.models == null && IsLazyReadingEnabled; }
        }
        
        /// <summary>
        /// Visits the base entities first. Assemblies and items are passed only when no read is
        /// pending, so visiting does not start their reads. The other collections are passed
        /// through their fields, not their lazy getters. Unread collections are therefore passed as
        /// null.
        /// </summary>
        internal override void VisitEntitiesInternal(IEntityVisitor visitor)
        {
            base.VisitEntitiesInternal(visitor);

            if (!this.IsAssembliesReadPending) visitor.VisitEntities<StandardDBAssemblyEntity>(this.Assemblies);
            if (!this.IsItemsReadPending) visitor.VisitEntities<StandardDBItemEntity>(this.Items);
            visitor.VisitEntities(this.addons);
            visitor.VisitEntities(this.addonBases);
            visitor.VisitEntities(this.formulas);
            visitor.VisitEntities(this.formulaTables);
            visitor.VisitEntities(this.itemTables);
            visitor.VisitEntities(this.models);
            visitor.VisitEntities(this.variables);
        }

        /// <summary>
        /// Reads assemblies through StandardDBAssemblyService when pending. It then installs an
        /// empty collection if AssembliesNoLazyLoad is still null, as happens when lazy reading is
        /// off.
        /// </summary>
        internal override void EnsureAssembliesLoaded()
        {
            if (this.IsAssembliesReadPending)
            {
                StandardDBAssemblyService service = new StandardDBAssemblyService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
#pragma warning disable CA2245 // Do not assign a property to itself 
                this.Assemblies = service.ReadAssemblies();
#pragma warning restore CA2245 // Do not assign a property to itself
            }

            if(this.AssembliesNoLazyLoad == null)
            {
                this.Assemblies = new StandardDBAssemblyEntityCollection();
            }
        }

        /// <summary>
        /// Mirrors EnsureAssembliesLoaded for items, using StandardDBItemService and
        /// ItemsNoLazyLoad.
        /// </summary>
        internal override void EnsureItemsLoaded()
        {
            if (this.IsItemsReadPending)
            {
                StandardDBItemService service = new StandardDBItemService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
#pragma warning disable CA2245 // Do not assign a property to itself 
                this.Items = service.ReadItems();
#pragma warning restore CA2245 // Do not assign a property to itself
            }            

            if (this.ItemsNoLazyLoad == null)
            {
                this.Items = new StandardDBItemEntityCollection();
            }
        }        
    }
}
