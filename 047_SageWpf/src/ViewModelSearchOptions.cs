namespace Sage.Wpf; 

using System;

/// <summary>
/// The values that specify which items to search.
/// </summary>
[Flags]
public enum ViewModelSearchOptions {
    /// <summary> No option selected </summary>
    None = 0,
    /// <summary> Search for the item in the entire view </summary>
    AllItems = 1,
    /// <summary> Search for the item among only the view's top level items </summary>
    TopLevelItemsOnly = 2,
    /// <summary> Search for the item only the selected item </summary>
    SelectedOnly = 4,
    /// <summary> Search for the item only the checked items </summary>
    CheckedOnly = 8,
    /// <summary> Search for the item only the visible items </summary>
    VisibleOnly = 16
}
