using System;
using System.IO;
using System.Windows.Forms;
using DorriVia.Configuration;
using Sage.Configuration;
using DorriVia.IO;
using DorriVia.Messaging;
using Sage.UserInteraction.InteropServices;
using Sage.UserInteraction.Shell;

namespace DorriVia.WinForms
{
#pragma warning disable IDE0060 // Remove unused parameter
    /// <summary>
    /// Summary description for EstSaveFileDialog.
    /// </summary>
    public sealed class EstSaveFileDialog : IDisposable
    {
        /// <summary>
        /// Holds the owner handle passed to ShowDialog and to the path-check messages, so those
        /// messages share the dialog's owner.
        /// </summary>
        private readonly Win32Window parentWindow = new Win32Window();
        private SaveFileDialog fileDialog = new SaveFileDialog();
        private string savedInitialDirectory;
        private string savedFileName;

        public EstSaveFileDialog()
            : this(false)
        {
        }

        public EstSaveFileDialog(bool showHelp)
        {
            fileDialog.ShowHelp = showHelp;
            if (showHelp)
            {
                fileDialog.HelpRequest += SaveFileDlgHelpRequest;
            }
        }

        public event EventHandler HelpRequested;

        /// <summary>
        /// Gets or sets the window handle to the window that owns the
        /// file dialog box.
        /// </summary>
        public IntPtr Parent
        {
            get { return parentWindow.Handle; }
            set { parentWindow.Handle = value; }
        }

        /// <summary>
        /// This value contains the full path to the saved file with
        /// an automatically generated FileName.
        /// </summary>
        public string FileName
        {
            get { return fileDialog.FileName; }
            // Cleans the given name and appends " - " plus a date-time stamp, so "Job 12" becomes
            // "Job 12 - <stamp>"; reading FileName back does not return the value that was set.
            set { fileDialog.FileName = PathString.ReplaceInvalidFileNameChars(value) + " - " + PathString.DateTimeForFileName; }
        }

        /// <summary>
        /// This value contains the full path to the saved file without
        /// any formatting. The invalid file name characters will be
        /// displayed in the Save As dialog box.
        /// </summary>
        public string FileNameNoFormatting
        {
            get { return fileDialog.FileName; }
            // Stores the value as given, so invalid file-name characters reach the dialog
            // unchanged.
            set { fileDialog.FileName = value; }
        }

        /// <summary>
        /// This value contains only the file name from the path.
        /// </summary>
        public string FileNameOnly
        {
            get { return Path.GetFileName(FileName); }
        }

        /// <summary>
        /// This value contains the file name extension from the path.
        /// </summary>
        public string FileNameExtension
        {
            get { return Path.GetExtension(FileNameOnly); }
        }

        /// <summary>
        /// This value contains the file name without the file extension from the path.
        /// </summary>
        public string FileNameNoExtension
        {
            get { return Path.GetFileNameWithoutExtension(FileName); }
        }

        /// <summary>
        /// This value contains the initial directory displayed when the file dialog box
        /// is shown.
        /// </summary>
        public string InitialDirectory
        {
            get { return fileDialog.InitialDirectory; }
            // Relative directories are made absolute before the dialog sees them.
            set { fileDialog.InitialDirectory = PathString.GetAbsoluteDirectory(value); }
        }


        /// <summary>
        /// This value is the file name extension that is appended to the file name if the file
        /// name does not end in a extension.
        /// </summary>
        public string DefaultExtension
        {
            get { return fileDialog.DefaultExt; }
            set { fileDialog.DefaultExt = value; }
        }

        /// <summary>
        /// Gets or sets the index of the filter currently selected in the file dialog box.
        /// </summary>
        public int FilterIndex
        {
            get { return fileDialog.FilterIndex; }
            set { fileDialog.FilterIndex = value; }
        }

        /// <summary>
        /// This value contains the file filter value that is used to control what types
        /// of files can be saved.
        /// </summary>
        public string Filter
        {
            get { return fileDialog.Filter; }
            set { fileDialog.Filter = EstFileDialogHelper.NormalizeFilter(value); }
        }

