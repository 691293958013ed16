/*
 * Groups four lists passed around together: object states, description entities, and two lists of
 * Guid–string pairs, one for each ColumnDescription property.
 */
using System;
using System.Collections.Generic;
using renlaVio.CYTEREL.Addin.Database;

namespace renlaVio.CYTEREL.Addin.Models.Entities
{
    public class TransferData
    {
        public IList<ObjectStateEntity> ObjectStateEntities { get; set; }
        public IList<DescriptionEntity> DescriptionEntities { get; set; }
        public IList<Tuple<Guid, string>> ColumnDescription1Entities { get; set; }
        public IList<Tuple<Guid, string>> ColumnDescription2Entities { get; set; }
    }
}
