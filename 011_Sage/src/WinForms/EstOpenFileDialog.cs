using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Sage.Configuration;
using Sage.IO;
using Sage.UserInteraction.InteropServices;
using Sage.UserInteraction.Shell;
using DorriVia.IO;

namespace Sage.WinForms
{
    /// <summary>
    /// This class wraps OpenFileDialog, giving it additional Sage functionality.
    /// </summary>
    public sealed class EstOpenFileDialog : IDisposable
    {
        #region Construction

        /// <summary>
        /// This constructor sets the ShowHelp property of the underlying OpenFileDialog instance to false.
        /// </summary>
        public EstOpenFileDialog()
            : this(false)
        {

        }

        /// <summary>
        /// This constructor sets the ShowHelp property of the underlying OpenFileDialog instance.
        /// </summary>
        /// <param name="showHelp">True to show the Help button on the file dialog box.</param>
        public EstOpenFileDialog(bool showHelp)
        {
            // The Help button only appears when this is true, so the handler below is attached
            // only in that case; enabling ShowHelp later through SetOptions shows the button
            // without wiring HelpRequested.
            fileDialog.ShowHelp = showHelp;
            if (showHelp)
            {
                fileDialog.HelpRequest += new EventHandler(OpenFileDlgHelpRequest);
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
        ///This data member wraps the open file dialog instance.
        /// </summary>
        private OpenFileDialog fileDialog = new OpenFileDialog();

        /// <summary>
        /// This data member specifies the index of the multiple file selections.
        /// </summary>
        private int multipleFileIndex;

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
        /// File path and name of selected file(s) separated by a space.
        /// </summary>
        public string FileName
        {
            get
            {
                string fileNameString = string.Empty;

                // With multiple selection, multipleFileIndex is one-based once GetNextFile has
                // run: 0 means "not started" and also returns the first file, so index 0 and index
                // 1 both yield FileNames[0].
                if (MultipleFileSelect)
                {
                    if (fileDialog.FileNames == null ||
                        (fileDialog.FileNames.Length == 0))
                    {
                        // no files selected
                    }
                    else if (multipleFileIndex == 0)
                    {
                        fileNameString = fileDialog.FileNames[multipleFileIndex];
                    }
                    else if (multipleFileIndex <= fileDialog.FileNames.Length)
                    {
                        // Example: after three GetNextFile calls on three files, multipleFileIndex
                        // is 3 and this returns FileNames[2]; any larger index falls through and
                        // returns an empty string.
                        fileNameString = fileDialog.FileNames[multipleFileIndex - 1];
                    }
                    else
                    {
                        // invalid index - nothing more to return.
                    }
                }
                else
                {
                    fileNameString = fileDialog.FileName;
                }

                // Trailing separators are removed here so that FileNameOnly, FileNameExtension and
                // SelectedDirectory all work from the same normalised path.
                PathUtils.StripTrailingSlashIfNotRoot(ref fileNameString);
                return fileNameString;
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
        /// Selected filenames.
        /// </summary>
        public IList<string> FileNames
        {
            get
            {
                // A new list is returned on each call, so callers can change it without affecting
                // the dialog's own selection.
                return new List<string>(fileDialog.FileNames);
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
                // The value is passed through GetAbsoluteDirectory before being stored, so the
                // getter can return something different from what was assigned.
                fileDialog.InitialDirectory = PathString.GetAbsoluteDirectory(value);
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
        /// Gets or sets a value indicating whether the dialog box allows multiple files to be selected.
        /// </summary>
        public bool MultipleFileSelect
        {
            get
            {
                return fileDialog.Multiselect;
            }
            set
            {
                fileDialog.Multiselect = value;
            }
        }

        /// <summary>
        /// Indicates the index of the multiple file select. Used with MultipleFileSelect.
        /// </summary>
        public int MultipleFileIndex
        {
            get
            {
                // Converts the one-based internal counter back to a zero-based index; before the
                // first GetNextFile, and after the first, this returns 0.
                if (multipleFileIndex <= 0)
                {
                    return 0;
                }
                else
                {
                    return multipleFileIndex - 1;
                }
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

        /// <summary>
        /// This method will show the Estimating open file dialog.
        /// </summary>
        /// <returns>Returns true from the underlying OpenFileDialog if the user clicks the OK button of
        /// the file dialog box; otherwise, false.</returns>
        public bool Show()
        {
            DialogResult result;
            using (PlacesBar fileDialogPlacesBar = new PlacesBar(true))
            {
                fileDialogPlacesBar.Setup();
                SetupInitialPaths();

                // The dialog is shown again until the user cancels, the checks pass, or the path
                // checker clears TryAgain.
                while (true)
                {
                    result = fileDialog.ShowDialog(parentWindow);
                    if (result == DialogResult.Cancel) break;

                    // Fresh options are built on each pass because the checker may clear TryAgain
                    // and that must not carry over into the next attempt.
                    PathCheckOptions options = PathCheckOptions.Empty;
                    options.SetFlagValue(PathCheckFlags.PathIsAFile, true);
                    options.SetFlagValue(PathCheckFlags.Notify, true);
                    options.SetFlagValue(PathCheckFlags.TryAgain, true);
                    options.SetFlagValue(PathCheckFlags.OpenFileDialog, true);
                    options.ParentWindow = parentWindow;

                    if (ValidateFilters(options))
                    {
                        if (fileDialog.Multiselect)
                        {
                            // With CheckPaths off, a passing filter check is enough to accept the
                            // selection.
                            if (!CheckPaths) break;
                            if (EstimatingPathChecker.CheckPaths(fileDialog.FileNames, options)) break;
                        }
                        else
                        {
                            if (!CheckPaths) break;
                            if (EstimatingPathChecker.CheckPath(fileDialog.FileName, options)) break;
                        }
                    }

                    // Reached whenever a check fails; TryAgain still set means the user chose to
                    // retry, so the dialog reopens in the default data folder with the same file
                    // name.
                    if (!options.GetFlagValue(PathCheckFlags.TryAgain))
                    {
                        // Abort stands for "failed and gave up" as distinct from Cancel; both make
                        // Show return false and restore the saved paths.
                        result = DialogResult.Abort;
                        break;
                    }
                    else
                    {
                        // FileNameOnly reads through the multi-select index logic, so on a retry
                        // with several files selected only one name is carried over.
                        fileDialog.FileName = EstConfiguration.DefaultDataFolderItem(FileNameOnly);
                    }
                }
            }

            if (result == DialogResult.OK)
            {
                return true;
            }

            // Only a failed or cancelled dialog restores the caller's starting directory and file
            // name; a successful one keeps the user's choice.
            RestoreInitialPaths();
            return false;
        }

        /// <summary>
        /// This method will set the various options for the Estimating open file dialog.
        /// </summary>
        /// <param name="options">This bit combination flags the dialog box with its various options.</param>
        public void SetOptions(OpenFileNameOptions options)
        {
            SetOptions((int)options);
        }
        /// <summary>
        /// This method will set the various options for the Estimating open file dialog.
        /// </summary>
        /// <param name="options">This bit combination flags the dialog box with its various options.</param>
        public void SetOptions(int options)
        {
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.AllowMultipleFileSelections)) MultipleFileSelect = true;
            // Note that the CreatePrompt flag maps onto CheckPathExists here, not onto a create
            // prompt.
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.CreatePrompt)) fileDialog.CheckPathExists = true;
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.FileMustExist)) fileDialog.CheckFileExists = true;
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.HideReadOnly)) fileDialog.ShowReadOnly = false;
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.NoDereferenceLinks)) fileDialog.DereferenceLinks = false;
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.PathMustExist)) fileDialog.ValidateNames = true;
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.ReadOnly)) fileDialog.ReadOnlyChecked = true;
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.ShowHelp)) fileDialog.ShowHelp = true;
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
            Filter = EstFileDialogHelper.MakeDefaultFileFilter((int) filterValue);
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
        /// This method will determine whether the selected file name has an extension.
        /// </summary>
        /// <param name="fileExtension">Extension including a preceding period.</param>
        public bool IsExtensionSelected(string fileExtension)
        {
            if (string.IsNullOrEmpty(fileExtension)) return false;

            if (!fileExtension.StartsWith(".", StringComparison.OrdinalIgnoreCase))
            {
                fileExtension = "." + fileExtension;
            }

            // Before comparing, a bare extension such as "est" is turned into ".est"; the
            // comparison ignores case.
            return 0 == string.Compare(fileExtension, FileNameExtension, true, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// This method gets the next file that was selected.
        /// </summary>
        /// <returns>The name of the next file that was selected.</returns>
        public string GetNextFile()
        {
            // Returns null once every selected file has been handed out; call GotoStartPosition to
            // go over them again.
            if (multipleFileIndex >= fileDialog.FileNames.Length) return null;
            
            multipleFileIndex += 1;
            return FileName;
        }

        /// <summary>
        /// This method goes to the first file that was selected.
        /// </summary>
        /// <returns>The index of the first file that was selected.</returns>
        public int GotoStartPosition()
        {
            multipleFileIndex = 0;
            return multipleFileIndex;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // The dialog reference is cleared after disposing, so a second Dispose call does
            // nothing; any other member used after Dispose will fail on the null dialog.
            if (null != fileDialog)
            {
                fileDialog.Dispose();
                fileDialog = null;
            }
        }

        #endregion // Operations

        #region Private Methods

        /// <summary>
        ///This method is raised immediately after the file dialog box invokes the WM_HELP message.
        /// </summary>
        /// <param name="sender">Specifies the object that generated the request.</param>
        /// <param name="e">Specifies any arguments passed with the event.</param>
        private void OpenFileDlgHelpRequest(object sender, EventArgs e)
        {
            // NOTE
            // This member will be raised for the following scenarios.
            // 1) When the user clicks the Help button on the file open dialog box.
            // 2) The F1 key is entered when the focus on the dialog is a button or list.
            // 3) Shift + F1.
            HelpRequested?.Invoke(this, e);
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
            // The caller's values are saved before any defaults are filled in, so
            // RestoreInitialPaths puts back exactly what was there before Show.
            SaveInitialPaths();
            // When nothing is set the default data folder is used; when only a file name is set,
            // its folder is used as the starting directory.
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
                // A starting folder that fails the check is replaced by the default data folder
                // instead of opening the dialog somewhere unusable.
                if (!EstimatingPathChecker.CheckFolder(fileDialog.InitialDirectory, options))
                {
                    fileDialog.InitialDirectory = EstConfiguration.DefaultDataFolder;
                }
            }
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

        #endregion // Private Methods
    }
}
