/*
 * Pairs an assembly id and description with a list of variable definitions that starts empty, so
 * callers can add to it at once.
 */
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.DimensionTraceUtility.EstimatingInterface
{
    public class EstResourceAssembly
    {
        public EstResourceAssembly(string id, string description)
        {
            Id = id;
            Description = description;
            VariableDefinition = new Collection<EstResVariable>();
        }

        public string Id { get; set; }
        public string Description { get; set; }
        public Collection<EstResVariable> VariableDefinition { get; set; }
    }
}
