using System;
using System.Windows.Forms;

using Sage.Configuration;
using DorriVia;
using Sage.IO;
using Sage.WebHelp;
using Strings = DorriVia.Strings;

namespace Sage.WinForms
{
	/// <summary>
	/// Static methods for managing estimating common dialogs.
	/// </summary>
	public static class EstFileDialogs
	{
		#region Browse Folder Dialog

		/// <summary>
		/// Browses the shared exports folder dialog without a parent.
		/// </summary>
		/// <param name="directory">The directory.</param>
		/// <returns></returns>
		public static bool BrowseSharedExportsFolderDialog(ref string directory)
		{
			// Passes no owner window to the dialog.
			return BrowseSharedExportsFolderDialog(ref directory, null);
		}

		/// <summary>
		/// Browses the shared exports folder dialog.
		/// </summary>
		/// <param name="directory">The directory.</param>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		public static bool BrowseSharedExportsFolderDialog(ref string directory, IWin32Window parent)
		{
			// The default extension is null here, and it is ignored anyway because the filter is
			// None.
			return ShowBrowseFolderDialog(ref directory, EstConfiguration.ExportsFolder,
				Strings.SelectSharedExportsFolderDlgTitle, EstFileFilters.None, null, parent);
		}

		/// <summary>
		/// Shows the browse folder dialog.
		/// </summary>
		/// <param name="directory">The directory.</param>
		/// <param name="defaultFolder">The default folder.</param>
		/// <param name="title">The title.</param>
		/// <param name="filter">The filter.</param>
		/// <param name="defaultExtension">The default extension.</param>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		public static bool ShowBrowseFolderDialog(ref string directory, string defaultFolder,
			string title, EstFileFilters filter, string defaultExtension, IWin32Window parent)
		{
			// Check paths and fill in blanks with defaults if necessary.
			EstimatingPathChecker.CheckInitialFolder(ref directory, defaultFolder);

			EstFolderBrowserDialog dialog = new EstFolderBrowserDialog();
			dialog.SetOptions(OpenFileNameOptions.HideReadOnly | OpenFileNameOptions.PathMustExist);
			dialog.Title = title;
			dialog.InitialDirectory = directory;
			dialog.SetParent(parent);

			// The filter and default extension are applied only when a filter is requested.
			if (filter != EstFileFilters.None)
			{
				dialog.SetFilter(filter);
				dialog.DefaultExtension = defaultExtension;
			}

			// Return false unless the user clicked OK.
			if (!dialog.Show())
			{
				return false;
			}

			// If we made it here, the user clicked OK on the dialog.
			directory = dialog.SelectedDirectory;

			return true;
		}

		#endregion

		#region Open File Dialog

		/// <summary>
		/// Shows the open attachment file dialog.
		/// </summary>
		/// <param name="directory">The directory.</param>
		/// <param name="selectedFile">The selected file.</param>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		public static bool ShowOpenFileAttachmentDialog(ref string directory, ref string selectedFile, IWin32Window parent)
		{
			using (EstOpenFileDialog dlg = new EstOpenFileDialog())
			{
				dlg.SetOptions(OpenFileNameOptions.HideReadOnly | OpenFileNameOptions.PathMustExist | OpenFileNameOptions.ShareAware);
				dlg.SetFilter(EstFileFilters.CommonAttachments);
				dlg.Title = Strings.SelecAttachmentsFileDlgTitle;
				dlg.SetParent(parent);
				// Passes an empty default folder, so CheckInitialFolder has no folder to fall back
				// on for attachments.
				return ShowOpenFileDialog(dlg, ref directory, ref selectedFile, string.Empty);
			}
		}
		#endregion

		#region Save File Dialog

		/// <summary>
		/// Shows the save text file dialog.
		/// </summary>
		/// <param name="directory">The directory.</param>
		/// <param name="selectedFile">The selected file.</param>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		public static bool ShowSaveTextFileDialog(ref string directory, ref string selectedFile, IWin32Window parent)
		{
			using (EstSaveFileDialog dlg = new EstSaveFileDialog())
			{
				dlg.SetOptions(OpenFileNameOptions.HideReadOnly | OpenFileNameOptions.PathMustExist | OpenFileNameOptions.ShareAware);
				dlg.SetFilter(DefaultFileFilters.Text);
				dlg.Title = Strings.SelectTextFileDlgTitle;
				dlg.SetParent(parent);

				string defaultFolder = EstConfiguration.ExportsFolder;
				// The chosen filter index is written back to this local only, so callers never see
				// it.
				int selectedIndex = 0;
				return ShowSaveFileDialog(dlg, ref directory, ref selectedFile, ref selectedIndex, defaultFolder);
			}
		}

