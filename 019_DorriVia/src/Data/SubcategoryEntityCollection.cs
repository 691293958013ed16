/*
 * Typed collection of subcategory entities with no added behaviour.
 */
namespace DorriVia.Data
{
    [EntityCollectionType(typeof(SubcategoryEntity))]
    public sealed class SubcategoryEntityCollection : EntityCollection<SubcategoryEntity> { }
}
