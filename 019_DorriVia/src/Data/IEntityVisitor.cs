/*
 * Declares a visitor over entities that takes either lists or single entities, each single entity
 * paired with a setter delegate that accepts a TEntity.
 */
using System;
using System.Collections.Generic;

namespace DorriVia.Data
{
    internal interface IEntityVisitor
    {
        void VisitEntities<TEntity>(IList<TEntity> entities) where TEntity : Entity;
        void VisitEntity<TEntity>(TEntity entity, Action<TEntity> setEntityAction) where TEntity : Entity;
    }
}
