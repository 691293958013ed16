using System;
using System.IO;
using System.Windows.Forms;
using Sage.Configuration;
using Sage.IO;
using Sage.Messaging;
using Sage.UserInteraction.InteropServices;
using Sage.UserInteraction.Shell;
using DorriVia.IO;

namespace Sage.WinForms
{
    /// <summary>
    /// This class wraps SaveFileDialog, giving it additional Sage functionality.
    /// </summary>
    public sealed class EstSaveFileDialog : IDisposable
    {
        #region Construction

        /// <summary>
        /// This constructor sets the ShowHelp property of a SaveFileDialog instance to false.
        /// </summary>
        public EstSaveFileDialog()
            : this(false)
        {
        }

        /// <summary>
        /// This constructor sets the ShowHelp property of the underlying SaveFileDialog instance.
        /// </summary>
        /// <param name="showHelp">True to show the Help button on the file dialog box.</param>
        public EstSaveFileDialog(bool showHelp)
        {
            // The help handler is attached only here; turning on ShowHelp through SetOptions does
            // not raise HelpRequested.
            fileDialog.ShowHelp = showHelp;
            if (showHelp)
            {
                fileDialog.HelpRequest += new EventHandler(SaveFileDlgHelpRequest);
            }
        }

        #endregion // Construction

        #region Events

        /// <summary>
        ///  Occurs when the user clicks the Help button on the file dialog box.
        /// </summary>
        public event EventHandler HelpRequested;

        #endregion // Events

        #region Protected Data Members

        ///<summary>
        ///This data member wraps the current window.
        /// </summary>
        private readonly Win32Window parentWindow = new Win32Window();

        /// <summary>
        ///This data member wraps the save file dialog instance.
        /// </summary>
        private SaveFileDialog fileDialog = new SaveFileDialog();

        /// <summary>
        /// This data member stores the initial directory.
        /// </summary>
        private string savedInitialDirectory;

        /// <summary>
        /// This data member stores the initial file name.
        /// </summary>
        private string savedFileName;

        /// <summary>
        /// Indicates if paths should be checked. Defaults to true.
        /// </summary>
        public bool CheckPaths { get; set; } = true;
        /// <summary>
        /// Indicates if filters should be checked. Defaults to true
        /// </summary>
        public bool CheckFilters { get; set; } = true;
        #endregion // Protected Data Members

        #region Properties

        /// <summary>
        /// Provides access to a dialog box's owner.
        /// </summary>
        public IntPtr Parent
        {
            get { return parentWindow.Handle; }
            set { parentWindow.Handle = value; }
        }

        /// <summary>
        /// Gets or sets a string containing the file name selected in the file dialog box.
        /// </summary>
        public string FileName
        {
            get
            {
                return fileDialog.FileName;
            }
            set
            {
                // Every assignment adds " - " and a date-time stamp after the name has had invalid
                // characters replaced; use FileNameNoFormatting to set a name exactly as given.
                fileDialog.FileName = PathString.ReplaceInvalidFileNameChars(value) + " - " + PathString.DateTimeForFileName;
            }
        }

        /// <summary>
        /// Gets or sets a string containing the file name selected in the file dialog box.
        /// </summary>
        public string FileNameNoFormatting
        {
            get
            {
                return fileDialog.FileName;
            }
            set
            {
                fileDialog.FileName = value;
            }
        }

        /// <summary>
        /// Name of the file that was selected including extension.
        /// </summary>
        public string FileNameOnly
        {
            get
            {
                return Path.GetFileName(FileName);
            }
        }

        /// <summary>
        /// Extension including preceding period of the selected file.
        /// </summary>
        public string FileNameExtension
        {
            get
            {
                return Path.GetExtension(FileNameOnly);
            }
        }

        /// <summary>
        /// Name of selected file excluding extension.
        /// </summary>
        public string FileNameNoExtension
        {
            get
            {
                return Path.GetFileNameWithoutExtension(FileName);
            }
        }

        /// <summary>
        /// Gets or sets the initial directory displayed by the file dialog box.
        /// </summary>
        public string InitialDirectory
        {
            get
            {
                return fileDialog.InitialDirectory;
            }
            set
            {
                fileDialog.InitialDirectory = PathString.GetAbsoluteDirectory(value);
            }
        }

