/*
 * Holds an extension variable's description with its value before and after a change.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class ExtensionVariableModifiedInfo
    {
        public string Description { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
    }
}
