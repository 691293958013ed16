using System.Collections.Generic;
using System.Linq;
using DorriVia.Data;
using Sage.Linq;

namespace DorriVia.Takeoff
{
    //
    // Encapsulates the Estimate, Standard DB, and entities keyed to an Estimate Model that are required
    // to create, validate, or update a model.  Also provides operations that are required duplicate entities
    // that are stored as part of the model to the Estimate (e.g., creates a Estimate rate table for each
    // rate table that was referenced by the model).
    //
    internal sealed class ModelGeneratorEntities
    {
        /// <summary>
        /// Reads everything once at construction. Later lookups work only against these
        /// dictionaries and do not go back to either database.
        /// </summary>
        internal ModelGeneratorEntities(EstimateModelEntity model,
                                        EstimateConnectionInfo estimateConnectionInfo,
                                        StandardDBConnectionInfo standardDBConnectionInfo)
        {
            //
            // Read entities from the Estimate
            //

            var readOptions = new EntityReadOptions();
            readOptions.ReadWithType(typeof(CrewInfoEntity));
            readOptions.ReadWithType(typeof(WbsDefinitionEntity));
            readOptions.ReadWithType(typeof(WbsValueEntity));
            readOptions.ReadWithType(typeof(UnitEntity));
            readOptions.ReadWithType(typeof(RateTableEntity));
            readOptions.ReadWithType(typeof(RateTableDetailEntity));
            readOptions.ReadWithType(typeof(RateTableColumnHeadingEntity));
            readOptions.ReadWithType(typeof(CrewResourceEntity));
            readOptions.ReadWithType(typeof(LocationEntity));
            readOptions.ReadWithType(typeof(StandardDBLinkEntity));

            var service = new EstimateService(estimateConnectionInfo) { ReadOptions = readOptions };
            EstimateEntities estimateEntities = service.ReadEntities();
            EstimateCrewInfo = estimateEntities.Headers.CrewInfo;
            // ToDictionary throws on duplicate keys. Each WbsIndex, and likewise each rate table
            // name and category or unit or crew resource name below, is expected to be unique
            // within the Estimate.
            EstimateWbsDefinitions = estimateEntities.WbsDefinitions.ToDictionary(w => w.WbsIndex);

            //
            // Read entities related to the model that are not read by the model service.
            //

            estimateRateTables = estimateEntities.RateTables.ToDictionary(e => new NameAndCostCategory(e.Name, e.Category));
            estimateUnits = estimateEntities.Units.ToDictionary(e => e.Name);
            estimateCrewResources = estimateEntities.CrewResources.ToDictionary(e => e.Name);
            locations = estimateEntities.Locations.ToDictionarySetCapacity(e => e.Name);

            //
            // Read entities from the standard DB
            // Include all options in case Std DB links are inconsistently defined--some are read-all and others aren't.
            //

            using (IServiceStrategyFactory strategyFactory = estimateConnectionInfo.CreateServiceStrategyFactory())
            {
                // Read-all is used for every Standard DB service, so links defined with and
                // without read-all all load their dependent entities.
                var readAllOptions = new EntityReadOptions() { ReadWithAll = true };

                // read only Std DB Links, no other entities read by this service at this time.
                var estimateCacheSet = new EntityReadCacheSet(estimateConnectionInfo, readAllOptions);
                var modelService = strategyFactory.CreateModelServiceStrategy(estimateConnectionInfo, readAllOptions, estimateCacheSet);
                // Populates the model's related entities before the keys are gathered.
                // GetAssemblyNamesAndPhaseItemCodes relies on pass.Assembly and pass.Item being
                // filled in.
                modelService.ReadRelatedModelEntities(model);

                // save the model's discovered keys for creating rate tables and assemblies..
                AssemblyAndItemKeys assemblyItemKeys = GetAssemblyNamesAndPhaseItemCodes(model);

                // service to read; all dependent entities read too
                var standardDBCacheSet = new EntityReadCacheSet(standardDBConnectionInfo, readAllOptions);
                var assemblyService = strategyFactory.CreateStandardDBAssemblyServiceStrategy(standardDBConnectionInfo, readAllOptions, standardDBCacheSet);

                StandardDBAssemblyEntityCollection assemblies = assemblyService.ReadAssembliesByName(assemblyItemKeys.AssemblyNames);
                standardDBAssemblies = assemblies.ToDictionarySetCapacity(e => e.Name);

                // Remove all phase item codes that were read from standard DB assemblies, so the ones read below won't be read more than once.
                assemblyItemKeys.PhaseItemCodes.ExceptWith(GetPhaseItemCodes(assemblies));

                StandardDBItemEntityCollection itemEntities = strategyFactory.CreateStandardDBItemServiceStrategy(standardDBConnectionInfo, readAllOptions, standardDBCacheSet).ReadItems(assemblyItemKeys.PhaseItemCodes);

                foreach (StandardDBAssemblyEntity assembly in assemblies)
                {
                    foreach (AssemblyDetailEntity detail in assembly.Details)
                    {
                        // Items read as part of an assembly are added to the same collection, so
                        // AddItemsToCache and GetStandardDBItem also see them.
                        if (detail.ItemEntityInternal is StandardDBItemEntity itemEntity)
                        {
                            itemEntities.Add(itemEntity);
                        }

                        // An item table contributes items only when the table and its details are
                        // already loaded. Pending reads are skipped, so nothing further is fetched
                        // here.
                        if (detail is StandardDBAssemblyItemTableDetailEntity itemTableDetail &&
                            !itemTableDetail.IsItemTableReadPending &&
                            itemTableDetail.ItemTable != null &&
                            !itemTableDetail.ItemTable.IsDetailsReadPending)
                        {
                            foreach (ItemTableDetailEntity itemTableItemDetail in itemTableDetail.ItemTable.Details)
                            {
                                if (!itemTableItemDetail.IsItemEntityReadPending &&
                                    itemTableItemDetail.ItemEntity != null)
                                {
                                    itemEntities.Add(itemTableItemDetail.ItemEntity);
                                }
                            }
                        }
                    }
                }

                // Items can arrive from several routes: the direct read, assembly details and
                // item-table details. The same phase and item code may therefore appear more than
                // once, and duplicates are dropped instead of throwing.
                standardDBItems = itemEntities.ToDictionarySetCapacityIgnoreDuplicates(e => new PhaseCodeItemCode(e.PhaseCode, e.ItemCode));

                // Get the rate tables that were read from the Std DB: re-link the relevant units and crew resources
                // to the Estimate.
                standardDBRateTables = standardDBCacheSet.RateTableCache.GetAllEntities(strategyFactory).ToDictionarySetCapacity(e => new NameAndCostCategory(e.Name, e.Category));
            }
        }

