using System;
using System.IO;
using System.Windows.Forms;
using DorriVia.Configuration;
using Sage.Configuration;
using DorriVia.IO;
using DorriVia.WebHelp;
using WebHelpInvoker = Sage.WebHelp.WebHelpInvoker;

namespace DorriVia.WinForms
{
	/// <summary> Collection of static functions for displaying common file dialogs (open, save, and browse folder). Functions consistently
	///  leverage shared code and employ path checking. Use folder and file filters to control valid file dialogue selections.
	///  Path(s) employed in directory (e.g. 'C:\Temp') and string selectedFile (e.g. 'FilletDies.est', 'DB Files (*.dat)|*.dat|DorriVia Professional (*.est)|*.est');
	///  in combination, these represent the initial file which the dialogue will present. If the selectedFile string value is empty or if the 
	///  file specified by path(s) in directory and string selectedFile do not exist, the directory string value (e.g. 'C:\Temp') will be traversed to check for
	///  the nearest extant directory (e.g 'C:\Temp'). A failure to locate the initial directory cause a directory check of the defaultFolder parameter
	///  (e.g. 'C:\ProgramData\Exports'), followed by the write access folder 'Guest', followed by the folder specified by the installer 
	///  settings (e.g. 'C:\src\bin.rel\x64\PeWin\v100\Data'). If the selectedFile string value is empty or if the file specified by selectedFile refers 
	///  to no extant file (e.g 'FilletDies.est'), then the text file type initial selection will be obtained using the mechanism specified for directory.</summary>
	public static class EstFileDialogs
	{
		/// <summary> Browse shared exports folder dialog. </summary>
		/// <param name="directory"> [out] Full path of selected directory. </param>
		/// <returns> True if dialogue OK button was clicked, false if the dialogue was cancelled. Dialogue provides
		///  option to create new directory. Directory may specify extant or non-extant directory. If the directory parameter does not reference 
		///  a valid path, the nearest extant predecessor path will be subsituted. If no suitable initial folder can be found, the shared exports folder
		///  will be used, if this cannot be found (e.g. locked by administrative policy), the installed estimating datbase folder will be used.</returns>
		public static bool BrowseSharedExportsFolderDialog(ref string directory)
		{
			// A null parent leaves the owner choice to SetParent.
			return BrowseSharedExportsFolderDialog(ref directory, null);
		}

		/// <summary> Browse shared exports folder dialog. </summary>
		/// <param name="directory"> [out] Full path of selected directory. </param>
		/// <param name="parent"> Reference to an instance of <see cref="System.Windows.Forms.IWin32Window"/> that represents the
		///  top-level window that will own the task dialog. If your program is based on Windows
		///  Presentation Foundation (WPF) and utilizes the System.Windows.Window class, you can
		///  use the helper class System.Windows.Interop.WindowInteropHelper to obtain the handle.</param>
		/// <returns> True if dialogue OK button was clicked, false if the dialogue was cancelled. Dialogue provides
		///  option to create new directory. Directory may specify extant or non-extant directory. If the directory parameter does not reference 
		///  a valid path, the nearest extant predecessor path will be subsituted. If no suitable initial folder can be found, the shared exports folder
		///  will be used, if this cannot be found (e.g. locked by administrative policy), the installed estimating datbase folder will be used.</returns>
		public static bool BrowseSharedExportsFolderDialog(ref string directory, IWin32Window parent)
		{
			// No filter, so no default extension is applied; the exports folder is the fallback
			// when directory cannot be used.
			return ShowBrowseFolderDialog(ref directory,
				EstConfiguration.ExportsFolder,
				Strings.SelectSharedExportsFolderDlgTitle,
				EstFileFilters.None,
				null,
				parent);
		}

