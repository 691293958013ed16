using System;
using System.Windows.Forms;

namespace Sage.UserInteraction.InteropServices
{
    /// <summary>
    /// Object that implements the <see cref="System.Windows.Forms.IWin32Window"/>.
    /// This class can be used to wrap an unmanaged window.
    /// </summary>
    public class Win32Window : IWin32Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Win32Window"/> class.
        /// </summary>
        public Win32Window()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Win32Window"/> class.
        /// </summary>
        /// <param name="handle">A Windows handle.</param>
        public Win32Window(IntPtr handle)
        {
            // The handle is stored as given, without any check. The parameterless constructor
            // leaves Handle as IntPtr.Zero.
            this.Handle = handle;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Win32Window"/> class.
        /// </summary>
        /// <param name="parent">A parent window.</param>
        public Win32Window(Form parent)
        {
            this.SetWindowHandle(parent);
        }

        /// <summary>
        /// Gets or sets the window handle of the window represented by 
        /// this instance.
        /// </summary>
        /// <value>The window handle.</value>
        public IntPtr Handle { get; set; }

        /// <summary>
        /// Sets the window handle on this instance based on the given <paramref name="form"/>.
        /// </summary>
        /// <param name="form">A <see cref="Form"/> that represents the window to wrap.</param>
        public void SetWindowHandle(Form form)
        {
            // A null form gives IntPtr.Zero. Reading Form.Handle creates the form's window if it
            // does not exist yet.
            this.Handle = (form != null) ? form.Handle : IntPtr.Zero;
        }
    }
}
