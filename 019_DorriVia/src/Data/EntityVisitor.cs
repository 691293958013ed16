/*
 * Walks an entity graph depth-first and calls one visitor delegate for each entity through a
 * shared context. Through that context the visitor can replace or remove the current entity, skip
 * its related entities, or stop the whole walk. After each call the outcome is applied, and then
 * the visitor passes itself to Entity.VisitRelatedEntities. A reference-identity set shared across
 * the walk keeps a list from being walked twice and keeps an entity's related entities from being
 * walked again, so cycles end.
 */
using Sage;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DorriVia.Data
{
    /// <summary>
    ///     Provides a straighforward implementation of an <see cref="IEntityVisitor"/>.
    ///     Each object encountered during entity visitation is processed using a visitor.
    /// </summary>
    internal sealed class EntityVisitor : IEntityVisitor
    {
        private readonly Action<EntityVisitorContext> visitor;
        /// <summary>
        /// One context is reused for every entity, so once the visitor sets ContinueVisiting to
        /// false, every later call on this instance returns at once.
        /// </summary>
        private readonly EntityVisitorContext context = new EntityVisitorContext();
        /// <summary>
        /// Uses reference equality, so entities are tracked by identity even if they override
        /// Equals; it holds both lists and entities.
        /// </summary>
        private readonly ISet<Object> visited = new HashSet<Object>(new ReferenceEqualityComparer<Object>());

        internal EntityVisitor(Action<EntityVisitorContext> visitor)
        {
            if (visitor == null)
                throw new ArgumentNullException(nameof(visitor));
            this.visitor = visitor;
        }

        public void VisitEntities<TEntity>(IList<TEntity> entities) where TEntity : Entity
        {
            if (entities == null || !this.context.ContinueVisiting)
                return;
            // A list that has already been walked is skipped entirely.
            if (!this.visited.Add(entities))
                return;
            // walk backwards, so remove while visiting is technically safe
            for (int i = entities.Count - 1; i >= 0; i--)
            {
                TEntity childEntity = entities[i];
                if (childEntity == null || Entity.GetIsIgnore(childEntity))
                    continue;
                // An entity that is reached again is still passed to the visitor, but its related
                // entities are not walked a second time.
                bool wasVisited = !this.visited.Add(childEntity);
                // action:
                this.context.Current = childEntity;
                this.context.SkipRelated = false;
                this.visitor(this.context);
                // The replacement or removal is applied before ContinueVisiting is checked, so the
                // visitor's last change takes effect even when it stops the walk.
                bool wasRemoved = this.ReplaceOrRemove(entities, i, childEntity);
                if (!this.context.ContinueVisiting)
                    break;
                // related entities:
                if (!wasVisited && !wasRemoved && !this.context.SkipRelated)
                    childEntity.VisitRelatedEntities(this);
            }
        }

        public void VisitEntity<TEntity>(TEntity entity, Action<TEntity> setEntityAction) where TEntity : Entity
        {
            if (entity == null || Entity.GetIsIgnore(entity) || !this.context.ContinueVisiting)
                return;
            bool wasVisited = !this.visited.Add(entity);
            // action:
            this.context.Current = entity;
            this.context.SkipRelated = false;
            this.visitor(this.context);
            // A null Current also counts as replaced, so setEntityAction receives null and the
            // related entities are not walked.
            bool wasReplaced = !ReferenceEquals(this.context.Current, entity);
            if (wasReplaced && setEntityAction != null)
                setEntityAction((TEntity)this.context.Current);
            // related entities:
            if (!this.context.ContinueVisiting)
                return;
            if (!wasVisited && !wasReplaced && !this.context.SkipRelated)
                entity.VisitRelatedEntities(this);
        }

        /// <summary>
        /// Returns true only when the list changed. An EntityCollection is changed even if
        /// read-only, but another read-only list is left as is and returns false, so the original
        /// entity's related entities are still walked.
        /// </summary>
        private Boolean ReplaceOrRemove<TEntity>(IList<TEntity> entities, int index, TEntity entity)
            where TEntity : Entity
        {
            if (entities is EntityCollection<TEntity> entityCollection)
            {
                if (this.context.Current == null)
                {
                    entityCollection.RemoveAtIgnoreReadOnly(index);
                    return true;
                }
                else if (!ReferenceEquals(this.context.Current, entity))
                {
                    entityCollection.ReplaceAtIgnoreReadOnly(index, (TEntity)this.context.Current);
                    return true;
                }
            }
            else if (!entities.IsReadOnly)
            {
                if (this.context.Current == null)
                {
                    entities.RemoveAt(index);
                    return true;
                }
                else if (!ReferenceEquals(this.context.Current, entity))
                {
                    entities[index] = (TEntity)this.context.Current;
                    return true;
                }
            }
            return false;
        }
    }
}
