namespace Sage.Wpf; 


/// <summary>
/// Contains a value that indicates if data will be tracked for the purpose of updating the underlying data source.
/// </summary>
public enum ModelState {
    /// <summary>
    /// No changes have been made.  No data will be tracked.
    /// </summary>
    NoChanges,
    /// <summary>
    /// Indicates that a new instance of the data object has been added to a collection for which changes will be tracked.
    /// </summary>
    Added,
    /// <summary>
    /// Indicates that an instance of a data object in a tracking collection has been deleted.
    /// </summary>
    Deleted,
    /// <summary>
    /// Indicates that an instance of a data object in a tracking collection has been modified.
    /// </summary>
    Modified
}
