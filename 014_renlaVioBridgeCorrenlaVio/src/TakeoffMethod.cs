namespace renlaVio.Bridge.CorrenlaVio
{
    /// <summary>
    /// The numeric values name the operation requested of the other program, so existing members
    /// must keep their numbers and new ones must not reuse them. None is the highest value rather
    /// than zero, so a default TakeoffMethod means ClearAssignmentCount, not None.
    /// </summary>
    public enum TakeoffMethod
    {
        /// <summary>
        /// Defines the ClearAssignmentCount
        /// </summary>
        ClearAssignmentCount = 0,

        /// <summary>
        /// Defines the DrillDown
        /// </summary>
        DrillDown = 1,

        /// <summary>
        /// Defines the GetAllProjects
        /// </summary>
        GetAllProjects = 2,

        /// <summary>
        /// Defines the GetAllUnusedTakeoffObjects
        /// </summary>
        GetAllUnusedTakeoffObjects = 3,

        /// <summary>
        /// Defines the GetTakeoffObject
        /// </summary>
        GetTakeoffObject = 4,

        /// <summary>
        /// Defines the IsActive
        /// </summary>
        IsActive = 5,

        /// <summary>
        /// Defines the IsDropOk
        /// </summary>
        IsDropOk = 6,

        /// <summary>
        /// Defines the IsPasteOk
        /// </summary>
        IsPasteOk = 7,

        /// <summary>
        /// Defines the IsProjectExisting
        /// </summary>
        IsProjectExisting = 8,

        /// <summary>
        /// Defines the RefreshProject
        /// </summary>
        RefreshProject = 9,

        /// <summary>
        /// Defines the LoadFromClip
        /// </summary>
        LoadFromClip = 10,

        /// <summary>
        /// Defines the LoadFromDrop
        /// </summary>
        LoadFromDrop = 11,

        /// <summary>
        /// Defines the StreamIn
        /// </summary>
        StreamIn = 12,

        /// <summary>
        /// Defines the StreamOut
        /// </summary>
        StreamOut = 13,

        /// <summary>
        /// Defines the UpdateUsedTakeOffObjectCount
        /// </summary>
        UpdateUsedTakeOffObjectCount = 14,

        /// <summary>
        /// Defines the None
        /// </summary>
        None = 15
    }
}
