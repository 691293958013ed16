/*
 * Typed collection of region entities, bound to that entity type through its attribute.
 */
namespace DorriVia.Data
{
	[EntityCollectionType(typeof(RegionEntity))]
	public sealed class RegionEntityCollection : EntityCollection<RegionEntity>
	{
		public RegionEntityCollection()
		{
		}
	}
}
