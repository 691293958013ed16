namespace Sage.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// String-level path helpers. Both '\' and '/' count as separators (the product writes Windows
    /// paths); none of the parsing helpers throws for characters the file system rejects, so the
    /// callers can report those themselves.
    /// </summary>
    public static class PathUtils
    {
        /// <summary>
        /// The Win32 MAX_PATH.
        /// </summary>
        public const int MaxPath = 260;

        private static readonly char[] Separators = { '\\', '/' };

        /// <summary>
        /// Null becomes empty and every separator becomes the system's own, e.g. "C:/Jobs" gives
        /// "C:\Jobs" on Windows.
        /// </summary>
        public static string Normalize(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            return path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Removes every trailing separator, so "C:\Jobs\" gives "C:\Jobs" and "C:\" gives "C:".
        /// </summary>
        public static string StripTrailingSlash(string path)
        {
            return string.IsNullOrEmpty(path) ? path : path.TrimEnd(Separators);
        }

        /// <summary>
        /// As StripTrailingSlash, but a root such as "C:\" or "/" is kept as it is.
        /// </summary>
        public static void StripTrailingSlashIfNotRoot(ref string path)
        {
            if (!IsRoot(path))
            {
                path = StripTrailingSlash(path);
            }
        }

        public static void AddTrailingSeparator(ref string path)
        {
            if (path != null && (path.Length == 0 || path.IndexOfAny(Separators, path.Length - 1) < 0))
            {
                path += Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// True for a bare root: "C:", "C:\", "\\server\share" or "/".
        /// </summary>
        public static bool IsRoot(string path)
        {
            if (string.IsNullOrEmpty(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }

            string root = Path.GetPathRoot(Normalize(path));
            return !string.IsNullOrEmpty(root)
                && string.Equals(StripTrailingSlash(root), StripTrailingSlash(Normalize(path)), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The text after the last separator (or drive colon); empty when the path ends in one.
        /// </summary>
        public static string GetFileName(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            int index = path.LastIndexOfAny(new[] { '\\', '/', ':' });
            return path.Substring(index + 1);
        }

        /// <summary>
        /// The text before the last separator, keeping a root's own separator: "C:\a\b.est" gives
        /// "C:\a", "C:\b.est" gives "C:\"; empty when there is no separator.
        /// </summary>
        public static string GetDirectoryName(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            int index = path.LastIndexOfAny(Separators);
            if (index < 0)
            {
                return string.Empty;
            }

            string directory = path.Substring(0, index);
            return IsRoot(path.Substring(0, index + 1)) ? path.Substring(0, index + 1) : directory;
        }

        /// <summary>
        /// The name of the folder the path names (for a directory) or holds (for a file).
        /// </summary>
        public static string GetFolderName(string path)
        {
            return GetFileName(StripTrailingSlash(GetAbsoluteDirectoryName(path)));
        }

        /// <summary>
        /// The directory a path stands for: an existing directory, or a path whose last part has
        /// no extension, is itself the directory; for a file its folder is returned.
        /// </summary>
        public static string GetAbsoluteDirectoryName(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            if (Directory.Exists(path) || (!File.Exists(path) && GetFileName(path).IndexOf('.') < 0))
            {
                StripTrailingSlashIfNotRoot(ref path);
                return path;
            }

            return GetDirectoryName(path);
        }

        /// <summary>
        /// True when the path lies in a folder that Windows UAC virtualizes for programs without
        /// elevation (Program Files or the Windows folder), where a write can silently go
        /// elsewhere.
        /// </summary>
        public static bool PathCanPotentiallyBeVirtualized(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            string full = Normalize(path);
            AddTrailingSeparator(ref full);
            foreach (Environment.SpecialFolder folder in new[] { Environment.SpecialFolder.ProgramFiles, Environment.SpecialFolder.ProgramFilesX86, Environment.SpecialFolder.Windows })
            {
                string protectedFolder = Normalize(Environment.GetFolderPath(folder));
                if (protectedFolder.Length > 0)
                {
                    AddTrailingSeparator(ref protectedFolder);
                    if (full.StartsWith(protectedFolder, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True for a fully qualified, plainly written path ("C:\Jobs\a.est", "\\server\share\a",
        /// "/tmp/a"); false for relative or drive-relative paths ("a.est", "C:a.est", "\a.est")
        /// and for ones with "." or ".." parts.
        /// </summary>
        public static bool IsValidNonVistaUACPath(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || !Path.IsPathRooted(path))
                {
                    return false;
                }

                string given = Normalize(path);
                string full = Path.GetFullPath(given);
                StripTrailingSlashIfNotRoot(ref given);
                StripTrailingSlashIfNotRoot(ref full);
                return string.Equals(given, full, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
            {
                return false;
            }
        }
    }
}