		/// <summary>
		/// Shows the save image dialog.
		/// </summary>
		/// <param name="directory">The directory.</param>
		/// <param name="selectedFile">The selected file.</param>
		/// <param name="showAllFormats">if set to <c>true</c> [show all formats].</param>
		/// <param name="selectedFilterIndex">Index of the selected filter.</param>
		/// <param name="selectedFileExtension">The selected file extension.</param>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		public static bool ShowSaveImageDialog(ref string directory, ref string selectedFile,
			bool showAllFormats, out int selectedFilterIndex, out string selectedFileExtension, IWin32Window parent)
		{
			// These out values are assigned before the dialog is shown, so a cancelled dialog
			// reports -1 and an empty extension.
			selectedFilterIndex = -1;
			selectedFileExtension = string.Empty;

			using (EstSaveFileDialog dlg = new EstSaveFileDialog())
			{
				// OverwritePrompt is set here but not for text files, so only image saves ask
				// before replacing a file.
				dlg.SetOptions(OpenFileNameOptions.OverwritePrompt | OpenFileNameOptions.HideReadOnly | OpenFileNameOptions.PathMustExist);
				dlg.SetParent(parent);
				dlg.SetFilter(showAllFormats ? DefaultFileFilters.AllImages : DefaultFileFilters.Bmp);
				dlg.Title = Strings.SelectImageDlgTitle;

				string defaultFolder = EstConfiguration.ExportsFolder;
				int selectedIndex = 0;
				if (!ShowSaveFileDialog(dlg, ref directory, ref selectedFile, ref selectedIndex, defaultFolder))
				{
					return false;
				}

				// Return additional state
				selectedFilterIndex = dlg.FilterIndex;
				selectedFileExtension = dlg.FileNameExtension;

				return true;
			}
		}

		/// <summary>
		/// Shows the save estimating report dialog.
		/// </summary>
		/// <param name="directory">The directory.</param>
		/// <param name="selectedFile">The selected file.</param>
		/// <param name="selectedIndex">Index of the selected.</param>
		/// <param name="parent">The parent.</param>
		/// <returns></returns>
		public static bool ShowSaveEstimatingReportDialog(ref string directory, ref string selectedFile, ref int selectedIndex,
			IWin32Window parent)
		{
			return ShowSaveReportDialog(
				EstFileFilters.EstimatingReport,
				ref directory, ref selectedFile, ref selectedIndex,
				parent);
		}

		/// <summary>
		/// Shows the save file dialog.
		/// </summary>
		/// <param name="saveFileDlg">The save file DLG.</param>
		/// <param name="directory">The directory.</param>
		/// <param name="selectedFile">The selected file.</param>
		/// <param name="selectedIndex">Index of the selected.</param>
		/// <param name="defaultFolder">The default folder.</param>
		/// <returns></returns>
		public static bool ShowSaveFileDialog(EstSaveFileDialog saveFileDlg, ref string directory, ref string selectedFile,
			ref int selectedIndex, string defaultFolder)
		{
			if (saveFileDlg == null)
			{
				return false;
			}

			// Path defaulting is skipped when the dialog does not check paths, so the caller's
			// values pass through unchanged.
			if (saveFileDlg.CheckPaths)
			{
				// Check paths and fill in blanks with defaults if necessary.
				EstimatingPathChecker.CheckInitialFolder(ref directory, ref selectedFile, defaultFolder);
			}

			saveFileDlg.InitialDirectory = directory;
			saveFileDlg.FileName = selectedFile;

			if (!saveFileDlg.Show())
			{
				selectedFile = string.Empty;
				return false;
			}

			// If we made it here, the user clicked OK on the dialog.
			directory = saveFileDlg.SelectedDirectory;
			selectedFile = saveFileDlg.FileName;
			selectedIndex = saveFileDlg.FilterIndex;

			return true;
		}

		#region Implementation

		/// <summary>
		/// This is the only path here that stores the chosen directory in ExportsFolder, so the
		/// next report save starts in that folder.
		/// </summary>
		private static bool ShowSaveReportDialog(EstFileFilters filter, ref string directory, ref string selectedFile,
			ref int selectedIndex, IWin32Window parent)
		{
			// Only hook the help requested event for estimating reports.
			bool isEstimatingReport = filter == EstFileFilters.EstimatingReport;

			// The constructor flag and the HelpRequested hook both depend on the same
			// estimating-report test.
			using (EstSaveFileDialog dlg = new EstSaveFileDialog(isEstimatingReport))
			{
				if (isEstimatingReport)
				{
					dlg.HelpRequested += SaveReportDlg_HelpRequested;
				}

				dlg.SetOptions(OpenFileNameOptions.OverwritePrompt | OpenFileNameOptions.HideReadOnly | OpenFileNameOptions.ExtensionDifferent);
				dlg.SetFilter(filter);
				// "pdf" is set whatever filter is passed in.
				dlg.DefaultExtension = "pdf";
				dlg.Title = Strings.SelectReportDlgTitle;
				dlg.SetParent(parent);

				string defaultFolder = EstConfiguration.ExportsFolder;
				if (!ShowSaveFileDialog(dlg, ref directory, ref selectedFile, ref selectedIndex, defaultFolder))
				{
					return false;
				}

				EstConfiguration.ExportsFolder = directory;

				return true;
			}
		}

		private static void SaveReportDlg_HelpRequested(object sender, EventArgs e)
		{
			WebHelpInvoker.InvokeWebHelp("hidd_saverpt_helpdlgid");
		}

		#endregion

		#endregion

		#region Shared methods

		/// <summary>
		/// Behaves like ShowSaveFileDialog but reports no filter index. Cancel clears selectedFile
		/// and leaves directory as CheckInitialFolder set it.
		/// </summary>
		private static bool ShowOpenFileDialog(EstOpenFileDialog openFileDlg, ref string directory, ref string selectedFile,
			string defaultFolder)
		{
			if (openFileDlg == null)
			{
				return false;
			}

			if (openFileDlg.CheckPaths)
			{
				// Check paths and fill in blanks with defaults if necessary.
				EstimatingPathChecker.CheckInitialFolder(ref directory, ref selectedFile, defaultFolder);
			}

			openFileDlg.InitialDirectory = directory;
			openFileDlg.FileName = selectedFile;

			if (!openFileDlg.Show())
			{
				selectedFile = string.Empty;
				return false;
			}

			// If we made it here, the user clicked OK on the dialog.
			directory = openFileDlg.SelectedDirectory;
			selectedFile = openFileDlg.FileName;

			return true;
		}

		#endregion
	}
}
