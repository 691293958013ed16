using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;
using DorriVia.Configuration;
using Sage.Configuration;
using DorriVia.Diagnostics;
using DorriVia.Messaging;
using Sage.IO;
using Sage.UserInteraction;
using TaskDialog = Sage.UserInteraction.TaskDialog;
using Sage;

namespace DorriVia.IO
{
  /// <summary>
  /// Methods that validate file paths and folders during user path selection and database override settings changes
  /// </summary>
  public static class EstimatingPathChecker
  {
    #region Public Methods

    /// <summary>
    /// Checks the initial folder exist. Returns the default data folder if initial folder does not exist.
    /// </summary>
    /// <param name="initialFolder">The initial folder.</param>
    public static void CheckInitialFolder(ref string initialFolder)
    {
      CheckInitialFolder(ref initialFolder, EstConfiguration.DefaultDataFolder);
    }

    /// <summary>
    /// Checks the initial folder exist. Returns the default folder if initial folder does not exist.
    /// </summary>
    /// <param name="initialFolder">The initial folder.</param>
    /// <param name="defaultFolder">The fully qualified default folder.</param>
    public static void CheckInitialFolder(ref string initialFolder, string defaultFolder)
    {
      string selectedFile = null;
      CheckInitialFolder(ref initialFolder, ref selectedFile, defaultFolder);
    }

    /// <summary>
    /// Checks the initial folder exist. Returns the default folder if initial folder does not exist.
    /// </summary>
    /// <param name="initialFolder">The initial folder.</param>
    /// <param name="selectedFile">The selected file name.</param>
    /// <param name="defaultFolder">The fully qualified default folder.</param>
    public static void CheckInitialFolder(ref string initialFolder, ref string selectedFile, string defaultFolder)
    {
      // A fresh options object with Notify off, so a bad folder is replaced silently without
      // showing a dialog.
      PathCheckOptions pco = PathCheckOptions.Empty;
      pco.SetFlagValue(PathCheckFlags.PathIsADirectory, true);

      // If selectedFile holds a full path, its folder takes priority over initialFolder, and
      // selectedFile is reduced to the bare file name.
      if (PathString.ContainsPathSeparator(selectedFile))
      {
        // initial folder might contain a fully qualified path, so check it to ensure that it is correct
        initialFolder = PathString.GetDirectory(selectedFile);
        if (!CheckFolder(initialFolder, pco))
        {
          // assume the default folder now
          initialFolder = !string.IsNullOrEmpty(defaultFolder) ? defaultFolder : EstConfiguration.DefaultDataFolder;
        }

        // strip out the directory, since we intend to use this as simply a file name
        selectedFile = PathString.GetFileName(selectedFile);
      }
      else
      {
        // initialfolder just a folder, so ensure that it is valid
        if (!CheckFolder(initialFolder, pco))
        {
          // assume the default folder now
          initialFolder = !string.IsNullOrEmpty(defaultFolder) ? defaultFolder : EstConfiguration.DefaultDataFolder;
        }
      }
    }

    /// <summary>
    /// Checks the initial file exist. Returns the application data folder if initial file does not exist.
    /// </summary>
    /// <param name="initialFile">The initial file.</param>
    public static void CheckInitialFile(ref string initialFile)
    {
      // Notify is off, so an invalid file is replaced quietly.
      PathCheckOptions pco = PathCheckOptions.Empty;
      pco.SetFlagValue(PathCheckFlags.PathIsAFile, true);

      // verify that the file is in fact a file
      if (!CheckFile(initialFile, pco))
      {
        // verify that the path isn't empty or only a file
        if (!string.IsNullOrEmpty(initialFile))
        {
          // assume a new AllUser application data file/folder
          initialFile = EstConfiguration.GetFolderPathItem(EstSpecialFolder.AllUsers, PathString.GetFileName(initialFile));
        }
        else
        {
          // return nothing
          initialFile = string.Empty;
        }
      }
    }

