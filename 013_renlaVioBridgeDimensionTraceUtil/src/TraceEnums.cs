/*
 * Enums for quantity types, line styles, item status, a three-step state and takeoff variable
 * kinds.
 */
namespace renlaVio.Bridge.DimensionTraceUtility
{
    /// <summary>
    /// Values match the data type Ids in the in-memory context, from Area 1 to Perimeter 4.
    /// </summary>
    public enum DimensionQuantityType
    {
        Area = 1,
        Count = 2,
        Length = 3,
        Perimeter = 4
    };
    public enum LineStyle
    {
        DashDot = 3,
        DashDotDot = 4,
        DashedLine = 1,
        DottedLine = 2,
        SolidLine = 0
    };
    public enum Status
    {
        Valid,
        Error,
        IncompleteMapping,
        UnApprovedMapping,
        AutoMapped,
        Unknown
    };
    public enum ThreeStates
    {
        Default,
        StepOne,
        StepTwo
    }
    public enum TakeoffVariableType
    {
        DimensionVariable,
        WbsCode,
        ExtensionVariable
    };
}