        internal CrewInfoEntity EstimateCrewInfo { get; }

        internal Dictionary<int, WbsDefinitionEntity> EstimateWbsDefinitions { get; }

        /// <summary>
        /// Returns null for a null or empty name. Otherwise the same instance is returned for
        /// repeated names, and a location is created only the first time a name is missing.
        /// </summary>
        internal LocationEntity GetOrCreateLocation(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            if (!locations.TryGetValue(name, out LocationEntity location))
            {
                location = new LocationEntity(name);
                locations.Add(location.Name, location);
            }

            return location;
        }

        /// <summary>
        /// Only labor and equipment have a default rate table in the crew info. Every other
        /// category yields null.
        /// </summary>
        internal RateTableEntity GetEstimateDefaultRateTable(CostCategory category)
        {
            if (category == CostCategory.Labor)
            {
                return EstimateCrewInfo.LaborRateTable;
            }

            if (category == CostCategory.Equipment)
            {
                return EstimateCrewInfo.EquipmentRateTable;
            }

            return null;
        }

        /// <summary>
        /// Estimate rate tables take precedence. A Standard DB table with the same name and cost
        /// category is copied into the Estimate only on first use. Returns null when neither source
        /// has the table.
        /// </summary>
        internal RateTableEntity GetEstimateRateTable(CostCategory costCategory, string rateTableName)
        {
            var fullName = new NameAndCostCategory(rateTableName, costCategory);
            if (estimateRateTables.TryGetValue(fullName, out RateTableEntity rateTable))
            {
                return rateTable;
            }

            if (!standardDBRateTables.TryGetValue(fullName, out rateTable))
            {
                return null;
            }

            // Removing the Standard DB instance before it is prepared means a second request for
            // the same name and category is answered from estimateRateTables. This keeps one
            // Standard DB rate table from producing two Estimate rate tables.
            standardDBRateTables.Remove(fullName);

            //
            // Prepare the rate table to be added to the Estimate rather than the Standard DB,
            // including sub-entities, in preparation for updating the model with links to the
            // rate table and the detail units and crew resources.
            //

            rateTable.PrepareInsertToDifferentDestination();
            foreach (RateTableColumnHeadingEntity column in rateTable.ColumnHeadings)
            {
                column.PrepareInsertToDifferentDestination();
            }

            foreach (RateTableDetailEntity detail in rateTable.Details)
            {
                detail.PrepareInsertToDifferentDestination();

                // When the Estimate already has a unit with this name, the detail is relinked to
                // it. Otherwise the Standard DB unit is prepared for insert and registered, so
                // later details with the same unit name reuse that one instance.
                if (estimateUnits.TryGetValue(detail.UnitName, out UnitEntity unit))
                {
                    detail.Unit = unit;
                }
                else
                {
                    detail.Unit.PrepareInsertToDifferentDestination();
                    estimateUnits.Add(detail.UnitName, detail.Unit);
                }

                // Crew resources follow the same rule as units: reuse the Estimate's resource by
                // name, or prepare the Standard DB one once and register it.
                if (estimateCrewResources.TryGetValue(detail.CrewResourceName, out CrewResourceEntity crewResource))
                {
                    detail.CrewResource = crewResource;
                }
                else
                {
                    detail.CrewResource.PrepareInsertToDifferentDestination();
                    estimateCrewResources.Add(detail.CrewResourceName, detail.CrewResource);
                }
            }

            // save the instance that is going to be inserted to the Estimate...
            estimateRateTables[fullName] = rateTable;

            return rateTable;
        }

