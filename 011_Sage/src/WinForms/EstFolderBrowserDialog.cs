using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Sage.IO;

namespace Sage.WinForms
{
    /// <summary>Prompts the user to select a folder. This class cannot be inherited.</summary>
    /// <threadsafety static="true" instance="false" />
    [DefaultProperty("Description")]
    public sealed class EstFolderBrowserDialog
    {
        #region Private Fields

        /// <summary>
        /// Holds the initial folder as an absolute path; RestoreInitialPaths writes it directly,
        /// bypassing the setter's conversion.
        /// </summary>
        private string initialFolder;
        /// <summary>
        /// Snapshot of the initial folder taken before a Show call, so a cancelled or aborted
        /// dialog leaves the caller's value unchanged.
        /// </summary>
        private string savedInitialDirectory;
        #endregion

        #region Constructors and Destructor
        /// <summary>Initializes a new instance of the <see cref="EstFolderBrowserDialog"/> class.</summary>
        public EstFolderBrowserDialog()
            : this(false)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="EstFolderBrowserDialog"/> class.</summary>
        /// <param name="showHelp">True to show a help button on the dialog; false to not show help button.</param>
        public EstFolderBrowserDialog(bool showHelp)
        {
            ShowHelpButton = showHelp;
        }
        #endregion

        #region Public Events
        /// <summary>Fired to request help on a dialog.</summary>
        [SRCategory("CatBehavior")]
        [SRDescription("FileDialogHelpRequestDescr"),]
        public event EventHandler HelpRequested;
        #endregion

        #region Public Properties
        /// <summary>Gets or sets a value indicating whether or not the paths will be checked to make sure they are valid paths.</summary>
        /// <value><b>True</b> to check the selected paths (default), otherwise <b>False</b>.</value>
        /// <remarks>Valid paths can have the following characteristics:
        /// <list type="bullet">
        /// <item>Drive letter + "\" (i.e. "D:\")</item>
        /// <item>Directory (current drive is assumed)</item>
        /// <item>Fully qualified pathname (i.e. "\Path\To\Subdir")</item>
        /// <item>URL</item>
        /// <item>UNC (i.e "\\Computer\Shared")</item>
        /// <item>Complete path (i.e. "C:\Path\To\File")</item>
        /// <item>Optionally containing environment strings (i.e. "%USERPROFILE%\Document\Subdir")</item>
        /// </list></remarks>
		[Category("Behavior")]
		[DefaultValue(true)]
		[Description("Whether or not the paths will be checked to make sure they are valid paths.")]
        public bool CheckPaths
        {
            get; set;
        } = true;

        /// <summary>Gets or sets the current file name filter string, which determines the choices that appear in the "Files of type" box in the dialog box.</summary>
        /// <value>A string containing the filter.</value>
        [Category("Behavior")]
        [DefaultValue("")]
        [Description("The file name filter string used when browsing.")]
        public string Filter
        {
            get; set;
        } = string.Empty;

        /// <summary>Gets or sets the default file name extension.</summary>
        /// <value>A string value containing the default file extension.</value>
        [Category("Behavior")]
        [DefaultValue("")]
        [Description("The default file name extension to be used.")]
        public string DefaultExtension
        {
            get; set;
        } = string.Empty;

        /// <summary>Gets or sets a value indicating whether the <b>New Folder</b> button appears in the folder browser dialog box.</summary>
        /// <value><b>True</b> if the button appears, otherwise <b>False</b>. The default is <b>True</b>.</value>
        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Whether or not the New Folder button is shown in the browse dialog.")]
        public bool ShowNewFolderButton
        {
            get; set;
        } = true;

        /// <summary>Gets or sets a value indicating whether to display the help button in the dialog box.</summary>
        /// <value><b>True</b> to display help button; otherwise <b>False</b>.</value>
        [SRCategory("CatBehavior")]
        [SRDescription("FileDialogShowHelpDescr")]
        [ParenthesizePropertyName(true)]
        public bool ShowHelpButton
        {
            get; set;
        }

        /// <summary>Gets or sets the initial folder to be displayed by the dialog.</summary>
        /// <value>The absolute path of the initial folder.</value>
        [Category("Behavior")]
        [Description("The directory to be shown when the file dialog is displayed.")]
        public string InitialDirectory
        {
            get
            {
                return initialFolder;
            }

            set
            {
                // Every assigned folder is converted to an absolute directory through PathString
                // before it is stored.
                initialFolder = PathString.GetAbsoluteDirectory(value);
            }
        }

        /// <summary>Gets or sets the directory chosen by the user in the dialog box.</summary>
        /// <value>A string containing the path to the directory chosen by the user.</value>
        public string SelectedDirectory { get; private set; }

        /// <summary>Gets or sets the title shown in the file dialog.</summary>
        /// <value>A string value containing the title.</value>
        [Category("Behavior")]
        [DefaultValue("")]
        [Description("The title used in the browse dialog.")]
        public string Title
        {
            get; set;
        }

