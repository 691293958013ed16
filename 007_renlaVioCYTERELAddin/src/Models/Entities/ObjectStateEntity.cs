/*
 * Immutable pair recording whether the model item with this Guid is assigned; both values are
 * fixed when it is constructed.
 */
using System;

namespace renlaVio.CYTEREL.Addin.Models.Entities
{
    public class ObjectStateEntity
    {
        public ObjectStateEntity(Guid modelItemId, bool isAssigned)
        {
            ModelItemId = modelItemId;
            IsAssigned = isAssigned;
        }

        public Guid ModelItemId { get; private set; }
        public bool IsAssigned { get; private set; }
    }
}
