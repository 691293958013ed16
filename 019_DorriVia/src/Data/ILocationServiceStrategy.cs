/*
 * Declares location reads by name, plus a reverse lookup that maps locations to sets of estimate
 * items.
 */
using System.Collections.Generic;

using Sage.Platform;

namespace DorriVia.Data
{
    internal interface ILocationServiceStrategy : IEntityServiceStrategy
    {
        LocationEntityCollection ReadLocations();
        LocationEntity ReadLocation(string locationName);
        IDictionary<LocationEntity, ISet<EstimateItemEntity>> ReadEntitiesReferencingLocations(IList<LocationEntity> entities);
        int ReadLocationCount();
    }
}
