/*
 * Refreshes an estimate's crews and rate tables from a standard database by matching names, then
 * reconciles the crew resources and units those copied rows point to. The entry method works out
 * which crews and rate tables the estimate's items use and reads only the needed entity types from
 * the standard database. It then merges source fields and child rows into the estimate's own
 * entities. Unmatched destination children are marked DeletePending, and unmatched source children
 * are added to the destination after PrepareInsertToDifferentDestination. The insert-missing
 * passes run last because they walk the child rows the merges have just added.
 */
using DorriVia.Data;
using DorriVia.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorriVia.Algorithms
{
    internal static class RepriceEstimateFromCrewsEntityUpdate
    {
        /// <summary>
        /// Mutates the estimate's entities in place and returns nothing; the parameters choose the
        /// database, whether crews and/or rate tables are refreshed, and which cost categories
        /// count for rate tables.
        /// </summary>
        internal static void UpdateCrewsAndRateTables(EstimateEntities estimateEntities, RepriceEstimateFromCrewsParameters parameters)
        {
            // Returns before any database read when no connection is given, neither refresh flag
            // is set, or the estimate has no items to tie crews or rate tables to.
            if (parameters.StandardDBConnectionInfo == null ||
                !(parameters.UpdateCrewsFromStandardDB || parameters.UpdateRateTablesFromStandardDB) ||
                estimateEntities.Items.Count == 0)
            {
                return;
            }

            ISet<CrewEntity> crewsToUpdate = GetCrewsToUpdate(estimateEntities, parameters.UpdateCrewsFromStandardDB);
            IDictionary<CostCategory, ISet<RateTableEntity>> rateTablesToUpdate = GetRateTablesToUpdate(parameters.RepriceLaborCategory, parameters.RepriceEquipmentCategory, estimateEntities, parameters.UpdateRateTablesFromStandardDB);

            if (crewsToUpdate.Count == 0 && rateTablesToUpdate.Count == 0)
            {
                return; // Nothing to do
            }

            // The two flags keep crew or rate table types out of the read when that side has
            // nothing to update.
            StandardDBEntities standardDBEntities = ReadStandardDBEntities(parameters.StandardDBConnectionInfo, crewsToUpdate.Count > 0, rateTablesToUpdate.Count > 0);

            // Each returned list holds only the estimate entities that found a same-named standard
            // entity, so unmatched ones are neither changed nor scanned for resources below.
            IList<CrewEntity> updatedCrews = UpdateCrews(crewsToUpdate, standardDBEntities.Crews);
            IList<RateTableEntity> updatedRateTables = UpdateRateTables(rateTablesToUpdate, standardDBEntities.RateTables);

            // Must follow both merges, since it walks the details they added and rebinds their
            // resources to ones already in the estimate.
            InsertMissingCrewResources(estimateEntities.CrewResources, updatedCrews, updatedRateTables);
            InsertMissingUnits(estimateEntities.Units, updatedRateTables);
        }

        /// <summary>
        /// Flags each unit, referenced by the given rate tables' details, whose name is not yet in
        /// the estimate, for insertion; a unit whose name already exists has its ConnectionInfo
        /// cleared.
        /// </summary>
        private static void InsertMissingUnits(IEnumerable<UnitEntity> estimateUnits, ICollection<RateTableEntity> rateTables)
        {
            if (rateTables.Count == 0)
            {
                return;
            }

            // A set of names only, so the lookup is by unit name.
            HashSet<string> estimateUnitNames = estimateUnits.Select(e => e.Name).ToHashSet();

            foreach (RateTableEntity rateTable in rateTables)
            {
                foreach (RateTableDetailEntity rateTableDetail in rateTable.Details)
                {
                    if (!estimateUnitNames.Contains(rateTableDetail.Unit.Name))
                    {
                        rateTableDetail.Unit.PrepareInsertToDifferentDestination();
                        // Recording the name means a second detail with the same unit name takes
                        // the else branch and is not inserted twice.
                        estimateUnitNames.Add(rateTableDetail.Unit.Name);
                    }
                    else
                    {
                        // Unit already exists - avoid insert
                        rateTableDetail.Unit.ConnectionInfo = null;
                    }
                }
            }
        }

        /// <summary>
        /// Ensures every crew resource referenced by the updated crews' and rate tables' details
        /// either exists in the estimate or is flagged for insertion, with matching names bound to
        /// one shared entity.
        /// </summary>
        private static void InsertMissingCrewResources(IEnumerable<CrewResourceEntity> estimateCrewResources, ICollection<CrewEntity> crews, ICollection<RateTableEntity> rateTables)
        {
            if (crews.Count == 0 && rateTables.Count == 0)
            {
                return;
            }

            // One name map serves both loops, so a resource first inserted for a crew is reused by
            // a rate table detail with the same name.
            Dictionary<string, CrewResourceEntity> estimateCrewResourcesByName = estimateCrewResources.ToDictionarySetCapacity(e => e.Name);

            foreach (CrewEntity crew in crews)
            {
                foreach (CrewDetailEntity crewDetail in crew.Details)
                {
                    if (!estimateCrewResourcesByName.TryGetValue(crewDetail.CrewResource.Name, out CrewResourceEntity estimateCrewResource))
                    {
                        crewDetail.CrewResource.PrepareInsertToDifferentDestination();
                        // Later details naming this resource find it here and are pointed at this
                        // same entity instead of inserting another copy.
                        estimateCrewResourcesByName.Add(crewDetail.CrewResource.Name, crewDetail.CrewResource);
                    }
                    else
                    {
                        // Crew resource already exists - avoid insert and associate with existing entity
                        crewDetail.CrewResource = estimateCrewResource;
                    }
                }
            }

            // Same rule as the crew loop, applied to rate table details.
            foreach (RateTableEntity rateTable in rateTables)
            {
                foreach (RateTableDetailEntity rateTableDetail in rateTable.Details)
                {
                    if (!estimateCrewResourcesByName.TryGetValue(rateTableDetail.CrewResource.Name, out CrewResourceEntity estimateCrewResource))
                    {
                        rateTableDetail.CrewResource.PrepareInsertToDifferentDestination();
                        estimateCrewResourcesByName.Add(rateTableDetail.CrewResource.Name, rateTableDetail.CrewResource);
                    }
                    else
                    {
                        // Crew resource already exists - avoid insert and associate to existing entity
                        rateTableDetail.CrewResource = estimateCrewResource;
                    }
                }
            }
        }

        /// <summary>
        /// Pairs estimate crews with standard crews by Name and merges each pair; estimate crews
        /// absent from the standard database are skipped.
        /// </summary>
        private static IList<CrewEntity> UpdateCrews(ICollection<CrewEntity> estimateEntities, ICollection<CrewEntity> standardDBEntities)
        {
            List<CrewEntity> updatedCrewEntities = new();

            // Skips building the name index when the crew refresh is off or no item references a
            // crew.
            if (estimateEntities.Count == 0)
            {
                return updatedCrewEntities;
            }

            var standardDBCrewsByName = standardDBEntities.ToDictionarySetCapacity(e => e.Name);

            foreach (var estimateEntity in estimateEntities)
            {
                if (standardDBCrewsByName.TryGetValue(estimateEntity.Name, out var standardDBEntity))
                {
                    UpdateCrew(standardDBEntity, estimateEntity);
                    updatedCrewEntities.Add(estimateEntity);
                }
            }

            return updatedCrewEntities;
        }

        /// <summary>
        /// Copies description and note, then merges child details keyed by crew resource name: for
        /// destination A, B and source A, C, A's quantity is overwritten, C is added and B becomes
        /// DeletePending.
        /// </summary>
        private static void UpdateCrew(CrewEntity sourceEntity, CrewEntity destinationEntity)
        {
            destinationEntity.Description = sourceEntity.Description;
            destinationEntity.Note = sourceEntity.Note;

            HashSet<CrewDetailEntity> touchedExistingCrewDetailEntities = new();
            // Built before the loop, so details appended below are not in this index; a source
            // with the same resource name twice would be added again.
            var destinationCrewResources = destinationEntity.Details.ToDictionarySetCapacity(e => e.CrewResource.Name);

            foreach (var sourceCrewDetailEntity in sourceEntity.Details)
            {
                if (destinationCrewResources.TryGetValue(sourceCrewDetailEntity.CrewResource.Name, out var destinationCrewDetailEntity))
                {
                    destinationCrewDetailEntity.Quantity = sourceCrewDetailEntity.Quantity;
                    touchedExistingCrewDetailEntities.Add(destinationCrewDetailEntity);
                }
                else
                {
                    sourceCrewDetailEntity.PrepareInsertToDifferentDestination();
                    destinationEntity.Details.Add(sourceCrewDetailEntity);
                    // The added source detail is also marked touched, because the delete pass
                    // below now sees it in destination.Details and would otherwise flag it.
                    touchedExistingCrewDetailEntities.Add(sourceCrewDetailEntity);
                }
            }

            // Any destination detail with no matching source resource name is flagged
            // DeletePending rather than removed from the collection.
            foreach (var crewDetailEntity in destinationEntity.Details)
            {
                if (!touchedExistingCrewDetailEntities.Contains(crewDetailEntity))
                {
                    crewDetailEntity.EntityState = EntityState.DeletePending;
                }
            }
        }

        /// <summary>
        /// Merges the selected estimate rate tables, per cost category, with standard tables of the
        /// same category and name; a table is never matched across categories.
        /// </summary>
        private static IList<RateTableEntity> UpdateRateTables(IDictionary<CostCategory, ISet<RateTableEntity>> estimateEntities, ICollection<RateTableEntity> standardDBEntities)
        {
            List<RateTableEntity> updatedRateTableEntities = new();

            if (estimateEntities.Count == 0)
            {
                return updatedRateTableEntities;
            }

            // Only Labor and Equipment are indexed, which are the only keys GetRateTablesToUpdate
            // ever adds.
            Dictionary<CostCategory, IDictionary<string, RateTableEntity>> standardDBEntitiesByName = new()
            {
                { CostCategory.Labor, standardDBEntities.Where(e => e.Category == CostCategory.Labor).ToDictionarySetCapacity(e => e.Name) },
                { CostCategory.Equipment, standardDBEntities.Where(e => e.Category == CostCategory.Equipment).ToDictionarySetCapacity(e => e.Name) }
            };

            foreach (var estimateEntityKeyValuePair in estimateEntities)
            {
                var standardDBsForCategory = standardDBEntitiesByName[estimateEntityKeyValuePair.Key];

                foreach (var estimateEntity in estimateEntityKeyValuePair.Value)
                {
                    if (standardDBsForCategory.TryGetValue(estimateEntity.Name, out var standardDBEntity))
                    {
                        UpdateRateTable(standardDBEntity, estimateEntity);
                        updatedRateTableEntities.Add(estimateEntity);
                    }
                }
            }

            return updatedRateTableEntities;
        }

        /// <summary>
        /// Overwrites the header fields, including LastModifiedAt, from the standard table, then
        /// merges details and column headings with the same touch-then-delete scheme.
        /// </summary>
        private static void UpdateRateTable(RateTableEntity sourceEntity, RateTableEntity destinationEntity)
        {
            destinationEntity.Description = sourceEntity.Description;
            destinationEntity.LastModifiedAt = sourceEntity.LastModifiedAt;
            destinationEntity.HoursPerDay = sourceEntity.HoursPerDay;
            destinationEntity.HoursPerWeek = sourceEntity.HoursPerWeek;
            destinationEntity.HoursPerMonth = sourceEntity.HoursPerMonth;
            destinationEntity.Note = sourceEntity.Note;

            UpdateRateTableDetails(sourceEntity, destinationEntity);
            UpdateRateTableColumnHeadings(sourceEntity, destinationEntity);
        }

        /// <summary>
        /// Matches details on the pair of crew resource name and benefit number; for example,
        /// source (Foreman, 1) updates an existing (Foreman, 1), while (Foreman, 2) with no
        /// counterpart is added.
        /// </summary>
        private static void UpdateRateTableDetails(RateTableEntity sourceEntity, RateTableEntity destinationEntity)
        {
            HashSet<RateTableDetailEntity> touchedExistingRateTableDetailEntities = new();

            var destinationCrewResources = GetRateTableDetailsByResourceNameAndBenefitNumber(destinationEntity.Details);

            foreach (var sourceRateTableDetailEntity in sourceEntity.Details)
            {
                if (destinationCrewResources.TryGetValue(sourceRateTableDetailEntity.CrewResource.Name, out var existingCrewResource) &&
                    existingCrewResource.TryGetValue(sourceRateTableDetailEntity.BenefitNumber, out var destinationRateTableDetailEntity))
                {
                    // The unit is replaced by the source's unit entity, which is why
                    // InsertMissingUnits later looks at every detail's unit.
                    destinationRateTableDetailEntity.Unit = sourceRateTableDetailEntity.Unit;
                    destinationRateTableDetailEntity.Rate = sourceRateTableDetailEntity.Rate;
                    destinationRateTableDetailEntity.BenefitPercentage = sourceRateTableDetailEntity.BenefitPercentage;
                    touchedExistingRateTableDetailEntities.Add(destinationRateTableDetailEntity);
                }
                else
                {
                    sourceRateTableDetailEntity.PrepareInsertToDifferentDestination();
                    destinationEntity.Details.Add(sourceRateTableDetailEntity);
                    touchedExistingRateTableDetailEntities.Add(sourceRateTableDetailEntity);
                }
            }

            // Destination details whose name and benefit number pair is absent from the source end
            // up DeletePending.
            foreach (var rateTableDetailEntity in destinationEntity.Details)
            {
                if (!touchedExistingRateTableDetailEntities.Contains(rateTableDetailEntity))
                {
                    rateTableDetailEntity.EntityState = EntityState.DeletePending;
                }
            }
        }

        /// <summary>
        /// Column headings are matched only by DisplayPosition, so a heading moved to another
        /// position counts as an update at the new position plus a deletion at the old one.
        /// </summary>
        private static void UpdateRateTableColumnHeadings(RateTableEntity sourceEntity, RateTableEntity destinationEntity)
        {
            HashSet<RateTableColumnHeadingEntity> touchedExistingRateTableColumnHeadingEntities = new();
            var destinationColumnHeadings = destinationEntity.ColumnHeadings.ToDictionarySetCapacity(e => e.DisplayPosition);

            foreach (var sourceColumnHeading in sourceEntity.ColumnHeadings)
            {
                if (destinationColumnHeadings.TryGetValue(sourceColumnHeading.DisplayPosition, out RateTableColumnHeadingEntity destinationColumnHeading))
                {
                    destinationColumnHeading.Heading = sourceColumnHeading.Heading;
                    destinationColumnHeading.BenefitNumber = sourceColumnHeading.BenefitNumber;
                    destinationColumnHeading.IsPercent = sourceColumnHeading.IsPercent;
                    destinationColumnHeading.DefaultHeadingCategory = sourceColumnHeading.DefaultHeadingCategory;
                    touchedExistingRateTableColumnHeadingEntities.Add(destinationColumnHeading);
                }
                else
                {
                    sourceColumnHeading.PrepareInsertToDifferentDestination();
                    destinationEntity.ColumnHeadings.Add(sourceColumnHeading);
                    touchedExistingRateTableColumnHeadingEntities.Add(sourceColumnHeading);
                }
            }

            foreach (var rateTableColumnHeadingEntity in destinationEntity.ColumnHeadings)
            {
                if (!touchedExistingRateTableColumnHeadingEntities.Contains(rateTableColumnHeadingEntity))
                {
                    rateTableColumnHeadingEntity.EntityState = EntityState.DeletePending;
                }
            }
        }

        /// <summary>
        /// Builds a two-level index, crew resource name then benefit number.
        /// </summary>
        private static IDictionary<string, IDictionary<int, RateTableDetailEntity>> GetRateTableDetailsByResourceNameAndBenefitNumber(IEnumerable<RateTableDetailEntity> entities)
        {
            Dictionary<string, IDictionary<int, RateTableDetailEntity>> rateTableDetails = new();

            foreach (RateTableDetailEntity entity in entities)
            {
                if (!rateTableDetails.TryGetValue(entity.CrewResource.Name, out IDictionary<int, RateTableDetailEntity> rateTableDetailsForCrewResourceName))
                {
                    rateTableDetailsForCrewResourceName = new Dictionary<int, RateTableDetailEntity>();
                    rateTableDetails.Add(entity.CrewResource.Name, rateTableDetailsForCrewResourceName);
                }

                // Only the first detail for a name and benefit number pair is indexed; later
                // duplicates are never matched, so the merge flags them DeletePending.
                if (!rateTableDetailsForCrewResourceName.ContainsKey(entity.BenefitNumber))
                {
                    rateTableDetailsForCrewResourceName.Add(entity.BenefitNumber, entity);
                }
            }

            return rateTableDetails;
        }

        /// <summary>
        /// Collects the distinct crews referenced by estimate items; crews in the estimate that no
        /// item uses are left out.
        /// </summary>
        private static ISet<CrewEntity> GetCrewsToUpdate(EstimateEntities estimateEntities, bool updateCrews)
        {
            HashSet<CrewEntity> crewsToUpdate = new();

            // The Crews count check only short-circuits; the set itself is filled from the items'
            // Crew references.
            if (!updateCrews || estimateEntities.Crews.Count == 0)
            {
                return crewsToUpdate;
            }

            foreach (var estimateItemEntity in estimateEntities.Items)
            {
                if (estimateItemEntity.Crew != null)
                {
                    crewsToUpdate.Add(estimateItemEntity.Crew);
                }
            }

            return crewsToUpdate;
        }

        /// <summary>
        /// Returns, per selected cost category, the distinct rate tables used by items that have a
        /// crew; an empty map means no rate table work.
        /// </summary>
        private static IDictionary<CostCategory, ISet<RateTableEntity>> GetRateTablesToUpdate(bool repriceLaborCategory, bool repriceEquipmentCategory, EstimateEntities estimateEntities, bool updateRateTables)
        {
            if (!updateRateTables || estimateEntities.RateTables.Count == 0)
            {
                return new Dictionary<CostCategory, ISet<RateTableEntity>>();
            }

            // Holds each selected category's header-level default rate table, used when an item's
            // own category has none.
            Dictionary<CostCategory, RateTableEntity> headerCrewRateTables = new();
            Dictionary<CostCategory, ISet<RateTableEntity>> rateTablesToUpdateByCostCategory = new();

            if (repriceLaborCategory)
            {
                headerCrewRateTables.Add(CostCategory.Labor, estimateEntities.Headers.CrewInfo.LaborRateTable);
                rateTablesToUpdateByCostCategory.Add(CostCategory.Labor, new HashSet<RateTableEntity>());
            }

            if (repriceEquipmentCategory)
            {
                headerCrewRateTables.Add(CostCategory.Equipment, estimateEntities.Headers.CrewInfo.EquipmentRateTable);
                rateTablesToUpdateByCostCategory.Add(CostCategory.Equipment, new HashSet<RateTableEntity>());
            }

            foreach (var estimateItemEntity in estimateEntities.Items)
            {
                if (estimateItemEntity.Crew != null)
                {
                    // Only categories enabled by the parameters are examined, so with Labor off an
                    // item's labor rate table is never collected.
                    List<EstimateItemCrewCostCategory> costCategories = new();

                    if (repriceLaborCategory)
                    {
                        costCategories.Add(estimateItemEntity.LaborCategory);
                    }

                    if (repriceEquipmentCategory)
                    {
                        costCategories.Add(estimateItemEntity.EquipmentCategory);
                    }

                    foreach (var costCategory in costCategories)
                    {
                        // The item's own rate table wins; with none set, the header table for that
                        // category is used, so items without overrides all add the one header
                        // table.
                        var rateTable = costCategory.RateTable ?? headerCrewRateTables[costCategory.Category];

                        // Skips categories where neither the item nor the header supplies a table;
                        // the set also ignores repeats on its own.
                        if (rateTable != null && !rateTablesToUpdateByCostCategory[costCategory.Category].Contains(rateTable))
                        {
                            rateTablesToUpdateByCostCategory[costCategory.Category].Add(rateTable);
                        }
                    }
                }
            }

            return rateTablesToUpdateByCostCategory;
        }

        /// <summary>
        /// Builds read options limited to the needed entity types and reads them from the standard
        /// database in one service call.
        /// </summary>
        private static StandardDBEntities ReadStandardDBEntities(StandardDBConnectionInfo connectionInfo, bool readCrews, bool readRateTables)
        {
            DorriVia.Data.EntityReadOptions readOptions = new();

            // Always read build info
            readOptions.ReadWithType(typeof(BuildInfoEntity));
            // Units are read in every case, alongside build info.
            readOptions.ReadWithType(typeof(UnitEntity));

            if (readCrews)
            {
                readOptions.ReadWithType(typeof(CrewEntity));
                readOptions.ReadWithType(typeof(CrewDetailEntity));
                readOptions.ReadWithType(typeof(CrewResourceEntity));
            }

            if (readRateTables)
            {
                readOptions.ReadWithType(typeof(RateTableEntity));
                readOptions.ReadWithType(typeof(RateTableDetailEntity));
                readOptions.ReadWithType(typeof(RateTableColumnHeadingEntity));
                // Crew resources are needed by rate table details as well as by crew details, so
                // either flag requests them.
                readOptions.ReadWithType(typeof(CrewResourceEntity));
            }

            StandardDBService standardDBService = new(connectionInfo)
            {
                ReadOptions = readOptions
            };

            return standardDBService.ReadEntities();
        }
    }
}
