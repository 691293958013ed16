/*
 * Settable record of a row id, a model item Guid, an object name and a WBS string.
 */
using System;

namespace renlaVio.CYTEREL.Addin.Models.Entities
{
    public class PlaneDuplicate
    {
        public long RowId { get; set; }
        public Guid ModelItemId { get; set; }
        public string ObjectName { get; set; }
        public string WBS { get; set; }
    }
}
