/*
 * Lazily creates and holds one keyed read cache per entity kind, all sharing the connection and
 * read options given at construction, plus the WBS definitions and a value lookup built from them.
 * Each cache property builds its cache on first access from a key selector and a load function.
 * The load function gets a strategies object, creates the matching service strategy from the
 * connection, hands it these options and this set, and returns the entities it reads. The runtime
 * type of the connection decides which caches can be used: most properties cast it to one specific
 * connection class, so asking for a cache of another connection kind throws InvalidCastException,
 * either at first access or only when the load function runs, depending on where the cast sits.
 * The WBS methods load definitions once and then build the value map from them, and the standard
 * database link helpers return at once unless the connection is an estimate connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Linq;


namespace DorriVia.Data
{
    /// <summary>
    ///  Collection of various EntityReadCache objects.
    /// </summary>
    internal sealed class EntityReadCacheSet
    {
        /// <summary>
        /// Stores the connection and options unchanged and creates no cache, so construction reads
        /// nothing and accepts a connection of any kind until a cache property that casts it is
        /// used.
        /// </summary>
        internal EntityReadCacheSet(
            ConnectionInfo connectionInfo,
            EntityReadOptions readOptions)
        {
            this.ConnectionInfo = connectionInfo;
            this.ReadOptions = readOptions;
        }


        /// <summary>
        /// Its runtime type selects what the set can serve: properties cast it to
        /// AddressBookDBConnectionInfo, EstimateConnectionInfo, EstimateDBConnectionInfo or
        /// StandardDBConnectionInfo, and a cast that does not match throws InvalidCastException.
        /// </summary>
        internal ConnectionInfo ConnectionInfo { get; }
        /// <summary>
        /// Handed to most strategies the caches create, so it shapes how cached entities are read;
        /// the two layout caches and the spreadsheet filter cache do not pass it, and the WBS
        /// loader only consults it to decide whether units are included.
        /// </summary>
        internal EntityReadOptions ReadOptions { get; }

        #region Properties

        internal EntityReadCache<AddressEntity, int> AddressCache
        {
            get
            {
                // The cache is created once on first access and reused afterwards; the null test
                // is the only guard, so the same cache object lives as long as this set.
                if (this.addressCache == null)
                {
                    // The cast runs here, at first access, so a connection that is not an address
                    // book connection throws before any cache exists and the field stays null.
                    var addressBookConnectionInfo = (AddressBookDBConnectionInfo)this.ConnectionInfo;
                    // Keyed by entity Id; the load function closes over the already cast
                    // connection and passes this set along as readCacheSet.
                    this.addressCache = new StructKeyEntityCache<AddressEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies => strategies.CreateAddressBookDBServiceStrategy(
                            addressBookConnectionInfo,
                            ReadOptions,
                            readCacheSet: this).ReadAddresses());
                }
                return this.addressCache;
            }
        }
        private EntityReadCache<AddressEntity, int> addressCache;


        internal EntityReadCache<AlternateEntity, int> AlternateCache
        {
            get
            {
                if (this.alternateCache == null)
                {
                    // Unlike AddressCache, the cast to EstimateConnectionInfo sits inside the load
                    // function, so the cache object is created for any connection and a wrong
                    // connection kind fails only when the load function runs.
                    this.alternateCache = new StructKeyEntityCache<AlternateEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies =>
                        {
                            EstimateConnectionInfo connectionInfo = (EstimateConnectionInfo)this.ConnectionInfo;
                            return strategies.CreateAlternateServiceStrategy(
                                connectionInfo,
                                this.ReadOptions,
                                readCacheSet: this)
                                .ReadAlternates();
                        });
                }
                return this.alternateCache;
            }
        }
        private EntityReadCache<AlternateEntity, int> alternateCache;


        internal EntityReadCache<AlternateStatusEntity, int> AlternateStatusCache
        {
            get
            {
                if (this.alternateStatusCache == null)
                {
                    // Uses the same alternate service strategy as AlternateCache but reads
                    // statuses; the two caches load independently, each creating its own strategy.
                    this.alternateStatusCache = new StructKeyEntityCache<AlternateStatusEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies =>
                        {
                            EstimateConnectionInfo connectionInfo = (EstimateConnectionInfo)this.ConnectionInfo;
                            return strategies.CreateAlternateServiceStrategy(
                                connectionInfo,
                                ReadOptions,
                                readCacheSet: this)
                                .ReadAlternateStatuses();
                        });
                }
                return this.alternateStatusCache;
            }
        }
        private EntityReadCache<AlternateStatusEntity, int> alternateStatusCache;


        internal EntityReadCache<AssemblyAttachmentEntity, int> AssemblyAttachmentCache
        {
            get
            {
                if (this.assemblyAttachmentCache == null)
                {
                    this.assemblyAttachmentCache = new StructKeyEntityCache<AssemblyAttachmentEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies =>
                        {
                            IAssemblyServiceStrategy assemblyStrategy;
                            // Attachments come from whichever store the connection points at: an
                            // estimate connection gets the estimate assembly strategy, and
                            // anything else is cast to StandardDBConnectionInfo, which throws when
                            // the load function runs if the connection is neither kind.
                            if (this.ConnectionInfo is EstimateConnectionInfo estimateConnectionInfo)
                            {
                                assemblyStrategy = strategies.CreateEstimateAssemblyServiceStrategy(
                                    estimateConnectionInfo,
                                    readOptions: ReadOptions,
                                    readCacheSet: this);
                            }
                            else
                            {
                                StandardDBConnectionInfo standardDBConnectionInfo = (StandardDBConnectionInfo)this.ConnectionInfo;
                                assemblyStrategy = strategies.CreateStandardDBAssemblyServiceStrategy(
                                    standardDBConnectionInfo,
                                    this.ReadOptions,
                                    readCacheSet: this);
                            }
                            // Both branches produce an IAssemblyServiceStrategy, so the same read
                            // call serves either store.
                            return assemblyStrategy.ReadAssemblyAttachments();
                        });
                }
                return this.assemblyAttachmentCache;
            }
        }
        private EntityReadCache<AssemblyAttachmentEntity, int> assemblyAttachmentCache;


        internal EntityReadCache<CompanyEntity, Guid> CompanyCache
        {
            get
            {
                if (this.companyCache == null)
                {
                    var addressBookConnectionInfo = (AddressBookDBConnectionInfo)this.ConnectionInfo;
                    // Keyed by a Guid Id instead of an int; otherwise built like AddressCache,
                    // with the cast happening at first access.
                    this.companyCache = new StructKeyEntityCache<CompanyEntity, Guid>(
                        entity => entity.Id,
                        strategies => strategies.CreateAddressBookDBServiceStrategy(
                            addressBookConnectionInfo,
                            ReadOptions,
                            readCacheSet: this).ReadCompanies());
                }
                return this.companyCache;
            }
        }
        private EntityReadCache<CompanyEntity, Guid> companyCache;


        internal EntityReadCache<CompanyTradeEntity, int> CompanyTradeCache
        {
            get
            {
                if (this.companyTradeCache == null)
                {
                    var addressBookConnectionInfo = (AddressBookDBConnectionInfo)this.ConnectionInfo;
                    // Reads company-to-trade associations through the address book strategy, keyed
                    // by each association's own Id.
                    this.companyTradeCache = new StructKeyEntityCache<CompanyTradeEntity, int>(
                        entity => entity.Id,
                        strategies => strategies.CreateAddressBookDBServiceStrategy(
                            addressBookConnectionInfo,
                            ReadOptions,
                            readCacheSet: this)
                                                .ReadCompanyTradeAssociations());
                }
                return this.companyTradeCache;
            }
        }
        private EntityReadCache<CompanyTradeEntity, int> companyTradeCache;


        internal EntityReadCache<CrewEntity, int> CrewCache
        {
            get
            {
                if (this.crewCache == null)
                {
                    // Passes ConnectionInfo without a cast, so this cache can be created for any
                    // connection kind.
                    this.crewCache = new StructKeyEntityCache<CrewEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies =>
                        {
                            return strategies.CreateCrewServiceStrategy(
                                ConnectionInfo,
                                this.ReadOptions,
                                readCacheSet: this)
                                             .ReadCrews();
                        });
                }
                return this.crewCache;
            }
        }
        private EntityReadCache<CrewEntity, int> crewCache;


        internal EntityReadCache<CrewResourceEntity, string> CrewResourceByNameCache
        {
            get
            {
                if (this.crewResourceByNameCache == null)
                {
                    // Keyed by Name. CrewResourceByIdCache loads the same ReadCrewResources result
                    // into a separate cache keyed by Id; each runs its own load, so filling both
                    // reads crew resources twice.
                    this.crewResourceByNameCache = new StringKeyEntityCache<CrewResourceEntity>(
                        getKey: entity => entity.Name,
                        loadFunction: strategies =>
                        {
                            return strategies.CreateCrewServiceStrategy(
                                ConnectionInfo,
                                this.ReadOptions,
                                readCacheSet: this)
                                .ReadCrewResources();
                        });
                }
                return this.crewResourceByNameCache;
            }
        }
        private EntityReadCache<CrewResourceEntity, string> crewResourceByNameCache;


        internal EntityReadCache<CrewResourceEntity, int> CrewResourceByIdCache
        {
            get
            {
                if (this.crewResourceByIdCache == null)
                {
                    // Same load as CrewResourceByNameCache, keyed by Id for lookups by number.
                    this.crewResourceByIdCache = new StructKeyEntityCache<CrewResourceEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies =>
                        {
                            return strategies.CreateCrewServiceStrategy(
                                ConnectionInfo,
                                this.ReadOptions,
                                readCacheSet: this)
                                .ReadCrewResources();
                        });
                }
                return this.crewResourceByIdCache;
            }
        }
        private EntityReadCache<CrewResourceEntity, int> crewResourceByIdCache;


        internal EntityReadCache<EstimateAssemblyEntity, int> EstimateAssemblyCache
        {
            get
            {
                if (this.estimateAssemblyCache == null)
                {
                    var estimateConnectionInfo = (EstimateConnectionInfo)this.ConnectionInfo;
                    // Requires an EstimateConnectionInfo, cast at first access; assemblies are
                    // keyed by Id.
                    this.estimateAssemblyCache = new StructKeyEntityCache<EstimateAssemblyEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies => strategies.CreateEstimateAssemblyServiceStrategy(
                               estimateConnectionInfo,
                               this.ReadOptions,
                               readCacheSet: this).ReadAssemblies());
                }
                return this.estimateAssemblyCache;
            }
        }
        private EntityReadCache<EstimateAssemblyEntity, int> estimateAssemblyCache;


        internal EntityReadCache<EstimateAddonEntity, int> EstimateAddonByNumberCache
        {
            get
            {
                if (this.estimateAddonByNumberCache == null)
                {
                    var estimateConnectionInfo = (EstimateConnectionInfo)this.ConnectionInfo;
                    // Keyed by CurrentValues.AddonNumber rather than Id, so lookups go by addon
                    // number; the strategy comes from the estimate service rather than the
                    // assembly service.
                    this.estimateAddonByNumberCache = new StructKeyEntityCache<EstimateAddonEntity, int>(
                        getKey: entity => entity.CurrentValues.AddonNumber,
                        loadFunction: strategies => strategies.CreateEstimateServiceStrategy(
                               estimateConnectionInfo,
                               this.ReadOptions,
                               readCacheSet: this).ReadAddons());
                }
                return this.estimateAddonByNumberCache;
            }
        }
        private EntityReadCache<EstimateAddonEntity, int> estimateAddonByNumberCache;


        internal EntityReadCache<EstimateGridLayoutEntity, int> EstimateGridLayoutCache
        {
            get
            {
                if (this.estimateGridLayoutCache == null)
                {
                    EstimateDBConnectionInfo estimateDBConnectionInfo = (EstimateDBConnectionInfo)this.ConnectionInfo;
                    // Requires an EstimateDBConnectionInfo, cast at first access; the layout
                    // strategy is created from the connection alone, with no read options and no
                    // reference to this set.
                    this.estimateGridLayoutCache = new StructKeyEntityCache<EstimateGridLayoutEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies => strategies.CreateLayoutServiceStrategy(estimateDBConnectionInfo)
                                                              .ReadEstimateGridLayouts());
                }
                return this.estimateGridLayoutCache;
            }
        }
        private EntityReadCache<EstimateGridLayoutEntity, int> estimateGridLayoutCache;


        internal EntityReadCache<FormulaEntity, string> FormulaCache
        {
            get
            {
                if (this.formulaCache == null)
                {
                    var standardDBConnectionInfo = (StandardDBConnectionInfo)this.ConnectionInfo;
                    // Formulas are keyed by Name and read through the formula strategy, which
                    // needs a StandardDBConnectionInfo; VariableCache reads from the same strategy
                    // kind.
                    this.formulaCache = new StringKeyEntityCache<FormulaEntity>(
                        getKey: entity => entity.Name,
                        loadFunction: strategies => strategies.CreateFormulaServiceStrategy(
                             standardDBConnectionInfo,
                             readOptions: ReadOptions,
                             readCacheSet: this)
                             .ReadFormulas());
                }
                return this.formulaCache;
            }
        }
        private EntityReadCache<FormulaEntity, string> formulaCache;


        internal EntityReadCache<ItemAttachmentEntity, int> ItemAttachmentCache
        {
            get
            {
                if (this.itemAttachmentCache == null)
                {
                    this.itemAttachmentCache = new StructKeyEntityCache<ItemAttachmentEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies =>
                        {
                            IItemServiceStrategy itemStrategy;
                            // Same choice as AssemblyAttachmentCache: the estimate item strategy
                            // for an estimate connection, otherwise a cast to
                            // StandardDBConnectionInfo that throws for any other connection kind.
                            if (this.ConnectionInfo is EstimateConnectionInfo estimateConnectionInfo)
                            {
                                itemStrategy = strategies.CreateEstimateItemServiceStrategy(
                                    estimateConnectionInfo,
                                    readOptions: ReadOptions,
                                    readCacheSet: this);
                            }
                            else
                            {
                                StandardDBConnectionInfo standardDBConnectionInfo = (StandardDBConnectionInfo)this.ConnectionInfo;
                                itemStrategy = strategies.CreateStandardDBItemServiceStrategy(
                                    standardDBConnectionInfo,
                                    this.ReadOptions,
                                    readCacheSet: this);
                            }
                            // Both branches produce an IItemServiceStrategy, so the read call is
                            // the same after the choice.
                            return itemStrategy.ReadItemAttachments();
                        });
                }
                return this.itemAttachmentCache;
            }
        }
        private EntityReadCache<ItemAttachmentEntity, int> itemAttachmentCache;


        internal EntityReadCache<LocationEntity, string> LocationCache
        {
            get
            {
                if (this.locationCache == null)
                {
                    // The as-cast yields null for any connection that is not an
                    // EstimateConnectionInfo; that null is passed to the location strategy factory
                    // method unchanged.
                    var estimateConnectionInfo = this.ConnectionInfo as EstimateConnectionInfo;
                    this.locationCache = new StringKeyEntityCache<LocationEntity>(
                        getKey: entity => entity.Name,
                        loadFunction: strategies =>
                        {
                            return strategies.CreateLocationServiceStrategy(
                                estimateConnectionInfo, ReadOptions, this).ReadLocations();
                        });
                }
                return this.locationCache;
            }
        }
        private EntityReadCache<LocationEntity, string> locationCache;


        internal EntityReadCache<MaterialClassEntity, string> MaterialClassCache
        {
            get
            {
                if (this.materialClassCache == null)
                {
                    var estimateConnectionInfo = this.ConnectionInfo as EstimateConnectionInfo;
                    this.materialClassCache = new StringKeyEntityCache<MaterialClassEntity>(
                        getKey: entity => entity.Name,
                        loadFunction: strategies =>
                        {
                            IItemServiceStrategy strategy;
                            // Branches on the as-cast result: an estimate connection uses the
                            // estimate item strategy, otherwise the connection must be a
                            // StandardDBConnectionInfo or the cast throws when the load function
                            // runs.
                            if (estimateConnectionInfo != null)
                            {
                                strategy = strategies.CreateEstimateItemServiceStrategy(
                                        estimateConnectionInfo,
                                        ReadOptions,
                                        readCacheSet: this);
                            }
                            else
                            {
                                var standardDBConnectionInfo = (StandardDBConnectionInfo)this.ConnectionInfo;
                                strategy = strategies.CreateStandardDBItemServiceStrategy(
                                        standardDBConnectionInfo,
                                        ReadOptions,
                                        readCacheSet: this);
                            }
                            return strategy.ReadMaterialClasses();
                        });
                }
                return this.materialClassCache;
            }
        }
        private EntityReadCache<MaterialClassEntity, string> materialClassCache;


        internal EntityReadCache<CurrencyConversionEntity, string> CurrencyConversionCache
        {
            get
            {
                if (this.currencyConversionCache == null)
                {
                    // Keyed by ForeignCurrencyAbbreviation. Only the estimate item strategy is
                    // used here, and the as-cast hands it null when the connection is of another
                    // kind.
                    var estimateConnectionInfo = this.ConnectionInfo as EstimateConnectionInfo;
                    this.currencyConversionCache = new StringKeyEntityCache<CurrencyConversionEntity>(
                        getKey: entity => entity.ForeignCurrencyAbbreviation,
                        loadFunction: strategies => strategies.CreateEstimateItemServiceStrategy(
                            estimateConnectionInfo,
                            ReadOptions,
                            readCacheSet: this).ReadCurrencyConversions());
                }
                return this.currencyConversionCache;
            }
        }
        private EntityReadCache<CurrencyConversionEntity, string> currencyConversionCache;


        internal EntityReadCache<PhaseEntity, string> PhaseCache
        {
            get
            {
                if (this.phaseCache == null)
                {
                    // Keyed by PhaseCode, with the uncast connection passed to the phase strategy.
                    this.phaseCache = new StringKeyEntityCache<PhaseEntity>(
                        getKey: entity => entity.PhaseCode,
                        loadFunction: strategies =>
                        {
                            return strategies.CreatePhaseServiceStrategy(
                                this.ConnectionInfo,
                                this.ReadOptions,
                                readCacheSet: this)
                                .ReadPhases();
                        });
                }
                return this.phaseCache;
            }
        }
        private EntityReadCache<PhaseEntity, string> phaseCache;


        internal EntityReadCache<PersonEntity, Guid> PersonCache
        {
            get
            {
                if (this.personCache == null)
                {
                    var addressBookConnectionInfo = (AddressBookDBConnectionInfo)this.ConnectionInfo;
                    // Persons are keyed by a Guid Id and read through the address book strategy,
                    // with the cast at first access.
                    this.personCache = new StructKeyEntityCache<PersonEntity, Guid>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies =>
                        {
                            return strategies.CreateAddressBookDBServiceStrategy(
                               addressBookConnectionInfo,
                               ReadOptions,
                               readCacheSet: this)
                               .ReadPersons();
                        });
                }
                return this.personCache;
            }
        }
        private EntityReadCache<PersonEntity, Guid> personCache;


        internal EntityReadCache<RateTableEntity, int> RateTableCache
        {
            get
            {
                if (this.rateTableCache == null)
                {
                    // Rate tables come from the crew service strategy, like crews and crew
                    // resources, and likewise take the uncast connection.
                    this.rateTableCache = new StructKeyEntityCache<RateTableEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies =>
                        {
                            return strategies.CreateCrewServiceStrategy(
                                this.ConnectionInfo,
                                this.ReadOptions,
                                readCacheSet: this)
                                .ReadRateTables();
                        });
                }
                return this.rateTableCache;
            }
        }
        private EntityReadCache<RateTableEntity, int> rateTableCache;


        internal EntityReadCache<RegionEntity, int> RegionCache
        {
            get
            {
                if (this.regionCache == null)
                {
                    var addressBookConnectionInfo = (AddressBookDBConnectionInfo)this.ConnectionInfo;
                    // Requires an AddressBookDBConnectionInfo at first access; regions are keyed
                    // by int Id.
                    this.regionCache = new StructKeyEntityCache<RegionEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies =>
                        {
                            return strategies.CreateAddressBookDBServiceStrategy(
                                addressBookConnectionInfo,
                                ReadOptions,
                                readCacheSet: this)
                                .ReadRegions();
                        });
                }
                return this.regionCache;
            }
        }
        private EntityReadCache<RegionEntity, int> regionCache;


        internal EntityReadCache<SecurityUserEntity, string> SecurityUserByNameCache
        {
            get
            {
                if (this.securityUserByNameCache == null)
                {
                    var estimateDBConnectionInfo = (EstimateDBConnectionInfo)this.ConnectionInfo;
                    // Given StringComparer.OrdinalIgnoreCase, under which "ADMIN" and "admin"
                    // compare equal as keys; the other string-keyed caches in this set pass no
                    // comparer.
                    this.securityUserByNameCache = new StringKeyEntityCache<SecurityUserEntity>(
                        StringComparer.OrdinalIgnoreCase,
                        getKey: entity => entity.Name,
                        loadFunction: strategies =>
                        {
                            return strategies.CreateSecurityServiceStrategy(
                                estimateDBConnectionInfo,
                                ReadOptions,
                                readCacheSet: this)
                                .ReadUsers();
                        });
                }
                return this.securityUserByNameCache;
            }
        }
        private EntityReadCache<SecurityUserEntity, string> securityUserByNameCache;


        internal EntityReadCache<SpreadsheetFilterEntity, int> SpreadsheetFilterCache
        {
            get
            {
                if (this.spreadsheetFilterCache == null)
                {
                    EstimateDBConnectionInfo estimateDBConnectionInfo = (EstimateDBConnectionInfo)this.ConnectionInfo;
                    // Reads shared filters together with the current user's filters; the strategy
                    // gets null as its second argument and receives neither these read options nor
                    // this set.
                    this.spreadsheetFilterCache = new StructKeyEntityCache<SpreadsheetFilterEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies => strategies.CreateEstimateDBServiceStrategy(estimateDBConnectionInfo, null)
                                                               .ReadSharedAndCurrentUserSpreadsheetFilters());
                }
                return this.spreadsheetFilterCache;
            }
        }
        private EntityReadCache<SpreadsheetFilterEntity, int> spreadsheetFilterCache;


        internal EntityReadCache<SpreadsheetLayoutEntity, int> SpreadsheetLayoutCache
        {
            get
            {
                if (this.spreadsheetLayoutCache == null)
                {
                    EstimateDBConnectionInfo estimateDBConnectionInfo = (EstimateDBConnectionInfo)this.ConnectionInfo;
                    // Built like EstimateGridLayoutCache: an EstimateDBConnectionInfo cast at
                    // first access and a layout strategy made from the connection only.
                    this.spreadsheetLayoutCache = new StructKeyEntityCache<SpreadsheetLayoutEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies => strategies.CreateLayoutServiceStrategy(estimateDBConnectionInfo)
                                                              .ReadSpreadsheetLayouts());
                }
                return this.spreadsheetLayoutCache;
            }
        }
        private EntityReadCache<SpreadsheetLayoutEntity, int> spreadsheetLayoutCache;


        internal EntityReadCache<StandardDBAddonEntity, int> StandardDBAddonByNumberCache
        {
            get
            {
                if (this.standardDBAddonByNumberCache == null)
                {
                    var standardDBConnectionInfo = (StandardDBConnectionInfo)this.ConnectionInfo;
                    // Keyed by addon number like EstimateAddonByNumberCache, but reads standard
                    // database addons and needs a StandardDBConnectionInfo.
                    this.standardDBAddonByNumberCache = new StructKeyEntityCache<StandardDBAddonEntity, int>(
                        getKey: entity => entity.CurrentValues.AddonNumber,
                        loadFunction: strategies => strategies.CreateStandardDBServiceStrategy(
                               standardDBConnectionInfo,
                               this.ReadOptions,
                               readCacheSet: this).ReadAddons());
                }
                return this.standardDBAddonByNumberCache;
            }
        }
        private EntityReadCache<StandardDBAddonEntity, int> standardDBAddonByNumberCache;


        internal EntityReadCache<StandardDBAssemblyEntity, int> StandardDBAssemblyCache
        {
            get
            {
                if (this.standardDBAssemblyCache == null)
                {
                    var standardDBConnectionInfo = (StandardDBConnectionInfo)this.ConnectionInfo;
                    // Requires a StandardDBConnectionInfo at first access; the estimate-side
                    // counterpart is EstimateAssemblyCache.
                    this.standardDBAssemblyCache = new StructKeyEntityCache<StandardDBAssemblyEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies => strategies.CreateStandardDBAssemblyServiceStrategy(
                               standardDBConnectionInfo,
                               this.ReadOptions,
                               readCacheSet: this).ReadAssemblies());
                }
                return this.standardDBAssemblyCache;
            }
        }
        private EntityReadCache<StandardDBAssemblyEntity, int> standardDBAssemblyCache;


        internal EntityReadCache<StandardDBLinkEntity, int> StandardDBLinkCache
        {
            get
            {
                if (this.standardDBLinkCache == null)
                {
                    var estimateConnectionInfo = (EstimateConnectionInfo)this.ConnectionInfo;
                    // Needs an EstimateConnectionInfo at first access; ResolveStandardDBLink and
                    // ResolveStandardDBLinks check the connection type before touching this
                    // property, so they never reach this cast for other connection kinds.
                    this.standardDBLinkCache = new StructKeyEntityCache<StandardDBLinkEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies => strategies.CreateStandardDBLinkServiceStrategy(
                               estimateConnectionInfo,
                               this.ReadOptions,
                               readCacheSet: this).ReadStandardDBLinks());
                }
                return this.standardDBLinkCache;
            }
        }
        private EntityReadCache<StandardDBLinkEntity, int> standardDBLinkCache;


        internal EntityReadCache<SubcategoryEntity, int> SubcategoryCache
        {
            get
            {
                if (this.subcategoryCache == null)
                {
                    // Passes the uncast connection, so the cache can be created on any connection
                    // kind.
                    this.subcategoryCache = new StructKeyEntityCache<SubcategoryEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies => strategies.CreateSubcategoryServiceStrategy(
                            ConnectionInfo,
                            this.ReadOptions,
                            readCacheSet: this).ReadSubcategories());
                }
                return this.subcategoryCache;
            }
        }
        private EntityReadCache<SubcategoryEntity, int> subcategoryCache;


        internal EntityReadCache<TradeEntity, int> TradeCache
        {
            get
            {
                if (this.tradeCache == null)
                {
                    var addressBookConnectionInfo = (AddressBookDBConnectionInfo)this.ConnectionInfo;
                    // Trades are keyed by int Id and read through the address book strategy after
                    // a cast at first access.
                    this.tradeCache = new StructKeyEntityCache<TradeEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies => strategies.CreateAddressBookDBServiceStrategy(
                                                            addressBookConnectionInfo,
                                                            this.ReadOptions,
                                                            readCacheSet: this)
                                                            .ReadTrades());
                }
                return this.tradeCache;
            }
        }
        private EntityReadCache<TradeEntity, int> tradeCache;


        internal EntityReadCache<UnitEntity, string> UnitByNameCache
        {
            get
            {
                if (this.unitByNameCache == null)
                {
                    // Units are keyed by Name and read with the uncast connection.
                    this.unitByNameCache = new StringKeyEntityCache<UnitEntity>(
                        getKey: entity => entity.Name,
                        loadFunction: strategies =>
                        {
                            return strategies.CreateUnitServiceStrategy(
                                this.ConnectionInfo,
                                this.ReadOptions,
                                readCacheSet: this)
                                .ReadUnits();
                        });
                }
                return this.unitByNameCache;
            }
        }
        private EntityReadCache<UnitEntity, string> unitByNameCache;


        internal EntityReadCache<VariableEntity, int> VariableCache
        {
            get
            {
                if (this.variableCache == null)
                {
                    var standardDBConnectionInfo = (StandardDBConnectionInfo)this.ConnectionInfo;
                    // Variables are keyed by Id and read through the formula strategy, so they
                    // need the same StandardDBConnectionInfo as FormulaCache.
                    this.variableCache = new StructKeyEntityCache<VariableEntity, int>(
                        getKey: entity => entity.Id,
                        loadFunction: strategies => strategies.CreateFormulaServiceStrategy(
                            standardDBConnectionInfo,
                            readOptions: ReadOptions,
                            readCacheSet: this)
                            .ReadVariables());
                }
                return this.variableCache;
            }
        }
        private EntityReadCache<VariableEntity, int> variableCache;


        /// <summary>
        /// Returns the WBS definitions, reading them on the first call only; later calls return the
        /// same collection object whichever factory is passed.
        /// </summary>
        internal WbsDefinitionEntityCollection GetWbsDefinitions(IServiceStrategyFactory serviceStrategyFactory)
        {
            this.AssureWbsDefinitionsLoaded(serviceStrategyFactory);
            return this.wbsDefinitionCache;
        }
        /// <summary>
        /// Null until the first successful load; later value additions made in
        /// GetWbsValuePerWbsIndex show up in the definitions held here.
        /// </summary>
        private WbsDefinitionEntityCollection wbsDefinitionCache;

        /// <summary>
        /// Maps raw values, one per WBS definition by position, to value entities. Position i of
        /// values is looked up in the map built for the i-th definition, so values must be in
        /// definition order and a non-empty entry past the last definition throws. Empty and null
        /// entries are skipped and produce no element, so the result is not aligned with the input:
        /// for ["A", "", "B"] it holds two entities, from definitions 0 and 2.
        /// </summary>
        internal WbsValueEntityCollection GetWbsValuePerWbsIndex(IServiceStrategyFactory serviceStrategyFactory, IList<string> values)
        {
            this.AssureWbsValueMapLoaded(serviceStrategyFactory);
            // Counted first so an all-empty list returns an empty collection and otherwise the
            // result is sized exactly; for ["A", null, "B"] nonNull is 2.
            int nonNull = values.Count(v => !string.IsNullOrEmpty(v));
            if (nonNull == 0)
            {
                return new WbsValueEntityCollection();
            }

            // Capacity equals the number of entries that will be added, so the list does not grow
            // while filling.
            var result = new WbsValueEntityCollection { Capacity = nonNull };
            for (int i = 0; i < values.Count; i++)
            {
                string value = values[i];
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }
                // Item1 is the definition at this index and Item2 its value dictionary keyed by
                // value text.
                var pair = this.wbsValueMap[i];
                var dictionary = pair.Item2;
                dictionary.TryGetValue(value, out var entity);
                // An unknown value is created on demand and recorded in both the dictionary and
                // the definition's Values list, so a repeat of the same text returns the same
                // entity and the definitions returned by GetWbsDefinitions gain the new value.
                if (entity == null)
                {
                    entity = new WbsValueEntity(value);
                    dictionary.Add(value, entity);
                    pair.Item1.Values.Add(entity);
                }
                result.Add(entity);
            }
            return result;
        }

        /// <summary>
        /// One entry per WBS definition, in the order of wbsDefinitionCache; null until
        /// AssureWbsValueMapLoaded first runs.
        /// </summary>
        private Tuple<WbsDefinitionEntity, Dictionary<string, WbsValueEntity>>[] wbsValueMap;

        /// <summary>
        /// Sets each entity's link from StandardDBLinkCache by its StandardDBLinkId; on a
        /// non-estimate connection it returns before touching the cache, whose creation would
        /// otherwise throw on its cast.
        /// </summary>
        internal void ResolveStandardDBLinks<TEntity>(IServiceStrategyFactory serviceStrategyFactory, IEnumerable<TEntity> entities)
            where TEntity : Entity, IStandardDBLinkEntityInternal
        {
            if (!(ConnectionInfo is EstimateConnectionInfo))
            {
                return;
            }

            foreach (var entity in entities)
            {
                entity.StandardDBLinkInternal = this.StandardDBLinkCache.Resolve(serviceStrategyFactory, entity.StandardDBLinkId);
            }
        }

        /// <summary>
        /// Single-entity form that also returns without change for a null entity or a
        /// StandardDBLinkId of 0, leaving StandardDBLinkInternal as it was.
        /// </summary>
        internal void ResolveStandardDBLink<TEntity>(IServiceStrategyFactory serviceStrategyFactory, TEntity entity)
            where TEntity : Entity, IStandardDBLinkEntityInternal
        {
            if (!(ConnectionInfo is EstimateConnectionInfo))
            {
                return;
            }
            if ((entity == null) || entity.StandardDBLinkId == 0)
            {
                return;
            }
            entity.StandardDBLinkInternal = this.StandardDBLinkCache.Resolve(serviceStrategyFactory, entity.StandardDBLinkId);
        }

        #endregion


        #region Private methods

        /// <summary>
        /// Reads definitions once per set; only a non-null cache short-circuits, so if the strategy
        /// returns null the next call reads again.
        /// </summary>
        private void AssureWbsDefinitionsLoaded(IServiceStrategyFactory serviceStrategyFactory)
        {
            if (this.wbsDefinitionCache != null)
            {
                return;
            }

            // Builds fresh options instead of reusing ReadOptions: WbsValueEntity is always
            // requested, and the Unit property is added for definitions and for values only when
            // the set's own options call for it.
            var readOptions = new EntityReadOptions();
            readOptions.ReadWithType(typeof(WbsValueEntity));
            if (WbsDefinitionEntity.ShouldReadWithUnit(ReadOptions))
            {
                readOptions.ReadWithProperty<WbsDefinitionEntity>(e => e.Unit);
            }
            if (WbsValueEntity.ShouldReadWithUnit(ReadOptions))
            {
                readOptions.ReadWithProperty<WbsValueEntity>(e => e.Unit);
            }
            // The strategy receives the freshly built options, not ReadOptions, together with this
            // set and the uncast connection.
            IWbsServiceStrategy serviceStrategy = serviceStrategyFactory.CreateWbsServiceStrategy(
                ConnectionInfo,
                readOptions,
                readCacheSet: this);
            this.wbsDefinitionCache = serviceStrategy.ReadWbsDefinitions();
        }

        /// <summary>
        /// Builds the per-definition lookup used by GetWbsValuePerWbsIndex, once per set.
        /// </summary>
        private void AssureWbsValueMapLoaded(IServiceStrategyFactory serviceStrategyFactory)
        {
            if (this.wbsValueMap != null)
            {
                return;
            }
            // Definitions must be loaded first because the array length and each tuple come from
            // them.
            this.AssureWbsDefinitionsLoaded(serviceStrategyFactory);
            this.wbsValueMap = new Tuple<WbsDefinitionEntity, Dictionary<string, WbsValueEntity>>[this.wbsDefinitionCache.Count];
            for (int i = 0; i < this.wbsValueMap.Length; i++)
            {
                WbsDefinitionEntity wbsDefinition = this.wbsDefinitionCache[i];
                // Each definition's existing values are keyed by their Value text, and the tuple
                // keeps the definition itself so new values can be appended to its Values list.
                var map = wbsDefinition.Values.ToDictionarySetCapacityIgnoreDuplicates(v => v.Value);
                this.wbsValueMap[i] = Tuple.Create(wbsDefinition, map);
            }
        }

        #endregion
    }
}
