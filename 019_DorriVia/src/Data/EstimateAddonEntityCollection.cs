/*
 * Typed collection of estimate addon entities in which DeleteAll always throws
 * NotSupportedException instead of removing anything.
 */
using System;

namespace DorriVia.Data
{
  /// <summary>
  /// Entity collection: estimate addon.
  /// </summary>
  [EntityCollectionType(typeof(EstimateAddonEntity))]
  internal sealed class EstimateAddonEntityCollection :
    EntityCollection<EstimateAddonEntity>
  {
    public override void DeleteAll()
    {
      throw new NotSupportedException();
    }
  }
}
