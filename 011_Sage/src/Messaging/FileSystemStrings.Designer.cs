namespace Sage.Messaging {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class FileSystemStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FileSystemStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Sage.Messaging.FileSystemStrings", typeof(FileSystemStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string BrowseVistaFileWinTaskDlg {
            get {
                return ResourceManager.GetString("BrowseVistaFileWinTaskDlg", resourceCulture);
            }
        }
        
        internal static string BrowseVistaFileWinTaskDlg_Content {
            get {
                return ResourceManager.GetString("BrowseVistaFileWinTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string BrowseVistaFileWinTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("BrowseVistaFileWinTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string CreateDirectoryFailedTaskDlg {
            get {
                return ResourceManager.GetString("CreateDirectoryFailedTaskDlg", resourceCulture);
            }
        }
        
        internal static string CreateDirectoryFailedTaskDlg_Content {
            get {
                return ResourceManager.GetString("CreateDirectoryFailedTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string CreateDirectoryFailedTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("CreateDirectoryFailedTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string DirectoryNotFoundNoCreateTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("DirectoryNotFoundNoCreateTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string DirectoryNotFoundTaskDlg {
            get {
                return ResourceManager.GetString("DirectoryNotFoundTaskDlg", resourceCulture);
            }
        }
        
        internal static string DirectoryNotFoundTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("DirectoryNotFoundTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string EmptyPath {
            get {
                return ResourceManager.GetString("EmptyPath", resourceCulture);
            }
        }
        
        internal static string FilenameNoDirectoryTaskDlg {
            get {
                return ResourceManager.GetString("FilenameNoDirectoryTaskDlg", resourceCulture);
            }
        }
        
        internal static string FilenameNoDirectoryTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("FilenameNoDirectoryTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string FileNotFoundTaskDlg {
            get {
                return ResourceManager.GetString("FileNotFoundTaskDlg", resourceCulture);
            }
        }
        
        internal static string FileNotFoundTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("FileNotFoundTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string GenericFile_ExpandedInformation {
            get {
                return ResourceManager.GetString("GenericFile_ExpandedInformation", resourceCulture);
            }
        }
        
        internal static string GenericFileWinTaskDlg_ExpandedInformation {
            get {
                return ResourceManager.GetString("GenericFileWinTaskDlg_ExpandedInformation", resourceCulture);
            }
        }
        
        internal static string InvalidCharsInFilenameTaskDlg {
            get {
                return ResourceManager.GetString("InvalidCharsInFilenameTaskDlg", resourceCulture);
            }
        }
        
        internal static string InvalidCharsInFilenameTaskDlg_Content {
            get {
                return ResourceManager.GetString("InvalidCharsInFilenameTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string InvalidCharsInFilenameTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("InvalidCharsInFilenameTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string InvalidCharsInPathTaskDlg {
            get {
                return ResourceManager.GetString("InvalidCharsInPathTaskDlg", resourceCulture);
            }
        }
        
        internal static string InvalidCharsInPathTaskDlg_Content {
            get {
                return ResourceManager.GetString("InvalidCharsInPathTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string InvalidCharsInPathTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("InvalidCharsInPathTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string InvalidFileExtensionTaskDlg {
            get {
                return ResourceManager.GetString("InvalidFileExtensionTaskDlg", resourceCulture);
            }
        }
        
        internal static string InvalidFileExtensionTaskDlg_Content {
            get {
                return ResourceManager.GetString("InvalidFileExtensionTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string InvalidFileExtensionTaskDlg_ExpandedInformation {
            get {
                return ResourceManager.GetString("InvalidFileExtensionTaskDlg_ExpandedInformation", resourceCulture);
            }
        }
        
        internal static string InvalidFileExtensionTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("InvalidFileExtensionTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string InvalidFileExtensionTaskDlgOpenFile_ExpandedInformation {
            get {
                return ResourceManager.GetString("InvalidFileExtensionTaskDlgOpenFile_ExpandedInformation", resourceCulture);
            }
        }
        
        internal static string InvalidFileExtensionTaskDlgSaveFile_ExpandedInformation {
            get {
                return ResourceManager.GetString("InvalidFileExtensionTaskDlgSaveFile_ExpandedInformation", resourceCulture);
            }
        }
        
        internal static string InvalidFilenameTaskDlg {
            get {
                return ResourceManager.GetString("InvalidFilenameTaskDlg", resourceCulture);
            }
        }
        
        internal static string InvalidFilenameTaskDlg_Content {
            get {
                return ResourceManager.GetString("InvalidFilenameTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string InvalidFilenameTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("InvalidFilenameTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string InvalidPathFileTaskDlg {
            get {
                return ResourceManager.GetString("InvalidPathFileTaskDlg", resourceCulture);
            }
        }
        
        internal static string InvalidPathFileTaskDlg_Content {
            get {
                return ResourceManager.GetString("InvalidPathFileTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string InvalidPathFileTaskDlg_ExpandedInformation {
            get {
                return ResourceManager.GetString("InvalidPathFileTaskDlg_ExpandedInformation", resourceCulture);
            }
        }
        
        internal static string InvalidPathFileTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("InvalidPathFileTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string NoAdditionalErrorMessage {
            get {
                return ResourceManager.GetString("NoAdditionalErrorMessage", resourceCulture);
            }
        }
        
        internal static string OpenSaveBrowseNonVistaTaskDlg {
            get {
                return ResourceManager.GetString("OpenSaveBrowseNonVistaTaskDlg", resourceCulture);
            }
        }
        
        internal static string OpenSaveBrowseNonVistaTaskDlg_Content {
            get {
                return ResourceManager.GetString("OpenSaveBrowseNonVistaTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string OpenSaveBrowseNonVistaTaskDlg_ExpandedInformation {
            get {
                return ResourceManager.GetString("OpenSaveBrowseNonVistaTaskDlg_ExpandedInformation", resourceCulture);
            }
        }
        
        internal static string OpenSaveBrowseNonVistaTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("OpenSaveBrowseNonVistaTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string OpenVistaFileWinTaskDlg {
            get {
                return ResourceManager.GetString("OpenVistaFileWinTaskDlg", resourceCulture);
            }
        }
        
        internal static string OpenVistaFileWinTaskDlg_Content {
            get {
                return ResourceManager.GetString("OpenVistaFileWinTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string OpenVistaFileWinTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("OpenVistaFileWinTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string PathBlankTaskDlg {
            get {
                return ResourceManager.GetString("PathBlankTaskDlg", resourceCulture);
            }
        }
        
        internal static string PathBlankTaskDlg_Content {
            get {
                return ResourceManager.GetString("PathBlankTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string PathBlankTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("PathBlankTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string PathTooLongTaskDlg {
            get {
                return ResourceManager.GetString("PathTooLongTaskDlg", resourceCulture);
            }
        }
        
        internal static string PathTooLongTaskDlg_Content {
            get {
                return ResourceManager.GetString("PathTooLongTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string PathTooLongTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("PathTooLongTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string SaveVistaFileWinTaskDlg {
            get {
                return ResourceManager.GetString("SaveVistaFileWinTaskDlg", resourceCulture);
            }
        }
        
        internal static string SaveVistaFileWinTaskDlg_Content {
            get {
                return ResourceManager.GetString("SaveVistaFileWinTaskDlg_Content", resourceCulture);
            }
        }
        
        internal static string SaveVistaFileWinTaskDlg_MainInstruction {
            get {
                return ResourceManager.GetString("SaveVistaFileWinTaskDlg_MainInstruction", resourceCulture);
            }
        }
        
        internal static string TryAgain {
            get {
                return ResourceManager.GetString("TryAgain", resourceCulture);
            }
        }
        
        internal static string ValidFileExtensionsInclude {
            get {
                return ResourceManager.GetString("ValidFileExtensionsInclude", resourceCulture);
            }
        }
    }
}