		/// <summary> Shows the browse folder dialog, browser navigates to requested directory if that directory is extant and presents the extant 
		///  contents of the directory. Use of the browse folder dialog is generally reserved for a few cases (see also FolderBrowserDialog class docs): 
		///  (i) to relocate exports (TimeMaterialReport.cs/OpenExportFolderCommand); and (ii) to relocate attachments (EssentialAttachmentDialog.cs/AddDialog.cs).
		///  Dialogue provides option to create new directory. Directory may specify extant or non-extant directory.</summary>
		/// <param name="directory">	Full path of selected directory. </param>
		/// <param name="defaultFolder">Name of the default folder if <paramref name="directory"/> cannot be used. </param>
		/// <param name="title">		The validator title. </param>
		/// <param name="filter">		Specifies the file filter. </param>
		/// <param name="defaultExtension"> Specifies the extension that will be appended by default. </param>
		/// <param name="parent">       Reference to an instance of <see cref="System.Windows.Forms.IWin32Window"/> that represents the
		///  top-level window that will own the task dialog. If your program is based on Windows
		///  Presentation Foundation (WPF) and utilizes the System.Windows.Window class, you can
		///  use the helper class System.Windows.Interop.WindowInteropHelper to obtain the handle.</param>
		/// <returns> True if dialogue OK button was clicked, false if the dialogue was cancelled. Dialogue provides
		///  option to create new directory. Directory may specify extant or non-extant directory. If the directory parameter does not reference 
		///  a valid path, the nearest extant predecessor path will be subsituted. If no suitable initial folder can be found, the shared exports folder
		///  will be used, if this cannot be found (e.g. locked by administrative policy), the installed estimating datbase folder will be used.</returns>
		public static bool ShowBrowseFolderDialog(ref string directory,
			string defaultFolder,
			string title,
			EstFileFilters filter,
			string defaultExtension,
			IWin32Window parent)
		{
			// Rewrites directory to an existing folder, falling back to defaultFolder, before it
			// is used as the initial directory.
			EstimatingPathChecker.CheckInitialFolder(ref directory, defaultFolder);

			var openFileDlg = new EstFolderBrowserDialog();

			// Force usage of normal constanst and a valid path.
			openFileDlg.SetOptions(OpenFileNameOptions.HideReadOnly | OpenFileNameOptions.PathMustExist);
			// PathMustExist together with CheckInitialFolder keeps the initial directory one that
			// exists.
			openFileDlg.Title = title;
			openFileDlg.InitialDirectory = directory;
			openFileDlg.SetParent(parent);

			if (filter != EstFileFilters.None)
			{
				openFileDlg.SetFilter(filter);		// filter
				// The default extension only matters when a filter is set, so it is assigned only
				// in that case.
				openFileDlg.DefaultExtension = defaultExtension;
			}

			/***** DO NOT SET THE SELECTED FILENAME, IT WILL MAKE THE DIRECTORY INVALID *****/

			// Show the dialog.
			if (!openFileDlg.Show())
			{
				return false;
			}

			// On cancel directory keeps the value from CheckInitialFolder, which may differ from
			// what the caller passed in.
			directory = openFileDlg.SelectedDirectory;

			return true;
		}

		/// <summary> Shows an open attachment dialog. </summary>
		/// <param name="directory">		[out] Directory containing selected <paramref name="selectedFile"/>. </param>
		/// <param name="selectedFile">		[out] An unitialized or extant file which the dialogue will present to the user upon startup. If the selectedFile
		///  string value is empty or if the file specified by selectedFile refers to no extant file (e.g. 'JoblogReport.doc'), then the text type file 
		///  (e.g 'JoblogReport.txt') initial  selection then be obtained using the mechanism present to find the initial directory selection (i.e. in the 
		///  example above, 'C:\Program Files\Sage\Bid Express\v3.0\Data\JoblogReport.txt' will be found. If none of these options yields an extant file, the first
		///  item in the extant directory's collection of file names will be substituted. The directory value (e.g. 'C:\Program Files\Sage\Bid Express\v3.0\Data')
		///  parameter must be a valid extant directory, directory checking mechanism will return the inputted directory value unchanged. Use this function when you
		///  need to get the name the file open attachments dialog (e.g. Essential Attachment Dialog, CommandButtonAttachment.cs)</param>
		///  <param name="parent"> Reference to an instance of <see cref="System.Windows.Forms.IWin32Window"/> that represents the
		///  top-level window that will own the task dialog. If your program is based on Windows
		///  Presentation Foundation (WPF) and utilizes the System.Windows.Window class, you can
		///  use the helper class System.Windows.Interop.WindowInteropHelper to obtain the handle.</param>
		/// <returns> True if an item is selected, false if the dialog is canceled. </returns>
		public static bool ShowOpenFileAttachmentDialog(ref string directory, ref string selectedFile, IWin32Window parent)
		{
			// Attachments have no default folder, so only the caller's directory is tried.
			using (var openFileDlg = new EstOpenFileDialog())
			{
				openFileDlg.SetOptions(OpenFileNameOptions.HideReadOnly | OpenFileNameOptions.PathMustExist | OpenFileNameOptions.ShareAware);
				openFileDlg.SetFilter(EstFileFilters.CommonAttachments);
				openFileDlg.Title = Strings.SelecAttachmentsFileDlgTitle;
				openFileDlg.SetParent(parent);

				// Passing string.Empty means the fallback chain starts after the default-folder
				// step.
				return ShowOpenFileDialog(openFileDlg, ref directory, ref selectedFile, string.Empty);
			}
		}

