namespace Sage.Wpf
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows;




    /// <summary>
    /// Provides general utilty methods for working with files and folders.
    /// </summary>
    public static class FileSystemUtility
    {
        /// <summary>
        /// Tries the check create directory.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <returns>Whether the directory can be created.</returns>
        public static bool TryCheckCreateDirectory(string directory, out string errorMessage)
        {
            // Returns true whenever CheckCreateDirectory completes without throwing, including
            // when the user declines. True does not mean the directory exists.
            errorMessage = string.Empty;
            try
            {
                CheckCreateDirectory(directory);
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

                /// <summary>
        /// Checks for the existence of a given directory, and if it does not exist then creates it.
        /// </summary>
        /// <param name="directory">The directory to check for and create</param>
        public static void CheckCreateDirectory(string directory)
        {
            // Blocks on a modal Yes/No prompt. An invalid path makes Exists return false, so the
            // prompt still appears and CreateDirectory then throws.
            if (!Directory.Exists(directory))
            {
                if (MessageBox.Show(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Strings.DirectoryDoesNotExistCreateMsg,
                        directory),
                    Strings.DirectoryDoesNotExistCreateTitle,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    Directory.CreateDirectory(directory);
                }                
            }
        }
    }
}
