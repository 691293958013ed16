/*
 * Reconciles a stored list of variable assignments with a freshly read list, matching entries by
 * ordinal ToVariableName. Each new entry replaces its match in the stored list and inherits the
 * match's state. An entry with no match is marked new. Stored entries missing from the new list
 * stay in place but are flagged removed. For example, merging stored {A, B} with new {B, C} flags
 * A as removed, replaces B with the new B carrying the old B's values, and adds C as new, giving
 * the order A, B, C.
 */
using System.Collections.ObjectModel;
using System.Linq;
using renlaVio.Bridge.Core.Model;
using System;
namespace renlaVio.Bridge.Core.Extensions
{
    public static class VariableAssignmentExtension
    {
        public static void Merge(this Collection<VariableAssignment> input, Collection<VariableAssignment> newVariableCollection)
        {
            foreach (var item in newVariableCollection)
            {
                // Only the first stored match is used; if the new list repeats a name, the later
                // copy matches the earlier one just added.
                var existingItem = input.FirstOrDefault(rec => rec.ToVariableName.Equals(item.ToVariableName, StringComparison.Ordinal));
                item.IsRemoved = false;
                // Kept so that an entry whose mapping was deleted can fall back to the value read
                // from the file.
                var originalValue = item.VariableValue;
                if (existingItem != null)
                {
                    item.CacheValueApplied = existingItem.CacheValueApplied;
                    item.FromTakeoffNumber = existingItem.FromTakeoffNumber;
                    item.FromVariableName = existingItem.FromVariableName;
                    item.FromVariableValue = existingItem.FromVariableValue;
                    item.Foreground = existingItem.Foreground;
                    item.IsMappedMeasurementRemoved = existingItem.IsMappedMeasurementRemoved;
                    item.IsResourceVariableValid = existingItem.IsResourceVariableValid;
                    item.ErrorMessage = existingItem.ErrorMessage;
                    item.ReEvaluateLink = existingItem.ReEvaluateLink;
                    item.VariableValue = existingItem.VariableValue;
                    item.VariableDisplayValue = existingItem.GetVariableDisplayValue();
                    item.AppendVariableValueFormat = existingItem.AppendVariableValueFormat;
                    item.AppendVariableValue = existingItem.AppendVariableValue;
                    item.AppendedVariableValue = existingItem.AppendedVariableValue;
                    item.MissingTkoVariable = existingItem.MissingTkoVariable;
                    item.IsTruncateRuleOverriden = existingItem.IsTruncateRuleOverriden;
                    item.IsModified = existingItem.IsModified;
                    item.IsNew = existingItem.IsNew;
                    item.Hidden = existingItem.Hidden;
                    item.ToVariableDisplayName = existingItem.ToVariableDisplayName;
                    item.DefaultValueExists = existingItem.DefaultValueExists;
                    item.MappingUpdatedTimeStamp = existingItem.MappingUpdatedTimeStamp;

                    // If mapping is deleted, restore the original value
                    // which is read from the file
                    if (existingItem.IsRemoved)
                    {
                        item.CacheValueApplied = false; 
                        item.IsNew = true;
                        item.VariableValue = originalValue; 
                        item.VariableDisplayValue = null;
                    }

                    // Removing and then re-adding moves the replaced entry to the end of the list.
                    input.Remove(existingItem);
                }
                else
                {
                    item.IsNew = true;
                }
              
                input.Add(item);
            }

            // Runs after all replacements, so only stored entries with no name in the new list are
            // flagged; new entries were already reset to IsRemoved false above.
            foreach(var source in input.Where(source => !newVariableCollection.Any(item => item.ToVariableName.Equals(source.ToVariableName, StringComparison.Ordinal))).ToList())
            {
                source.IsRemoved = true;
            }


        }
    }
}
