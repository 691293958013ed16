/*
 * Simple holder pairing a formatted variable name and a target name with a DimensionTraceInfo,
 * with no logic or notification.
 */
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    /// <summary>
    /// SecondaryTkoVariableInfo class.
    /// </summary>
    public class SecondaryTkoVariableInfo 
    {
        public string FormattedVariableName { get; set; }

        public string ToVariableName { get; set; }

        public DimensionTraceInfo DimensionTraceInfo { get; set; }
    }
}
