using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Sage.IO;
using Sage.UserInteraction.TaskDialog;
using Sage.WinForms;
using Sage.Configuration;  
using System.IO;
using DorriVia.IO;

namespace Sage.Messaging
{
    /// <summary>
    /// Provides methods and properties to assist with creating task dialogs that support
    /// various aspects of file system operations.
    /// </summary>
    /// <remarks>
    ///     <para>All methods and properties are static.</para>
    ///     <para>You can use these TaskDialogs independently
    ///     or in conjunction with <see cref="PathCheckOptions"/>.</para>
    /// </remarks>
    /// <seealso cref="TaskDialogHelper"/>
    /// <seealso cref="PathCheckOptions"/>
    public static class FileSystemTaskDialog
    {
        #region Public Methods

        /// <summary>
        /// Shows a task dialog indicating that an invalid character in the 
        /// specified file has been detected.
        /// </summary>
        /// <param name="invalidFileName">Name of the invalid file.</param>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> class that 
        ///     provides information about the file.
        /// </param>
        public static void ShowInvalidCharsInFile(string invalidFileName,
            PathCheckOptions options)
        {
            // The options are required because they provide the owner window and flags. The file
            // name is not checked and may be formatted as null.
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            // The full set of characters that are not allowed in a file name is listed in the
            // content, so the user can see what to remove.
            string invalidChars = PathString.InvalidFileNameString;

            // Invariant-culture formatting only substitutes the name; the resource itself supplies
            // the localized wording.
            string mainInstruction = String.Format(
                CultureInfo.InvariantCulture,
                FileSystemStrings.InvalidCharsInFilenameTaskDlg_MainInstruction,
                invalidFileName);

            string content = String.Format(
                CultureInfo.InvariantCulture,
                FileSystemStrings.InvalidCharsInFilenameTaskDlg_Content,
                invalidChars);

            TaskDialogSetup setup = BuildTaskDialogSetup(options);
            setup.MainInstructionText = mainInstruction;
            setup.ContentText = content;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.WindowTitleText = FileSystemStrings.InvalidCharsInFilenameTaskDlg;
            // The parent window from the options is set here in addition to the owner given to
            // BuildTaskDialogSetup.
            setup.ParentWindow = options.ParentWindow;
            // The help link points to the path requirements topic, which is shared by the
            // invalid-character and too-long dialogs.
            HyperlinkBuilders.BuildFileAccessHyperlink(setup, "Content/UAC_Common_Topics/File_Path_Requirements.htm");

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Shows a task dialog advising the end-user that the file path contains invalid 
        /// characters, as well as listing the offending characters.
        /// </summary>
        /// <param name="invalidPath">The invalid path.</param>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> class that 
        ///     provides information about the file.
        /// </param>
        public static void ShowInvalidCharsInPath(string invalidPath, PathCheckOptions options)
        {
            // The options are required for the owner window and flags; the path itself is not
            // checked.
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            // Path-invalid characters are listed here, in contrast with the file-name set used by
            // ShowInvalidCharsInFile.
            string invalidChars = PathString.InvalidPathString;

            string mainInstruction = String.Format(
                CultureInfo.InvariantCulture,
                FileSystemStrings.InvalidCharsInPathTaskDlg_MainInstruction,
                invalidPath);

            string content = String.Format(
                CultureInfo.InvariantCulture,
                FileSystemStrings.InvalidCharsInPathTaskDlg_Content,
                invalidChars);

            TaskDialogSetup setup = BuildTaskDialogSetup(options);
            setup.MainInstructionText = mainInstruction;
            setup.ContentText = content;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.WindowTitleText = FileSystemStrings.InvalidCharsInPathTaskDlg;
            // The parent window from the options is set here in addition to the owner given to
            // BuildTaskDialogSetup.
            setup.ParentWindow = options.ParentWindow;
            HyperlinkBuilders.BuildFileAccessHyperlink(setup, "Content/UAC_Common_Topics/File_Path_Requirements.htm");

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Shows a task dialog informing the end-user that an invalid file name has been
        /// detected.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> class that 
        ///     provides information about the file.
        /// </param>
        /// <remarks>
        ///     An invalid filepath and filenames include invalid, non-printable Unicode
        ///     characters, double-byte character set (DBCS) characters in some languages, and HTML escape
        ///     sequences.
        ///     <para>This task dialog only has a Close button since the path can no longer be
        ///     manipulated, and no corrections can be made.</para>
        /// </remarks>
        public static void ShowInvalidFileName(string fileName, PathCheckOptions options)
        {
            // The options are required; the file name may be null and is formatted as it stands.
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            var setup = BuildTaskDialogSetup(options);
            setup.MainInstructionText = String.Format(
                CultureInfo.InvariantCulture,
                FileSystemStrings.InvalidFilenameTaskDlg_MainInstruction,
                fileName);
            setup.ContentText = FileSystemStrings.InvalidFilenameTaskDlg_Content;
            // Only Close is offered, because the name cannot be corrected from this dialog.
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.WindowTitleText = FileSystemStrings.InvalidFilenameTaskDlg;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Shows a task dialog informing the end-user that an invalid file extension has been 
        /// detected.
        /// </summary>
        /// <param name="invalidFileNameExt">The invalid name of the file extension.</param>
        /// <param name="requiredFilter">The required filter of this file.</param>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> class that 
        ///     provides information about the file.
        /// </param>
        /// <remarks>
        ///     An invalid file extension does not match the required filter.
        ///     <para>If an invalid file extension is used, this task dialog shows the Retry button
        ///     and allows the end-user to retry opening the file. If the Cancel button is used, 
        ///     the PathCheckFlags.TryAgain flag of the <see cref="PathCheckOptions"/> 
        ///     class is set to false.</para>
        ///     <para>The expanded content of this task dialog contains the valid file extensions
        ///     for the required filter.</para>
        /// </remarks>
        public static void ShowInvalidFileExtension(string invalidFileNameExt, string requiredFilter,
                                                    PathCheckOptions options)
        {
            // The options are required, since the result is written back into their TryAgain flag.
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            var setup = BuildTaskDialogSetup(options);
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = String.Format(
                CultureInfo.InvariantCulture,
                FileSystemStrings.InvalidFileExtensionTaskDlg_MainInstruction,
                invalidFileNameExt);
            setup.ContentText = FileSystemStrings.InvalidFileExtensionTaskDlg_Content;

            var sb = new StringBuilder();
            // The open-dialog flag is tested first, so when both dialog flags are set the
            // open-dialog text wins. The generic text is used only when neither flag is set.
            if (options.GetFlagValue(PathCheckFlags.OpenFileDialog))
            {
                sb.Append(FileSystemStrings.InvalidFileExtensionTaskDlgOpenFile_ExpandedInformation);
            }
            else if (options.GetFlagValue(PathCheckFlags.SaveFileDialog))
            {
                sb.Append(FileSystemStrings.InvalidFileExtensionTaskDlgSaveFile_ExpandedInformation);
            }
            else
            {
                sb.Append(FileSystemStrings.InvalidFileExtensionTaskDlg_ExpandedInformation);
            }

            // The "valid extensions include" heading is appended only when the filter yields at
            // least one extension. With an empty list the expanded text is just the lead-in
            // sentence.
            List<string> validFileExtensions = EstFileDialogHelper.CreateValidExtensionList(requiredFilter);
            if (validFileExtensions.Count > 0)
            {
                sb.Append(FileSystemStrings.ValidFileExtensionsInclude);
                sb.Append(EstFileDialogHelper.CreateValidExtensionString(validFileExtensions));
            }

            // The expander captions are needed because the valid-extension list is placed in the
            // collapsed expanded area.
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.ExpandedInformationText = sb.ToString();
            // Retry and Cancel are offered so the caller can ask for another name without starting
            // over.
            setup.CommonButtons = TaskDialogCommonButtons.Cancel
                                  | TaskDialogCommonButtons.Retry;
            setup.WindowTitleText = FileSystemStrings.InvalidFileExtensionTaskDlg;

            // The dialog result is compared with the Retry result code.
            var result = TaskDialogIndirect.Show(setup);
            // TryAgain is overwritten on every call. It is true only for Retry; Cancel or closing
            // the dialog sets it to false, so callers can loop on this flag.
            options.SetFlagValue(PathCheckFlags.TryAgain, result == TaskDialogResult.IDRETRY);
        }

        /// <summary>
        /// Shows a task dialog informing the end-user the creation of a directory failed.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> class that 
        ///     provides information about the file.
        /// </param>
        public static void ShowCreateDirectoryFailed(string directory, PathCheckOptions options)
        {
            // The options are required for the owner window.
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            TaskDialogSetup setup = BuildTaskDialogSetup(options);
            setup.MainInstructionText = String.Format(
                CultureInfo.InvariantCulture,
                FileSystemStrings.CreateDirectoryFailedTaskDlg_MainInstruction,
                directory);
            setup.ContentText = FileSystemStrings.CreateDirectoryFailedTaskDlg_Content;
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            // The security-error icon marks that folder creation was refused, not just that the
            // folder is missing.
            setup.MainIcon = TaskDialogIcon.SecurityError;
            setup.WindowTitleText = FileSystemStrings.CreateDirectoryFailedTaskDlg;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Shows a task dialog informing the end-user the directory was not found.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> class that 
        ///     provides information about the file.
        /// </param>
        /// <returns>Value of <see cref="TaskDialogResult"/>.</returns>
        /// <remarks>
        ///     As long as the creation of the directory was successful, then return
        ///     a result of <see cref="TaskDialogResult.IDOK"/>. Otherwise, if creation
        ///     of the directory fails, an error task dialog is displayed  and a result of
        ///     <see cref="TaskDialogResult.IDCANCEL"/> is returned.
        /// </remarks>
        public static TaskDialogResult ShowDirectoryNotFound(string directory, PathCheckOptions options)
        {
            // The options are required, since the CanCreateDirectory flag decides which dialog is
            // shown.
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            TaskDialogSetup setup = BuildTaskDialogSetup(options);
            setup.WindowTitleText = FileSystemStrings.DirectoryNotFoundTaskDlg;

            // Only when the options allow directory creation does the dialog ask Yes/No. Otherwise
            // it merely reports the missing folder with a Close button.
            if (PathCheckOptions.GetFlagValue(PathCheckFlags.CanCreateDirectory, options))
            {
                setup.MainInstructionText = String.Format(
                    CultureInfo.InvariantCulture,
                    FileSystemStrings.DirectoryNotFoundTaskDlg_MainInstruction,
                    directory);
                setup.CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
                setup.MainIcon = TaskDialogIcon.Question;
            }
            else
            {
                setup.MainInstructionText = String.Format(
                    CultureInfo.InvariantCulture,
                    FileSystemStrings.DirectoryNotFoundNoCreateTaskDlg_MainInstruction,
                    directory);
                setup.CommonButtons = TaskDialogCommonButtons.Close;
                setup.MainIcon = TaskDialogIcon.Warning;
            }

            // Any answer other than Yes returns IDCANCEL. This includes No, Close and dismissing
            // the window, so the no-create branch always returns IDCANCEL.
            TaskDialogResult result = TaskDialogIndirect.Show(setup);
            if (result != TaskDialogResult.IDYES)
            {
                return TaskDialogResult.IDCANCEL;
            }

            try
            {
                // Directory.CreateDirectory also creates missing parent folders, and it does not
                // fail when the folder already exists.
                Directory.CreateDirectory(directory);
                return TaskDialogResult.IDOK;
            }
            catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
            {
                // The failure is reported in a second dialog with the same owner before IDCANCEL
                // is returned, so callers need not show their own error.
                ShowCreateDirectoryFailed(directory, options);
                return TaskDialogResult.IDCANCEL;
            }
        }

        /// <summary>
        /// Shows a task dialog indicating that a file was not found.
        /// </summary>
        /// <param name="fullPathToFile">The full path to the file that was not found.</param>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> 
        ///     class that provides information about the file.
        /// </param>
        public static void ShowFileNotFound(string fullPathToFile, PathCheckOptions options)
        {
            // The options are required; the path is formatted into the instruction as given.
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            TaskDialogSetup setup = BuildTaskDialogSetup(options);
            setup.MainInstructionText = String.Format(
                CultureInfo.InvariantCulture,
                FileSystemStrings.FileNotFoundTaskDlg_MainInstruction,
                fullPathToFile);
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.WindowTitleText = FileSystemStrings.FileNotFoundTaskDlg;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Shows a task dialog regarding a file or path that is blank/empty.
        /// </summary>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> 
        ///     class that provides information about the file.
        /// </param>
        public static void ShowEmptyPath(PathCheckOptions options)
        {
            // No path is passed in, because there is none to show.
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            TaskDialogSetup setup = BuildTaskDialogSetup(options);
            setup.MainInstructionText = FileSystemStrings.PathBlankTaskDlg_MainInstruction;
            setup.ContentText = FileSystemStrings.PathBlankTaskDlg_Content;
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.WindowTitleText = FileSystemStrings.PathBlankTaskDlg;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Shows a task dialog regarding a file or path that cannot be accessed at this time.
        /// </summary>
        /// <param name="fullPath">
        ///     The invalid full path to the file or directory 
        ///     that cannot be accessed.
        /// </param>
        /// <param name="message">
        ///     An additional message that describes the specific exception 
        ///     that occurred.
        /// </param>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> class that 
        ///     provides information about the file.
        /// </param>
        public static void ShowInvalidPath(string fullPath, string message,
            PathCheckOptions options)
        {
            // The options are required; the message may be null or empty.
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            TaskDialogSetup setup = BuildTaskDialogSetup(options);
            setup.MainInstructionText = String.Format(
                CultureInfo.InvariantCulture,
                FileSystemStrings.InvalidPathFileTaskDlg_MainInstruction,
                fullPath);

            // A null or empty message is replaced so the content's second placeholder always has
            // text.
            if (String.IsNullOrEmpty(message))
            {
                message = FileSystemStrings.NoAdditionalErrorMessage;
            }

            // The content resource takes the path as {0} and the detail message as {1}.
            setup.ContentText = String.Format(
                CultureInfo.InvariantCulture,
                FileSystemStrings.InvalidPathFileTaskDlg_Content,
                fullPath,
                message);

            // The expanded area always holds the same general guidance, whatever the message says.
            setup.ExpandedInformationText = FileSystemStrings.InvalidPathFileTaskDlg_ExpandedInformation;
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.WindowTitleText = FileSystemStrings.InvalidPathFileTaskDlg;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Shows a task dialog instructing the end-user to shorten the length of the path.
        /// </summary>
        /// <param name="path">The path whose length exceeds the MAX_PATH.</param>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> class 
        ///     that provides information about the file.
        /// </param>
        public static void ShowPathTooLong(string path, PathCheckOptions options)
        {
            // The options are required; the path is shortened before display.
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            // Convert the path to a shortened version for display
            string sPath = PathString.ConvertToShortPath(path);

            TaskDialogSetup setup = BuildTaskDialogSetup(options);
            // The instruction resource takes the display path as {0} and the PathUtils.MaxPath
            // limit as {1}.
            setup.MainInstructionText = String.Format(
                CultureInfo.InvariantCulture,
                FileSystemStrings.PathTooLongTaskDlg_MainInstruction,
                sPath,
                PathUtils.MaxPath);
            setup.ContentText = FileSystemStrings.PathTooLongTaskDlg_Content;
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.WindowTitleText = FileSystemStrings.PathTooLongTaskDlg;
            // The help link points to the same path requirements topic as the invalid-character
            // dialogs.
            HyperlinkBuilders.BuildFileAccessHyperlink(setup, "Content/UAC_Common_Topics/File_Path_Requirements.htm");

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Shows a task dialog regarding a problem with the name of the file OR
        /// directory, excluding any invalid characters.
        /// </summary>
        /// <param name="fileNameNoDir">The file name with no directory.</param>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> 
        ///     class that provides information about the file.
        /// </param>
        /// <remarks>
        ///     The file name must include the directory and have the correct 
        ///     file extension.
        /// </remarks>
        public static void ShowFileNameNoDirectory(
            string fileNameNoDir, 
            PathCheckOptions options)
        {
            // The options are required; only the bare file name is shown.
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            TaskDialogSetup setup = BuildTaskDialogSetup(options);
            setup.MainInstructionText =
                String.Format(CultureInfo.InvariantCulture,
                              FileSystemStrings.
                                  FilenameNoDirectoryTaskDlg_MainInstruction,
                              fileNameNoDir);
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.WindowTitleText = FileSystemStrings.
                FilenameNoDirectoryTaskDlg;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Shows a task dialog warning of an error trying to open a locked, hidden, or 
        /// operating system file.
        /// </summary>
        /// <param name="noncompliantPath">FullPath to noncompliant file.</param>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> class that 
        ///     provides information about the file.
        /// </param>
        /// <returns>Value of <see cref="TaskDialogResult"/>.</returns>
        public static TaskDialogResult ShowOpenNoncompliantFile(string noncompliantPath, PathCheckOptions options)
        {
            // The open, save and browse variants differ only in resource base and help topic. All
            // of them return the dialog result so the caller can act on Retry.
            return DoShowFileSystemNonCompliantFile(noncompliantPath, options, "OpenVistaFileWinTaskDlg", "Estimating_UAC_Messages/File_Access_Error.htm");
        }
        /// <summary>
        /// Shows a task dialog warning of an error trying to save an operation that requires 
        /// administrator privileges.
        /// </summary>
        /// <param name="noncompliantPath">FullPath to noncompliant file.</param>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> class that 
        ///     provides information about the file.
        /// </param>
        /// <returns>Value of <see cref="TaskDialogResult"/>.</returns>
        public static TaskDialogResult ShowSaveNoncompliantFile(string noncompliantPath, PathCheckOptions options)
        {
            // The save variant uses its own resource base and save-error topic, unless the system
            // is not Vista.
            return DoShowFileSystemNonCompliantFile(noncompliantPath, options, "SaveVistaFileWinTaskDlg", "Estimating_UAC_Messages/File_Save_Error.htm");
        }
        /// <summary>
        /// Shows a task dialog warning of an error trying to browse a locked, hidden, or 
        /// operating system file or directory.
        /// </summary>
        /// <param name="noncompliantPath">FullPath to noncompliant file or directory.</param>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> class that 
        ///     provides information about the file.
        /// </param>
        /// <returns>Value of <see cref="TaskDialogResult"/>.</returns>
        public static TaskDialogResult ShowBrowseNoncompliantFile(string noncompliantPath, PathCheckOptions options)
        {
            // The browse variant covers directories as well as files.
            return DoShowFileSystemNonCompliantFile(noncompliantPath, options, "BrowseVistaFileWinTaskDlg", "Estimating_UAC_Messages/File_Location_Error_(Estimating).htm");
        }



        #endregion

        #region Private Methods

        /// <summary>
        /// Builds an instance of a <see cref="TaskDialogSetup"/> class that will be used to show
        /// a task dialog.
        /// </summary>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> class.
        /// </param>
        /// <returns>
        ///     Returns an instance of the <see cref="TaskDialogSetup"/> class.
        /// </returns>
        private static TaskDialogSetup BuildTaskDialogSetup(PathCheckOptions options)
        {
            // Every dialog in this class is built here, so all of them take their owner from
            // options.Parent.
            return TaskDialogHelper.BuildSetup(options.Parent);
        }

        /// <summary>
        /// Shows a task dialog populated with appropriate content for a file that is not
        /// compliant with the requirements of the operating system.
        /// </summary>
        /// <param name="nonCompliantPath">Path to the non-compliant file or directory.</param>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> class that 
        ///     provides information about the file.
        /// </param>
        /// <param name="resourceBase">The string resource base that will be used to fetch string 
        /// resources to populate the task dialog.</param>
        /// <param name="topic">The topic.</param>
        /// <returns>Value of <see cref="TaskDialogResult"/>.</returns>
        private static TaskDialogResult DoShowFileSystemNonCompliantFile(string nonCompliantPath, 
                                                              PathCheckOptions options,
                                                              string resourceBase,
                                                              string topic)
        {
            // The owner is taken from the options before the resource base or topic may be
            // replaced.
            TaskDialogSetup setup = BuildTaskDialogSetup(options);

            // On systems that are not Windows Vista, the caller's resource base and help topic are
            // replaced. Open, save and browse then all show the same text and the same
            // reserved-file topic.
            if (!WindowsVersionHelper.IsWindowsVista())
            {
                resourceBase = "OpenSaveBrowseNonVistaTaskDlg";
                topic = "Estimating_UAC_Messages/Reserved_File_Access_Error.htm";
            }

            // Content
            setup.ContentText = FileSystemStrings.ResourceManager.GetString(String.Format(CultureInfo.InvariantCulture,
                "{0}_Content", 
                resourceBase));

            // Expanded Info
            if(String.IsNullOrEmpty(setup.ExpandedInformationText))
            {
                setup.ExpandedInformationText = FileSystemStrings.GenericFile_ExpandedInformation;
            }
            // The expander captions are set unconditionally, because expanded text is always
            // present by this point.
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;

            // Main Instruction
            string mainInstruction = FileSystemStrings.ResourceManager.GetString(String.Format(CultureInfo.InvariantCulture,
                "{0}_MainInstruction", resourceBase));
            // A null or empty path is shown as the localized empty-path text, so the instruction
            // never reads with a blank where the path belongs.
            if (String.IsNullOrEmpty(nonCompliantPath))
            {
                setup.MainInstructionText = String.Format(CultureInfo.InvariantCulture, 
                                                                mainInstruction, 
                                                                FileSystemStrings.EmptyPath);
            }
            else
            {
                setup.MainInstructionText = String.Format(CultureInfo.InvariantCulture, 
                                                                mainInstruction, 
                                                                nonCompliantPath);
            }

            // The window title is the resource stored under the bare base name, with no suffix.
            // DoShowFileSystemTaskDialog may append the try-again text to it.
            TaskDialogResult result = DoShowFileSystemTaskDialog(setup, options,
                FileSystemStrings.ResourceManager.GetString(resourceBase), topic);
            return result;
        }

        /// <summary>
        /// Sets the icon, title and buttons of a task dialog and shows it.
        /// </summary>
        /// <param name="setup">The setup of this TaskDialog.</param>
        /// <param name="options">
        ///     An instance of the <see cref="PathCheckOptions"/> class that 
        ///     provides information about the file.
        /// </param>
        /// <param name="windowTitleText">The window title text of this TaskDialog.</param>
        /// <param name="topic">The help topic that this TaskDialog will use and is appended to any existing hyperlink.</param>
        /// <returns>Value of  <see cref="TaskDialogResult"/>.</returns>
        private static TaskDialogResult DoShowFileSystemTaskDialog(TaskDialogSetup setup,
                                                                   PathCheckOptions options,
                                                                   string windowTitleText,
                                                                   string topic)
        {
            // Icon, title and buttons are set last here, so any values set earlier for these are
            // replaced.
            setup.MainIcon = TaskDialogIcon.SecurityError;
            setup.WindowTitleText = windowTitleText;

            // TryAgain is read from the options before the dialog is shown. It decides whether
            // Retry is offered at all; this method never writes it back.
            if (PathCheckOptions.GetFlagValue(PathCheckFlags.TryAgain, options))
            {
                // The title gains a space and then the try-again text. For example, "Title"
                // becomes "Title Try again" when the resource holds "Try again".
                setup.WindowTitleText +=
                    String.Format(CultureInfo.InvariantCulture,
                                  " {0}", FileSystemStrings.TryAgain);
                setup.CommonButtons = TaskDialogCommonButtons.Cancel | TaskDialogCommonButtons.Retry;
            }
            else
            {
                // Without TryAgain the dialog can only be closed, so it never returns Retry.
                setup.CommonButtons = TaskDialogCommonButtons.Close;
            }

            // The help link is added only when a topic is given. Every caller of this path passes
            // a non-empty topic.
            if(!String.IsNullOrEmpty(topic))
            {
                HyperlinkBuilders.BuildFileAccessHyperlink(setup, topic);
            }

            return TaskDialogIndirect.Show(setup);
        }

        #endregion

    }


}
