/*
 * Declares a contract accepted by IEntityServiceStrategy.WriteEntities that exposes its entities
 * to an IEntityVisitor.
 */
using Sage.Platform;

namespace DorriVia.Data
{
    internal interface IEntityContainer
    {
        void VisitEntities(IEntityVisitor visitor);
    }
}
