using System;
using System.Windows.Forms;
using DorriVia.Configuration;
using Sage.Configuration;
using DorriVia.IO;
using PathUtils = Sage.IO.PathUtils;
using Sage.UserInteraction.InteropServices;
using Sage.UserInteraction.Shell;

namespace DorriVia.WinForms
{
    /// <summary>
    /// Open file dialog with path and filter validation.
    /// </summary>
    public sealed class EstOpenFileDialog : IDisposable
    {
        /// <summary>
        /// A cursor that starts at 1: 0 means "before the first file" and n points to
        /// FileNames[n-1]. For example, after two GetNextFile calls with three files selected, the
        /// value is 2 and FileName returns FileNames[1].
        /// </summary>
        int multipleFileIndex;
        string savedInitialDirectory;
        string savedFileName;

        /// <summary>
        /// Gets/Sets validation of the specified paths.
        /// </summary>
        public bool CheckPaths { get; set; } = true;

        /// <summary>
        /// Gets/Sets using the specified filter key
        /// </summary>
        public bool CheckFilters { get; set; } = true;

        /// <summary>
        /// Constructs the open file dialog
        /// </summary>
        public EstOpenFileDialog()
            : this(false)
        {
        }

        /// <summary>
        /// Readonly and always a Win32Window, so the null check in SetParent(IntPtr) can never be
        /// false.
        /// </summary>
        readonly Win32Window parentWindow = new Win32Window();
        /// <summary>
        /// Owned by this instance and set to null by Dispose; any member used after Dispose will
        /// throw.
        /// </summary>
        OpenFileDialog fileDialog = new OpenFileDialog();

        /// <summary>
        /// Constructs the open file dialog with or without the help button
        /// </summary>
        /// <param name="showHelp">Start with help button</param>
        public EstOpenFileDialog(bool showHelp)
        {
            fileDialog.ShowHelp = showHelp;
            if (showHelp)
            {
                fileDialog.HelpRequest += OpenFileDlgHelpRequest;
            }
        }

        /// <summary>
        /// Handler for help requested
        /// </summary>
        public event EventHandler HelpRequested;

        /// <summary>
        /// Get/set the handle of the parent window.
        /// </summary>
        public IntPtr Parent
        {
            get
            {
                return parentWindow.Handle;
            }

            set
            {
                parentWindow.Handle = value;
            }
        }

        /// <summary>
        /// Get/Set the file name.
        /// </summary>
        public string FileName
        {
            get
            {
                string fName = string.Empty;

                if (MultipleFileSelect)
                {
                    if (fileDialog.FileNames != null && fileDialog.FileNames.Length > 0)
                    {
                        // Index 0 (before any GetNextFile call) and index 1 both resolve to the
                        // first file. An index past the end gives an empty string.
                        if (multipleFileIndex == 0)
                        {
                            fName = fileDialog.FileNames[multipleFileIndex];
                        }
                        else if (multipleFileIndex <= fileDialog.FileNames.Length)
                        {
                            fName = fileDialog.FileNames[multipleFileIndex - 1];
                        }
                    }
                }
                else
                {
                    fName = fileDialog.FileName;
                }

                // Runs for both single and multiple selection, so "C:\dir\" comes back as "C:\dir"
                // while "C:\" stays unchanged.
                PathUtils.StripTrailingSlashIfNotRoot(ref fName);

                return fName;
            }

            set
            {
                fileDialog.FileName = value;
            }
        }

        /// <summary>
        /// Gets the file name only
        /// </summary>
        public string FileNameOnly
        {
            get
            {
                return System.IO.Path.GetFileName(FileName);
            }
        }

        /// <summary>
        /// Gets the file name extension only
        /// </summary>
        public string FileNameExtension
        {
            get
            {
                return System.IO.Path.GetExtension(FileNameOnly);
            }
        }

        /// <summary>
        /// Gets the file name only without extension.
        /// </summary>
        public string FileNameNoExtension
        {
            get
            {
                return System.IO.Path.GetFileNameWithoutExtension(FileName);
            }
        }

        /// <summary>
        /// Gets the list of files selected on multiple file selection.
        /// </summary>
        public System.Collections.Generic.IList<string> FileNames
        {
            get
            {
                return new System.Collections.Generic.List<string>(fileDialog.FileNames);
            }
        }

        /// <summary>
        /// Gets or Sets the Initial Directory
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
        /// Get/set the filter selection string.
        /// </summary>
        public string Filter
        {
            get
            {
                return fileDialog.Filter;
            }

            set
            {
                // Stored after NormalizeFilter, so reading Filter can return text that differs
                // from what was assigned.
                fileDialog.Filter = EstFileDialogHelper.NormalizeFilter(value);
            }
        }

