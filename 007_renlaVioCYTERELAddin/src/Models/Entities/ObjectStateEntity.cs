using System;

namespace renlaVio.CYTEREL.Addin.Models.Entities
{
    public class ObjectStateEntity
    {
        public ObjectStateEntity(Guid guid, bool isEstimated)
        {
            ModelItemId = guid;
            // The isEstimated argument is stored as IsAssigned.
            IsAssigned = isEstimated;
        }

        public Guid ModelItemId { get; private set; }
        public bool IsAssigned { get; private set; }
    }
}