        /// <summary>
        /// This value is the title that is displayed in the Save As dialog box.
        /// </summary>
        public string Title
        {
            get { return fileDialog.Title; }
            set { fileDialog.Title = value; }
        }

        /// <summary>
        /// This value contains the directory associated with the selected file.
        /// </summary>
        public string SelectedDirectory
        {
            get { return PathString.GetAbsoluteDirectory(FileName); }
        }

        /// <summary>
        /// Runs a common dialog box to save a file.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the user clicked OK in the dialog box; otherwise,
        /// <b>false</b>.
        /// </returns>
        public bool Show()
        {
            DialogResult dialogResult;
            // The places bar is set up before the dialog is shown and is disposed once the retry
            // loop ends.
            using (PlacesBar placesBar = new PlacesBar(true))
            {
                placesBar.Setup();
                SetupInitialPaths();

                // Used only by the retry loop; SetupInitialPaths builds its own folder options.
                PathCheckOptions options = PathCheckOptions.Empty;
                options.SetFlagValue(PathCheckFlags.PathIsAFile, true);
                options.SetFlagValue(PathCheckFlags.Notify, true);
                options.SetFlagValue(PathCheckFlags.TryAgain, true);
                options.SetFlagValue(PathCheckFlags.SaveFileDialog, true);
                options.ParentWindow = parentWindow;

                // Shows the dialog again until a file passes the checks, the user cancels, or the
                // checks clear TryAgain.
                for (;;)
                {
                    try
                    {
                        dialogResult = fileDialog.ShowDialog(parentWindow);
                    }
                    catch (InvalidOperationException)
                    {
                        // A failed ShowDialog is reported as invalid characters in the current
                        // name; the name is cleared so the next pass can open.
                        FileSystemTaskDialog.ShowInvalidCharsInFile(FileName, options);
                        fileDialog.FileName = String.Empty;
                        continue;
                    }

                    if (dialogResult == DialogResult.Cancel)
                    {
                        break;
                    }

                    // Filters are checked first, and the file is path-checked only when they pass.
                    if (ValidateFilters(options))
                    {
                        if (!CheckPaths)
                        {
                            break;
                        }

                        if (EstimatingPathChecker.CheckFile(fileDialog.FileName, options))
                        {
                            break;
                        }
                    }

                    // When the checks clear TryAgain, the result becomes Abort and is handled like
                    // Cancel below.
                    if (!options.GetFlagValue(PathCheckFlags.TryAgain))
                    {
                        dialogResult = DialogResult.Abort;
                        break;
                    }

                    // The next attempt starts from this name placed in the default data folder.
                    fileDialog.FileName = EstConfiguration.DefaultDataFolderItem(FileNameOnly);
                }
            }
            // Only OK keeps the chosen paths; Cancel and Abort restore the caller's values.
            if (dialogResult == DialogResult.OK)
            {
                return true;
            }

            RestoreInitialPaths();
            return false;
        }

        #region Public Methods
        /// <summary>
        /// Converts the OpenFileName.Flags options to custom option values.
        /// </summary>
        /// <param name="options">The options value to convert.</param>
        public void SetOptions(OpenFileNameOptions options)
        {
            SetOptions((int)options);
        }

