namespace Sage.IO
{
  using System;
  using System.Globalization;
  using System.Text;
  using System.Windows.Forms;
  using Sage.UserInteraction.InteropServices;
  using DorriVia.IO;

  /// <summary>
  /// More detailed information about the file path you need to check.
  /// </summary>
  public sealed class PathCheckOptions
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="PathCheckOptions" /> class.
    /// </summary>
    public PathCheckOptions()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PathCheckOptions" /> class.
    /// </summary>
    /// <param name="copy">Copy of this item</param>
    public PathCheckOptions(PathCheckOptions copy)
    {
      // A null copy yields default options. ParentWindow is shared by reference, so setting Parent
      // on the copy also changes the source's handle.
      if (copy != null)
      {
        PathOptions = copy.PathOptions;
        ParentWindow = copy.ParentWindow;
        if (ParentWindow is Win32Window)
        {
          Parent = copy.Parent;
        }
      }
    }

    /// <summary>
    /// Gets an empty options.
    /// </summary>
    public static PathCheckOptions Empty
    {
      get
      {
        // A new instance is returned on each access, so callers may mutate it freely.
        PathCheckOptions options = new PathCheckOptions();
        options.ResetOptions();
        return options;
      }
    }

    /// <summary>
    /// Gets an options which will specify to notify.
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
    /// Gets or sets Path options which specify context information for operations.
    /// </summary>
    public PathCheckFlags PathOptions { get; set; }

    /// <summary>
    /// Gets or sets the win32 window specified as the parent for modality. 
    /// </summary>
    public IWin32Window ParentWindow { get; set; } = new Win32Window();

    /// <summary>
    /// Gets or sets the parent of this window.
    /// </summary>
    public IntPtr Parent
    {
      // This cast assumes ParentWindow is still a Win32Window, and it throws if another
      // IWin32Window was assigned.
      set { ((Win32Window)ParentWindow).Handle = value; }
      get { return ParentWindow.Handle; }
    }

    /// <summary>
    /// Set a flag value on or off.
    /// </summary>
    /// <param name="value">Which flag to set.</param>
    /// <param name="isEnabled">True / false value to set.</param>
    /// <param name="options">Options object to set flag on.</param>
    /// <exception cref="System.ArgumentNullException">When options are null.</exception>
    public static void SetFlagValue(PathCheckFlags value, bool isEnabled, PathCheckOptions options)
    {
      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      if (isEnabled)
      {
        options.PathOptions |= value;
      }
      else
      {
        options.PathOptions &= ~value;
      }
    }

    /// <summary>
    /// Get the status of a flag.
    /// </summary>
    /// <param name="value">Which flag.</param>
    /// <param name="options">Options.</param>
    /// <returns>Flag status.</returns>
    /// <exception cref="System.ArgumentNullException">When options are null.</exception>
    public static bool GetFlagValue(PathCheckFlags value, PathCheckOptions options)
    {
      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      // All bits of value must be set, so a combined mask returns true only when every flag in it
      // is on. For None (0), it always returns true.
      return (options.PathOptions & value) == value;
    }

    /// <summary>
    /// Set a flag value on or off.
    /// </summary>
    /// <param name="value">Which flag to set.</param>
    /// <param name="isEnabled">True / false value to set.</param>
    public void SetFlagValue(PathCheckFlags value, bool isEnabled)
    {
      PathCheckOptions.SetFlagValue(value, isEnabled, this);
    }

    /// <summary>
    /// Get the status of a flag.
    /// </summary>
    /// <param name="value">Which flag.</param>
    /// <returns>Flag status.</returns>
    public bool GetFlagValue(PathCheckFlags value)
    {
      return PathCheckOptions.GetFlagValue(value, this);
    }

    /// <summary>
    /// Reset all of the options to default values.
    /// </summary>
    public void ResetOptions()
    {
      PathOptions = PathCheckFlags.None;
    }

    /// <summary>
    /// Determine wether we are checking for a dialog.
    /// </summary>
    /// <returns><see langword="true" /> if we are checking for a dialog.</returns>
    public bool IsCheckForDialog()
    {
      return GetFlagValue(PathCheckFlags.BrowseFolderDialog)
             || GetFlagValue(PathCheckFlags.OpenFileDialog)
             || GetFlagValue(PathCheckFlags.SaveFileDialog);
    }

    /// <summary>
    /// Reset a path checker to clear values.
    /// </summary>
    public void ResetDialogFlags()
    {
      SetFlagValue(PathCheckFlags.BrowseFolderDialog, false);
      SetFlagValue(PathCheckFlags.OpenFileDialog, false);
      SetFlagValue(PathCheckFlags.SaveFileDialog, false);
    }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
    public override string ToString()
    {
      StringBuilder strBuilder = new StringBuilder();

      // Enum values include None and any combined members. Because None always tests true, it is
      // always listed. The int loop variable assumes an int-backed enum.
      Array values = Enum.GetValues(typeof(PathCheckFlags));
      foreach (int item in values)
      {
        PathCheckFlags value = (PathCheckFlags)item;
        if (GetFlagValue(value))
        {
          strBuilder.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} = Enabled", value.ToString()));
        }
      }

      return strBuilder.ToString();
    }
  }
}
