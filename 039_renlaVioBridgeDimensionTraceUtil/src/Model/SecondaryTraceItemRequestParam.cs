/*
 * Plain parameter bag for a secondary trace item request: trace info, variable and identifier
 * strings, an index, a suffix and an AssignmentHistory reference.
 */
using System;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class SecondaryTraceItemRequestParam
    {
        public DimensionTraceInfo DimensionTraceInfo { get; set; }

        public string VariableName { get; set; }

        public string ParentTraceId { get; set; }

        public string Id { get; set; }

        public string Code { get; set; }

        public string SageId { get; set; }

        public string ResourceId { get; set; }

        /// <summary>
        /// Plain int, so it is 0 until set.
        /// </summary>
        public int Index { get; set; }

        public string Suffix { get; set; }

        public AssignmentHistory AssignmentHistoryClone { get; set; }
    }
}
