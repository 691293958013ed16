/*
 * Builds a zip file at FullPathZip from a list of file paths and logs progress and errors to a
 * buffered string writer. Callers fill Paths and set the options, then call Zip. Each path that
 * exists becomes one entry, named either by its bare file name or by its path with a leading
 * WorkingDirectory removed. A path that does not exist is reported and skipped rather than failing
 * the whole archive.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Sage.IO
{
    public sealed class ZipArchive
    {
        private readonly List<string> paths = new List<string>();

        /// <summary>
        /// Returns the backing list itself, so callers add paths to it directly; there is no
        /// setter.
        /// </summary>
        public IList<string> Paths => paths;

        public string FullPathZip { get; set; }

        public bool Flatten { get; set; }

        public string Comment { get; set; }

        public string WorkingDirectory { get; set; }

        public string Password { get; set; }

        // a number between 0-9 -> (0)=none, (1)=fast .. (9)=best
        public int ZipLevel { get; set; } = 6;

        /// <summary>
        /// Collects the messages from every call to Zip; nothing here clears it.
        /// </summary>
        public IBufferedStringWriter Report { get; } = new BufferedStringWriter();

        public void Zip()
        {
            // Zips, writes to a file
            ZipOutputStream zipStream = null;
            try
            {
                Report.WriteLine(String.Format("Creating zip file '{0}'.", FullPathZip));
                // File.Create overwrites any existing file at FullPathZip.
                using (var outputStream = File.Create(FullPathZip))
                {
                    using (zipStream = new ZipOutputStream(outputStream))
                    {
                        if (!String.IsNullOrEmpty(Password))
                            zipStream.Password = Password;
                        // The clamp writes back to the property, so a level of 12 becomes 9 and
                        // stays 9 after Zip returns.
                        ZipLevel = Math.Max(0, ZipLevel); // set minimum value to 0 
                        ZipLevel = Math.Min(9, ZipLevel); // set maximum value to 9
                        zipStream.SetLevel(ZipLevel);

                        if (!String.IsNullOrEmpty(Comment))
                            zipStream.SetComment(Comment);

                        // One 32 KB buffer is reused for every file.
                        var buffer = new byte[32768];
                        foreach (var path in Paths)
                        {
                            var localPath = path;
                            var fileInfo = new FileInfo(localPath);

                            if (!fileInfo.Exists)
                            {
                                Report.WriteLine(String.Format("Zip File Not Found: '{0}.'", fileInfo.FullName));
                                continue;
                            }

                            if (Flatten)
                            {
                                // Keeps only the file name, so C:\data\a\x.txt becomes the entry
                                // x.txt.
                                localPath = fileInfo.Name;
                            }
                            else
                            {
                                // The prefix test ignores case, so with WorkingDirectory C:\Work
                                // the path c:\work\sub\f.txt leaves \sub\f.txt, which CleanName
                                // then normalizes.
                                if (!String.IsNullOrEmpty(WorkingDirectory) &&
                                    localPath.StartsWith(WorkingDirectory, true, CultureInfo.InvariantCulture))
                                {
                                    localPath = localPath.Remove(0, WorkingDirectory.Length);
                                }
                            }
                            // remove any invalid characters
                            localPath = ZipEntry.CleanName(localPath);

                            var zipEntry = new ZipEntry(localPath);
                            zipEntry.DateTime = fileInfo.LastWriteTime;
                            zipEntry.Size = fileInfo.Length;
                            using (var stream = fileInfo.OpenRead())
                            {
                                for (long i = stream.Length; i > 0;)
                                {
                                    var read = stream.Read(buffer, 0, buffer.Length);
                                    i -= read;
                                }

                                // The entry header must be written before its bytes go to
                                // zipStream.
                                zipStream.PutNextEntry(zipEntry);
                                stream.Seek(0, SeekOrigin.Begin);
                                // Copies the file in buffer-sized chunks; a 70000-byte file takes
                                // reads of 32768, 32768 and 4464 bytes.
                                for (long readTotal = stream.Length; readTotal > 0;)
                                {
                                    var read = stream.Read(buffer, 0, buffer.Length);
                                    zipStream.Write(buffer, 0, read);
                                    readTotal -= read;
                                }
                            }
                            Report.WriteLine(String.Format("  added '{0}'.", localPath));
                        }

                        // Finish completes the archive after the last entry and before the output
                        // file is closed.
                        zipStream.Finish();
                    }
                }

                Report.WriteLine(String.Format("Created zip file '{0}' successfully.", FullPathZip));
            }
            catch (Exception ex)
            {
                // Logs the exception to Report, then rethrows it unchanged.
                Report.WriteLine(ex);
                throw;
            }
            finally
            {
                // Does nothing if the failure came before zipStream was assigned.
                zipStream?.Close();
            }
        }
    }
}