    /// <summary>
    /// Checks that multiple paths can be valid during immediate access to the path's parent folder.
    /// </summary>
    /// <param name="paths">An array of paths to check.</param>
    /// <param name="options">Additional options that dictate the actions that occur if the path is not accessible.</param>
    /// <returns><value>True</value> if all paths are valid; <value>False</value> otherwise.</returns>
    public static bool CheckPaths(string[] paths, PathCheckOptions options)
    {
      // An empty or null list counts as a failure, not as vacuously valid.
      if (paths == null || paths.Length == 0)
      {
        return false;
      }

      foreach (var path in paths)
      {
        // Stops at the first bad path, so at most one notification dialog is shown.
        if (!CheckPath(path, options))
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Checks that a folder path can be valid during immediate access to the folder.
    /// </summary>
    /// <param name="fullPathToFolder">The fully qualified folder path to check.</param>
    /// <param name="options">Additional options that dictate the actions that occur if the path is not accessible.</param>
    /// <returns><value>True</value> if the folder is valid; <value>False</value> otherwise.</returns>
    public static bool CheckFolder(string fullPathToFolder, PathCheckOptions options)
    {
      if (options is null)
      {
        throw new ArgumentNullException(nameof(options));
      }

      // This changes the caller's options object; the flags stay set after the call returns.
      options.SetFlagValue(PathCheckFlags.PathIsADirectory, true);
      options.SetFlagValue(PathCheckFlags.PathIsAFile, false);
      return CheckPath(fullPathToFolder, options);
    }

    /// <summary>
    /// Checks that a file path can be valid during immediate access to the file.
    /// </summary>
    /// <param name="fullPathToFile">The fully qualified file path to check.</param>
    /// <param name="options">Additional options that dictate the actions that occur if the path is not accessible.</param>
    /// <returns><value>True</value> if the file is valid; <value>False</value> otherwise.</returns>
    public static bool CheckFile(string fullPathToFile, PathCheckOptions options)
    {
      if (options is null)
      {
        throw new ArgumentNullException(nameof(options));
      }

      // This also changes the caller's options object; the directory flag is cleared and the file
      // flag set.
      options.SetFlagValue(PathCheckFlags.PathIsADirectory, false);
      options.SetFlagValue(PathCheckFlags.PathIsAFile, true);
      return CheckPath(fullPathToFile, options);
    }

    /// <summary>
    /// Checks that a path can be valid during immediate access to file or folder.
    /// </summary>
    /// <param name="fullPath">The fully qualified path to check.</param>
    /// <param name="options">Additional options that dictate the actions that occur if the path is not accessible.</param>
    /// <returns><value>True</value> if the path is valid; <value>False</value> otherwise.</returns>
    public static bool CheckPath(string fullPath, PathCheckOptions options)
    {
      try
      {
        // This doesn't cover everything, but performs all core checks, on the path.
        // Specific cases are handled by handing off the results of this check to other TaskDialogs
        PathString pathToCheck = new PathString(fullPath);

        // A bare drive root is rejected as a location.
        if (PathUtils.IsRoot(fullPath))
        {
          EstimatingPathChecker.ShowFileSystem(fullPath, options);
          return false;
        }

        string folderPath = PathString.GetAbsoluteDirectory(fullPath);
        bool dirExists = Directory.Exists(folderPath);
        // A directory is created only when CanCreateDirectory is set and Notify is not. With
        // Notify on, the user is asked through the dialog instead.
        if (!dirExists && options != null && options.PathOptions.HasFlag(PathCheckFlags.CanCreateDirectory) && !options.PathOptions.HasFlag(PathCheckFlags.Notify))
        {
          // some flags will call this method this is not a notification request, so try to create the directory and when
          // no error this is a valid directory otherwise it is not
          try
          {
            Directory.CreateDirectory(folderPath);
            dirExists = true;
          }
          catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
          {
            EstimatingEventLogger.WriteException(EstimatingEventSource.EstimatingGeneral, ex);
            dirExists = false;
          }
        }

        // With Notify off, ShowDirectoryNotFound returns false, so a missing folder fails the
        // check without prompting.
        if (!dirExists && !EstimatingPathChecker.ShowDirectoryNotFound(folderPath, options))
        {
          return false;
        }

        // Perform local and UAC vistualization check
        if (PathUtils.PathCanPotentiallyBeVirtualized(folderPath) ||
            !PathUtils.IsValidNonVistaUACPath(fullPath))
        {
          // This folder can potentially or actually be virtualized. Let the user know and move on.
          EstimatingPathChecker.ShowFileSystem(fullPath, options);
          return false;
        }

        // Passed all tests
        return true;
      }
      catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
      {
        if (ex is PathTooLongException)
        {
          EstimatingPathChecker.ShowPathTooLong(fullPath, options);
        }
        else if (ex is ArgumentNullException)
        {
          EstimatingPathChecker.ShowEmptyPath(options);
        }
        else if (ex is InvalidOperationException)
        {
          // The same exception gives a different dialog depending on whether a directory or a file
          // was expected.
          if (options != null && options.GetFlagValue(PathCheckFlags.PathIsADirectory))
          {
            EstimatingPathChecker.ShowInvalidPath(fullPath, ex.Message, options);
          }
          else
          {
            EstimatingPathChecker.ShowFileNameNoDirectory(fullPath, options);
          }
        }
        else if (ex is ArgumentException)
        {
          // ArgumentException is tested after its subclass ArgumentNullException above; reversing
          // the order would send empty paths to this branch.
          if (PathString.HasInvalidCharacters(fullPath))
          {
            EstimatingPathChecker.ShowInvalidCharsInPath(fullPath, options);
          }
          else
          {
            EstimatingPathChecker.ShowInvalidPath(fullPath, ex.Message, options);
          }
        }
        else
        {
          // IOException or error in accessing actual system resources
          EstimatingPathChecker.ShowFileSystem(fullPath, options);
        }
      }

      return false;
    }

    /// <summary>
    /// Verifies that the file name is not empty or contains invalid characters.
    /// </summary>
    /// <param name="file">The file name to validate.</param>
    /// <param name="notify"><value>True</value> to notify the user if the file name is invalid; <value>False</value> to return without user notification.</param>
    /// <returns><value>True</value> if the file name is valid; <value>False</value> otherwise.</returns>
    public static bool ValidateFileName(string file, bool notify)
    {
      // Only the Notify flag decides whether any dialog appears; every Show method returns early
      // without it.
      PathCheckOptions options = PathCheckOptions.Empty;
      options.SetFlagValue(PathCheckFlags.PathIsAFile, true);
      options.SetFlagValue(PathCheckFlags.Notify, notify);

      if (string.IsNullOrEmpty(file))
      {
        // empty file name, so quit.
        EstimatingPathChecker.ShowInvalidFileName(file, options);
        return false;
      }

      if (PathString.HasInvalidFileNameCharacters(file))
      {
        // invalid file name characters, so quit.
        EstimatingPathChecker.ShowInvalidCharsInFile(file, options);
        return false;
      }

      if (!PathString.ValidateFileName(file))
      {
        // file name doesn't match the expected sage product file name format, so quit.
        EstimatingPathChecker.ShowInvalidFileName(file, options);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Verifies that the folder name is valid.
    /// </summary>
    /// <param name="fullPathToFolder">The fully qualified path to the folder.</param>
    /// <param name="notify"><value>True</value> to notify the user if the folder name is invalid; <value>False</value> to return without user notification.</param>
    /// <returns><value>True</value> if the folder name is valid; <value>False</value> otherwise.</returns>
    [SuppressMessage("Usage", "CA2208:Instantiate argument exceptions correctly")]
    public static bool ValidateFolder(string fullPathToFolder, bool notify)
    {
      PathCheckOptions options = PathCheckOptions.Empty;
      options.SetFlagValue(PathCheckFlags.PathIsADirectory, true);
      options.SetFlagValue(PathCheckFlags.Notify, notify);

      // Only characters are checked; the folder's existence is not.
      if (PathString.HasInvalidPathCharacters(fullPathToFolder))
      {
        EstimatingPathChecker.ShowInvalidCharsInPath(fullPathToFolder, options);
        return false;
      }

      return true;
    }

    #endregion Public Methods

    #region Dialog Box Methods

    /// <summary>
    /// Display a wizard style message box that conveys the requested path does not exist in a valid format.
    /// </summary>
    /// <param name="fullPath">The path that does not exist in a valid format.</param>
    /// <param name="options">Contains a variety of properties used to modify the action that will occur when file system errors occur.</param>
    public static void ShowInvalidCharsInPath(string fullPath, PathCheckOptions options)
    {
      if (options is null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      FileSystemTaskDialog.ShowInvalidCharsInPath(fullPath, options);
      // After this dialog TryAgain is always cleared, so callers do not loop back on a path that
      // cannot become valid.
      options.SetFlagValue(PathCheckFlags.TryAgain, false);
    }

    /// <summary>
    /// Display a wizard style message box that conveys the requested  file does not exist in a valid format.
    /// </summary>
    /// <param name="fullPath">The file that does not exist in a valid format.</param>
    /// <param name="options">Contains a variety of properties used to modify the action that will occur when file system errors occur.</param>
    [SuppressMessage("Usage", "CA2208:Instantiate argument exceptions correctly")]
    public static void ShowInvalidCharsInFile(string fullPath, PathCheckOptions options)
    {
      if (options is null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      FileSystemTaskDialog.ShowInvalidCharsInFile(fullPath, options);
      options.SetFlagValue(PathCheckFlags.TryAgain, false);
    }

    /// <summary>
    /// Display a wizard style message box that conveys the requested file name does not exist in a valid format.
    /// </summary>
    /// <param name="fileName">The file name that does not exist in a valid format.</param>
    /// <param name="options">Contains a variety of properties used to modify the action that will occur when file system errors occur.</param>
    [SuppressMessage("Usage", "CA2208:Instantiate argument exceptions correctly")]
    public static void ShowInvalidFileName(string fileName, PathCheckOptions options)
    {
      if (options is null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      FileSystemTaskDialog.ShowInvalidFileName(fileName, options);
    }

    /// <summary>
    /// Displays a wizard style message box that explains the folder containing the requested path does not exist.
    /// </summary>
    /// <param name="fullPath">The path that will be checked for its containing folder existence.</param>
    /// <param name="options">Contains a variety of properties used to modify the action that will occur when file system errors occur.</param>
    /// <returns><value>True</value> if the user chose to continue; <value>False</value> otherwise.</returns>
    public static bool ShowDirectoryNotFound(string fullPath, PathCheckOptions options)
    {
      if (options is null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return false;
      }

      // A virtualizable or UAC-protected path gets the file-system dialog instead, and the result
      // is treated as the user declining.
      if (!PathUtils.IsValidNonVistaUACPath(fullPath) || PathUtils.PathCanPotentiallyBeVirtualized(fullPath))
      {
        EstimatingPathChecker.ShowFileSystem(fullPath, options);
        return false;
      }

      TaskDialog.TaskDialogResult result = FileSystemTaskDialog.ShowDirectoryNotFound(fullPath, options);
      options.SetFlagValue(PathCheckFlags.TryAgain, false);
      // True only when the user answered Yes and the folder was made; CheckPath then carries on as though the directory
      // exists.
      return result == TaskDialog.TaskDialogResult.IDOK;
    }

    /// <summary>
    /// Displays a wizard style message box that explains the file containing the requested path does not exist.
    /// </summary>
    /// <param name="fullPathToFile">The fully qualified path to the file that cannot be found.</param>
    /// <param name="options">Contains a variety of properties used to modify the action that will occur when file system errors occur.</param>
    public static void ShowFileNotFound(string fullPathToFile, PathCheckOptions options)
    {
      if (options is null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      FileSystemTaskDialog.ShowFileNotFound(fullPathToFile, options);
    }

    /// <summary>
    /// Displays a wizard style message box that explains the file cannot be saved in its current location.
    /// </summary>
    /// <param name="fullPath">The file name or path that cannot be saved to its current location.</param>
    /// <param name="options">Contains a variety of properties used to modify the action that will occur when file system errors occur.</param>
    public static void ShowFileSystem(string fullPath, PathCheckOptions options)
    {
      if (options is null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      TaskDialog.TaskDialogResult result;
      // A browse-folder dialog or directory context gets the browse wording, then save, and open
      // is the fallback. TryAgain reflects the user's choice so the caller can reopen its picker.
      if (options.GetFlagValue(PathCheckFlags.BrowseFolderDialog) || options.GetFlagValue(PathCheckFlags.PathIsADirectory) || PathString.IsDirectory(fullPath, false))
      {
        result = FileSystemTaskDialog.ShowBrowseNoncompliantFile(fullPath, options);
        options.SetFlagValue(PathCheckFlags.TryAgain, result == TaskDialog.TaskDialogResult.IDRETRY);
      }
      else if (options.GetFlagValue(PathCheckFlags.SaveFileDialog))
      {
        result = FileSystemTaskDialog.ShowSaveNoncompliantFile(fullPath, options);
        options.SetFlagValue(PathCheckFlags.TryAgain, result == TaskDialog.TaskDialogResult.IDRETRY);
      }
      else
      {
        result = FileSystemTaskDialog.ShowOpenNoncompliantFile(fullPath, options);
        options.SetFlagValue(PathCheckFlags.TryAgain, result == TaskDialog.TaskDialogResult.IDRETRY);
      }
    }

    /// <summary>
    /// Displays a wizard style message box that conveys the requested path contains invalid path characters.
    /// </summary>
    /// <param name="fullPath">The path that contains invalid characters.</param>
    /// <param name="message">The error message from the exception handler.</param>
    /// <param name="options">Contains a variety of properties used to modify the action that will occur when file system errors occur.</param>
    public static void ShowInvalidPath(string fullPath, string message, PathCheckOptions options)
    {
      if (options is null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      FileSystemTaskDialog.ShowInvalidPath(fullPath, message, options);
    }

    /// <summary>
    /// Displays a wizard style message box that conveys the requested path is empty.
    /// </summary>
    /// <param name="options">Contains a variety of properties used to modify the action that will occur when file system errors occur.</param>
    public static void ShowEmptyPath(PathCheckOptions options)
    {
      if (options is null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      FileSystemTaskDialog.ShowEmptyPath(options);
    }

    /// <summary>
    /// Display a wizard style message box that conveys the requested path is too long for local OS standards.
    /// </summary>
    /// <param name="path">The path that is too long.</param>
    /// <param name="options">Contains a variety of properties used to modify the action that will occur when file system errors occur.</param>
    public static void ShowPathTooLong(string path, PathCheckOptions options)
    {
      if (options is null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      FileSystemTaskDialog.ShowPathTooLong(path, options);
    }

    /// <summary>
    /// Display a wizard style message box that conveys the requested file path does not contain a valide folder path.
    /// </summary>
    /// <param name="fileName">The file name that does not contain a directory.</param>
    /// <param name="options">Contains a variety of properties used to modify the action that will occur when file system errors occur.</param>
    [SuppressMessage("Usage", "CA2208:Instantiate argument exceptions correctly")]
    public static void ShowFileNameNoDirectory(string fileName, PathCheckOptions options)
    {
      if (options is null || !options.GetFlagValue(PathCheckFlags.Notify))
      {
        return;
      }

      FileSystemTaskDialog.ShowFileNameNoDirectory(fileName, options);
    }

    /// <summary>
    /// Checks that path exist during immediate access.
    /// </summary>
    /// <param name="path">The path to check the existence of.</param>
    /// <param name="options">Contains a variety of properties used to prescribe the action that will occur when file system errors occur.</param>
    /// <returns><value>True</value> if the path exists; <value>False</value> otherwise.</returns>
    public static bool Exists(string path, PathCheckOptions options)
    {
      if (options is null)
      {
        throw new ArgumentNullException(nameof(options));
      }

      try
      {
        PathString pathToCheck = new PathString(path);
        if (pathToCheck.Exists())
        {
          return true;
        }
      }
      catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
      {
        // path is not found, so notify
      }

      // An exception from PathString is treated the same as a path that does not exist.
      if (options.GetFlagValue(PathCheckFlags.Notify))
      {
        // The existence check is skipped for files, so the dialog choice is based only on the
        // path's form.
        if (PathString.IsFile(path, false))
        {
          // conveys a file is not accessible
          FileSystemTaskDialog.ShowFileNotFound(path, options);
        }
        else
        {
          FileSystemTaskDialog.ShowDirectoryNotFound(path, options);
        }
      }

      return false;
    }

    #endregion Dialog Box Methods
  }
}
