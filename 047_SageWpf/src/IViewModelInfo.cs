namespace Sage.Wpf; 


/// <summary>
/// This interface is provided to allow a common way for the view to see information about the viewmodel.
/// </summary>
public interface IViewModelInfo {
    /// <summary>  Gets the Name of this viewmodel </summary>
    string Name { get; }
    
    /// <summary> Gets the value of whether the viewmodel has pending changes </summary>
    bool HasPendingChanges { get; }
    
    /// <summary>  Gets or sets a value indicating whether changes should not be saved </summary>
    bool IgnorePendingChanges {get;set;}
    
    /// <summary> Gets a value indicating whether the viewmodel is currently able to save properly </summary>
    bool IsSaveable { get; }
}