        /// <value>Gets or sets the window or form handle.</value>
        public IntPtr Parent
        {
            get
            {
                // parentWindow can be replaced by SetParent(IWin32Window); passing null there
                // makes this getter throw.
                return parentWindow.Handle;
            }

            set
            {
                // A handle can be set only while the parent is the built-in Win32Window wrapper;
                // with any other IWin32Window the value is ignored.
                var win32Window = parentWindow as Sage.UserInteraction.InteropServices.Win32Window;
                if(win32Window != null)
                {
                    win32Window.Handle = value;
                }
            }
        }
        #endregion

        /// <summary>Runs the common dialog box with a default owner.</summary>
        /// <returns><b>True</b> if the user clicks OK in the dialog box; otherwise <b>False</b>.</returns>
        [ExcludeFromCodeCoverage] // UT_WINFORM_EXCLUDE
        public bool Show()
        {
            // The caller's initial folder is saved and checked before the loop, so retries begin
            // from a folder known to be usable.
            SetupInitialPaths();

            DialogResult retVal;

            // The dialog is shown again until the user cancels, path checking is off, the chosen
            // folder passes the check, or the checker clears TryAgain.
            for(;;)
            {
                retVal = ShowDialog();
                if(retVal != DialogResult.OK)
                {
                    break;
                }

                var selectedPath = SelectedDirectory;

                // With CheckPaths off, whatever folder the dialog returned is accepted unchecked.
                if(!CheckPaths)
                {
                    break;
                }

                // Check to make sure the paths are valid.
                var options = Sage.IO.PathCheckOptions.Empty;
                options.SetFlagValue(DorriVia.IO.PathCheckFlags.PathIsADirectory, true);
                options.SetFlagValue(DorriVia.IO.PathCheckFlags.Notify, true);
                // TryAgain is set on the way in; the checker can clear it to signal that the user
                // declined to choose again.
                options.SetFlagValue(DorriVia.IO.PathCheckFlags.TryAgain, true);
                options.SetFlagValue(DorriVia.IO.PathCheckFlags.BrowseFolderDialog, true);
                options.ParentWindow = parentWindow;

                // The options are rebuilt on each pass because the checker can change the flags it
                // is given.
                if(Sage.IO.EstimatingPathChecker.CheckFolder(selectedPath, options))
                {
                    break;
                }

                if(!options.GetFlagValue(DorriVia.IO.PathCheckFlags.TryAgain))
                {
                    // Abort tells a declined retry apart from a plain cancel, though Show returns
                    // false for both.
                    retVal = DialogResult.Abort;
                    break;
                }

                // Reset the path to a valid value.
                InitialDirectory = Sage.Configuration.EstConfiguration.DefaultDataFolder;
            }

            // Any result other than OK restores the initial folder saved before the dialog opened,
            // undoing the default-folder reset.
            if(retVal != DialogResult.OK)
            {
                RestoreInitialPaths();
                return false;
            }

            return true;
        }

        public void SetOptions(OpenFileNameOptions options)
        {
            SetOptions((int)options);
        }

        /// <summary>
        /// The raw value is stored as-is and read later as OpenFileNameOptions bits when the
        /// file-based dialog is built.
        /// </summary>
        public void SetOptions(int options)
        {
            Options = options;
        }

        /// <summary>Sets the parent window.</summary>
        /// <param name="parent">The parent form.</param>
        public void SetParent(Form parent)
        {
            // A null form is ignored, as is a parent that is not the Win32Window wrapper.
            if(parent != null)
            {
                var win32Window = parentWindow as Sage.UserInteraction.InteropServices.Win32Window;
                if(win32Window != null)
                {
                    win32Window.SetWindowHandle(parent);
                }
            }
        }

        /// <summary>Sets the parent window.</summary>
        /// <param name="parent">The parent window object.</param>
        public void SetParent(IWin32Window parent)
        {
            // Replacing the parent object stops the handle-based setters from working, because
            // they act only on the Win32Window wrapper.
            parentWindow = parent;
        }

        /// <summary>Sets the parent window.</summary>
        /// <param name="parent">The handle of the parent window.</param>
        public void SetParent(IntPtr parent)
        {
            var win32Window = parentWindow as Sage.UserInteraction.InteropServices.Win32Window;
            if(win32Window != null)
            {
                win32Window.Handle = parent;
            }
        }

        /// <summary>Sets the filter used for the dialog.</summary>
        /// <param name="filterValue">The enum that will be used to determine the filter to use.</param>
        public void SetFilter(DefaultFileFilters filterValue)
        {
            // A value without a filter gives null, which then selects the plain folder browser.
            Filter = EstFileDialogHelper.GetFileFilter(filterValue);
        }

        /// <summary>Sets the filter used for the dialog.</summary>
        /// <param name="filterValue">The enum that will be used to determine the filter to use.</param>
        public void SetFilter(EstFileFilters filterValue)
        {
            Filter = EstFileDialogHelper.GetFileFilter(filterValue);
        }

