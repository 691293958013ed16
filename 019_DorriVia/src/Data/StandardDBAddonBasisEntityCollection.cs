
namespace DorriVia.Data
{
    /// <summary>
    /// Represents a strongly typed collection of <see cref="StandardDBAddonBasisEntity"/> instances. This class cannot be inherited.
    /// </summary>
    [EntityCollectionType(typeof(StandardDBAddonBasisEntity))]
    internal sealed class StandardDBAddonBasisEntityCollection : EntityCollection<StandardDBAddonBasisEntity>
    {
    }
}