        internal StandardDBAssemblyEntity GetStandardDBAssembly(string assemblyName)
        {
            // Returns null for any assembly that was not read, including ones whose passes did not
            // need a Standard DB pull.
            return standardDBAssemblies.TryGetValue(assemblyName, out StandardDBAssemblyEntity assemblyEntity) ? assemblyEntity : null;
        }

        internal StandardDBItemEntity GetStandardDBItem(string phaseCode, string itemCode)
        {
            var key = new PhaseCodeItemCode(phaseCode, itemCode);
            return standardDBItems.TryGetValue(key, out StandardDBItemEntity itemEntity) ? itemEntity : null;
        }

        //
        // Item entities read from Std DB to support pulling in assembly entities and model item lines read from Std Db need to be added
        // to the cache used by model services for model validation.
        //
        internal void AddItemsToCache(TakeoffSessionCache cache)
        {
            // Includes items found through assemblies as well as those requested directly by item
            // lines.
            foreach (StandardDBItemEntity item in standardDBItems.Values)
            {
                cache.AddStandardDBItem(item);
            }
        }

        private static AssemblyAndItemKeys GetAssemblyNamesAndPhaseItemCodes(ModelEntity model)
        {
            var assemblyNames = new HashSet<string>();
            var phaseItemCodesToLink = new HashSet<PhaseCodeItemCode>();

            foreach (ModelLineEntity line in model.Lines)
            {
                // Lines that are turned off contribute no keys, so they never cause Standard DB
                // reads.
                if (!line.UseLine)
                {
                    continue; // skip it...
                }

                if (line.LineKind == ModelLineKind.Assembly)
                {
                    if (!string.IsNullOrEmpty(line.AssemblyName))
                    {
                        // An assembly line needs the Standard DB only when some changed takeoff
                        // pass has no assembly attached yet. Unchanged passes never cause a read.
                        bool needToPullAssemblyFromStandardDB = line.TakeoffPasses.Any(pass => pass.Changed && pass.Assembly == null);
                        if (needToPullAssemblyFromStandardDB)
                        {
                            assemblyNames.Add(line.AssemblyName);
                        }
                    }
                }
                else if (line.LineKind == ModelLineKind.Item && !string.IsNullOrEmpty(line.PhaseCode) && !string.IsNullOrEmpty(line.ItemCode))
                {
                    // Item lines work the same way: both codes must be present, and a changed pass
                    // must lack its item.
                    bool needToPullItemFromStandardDB = line.TakeoffPasses.Any(pass => pass.Changed && pass.Item == null);
                    if (needToPullItemFromStandardDB)
                    {
                        phaseItemCodesToLink.Add(new PhaseCodeItemCode(line.PhaseCode, line.ItemCode));
                    }
                }
            }

            return new AssemblyAndItemKeys(assemblyNames, phaseItemCodesToLink);
        }

