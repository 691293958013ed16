/*
 * Extension method that pairs an entity with an error. The EntityError constructor rejects a null
 * entity with ArgumentNullException.
 */
namespace DorriVia.Data
{
    using System.Diagnostics.CodeAnalysis;

    internal static class EntityError
    {
        internal static EntityError<TEntity, TError> Create<TEntity, TError>(this TEntity entity, TError error)
            where TEntity : Entity
        {
            return new EntityError<TEntity, TError>(entity, error);
        }
    }
}
