namespace Sage.IO
{
  using System;
  using System.IO;
  using System.Windows.Forms;
  using Sage.Configuration;
  using Sage.Messaging;
  using Sage.UserInteraction.InteropServices;
  using Sage.UserInteraction.TaskDialog;
  using DorriVia.Configuration;
  using DorriVia.IO;
  using Sage.Platform.EventLogging;

  /// <summary>
  /// Static Utility class to allow checking of paths and error handling.
  /// </summary>
  public static class EstimatingPathChecker
  {
    /// <summary>
    /// Check initial folder specified, if it is not valid it will be changed to the Estimating data folder.
    /// This function will also notify of these changes.
    /// </summary>
    /// <param name="initialFolder">Initial folder.</param>
    public static void CheckInitialFolder(ref string initialFolder)
    {
      // Delegates with the configured default data folder as the fallback, so an invalid folder
      // always ends up pointing at that folder.
      CheckInitialFolder(ref initialFolder, EstConfiguration.DefaultDataFolder);
    }

    /// <summary>
    /// Check initial folder specified, if it is not valid it will use the default Estimating data folder <br />
    /// before modifying the path.  This function will also notify of these changes.
    /// </summary>
    /// <param name="initialFolder">Initial folder.</param>
    /// <param name="defaultFolder">Default folder.</param>
    public static void CheckInitialFolder(ref string initialFolder, string defaultFolder)
    {
      // A null file makes the three-argument overload skip its file branch, because
      // ContainsPathSeparator returns false for null.
      string file = null;
      CheckInitialFolder(ref initialFolder, ref file, defaultFolder);
    }

    /// <summary>
    /// Check initial folder specified, if it is not valid it will use the default Estimating data folder <br />
    /// before modifying the path.  This function will also notify of these changes.
    /// </summary>
    /// <param name="initialFolder">Initial folder.</param>
    /// <param name="selectedFile">Selected File</param>
    /// <param name="defaultFolder">Default folder.</param>
    public static void CheckInitialFolder(ref string initialFolder, ref string selectedFile, string defaultFolder)
    {
      // Notify is never set here, so the folder checks run silently and no dialog is shown while
      // the fallback is chosen.
      PathCheckOptions options = PathCheckOptions.Empty;
      options.SetFlagValue(PathCheckFlags.PathIsADirectory, true);

      // When the selected file carries its own directory, that directory replaces the caller's
      // initial folder, and only the bare file name is kept.
      if (PathString.ContainsPathSeparator(selectedFile))
      {
        initialFolder = PathString.GetDirectory(selectedFile);
        if (!CheckFolder(initialFolder, options))
        {
          // An empty or null default falls back to the configured data folder, so initialFolder is
          // never left empty by this branch.
          initialFolder = !string.IsNullOrEmpty(defaultFolder) ? defaultFolder : EstConfiguration.DefaultDataFolder;
        }

        // This is reached even when the folder was replaced, so the file name is kept while its
        // directory is discarded.
        selectedFile = PathString.GetFileName(selectedFile);
      }
      else if (!CheckFolder(initialFolder, options))
      {
        // With no directory in the selected file, only the caller's folder is checked, and
        // selectedFile is left unchanged.
        initialFolder = !string.IsNullOrEmpty(defaultFolder) ? defaultFolder : EstConfiguration.DefaultDataFolder;
      }
    }

    /// <summary>
    /// Check and resolve the initial file by cleansing the path if not a valid windows path.
    /// </summary>
    /// <param name="initialFile">Initial file</param>
    public static void CheckInitialFile(ref string initialFile)
    {
      // No Notify flag is set, so an invalid file is replaced silently and no dialog is shown.
      PathCheckOptions options = PathCheckOptions.Empty;
      options.SetFlagValue(PathCheckFlags.PathIsAFile, true);

      // CheckFile also fails when the file's directory does not exist, so even a well-formed path
      // to a missing folder is redirected.
      if (!CheckFile(initialFile, options))
      {
        // Only the file name survives, and it is re-rooted under the AllUsers special folder. For
        // example, a bad "Q:\x\job.est" becomes "<AllUsers folder>\job.est".
        if (!String.IsNullOrEmpty(initialFile))
        {
          // Strip our invalid path, and put it in the Data folder 
          initialFile = EstConfiguration.GetFolderPathItem(EstSpecialFolder.AllUsers, PathString.GetFileName(initialFile));
        }
        else
        {
          // A null input is normalised to an empty string, so callers never get null back.
          initialFile = string.Empty;
        }
      }
    }

