/*
 * Adds estimate-specific assembly reads on top of IAssemblyServiceStrategy: by group, by name, by
 * id, and assembly details by id.
 */
using System.Collections.Generic;

namespace DorriVia.Data
{
    internal interface IEstimateAssemblyServiceStrategy : IAssemblyServiceStrategy
    {
        EstimateAssemblyEntityCollection ReadAssemblies();
        EstimateAssemblyEntityCollection ReadAssembliesInGroup(string groupAssemblyName);
        EstimateAssemblyEntityCollection ReadAssemblies(string assemblyName);
        EstimateAssemblyEntity ReadGroupAssembly(string assemblyName);
        EstimateAssemblyEntity ReadAssemblyById(int assemblyId);
        AssemblyDetailEntityCollection ReadAssemblyDetails(int assemblyId);
        /// <summary>
        /// Offers overloads for one entity or a list, so a batch does not need to loop over the
        /// single-entity call.
        /// </summary>
        void SetCombinedAssemblyId(EstimateAssemblyEntity entity);
        void SetCombinedAssemblyId(IList<EstimateAssemblyEntity> entities);
    }
}
