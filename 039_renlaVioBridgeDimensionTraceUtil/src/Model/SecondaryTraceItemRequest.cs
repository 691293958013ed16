/*
 * Carries a secondary trace item request: its parameter object, source variable name, resource
 * mapping and current trace item, with no logic of its own.
 */
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class SecondaryTraceItemRequest
    {
        public SecondaryTraceItemRequest()
        {
            // The parameter object exists from construction, so callers can set its fields
            // directly. The other references stay null until assigned.
            this.SecondaryTraceItemRequestParam = new SecondaryTraceItemRequestParam();
        }

        public SecondaryTraceItemRequestParam SecondaryTraceItemRequestParam { get; set; }

        public string FromVariableName { get; set; }

        public ResourceVariableAssignment ResourceVariableAssignment { get; set; }

        public DimensionTraceInfo CurrentTraceItem { get; set; }
    }
}
