/*
 * Typed collection of material class entities, bound to that entity type through its attribute.
 */
namespace DorriVia.Data
{
	[EntityCollectionType(typeof(MaterialClassEntity))]
	public sealed class MaterialClassEntityCollection : EntityCollection<MaterialClassEntity>
	{
		public MaterialClassEntityCollection()
		{
		}
	}
}
