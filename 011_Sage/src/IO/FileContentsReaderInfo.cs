using System.IO;

namespace Sage.IO
{
    /// <summary>
    /// Describes the file a FileContentsReader reads: which file, which extensions count as plain
    /// or encrypted, and whether streams are cached. By default the file is read as plain data.
    /// </summary>
    public class FileContentsReaderInfo
    {
        public FileContentsReaderInfo(string targetFile)
        {
            this.TargetFile = targetFile;
            this.UnEncryptedFileExtension = Path.GetExtension(targetFile);
        }

        public string TargetFile { get; }

        public bool CacheFileStream { get; set; }

        public bool ProcessUnEncryptedFiles { get; set; } = true;

        public bool ProcessEncryptedFiles { get; set; }

        public string UnEncryptedFileExtension { get; set; }

        public string EncryptedFileExtension { get; set; }
    }
}
