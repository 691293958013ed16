/*
 * Checks the answers entered on an estimate model against limits and names read from a standard
 * database and an estimate database, and collects every failure into a ModelAnswerErrors. The
 * constructor reads everything needed up front: variable limits keyed by assembly name and
 * variable name, the equipment and labor rate table names from both databases, and the WBS
 * definitions by index. ValidateAnswers then walks the model lines in display order. It checks
 * question answers, then the field values of each takeoff pass, then each variable value, and it
 * sorts the errors before returning them.
 */
using DorriVia.Data;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DorriVia.Takeoff
{
    /// <summary>Reviews a disconnected model and the answers made and checks their validity.</summary>
    public sealed class ModelAnswerValidator
    {
        /// <summary>Constructs a new ModelAnswerValidator.</summary>
        /// <param name="estimateModel">Entity to get answers to check.</param>
        /// <param name="estimateConnectionInfo">Database connection information.</param>
        /// <param name="standardDBConnectionInfo">Database connection information.</param>
        internal ModelAnswerValidator(EstimateModelEntity estimateModel, EstimateConnectionInfo estimateConnectionInfo, StandardDBConnectionInfo standardDBConnectionInfo)
        {
            this.estimateModel = estimateModel;
            var standardDBService = new StandardDBService(standardDBConnectionInfo);
            // The standard model is looked up by the estimate model's name. If none is found,
            // variables stays null, and ValidateAnswers then checks variable answers only for
            // format, not for range.
            var standardDBModel = standardDBService.ReadModel(estimateModel.Name);
            if (standardDBModel != null)
            {
                variables = ReadModelVariables(standardDBModel);
            }
            var standardEntities = standardDBService.ReadEntities();
            var estimateService = new EstimateService(estimateConnectionInfo);
            var estimateEntities = estimateService.ReadEntities();
            // The names from both databases are merged into one set, so a name defined in either
            // database is accepted and a name in both is stored once. Lookups use the default
            // comparison, which is case-sensitive.
            equipmentRateTableNames = standardEntities.RateTables.Where(t => t.Category == CostCategory.Equipment).Select(t => t.Name).Concat(estimateEntities.RateTables.Where(t => t.Category == CostCategory.Equipment).Select(t => t.Name)).ToHashSet();
            laborRateTableNames = standardEntities.RateTables.Where(t => t.Category == CostCategory.Labor).Select(t => t.Name).Concat(estimateEntities.RateTables.Where(t => t.Category == CostCategory.Labor).Select(t => t.Name)).ToHashSet();
            // ToDictionary throws if two WBS definitions share the same WbsIndex.
            wbsDefinitions = estimateEntities.WbsDefinitions.ToDictionary(w => w.WbsIndex);
        }

        /// <summary>Reviews estimate model fields and the answers made.</summary>
        /// <returns>Errors.</returns>
        public ModelAnswerErrors ValidateAnswers()
        {
            var result = new ModelAnswerErrors();
            foreach (var line in estimateModel.Lines.OrderBy(l => l.DisplaySequence))
            {
                if (ModelLineEntity.IsQuestionLineKind(line.LineKind))
                {
                    ValidateQuestionAnswer(line, result);
                }
                if (line.LineKind == ModelLineKind.Assembly || line.LineKind == ModelLineKind.Item)
                {
                    foreach (var takeoffPass in line.TakeoffPasses.OrderBy(tp => tp.Number))
                    {
                        ValidateFieldValues(takeoffPass.FieldValues, result);
                        foreach (var variablePass in takeoffPass.VariablePasses)
                        {
                            foreach (var variableValue in variablePass.VariableValues)
                            {
                                // A variable whose name ends in "?" is treated as a yes/no flag.
                                // Every other variable is treated as a number.
                                if (variableValue.VariableName.EndsWith("?"))
                                {
                                    if (!ValidVariableYestNo(variableValue.Answer))
                                    {
                                        result.VariableValueErrors.Add(variableValue.Create(ModelVariableValueAnswerError.InvalidYesNo));
                                    }
                                }
                                else
                                {
                                    // An empty answer counts as 0 and passes the parse. It is
                                    // still range-checked, so with a minimum of 1 an empty answer
                                    // reports LessThanMinimumValue.
                                    if (!StringToDouble(variableValue.Answer, 0, out var number))
                                    {
                                        result.VariableValueErrors.Add(variableValue.Create(ModelVariableValueAnswerError.InvalidNumber));
                                        // An unparseable value skips the range check, so each
                                        // value gets at most one error.
                                        continue;
                                    }
                                    // Quantity variables are never range-checked.
                                    if (variables == null || variableValue.VariableIsQuantity)
                                    {
                                        continue;
                                    }
                                    VariableEntity? variable = null;
                                    // On assembly lines, a variable defined for that assembly
                                    // takes precedence. Item lines, and assembly lines with no
                                    // assembly-specific entry, fall back to the key with an empty
                                    // assembly name, which is the key ReadModelVariables uses for
                                    // variables that have no assembly.
                                    if (line.LineKind == ModelLineKind.Assembly)
                                    {
                                        variables.TryGetValue(Tuple.Create(line.AssemblyName, variableValue.VariableName), out variable);
                                    }
                                    if (variable == null)
                                    {
                                        variables.TryGetValue(Tuple.Create(string.Empty, variableValue.VariableName), out variable);
                                        if (variable == null)
                                        {
                                            continue;
                                        }
                                    }
                                    // The minimum is tested first and the maximum only in the else
                                    // branch. For example, with minimum 2 and maximum 10, "1"
                                    // gives LessThanMinimumValue and "12" gives
                                    // GreaterThanMaximumValue.
                                    if (variable.UseMinimum && number < variable.MinimumValue)
                                    {
                                        result.VariableValueErrors.Add(variableValue.Create(ModelVariableValueAnswerError.LessThanMinimumValue));
                                    }
                                    else if (variable.UseMaximum && number > variable.MaximumValue)
                                    {
                                        result.VariableValueErrors.Add(variableValue.Create(ModelVariableValueAnswerError.GreaterThanMaximumValue));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            result.Sort();
            return result;
        }

        
        private readonly EstimateModelEntity estimateModel;
        /// <summary>
        /// This is null when the standard database has no model with the estimate model's name.
        /// </summary>
        private readonly IDictionary<Tuple<string, string>, VariableEntity>? variables;
        private readonly HashSet<string> equipmentRateTableNames;
        private readonly HashSet<string> laborRateTableNames;
        private readonly IDictionary<int, WbsDefinitionEntity> wbsDefinitions;

        /// <summary>
        /// Builds the variable lookup keyed by assembly name and variable name, using an empty
        /// string as the assembly name for variables that have none. The read options load each
        /// variable's assembly so Assembly.Name is available for the key. When two variables
        /// produce the same key, the first one read is kept and later ones are ignored.
        /// </summary>
        private static IDictionary<Tuple<string, string>, VariableEntity> ReadModelVariables(StandardDBModelEntity model)
        {
            var variableOptions = new EntityReadOptions();
            variableOptions.ReadWithType(typeof(StandardDBAssemblyEntity));
            variableOptions.ReadWithType(typeof(UnitEntity));
            var variableService = new FormulaService(model.ConnectionInfo) { ReadOptions = variableOptions }; 
            var variables = variableService.ReadVariables(model);
            var variableDictionary = new Dictionary<Tuple<string, string>, VariableEntity>();
            foreach (var variable in variables)
            {
                Tuple<string, string> key = Tuple.Create(variable.Assembly?.Name ?? string.Empty, variable.Name);
                if (!variableDictionary.ContainsKey(key))
                {
                    variableDictionary.Add(key, variable);
                }
            }
            return variableDictionary;
        }

        /// <summary>
        /// Each failed check adds one error and returns, so a line gets at most one error. The
        /// 256-character cap applies to every question kind before any kind-specific rule.
        /// </summary>
        private static void ValidateQuestionAnswer(ModelLineEntity line, ModelAnswerErrors errors)
        {
            if (!ModelLineEntity.IsQuestionLineKind(line.LineKind))
            {
                return;
            }
            if (line.QuestionAnswer.Length > 256)
            {
                errors.LineErrors.Add(line.Create(ModelLineAnswerError.TooLong));
                return;
            }
            if (line.LineKind == ModelLineKind.QuestionCheckbox)
            {
                // Question checkboxes accept only the exact strings listed in ValidQuestionYesNo.
                // An empty answer or a lowercase "yes" fails.
                if (!ValidQuestionYesNo(line.QuestionAnswer))
                {
                    errors.LineErrors.Add(line.Create(ModelLineAnswerError.InvalidYesNo));
                }
                return;
            }
            if (line.LineKind == ModelLineKind.QuestionString)
            {
                // A maximum of zero or less means the line has no length limit of its own beyond
                // the 256 cap.
                if (line.QuestionStringMaximumCharacters > 0 && line.QuestionAnswer.Length > line.QuestionStringMaximumCharacters)
                {
                    errors.LineErrors.Add(line.Create(ModelLineAnswerError.TooLong));
                    return;
                }
                // String bounds are compared ordinally by character code, so uppercase letters
                // sort before lowercase. With a minimum of "B", the answer "a" passes but "A"
                // fails.
                if (line.HasMinimumValue && string.CompareOrdinal(line.QuestionAnswer, line.QuestionMinimumValue) < 0)
                {
                    errors.LineErrors.Add(line.Create(ModelLineAnswerError.LessThanMinimumValue));
                    return;
                }
                if (line.HasMaximumValue && string.CompareOrdinal(line.QuestionAnswer, line.QuestionMaximumValue) > 0)
                {
                    errors.LineErrors.Add(line.Create(ModelLineAnswerError.GreaterThanMaximumValue));
                    return;
                }
                return;
            }
            if (line.LineKind == ModelLineKind.QuestionNumber)
            {
                // As with variables, an empty answer is taken as 0.
                if (!StringToDouble(line.QuestionAnswer, 0, out var number))
                {
                    errors.LineErrors.Add(line.Create(ModelLineAnswerError.InvalidNumber));
                    return;
                }
                // Decimal places are counted as characters after the first period. With
                // QuestionDecimalPlaces of 2, "1.250" has three such characters and fails even
                // though its value equals 1.25.
                var indexOfPeriod = line.QuestionAnswer.IndexOf('.');
                if (indexOfPeriod > -1 && line.QuestionAnswer.Length - (indexOfPeriod + 1) > line.QuestionDecimalPlaces)
                {
                    errors.LineErrors.Add(line.Create(ModelLineAnswerError.TooManyDecimalPlaces));
                    return;
                }
                if (line.HasMinimumValue)
                {
                    // The bounds use the overload without a default, so an empty or unparseable
                    // bound reports InvalidMinimumValue or InvalidMaximumValue instead of being
                    // read as 0.
                    if (!StringToDouble(line.QuestionMinimumValue, out var minValue))
                    {
                        errors.LineErrors.Add(line.Create(ModelLineAnswerError.InvalidMinimumValue));
                        return;
                    }
                    if (number < minValue)
                    {
                        errors.LineErrors.Add(line.Create(ModelLineAnswerError.LessThanMinimumValue));
                        return;
                    }
                }
                if (line.HasMaximumValue)
                {
                    if (!StringToDouble(line.QuestionMaximumValue, out var maxValue))
                    {
                        errors.LineErrors.Add(line.Create(ModelLineAnswerError.InvalidMaximumValue));
                        return;
                    }
                    if (number > maxValue)
                    {
                        errors.LineErrors.Add(line.Create(ModelLineAnswerError.GreaterThanMaximumValue));
                        return;
                    }
                }
                return;
            }
            if (line.LineKind == ModelLineKind.QuestionDropDownNumber || line.LineKind == ModelLineKind.QuestionDropDownText)
            {
                // The answer must exactly match an item's Value, with case-sensitive string
                // equality.
                var listItem = line.ListItems.FirstOrDefault(l => l.Value == line.QuestionAnswer);
                if (listItem == null)
                {
                    errors.LineErrors.Add(line.Create(ModelLineAnswerError.NotListItemValue));
                }
                return;
            }
        }

        /// <summary>
        /// NumberStyles.Any with the invariant culture accepts surrounding whitespace, a sign,
        /// thousands commas, an exponent and parentheses, with '.' as the decimal point. For
        /// example, "1,000" parses as 1000.
        /// </summary>
        private static bool StringToDouble(string? numericString, out double number)
        {
            return double.TryParse(numericString, NumberStyles.Any, CultureInfo.InvariantCulture, out number);
        }
        /// <summary>
        /// A null or empty string yields defaultValue and reports success. Any other string must
        /// parse.
        /// </summary>
        private static bool StringToDouble(string numericString, double defaultValue, out double number)
        {
            if (string.IsNullOrEmpty(numericString))
            {
                number = defaultValue;
                return true;
            }
            return StringToDouble(numericString, out number);
        }
        private static bool ValidQuestionYesNo(string yesNoString)
        {
            return yesNoString == "Yes" ||
                yesNoString == "Y" ||
                yesNoString == "1" ||
                yesNoString == "No" ||
                yesNoString == "N" ||
                yesNoString == "0";
        }
        /// <summary>
        /// Variable flags also accept "1.000", "0.000" and an empty answer, but unlike questions
        /// they reject "Y" and "N".
        /// </summary>
        private static bool ValidVariableYestNo(string yesNoString)
        {
            return yesNoString == "Yes" ||
                yesNoString == "1.000" ||
                yesNoString == "1" ||
                yesNoString == "No" ||
                yesNoString == "0.000" ||
                yesNoString == "0" ||
                string.IsNullOrEmpty(yesNoString);
        }

        /// <summary>
        /// Walks every ModelFieldKind value and indexes the collection by that value's integer. The
        /// collection therefore needs an entry at each enum value's integer. The 50-character limit
        /// is checked before any kind-specific rule.
        /// </summary>
        private void ValidateFieldValues(ModelFieldValueEntityCollection fields, ModelAnswerErrors result)
        {
            foreach (ModelFieldKind fieldKind in Enum.GetValues(typeof(ModelFieldKind)))
            {
                ModelFieldValueEntity field = fields[(int)fieldKind];
                if (field.Answer.Length > 50)
                {
                    result.FieldValueErrors.Add(field.Create(ModelFieldValueAnswerError.TooLong));
                    continue;
                }
                int wbsIndex;
                WbsDefinitionEntity wbsDefinition;
                switch (fieldKind)
                {
                    case ModelFieldKind.AdjustProductivity:
                        // The productivity adjustment must lie between -99.9 and 999.9 and have at
                        // most one digit after the period. For example, "12.5" passes, "12.55"
                        // fails, and an empty answer counts as 0 and passes.
                        if (!StringToDouble(field.Answer, 0, out var number) || number < -99.9 || number > 999.9)
                        {
                            result.FieldValueErrors.Add(field.Create(ModelFieldValueAnswerError.InvalidProductivityAdjustment));
                            continue;
                        }
                        var indexOfPeriod = field.Answer.IndexOf('.');
                        if (indexOfPeriod > -1 && field.Answer.Length - (indexOfPeriod + 1) > 1)
                        {
                            result.FieldValueErrors.Add(field.Create(ModelFieldValueAnswerError.InvalidProductivityAdjustment));
                        }
                        continue;
                    case ModelFieldKind.RateTableEquipment:
                        // An empty answer means no rate table is chosen and is accepted. Otherwise
                        // the name must be in the merged set of equipment table names.
                        if (string.IsNullOrEmpty(field.Answer) || equipmentRateTableNames.Contains(field.Answer))
                        {
                            continue;
                        }
                        result.FieldValueErrors.Add(field.Create(ModelFieldValueAnswerError.RateTableDoesNotExist));
                        continue;
                    case ModelFieldKind.RateTableLabor:
                        // Works the same way as the equipment case, but against the labor table
                        // names.
                        if (string.IsNullOrEmpty(field.Answer) || laborRateTableNames.Contains(field.Answer))
                        {
                            continue;
                        }
                        result.FieldValueErrors.Add(field.Create(ModelFieldValueAnswerError.RateTableDoesNotExist));
                        continue;
                }
                // The three switch cases all continue, so only the remaining kinds reach this
                // range test.
                if (field.FieldKind >= ModelFieldKind.Wbs01 && field.FieldKind <= ModelFieldKind.Wbs40)
                {
                    // Wbs01 maps to index 0, and each WBS field needs a definition with its index
                    // in wbsDefinitions.
                    wbsIndex = (int)field.FieldKind - (int)ModelFieldKind.Wbs01;
                    // The dictionary indexer throws KeyNotFoundException when no definition exists
                    // for the index.
                    wbsDefinition = wbsDefinitions[wbsIndex];
                    // A definition with a zero formatted length or no description skips the length
                    // check entirely.
                    if (wbsDefinition.FormattedWbsValueLength != 0 && !string.IsNullOrEmpty(wbsDefinition.Description))
                    {
                        // Only Takeoff and Detail WBS types enforce the formatted length. For
                        // example, with a length of 4 the answer "12345" reports TooLong.
                        if ((wbsDefinition.WbsType == WbsType.Takeoff || wbsDefinition.WbsType == WbsType.Detail) && field.Answer.Length > wbsDefinition.FormattedWbsValueLength)
                        {
                            result.FieldValueErrors.Add(field.Create(ModelFieldValueAnswerError.TooLong));
                        }
                    }
                }
            }
        }
    }
}
