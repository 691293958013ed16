using System;
using System.Windows.Forms;
using global::DorriVia.Configuration;
using Sage.Configuration;
using global::DorriVia.IO;
using Sage.UserInteraction.InteropServices;

namespace DorriVia.WinForms
{
    /// <summary>
    /// Custom folder browser dialog
    /// </summary>
    public sealed class EstFolderBrowserDialog
    {
        /// <summary>
        /// Holds the normalized folder set through InitialDirectory; Show writes to it again while
        /// retrying, and RestoreInitialPaths resets it directly.
        /// </summary>
        string initialFolder;
        /// <summary>
        /// The InitialDirectory value captured on entry to Show, put back whenever Show returns
        /// false, so a cancelled or aborted browse leaves the caller's setting as it was.
        /// </summary>
        string savedInitialDirectory;

        /// <summary>
        /// Constructs the browser dialog
        /// </summary>
        public EstFolderBrowserDialog()
            : this(false)
        {
        }

        /// <summary>
        /// Starts as a Win32Window so the handle-based setters can work; after
        /// SetParent(IWin32Window) replaces it with another type, those setters quietly do nothing.
        /// </summary>
        IWin32Window parentWindow = new Win32Window();

        /// <summary>
        /// Enable/Disable checking of folder path
        /// </summary>
        public bool CheckPaths { get; set; } = true;

        /// <summary>
        /// Use specified file extension and display the OpenFileDialog.
        /// </summary>
        public string Filter { get; set; } = string.Empty;

        /// <summary>
        /// Value automatically added when file does not have an extension.
        /// </summary>
        public string DefaultExtension { get; set; } = string.Empty;

        /// <summary>
        /// Get/Set new folder button
        /// </summary>
        public bool ShowNewFolderButton { get; set; } = true;

        /// <summary>
        /// Constructs the browser dialog with or without the help button
        /// </summary>
        /// <param name="showHelp">Start with help button</param>
        public EstFolderBrowserDialog(bool showHelp)
        {
            ShowHelpButton = showHelp;
        }

        /// <summary>
        /// Handler for help requested
        /// </summary>
        public event EventHandler HelpRequested;

        /// <summary>
        /// Gets/Sets the ability to show the help button
        /// </summary>
        public bool ShowHelpButton { get; set; }

        /// <summary>
        /// Updates the handle of the parent window.
        /// </summary>
        public IntPtr Parent
        {
            get
            {
                return parentWindow.Handle;
            }

            set
            {
                // The setter only has an effect while the parent is a Win32Window; once another
                // IWin32Window is assigned, the handle is read from that window and cannot be
                // changed here.
                if (parentWindow is Win32Window win32Parent)
                {
                    win32Parent.Handle = value;
                }
            }
        }

        /// <summary>
        /// Gets or Sets the Initial Directory
        /// </summary>
        public string InitialDirectory
        {
            get
            {
                return initialFolder;
            }

            set
            {
                // Every assignment is passed through GetAbsoluteDirectory, so the value read back
                // can differ from the value written.
                initialFolder = PathString.GetAbsoluteDirectory(value);
            }
        }

        /// <summary>
        /// Get path of selected file
        /// </summary>
        public string SelectedDirectory { get; private set; } = null;

        /// <summary>
        /// Get/set the title for the dialog box
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Raw OpenFileNameOptions bits; they are read only in the file-dialog branch of
        /// ShowDialog, so they have no effect when Filter is empty.
        /// </summary>
        int Options { get; set; }

        /// <summary>
        /// Display the folder selection dialog.
        /// </summary>
        /// <returns>True if user OK's, otherwise False</returns>
        public bool Show()
        {
            SetupInitialPaths();

            var result = DialogResult.None;

            // Keeps showing the dialog until the user cancels, a path passes the check, or the
            // checker turns off TryAgain; each retry begins again at the default data folder.
            while (true)
            {
                result = ShowDialog();
                if (result != DialogResult.OK)
                {
                    break;
                }

                string pathCheck = SelectedDirectory;

                // With checking disabled, any OK result is accepted without validation.
                if (!CheckPaths)
                {
                    break;
                }

                // Validate the path, give user a chance to specify their own.
                PathCheckOptions pco = PathCheckOptions.Empty;
                pco.SetFlagValue(PathCheckFlags.PathIsADirectory, true);
                pco.SetFlagValue(PathCheckFlags.Notify, true);
                pco.SetFlagValue(PathCheckFlags.TryAgain, true);
                pco.SetFlagValue(PathCheckFlags.BrowseFolderDialog, true);
                pco.ParentWindow = parentWindow;

                // The checker can change pco; the TryAgain flag read below shows whether the user
                // chose to retry after being notified.
                if (EstimatingPathChecker.CheckFolder(pathCheck, pco))
                {
                    break;
                }

                if (!pco.GetFlagValue(PathCheckFlags.TryAgain))
                {
                    // Abort tells a declined retry apart from a plain cancel, but Show returns
                    // false in both cases.
                    result = DialogResult.Abort;
                    break;
                }
                else
                {
                    // The retry opens at the default data folder, not at the rejected path; the
                    // original value is put back only if the whole call fails.
                    InitialDirectory = EstConfiguration.DefaultDataFolder;
                }
            }

            // Did we succeed?
            if (result == DialogResult.OK)
            {
                return true;
            }

            // Only failed calls undo the setup changes; on success the fallback folder chosen
            // during setup or retry stays in InitialDirectory.
            RestoreInitialPaths();
            return false;
        }