        private IWin32Window parentWindow = new Sage.UserInteraction.InteropServices.Win32Window();

        [ExcludeFromCodeCoverage] // UT_WINFORM_EXCLUDE
        private DialogResult ShowDialog()
        {
            // Cleared first so a cancelled dialog never leaves a folder from an earlier pass
            // behind.
            SelectedDirectory = string.Empty;
            DialogResult retVal;

            if(string.IsNullOrEmpty(Filter))
            {
                // No filter, so use the Windows browse folder control.
                using(var dlg = new FolderBrowserDialog())
                {
                    dlg.Description = Title;
                    dlg.ShowNewFolderButton = ShowNewFolderButton;
                    dlg.SelectedPath = InitialDirectory;
                    dlg.HelpRequest += BrowseDialog_HelpRequest;

                    retVal = dlg.ShowDialog(parentWindow);
                    if(retVal == DialogResult.OK)
                    {
                        SelectedDirectory = dlg.SelectedPath;
                    }
                }
            }
            else
            {
                // Setup a fake open file control so we can take advantage of the file filter.
                using(var dlg = new OpenFileDialog())
                {
                    dlg.Title = Title;
                    dlg.Filter = Filter;
                    dlg.InitialDirectory = InitialDirectory;
                    dlg.DefaultExt = DefaultExtension;
                    dlg.HelpRequest += BrowseDialog_HelpRequest;

                    // Each option only switches a dialog setting on or off from its default;
                    // options that are not set leave the default in place.
                    if(EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.AllowMultipleFileSelections))
                    {
                        dlg.Multiselect = true;
                    }

                    // CreatePrompt is mapped to CheckPathExists here rather than to a create
                    // prompt.
                    if(EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.CreatePrompt))
                    {
                        dlg.CheckPathExists = true;
                    }

                    if(EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.FileMustExist))
                    {
                        dlg.CheckFileExists = true;
                    }

                    if(EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.HideReadOnly))
                    {
                        dlg.ShowReadOnly = false;
                    }

                    if(EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.NoDereferenceLinks))
                    {
                        dlg.DereferenceLinks = false;
                    }

                    // PathMustExist is mapped to ValidateNames here rather than to
                    // CheckPathExists.
                    if(EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.PathMustExist))
                    {
                        dlg.ValidateNames = true;
                    }

                    if(EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.ReadOnly))
                    {
                        dlg.ReadOnlyChecked = true;
                    }

                    if(EstFileDialogHelper.IsOptionSet(Options, OpenFileNameOptions.ShowHelp))
                    {
                        dlg.ShowHelp = true;
                    }

                    retVal = dlg.ShowDialog(parentWindow);
                    if(retVal == DialogResult.OK)
                    {
                        // Only the folder of the chosen file is kept; with multiple selection only
                        // the first file name, dlg.FileName, decides it.
                        SelectedDirectory = PathString.GetAbsoluteDirectory(dlg.FileName);
                    }
                }
            }

            return retVal;
        }

        private int Options { get; set; }

        [ExcludeFromCodeCoverage] // UT_WINFORM_EXCLUDE
        private void BrowseDialog_HelpRequest(object sender, EventArgs e)
        {
            // Help requests from either dialog are forwarded as coming from this object; nothing
            // happens when no handler is attached.
            HelpRequested?.Invoke(this, e);
        }

        private void SetupInitialPaths()
        {
            // Must run before any defaulting below, so a later restore brings back the caller's
            // own value, even when that was empty.
            SaveInitialPath();

            // An empty initial folder falls back to the all-users folder.
            if(string.IsNullOrEmpty(InitialDirectory))
            {
                InitialDirectory = Sage.Configuration.EstConfiguration.GetFolderPath(DorriVia.Configuration.EstSpecialFolder.AllUsers);
            }

            // This check has no Notify flag, so an unusable initial folder is replaced without
            // showing anything to the user.
            if(CheckPaths)
            {
                // Make sure the paths are valid.
                var options = Sage.IO.PathCheckOptions.Empty;
                options.SetFlagValue(DorriVia.IO.PathCheckFlags.PathIsADirectory, true);
                options.ParentWindow = parentWindow;

                // The fallback folder is not checked again; it is used even if it fails as well.
                if(!Sage.IO.EstimatingPathChecker.CheckFolder(InitialDirectory, options))
                {
                    // Reset the path to a valid value.
                    InitialDirectory = Sage.Configuration.EstConfiguration.GetFolderPath(DorriVia.Configuration.EstSpecialFolder.AllUsers);
                }
            }
        }

        private void SaveInitialPath()
        {
            savedInitialDirectory = InitialDirectory;
        }

        private void RestoreInitialPaths()
        {
            // Assigns the field directly so the saved value, null included, comes back unchanged
            // without going through the absolute-path conversion.
            initialFolder = savedInitialDirectory;
        }
    }
}
