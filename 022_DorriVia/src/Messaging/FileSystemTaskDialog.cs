/*
 * Builds and shows Windows task dialogs that report path and file problems found while checking
 * paths described by a PathCheckOptions. Each public method rejects a null options object, starts
 * from the base setup that BuildTaskDialogSetup derives from options.Parent, fills the title,
 * instruction, content, icon and buttons from FileSystemStrings resources formatted with the
 * invariant culture, and shows the dialog. PathCheckOptions also carries state between calls:
 * ShowInvalidFileExtension writes the TryAgain flag from the user's choice, and
 * DoShowFileSystemTaskDialog reads that flag to pick its buttons. The three noncompliant-file
 * methods share DoShowFileSystemNonCompliantFile, which looks up resources by composed key names
 * and then hands off to DoShowFileSystemTaskDialog.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using DorriVia.IO;
using Sage.UserInteraction.TaskDialog;

namespace DorriVia.Messaging
{
	public static class FileSystemTaskDialog
	{
		public static void ShowInvalidCharsInFile(
			string invalidFileName,
			PathCheckOptions options)
		{
			if (options == null)
				throw new ArgumentNullException("options");

			// The content text lists the characters that are not allowed in a file name, taken
			// from PathString, so the user sees what to remove.
			string errorChars = PathString.InvalidFileNameString;

			string instruction = string.Format(
				CultureInfo.InvariantCulture,
				FileSystem.FileSystemStrings.InvalidCharsInFilenameTaskDlg_MainInstruction,
				invalidFileName);

			string content = string.Format(
				CultureInfo.InvariantCulture,
				FileSystem.FileSystemStrings.InvalidCharsInFilenameTaskDlg_Content,
				errorChars);

			TaskDialogSetup setup = BuildTaskDialogSetup(options);

			setup.MainInstructionText = instruction;
			setup.ContentText = content;
			setup.MainIcon = TaskDialogIcon.Warning;
			setup.WindowTitleText = FileSystem.FileSystemStrings.InvalidCharsInFilenameTaskDlg;
			// BuildTaskDialogSetup takes its owner from options.Parent, while this line also
			// copies options.ParentWindow onto the setup.
			setup.ParentWindow = options.ParentWindow;

			// Adds a help link to the shared file path requirements topic so the user can read the
			// naming rules from the dialog.
			HyperlinkBuilders.BuildFileAccessHyperlink(
				setup,
				"Content/UAC_Common_Topics/File_Path_Requirements.htm");

			TaskDialogIndirect.Show(setup);
		}

		public static void ShowInvalidCharsInPath(
			string invalidPath,
			PathCheckOptions options)
		{
			if (options == null)
				throw new ArgumentNullException("options");

			// This is the same flow as ShowInvalidCharsInFile, but it lists the characters that
			// are invalid anywhere in a path instead of those invalid in a file name.
			string errorChars = PathString.InvalidPathString;
			string instruction = string.Format(
				CultureInfo.InvariantCulture,
				FileSystem.FileSystemStrings.InvalidCharsInPathTaskDlg_MainInstruction,
				invalidPath);

			string content = string.Format(
				CultureInfo.InvariantCulture,
				FileSystem.FileSystemStrings.InvalidCharsInPathTaskDlg_Content,
				errorChars);

			TaskDialogSetup setup = BuildTaskDialogSetup(options);

			setup.MainInstructionText = instruction;
			setup.ContentText = content;
			setup.MainIcon = TaskDialogIcon.Warning;
			setup.WindowTitleText = FileSystem.FileSystemStrings.InvalidCharsInPathTaskDlg;
			setup.ParentWindow = options.ParentWindow;

			HyperlinkBuilders.BuildFileAccessHyperlink(
				setup,
				"Content/UAC_Common_Topics/File_Path_Requirements.htm");

			TaskDialogIndirect.Show(setup);
		}

		public static void ShowInvalidFileName(string fileName, PathCheckOptions options)
		{
			if (options == null)
				throw new ArgumentNullException("options");

			TaskDialogSetup setup = BuildTaskDialogSetup(options);

			setup.MainInstructionText = string.Format(
				CultureInfo.InvariantCulture,
				FileSystem.FileSystemStrings.InvalidFilenameTaskDlg_MainInstruction,
				fileName);

			setup.ContentText = FileSystem.FileSystemStrings.InvalidFilenameTaskDlg_Content;

			// Close is the only button, so the returned result carries no choice and is ignored.
			setup.CommonButtons = TaskDialogCommonButtons.Close;
			setup.MainIcon = TaskDialogIcon.Stop;
			setup.WindowTitleText = FileSystem.FileSystemStrings.InvalidFilenameTaskDlg;

			TaskDialogIndirect.Show(setup);
		}

		/// <summary>
		/// Displays an invalid file extension dialog.
		/// Sets the TryAgain flag if the user chooses Retry.
		/// </summary>
		/// <param name="invalidFileNameExt">Extension name specified by the user.</param>
		/// <param name="requiredFilter">
		/// File extension(s) supported by the open/save dialog. This is used to
		/// provide a list of valid extensions for the specified filter.
		/// </param>
		/// <param name="options">PathCheck parameters.</param>
		public static void ShowInvalidFileExtension(
			string invalidFileNameExt,
			string requiredFilter,
			PathCheckOptions options)
		{
			if (options == null)
				throw new ArgumentNullException("options");

			TaskDialogSetup setup = BuildTaskDialogSetup(options);

			setup.MainIcon = TaskDialogIcon.Stop;
			setup.MainInstructionText = string.Format(
				CultureInfo.InvariantCulture,
				FileSystem
					.FileSystemStrings
					.InvalidFileExtensionTaskDlg_MainInstruction,
				invalidFileNameExt);

			setup.ContentText = FileSystem
									.FileSystemStrings
									.InvalidFileExtensionTaskDlg_Content;

			// The expanded text is built in two parts: an explanation chosen by dialog kind, then
			// an optional list of valid extensions.
			var expandedInfo = new StringBuilder(64);

			// OpenFileDialog is tested first, so if both the open and save flags are set, the
			// open-file wording wins; the generic wording is used when neither flag is set.
			if (options.GetFlagValue(PathCheckFlags.OpenFileDialog))
			{
				// This returns an unformatted string.
				expandedInfo.Append(
					FileSystem
						.FileSystemStrings
						.InvalidFileExtensionTaskDlgOpenFile_ExpandedInformation);
			}
			else if (options.GetFlagValue(PathCheckFlags.SaveFileDialog))
			{
				// This returns an unformatted string.
				expandedInfo.Append(
					FileSystem
						.FileSystemStrings
						.InvalidFileExtensionTaskDlgSaveFile_ExpandedInformation);
			}
			else
			{
				// This returns an unformatted string.
				expandedInfo.Append(
					FileSystem
						.FileSystemStrings
						.InvalidFileExtensionTaskDlg_ExpandedInformation);
			}

			// Turns the open/save filter string into its extensions. If the filter yields none,
			// the "valid extensions include" sentence is left out entirely instead of being shown
			// with an empty list.
			List<string> extensionList =
				DorriVia.WinForms.EstFileDialogHelper.CreateValidExtensionList(
					requiredFilter);

			if (extensionList.Count > 0)
			{
				// This returns an unformatted string.
				expandedInfo.Append(
					FileSystem
						.FileSystemStrings
						.ValidFileExtensionsInclude);

				// This is not supposed to be localized.
				expandedInfo.Append(
					DorriVia.WinForms.EstFileDialogHelper.CreateValidExtensionString(
						extensionList));
			}

			setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
			setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
			setup.ExpandedInformationText = expandedInfo.ToString();
			// Retry and Cancel let the caller ask the user for another name instead of just ending
			// the check.
			setup.CommonButtons = TaskDialogCommonButtons.Retry | TaskDialogCommonButtons.Cancel;
			setup.WindowTitleText = FileSystem.FileSystemStrings.InvalidFileExtensionTaskDlg;

			TaskDialogResult result = TaskDialogIndirect.Show(setup);

			// The flag is written on every call: Retry sets TryAgain, and Cancel or closing the
			// dialog clears it. Callers read it afterwards to decide whether to prompt again.
			options.SetFlagValue(
				PathCheckFlags.TryAgain,
				result == TaskDialogResult.IDRETRY);
		}

		/// <summary>
		/// Displays a dialog stating directory creation failed.
		/// </summary>
		/// <param name="directory">Directory where creation failed.</param>
		/// <param name="options">PathCheck parameters.</param>
		public static void ShowCreateDirectoryFailed(
			string directory,
			PathCheckOptions options)
		{
			if (options == null)
				throw new ArgumentNullException("options");

			TaskDialogSetup setup = BuildTaskDialogSetup(options);

			setup.MainInstructionText = string.Format(
				CultureInfo.InvariantCulture,
				FileSystem
					.FileSystemStrings
					.CreateDirectoryFailedTaskDlg_MainInstruction,
				directory);

			setup.ContentText = FileSystem
									.FileSystemStrings
									.CreateDirectoryFailedTaskDlg_Content;

			setup.CommonButtons = TaskDialogCommonButtons.Close;
			// Uses the security-error icon, unlike the other failure dialogs here, which use
			// Warning or Stop.
			setup.MainIcon = TaskDialogIcon.SecurityError;
			setup.WindowTitleText = FileSystem.FileSystemStrings.CreateDirectoryFailedTaskDlg;

			TaskDialogIndirect.Show(setup);
		}

		/// <summary>
		/// Returns IDOK only if the user agreed to create the directory and creation succeeded;
		/// every other outcome returns IDCANCEL.
		/// </summary>
		public static TaskDialogResult ShowDirectoryNotFound(
			string directory,
			PathCheckOptions options)
		{
			if (options == null)
				throw new ArgumentNullException("options");

			TaskDialogSetup setup = BuildTaskDialogSetup(options);

			setup.WindowTitleText = FileSystem.FileSystemStrings.DirectoryNotFoundTaskDlg;

			// With CanCreateDirectory set, the user is asked Yes/No about creating the folder.
			// Without it, only a Close button is offered, so the result can never be IDYES and the
			// method falls through to IDCANCEL.
			if (PathCheckOptions.GetFlagValue(
					PathCheckFlags.CanCreateDirectory,
					options))
			{
				setup.MainInstructionText = string.Format(
					CultureInfo.InvariantCulture,
					FileSystem
						.FileSystemStrings
						.DirectoryNotFoundTaskDlg_MainInstruction,
					directory);

				setup.CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
				setup.MainIcon = TaskDialogIcon.Question;
			}
			else
			{
				setup.MainInstructionText = string.Format(
					CultureInfo.InvariantCulture,
					FileSystem
						.FileSystemStrings
						.DirectoryNotFoundNoCreateTaskDlg_MainInstruction,
					directory);

				setup.CommonButtons = TaskDialogCommonButtons.Close;
				setup.MainIcon = TaskDialogIcon.Warning;
			}

			TaskDialogResult result = TaskDialogIndirect.Show(setup);
			// No, Close and dismissing the dialog all map to IDCANCEL, so callers only need to
			// test for IDOK.
			if (result != TaskDialogResult.IDYES)
				return TaskDialogResult.IDCANCEL;

			try
			{
				// Creates the missing directory along with any missing parent directories.
				Directory.CreateDirectory(directory);
			}
			catch (System.Exception exc)
			when (Sage.ExceptionHelper.IsCatchableExceptionType(exc))
			{
				// Shows a second, nested dialog explaining the failure before the method reports
				// cancel.
				ShowCreateDirectoryFailed(directory, options);
				// Return Cancel if we couldn't create the directory.
				return TaskDialogResult.IDCANCEL;
			}
			return TaskDialogResult.IDOK;
		}

		public static void ShowFileNotFound(string fullPathToFile, PathCheckOptions options)
		{
			if (options == null)
				throw new ArgumentNullException("options");

			TaskDialogSetup setup = BuildTaskDialogSetup(options);

			setup.MainInstructionText = string.Format(
				CultureInfo.InvariantCulture,
				FileSystem.FileSystemStrings.FileNotFoundTaskDlg_MainInstruction,
				fullPathToFile);

			setup.CommonButtons = TaskDialogCommonButtons.Close;
			setup.MainIcon = TaskDialogIcon.Warning;
			setup.WindowTitleText = FileSystem.FileSystemStrings.FileNotFoundTaskDlg;

			TaskDialogIndirect.Show(setup);
		}

		public static void ShowEmptyPath(PathCheckOptions options)
		{
			if (options == null)
				throw new ArgumentNullException("options");

			TaskDialogSetup setup = BuildTaskDialogSetup(options);

			setup.MainInstructionText = FileSystem.FileSystemStrings.PathBlankTaskDlg_MainInstruction;
			setup.ContentText = FileSystem.FileSystemStrings.PathBlankTaskDlg_Content;

			setup.CommonButtons = TaskDialogCommonButtons.Close;
			setup.MainIcon = TaskDialogIcon.Warning;
			setup.WindowTitleText = FileSystem.FileSystemStrings.PathBlankTaskDlg;

			TaskDialogIndirect.Show(setup);
		}

		public static void ShowInvalidPath(
			string fullPath,
			string message,
			PathCheckOptions options)
		{
			if (options == null)
				throw new ArgumentNullException("options");

			TaskDialogSetup setup = BuildTaskDialogSetup(options);

			setup.MainInstructionText = string.Format(
				CultureInfo.InvariantCulture,
				FileSystem
					.FileSystemStrings
					.InvalidPathFileTaskDlg_MainInstruction,
				fullPath);

			// A null or empty message is replaced by a resource saying that no further detail is
			// available, so the formatted text never has a blank slot.
			if (string.IsNullOrEmpty(message))
				message = FileSystem.FileSystemStrings.NoAdditionalErrorMessage;

			setup.MainInstructionText = string.Format(
				CultureInfo.InvariantCulture,
				FileSystem.FileSystemStrings.InvalidPathFileTaskDlg_Content,
				fullPath,
				message);

			setup.ContentText = FileSystem
									.FileSystemStrings
									.InvalidPathFileTaskDlg_ExpandedInformation;

			setup.CommonButtons = TaskDialogCommonButtons.Close;
			setup.MainIcon = TaskDialogIcon.Warning;
			setup.WindowTitleText = FileSystem.FileSystemStrings.InvalidPathFileTaskDlg;

			TaskDialogIndirect.Show(setup);
		}

		public static void ShowPathTooLong(string path, PathCheckOptions options)
		{
			if (options == null)
				throw new ArgumentNullException("options");

			// The path is converted with PathString.ConvertToShortPath before display. The
			// instruction's second placeholder receives Sage.IO.PathUtils.MaxPath, so the user
			// sees the limit that was exceeded.
			string shortPath = PathString.ConvertToShortPath(path);

			TaskDialogSetup setup = BuildTaskDialogSetup(options);
			setup.MainInstructionText = string.Format(
				CultureInfo.InvariantCulture,
				FileSystem.FileSystemStrings.PathTooLongTaskDlg_MainInstruction,
				shortPath,
				Sage.IO.PathUtils.MaxPath);

			setup.ContentText = FileSystem.FileSystemStrings.PathTooLongTaskDlg_Content;

			setup.CommonButtons = TaskDialogCommonButtons.Close;
			setup.MainIcon = TaskDialogIcon.Stop;
			setup.WindowTitleText = FileSystem.FileSystemStrings.PathTooLongTaskDlg;

			HyperlinkBuilders.BuildFileAccessHyperlink(
				setup,
				"Content/UAC_Common_Topics/File_Path_Requirements.htm");

			TaskDialogIndirect.Show(setup);
		}

		public static void ShowFileNameNoDirectory(
			string fileNameNoDir,
			PathCheckOptions options)
		{
			if (options == null)
				throw new ArgumentNullException("options");

			TaskDialogSetup setup = BuildTaskDialogSetup(options);

			setup.MainInstructionText = string.Format(
				CultureInfo.InvariantCulture,
				FileSystem
					.FileSystemStrings
					.FilenameNoDirectoryTaskDlg_MainInstruction,
				fileNameNoDir);

			setup.CommonButtons = TaskDialogCommonButtons.Close;
			setup.MainIcon = TaskDialogIcon.Warning;
			setup.WindowTitleText = FileSystem.FileSystemStrings.FilenameNoDirectoryTaskDlg;

			TaskDialogIndirect.Show(setup);
		}

		/// <summary>
		/// The three noncompliant-file methods differ only in the resource-name stem and help topic
		/// they pass. For example, Open uses "OpenVistaFileWinTaskDlg", which leads to the keys
		/// "OpenVistaFileWinTaskDlg_Content" and "OpenVistaFileWinTaskDlg_MainInstruction".
		/// </summary>
		public static TaskDialogResult ShowOpenNoncompliantFile(
			string noncompliantPath,
			PathCheckOptions options)
		{
			return DoShowFileSystemNonCompliantFile(
				noncompliantPath,
				options,
				"OpenVistaFileWinTaskDlg",
				"Estimating_UAC_Messages/File_Access_Error.htm");
		}

		public static TaskDialogResult ShowSaveNoncompliantFile(
			string noncompliantPath,
			PathCheckOptions options)
		{
			return DoShowFileSystemNonCompliantFile(
				noncompliantPath,
				options,
				"SaveVistaFileWinTaskDlg",
				"Estimating_UAC_Messages/File_Save_Error.htm");
		}

		public static TaskDialogResult ShowBrowseNoncompliantFile(
			string noncompliantPath,
			PathCheckOptions options)
		{
			return DoShowFileSystemNonCompliantFile(
				noncompliantPath,
				options,
				"BrowseVistaFileWinTaskDlg",
				"Estimating_UAC_Messages/File_Location_Error_(Estimating).htm");
		}

		/// <summary>
		/// Every dialog in this class starts from this shared setup, which uses options.Parent as
		/// the owner.
		/// </summary>
		private static TaskDialogSetup BuildTaskDialogSetup(PathCheckOptions options)
		{
			return TaskDialogHelper.BuildSetup(options.Parent);
		}

		private static TaskDialogResult DoShowFileSystemNonCompliantFile(
			string nonCompliantPath,
			PathCheckOptions options,
			string resourceBase,
			string topic)
		{
			TaskDialogSetup setup = BuildTaskDialogSetup(options);

			// When the running Windows version is not Vista, the caller's stem and topic are
			// replaced by one shared non-Vista resource stem and help topic, whichever of the
			// open, save or browse methods was called.
			if (!Sage.Configuration.WindowsVersionHelper.IsWindowsVista())
			{
				resourceBase = "OpenSaveBrowseNonVistaTaskDlg";
				topic = "Estimating_UAC_Messages/Reserved_File_Access_Error.htm";
			}

			// The return value is already formatted.
			setup.ContentText = FileSystem
									.FileSystemStrings
									.ResourceManager
									.GetString(
										string.Format(
											CultureInfo.InvariantCulture,
											"{0}_Content",
											resourceBase));

			// Any expanded text already present on the base setup is kept; the generic explanation
			// is used only when there is none.
			if (string.IsNullOrEmpty(setup.ExpandedInformationText))
			{
				setup.ExpandedInformationText =
					FileSystem.FileSystemStrings.GenericFile_ExpandedInformation;
			}

			setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
			setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;

			// The instruction comes from the "<stem>_MainInstruction" resource and is used as a
			// format string whose single placeholder takes the path.
			string mainInstruction = FileSystem
										.FileSystemStrings
										.ResourceManager
										.GetString(
											string.Format(
												CultureInfo.InvariantCulture,
												"{0}_MainInstruction",
												resourceBase));

			// An empty or null path is shown as the localized EmptyPath text, so the message never
			// contains a blank where the path should be.
			if (string.IsNullOrEmpty(nonCompliantPath))
			{
				setup.MainInstructionText = string.Format(
					CultureInfo.InvariantCulture,
					mainInstruction,
					FileSystem.FileSystemStrings.EmptyPath);
			}
			else
			{
				setup.MainInstructionText = string.Format(
					CultureInfo.InvariantCulture,
					mainInstruction,
					nonCompliantPath);
			}

			// The window title is the resource named by the stem itself, with no suffix.
			return DoShowFileSystemTaskDialog(
				setup,
				options,
				FileSystem.FileSystemStrings.ResourceManager.GetString(resourceBase),
				topic);
		}

		private static TaskDialogResult DoShowFileSystemTaskDialog(
			TaskDialogSetup setup,
			PathCheckOptions options,
			string windowTitleText,
			string topic)
		{
			setup.MainIcon = TaskDialogIcon.SecurityError;
			setup.WindowTitleText = windowTitleText;

			// When the caller's options carry TryAgain, for example after the user chose Retry in
			// ShowInvalidFileExtension, the title gets the TryAgain text appended after a space
			// and Retry/Cancel replace the single Close button.
			if (PathCheckOptions.GetFlagValue(PathCheckFlags.TryAgain, options))
			{
				setup.WindowTitleText += string.Format(
					CultureInfo.InvariantCulture,
					" {0}",
					FileSystem.FileSystemStrings.TryAgain);

				setup.CommonButtons = TaskDialogCommonButtons.Retry | TaskDialogCommonButtons.Cancel;
			}
			else
				setup.CommonButtons = TaskDialogCommonButtons.Close;

			// A help link is added only when a topic is given.
			if (!string.IsNullOrEmpty(topic))
				HyperlinkBuilders.BuildFileAccessHyperlink(setup, topic);

			// The result is returned so callers can tell Retry from Cancel when TryAgain was set.
			return TaskDialogIndirect.Show(setup);
		}
	}
}