		/// <summary> Shows a save text file dialog. </summary>
		/// <param name="directory">	[out] Directory containing selected <paramref name="selectedFile"/>. </param>
		/// <param name="selectedFile">	[out] An unitialized or extant file which the dialogue will present to the user upon startup. If the selectedFile
		///  string value is empty or if the file specified by selectedFile refers to no extant file (e.g. 'JoblogReport.doc', which has  
		///  an extension, but which does not refer to an extant file), then the text type file (e.g 'JoblogReport.txt') initial selection then be obtained by 
		///  using the mechanism present to find the initial directory selection (i.e. in the example above, 'C:\Program Files\Sage\Bid Express\v3.0\Data
		///  \JoblogReport.txt' will be found. If none of these options yields an extant file, the first item in the extant directory's collection of file names 
		///  will be substituted. The directory string value (e.g. 'C:\Program Files\Sage\Bid Express\v3.0\Data') parameter must be a valid extant directory, 
		///  directory checking mechanism will return the inputted directory value unchanged. Use this function when you need to get the name of 
		///  the file in Text File (*.txt) format for saving, domain usually limited to functions which export tabular data to TXT format.</param>
		/// <param name="parent"> Reference to an instance of <see cref="System.Windows.Forms.IWin32Window"/> that represents the
		///  top-level window that will own the task dialog. If your program is based on Windows
		///  Presentation Foundation (WPF) and utilizes the System.Windows.Window class, you can
		///  use the helper class System.Windows.Interop.WindowInteropHelper to obtain the handle.</param>
		/// <returns> True if an item is selected, false if the dialog is canceled. </returns>
		public static bool ShowSaveTextFileDialog(ref string directory, ref string selectedFile, IWin32Window parent)
		{
			using (var saveFileDlg = new EstSaveFileDialog())
			{
				saveFileDlg.SetOptions(OpenFileNameOptions.HideReadOnly | OpenFileNameOptions.PathMustExist | OpenFileNameOptions.ShareAware);
				saveFileDlg.SetFilter(DefaultFileFilters.Text);
				saveFileDlg.Title = Strings.SelectTextFileDlgTitle;
				saveFileDlg.SetParent(parent);

				// Read once into a local because each access goes through the configuration store.
				string exportsFolder = EstConfiguration.ExportsFolder; // Use aggregation, single call to PropertyBag, already checked

				return ShowSaveFileDialog(saveFileDlg, ref directory, ref selectedFile, exportsFolder);
			}
		}