    /// <summary>
    /// Check an array of paths.
    /// </summary>
    /// <param name="paths">Paths to check.</param>
    /// <param name="options">Error handling options.</param>
    /// <returns>True if valid paths.</returns>
    public static bool CheckPaths(string[] paths, PathCheckOptions options)
    {
      // An empty or null list counts as a failure, not as vacuously valid.
      if (paths == null || paths.Length == 0)
      {
        return false;
      }

      foreach (string path in paths)
      {
        // Checking stops at the first failure, so only the first bad path can raise a dialog.
        if (!CheckPath(path, options))
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Check a path to a folder.
    /// </summary>
    /// <param name="fullPathToFolder">Path to check.</param>
    /// <param name="options">Error handling options.</param>
    /// <returns>True if a valid path.</returns>
    public static bool CheckFolder(string fullPathToFolder, PathCheckOptions options)
    {
      // This method mutates the caller's options object, so a null options object cannot be
      // accepted here, even though CheckPath itself allows null.
      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      // Must unset this as it determines the action to take in ShowFileSystem
      options.SetFlagValue(PathCheckFlags.PathIsADirectory, true);
      // These flags stay changed on the caller's object after the call returns, which affects
      // later reuse of the same options.
      options.SetFlagValue(PathCheckFlags.PathIsAFile, false);
      // The full method name is used so that overload resolution stays unambiguous.
      return EstimatingPathChecker.CheckPath(fullPathToFolder, options);
    }

    /// <summary>
    /// Check a path to a file.
    /// </summary>
    /// <param name="fullPathToFile">Path to check.</param>
    /// <param name="options">Error handling options.</param>
    /// <returns>True if a valid path.</returns>
    public static bool CheckFile(string fullPathToFile, PathCheckOptions options)
    {
      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      // Must unset this as it determines the action to take in ShowFileSystem
      options.SetFlagValue(PathCheckFlags.PathIsADirectory, false);
      // The file flag steers ShowFileSystem away from the browse-folder dialog and toward the open
      // or save dialogs.
      options.SetFlagValue(PathCheckFlags.PathIsAFile, true);
      return EstimatingPathChecker.CheckPath(fullPathToFile, options);
    }

    /// <summary>
    /// Check a path, this function will only check that the path is correct Win32/Win NT paths A network path is assumed to exist.  Use Exists() to check if the requested path is available.
    /// </summary>
    /// <param name="fullPath">path to check.</param>
    /// <param name="options">Can be null. If set then it will use the value of notification option to determine an error message to block control flow.</param>
    /// <returns>True if valid.</returns>
    /// <exception cref="System.ArgumentNullException">When the directory is <see langword="null" />, empty or contains only white spaces.</exception>
    /// <exception cref="System.ArgumentException">When path contains invalid path characters.</exception>
    public static bool CheckPath(string fullPath, PathCheckOptions options)
    {
      // Every failure is reported through the exception type thrown by PathString or the IO calls
      // and mapped to a dialog in the catch below, so the order of the checks decides which
      // message the user sees.
      try
      {
        // Check the full path to the file
        // Check the full path to the directory
        PathString p2 = new PathString(fullPath);

        // CP-167437 any drive can be Root (this allows network drive and filesystem check to trap having no drive mapped)
        if (PathUtils.IsRoot(fullPath))
        {
          // A bare drive root is always rejected, including mapped or unmapped network drives, so
          // that the file-system dialog is raised.
          ShowFileSystem(fullPath, options);
          return false;
        }

        // The directory is the full path to the file, MUST CHECK FOR THIS TO VALIDATE NON-RELATIVE PATHS ON XP
        string directory = PathString.GetAbsoluteDirectory(fullPath);

        // Check the directory now, but do not check the full path, as only the path to the the file directory has been checked!
        bool directoryExists = System.IO.Directory.Exists(directory);

        // See if we are passing in a path and we want to create it.
        if (!directoryExists && options != null && options.PathOptions.HasFlag(PathCheckFlags.CanCreateDirectory)
            && !options.PathOptions.HasFlag(PathCheckFlags.Notify))
        {
          // A directory is only auto-created when the caller asks for creation and is not
          // notifying. With Notify set, the user is asked through the not-found dialog instead.
          try
          {
            System.IO.Directory.CreateDirectory(directory);
            directoryExists = true;
          }
          catch (Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
          {
            // A failed create is logged and treated as missing, which then falls through to
            // ShowDirectoryNotFound.
            EventLogger.WriteException(e);
            directoryExists = false;
          }
        }

        // Verify the directory
        if (!directoryExists && !ShowDirectoryNotFound(directory, options))
        {
          // Without Notify, ShowDirectoryNotFound returns false, so a missing directory always
          // fails silently. With Notify, only an OK from the user lets the check continue.
          return false;
        }

        // Do not allow relative or wrongly formed file system paths
        // Must also check \Program Files for xp as this will always work but not under Vista
        if (PathUtils.PathCanPotentiallyBeVirtualized(directory) || !PathUtils.IsValidNonVistaUACPath(fullPath))
        {
          // This runs even after a directory was created or accepted, so a virtualizable location
          // is still rejected.
          ShowFileSystem(fullPath, options);
          return false;
        }

        return true;
      }
      catch (Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
      {
        // The PathString constructor raises these exceptions: ArgumentNullException for empty
        // input, InvalidOperationException for a path without a separator, and ArgumentException
        // or PathTooLongException from the framework path calls.
        if (e is PathTooLongException)
        {
          ShowPathTooLong(fullPath, options);
        }
        else if (e is ArgumentNullException)
        {
          // ArgumentNullException must be tested before ArgumentException, because it derives from
          // it and would otherwise get the invalid-characters branch.
          ShowEmptyPath(options);
        }
        else if (e is InvalidOperationException)
        {
          // This should never happen since we only come here on missing directories path must be ok to get this
          if (options != null && options.GetFlagValue(PathCheckFlags.PathIsADirectory))
          {
            // For a directory check, a bare name without a separator is reported as an invalid
            // path, not as a missing directory.
            ShowInvalidPath(fullPath, e.Message, options);
          }
          else
          {
            // For file checks, a bare file name such as "job.est" lands here because it has no
            // directory separator.
            ShowFileNameNoDirectory(fullPath, options);
          }
        }
        else if (e is ArgumentException)
        {
          // Invalid characters get their own message, and any other argument problem shows the
          // framework's exception text.
          if (PathString.HasInvalidCharacters(fullPath))
          {
            ShowInvalidCharsInPath(fullPath, options);
          }
          else
          {
            ShowInvalidPath(fullPath, e.Message, options);
          }
        }
        else
        {
          ShowFileSystem(fullPath, options);
        }
      }

      // This is reached only after an exception, so every caught failure returns false.
      return false;
    }

    /// <summary>
    /// Check that the specified file name does not have any illegal file name characters.
    /// </summary>
    /// <param name="file">file to check.</param>
    /// <param name="notify">If <see langword="true" /> then notify the user of the events that occur.</param>
    /// <returns>True if valid.</returns>
    /// <exception cref="System.ArgumentNullException">When the file is <see langword="null" />, empty or contains only white spaces.</exception>
    public static bool ValidateFileName(string file, bool notify)
    {
      // A fresh options object is used, so no parent window is set for any dialog raised here.
      PathCheckOptions options = PathCheckOptions.Empty;
      options.SetFlagValue(PathCheckFlags.PathIsAFile, true);
      options.SetFlagValue(PathCheckFlags.Notify, notify);

      // Check for null file path
      if (string.IsNullOrEmpty(file))
      {
        // Null and empty names are rejected before the character checks, which treat empty input
        // as having no invalid characters.
        ShowInvalidFileName(file, options);
        return false;
      }

      // Check for invalid chars
      if (PathString.HasInvalidFileNameCharacters(file))
      {
        ShowInvalidCharsInFile(file, options);
        return false;
      }

      // This catches names made only of separators, for example "\", which pass the character test
      // but leave no name.
      if (!PathString.ValidateFileName(file))
      {
        ShowInvalidFileName(file, options);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Check that the specified folder path does not have any illegal characters used.
    /// </summary>
    /// <param name="fullPathToFolder">The full path to the folder to check.</param>
    /// <param name="notify">If <see langword="true" /> then notify the user of the events that occur.</param>
    /// <returns>True if valid.</returns>
    /// <exception cref="System.ArgumentNullException">When the directory is <see langword="null" />, empty or contains only white spaces.</exception>
    public static bool ValidateFolder(string fullPathToFolder, bool notify)
    {
      // Only path characters are checked here. Existence, length and virtualization are not
      // checked, unlike CheckFolder.
      PathCheckOptions options = PathCheckOptions.Empty;
      options.SetFlagValue(PathCheckFlags.PathIsADirectory, true);
      options.SetFlagValue(PathCheckFlags.Notify, notify);

      if (PathString.HasInvalidPathCharacters(fullPathToFolder))
      {
        ShowInvalidCharsInPath(fullPathToFolder, options);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Show a message box informing the user of invalid chars.
    /// </summary>
    /// <param name="fullPath">The entry as specified by the user.</param>
    /// <param name="options">Display options and other information for handling error cases.</param>
    public static void ShowInvalidCharsInPath(string fullPath, PathCheckOptions options)
    {
      // Every Show method is a no-op unless Notify is set, so silent callers can call these
      // unconditionally.
      if (options == null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      FileSystemTaskDialog.ShowInvalidCharsInPath(fullPath, options);
      // Retry is always cleared after this dialog, so callers never loop on invalid characters.
      options.SetFlagValue(PathCheckFlags.TryAgain, false);
    }

    /// <summary>
    /// Show a message box informing the user of invalid chars.
    /// </summary>
    /// <param name="fullPath">The entry as specified by the user.</param>
    /// <param name="options">Display options and other information for handling error cases.</param>
    public static void ShowInvalidCharsInFile(string fullPath, PathCheckOptions options)
    {
      if (options == null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      FileSystemTaskDialog.ShowInvalidCharsInFile(fullPath, options);
      options.SetFlagValue(PathCheckFlags.TryAgain, false);
    }

    /// <summary>
    /// Show a message box informing the user of invalid chars.
    /// </summary>
    /// <param name="fileName">The entry as specified by the user.</param>
    /// <param name="options">Display options and other information for handling error cases.</param>
    public static void ShowInvalidFileName(string fileName, PathCheckOptions options)
    {
      if (options == null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      // TryAgain is not touched here, so its previous value remains on the options object.
      FileSystemTaskDialog.ShowInvalidFileName(fileName, options);
    }

    /// <summary>
    /// Show a message box informing the user of a directory not found.
    /// </summary>
    /// <param name="fullPath">The entry as specified by the user.</param>
    /// <param name="options">Display options and other information for handling error cases.</param>
    /// <returns>Return if the user specified it should try again.</returns>
    public static bool ShowDirectoryNotFound(string fullPath, PathCheckOptions options)
    {
      if (options == null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        // Returning false when not notifying makes CheckPath fail on a missing directory without
        // asking the user.
        return false;
      }

      // Do not allow relative or wrongly formed file system paths
      if (!PathUtils.IsValidNonVistaUACPath(fullPath) || PathUtils.PathCanPotentiallyBeVirtualized(fullPath))
      {
        // A virtualizable or malformed path is reported as a file-system problem, and the create
        // or OK prompt is never offered for it.
        EstimatingPathChecker.ShowFileSystem(fullPath, options);
        return false;
      }

      TaskDialogResult result = FileSystemTaskDialog.ShowDirectoryNotFound(fullPath, options);
      options.SetFlagValue(PathCheckFlags.TryAgain, false);
      // Only OK counts as acceptance. Any other button, or closing the dialog, fails the check.
      return result == TaskDialogResult.IDOK;
    }

    /// <summary>
    /// Show a message box informing the user of a file system problem.
    /// </summary>
    /// <param name="fullPath">The entry as specified by the user.</param>
    /// <param name="options">Display options and other information for handling error cases.</param>
    public static void ShowFileSystem(string fullPath, PathCheckOptions options)
    {
      if (options == null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      TaskDialogResult result;

      // We like the word Choose for a way to select a folder
      if (options.GetFlagValue(PathCheckFlags.BrowseFolderDialog) || options.GetFlagValue(PathCheckFlags.PathIsADirectory)
          || PathString.IsDirectory(fullPath, false))
      {
        result = FileSystemTaskDialog.ShowBrowseNoncompliantFile(fullPath, options);
      }
      else if (options.GetFlagValue(PathCheckFlags.SaveFileDialog))
      {
        result = FileSystemTaskDialog.ShowSaveNoncompliantFile(fullPath, options);
      }
      else
      {
        result = FileSystemTaskDialog.ShowOpenNoncompliantFile(fullPath, options);
      }

      // This is the only place that can set TryAgain to true, and only when the user picks Retry.
      options.SetFlagValue(PathCheckFlags.TryAgain, result == TaskDialogResult.IDRETRY);
    }

    /// <summary>
    /// Show a message box informing the user of an invalid path.
    /// </summary>
    /// <param name="fullPath">The entry as specified by the user.</param>
    /// <param name="message">Error message text.</param>
    /// <param name="options">Display options and other information for handling error cases.</param>
    public static void ShowInvalidPath(string fullPath, string message, PathCheckOptions options)
    {
      if (options == null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      FileSystemTaskDialog.ShowInvalidPath(fullPath, message, options);
    }

    /// <summary>
    /// Show a message box informing the user of an empty path.
    /// </summary>
    /// <param name="options">Display options and other information for handling error cases.</param>
    public static void ShowEmptyPath(PathCheckOptions options)
    {
      if (options == null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      FileSystemTaskDialog.ShowEmptyPath(options);
    }

    /// <summary>
    /// Show a message box informing the user of a path that is too long.
    /// </summary>
    /// <param name="path">The path to show.</param>
    /// <param name="options">Display options and other information for handling error cases.</param>
    public static void ShowPathTooLong(string path, PathCheckOptions options)
    {
      if (options == null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      FileSystemTaskDialog.ShowPathTooLong(path, options);
    }

    /// <summary>
    /// Show a message box informing that the file name does not have a path.
    /// </summary>
    /// <param name="fileName">The entry as specified by the user.</param>
    /// <param name="options">Display options and other information for handling error cases.</param>
    public static void ShowFileNameNoDirectory(string fileName, PathCheckOptions options)
    {
      if (options == null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      FileSystemTaskDialog.ShowFileNameNoDirectory(fileName, options);
    }

    /// <summary>
    /// Check whether the full file path already exists.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <param name="options">Options specified for usage in error handling.</param>
    /// <returns><see langword="true" /> If the path exists.</returns>
    /// <exception cref="System.ArgumentNullException">When the options arguement is <see langword="null" />.</exception>
    public static bool Exists(string path, PathCheckOptions options)
    {
      // Unlike CheckPath, options is required here because its Notify flag is read directly.
      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      try
      {
        // Construction throws for a path without a separator, so a bare file name never exists by
        // this check, even if present in the current directory.
        PathString p2 = new PathString(path);

        if (p2.Exists())
        {
          return true;
        }
      }
      catch (Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
      {
        // we are going to support legacy behaviour here, not handling invalid pathname chars
      }

      // Exceptions are swallowed above, so malformed paths reach this point and get a not-found
      // dialog instead of an invalid-path one.
      if (options.GetFlagValue(PathCheckFlags.Notify))
      {
        // When the path does not exist, the choice of message rests on whether it has an
        // extension.
        if (PathString.IsFile(path, false))
        {
          FileSystemTaskDialog.ShowFileNotFound(path, options);
        }
        else
        {
          FileSystemTaskDialog.ShowDirectoryNotFound(path, options);
        }
      }

      return false;
    }
  }
}
