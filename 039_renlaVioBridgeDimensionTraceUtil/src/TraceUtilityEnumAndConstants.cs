/*
 * Gathers shared enums: data sources, quantity kinds, statuses, takeoff variable kinds, display
 * modes and line styles, plus one internal enum of trace attribute slots.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core
{
    public enum DatabaseSource
    {
        /// <summary>
        /// Numbering starts at 1, so Excel is 2, Tsx 3 and Sage 4. default(DatabaseSource) is 0,
        /// which names no member.
        /// </summary>
        Json = 1,
        Excel,
        Tsx,
        Sage
    }

    public enum DimensionQuantityType
    {
        Custom = -1,
        Area = 1,
        Count,
        Length,
        Perimeter
    }

    /// <summary>
    /// Being internal, it is usable only within this assembly. Members count up from DataType at 0,
    /// putting ShowSegLens at 34, so inserting a member shifts every later value.
    /// </summary>
    internal enum DimensionTraceAtttributes
    {
        DataType = 0,
        PointStyleId,
        PointColor,
        PointText,
        LineStyleId,
        LineWidth,
        LineColor,
        LineClose,
        FillStyleId,
        DisplayNegativeAreaWarning,
        FillColor,
        Description,
        Layer,
        DescriptionQuantity,
        ExtensionId,
        BidCode,
        Folder,
        FillTransparency,
        LineTransparency,
        PointTransparency,
        PointSize,
        TextSize,
        DataType2,
        DataType3,
        DataType4,
        Unknown1,
        Unknown2,
        Unknown3,
        Unknown4,
        Unknown5,
        ShowArea,
        ShowCount,
        ShowLength,
        ShowPerim,
        ShowSegLens
    }

    public enum LineStyle
    {
        DashDot = 3,
        DashDotDot = 4,
        DashedLine = 1,
        DottedLine = 2,
        SolidLine = 0
    }

    public enum ResourceDisplayMode
    {
        /// <summary>
        /// The character literal '\0' converts to 0, so the members run 0 to 4, as in a plain enum.
        /// </summary>
        Resources = '\0',
        WbsCodes,
        Extensions,
        BidCodes,
        Layers
    }

    public enum Status
    {
        Valid = 0,
        Error,
        IncompleteMapping,
        UnApprovedMapping,
        AutoMapped,
        Unknown
    }

    public enum TakeoffVariableType
    {
        DimensionVariable = '\0',
        WbsCode,
        ExtensionVariable
    }

    /// <summary>
    /// Trace status ids the export tests by name. A trace with status 2 is left out of the
    /// assignment history export.
    /// </summary>
    public enum StatusId
    {
        Unique = 2
    }

    public enum ThreeStates
    {
        Default = '\0',
        StepOne,
        StepTwo
    }
}