		/// <summary> Shows a browse image file free-form dialog. Function provides user option to save selected file in platform extant
		///  file formats. Suggests Bitmap format if showAllFormats = false.</summary>
		/// <remarks> Important: You MUST use <paramref name="selectedFilterIndex"/> AND <paramref name="selectedFileExtension"/> to select the
		///  file appropriate for <seealso cref="System.Drawing.Image.Save(string, System.Drawing.Imaging.ImageFormat)"/> built-in file format.</remarks>
		/// <param name="directory">			[out] Directory containing selected <paramref name="selectedFile"/>. </param>
		/// <param name="selectedFile">			[in] An unitialized or extant file which the dialogue will present to the user upon startup.
		///  <para/>If the selectedFile string value is empty or if the file specified by selectedFile refers to no extant file (e.g. 'Image1.jpg'), then the
		///  image source file (e.g 'SourceImage3.bmp') initial selection then be obtained using the mechanism present to find the initial directory
		///  selection (i.e. in the example above, 'C:\Program Files\Sage\Bid Express\v3.0\Data\Image3.png' will be found. If none of these options yields
		///  an extant file, the first item in the extant directory's collection of file names will be substituted. The directory value (e.g. 'C:\Program
		///  Files\Sage\Bid Express\v3.0\Data') parameter must be a valid extant directory, directory checking mechanism will return the inputted directory
		///  value unchanged.</param>
		/// <param name="showAllFormats">		Use <see langword="true"/> to indicate that a "Save as type" menu for all built-in file formats will be
		///  offered to the user, <para/> false to display a "Save as type" menu with a Bitmap format as the only format option. Bitmap format is
		///  suggested by <see cref="M:System.Drawing.Bitmap.Save(string, System.Drawing.Imaging.ImageFormat)"/> as the most flexible and versatile
		///  compressed image format. <para/>An explicit disclaimer and instructions for use of <paramref name="selectedFilterIndex"/> and
		///  <paramref name="selectedFileExtension"/> are presented in the <paramref name="selectedFile"/> parameter.</param>
		/// <param name="selectedFilterIndex">	[in,out] An index to the built-in file format (e.g. ImageFormat.Gif = 2) to be used on a file save operation.
		///  <para/> The value may be passed as built-in file format which should appear by default in the file select combobox. If used the selectFilterIndex 
		///  value must be less than the array length of the file filters demanded by the showAllFormats paramter (e.g. 2 if showAllFormats = false and Gif file
		///  type is desired).</param>
		/// <param name="selectedFileExtension"> [in,out] The selected directory files show this filter's contents. The file extension desired corresponding to 
		///  the <see cref="System.Drawing.Imaging.ImageFormat"/> desired on output (e.g. *.gif NOTE: <b>selectedFileExtension</b> value must contain two and only
		///  two characters or the function shall burp). <para/> The selectedFileExtension, if used, must correspond to file extension desired
		///  corresponding to the <see cref="System.Drawing.Imaging.ImageFormat"/> desired on output (e.g. *.gif OR *.bmp interpret as text as two letters
		///  and one asterik). If user does not make any changes the return value is guaranteed to be correct; if user does make changes be sure to use 
		///  FileNameExtension which delivers what they want. An explicit disclaimer and instructions for use of selectedFilterIndex and selectedFileExtension 
		///  are presented in the Remarks section. After you're invoked these Remarks you MUST see code in BidWinMain_Menu.cs ShowMenuImage, read the pre-
		///  amble code for the indicated method which is entitled ImageFormat; and you MUST also review code in MessageBehavior.cs CmdWP_SaveImage_Execute 
		///  and its method body.</param>
		/// <param name="parent"> Reference to an instance of <see cref="System.Windows.Forms.IWin32Window"/> that represents the
		///  top-level window that will own the task dialog. If your program is based on Windows
		///  Presentation Foundation (WPF) and utilizes the System.Windows.Window class, you can
		///  use the helper class System.Windows.Interop.WindowInteropHelper to obtain the handle.</param>
		/// <returns> True if an item is selected, false if the dialog is canceled. </returns>
		public static bool ShowSaveImageDialog(
			ref string directory,
			ref string selectedFile,
			bool showAllFormats,
			out int selectedFilterIndex,
			out string selectedFileExtension,
			IWin32Window parent)
		{
			// Set before the dialog so cancel leaves -1 and empty in the out values.
			selectedFilterIndex = -1;
			selectedFileExtension = string.Empty;

			using (var saveFileDlg = new EstSaveFileDialog())
			{
				// OverwritePrompt is set here but not in the text dialog, which also sets
				// ShareAware instead.
				saveFileDlg.SetOptions(OpenFileNameOptions.OverwritePrompt | OpenFileNameOptions.HideReadOnly | OpenFileNameOptions.PathMustExist);
				saveFileDlg.SetParent(parent);
				// FilterIndex from the dialog indexes into whichever filter is chosen here, so
				// callers must read it against showAllFormats.
				saveFileDlg.SetFilter(showAllFormats ? DefaultFileFilters.AllImages : DefaultFileFilters.Bmp);
				saveFileDlg.Title = Strings.SelectImageDlgTitle;

				string exportsFolder = EstConfiguration.ExportsFolder; // Use aggregation, single call to PropertyBag, already checked

				if (!ShowSaveFileDialog(saveFileDlg, ref directory, ref selectedFile, exportsFolder))
				{
					return false;
				}

				// FilterIndex is read only after OK; callers rely on it together with the
				// extension to pick the image format.
				selectedFilterIndex = saveFileDlg.FilterIndex;
				selectedFileExtension = saveFileDlg.FileNameExtension;

				return true;
			}
		}

