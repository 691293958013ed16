/*
 * Typed entity collection of OverlineEntity items, adding no behaviour of its own.
 */
namespace DorriVia.Data
{
  [EntityCollectionType(typeof(OverlineEntity))]
  internal sealed class OverlineEntityCollection : EntityCollection<OverlineEntity>
  {
  }
}
