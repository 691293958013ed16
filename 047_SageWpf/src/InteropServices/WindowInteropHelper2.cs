namespace Sage.Wpf.InteropServices; 

using System;
using System.Windows;
using System.Windows.Interop;
using IWin32Window = System.Windows.Interop.IWin32Window;

/// <summary>
/// Helper methods to make working with window interop easier.
/// </summary>
public sealed class WindowInteropHelper2 {
    /// <summary>
    /// Initializes a new instance of the WindowInteropHelper2 class. 
    /// </summary>
    /// <param name="parent">A handle to the parent window.</param>
    public WindowInteropHelper2(IntPtr parent) {
        // IntPtr.Zero is accepted; SetupWindowParent then falls back to the main window.
        this.Handle = parent;
    }

    /// <summary>
    /// Initializes a new instance of the WindowInteropHelper2 class. 
    /// </summary>
    /// <param name="parent">A handle to the parent window.</param>
    public WindowInteropHelper2(IWin32Window parent) {
        // A null parent leaves Handle at IntPtr.Zero.
        if (parent != null) {
            this.Handle = parent.Handle;
        }
    }

    /// <summary>
    /// Initializes a new instance of the WindowInteropHelper2 class with the specified Window. 
    /// </summary>
    /// <param name="parent">The parent window.</param>
    public WindowInteropHelper2(Window parent) {
        if (parent != null) {
            // The handle stays zero if the parent window has not been shown yet, because no HWND
            // exists until then.
            this.Handle = new WindowInteropHelper(parent).Handle;
        }
    }

    /// <summary>
    /// Initializes a new instance of the WindowInteropHelper2 class with the specified Window. 
    /// </summary>
    /// <param name="dependencyObject">The parent dependency object.</param>
    public WindowInteropHelper2(DependencyObject dependencyObject) {
        if (dependencyObject != null) {
            // Null when the object is not yet in a window's visual tree, for example before it is
            // loaded.
            Window window = Window.GetWindow(dependencyObject);

            if (window != null) {
                // Handle is captured once here; later changes to the window are not reflected.
                this.Handle = new WindowInteropHelper(window).Handle;
            }
        }
    }

    /// <summary>
    /// Gets the handle of the window
    /// </summary>
    public IntPtr Handle { get; }

    /// <summary> 
    /// Details can be found here: https://msdn.microsoft.com/en-us/library/system.windows.interop.windowinteroputils.owner(v=VS.140).aspx 
    /// </summary> 
    /// <param name="window">The window being setup.</param> 
    /// <param name="parent">The handle to the parent window.</param>
    public static void SetupWindowParent(Window window, IntPtr parent) {
        if (window == null) {
            return;
        }

        // A native owner handle is set through the interop helper, because Window.Owner only
        // accepts a WPF Window.
        if (parent != IntPtr.Zero) {
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(window);
            windowInteropHelper.Owner = parent;
        }
        else {
            // Application.Current is null when WPF is hosted without an Application, so no owner
            // is set then.
            Window mainWindow = Application.Current?.MainWindow;
            if (mainWindow != null && mainWindow != window) {
                // The main window itself is skipped, because WPF rejects a window as its own
                // owner.
                window.Owner = mainWindow;
            }
        }
    }

    /// <summary> 
    /// Details can be found here: https://msdn.microsoft.com/en-us/library/system.windows.interop.windowinteroputils.owner(v=VS.140).aspx 
    /// </summary> 
    /// <param name="window">The window being setup.</param> 
    public void SetupWindowParent(Window window) {
        // Uses the handle captured at construction, which may be IntPtr.Zero.
        SetupWindowParent(window, this.Handle);
    }
}
