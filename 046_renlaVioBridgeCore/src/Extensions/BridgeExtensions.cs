/*
 * Extension helpers that test whether an item field is closed to auto-filling, find a user's
 * code-change preference for an estimate system, and wrap takeoff objects as flat secondary nodes;
 * they share no state.
 */
using System.Collections.Generic;
using System.Linq;
using renlaVio.Bridge.Infrastructure.Settings;
using System;
using renlaVio.Bridge.Infrastructure;

namespace renlaVio.Bridge.Core.Extensions
{
  public static class BridgeExtensions
  {
    public static bool IsReadOnlyItemVariable(this Model.Bridge bridge, string variableName)
    {
      // Throws unless exactly one schema field has this name.
      var columnInfo = bridge.ItemFieldSchemaCollection.Single(variable => variable.FieldName == variableName);
      return columnInfo.IsReadOnly || !columnInfo.AllowAutoPopulate;
    }

    public static AutoChangeCodePreference GetAutoChangeCodePreference(this IBridgeSettings settings, string estimateSystemId)
    {
      // Returns null when no preference matches; with duplicates the first wins.
      return settings.User.AutoChangeCodePreferenceCollection.FirstOrDefault(a => a.EstSystemId == estimateSystemId);
    }

    public static List<Core.Model.SecondaryTkoNodeDto> GetSecondaryTkoNodeCollection(this IEnumerable<Core.Model.BridgeAssignmentTakeoffObject> data)
    {
      var secondaryTkoNodeCollection = new List<Core.Model.SecondaryTkoNodeDto>();
      foreach (var t in data)
      {
        var secondaryTko = new Core.Model.SecondaryTkoNodeDto(true)
        {
          TakeoffSystemId = t.TkoSystemId,
          TakeoffObjectType = t.TkoTypeId,
          TakeoffObject = t
        };
        // Every node starts at level 0, so the list stays flat in input order.
        secondaryTko.Level = 0;
        secondaryTko.TkoId = t.TkoId;
        secondaryTkoNodeCollection.Add(secondaryTko);
      }
      return secondaryTkoNodeCollection;
    }
  }
}
