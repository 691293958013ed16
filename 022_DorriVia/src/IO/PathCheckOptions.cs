using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Sage.UserInteraction.InteropServices;

namespace DorriVia.IO
{
  /// <summary>
  /// Class that stores path acceptance options.
  /// </summary>
  public sealed class PathCheckOptions
  {
    /// <summary>
    /// Gets or sets the parent window.
    /// </summary>
    /// <value>
    /// The parent window.
    /// </value>
    public IWin32Window ParentWindow { get; set; } = new Win32Window();

    /// <summary>
    /// Initializes a new instance of the <see cref="PathCheckOptions"/> class.
    /// </summary>
    public PathCheckOptions()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="copy">The options to copy.</param>
    public PathCheckOptions(PathCheckOptions copy)
    {
      // A null copy leaves the defaults: no flags set and a fresh Win32Window.
      if (copy != null)
      {
        this.PathOptions = copy.PathOptions;
        this.ParentWindow = copy.ParentWindow;
        if (this.ParentWindow is Win32Window)
        {
          this.Parent = copy.Parent;
        }
      }
    }

    #region Properties

    /// <summary>
    /// Gets an empty path check options.
    /// </summary>
    public static PathCheckOptions Empty
    {
      // Each access returns a new instance, so callers can change it without affecting anyone
      // else.
      get
      {
        PathCheckOptions options = new PathCheckOptions();
        options.ResetOptions();
        return options;
      }
    }

    /// <summary>
    /// Gets a notification only path check options.
    /// </summary>
    public static PathCheckOptions NotificationOption
    {
      get
      {
        PathCheckOptions options = new PathCheckOptions();
        options.ResetOptions();
        options.SetFlagValue(PathCheckFlags.Notify, true);
        return options;
      }
    }

    /// <summary>
    /// Gets or sets the path check flags.
    /// </summary>
    public PathCheckFlags PathOptions { get; set; }

    /// <summary>
    /// Gets or sets the parent win32 window.
    /// </summary>
    public IntPtr Parent
    {
      get
      {
        return this.ParentWindow.Handle;
      }

      // Assumes ParentWindow is still a Win32Window; if another IWin32Window was assigned, this
      // cast throws InvalidCastException.
      set
      {
        ((Win32Window)this.ParentWindow).Handle = value;
      }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Sets the flag value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
    /// <param name="options">The options.</param>
    public static void SetFlagValue(PathCheckFlags value, bool isEnabled, PathCheckOptions options)
    {
      if (options is null)
      {
        throw new ArgumentNullException(nameof(options));
      }

      if (isEnabled)
      {
        options.PathOptions |= value;
      }
      else
      {
        // Clears only the bits in value and leaves the other flags as they were.
        options.PathOptions &= ~value;
      }
    }

    /// <summary>
    /// Gets the flag value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="options">The options.</param>
    public static bool GetFlagValue(PathCheckFlags value, PathCheckOptions options)
    {
      if (options is null)
      {
        throw new ArgumentNullException(nameof(options));
      }

      // All bits of value must be set. For a composite mask a partial match is false, and None is
      // always true.
      return ((options.PathOptions & value) == value);
    }

    /// <summary>
    /// Sets the flag value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
    public void SetFlagValue(PathCheckFlags value, bool isEnabled)
    {
      SetFlagValue(value, isEnabled, this);
    }

    /// <summary>
    /// Gets the flag value.
    /// </summary>
    /// <param name="value">The value.</param>
    public bool GetFlagValue(PathCheckFlags value)
    {
      return GetFlagValue(value, this);
    }

    /// <summary>
    /// Resets the options.
    /// </summary>
    public void ResetOptions()
    {
      PathOptions = PathCheckFlags.None;
    }

    /// <summary>
    /// Determines whether the path check is for a dialog.
    /// </summary>
    public bool IsCheckForDialog()
    {
      return GetFlagValue(PathCheckFlags.BrowseFolderDialog) ||
             GetFlagValue(PathCheckFlags.OpenFileDialog) ||
             GetFlagValue(PathCheckFlags.SaveFileDialog);
    }

    /// <summary>
    /// Resets the dialog flags.
    /// </summary>
    public void ResetDialogFlags()
    {
      SetFlagValue(PathCheckFlags.BrowseFolderDialog, false);
      SetFlagValue(PathCheckFlags.OpenFileDialog, false);
      SetFlagValue(PathCheckFlags.SaveFileDialog, false);
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    public override string ToString()
    {
      StringBuilder builder = new StringBuilder();
      // Composite or None enum members are listed too whenever their bits are all set, so one
      // state can print several lines.
      foreach (object obj in Enum.GetValues(typeof(PathCheckFlags)))
      {
        PathCheckFlags flag = (PathCheckFlags)obj;
        if (GetFlagValue(flag))
        {
          builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} = Enabled", flag.ToString()));
        }
      }

      return builder.ToString();
    }

    #endregion Methods
  }
}
