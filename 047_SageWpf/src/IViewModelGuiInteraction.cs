namespace Sage.Wpf; 


/// <summary>
/// Represents a base interface for inner view models to communicate with the app root view model.
/// This interface is designed to prevent indescriminate access to commands.
/// </summary>
public interface IViewModelGuiInteraction {
    /// <summary>
    /// Refreshes the toolbar and menu commands for the owning UI form in the application
    /// </summary>
    void RefreshGui();
}
