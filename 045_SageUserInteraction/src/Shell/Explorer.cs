using System.Diagnostics;

using Microsoft.Win32;

using Sage.Diagnostics;
using Sage.PInvoke;

namespace Sage.UserInteraction.Shell
{
    /// <summary>
    /// Provides tools to manipulate the windows explorer and system environment
    /// </summary>
    public static class Explorer
    {
        /// <summary>
        /// Open a Windows Explorer window to a specified path.
        /// </summary>
        /// <param name="fullPath"></param>
        public static void VectorExplorerToPath(string fullPath)
        {
            Process.Start(new ProcessStartInfo { FileName = "explorer.exe", Arguments = fullPath });
        }

        /// <summary>
        /// Determines if a given file extension is associated in windows explorer.
        /// </summary>
        /// <param name="extension">A file extension string ex: ".ext"</param>
        /// <returns></returns>
        public static bool IsExtensionAssociated(string extension)
        {
            ArgumentValidator.ValidateNonEmptyString(extension, "extension", "Explorer");
            return Registry.ClassesRoot.OpenSubKey(extension, false) != null;
        }

        /// <summary>
        /// Determines if a given file extension is associated in windows explorer, returning false on any error.
        /// </summary>
        /// <param name="extension">A file extension string ex: ".ext"</param>
        /// <returns></returns>
        public static bool TryIsExtensionAssociated(string extension)
        {
            try
            {
                return IsExtensionAssociated(extension);
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Creates a file association via registry for a given extension.  When using this,
        /// remember to call the function only for the current user.  You should never allow a program
        /// to set this for all users.
        /// </summary>
        /// <param name="extension">The extension to associate.  ex: .ext (Include the period)</param>
        /// <param name="progId">The ProgId String that will be associated with this extension.</param>
        /// <param name="application">The program to open with when this file is opened.</param>
        /// <param name="description">A short user-friendly description of the type of file.</param>
        /// <param name="icon">An icon path to associate for this file.</param>
        public static void CreateFileAssociation(string extension, string progId, string application,
                                                 string description, string icon)
        {
            ArgumentValidator.ValidateNonEmptyString(extension, "extension", "Explorer");
            ArgumentValidator.ValidateNonEmptyString(progId, "progId", "Explorer");
            ArgumentValidator.ValidateNonEmptyString(application, "application", "Explorer");
            // CreateSubKey opens the key if it already exists, so an existing association for this
            // extension is overwritten rather than duplicated.
            var extKey = Registry.ClassesRoot.CreateSubKey(extension);
            // The unnamed default value of the extension key names the ProgId; the shell follows
            // it to the ProgId key created below.
            extKey.SetValue(string.Empty, progId);
            // progId was already validated as non-empty above, so this branch always runs when
            // execution reaches it.
            if (!string.IsNullOrEmpty(progId))
            {
                using (var progKey = Registry.ClassesRoot.CreateSubKey(progId))
                {
                    if (!string.IsNullOrEmpty(description))
                    {
                        progKey.SetValue(string.Empty, description);
                    }
                    if (!string.IsNullOrEmpty(icon))
                    {
                        var defIcon = progKey.CreateSubKey("DefaultIcon");
                        // The short path form avoids embedded spaces, so the icon path needs no
                        // quoting when stored.
                        defIcon.SetValue(string.Empty, Kernel32.GetShortPathName(icon));
                    }
                    if (!string.IsNullOrEmpty(application))
                    {
                        var shellOpenCmd = progKey.CreateSubKey("shell\\open\\command");
                        // The short path keeps the command line valid without quotes around an
                        // application path that contains spaces. "/dde" is appended after the
                        // path, e.g. a short path of C:\PROGRA~1\APP.EXE becomes
                        // "C:\PROGRA~1\APP.EXE /dde".
                        shellOpenCmd.SetValue(string.Empty, Kernel32.GetShortPathName(application) + " /dde");
                        var shellOpenDdeExec = progKey.CreateSubKey("shell\\open\\ddeexec");
                        // The ddeexec value sends the opened file to the application as the DDE
                        // command [open("%1")], with %1 replaced by the file path.
                        shellOpenDdeExec.SetValue(string.Empty, "[open(\"%1\")]");
                    }
                }
            }
        }
        /// <summary>
        /// Tries to create a file association with the Windows Explorer.
        /// </summary>
        /// <param name="extension">The extension to associate.  ex: .ext (Include the period)</param>
        /// <param name="progId">The ProgId String that will be associated with this extension.</param>
        /// <param name="application">The program to open with when this file is opened.</param>
        /// <param name="description">A short user-friendly description of the type of file.</param>
        /// <param name="icon">An icon path to associate for this file.</param>
        public static void TryCreateFileAssociation(string extension, string progId, string application,
                                                    string description, string icon)
        {
            // All exceptions are swallowed, including validation failures, so a caller cannot tell
            // whether the association was written.
            try
            {
                CreateFileAssociation(extension, progId, application, description, icon);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes the explorer-assigned file association to the specified file.
        /// </summary>
        /// <param name="extension">The extension to remove from the windows explorer association list.</param>
        public static void RemoveExtensionFileAssociation(string extension)
        {
            ArgumentValidator.ValidateNonEmptyString(extension, "extension", "Explorer");
            // The existence check keeps DeleteSubKeyTree from throwing when the extension key is
            // absent, so removing an unregistered extension does nothing. The ProgId key is not
            // deleted here, so it is left in place.
            if (Registry.ClassesRoot.OpenSubKey(extension) != null)
            {
                Registry.ClassesRoot.DeleteSubKeyTree(extension);
            }
        }

        /// <summary>
        /// Removes the explorer-assigned file extension.
        /// </summary>
        /// <param name="extension"></param>
        public static void RemoveExplorerFileExtension(string extension)
        {
            ArgumentValidator.ValidateNonEmptyString(extension, "extension", "Explorer");
            // FileExts holds the per-user choices Explorer records for an extension, separate from
            // the class registration removed by RemoveExtensionFileAssociation.
            var unwanted = @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\" + extension;
            if (Registry.CurrentUser.OpenSubKey(unwanted) != null)
            {
                Registry.CurrentUser.DeleteSubKeyTree(unwanted);
            }
        }

        /// <summary>
        /// Removes the recent docs file association.
        /// </summary>
        /// <param name="extension">The extension to remove from the RecentDocs section of the registry.</param>
        public static void RemoveRecentDocsFileAssociation(string extension)
        {
            ArgumentValidator.ValidateNonEmptyString(extension, "extension", "Explorer");
            var unwanted = @"Software\Microsoft\Windows\CurrentVersion\Explorer\RecentDocs\" + extension;
            if (Registry.CurrentUser.OpenSubKey(unwanted) != null)
            {
                // DeleteSubKey, unlike DeleteSubKeyTree, fails if the key has subkeys. The false
                // argument only suppresses the error for a missing key.
                Registry.CurrentUser.DeleteSubKey(unwanted, false);
            }
        }

        /// <summary>
        /// Removes any references to a file extension in Windows Explorer, that's the three method calls:
        /// <code>
        /// RemoveExtensionFileAssociation
        /// RemoveExplorerFileExtension
        /// RemoveRecentDocsFileAssociation
        /// </code>
        /// </summary>
        /// <param name="extension">The extension to remove from the file access list.</param>
        public static void RemoveFileAssociation(string extension)
        {
            // The steps run in sequence with no error handling, so an exception in one step skips
            // the later steps.
            RemoveExtensionFileAssociation(extension);
            RemoveExplorerFileExtension(extension);
            RemoveRecentDocsFileAssociation(extension);
        }

        /// <summary>
        /// Tries to remove any references to a file extension, ignores exceptions.
        /// </summary>
        /// <param name="extension"></param>
        public static void TryRemoveFileAssociation(string extension)
        {
            // Each step has its own try block, so a failure in one removal does not stop the
            // others from running.
            try
            {
                RemoveExtensionFileAssociation(extension);
            }
            catch
            {
            }
            try
            {
                RemoveExplorerFileExtension(extension);
            }
            catch
            {
            }
            try
            {
                RemoveRecentDocsFileAssociation(extension);
            }
            catch
            {
            }
        }
    }
}
