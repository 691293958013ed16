/*
 * Holds a resource item id and its variable definitions, which start as an empty Collection
 * exposed through ICollection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.DimensionTraceUtility.EstimatingInterface
{
    public class EstResourceItem
    {
        public EstResourceItem(string id)
        {
            this.Id = id;
            this.VariableDefinition = new Collection<EstResVariable>();
        }

        public string Id { get; set; }
        public ICollection<EstResVariable> VariableDefinition { get; set; }
    }
}