		/// <summary> Shows a PDF Report save file dialog. </summary>
		/// <param name="directory">	[in,out] Directory containing selected <paramref name="selectedFile"/>. </param>
		/// <param name="selectedFile">	[in,out] The selectedFile string value interacts with the 
		///  directory string. If the selectedFile string value is empty or if the file specified by selectedFile refers 
		///  to no extant file (e.g. 'HoursInvoice.pdf', which is a *.pdf file), then the *.pdf file (e.g 'HoursInvoice.pdf') initial selection then be obtained by 
		///  using the mechanism present to find the initial directory selection (i.e. in the example above, 'C:\Program Files\Sage\Bid Express\v3.0\Data
		///  \BidExpressExport.pdf' will be found. If none of these options yields an extant file, the first item in the extant directory's collection of file names 
		///  will be substituted. The directory string value (e.g. 'C:\Program Files\Sage\Bid Express\v3.0\Data') parameter must be a valid extant directory, 
		///  directory checking mechanism will return the inputted directory value unchanged. Use this function when you need to get the name of 
		///  the file in PDF File (*.pdf) format for saving, domain usually limited to functions which export tabular data to PDF format.</param>
		/// <param name="parent"> Reference to an instance of <see cref="System.Windows.Forms.IWin32Window"/> that represents the
		///  top-level window that will own the task dialog. If your program is based on Windows
		///  Presentation Foundation (WPF) and utilizes the System.Windows.Window class, you can
		///  use the helper class System.Windows.Interop.WindowInteropHelper to obtain the handle.</param>
		/// <returns> True if an item is selected, false if the dialog is canceled. </returns>
		public static bool ShowSaveEstimatingReportDialog(ref string directory, ref string selectedFile, IWin32Window parent)
		{
			return ShowSaveReportDialog(EstFileFilters.EstimatingReport, ref directory, ref selectedFile, parent);
		}

		/// <summary> Shows a save file dialog. </summary>
		/// <param name="saveFileDlg">	SaveFileDialog instance. </param>
		/// <param name="directory">	[in,out] Directory containing selected <paramref name="selectedFile"/>. </param>
		/// <param name="selectedFile">	[in,out] An unitialized or extant file which the dialogue will present to the user upon startup.
		///  <para/>If the selectedFile string value is empty or if the file specified by selectedFile refers to no extant file (e.g. 'Image1.jpg'), then the
		///  image source file (e.g 'SourceImage3.bmp') initial selection then be obtained using the mechanism present to find the initial directory
		///  selection (i.e. in the example above, 'C:\Users\Public\Pictures\image.bmp' will be found. If none of these options yields
		///  an extant file, the first item in the extant directory's collection of file names will be substituted. The directory value (e.g. 'C:\Users\Public\Pictures')).</param>
		/// <param name="defaultFolder"> Name of the default folder if <paramref name="directory"/> cannot be used. </param>
		/// <returns> True if an item is selected, false if the dialog is canceled. </returns>
		public static bool ShowSaveFileDialog(EstSaveFileDialog saveFileDlg, ref string directory, ref string selectedFile, string defaultFolder)
		{
			if (saveFileDlg == null)
			{
				return false;
			}

			// When CheckPaths is off, directory and selectedFile go to the dialog exactly as
			// given.
			if (saveFileDlg.CheckPaths)
			{
				EstimatingPathChecker.CheckInitialFolder(ref directory, ref selectedFile, defaultFolder);
			}

			saveFileDlg.InitialDirectory = directory;
			saveFileDlg.FileName = selectedFile;

			if (!saveFileDlg.Show())
			{
				// Cancel clears selectedFile but keeps the possibly adjusted directory.
				selectedFile = string.Empty;
				return false;
			}

			// Both outputs are overwritten only on OK.
			directory = saveFileDlg.SelectedDirectory;
			selectedFile = saveFileDlg.FileName;

			return true;
		}

