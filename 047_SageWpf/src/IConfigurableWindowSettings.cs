namespace Sage.Wpf; 

using System.Windows;

/// <summary>
/// Represents an interface for application settings that save window positions per user.
/// Setting the properties does not save the options to disk.
/// </summary>
public interface IConfigurableWindowSettings {
      
    /// <summary>
    /// Gets a boolean value indicating whether or not the app settings
    /// are showing the initialization values.
    /// </summary>
    bool IsFirstRun {get;}
    
    /// <summary>
    /// Gets or sets the window's position. 
    /// The position of a window is determined by its distance from the left and top of the
    /// working area of the screen that is the closest to its X and Y coordinates.
    /// The point X=0, Y=0 is the upper-left corner of that screen.
    /// </summary>
    Point WindowLocation { get; set; }

    /// <summary>
    /// Gets or sets the window's size. 
    /// </summary>
    Size WindowSize { get; set; }

    /// <summary>
    /// Gets or sets the state in which the window appears.
    /// </summary>
    WindowState WindowState { get; set; }

    /// <summary>
    /// Has the settings saved when the given window closes.
    /// </summary>
    void SetClosingDelegate(Window window);
}
