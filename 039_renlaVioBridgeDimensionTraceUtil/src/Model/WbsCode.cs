/*
 * Describes one code with its index, identifiers, description, maximum length, allowed values and
 * extra string properties; the constructor makes both collections empty, so they stay non-null
 * unless reassigned.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class WbsCode
    {
        public WbsCode()
        {
            Values = new List<WbsCodeValue>();

            AdditionalProperties =  new Dictionary<string, string>();
        }

        public int Index { get; set; }

        public string Id { get; set; }

        public string Guid { get; set; }

        public string Description { get; set; }

        public List<WbsCodeValue> Values { get; set; }

        public int MaxLength { get; set; }

        public Dictionary<string,string> AdditionalProperties { get; set; }
    }
}
