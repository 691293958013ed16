/*
 * Sets pricing factors on estimate items from a city cost index.
 * ComputePhaseCodeCityCostIndexDetails first maps each distinct phase code among the eligible
 * items to the first index detail whose phase range covers it. SetCityCostIndexFactors then copies
 * that detail's price factors for the five cost categories and the equipment and labor
 * productivity factors onto each eligible item. When no detail matches, it writes 1 to all seven.
 * Both methods use the same eligibility test, Id <= 0 or allowReset.
 */
using System;
using System.Collections.Generic;
using DorriVia.Data;

namespace DorriVia.Algorithms
{
    internal static class CityCostIndexHelper
    {
        internal static void SetCityCostIndexFactors(CityCostIndexEntity cityCostIndexEntity,
                                                     IDictionary<string, PhaseEntity> groupPhases,
                                                     ICollection<EstimateItemEntity> entities,
                                                     bool allowReset)
        {
            IDictionary<string, CityCostIndexDetailEntity> phaseCodeCityCostIndexDetails =
                ComputePhaseCodeCityCostIndexDetails(cityCostIndexEntity, groupPhases, entities, allowReset);

            foreach (EstimateItemEntity entity in entities)
            {
                // Items with a positive Id keep their current factors unless allowReset is set,
                // matching the filter the map was built with.
                if (allowReset || entity.Id <= 0)
                {
                    // A null code, an empty code (skipped when the map was built) or an uncovered
                    // code resets all seven factors to the neutral 1, overwriting earlier values.
                    if (entity.PhaseCode == null
                        || !phaseCodeCityCostIndexDetails.TryGetValue(entity.PhaseCode, out CityCostIndexDetailEntity cityCostIndexDetail))
                    {
                        entity.EquipmentCategory.PriceFactor = 1D;
                        entity.LaborCategory.PriceFactor = 1D;
                        entity.MaterialCategory.PriceFactor = 1D;
                        entity.OtherCategory.PriceFactor = 1D;
                        entity.SubcontractCategory.PriceFactor = 1D;

                        entity.EquipmentCategory.ProductivityFactor = 1D;
                        entity.LaborCategory.ProductivityFactor = 1D;
                    }
                    else
                    {
                        entity.EquipmentCategory.PriceFactor = cityCostIndexDetail.EquipmentFactor;
                        entity.LaborCategory.PriceFactor = cityCostIndexDetail.LaborFactor;
                        entity.MaterialCategory.PriceFactor = cityCostIndexDetail.MaterialFactor;
                        entity.OtherCategory.PriceFactor = cityCostIndexDetail.OtherFactor;
                        entity.SubcontractCategory.PriceFactor = cityCostIndexDetail.SubcontractorFactor;

                        entity.EquipmentCategory.ProductivityFactor = cityCostIndexDetail.EquipmentProductivityFactor;
                        entity.LaborCategory.ProductivityFactor = cityCostIndexDetail.LaborProductivityFactor;
                    }
                }
            }
        }

        private static IDictionary<string, CityCostIndexDetailEntity> ComputePhaseCodeCityCostIndexDetails(
            CityCostIndexEntity cityCostIndexEntity,
            IDictionary<string, PhaseEntity> groupPhases,
            IEnumerable<EstimateItemEntity> entities,
            bool allowReset)
        {
            var phaseCodeDetails = new Dictionary<string, CityCostIndexDetailEntity>();

            // With no index or no details the map is empty, so every eligible item falls back to
            // factors of 1.
            if (cityCostIndexEntity == null || cityCostIndexEntity.Details.Count == 0)
            {
                return phaseCodeDetails;
            }

            foreach (EstimateItemEntity entity in entities)
            {
                if (allowReset || entity.Id <= 0)
                {
                    string phaseCode = entity.PhaseCode;
                    // A repeated code keeps the detail found for its first item, so details are
                    // scanned once per distinct code, and that first item's group phase code
                    // decides the group clause below.
                    if (string.IsNullOrEmpty(phaseCode) || phaseCodeDetails.ContainsKey(phaseCode))
                    {
                        continue;
                    }

                    string groupPhaseCode = entity.GroupPhaseCode;
                    foreach (CityCostIndexDetailEntity detail in cityCostIndexEntity.Details)
                    {
                        bool isEndPhaseGroup = groupPhases.ContainsKey(detail.EndPhaseCode);
                        string startPhaseCode = detail.StartPhaseCode;
                        string endPhaseCode = detail.EndPhaseCode;

                        // Ordinal test: start <= code, and code <= end, an empty end as an open
                        // bound, or an end that is a group phase equal to the item's group phase
                        // code. Example: start "03", end "05" covers "04100" but not "05100",
                        // since "05" sorts ordinally before "05100"; the latter matches only
                        // through the group clause.
                        if (string.Compare(startPhaseCode, phaseCode, StringComparison.Ordinal) <= 0
                            && (string.Compare(endPhaseCode, phaseCode, StringComparison.Ordinal) >= 0
                                || string.IsNullOrEmpty(endPhaseCode)
                                || (isEndPhaseGroup && endPhaseCode == groupPhaseCode)))
                        {
                            // Breaking keeps the first matching detail in collection order when
                            // ranges overlap.
                            phaseCodeDetails.Add(phaseCode, detail);
                            break;
                        }
                    }
                }
            }

            return phaseCodeDetails;
        }
    }
}
