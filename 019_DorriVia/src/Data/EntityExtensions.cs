using System;

namespace DorriVia.Data
{
    /// <summary>
    /// Lets entity fields use <see cref="Entity.CheckEntityDeleted{T}"/> and
    /// <see cref="Entity.ExecuteIfNotNull"/> as instance calls.
    /// </summary>
    internal static class EntityExtensions
    {
        internal static T CheckEntityDeleted<T>(this T entity) where T : Entity
        {
            return Entity.CheckEntityDeleted(entity);
        }

        internal static void ExecuteIfNotNull(this object obj, Action action)
        {
            Entity.ExecuteIfNotNull(obj, action);
        }
    }
}