		/// <summary> Shows a save dialog with a PDF report filter. </summary>
		/// <param name="filter">		The report file filter. </param>
		/// <param name="directory">	[in,out] Directory containing selected <paramref name="selectedFile"/>. </param>
		/// <param name="selectedFile">	[in,out] An unitialized or extant file which the dialogue will present to the user upon startup.
		///  <para/>If the selectedFile string value is empty or if the file specified by selectedFile refers to no extant file (e.g. 'MyReport.pdf'), then the
		///  image source file (e.g 'MyReport.pdf') initial selection then be obtained using the mechanism present to find the initial directory
		///  selection (i.e. in the example above, 'C:\Users\Public\Pictures' will be found. If none of these options yields
		///  an extant file, the first item in the extant directory's collection of file names will be substituted. The directory value (e.g. 'C:\Users\Public\Pictures'))).</param>
		/// <param name="parent"> Reference to an instance of <see cref="System.Windows.Forms.IWin32Window"/> that represents the
		///  top-level window that will own the task dialog. If your program is based on Windows
		///  Presentation Foundation (WPF) and utilizes the System.Windows.Window class, you can
		///  use the helper class System.Windows.Interop.WindowInteropHelper to obtain the handle.</param>
		/// <returns> True if an item is selected, false if the dialog is canceled. </returns>
		private static bool ShowSaveReportDialog(
			EstFileFilters filter,
			ref string directory,
			ref string selectedFile,
			IWin32Window parent)
		{
			bool isEstimatingReport = filter == EstFileFilters.EstimatingReport;
			// The constructor flag is tied to the report filter, which also decides whether help
			// is wired below.
			using (var saveFileDlg = new EstSaveFileDialog(isEstimatingReport))
			{
				// Handle help.
				if (isEstimatingReport)
				{
					// Subscribing to a dialog that is disposed at the end of the using block, so
					// no unsubscribe is needed.
					saveFileDlg.HelpRequested += SaveReportDlg_HelpRequested;
				}

				saveFileDlg.SetOptions(OpenFileNameOptions.OverwritePrompt | OpenFileNameOptions.HideReadOnly | OpenFileNameOptions.ExtensionDifferent);
				saveFileDlg.SetFilter(filter);
				// Given without a dot, as the dialog's default extension expects.
				saveFileDlg.DefaultExtension = "pdf";
				saveFileDlg.Title = Strings.SelectReportDlgTitle;
				saveFileDlg.SetParent(parent);

				string exportsFolder = EstConfiguration.ExportsFolder; // Use aggregation, single call to PropertyBag, already checked
				if (!ShowSaveFileDialog(saveFileDlg, ref directory, ref selectedFile, exportsFolder))
				{
					return false;
				}

				// Only a confirmed save changes the stored exports folder, so the next dialog
				// opens where the last report was saved.
				EstConfiguration.ExportsFolder = directory;
				return true;
			}
		}

		private static void SaveReportDlg_HelpRequested(object sender, EventArgs e)
		{
			// The help topic identifier must match the published help; it is not checked at
			// compile time.
			WebHelpInvoker.InvokeWebHelp("hidd_saverpt_helpdlgid");
		}

		/// <summary> Shows an open dialog. </summary>
		/// <param name="openFileDlg">	The open file dialog . </param>
		/// <param name="directory">	[in,out] Directory containing selected <paramref name="selectedFile"/>. </param>
		/// <param name="selectedFile">	[in,out] An unitialized or extant file which the dialogue will present to the user upon startup.
		///  <para/>If the selectedFile string value is empty or if the file specified by selectedFile refers to no extant file (e.g. 'Estimate.pee'), then the
		///  image source file (e.g 'Estimate.pee') initial selection then be obtained using the mechanism present to find the initial directory
		///  selection (i.e. in the example above, 'C:\Users\Public\Documents' will be found. If none of these options yields
		///  an extant file, the first item in the extant directory's collection of file names will be substituted. The directory value (e.g. 'C:\Users\Public\Documents')).</param>
		/// <param name="defaultFolder"> Pathname of the default folder. </param>
		/// <returns> True if an item is selected, false if the dialog is canceled. </returns>
		private static bool ShowOpenFileDialog(EstOpenFileDialog openFileDlg, ref string directory, ref string selectedFile, string defaultFolder)
		{
			if (openFileDlg == null)
			{
				return false;
			}

			if (openFileDlg.CheckPaths)
			{
				EstimatingPathChecker.CheckInitialFolder(ref directory, ref selectedFile, defaultFolder);
			}

			openFileDlg.InitialDirectory = directory;
			openFileDlg.FileName = selectedFile;

			if (!openFileDlg.Show())
			{
				// Mirrors ShowSaveFileDialog: cancel clears the file and keeps the adjusted
				// directory.
				selectedFile = string.Empty;
				return false;
			}

			directory = openFileDlg.SelectedDirectory;
			selectedFile = openFileDlg.FileName;

			return true;
		}
	}
}
