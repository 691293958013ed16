// Stand-in for the product's WAF fork's file dialog service (IFileDialogService, FileType, FileDialogResult and its MEF-exported WPF implementation).
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace System.Waf.Applications.Services
{
    public interface IFileDialogService
    {
        FileDialogResult ShowOpenFileDialog(FileType fileType);
        FileDialogResult ShowSaveFileDialog(FileType fileType, string defaultFileName, string initialDirectory = null);
    }

    public class FileType
    {
        public FileType(string description, string fileExtension)
        {
            Description = description;
            FileExtension = fileExtension;
        }

        public string Description { get; }
        public string FileExtension { get; }
    }

    public class FileDialogResult
    {
        public FileDialogResult() { }

        public FileDialogResult(string fileName, FileType selectedFileType)
        {
            FileName = fileName;
            SelectedFileType = selectedFileType;
        }

        public string FileName { get; }
        public FileType SelectedFileType { get; }

        /// <summary>False when the user cancelled the dialog.</summary>
        public bool IsValid => FileName != null && SelectedFileType != null;
    }

    [Export(typeof(IFileDialogService))]
    public class FileDialogService : IFileDialogService
    {
        public FileDialogResult ShowOpenFileDialog(FileType fileType) =>
            Show(new OpenFileDialog { CheckFileExists = true }, fileType);

        public FileDialogResult ShowSaveFileDialog(FileType fileType, string defaultFileName, string initialDirectory = null) =>
            Show(new SaveFileDialog { OverwritePrompt = true, FileName = defaultFileName ?? "", InitialDirectory = initialDirectory ?? "" }, fileType);

        /// <summary>The dialog is passed as object so that no signature here names a WPF type: MEF can then scan
        /// this assembly where WPF is missing (Mono).</summary>
        private static FileDialogResult Show(object fileDialog, FileType fileType)
        {
            if (fileType == null) throw new ArgumentNullException(nameof(fileType));
            var dialog = (FileDialog)fileDialog;
            dialog.Filter = fileType.Description + "|*" + fileType.FileExtension;
            dialog.DefaultExt = fileType.FileExtension;
            dialog.AddExtension = true;
            return dialog.ShowDialog() == true ? new FileDialogResult(dialog.FileName, fileType) : new FileDialogResult();
        }
    }
}
