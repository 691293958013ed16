/*
 * Base wrapper that ties an interview object to its data entity and rejects a null entity.
 */
using System;
using DorriVia.Data;

namespace DorriVia.Takeoff
{
    public class ModelInterviewObject<TEntity> 
        where TEntity : Entity
    {
        internal ModelInterviewObject(TEntity entity)
        {
            Entity = entity ?? throw new ArgumentNullException(nameof(entity));
        }

        public TEntity Entity { get; }
    }
}
