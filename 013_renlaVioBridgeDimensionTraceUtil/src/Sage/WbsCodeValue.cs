/*
 * Holds one allowed value of a code: its name and description.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Sage
{
    public class WbsCodeValue
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