        /// <summary>
        /// Collects codes only from assembly details that already hold an item entity. Item-table
        /// rows are not included here.
        /// </summary>
        private static IEnumerable<PhaseCodeItemCode> GetPhaseItemCodes(IEnumerable<StandardDBAssemblyEntity> assemblies)
        {
            var itemsToRead = new HashSet<PhaseCodeItemCode>();
            foreach (StandardDBAssemblyEntity assembly in assemblies)
            {
                foreach (AssemblyDetailEntity detail in assembly.Details)
                {
                    if (detail.ItemEntityInternal != null)
                    {
                        itemsToRead.Add(new PhaseCodeItemCode(detail.ItemEntityInternal.PhaseCode, detail.ItemEntityInternal.ItemCode));
                    }
                }
            }

            return itemsToRead;
        }

        /// <summary>
        /// Holds the assembly names and phase/item codes the model still needs from the Standard
        /// DB. The code set is trimmed in place once assemblies are read.
        /// </summary>
        private sealed class AssemblyAndItemKeys
        {
            internal AssemblyAndItemKeys(ICollection<string> assemblyNames,
                                         ISet<PhaseCodeItemCode> phaseItemCodes)
            {
                AssemblyNames = assemblyNames;
                PhaseItemCodes = phaseItemCodes;
            }

            internal ICollection<string> AssemblyNames { get; }

            internal ISet<PhaseCodeItemCode> PhaseItemCodes { get; }
        }

        /// <summary>
        /// Unit instances for each associated model (i.e. Estimate connection+model key) - to be added to the Estimate (fka EstimateID), if Estimate Rate Table is not already added.
        /// </summary>
        private readonly IDictionary<string, UnitEntity> estimateUnits;

        /// <summary>
        /// Rate table instances for each associated model (i.e. Estimate connection+model key)  - to be added to the Estimate (fka EstimateID).
        /// </summary>
        private readonly IDictionary<NameAndCostCategory, RateTableEntity> estimateRateTables;

        /// <summary>
        /// Crew resource instances for each associated estimate (i.e. Estimate connection+model key) - to be added to the Estimate (fka EstimateID), if Estimate Rate Table is not already added.
        /// </summary>
        private readonly Dictionary<string, CrewResourceEntity> estimateCrewResources;

        /// <summary>
        /// Location instances for each associated estimate (i.e. Estimate connection+model key) - to be added to the Estimate (fka EstimateID).
        /// </summary>
        private readonly IDictionary<string, LocationEntity> locations;

        /// <summary>
        /// Rate table instances from the Standard DB that were read in Estimate's context.
        /// Instances that must live in the Estimate are removed once referenced, which prevents creating additional database entities for the same Standard DB rate table.
        /// All remaining instances must be detached from the Standard DB's context.
        /// </summary>
        private readonly IDictionary<NameAndCostCategory, RateTableEntity> standardDBRateTables;

        /// <summary>
        /// Assembly instances from the Std DB that were read in Estimate's context.
        /// </summary>
        private readonly IDictionary<string, StandardDBAssemblyEntity> standardDBAssemblies;

        /// <summary>
        /// Item instances from the Std DB that were read in Estimate's context.
        /// </summary>
        private readonly IDictionary<PhaseCodeItemCode, StandardDBItemEntity> standardDBItems;
    }
}
