// ReSharper disable InconsistentNaming
using System;
using System.ComponentModel;

namespace renlaVio.Bridge.Common
{
    /// <summary>
    /// ResourceType is a set of bit flags that can be combined; its values start at 2, so the
    /// lowest bit is never used and None (0) means no bits are set.
    /// </summary>
    [Flags]
    public enum ResourceType
    {
        None = 0,
        Item = 2,
        Assembly = 4,
        RaldaVoAssembly = 8,
        Labor = 16,
        /// <summary>
        /// All is 2 + 4 + 8 + 16 = 30 and leaves out EP (32), so a test of a value against All
        /// ignores the EP bit.
        /// </summary>
        All = Item | Assembly | RaldaVoAssembly | Labor,
        EP = 32
    }

    /// <summary>
    /// AssignmentViewOperationMode flags combine with bitwise OR; for example,
    /// SemiAutomaticAssignment | ModifiedAssignment gives 4 + 32 = 36.
    /// </summary>
    [Flags]
    public enum AssignmentViewOperationMode
    {
        None = 0,
        ManualAssignment = 2,
        SemiAutomaticAssignment = 4,
        FullAutomaticAssignment = 8,
        UnModifiedAssignment = 16,
        ModifiedAssignment = 32,
        InitializingAutomatic = 64,
        KeepReviewPanelAfterAssignment = 128,
        Split = 256,
        Selection = 512,
        MaintainAssignments = 1024,
        ReApplyPlanAssignment = 2048
    }

    //NOTE: DONOT CHANGE THE ORDER OF ENUM ITEMS BELOW , AS INDEX IS USED IN DB
    public enum RootAssignmentViewOperationMode
    {
        /// <summary>
        /// The values come from position, from Manual = 0 to DrillDown = 6, so inserting a member
        /// shifts every value after it.
        /// </summary>
        Manual,
        Automatic,
        Review,
        Custom,
        None,
        Audit,
        DrillDown
    }

    [Flags]
    public enum ReviewItemType
    {
        None = 0,
        FullAutomaticAssignment = 2,
        SemiAutomaticAssignment = 4,
        UnModifiedAssignment = 8,
        ModifiedAssignment = 16,
        TakeoffItem = 32,
        ChildOfTakeoffItem = 64,
        UserId = 128,
        Concrete = 256,
        StandaloneVariable = 512
    }

    /// <summary>
    /// AssignmentHistoryType has no member for 0, so its default value has no name.
    /// </summary>
    [Flags]
    public enum AssignmentHistoryType
    {
        Manual = 2,
        OnetimeAssignment = 4,
        SemiAutomatic = 8,
        FullyAutomatic = 16,
        /// <summary>
        /// Both is 8 | 16 = 24, and All is 2 | 4 | 8 | 16 = 30.
        /// </summary>
        Both = SemiAutomatic | FullyAutomatic,
        All = Manual | OnetimeAssignment | SemiAutomatic | FullyAutomatic
    }

    public enum ItemDetailLineType
    {
        Item,
        ItemTable,
        SelectAtTakeoff,
        SelectAtTakeoffLineItem
    }

    public enum AssignmentHistoryExportOption
    {
        /// <summary>
        /// The Description attribute holds the display text, which can differ from the member name,
        /// as with ExportAndDelete and "Export &amp; Delete".
        /// </summary>
        [Description("Export")]
        Export,

        [Description("Export & Delete")]
        ExportAndDelete,

        [Description("Delete")]
        Delete
    }

    /// <summary>
    /// Only None is numbered; the rest count up from it, so Active is 1 and Expired is 4.
    /// </summary>
    public enum SBLicenseStatus
    {
        None = 0,
        Active,
        NotCheckedOut,
        Uninstalled,
        Expired
    }

    public enum Rc4EncodeMode
    {
        Decrypt,
        Encrypt
    }

    public enum LoadRequestType
    {
        Bridge,
        BridgeAssignment
    }

    public enum RenlaVioServerResponse
    {
        Error,
        Success,
        NoServer
    }

    /// <summary>
    /// Every value is written out, 0 to 6, so reordering the members keeps each number.
    /// </summary>
    public enum BridgeExportFileReadResult
    {
        Success = 0,
        DuplicateExists = 1,
        InvalidFile = 2,
        Fail = 3,
        EstimateInterfaceNotRegistered = 4,
        TakeoffInterfaceNotRegistered = 5,
        TakeoffInterfaceNotLicensed = 6
    }

    public enum AssignmentHistoryExportFileReadResult
    {
        /// <summary>
        /// NotInitialized is first, so the default value 0 means NotInitialized rather than
        /// Success.
        /// </summary>
        NotInitialized,
        Success,
        InvalidFile,
        Fail
    }

    public enum ResourceVariableFieldType
    {
        DropDownList,
        Text
    }

    public enum ResourceVariableKnownFieldType
    {
       /// <summary>
       /// Quantity is first, so the default value of ResourceVariableKnownFieldType is Quantity,
       /// not Unknown.
       /// </summary>
       Quantity,
       Unknown
    }

    public enum ResourcrenlaVioDisplayHierarchy : int
    {
        ResourceFirst = 0,
        TakeoffObjectFirst = 1,
        ItemAsomblyLocation = 2,
    }

    /// <summary>
    /// ResourceFirst and TakeoffObjectFirst have the same numbers as in
    /// ResourcrenlaVioDisplayHierarchy, but 2 stands for UserIdResourceFirst here and for
    /// ItemAsomblyLocation there.
    /// </summary>
    public enum ResourcrenlaVioDisplayHierarchyConfig : int
    {
        ResourceFirst = 0,
        TakeoffObjectFirst = 1,
        UserIdResourceFirst = 2,       // Bridge Globalization feature
        UserIdTakeoffObjectFirst = 3,  // Bridge Globalization feature
    }

    public enum Justification
    {
        Left = 0,
        Right = 1,
        Center = 2
    }

    public enum HistoryValidationResult
    {
        Success,
        ResetToSemiHistoryType,
        CancelAssignment
    }

    public enum EstimateSystemRequestResult
    {
        Success,
        Fail
    }

    public enum TakeoffSystemRequestResult
    {
        Success,
        Fail
    }

    public enum AddResourceResult
    {
        Success,
        Fail,
        CancelAssignment
    }

    public enum EstimatingSystemType
    {
        PECom,
        SageSQL,
        MockEst,
        BIMP
    }

    public enum TkoProjectSelectionMode : int
    {
        /// <summary>
        /// The explicit 0 and 1 fix each mode's number whatever order the members are in.
        /// </summary>
        FromExistingBridges = 0,
        FromMatchingBridges = 1
    }

    public enum SbProductType
    {
        CoreLicense,
        TkoInterfaceLicense,
        EstimatingInterfaceLicense
    }

    public enum CatalogFilterType
    {
        TakeoffSystem,
        EstimatingSystem
    }

    public enum ItemVariableFieldType
    {
        Checkbox,
        DropDownList,
        Text
    }

    public enum ItemVariableKnownFieldType
    {
        /// <summary>
        /// None is first, so the default value of ItemVariableKnownFieldType is None.
        /// </summary>
        None,
        Quantity,
        Description,
        Phase,
        Unit,
        Location,
        Wbs,
        Item,
        Manual
    }
}
