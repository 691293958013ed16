using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Sage.IO
{
    public static class UnzipHelper
    {
        /// <summary>
        /// Unzips a zip file to a specified directory
        /// </summary>
        /// <param name="fullPathZipFileName">The fully qualified path and file name of the zip archive</param>
        /// <param name="targetDirectory">The fully qualified target directory to expand the zip archive to</param>
        /// <remarks>This method creates the target directory if it does not already exist</remarks>
        public static void UnzipToDirectory(string fullPathZipFileName, string targetDirectory)
        {
            // A null password means the archive is read without a password.
            UnzipToDirectory(fullPathZipFileName, targetDirectory, null);
        }
        
        /// <summary>
        /// Unzips a zip file to a specified directory
        /// </summary>
        /// <param name="fullPathZipFileName">The fully qualified path and file name of the zip archive</param>
        /// <param name="targetDirectory">The fully qualified target directory to expand the zip archive to</param>
        /// <param name="password">A Password for the Zip file</param>
        /// <remarks>This method creates the target directory if it does not already exist</remarks>
        public static void UnzipToDirectory(string fullPathZipFileName, string targetDirectory, string password)
        {
            // The file-based overload opens the stream itself and closes it when extraction ends.
            using (var stream = File.OpenRead(fullPathZipFileName))
            {
                UnzipToDirectory(stream, targetDirectory, password);
            }
        }

        /// <summary>
        /// Unzips a zip stream to a specified directory
        /// </summary>
        /// <param name="sourceStream">The zip archive stream</param>
        /// <param name="targetDirectory">The fully qualified target directory to expand the zip archive to</param>
        /// <remarks>This method creates the target directory if it does not already exist</remarks>
        public static void UnzipToDirectory(Stream sourceStream, string targetDirectory)
        {
            UnzipToDirectory(sourceStream, targetDirectory, null);
        }
        
        /// <summary>
        /// Unzips a zip stream to a specified directory
        /// </summary>
        /// <param name="sourceStream">The zip archive stream</param>
        /// <param name="targetDirectory">The fully qualified target directory to expand the zip archive to</param>
        /// <param name="password">A Password for the Zip file</param>
        /// <remarks>This method creates the target directory if it does not already exist</remarks>
        public static void UnzipToDirectory(Stream sourceStream, string targetDirectory, string password)
        {
            // Create the output folder if it doesn't already exist
            if (!Directory.Exists(targetDirectory))
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(targetDirectory);
            }
            
            using (var stream = new ZipInputStream(sourceStream))
            {
                // set the password if it was provided
                if (!string.IsNullOrEmpty(password))
                    stream.Password = password;

                // Start unzipping zip file entries
                ZipEntry next;
                while ((next = stream.GetNextEntry()) != null)
                {
                    // create directories and skip obviously bad entries
                    var entryPath = GetEntryPath(targetDirectory, next.Name);
                    // Entries whose path resolves outside the target directory are skipped
                    // silently, with no error.
                    if (entryPath == null)
                    {
                        continue;
                    }
                    // A directory entry's path ends in a separator, so GetDirectoryName returns
                    // the directory itself. For example, "sub/" becomes "...\sub".
                    if (next.IsDirectory)
                    {
                        // test for situations \ sub-directories
                        Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
                    }
                    else if (next.Name.Length > 0)
                    {
                        // Archives may hold files without separate directory entries, so the
                        // parent folder is created here. File.Create overwrites an existing file.
                        Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
                        // Create target file path by combining the main target directory name and the extracted file entry name
                        using (FileStream targetFile = File.Create(entryPath))
                        {
                            // copy the entry
                            const int size = 2048;
                            var data = new byte[size];
                            while (true)
                            {
                                int byteCount = stream.Read(data, 0, data.Length);
                                if (byteCount > 0)
                                { 
                                    // we have more data to write
                                    targetFile.Write(data, 0, byteCount);
                                    if (byteCount > 0)
                                        continue;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the full path only if it stays under the target directory, otherwise null. For
        /// example, target "C:\out" with entry "..\x.txt" resolves to "C:\x.txt" and gives null.
        /// </summary>
        private static string GetEntryPath(string targetDirectory, string entryName)
        {
            var basePath = Path.GetFullPath(targetDirectory);
            // The trailing separator stops "C:\outside\a" from passing as being under "C:\out".
            // The later compare ignores case.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                basePath += Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(basePath, entryName));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }

        /// <summary>
        /// Unzips the source zip stream writing a specific file entry to a destination stream
        /// </summary>
        /// <param name="inputStream">The zip archive stream</param>
        /// <param name="outputStream">The destination stream to extract a zip entry to</param>
        /// <param name="entryName">The name of the enrty in the zip archive stream to extract</param>
        public static void UnzipToStream(Stream inputStream, Stream outputStream, string entryName)
        {
            UnzipToStream(inputStream, outputStream, entryName, null);
        }

        /// <summary>
        /// Unzips the source zip stream writing a specific file entry to a destination stream
        /// </summary>
        /// <param name="inputStream">The zip archive stream</param>
        /// <param name="outputStream">The destination stream to extract a zip entry to</param>
        /// <param name="entryName">The name of the entry in the zip archive stream to extract</param>
        /// <param name="password">A Password for the Zip file</param>
        public static void UnzipToStream(Stream inputStream, Stream outputStream, string entryName, string password)
        {
            // Validate Parameters
            if (inputStream == null)
            {
                throw new ArgumentNullException("inputStream");
            }
            if (outputStream == null)
            {
                throw new ArgumentNullException("outputStream");
            }

            using (var stream = new ZipInputStream(inputStream))
            {
                // set the password if it was provided
                if (!string.IsNullOrEmpty(password))
                    stream.Password = password;

                // Start unzipping zip file entries
                ZipEntry next;
                while ((next = stream.GetNextEntry()) != null)
                {
                    // skip directories and obviously bad entries
                    if ((!next.IsDirectory) && (next.Name.Length > 0))
                    {
                        // This is a case-sensitive, culture-aware match on the full entry name,
                        // such as "dir/file.xml". Every matching entry is written. If nothing
                        // matches, the output stream stays untouched and no error is raised.
                        if (String.Compare(next.Name, entryName, StringComparison.CurrentCulture) == 0)
                        {
                            // copy the entry
                            const int size = 2048;
                            var data = new byte[size];
                            while (true)
                            {
                                int byteCount = stream.Read(data, 0, data.Length);
                                if (byteCount > 0)
                                {
                                    outputStream.Write(data, 0, byteCount);
                                    if (byteCount > 0)
                                        continue;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