        /// <summary>
        /// Value automatically added when file does not have an extension.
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
        /// Index of the filter currently selected in the file dialog selection.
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
        /// Get/set the title for the dialog box.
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
        /// Gets/Sets the property for selecting multiple file names.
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
        /// Gets the index in the multiple selection of file names selected.
        /// </summary>
        public int MultipleFileIndex
        {
            get
            {
                // Turns the 1-based cursor into a 0-based index; both 0 and 1 report 0.
                return multipleFileIndex <= 0 ? 0 : multipleFileIndex - 1;
            }
        }

        /// <summary>
        /// Gets the selected directory.
        /// </summary>
        public string SelectedDirectory
        {
            get
            {
                return PathString.GetAbsoluteDirectory(FileName);
            }
        }

        /// <summary>
        /// Show the Open File Dialog used for selection of files.
        /// </summary>
        /// <returns>True if user selects a file and validation passes, otherwise False</returns>
        public bool Show()
        {
            DialogResult result = DialogResult.Cancel;
            multipleFileIndex = 0;

            // The places bar is set up only while the dialog loop runs and is disposed before the
            // result is examined.
            using (var pb = new PlacesBar(true))
            {
                pb.Setup();
                SetupInitialPaths();

                while (true)
                {
                    result = fileDialog.ShowDialog(parentWindow);
                    if (result == DialogResult.Cancel)
                    {
                        break;
                    }

                    var pco = PathCheckOptions.Empty;
                    pco.SetFlagValue(PathCheckFlags.PathIsAFile, true);
                    pco.SetFlagValue(PathCheckFlags.Notify, true);
                    pco.SetFlagValue(PathCheckFlags.TryAgain, true);
                    pco.SetFlagValue(PathCheckFlags.OpenFileDialog, true);
                    pco.ParentWindow = parentWindow;

                    // Filters are checked first; if they fail, path checks are skipped and control
                    // goes directly to the TryAgain decision.
                    bool validate = ValidateFilters(pco);

                    if (validate)
                    {
                        // Validate the path, give user a chance to specify their own.
                        if (fileDialog.Multiselect)
                        {
                            // With Multiselect, every selected path is checked together; with
                            // CheckPaths off, any result that passes the filter check is accepted.
                            if (!CheckPaths || EstimatingPathChecker.CheckPaths(fileDialog.FileNames, pco))
                            {
                                break;
                            }
                        }
                        else if (!CheckPaths || EstimatingPathChecker.CheckPath(fileDialog.FileName, pco))
                        {
                            break;
                        }
                    }

                    // Reached after a failed filter or path check; the checker clears TryAgain
                    // when the user refuses to retry.
                    if (!pco.GetFlagValue(PathCheckFlags.TryAgain))
                    {
                        result = DialogResult.Abort;
                        break;
                    }
                    else
                    {
                        // The retry keeps the chosen file name but moves it into the default data
                        // folder.
                        fileDialog.FileName = EstConfiguration.DefaultDataFolderItem(FileNameOnly);
                    }
                }
            }

            // Did we succeed?
            if (result == DialogResult.OK)
            {
                return true;
            }

            RestoreInitialPaths();
            return false;
        }

        /// <summary>
        /// Set the options for the dialog.
        /// </summary>
        /// <param name="options">OpenFileNameOptions for the dialog.</param>
        public void SetOptions(OpenFileNameOptions options)
        {
            SetOptions((int)options);
        }

