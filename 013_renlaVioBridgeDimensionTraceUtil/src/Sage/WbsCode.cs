/*
 * Holds one code definition, with its index, ids, description, maximum length and list of allowed
 * values, which the constructor sets to an empty list.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.DimensionTraceUtility.Sage
{
    public class WbsCode
    {
        public WbsCode()
        {
            Values = new List<WbsCodeValue>();
        }
        public int Index { get; set; }

        public string Id { get; set; }

        public string Guid { get; set; }

        public string Description { get; set; }

        public List<WbsCodeValue> Values { get; set; }

        public int MaxLength { get; set; }
    }
}
