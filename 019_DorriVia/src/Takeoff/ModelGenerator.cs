/*
 * Turns a complete, non-group estimate model into estimate takeoff. Each used line is taken in
 * display order and run through an item or assembly takeoff session, and the results are committed
 * to a takeoff session cache and then written. Generate creates and disposes its own cache, while
 * WriteInterviewAndGenerate works inside a cache owned by the caller and passes a group model to
 * the committed entities. Both follow the same order: validate the model, fill in its model
 * number, standard database link and reference, load the generator entities into the cache, commit
 * the lines, then commit and write the session entities. The commit and process helpers return
 * true when an answer or resource is missing. Those flags decide whether the model ends as
 * Generated or GeneratedWithErrors, and whether a takeoff pass keeps its Changed mark for the next
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorriVia.Data;
using DorriVia.Resources;
using Sage.Linq;

namespace DorriVia.Takeoff
{
    internal static class ModelGenerator
    {
        /// <summary>
        /// The three connection and model arguments are required, but parameters may be null; a
        /// null parameters object means zero-quantity items are not written.
        /// </summary>
        internal static void Generate(EstimateModelEntity model, GenerateModelParameters parameters,
            EstimateConnectionInfo estimateConnectionInfo, StandardDBConnectionInfo standardDBConnectionInfo)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            if (estimateConnectionInfo == null)
                throw new ArgumentNullException(nameof(estimateConnectionInfo));

            if (standardDBConnectionInfo == null)
                throw new ArgumentNullException(nameof(standardDBConnectionInfo));

            // Only a complete model that is not a group and is not deleted or pending deletion
            // gets past these checks, and nothing is written before they pass.
            if (model.IsGroup)
                throw new ArgumentException(Strings.ModelTakeoffGroupsNotSupportedMsg, nameof(model));

            if (model.Status != ModelStatus.Complete)
                throw new ArgumentException(Strings.EstimateModelNotComplete, nameof(model));

            if (model.IsEntityStateDeletedOrDeletePending)
                throw new ArgumentException(Strings.ModelGenerateModelDeletedOrSetToBeDeletedMsg, nameof(model));

            // Ensure required fields like ModelNumber are populated if needed
            ModelTakeoffService.SetEstimateModelNumberIfNeeded(model, estimateConnectionInfo);

            // The cache is disposed at the end of this block, after the committed entities have
            // been written.
            using (var takeoffSessionCache = new TakeoffSessionCache(model.ConnectionInfo, standardDBConnectionInfo))
            {
                // A standard database link that is already set is kept; only an unset link is
                // taken from the cache.
                if (model.StandardDBLinkInternal == null)
                    model.StandardDBLinkInternal = takeoffSessionCache.StandardDBLink;

                // Ensure required fields like Reference are populated if needed
                ModelTakeoffService.SetReferenceIfNeeded(model);

                // The line commits look up standard database items and assemblies, rate tables,
                // locations and WBS definitions through this object, so it is built and loaded
                // into the cache before any line is committed.
                var entities = new ModelGeneratorEntities(model, estimateConnectionInfo, standardDBConnectionInfo);
                entities.AddItemsToCache(takeoffSessionCache);
                CommitLinesToTakeoffCache(entities, takeoffSessionCache, model, parameters);

                // This path has no group model, so null is passed in its place.
                var committedEntities = new CommittedTakeoffSessionEntities(null, model);
                takeoffSessionCache.CommitTakeoffSessionEntitiesToCache(committedEntities);

                takeoffSessionCache.WritrenlaVioSessionCommittedEntities();
            }
        }

        /// <summary>
        /// Runs the same sequence as Generate, but the connection infos come from the caller's
        /// cache, which is not disposed here; groupModel is passed to the committed entities
        /// without a check.
        /// </summary>
        internal static void WriteInterviewAndGenerate(EstimateModelEntity groupModel, EstimateModelEntity model,
            GenerateModelParameters parameters, TakeoffSessionCache cache)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            if (cache == null)
                throw new ArgumentNullException(nameof(cache));

            if (model.IsGroup)
                throw new ArgumentException(Strings.ModelTakeoffGroupsNotSupportedMsg, nameof(model));

            if (model.Status != ModelStatus.Complete)
                throw new ArgumentException(Strings.EstimateModelNotComplete, nameof(model));

            if (model.IsEntityStateDeletedOrDeletePending)
                throw new ArgumentException(Strings.ModelGenerateModelDeletedOrSetToBeDeletedMsg, nameof(model));

            if (model.StandardDBLinkInternal == null)
                model.StandardDBLinkInternal = cache.StandardDBLink;

            // Ensure required fields like ModelNumber are populated if needed
            ModelTakeoffService.SetEstimateModelNumberIfNeeded(model, cache.EstimateConnectionInfo);

            // Ensure required fields like Reference are populated if needed
            ModelTakeoffService.SetReferenceIfNeeded(model);

            var entities = new ModelGeneratorEntities(model, cache.EstimateConnectionInfo, cache.StandardDBConnectionInfo);
            entities.AddItemsToCache(cache);
            CommitLinesToTakeoffCache(entities, cache, model, parameters);

            var committedEntities = new CommittedTakeoffSessionEntities(groupModel, model);
            cache.CommitTakeoffSessionEntitiesToCache(committedEntities);

            cache.WritrenlaVioSessionCommittedEntities();
        }

        /// <summary>
        /// Sets the model status from the combined result of all lines, so it must run after the
        /// model entities are in the cache.
        /// </summary>
        private static void CommitLinesToTakeoffCache(ModelGeneratorEntities entities,
            TakeoffSessionCache takeoffSessionCache, EstimateModelEntity model, GenerateModelParameters parameters)
        {
            bool missingResources = false;
            var lines = model.Lines.Where(l => l.UseLine).OrderBy(l => l.DisplaySequence);
            foreach (var line in lines)
            {
                // Line kinds other than Assembly and Item fall through the switch; they are
                // ignored and do not affect the status.
                switch (line.LineKind)
                {
                    case ModelLineKind.Assembly:
                        missingResources |= CommitAssemblyLineToTakeoffCache(entities, takeoffSessionCache, line, parameters);
                        break;
                    case ModelLineKind.Item:
                        missingResources |= CommitItemLineToTakeoffCache(entities, takeoffSessionCache, line, parameters);
                        break;
                }
            }

            // The flag is OR-ed across all lines, so one missing resource on any line marks the
            // whole model GeneratedWithErrors.
            model.Status = missingResources ? ModelStatus.GeneratedWithErrors : ModelStatus.Generated;
        }

        /// <summary>
        /// Runs one item takeoff session for each changed takeoff pass, in pass Number order, and
        /// returns true if any pass reported a missing answer or resource; unchanged passes are
        /// skipped, so a rerun regenerates only the passes still marked Changed.
        /// </summary>
        private static bool CommitItemLineToTakeoffCache(ModelGeneratorEntities entities, TakeoffSessionCache takeoffSessionCache,
            ModelLineEntity line, GenerateModelParameters parameters)
        {
            bool missingResources = false;
            var takeoffPasses = line.TakeoffPasses.OrderBy(tp => tp.Number);
            foreach (var takeoffPass in takeoffPasses)
            {
                if (!takeoffPass.Changed)
                    continue;

                // Each pass gets its own session on the shared cache, and that session is disposed
                // when the pass ends, including through continue or return.
                using (var session = new ItemTakeoffSession(takeoffSessionCache))
                {
                    // A null parameters object means zero-quantity items are not written.
                    session.WriteZeroQuantityItems = parameters?.WriteZeroQuantityItems ?? false;
                    var item = takeoffPass.Item;
                    // An item the pass produced earlier is reused after its quantity is cleared;
                    // otherwise a new item is taken from the standard database by the line's phase
                    // and item codes.
                    if (item != null)
                    {
                        ClearTakeoffQuantityAndFinalizeProductivityAdjustments(item);
                        session.AddItem(item);
                    }
                    else
                    {
                        var standardDBItem = entities.GetStandardDBItem(line.PhaseCode, line.ItemCode);
                        // A missing standard database item returns true at once, so the remaining
                        // passes of this line are not visited and this session is disposed without
                        // a commit.
                        if (standardDBItem == null)
                            return true;

                        item = session.AddItem(standardDBItem);
                    }

                    // Variables are evaluated once before the variable passes assign their
                    // answers.
                    session.EvaluateVariables();

                    var variablePasses = takeoffPass.VariablePasses.OrderBy(vp => vp.Number);
                    foreach (var variablePass in variablePasses)
                        missingResources |= ProcessVariablePass(entities, session, line, takeoffPass, variablePass);

                    // Nothing is committed when the item ends with zero quantity and has an Id of
                    // zero or below, and the pass keeps its Changed mark. For example, a reused
                    // item with Id 12 whose passes sum to 0 is still committed.
                    if (item.TakeoffQuantity == 0 && item.Id <= 0)
                        continue;

                    session.CommitEntitiesToCache();

                    // Storing the item on the pass is what lets the next run take the reuse branch
                    // above.
                    takeoffPass.Item = item;
                    // missingResources accumulates over the line's passes, so once one pass
                    // reports a missing resource, every later pass of the same line also stays
                    // Changed.
                    if (!missingResources)
                        takeoffPass.Changed = false;
                }
            }

            return missingResources;
        }

        private static void ClearTakeoffQuantityAndFinalizeProductivityAdjustments(EstimateItemEntity item)
        {
            // The quantity is reset because item lines add each variable pass's multiplier to it;
            // without the reset, a rerun would add onto the previous total.
            item.TakeoffQuantity = 0;

            // Finalize the user's productivity modifications as the new base productivity.
            // This block was discovered to be necessary to avoid compounding productivity
            // modifications if the user re-runs the interview and re-generates the model.
            item.EquipmentCategory.ProductivityFactor = 1;
            item.LaborCategory.ProductivityFactor = 1;

            item.RenlaVioDimensionProjectId = Guid.Empty;
            item.RenlaVioDimensionQuantityId = Guid.Empty;
        }

        /// <summary>
        /// Applies one variable pass to a session in this order: the quantity multiplier, the
        /// variable answers, a new pass, the dimension range checks, the field values, and, for
        /// item lines only, the multiplier added to catalog items. Returns true when an answer is
        /// missing or out of range, or when an item fails its crew and rate table check.
        /// </summary>
        private static bool ProcessVariablePass(ModelGeneratorEntities entities, TakeoffSession session, ModelLineEntity line,
            ModelTakeoffPassEntity takeoffPass, ModelVariablePassEntity variablePass)
        {
            bool missingValue = false;
            // The first value flagged as the quantity variable supplies the multiplier; if there
            // is no such value, or its answer yields no number, the multiplier is 0 and the pass
            // is reported missing.
            var quantity = variablePass.VariableValues.FirstOrDefault(v => v.VariableIsQuantity)?.GetAnswerAsDouble();
            if (!quantity.HasValue)
                missingValue = true;
            session.QuantityMultiplier = quantity ?? 0;

            // Non-quantity answers are keyed by variable name so they can be matched to the
            // session's takeoff variables below.
            var valueDictionary = variablePass.VariableValues.Where(v => !v.CurrentValues.IsQuantity)
                .ToDictionarySetCapacity(e => e.VariableName);

            foreach (var variable in session.TakeoffVariables)
            {
                valueDictionary.TryGetValue(variable.Name, out var variableValue);
                if (variableValue == null)
                {
                    // This can happen even when variableValues.Count == session.TakeoffVariables.Count if
                    // the user created a new variable in the variable library after running the interview.
                    missingValue = true;
                    variable.Value = 0;
                }
                else
                {
                    // An answer that yields no number sets the variable to 0 and marks the pass
                    // missing.
                    var value = variableValue.GetAnswerAsDouble();
                    variable.Value = value.GetValueOrDefault();
                    missingValue |= value == null;
                }
            }

            // Variables are evaluated again with the assigned answers before AddPass records the
            // pass.
            session.EvaluateVariables();

            session.AddPass();

            // The index is the pass's position in VariablePasses, not its Number, so the dimension
            // variables are fetched by list position.
            var variablePassIndex = takeoffPass.VariablePasses.IndexOf(variablePass);
            var passVariables = session.GetDimensionPassVariables(variablePassIndex);
            // If any dimension set is out of range, quantity and productivity should not
            // be used for any item in the pass. ModelsSdkGenerateModel_011 test case.
            foreach (var variable in passVariables.Where(p => p.DisplayOrder != null))
            {
                // Only variables with a DisplayOrder are checked. A null value, or a value past an
                // enabled maximum or minimum, marks the pass missing; for example, with UseMaximum
                // set and MaximumValue 10, a value of 12 is flagged, while with UseMaximum cleared
                // it is accepted.
                missingValue = missingValue || variable.Value == null ||
                               (variable.Variable.UseMaximum && variable.Value > variable.Variable.MaximumValue) ||
                               (variable.Variable.UseMinimum && variable.Value < variable.Variable.MinimumValue);
            }


            var items = session.GetItems();
            // Field values are applied to every item of the session, not only to the catalog
            // items.
            missingValue |= SetItemValues(entities, items, takeoffPass);

            // The model generator does not store the rate table names in
            // EstimateItemEntity.RateTableEquipment and
            // EstimateItemEntity.RateTableLabor. Check the validity of ItemCrewCostCategories after
            // setting the user-defined item values.
            missingValue = missingValue || items.Any(HasMissingResource);

            // Assembly lines return here without adding the multiplier to any item.
            if (line.LineKind != ModelLineKind.Item)
                return missingValue;

            // Only items without a formula name receive the multiplier, and it is added, so passes
            // accumulate. For example, once the quantity has been cleared, two passes answering 3
            // and 5 leave such an item at 8.
            var catalogItems = items.Where(i => string.IsNullOrEmpty(i.FormulaName));
            foreach (var item in catalogItems)
                item.TakeoffQuantity += session.QuantityMultiplier;

            return missingValue;
        }

        /// <summary>
        /// Applies the field answers of the pass to each item and recalculates the crew
        /// when a rate table name changes.
        /// </summary>
        private static bool SetItemValues(ModelGeneratorEntities entities, EstimateItemEntityCollection items,
            ModelTakeoffPassEntity takeoffPass)
        {
            bool missingValue = false;
            foreach (var item in items)
            {
                // Rate table names are read before and after the field values are applied, so the
                // crew is recalculated only when one of them actually changed; a missing category
                // or table counts as an empty name.
                var initialLaborRateTable = GetRateTableName(item.LaborCategory);
                var initialEquipmentRateTable = GetRateTableName(item.EquipmentCategory);

                // Empty answers are skipped here, except for rate table and WBS fields, where an
                // empty answer resets the rate table to the default or removes the WBS value.
                var fieldValues = takeoffPass.FieldValues
                    .Where(fv => !string.IsNullOrEmpty(fv.Answer) ||
                                 fv.FieldKind == ModelFieldKind.RateTableEquipment ||
                                 fv.FieldKind == ModelFieldKind.RateTableLabor ||
                                 (fv.FieldKind >= ModelFieldKind.Wbs01 && fv.FieldKind <= ModelFieldKind.Wbs40));

                foreach (var fieldValue in fieldValues)
                    missingValue |= SetItemFieldValue(entities, item, fieldValue);

                var finalLaborRateTable = GetRateTableName(item.LaborCategory);
                var finalEquipmentRateTable = GetRateTableName(item.EquipmentCategory);

                // If rate tables are changed, crew costs need to be recalculated.
                // Also, this needs to be done after the user enters everything because
                // the generate model crew info is only set when calculating costs.
                if (finalLaborRateTable != initialLaborRateTable || finalEquipmentRateTable != initialEquipmentRateTable)
                    item.CalculateCrew(entities.EstimateCrewInfo.HoursPerDay, entities.EstimateCrewInfo.HoursPerWeek,
                        entities.EstimateCrewInfo.HoursPerMonth, entities.EstimateCrewInfo.CrewPricingMethod);

                // Each item is checked after any crew recalculation, and the flag is OR-ed over
                // all items.
                missingValue |= HasMissingResource(item);
            }

            return missingValue;
        }

        private static string GetRateTableName(EstimateItemCrewCostCategory category)
        {
            return category?.RateTable?.Name ?? string.Empty;
        }

        /// <summary>
        /// Returns true only when an answer cannot be applied: a productivity answer that is not a
        /// number, or a labor or equipment rate table name not found in the estimate. Field kinds
        /// not handled here return false.
        /// </summary>
        private static bool SetItemFieldValue(ModelGeneratorEntities entities, EstimateItemEntity item, ModelFieldValueEntity fieldValue)
        {
            if (SetWbsItemFieldValue(entities, item, fieldValue))
                return false;  // WBS IDs are defined in catalogs only (not SDB), so no missing resource likely

            switch (fieldValue.FieldKind)
            {
                case ModelFieldKind.AdjustProductivity:
                    // An empty productivity answer leaves value at 0, which still runs
                    // AdjustCategory with a factor of 1.
                    double value = 0;
                    if (!string.IsNullOrEmpty(fieldValue.Answer) && !double.TryParse(fieldValue.Answer, out value))
                        return true;

                    // The same percentage is applied to both the labor and the equipment category.
                    AdjustCategory(item.LaborCategory, value);
                    AdjustCategory(item.EquipmentCategory, value);
                    return false;
                case ModelFieldKind.Location:
                    // A location is looked up or created from the answer text, so this field kind
                    // always returns false.
                    item.Location = entities.GetOrCreateLocation(fieldValue.Answer);
                    return false;
                case ModelFieldKind.RateTableEquipment:
                    return SetRateTable(entities, item.EquipmentCategory, fieldValue.Answer);
                case ModelFieldKind.RateTableLabor:
                    return SetRateTable(entities, item.LaborCategory, fieldValue.Answer);
            }

            return false;
        }

        /// <summary>
        /// Returns true for every WBS field kind, meaning the field was handled, and false for any
        /// other kind so that SetItemFieldValue goes on to its switch; the result is not a
        /// missing-resource flag.
        /// </summary>
        private static bool SetWbsItemFieldValue(ModelGeneratorEntities entities, EstimateItemEntity item, ModelFieldValueEntity fieldValue)
        {
            if (fieldValue.FieldKind < ModelFieldKind.Wbs01 || fieldValue.FieldKind > ModelFieldKind.Wbs40)
                return false;

            // For example, a field kind two steps above Wbs01 gives index 2, which selects the
            // third WBS definition and matches item values whose WbsIndex is 2.
            int definitionIndex = (int)fieldValue.FieldKind - (int)ModelFieldKind.Wbs01;
            var wbsDefinition = entities.EstimateWbsDefinitions[definitionIndex];
            // Item-type definitions are reported as handled, but the item's values are left
            // unchanged.
            if (wbsDefinition.WbsType == WbsType.Item)
                return true;  // at runtime, we don't support overriding Item WBS IDs for resources

            var existingValue = item.WbsValues.FirstOrDefault(v => v.WbsIndex == definitionIndex);

            if (string.IsNullOrEmpty(fieldValue.Answer))
            {
                if (existingValue == null)
                    return true;  // SDK_MODELS_GENERATE_WBS_IDS test case 1

                // An empty answer removes the item's existing value for this definition.
                item.WbsValues.Remove(existingValue);
                return true;
            }

            if (existingValue != null)
            {
                if (existingValue.Value == fieldValue.Answer)
                    return true;  // SDK_MODELS_GENERATE_WBS_IDS test case 4

                // A different answer replaces the old value; the old one is removed before the new
                // one is added.
                item.WbsValues.Remove(existingValue);
            }

            var newValue = wbsDefinition.Values.FirstOrDefault(v => v.Value == fieldValue.Answer);
            if (newValue == null)
            {
                // SDK_MODELS_GENERATE_WBS_IDS test case 3: add the missing value to the definition
                // and look it up again so the item refers to the definition's value.
                wbsDefinition.Values.Add(new WbsValueEntity { WbsIndex = definitionIndex, Value = fieldValue.Answer });
                newValue = wbsDefinition.Values.FirstOrDefault(v => v.Value == fieldValue.Answer);
            }

            // The item gets the definition's own value object, found by an exact string match on
            // the answer.
            item.WbsValues.Add(newValue);
            return true;
        }

        /// <summary>
        /// Saves the factor as it was before this adjustment in OriginalConversionFactor,
        /// overwriting any earlier saved value, then adjusts the factor and marks the adjustment as
        /// a percentage.
        /// </summary>
        private static void AdjustCategory(EstimateItemCostCategory category, double percent)
        {
            category.OriginalConversionFactor = category.ConversionFactor;
            bool multiply = category.ConversionOperator == ConversionOperator.Multiply;
            category.ConversionFactor = AdjustConversionFactor(category.ConversionFactor, percent, multiply);
            category.ConversionFactorAdjustmentKind = ConversionFactorAdjustmentKind.AmountPercentage;
        }

        /// <summary>
        /// With Multiply the factor is divided by 1 + percent/100, and otherwise it is multiplied
        /// by that amount, then rounded to 7 decimals. For example, a factor of 2 with 10 percent
        /// gives 2 / 1.1 = 1.8181818 for Multiply and 2.2 otherwise.
        /// </summary>
        private static double AdjustConversionFactor(double originalFactor, double percent, bool multiply)
        {
            double percentFactor = 1.0 + (percent / 100);
            return Math.Round(multiply ? originalFactor / percentFactor : originalFactor * percentFactor, 7);
        }

        private static bool SetRateTable(ModelGeneratorEntities entities, EstimateItemCrewCostCategory category, string rateTableName)
        {
            // Without a crew there is no rate table to set.
            if (category.ParentEntity.Crew == null)
                return false;

            // empty answer means rate table should be set to the estimate default (Rate Tables FormCreate rule)
            if (string.IsNullOrEmpty(rateTableName))
            {
                category.RateTable = entities.GetEstimateDefaultRateTable(category.Category);
                return false;
            }

            // A named table that is not found for this category is reported missing, and the
            // category keeps its current table.
            var rateTable = entities.GetEstimateRateTable(category.Category, rateTableName);
            if (rateTable == null)
                return true;

            category.RateTable = rateTable;

            return false;
        }

        /// <summary>
        /// Works like the item path, but each changed pass runs an assembly session on either the
        /// pass's existing estimate assembly or the standard database assembly named by the line.
        /// </summary>
        private static bool CommitAssemblyLineToTakeoffCache(ModelGeneratorEntities entities, TakeoffSessionCache takeoffSessionCache,
            ModelLineEntity line, GenerateModelParameters parameters)
        {
            bool missingResources = false;
            var takeoffPasses = line.TakeoffPasses.OrderBy(tp => tp.Number);
            foreach (var takeoffPass in takeoffPasses)
            {
                if (!takeoffPass.Changed)
                    continue;

                var assemblyEntity = GetTakeoffAssembly(entities, takeoffPass);
                // A missing assembly marks the line missing, leaves the pass Changed and moves on
                // to the next pass.
                if (assemblyEntity == null)
                {
                    missingResources = true;
                    continue;
                }

                using (var session = CreateAssemblyTakeoffSession(assemblyEntity, takeoffSessionCache))
                {
                    session.WriteZeroQuantityItems = parameters?.WriteZeroQuantityItems ?? false;

                    session.EvaluateVariables();

                    bool itemTakeoffValue = false;
                    var variablePasses = takeoffPass.VariablePasses.OrderBy(vp => vp.Number);
                    foreach (var variablePass in variablePasses)
                    {
                        missingResources |= ProcessVariablePass(entities, session, line, takeoffPass, variablePass);
                        // A pass counts as having takeoff when its first variable value's answer
                        // is not 0; under lifted comparison, a null answer also compares unequal
                        // to 0.
                        itemTakeoffValue = itemTakeoffValue || variablePass.VariableValues[0].GetAnswerAsDouble() != 0;
                    }

                    // The commit is skipped only when no pass had a nonzero first answer and no
                    // session item has an Id above 0, so an assembly with such items is committed
                    // even when all its answers are zero.
                    var productivityAdjust = session.GetItems().Any(i => i.Id > 0);
                    if (!itemTakeoffValue && !productivityAdjust)
                        continue;

                    session.CommitEntitiesToCache();

                    // The pass keeps the session's assembly, so GetTakeoffAssembly reuses it on
                    // the next run.
                    takeoffPass.Assembly = session.Assembly;

                    // As in the item path, the flag is cumulative over the line's passes.
                    if (!missingResources)
                        takeoffPass.Changed = false;
                }
            }

            return missingResources;
        }

        /// <summary>
        /// Returns true when either the labor or the equipment category fails its crew and rate
        /// table validation.
        /// </summary>
        private static bool HasMissingResource(EstimateItemEntity item)
        {
            if (!item.LaborCategory.ValidateCrewAndRateTable().Succeeded)
                return true;

            if (!item.EquipmentCategory.ValidateCrewAndRateTable().Succeeded)
                return true;

            return false;
        }

        private static AssemblyEntity GetTakeoffAssembly(ModelGeneratorEntities entities, ModelTakeoffPassEntity pass)
        {
            // An existing estimate assembly is reused after its assembly quantity and each item's
            // quantity and productivity adjustments are cleared; without one, the standard
            // database assembly named by the parent line is fetched.
            var estimateAssembly = pass.Assembly;
            if (estimateAssembly == null)
                return entities.GetStandardDBAssembly(pass.ParentEntity.AssemblyName);

            estimateAssembly.AssemblyQuantity = 0.0;
            foreach (var item in estimateAssembly.GetEstimateItemEntities())
                ClearTakeoffQuantityAndFinalizeProductivityAdjustments(item);

            return estimateAssembly;
        }

        private static AssemblyTakeoffSession CreateAssemblyTakeoffSession(AssemblyEntity assemblyEntity, TakeoffSessionCache cache)
        {
            // A standard database assembly uses the standard-database constructor; anything else
            // is cast to EstimateAssemblyEntity, and that cast throws InvalidCastException for any
            // other AssemblyEntity type.
            var standardDBAssemblyEntity = assemblyEntity as StandardDBAssemblyEntity;
            if (standardDBAssemblyEntity != null)
                return new AssemblyTakeoffSession(standardDBAssemblyEntity, cache);

            return new AssemblyTakeoffSession((EstimateAssemblyEntity)assemblyEntity, cache);
        }
    }
}