        /// <summary>
        /// Set the options for the dialog.
        /// </summary>
        /// <param name="options">Values for the dialog.</param>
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
            Options = options;
        }

        /// <summary>
        /// Set the parent form of the dialog. This is used to make the form modal.
        /// </summary>
        /// <param name="parent">Form to make this one modal from.</param>
        public void SetParent(Form parent)
        {
            if (parent != null)
            {
                if (parentWindow is Win32Window win32Parent)
                {
                    win32Parent.SetWindowHandle(parent);
                }
            }
        }

        /// <summary>
        /// Set the parent form of the dialog. This is used to make the form modal.
        /// </summary>
        /// <param name="parent">Form to make this one modal from.</param>
        public void SetParent(IWin32Window parent)
        {
            parentWindow = parent;
        }

        /// <summary>
        /// Set the parent form of the dialog. This is used to make the form modal.
        /// </summary>
        /// <param name="parent">Handle of the form to make this one modal from.</param>
        public void SetParent(IntPtr parent)
        {
            if (parentWindow is Win32Window win32Parent)
            {
                win32Parent.Handle = parent;
            }
        }

        /// <summary>
        /// Set filter based on Enum of <see cref="DefaultFileFilters"/>
        /// </summary>
        /// <param name="filterValue">Value of the filter</param>
        public void SetFilter(DefaultFileFilters filterValue)
        {
            Filter = EstFileDialogHelper.GetFileFilter(filterValue);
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
        /// Display the custom folder browser
        /// </summary>
        /// <returns>DialogResult</returns>
        DialogResult ShowDialog()
        {
            // Cleared before every display so a cancelled pass never leaves the previous selection
            // behind.
            SelectedDirectory = string.Empty;
            DialogResult result;

            // Select file dialog?
            if (string.IsNullOrEmpty(Filter))
            {
                using (var dlg = new FolderBrowserDialog())
                {
                    dlg.Description = Title;
                    dlg.ShowNewFolderButton = ShowNewFolderButton;
                    dlg.SelectedPath = InitialDirectory;
                    dlg.HelpRequest += BrowseDialog_HelpRequest;

                    result = dlg.ShowDialog(parentWindow);
                    if (result == DialogResult.OK)
                    {
                        SelectedDirectory = dlg.SelectedPath;
                    }
                }
            }
            else
            {
                using (var dlg = new OpenFileDialog())
                {
                    dlg.Title = Title;
                    dlg.Filter = Filter;
                    dlg.InitialDirectory = InitialDirectory;
                    dlg.DefaultExt = DefaultExtension;
                    dlg.HelpRequest += BrowseDialog_HelpRequest;

                    if (EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.AllowMultipleFileSelections))
                    {
                        dlg.Multiselect = true;
                    }
                    // CreatePrompt is mapped to CheckPathExists, not to a create prompt.
                    if (EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.CreatePrompt))
                    {
                        dlg.CheckPathExists = true;
                    }
                    if (EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.FileMustExist))
                    {
                        dlg.CheckFileExists = true;
                    }
                    if (EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.HideReadOnly))
                    {
                        dlg.ShowReadOnly = false;
                    }
                    if (EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.NoDereferenceLinks))
                    {
                        dlg.DereferenceLinks = false;
                    }
                    // PathMustExist is mapped to ValidateNames, not to CheckPathExists.
                    if (EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.PathMustExist))
                    {
                        dlg.ValidateNames = true;
                    }
                    if (EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.ReadOnly))
                    {
                        dlg.ReadOnlyChecked = true;
                    }
                    if (EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.ShowHelp))
                    {
                        dlg.ShowHelp = true;
                    }

                    result = dlg.ShowDialog(parentWindow);
                    if (result == DialogResult.OK)
                    {
                        // Only the directory of the chosen file is kept; with Multiselect, just
                        // FileName (the first selection) is used.
                        SelectedDirectory = PathString.GetAbsoluteDirectory(dlg.FileName);
                    }
                }
            }

            return result;
        }

        void BrowseDialog_HelpRequest(object sender, EventArgs e)
        {
            HelpRequested?.Invoke(this, e);
        }

        /// <summary>
        /// Must run before the first display: it records the caller's value for
        /// RestoreInitialPaths, then changes InitialDirectory.
        /// </summary>
        void SetupInitialPaths()
        {
            SaveInitialPath();

            // Fall back to the shared folder when no initial directory is set
            if (string.IsNullOrEmpty(InitialDirectory))
            {
                InitialDirectory = EstConfiguration.GetFolderPath(EstSpecialFolder.AllUsers);
            }

            if (CheckPaths)
            {
                var pco = PathCheckOptions.Empty;
                pco.SetFlagValue(PathCheckFlags.PathIsADirectory, true);
                pco.ParentWindow = parentWindow;

                // This check leaves out Notify and TryAgain, so a bad starting folder is replaced
                // without asking the user.
                if (!EstimatingPathChecker.CheckFolder(InitialDirectory, pco))
                {
                    InitialDirectory = EstConfiguration.GetFolderPath(EstSpecialFolder.AllUsers);
                }
            }
        }

        void SaveInitialPath()
        {
            savedInitialDirectory = InitialDirectory;
        }

        void RestoreInitialPaths()
        {
            initialFolder = savedInitialDirectory;
        }
    }
}