        /// <summary>
        /// Set the options for the dialog.
        /// </summary>
        /// <param name="options">Values for the dialog.</param>
        public void SetOptions(int options)
        {
            // Options can only be turned on, never off: a bit that is clear leaves the current
            // dialog setting unchanged, so calls add up.
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.AllowMultipleFileSelections))
            {
                MultipleFileSelect = true;
            }
            // CreatePrompt is mapped to CheckPathExists, not to a create prompt.
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.CreatePrompt))
            {
                fileDialog.CheckPathExists = true;
            }
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.FileMustExist))
            {
                fileDialog.CheckFileExists = true;
            }
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.HideReadOnly))
            {
                fileDialog.ShowReadOnly = false;
            }
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.NoDereferenceLinks))
            {
                fileDialog.DereferenceLinks = false;
            }
            // PathMustExist is mapped to ValidateNames.
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.PathMustExist))
            {
                fileDialog.ValidateNames = true;
            }
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.ReadOnly))
            {
                fileDialog.ReadOnlyChecked = true;
            }
            if (EstFileDialogHelper.IsOptionSet(options, OpenFileNameOptions.ShowHelp))
            {
                fileDialog.ShowHelp = true;
            }
        }

        /// <summary>
        /// Set the parent form of the dialog. This is used to make the form modal.
        /// </summary>
        /// <param name="parent">Form to make this one modal from.</param>
        public void SetParent(IWin32Window parent)
        {
            if (parent != null)
            {
                parentWindow.Handle = parent.Handle;
            }
        }

        /// <summary>
        /// Set the parent form of the dialog. This is used to make the form modal.
        /// </summary>
        /// <param name="parent">Handle of the form to make this one modal from.</param>
        public void SetParent(IntPtr parent)
        {
            Win32Window w = parentWindow;
            if (w != null)
            {
                w.Handle = parent;
            }
        }

        /// <summary>
        /// Set the filter based on Enum as <see cref="DefaultFileFilters"/>
        /// </summary>
        /// <param name="filterValue">Value of the filter</param>
        public void SetFilter(DefaultFileFilters filterValue)
        {
            // This overload builds the filter with MakeDefaultFileFilter, while
            // EstFolderBrowserDialog uses GetFileFilter for the same enum, so the two dialogs can
            // produce different text.
            Filter = EstFileDialogHelper.MakeDefaultFileFilter((int)filterValue);
        }

        /// <summary>
        /// Set filter based on Enum of <see cref="EstFileFilters"/>
        /// </summary>
        /// <param name="filterValue">Value of the filter</param>
        public void SetFilter(EstFileFilters filterValue)
        {
            Filter = EstFileDialogHelper.GetFileFilter(filterValue);
        }

        /// <summary>
        /// Returns whether the file extension is selected from the file type combo box.
        /// </summary>
        /// <param name="fileExtension">Extension to test.</param>
        /// <returns>Whether the extension is selected in the combo box.</returns>
        /// <remarks><see cref="DefaultFileFilters"/></remarks>
        public bool IsExtensionSelected(string fileExtension)
        {
            if (string.IsNullOrEmpty(fileExtension))
            {
                return false;
            }

            // Adds a leading dot so "txt" and ".txt" give the same result. The comparison is
            // against the current file's extension, not the selected filter entry.
            if (!fileExtension.StartsWith(".", StringComparison.OrdinalIgnoreCase))
            {
                fileExtension = "." + fileExtension;
            }

            return string.Compare(fileExtension, FileNameExtension, StringComparison.CurrentCultureIgnoreCase) == 0;
        }

        /// <summary>
        /// Gets the next file in the selected list
        /// </summary>
        /// <returns>Next file</returns>
        public string GetNextFile()
        {
            // Advances first, then reads FileName, so the first call returns file 1. Returns null
            // when no files are left, and also when nothing is selected.
            if (multipleFileIndex < fileDialog.FileNames.Length)
            {
                multipleFileIndex += 1;
                return FileName;
            }

            return null;
        }

        /// <summary>
        /// Gets the index of the first file in a multiple file selection.
        /// </summary>
        /// <returns>Index</returns>
        public int GotoStartPosition()
        {
            // Resets to the "before first" state; the next GetNextFile returns the first file.
            multipleFileIndex = 0;
            return multipleFileIndex;
        }

        #region IDisposable Members

        /// <summary>
        /// Release all resources used by this instance.
        /// </summary>
        public void Dispose()
        {
            if (fileDialog != null)
            {
                fileDialog.Dispose();
                fileDialog = null;
            }
        }

        #endregion IDisposable Members

        void OpenFileDlgHelpRequest(object sender, EventArgs e)
        {
            HelpRequested?.Invoke(this, e);
        }

        bool ValidateFilters(PathCheckOptions options)
        {
            return CheckFilters ? EstFileDialogHelper.PerformFilterCheck(this, options) : true;
        }

        void SetupInitialPaths()
        {
            SaveInitialPaths();

            // Use FileName in case of no initial directory set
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
                var pco = PathCheckOptions.Empty;
                pco.SetFlagValue(PathCheckFlags.PathIsADirectory, true);

                // Checked without Notify or TryAgain, so an invalid start folder is replaced with
                // no prompt.
                if (!EstimatingPathChecker.CheckFolder(fileDialog.InitialDirectory, pco))
                {
                    fileDialog.InitialDirectory = EstConfiguration.DefaultDataFolder;
                }
            }
        }

        void SaveInitialPaths()
        {
            savedInitialDirectory = fileDialog.InitialDirectory;
            savedFileName = fileDialog.FileName;
        }

        void RestoreInitialPaths()
        {
            // Restores the file name as well as the folder, so a failed Show also discards
            // whatever the user selected.
            fileDialog.InitialDirectory = savedInitialDirectory;
            fileDialog.FileName = savedFileName;
        }
    }
}