        /// <summary>
        /// Converts the OpenFileName.Flags options to custom option flags.
        /// </summary>
        /// <param name="options">The custom option values.</param>
        public void SetOptions(int options)
        {
            // A set flag only turns a setting on, or for NoDereferenceLinks off; clear flags leave
            // earlier values unchanged. CreatePrompt maps to CheckPathExists and PathMustExist
            // maps to ValidateNames.
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.ExtensionDifferent))
            {
                fileDialog.AddExtension = true;
            }

            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.CreatePrompt))
            {
                fileDialog.CheckPathExists = true;
            }

            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.FileMustExist))
            {
                fileDialog.CheckFileExists = true;
            }

            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.NoDereferenceLinks))
            {
                fileDialog.DereferenceLinks = false;
            }

            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.NoChangeDirectory))
            {
                fileDialog.RestoreDirectory = true;
            }

            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.PathMustExist))
            {
                fileDialog.ValidateNames = true;
            }

            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.OverwritePrompt))
            {
                fileDialog.OverwritePrompt = true;
            }

            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.ShowHelp))
            {
                fileDialog.ShowHelp = true;
            }
        }

        /// <summary>
        /// Sets the parent window that owns the file dialog box.
        /// </summary>
        /// <param name="parent">A window that implements <see cref="IWin32Window"/> to assign as the parent.</param>
        public void SetParent(IWin32Window parent)
        {
            // A null parent is ignored and the current owner handle is kept.
            if (parent != null)
            {
                parentWindow.Handle = parent.Handle;
            }
        }

        /// <summary>
        /// Sets the parent window that owns the file dialog box.
        /// </summary>
        /// <param name="parent">A handle to the parent window.</param>
        public void SetParent(IntPtr parent)
        {
            if (parentWindow != null)
            {
                parentWindow.Handle = parent;
            }
        }

        /// <summary>
        /// Sets a custom file filter for the file dialog.
        /// </summary>
        /// <param name="filterValue">A file filter or <see cref="DefaultFileFilters"/>.</param>
        public void SetFilter(DefaultFileFilters filterValue)
        {
            Filter = EstFileDialogHelper.MakeDefaultFileFilter((int)filterValue);
        }

        /// <summary>
        /// Sets a custom file filter for the file dialog.
        /// </summary>
        /// <param name="filterValue">A file filter or predefined <see cref="EstFileFilters"/>.</param>
        public void SetFilter(EstFileFilters filterValue)
        {
            Filter = EstFileDialogHelper.GetFileFilter(filterValue);
        }

        #endregion

        /// <summary>
        /// When false, Show accepts any name that passes the filter check, and SetupInitialPaths
        /// skips the folder check.
        /// </summary>
        public bool CheckPaths { get; set; } = true;
        /// <summary>
        /// When false, ValidateFilters passes every selection.
        /// </summary>
        public bool CheckFilters { get; set; } = true;

        #region Private Methods

        private void SaveFileDlgHelpRequest(object sender, EventArgs e)
        {
            HelpRequested?.Invoke(this, e);
        }

        private void SaveInitialPaths()
        {
            savedInitialDirectory = fileDialog.InitialDirectory;
            savedFileName = fileDialog.FileName;
        }

        private void RestoreInitialPaths()
        {
            fileDialog.InitialDirectory = savedInitialDirectory;
            fileDialog.FileName = savedFileName;
        }

        private bool ValidateFilters(PathCheckOptions options)
        {
            if (!CheckFilters)
            {
                return true;
            }

            return EstFileDialogHelper.PerformFilterCheck(this, options);
        }

        private void SetupInitialPaths()
        {
            // Must run before the defaults below are applied, so that a cancel restores the
            // caller's values.
            SaveInitialPaths();

            // If both are empty the default data folder is used; if only the directory is empty it
            // is taken from the file name.
            if (String.IsNullOrEmpty(fileDialog.InitialDirectory) && String.IsNullOrEmpty(fileDialog.FileName))
            {
                fileDialog.InitialDirectory = EstConfiguration.DefaultDataFolder;
            }
            else if (String.IsNullOrEmpty(fileDialog.InitialDirectory))
            {
                fileDialog.InitialDirectory = PathString.GetAbsoluteDirectory(fileDialog.FileName);
            }

            if (CheckPaths)
            {
                PathCheckOptions options = PathCheckOptions.Empty;
                options.SetFlagValue(PathCheckFlags.PathIsADirectory, true);
                // The check may create the folder; if it still fails, the default data folder is
                // used.
                options.SetFlagValue(PathCheckFlags.CanCreateDirectory, true);

                if (!EstimatingPathChecker.CheckFolder(fileDialog.InitialDirectory, options))
                {
                    fileDialog.InitialDirectory = EstConfiguration.DefaultDataFolder;
                }
            }
        }

        #endregion

        public void Dispose()
        {
            if (fileDialog != null)
            {
                fileDialog.Dispose();
                // Cleared so that a second Dispose does nothing.
                fileDialog = null;
            }
        }
    }
#pragma warning restore IDE0060 // Remove unused parameter
}