        /// <summary>
        /// Gets or sets the default file extension.
        /// </summary>
        public string DefaultExtension
        {
            get
            {
                return fileDialog.DefaultExt;
            }
            set
            {
                fileDialog.DefaultExt = value;
            }
        }

        /// <summary>
        /// Gets or sets the index of the filter currently selected in the file dialog box.
        /// </summary>
        public int FilterIndex
        {
            get
            {
                return fileDialog.FilterIndex;
            }
            set
            {
                fileDialog.FilterIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets the current file name filter string.
        /// </summary>
        public string Filter
        {
            get
            {
                return fileDialog.Filter;
            }
            set
            {
                fileDialog.Filter = EstFileDialogHelper.NormalizeFilter(value);
            }
        }

        /// <summary>
        /// Gets or sets the file dialog box title.
        /// </summary>
        public string Title
        {
            get
            {
                return fileDialog.Title;
            }
            set
            {
                fileDialog.Title = value;
            }
        }

        /// <summary>
        /// Returns the directory location of the selected file.
        /// </summary>
        public string SelectedDirectory
        {
            get
            {
                return PathString.GetAbsoluteDirectory(FileName);
            }
        }

        #endregion // Properties

        #region Operations

        ///<summary>
        ///This method will show the Estimating save file dialog.
        /// </summary>
        /// <returns>Returns true from the underlying SaveFileDialog if the user clicks OK
        /// in the file dialog box; otherwise, false.</returns>
        public bool Show()
        {
            DialogResult result;

            using (PlacesBar fileDialogPlacesBar = new PlacesBar(true))
            {
                fileDialogPlacesBar.Setup();
                SetupInitialPaths();

                // Options are built once, outside the loop, so a TryAgain cleared on one pass
                // stays cleared for all later passes.
                PathCheckOptions options = PathCheckOptions.Empty;
                options.SetFlagValue(PathCheckFlags.PathIsAFile, true);
                options.SetFlagValue(PathCheckFlags.Notify, true);
                options.SetFlagValue(PathCheckFlags.TryAgain, true);
                options.SetFlagValue(PathCheckFlags.SaveFileDialog, true);
                options.ParentWindow = parentWindow;

                while (true)
                {
                    try
                    {
                        result = fileDialog.ShowDialog(parentWindow);
                    }
                    catch (InvalidOperationException)
                    {
                        // ShowDialog threw because the current file name could not be used; the
                        // user is told about the bad characters, the name is cleared, and the
                        // dialog is shown again.
                        FileSystemTaskDialog.ShowInvalidCharsInFile(FileName, options);                        
                        fileDialog.FileName = String.Empty;
                        // This retry ignores TryAgain, so the loop keeps going until the dialog
                        // opens successfully.
                        continue;
                    }

                    if (result == DialogResult.Cancel) break;

                    if (ValidateFilters(options))
                    {
                        if (!CheckPaths) break;
                        // Unlike the open dialog, this uses CheckFile on the single chosen name,
                        // since the save dialog has no multiple selection.
                        if (EstimatingPathChecker.CheckFile(fileDialog.FileName, options)) break;
                    }

                    if (!options.GetFlagValue(PathCheckFlags.TryAgain))
                    {
                        result = DialogResult.Abort;
                        break;
                    }
                    else
                    {
                        // This reads the name-only form of the chosen file, as the open dialog
                        // does.
                        fileDialog.FileName = EstConfiguration.DefaultDataFolderItem(FileNameOnly);
                    }
                }
            }

            if (result == DialogResult.OK)
            {
                return true;
            }

            RestoreInitialPaths();
            return false;
        }

        /// <summary>
        /// This method will set the parent handle.
        /// </summary>
        /// <param name="parent">The parent window</param>
        public void SetParent(IWin32Window parent)
        {
            if (null != parent)
            {
                parentWindow.Handle = parent.Handle;
            }
        }

        /// <summary>
        /// This method will set the parent handle.
        /// </summary>
        /// <param name="parent">Handle of the parent window</param>
        public void SetParent(IntPtr parent)
        {
            Win32Window wnd = parentWindow;
            if (null != wnd)
            {
                wnd.Handle = parent;
            }
        }

        /// <summary>
        /// This method will set the filter for file type.
        /// </summary>
        /// <param name="filterValue">The selected default filter type.
        /// Can be any of the members of the DefaultFileFilters enum.</param>
        public void SetFilter(DefaultFileFilters filterValue)
        {
            Filter = EstFileDialogHelper.MakeDefaultFileFilter((int)filterValue);
        }

        /// <summary>
        /// This method will set the filter for the file type.
        /// </summary>
        /// <param name="filterValue">The selected filter for the file type.
        /// Can be any of the members of the EstFileFilters enum.</param>
        public void SetFilter(EstFileFilters filterValue)
        {
            Filter = EstFileDialogHelper.GetFileFilter(filterValue);
        }

        /// <summary>
        /// This method will set the various options for the Estimating save file dialog.
        /// </summary>
        /// <param name="options">This bit combination flags the dialog box with its various options.</param>
        public void SetOptions(OpenFileNameOptions options)
        {
            SetOptions((int)options);
        }

        /// <summary>
        /// This method will set the various options for the Estimating save file dialog.
        /// </summary>
        /// <param name="options">This bit combination flags the dialog box with its various options.</param>
        public void SetOptions(int options)
        {
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.ExtensionDifferent)) fileDialog.AddExtension = true;
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.CreatePrompt)) fileDialog.CheckPathExists = true;
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.FileMustExist)) fileDialog.CheckFileExists = true;
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.NoDereferenceLinks)) fileDialog.DereferenceLinks = false;
            // Maps NoChangeDirectory to RestoreDirectory, so the process working directory is left
            // as it was after the dialog closes.
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.NoChangeDirectory)) fileDialog.RestoreDirectory = true;
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.PathMustExist)) fileDialog.ValidateNames = true;
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.OverwritePrompt)) fileDialog.OverwritePrompt = true;
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.ShowHelp)) fileDialog.ShowHelp = true;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            if (null != fileDialog)
            {
                fileDialog.Dispose();
                fileDialog = null;
            }
        }

        #endregion // Operations

        #region Private Methods

        /// <summary>
        /// This method will be raised immediately after the file dialog box invokes the WM_HELP message.
        /// </summary>
        /// <param name="sender">Specifies the object that generated the request.</param>
        /// <param name="e">Specifies any arguments passed with the event.</param>
        private void SaveFileDlgHelpRequest(object sender, EventArgs e)
        {
            // NOTE
            // This event will be raised for the following scenarios.
            // 1) When the user clicks the Help button on the file dialog box.
            // 2) The F1 key is entered when the focus of the file dialog is a button, list.
            // 3) Shift + F1.
            HelpRequested?.Invoke(this, e);
        }

        /// <summary>
        /// This method will save the initial directory and file paths.
        /// </summary>
        private void SaveInitialPaths()
        {
            savedInitialDirectory = fileDialog.InitialDirectory;
            savedFileName = fileDialog.FileName;
        }

        /// <summary>
        /// This method will restore the initial directory and file paths.
        /// </summary>
        private void RestoreInitialPaths()
        {
            fileDialog.InitialDirectory = savedInitialDirectory;
            fileDialog.FileName = savedFileName;
        }

        /// <summary>
        /// This method will run the filter checks based on the selected filter.
        /// </summary>
        /// <returns>True if the filter checks are valid</returns>
        private bool ValidateFilters(PathCheckOptions options)
        {
            if (CheckFilters)
            {
                return EstFileDialogHelper.PerformFilterCheck(this, options);
            }

            return true;
        }

        /// <summary>
        /// This method will store the initial directory and file paths.
        /// </summary>
        private void SetupInitialPaths()
        {            
            SaveInitialPaths();

            if (string.IsNullOrEmpty(fileDialog.InitialDirectory) && string.IsNullOrEmpty(fileDialog.FileName))
            {
                fileDialog.InitialDirectory = EstConfiguration.DefaultDataFolder;
            }
            else if (string.IsNullOrEmpty(fileDialog.InitialDirectory))
            {
                fileDialog.InitialDirectory = PathString.GetAbsoluteDirectory(fileDialog.FileName);
            }

            if (CheckPaths)
            {
                PathCheckOptions options = PathCheckOptions.Empty;
                options.SetFlagValue(PathCheckFlags.PathIsADirectory, true);
                // Unlike the open dialog, the folder check here may create the starting directory
                // instead of falling back to the default data folder.
                options.SetFlagValue(PathCheckFlags.CanCreateDirectory, true);
                if (!EstimatingPathChecker.CheckFolder(fileDialog.InitialDirectory, options))
                {
                    fileDialog.InitialDirectory = EstConfiguration.DefaultDataFolder;
                }
            }
        }

        #endregion
    }
}
