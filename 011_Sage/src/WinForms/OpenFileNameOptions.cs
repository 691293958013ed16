using System;

namespace Sage.WinForms
{
	/// <summary>
	/// The flags that can be passed to the ShowDialog method.  These flags match those
	/// expected by the FileOpenDialog structure.  
	/// </summary>
	/// <remarks>
	/// <para>
	/// These flags are specified concerning file names: OFN_
	/// </para>
	/// </remarks>
	[Flags]
	public enum OpenFileNameOptions : uint
	{
		/// <summary>
		/// The type is uint because these values are passed as the native OFN_ flag word, so every
		/// bit must keep its Win32 position. Adding or renumbering a member changes the dialog's
		/// behaviour, not just the name. Flags combine with bitwise OR, and None passes no flags so
		/// the dialog uses its defaults. EnableHook, EnableTemplate and EnableTemplateHandle only
		/// work when the matching hook or template member is filled in. AllowMultipleFileSelections
		/// changes the format of the returned name buffer, and it gives the old-style interface
		/// unless Explorer is also set. FileMustExist implies PathMustExist, so setting the first
		/// alone still validates the path. NoLongNames and LongNames only affect old-style dialogs.
		/// Several of these flags only apply to the Save dialog, including OverwritePrompt,
		/// CreatePrompt and NoReadOnlyReturn. Others only apply to the Open dialog, including
		/// AllowMultipleFileSelections and FileMustExist. A flag that does not apply to the dialog
		/// being shown has no effect.
		/// </summary>
		None = 0,

		/// <summary>
		/// Causes the Read Only check box to be selected initially when the dialog box is created. 
		/// This flag indicates the state of the Read Only check box when the dialog box is closed. 
		/// </summary>
		ReadOnly = 0x00000001,

		/// <summary>
		/// Causes the Save As dialog box to generate a message box if the selected file already exists. 
		/// </summary>
		OverwritePrompt = 0x00000002,

		/// <summary>
		/// Hides the Read Only check box. 
		/// </summary>
		HideReadOnly = 0x00000004,

		/// <summary>
		/// Restores the current directory to its original value if the user changed the directory 
		/// while searching for files. 
		/// </summary>
		NoChangeDirectory = 0x00000008,

		/// <summary>
		/// Causes the dialog box to display the Help button. 
		/// </summary>
		ShowHelp = 0x00000010,

		/// <summary>
		/// Enables the hook function specified in the Hook member.  You must specify this 
		/// flag to use the hook function.
		/// </summary>
		EnableHook = 0x00000020,
		/// <summary>
		/// Indicates that the template member names a dialog box template resource.
		/// </summary>
		EnableTemplate = 0x00000040,

		/// <summary>
		/// The template is specified in the resource whose handle is stored in 
		/// the hInstance member.
		/// </summary>
		EnableTemplateHandle = 0x00000080,

		/// <summary>
		/// Allows invalid characters in the returned file name.
		/// </summary>
		NoValidate = 0x00000100,


		/// <summary>
		/// Causes the File Name combo box in the File Open dialog box to allow multiple 
		/// selections. If you also set the Explorer flag, the File Open dialog box uses 
		/// the Explorer-style user interface; otherwise, it uses the old-style user interface. 
		/// </summary>
		AllowMultipleFileSelections = 0x00000200,

		/// <summary>
		/// After you set this flag, the Windows File Open dialog box returns the special value 
		/// OFN_EXTENSIONDIFFERENT if the user specifies a file name extension that is different 
		/// from the file name extension specified by the DefExt member. 
		///  
		/// Although an application may use this return value for any purpose, 
		/// the main use is to recognize paths where file types saved in the application do not 
		/// match the selected file type and may require unique handling by the application.
		/// </summary>
		ExtensionDifferent = 0x00000400,

		/// <summary>
		/// Requires the user to type only valid paths and file names. If the user enters an 
		/// invalid path, the dialog box displays a warning in a message box.
		/// </summary>
		PathMustExist = 0x00000800,

		/// <summary>
		/// Requires the user to specify an existing file name. The File Name edit box receives 
		/// the complete path and file name, and the string can be a UNC (Universal Naming Convention) 
		/// name. If this flag is set and the user specifies an invalid file name, the dialog 
		/// box procedure displays a warning in a message box. If this flag is set, the 
		/// PathMustExist flag is also set. This ensures that if an invalid path name is entered, 
		/// the warning message makes sense. The user can click Cancel to close the dialog box 
		/// and select a new name. 
		/// </summary>
		FileMustExist = 0x00001000,

		/// <summary>
		/// If the user specifies a file that does not exist, this flag causes the dialog box 
		/// procedure to ask the user whether or not to create the file. 
		/// If the user chooses to create the file, the dialog box closes and the lpstrFile 
		/// buffer returns the specified name; 
		/// otherwise, the dialog box remains open. 
		/// If you use this flag with the AllowMultipleFileSelections flag, the user can specify 
		/// only one nonexistent file, which is returned unless the user cancels the dialog box. 
		/// In that case, the return value is zero. 
		/// </summary>
		CreatePrompt = 0x00002000,

		/// <summary>
		/// Specifies that returning an OpenFileName-sharing violation value from the hook 
		/// function ignores the sharing violation. Returning this value from the hook function 
		/// notifies the dialog box function that it should return a value that directs the 
		/// calling application to ignore the violation. Otherwise, by default, the dialog box 
		/// function allows (and the calling application should attempt) retries when 
		/// sharing violations occur. 
		/// </summary>
		ShareAware = 0x00004000,

		/// <summary>
		/// Specifies that the returned file does not have the Read Only check box selected, and 
		/// is not in a write-protected directory. Normally, the OFN_READONLY flag is 
		/// turned off by default, but it is set when the dialog comes up if the default file 
		/// is marked read-only or lives in a write-protected directory. 
		/// If this flag is set when the dialog comes up, 
		/// then the dialog box makes sure the file is writable and 
		/// is not in a write-protected directory, 
		/// changing the working directory if necessary. 
		/// </summary>
		NoReadOnlyReturn = 0x00008000,

		/// <summary>
		/// Specifies that the file is not created before the dialog box is closed, so the 
		/// dialog box does not test for write protection, a full disk or an open drive door.
		/// </summary>
		NotesFileCreate = 0x00010000,

		/// <summary>
		/// Hides and disables the Network button
		/// </summary>
		NoNetworkButton = 0x00020000,

		/// <summary>
		/// For old-style dialog boxes, causes the dialog box to use short file names 
		/// (8.3 MS-DOS convention). 
		/// </summary>
		NoLongNames = 0x00040000,

		/// <summary>
		/// Specifies the Explorer-style user interface. 
		/// </summary>
		Explorer = 0x00080000,

		/// <summary>
		/// When the user chooses a shortcut, the shortcut's own (.lnk) file name is returned 
		/// instead of the name of the file it refers to. 
		/// </summary>
		NoDereferenceLinks = 0x00100000,

		/// <summary>
		/// For old-style dialog boxes, causes the dialog box to use long file names.
		/// </summary>
		LongNames = 0x00200000,

		/// <summary>
		/// The lpfnHook function receives OpenFileName notification messages 
		/// </summary>
		EnableIncludeNotify = 0x00400000,

		/// <summary>
		/// Enables the sizing handle on the resizable common save dialog box.
		/// </summary>
		EnableSizing = 0x00800000
	}
}
