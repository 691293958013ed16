namespace Sage.Wpf; 

using System;

/// <summary>
/// Action that a VM needs to take in order to either make the changes that it needs to or open the business rule for handling an
/// issue.
/// </summary>
public interface ISavePendingChangesAndContinueHandler {
    /// <summary>
    /// Handles the SaveAndContinue condition
    /// </summary>
    /// <returns>
    /// Returns true if the save succeeded else false
    /// </returns>
    bool HandleSaveAndContinue();
}
