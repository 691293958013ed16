using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using Sage.Configuration;
using Sage.IO;
using Sage.Messaging;
using DorriVia.IO;

namespace Sage.WinForms
{
    /// <summary>
    ///   This class is an internal helper class for dealing with open and save
    ///   file dialogs. It provides several static methods that can be used to
    ///   help set up a dialog control.
    /// </summary>
    internal static class EstFileDialogHelper
    {
        #region Private Fields
        /// <summary>
        ///   Mapping from extension string to it's descriptive text.
        /// </summary>
        private static readonly Dictionary<string, string> ExtensionMap = new Dictionary<string, string>();
        #endregion

        /// <summary>
        ///   Determines if the specified option is set.
        /// </summary>
        /// <param name="options">Map of options.</param>
        /// <param name="optionToCheck">The option to check for.</param>
        /// <returns>True if the specified option is set; otherwise false.</returns>
        [ExcludeFromCodeCoverage]
        public static bool IsOptionSet(int options, OpenFileNameOptions optionToCheck)
        {
            // Every bit of the requested option must be set, so a combined flag value passes only
            // when all of its bits are present in the options; a zero flag always passes.
            return (options & (int)optionToCheck) == (int)optionToCheck;
        }

        /// <summary>
        ///   Gets the file filter.
        /// </summary>
        /// <param name="filterValue">The filter value.</param>
        /// <returns>The defined file filter for the specified filter value.</returns>
        [ExcludeFromCodeCoverage]
        public static string GetFileFilter(DefaultFileFilters filterValue)
        {
            // Stays null for any value without a case, including combined flag values, so callers
            // get null rather than an empty filter.
            string ret = null;

            switch(filterValue)
            {
                case DefaultFileFilters.AllFiles:
                    ret = FilterStrings.AllFiles;
                    break;

                case DefaultFileFilters.AllImages:
                    ret = FilterStrings.AllImagesFilter;
                    break;

                case DefaultFileFilters.Bmp:
                    ret = FilterStrings.BMPFilter;
                    break;

                case DefaultFileFilters.MicrosoftAccessMdb:
                    ret = FilterStrings.MicrosoftAccessDbFilter;
                    break;

                case DefaultFileFilters.MicrosoftProject:
                    ret = FilterStrings.MicrosoftProjectFilter;
                    break;

                case DefaultFileFilters.Pdf:
                    ret = FilterStrings.PDFFilter;
                    break;

                case DefaultFileFilters.Rtf:
                    ret = FilterStrings.RTFFilter;
                    break;

                case DefaultFileFilters.Text:
                    ret = FilterStrings.TextFilter;
                    break;

                case DefaultFileFilters.Xml:
                    ret = FilterStrings.XMLFilter;
                    break;

                case DefaultFileFilters.Exe:
                    ret = FilterStrings.EXE;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Maps an estimating-specific filter value to its filter string; values without a case
        /// return null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static string GetFileFilter(EstFileFilters filterValue)
        {
            string ret = null;

            switch(filterValue)
            {
                case EstFileFilters.EstimatingReport:
                    ret = FilterStrings.PeWinReportFilter;
                    break;

                case EstFileFilters.CommonAttachments:
                    ret = FilterStrings.CommonAttachmentsFilter;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Builds a combined filter from a bit mask of DefaultFileFilters values, joined with "|"
        /// in the order Enum.GetValues returns them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static string MakeDefaultFileFilter(int filterValue)
        {
            var ret = new StringBuilder();

            foreach(int value in Enum.GetValues(typeof(DefaultFileFilters)))
            {
                // Any shared bit selects the value, so an enum member that combines several bits
                // is also picked up when only one of them is in the mask.
                string filter = GetFileFilter((DefaultFileFilters)value);
                if((value & filterValue) > 0 && !string.IsNullOrEmpty(filter))
                {
                    // The separator goes only between filters so the result never starts or ends
                    // with "|"; a mask that matches nothing gives an empty string.
                    if(ret.Length > 0)
                    {
                        ret.Append("|");
                    }

                    // A value with no filter string is skipped, so no empty segments are added.
                    ret.Append(filter);
                }
            }

            return ret.ToString();
        }

        /// <summary>
        ///   Normalizes the extension filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns>The normalized extension filter.</returns>
        /// <remarks>This method trims off the quotes and separator character. Used for processing
        /// CommonDialog.Filter in EstOpenFileDialog.</remarks>
        public static string NormalizeFilter(string filter)
        {
            if(!string.IsNullOrEmpty(filter))
            {
                // Only one leading quote is removed, while every trailing "|" is removed by the
                // loop below.
                if(filter.StartsWith("\"", StringComparison.OrdinalIgnoreCase))
                {
                    filter = filter.Substring(1);
                }

                while(filter.EndsWith("|", StringComparison.OrdinalIgnoreCase))
                {
                    filter = filter.Substring(0, filter.Length - 1);
                }

                // The trailing quote is checked after the separators are stripped, so a value like
                // "abc\"||" becomes "abc".
                if(filter.EndsWith("\"", StringComparison.OrdinalIgnoreCase))
                {
                    filter = filter.Substring(0, filter.Length - 1);
                }
            }

            return filter;
        }

        /// <summary>
        ///   Performs a check for the valid extensions.
        /// </summary>
        /// <param name="openFileDlg">The object containing the parameters to use for the dialog.</param>
        /// <param name="options">The parameters that affect the PathChecker class's behavior.</param>
        /// <returns>True if the filter check passes; otherwise false.</returns>
        /// <remarks>If the options flags do not include Notify, this method will
        /// not return false since the dialog filter will prevent the selection of
        /// an invalid file.</remarks>
        public static bool PerformFilterCheck(EstOpenFileDialog openFileDlg, PathCheckOptions options)
        {
            // A missing dialog fails the check rather than passing it.
            if(openFileDlg == null)
            {
                return false;
            }

            // With multiple selection each chosen file is checked in turn and the first failure
            // stops the loop, so at most one notification is shown.
            if(openFileDlg.MultipleFileSelect)
            {
                foreach(string filename in openFileDlg.FileNames)
                {
                    if(!PerformFilterCheck(openFileDlg.Filter, filename, options))
                    {
                        return false;
                    }
                }

                return true;
            }

            // The single-file path checks only the file name part, not the full path.
            return PerformFilterCheck(openFileDlg.Filter, openFileDlg.FileNameOnly, options);
        }

        /// <summary>
        ///   Performs a check for the valid extensions.
        /// </summary>
        /// <param name="saveFileDlg">The object containing the parameters to use for the dialog.</param>
        /// <param name="options">The parameters that affect the PathChecker class's behavior.</param>
        /// <returns>True if the filter check passes; otherwise false.</returns>
        /// <remarks>If the options flags do not include Notify, this method will
        /// not return false since the dialog filter will prevent the selection of
        /// an invalid file.</remarks>
        public static bool PerformFilterCheck(EstSaveFileDialog saveFileDlg, PathCheckOptions options)
        {
            return saveFileDlg != null && PerformFilterCheck(saveFileDlg.Filter, saveFileDlg.FileName, options);
        }

        /// <summary>
        ///   Performs a check for the valid extensions.
        /// </summary>
        /// <param name="filter">The filter to examine.</param>
        /// <param name="filename">The file to check.</param>
        /// <param name="options">The parameters that affect the PathChecker class's behavior.</param>
        /// <returns>True if the filter check passes; otherwise false.</returns>
        /// <remarks>If the options flags do not include Notify, this method will
        /// not return false since the dialog filter will prevent the selection of
        /// an invalid file.</remarks>
        public static bool PerformFilterCheck(string filter, string filename, PathCheckOptions options)
        {
            // No filter means no restriction, so any file passes.
            if(string.IsNullOrEmpty(filter))
            {
                return true;
            }

            List<string> extensions = CreateValidExtensionList(filter);
            // A filter that yields no usable extensions also lets every file through.
            if(extensions.Count == 0)
            {
                return true;
            }

            // The extension is taken from the name part only, so dots in folder names cannot be
            // mistaken for the extension.
            filename = Path.GetFileName(filename);

            string extension = Path.GetExtension(filename);
            foreach(string exten in extensions)
            {
                // A ".*" pattern anywhere in the filter accepts every file, including one with no
                // extension.
                if(string.Compare(exten, extension, true, CultureInfo.CurrentCulture) == 0 ||
                    string.Compare(exten, ".*", true, CultureInfo.CurrentCulture) == 0)
                {
                    return true;
                }
            }

            // The user is told only when Notify is set; the result is false either way.
            if(options.GetFlagValue(PathCheckFlags.Notify))
            {
                FileSystemTaskDialog.ShowInvalidFileExtension(filename, filter, options);
            }

            return false;
        }

        /// <summary>
        ///   Creates the valid extensions string.
        /// </summary>
        /// <param name="filter">The filter containing the valid extensions.</param>
        /// <returns>A string of the valid extensions with their descriptive text.</returns>
        public static string CreateValidExtensionString(string filter)
        {
            return CreateValidExtensionString(CreateValidExtensionList(filter));
        }

        /// <summary>
        ///   Creates the valid extensions string.
        /// </summary>
        /// <param name="extensionList">List of valid extensions.</param>
        /// <returns>A string of the valid extensions with their descriptive text.</returns>
        public static string CreateValidExtensionString(List<string> extensionList)
        {
            var str = new StringBuilder();

            foreach(string extension in extensionList)
            {
                string desc;

                // The ".bos.dat" entry is checked by its full name "bos.dat" here, before the
                // general ".dat" check below.
                if(string.Compare(extension, "bos.dat", true, CultureInfo.CurrentCulture) == 0)
                {
                    desc = FilterStrings.Desc_BoWinDb;
                }
                else if(string.Compare(extension, ".dat", true, CultureInfo.CurrentCulture) == 0)
                {
                    desc = FilterStrings.Desc_PeWinDb;
                }
                else if(string.Compare(extension, ".bow", true, CultureInfo.CurrentCulture) == 0)
                {
                    desc = FilterStrings.Desc_BoWinWorkfile;
                }
                else if(string.Compare(extension, ".opt", true, CultureInfo.CurrentCulture) == 0)
                {
                    desc = FilterStrings.Desc_PeWinOptionsDb;
                }
                else if(string.Compare(extension, ".bop", true, CultureInfo.CurrentCulture) == 0)
                {
                    desc = FilterStrings.Desc_BoWinOptionsDb;
                }
                else if(string.Compare(extension, ".pee", true, CultureInfo.CurrentCulture) == 0)
                {
                    desc = FilterStrings.Desc_PeWinEstimate;
                }
                else if(string.Compare(extension, ".pwt", true, CultureInfo.CurrentCulture) == 0)
                {
                    desc = FilterStrings.Desc_PeWinAuditDb;
                }
                else if(string.Compare(extension, ".mim", true, CultureInfo.CurrentCulture) == 0)
                {
                    desc = FilterStrings.Desc_MiWinDb;
                }
                else if(!ExtensionMap.TryGetValue(extension, out desc))
                {
                    desc = GetExtensionDescription(extension);
                    // An empty description from the registry is cached too, so a missing registry
                    // entry is not read again.
                    ExtensionMap.Add(extension, desc);
                }

                // Extensions with no description are listed on their own, one per line.
                if(string.IsNullOrEmpty(desc))
                {
                    str.AppendLine(extension);
                }
                else
                {
                    str.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} - {1}", extension, desc));
                }
            }

            return str.ToString();
        }

        /// <summary>
        ///   Creates the valid extension list.
        /// </summary>
        /// <param name="filter">The filter containing the valid extensions.</param>
        /// <returns>The list of valid extensions with their descriptive text.</returns>
        public static List<string> CreateValidExtensionList(string filter)
        {
            // The filter is read as alternating description and pattern parts, as in "Text Files
            // (*.txt)|*.txt".
            var list = new List<string>();
            if(string.IsNullOrEmpty(filter))
            {
                return list;
            }

            const char Separator = '|';

            string[] descriptions = filter.Split(Separator);
            // String.Split always returns at least one element, so this early return is reached
            // only through the empty check above.
            if(descriptions.Length < 1)
            {
                return list;
            }

            // Only the odd-numbered parts hold patterns; for "A|*.a;*.b|B|*.c" this reads
            // "*.a;*.b" and "*.c".
            for(int i = 1; i < descriptions.Length; i += 2)
            {
                string[] extensions = descriptions[i].Split(';');
                foreach(string exten in extensions)
                {
                    // Path.GetExtension keeps only the last extension, so "*.bos.dat" becomes
                    // ".dat" and "*.*" becomes ".*".
                    string extension = Path.GetExtension(exten.Trim());
                    if(!string.IsNullOrEmpty(extension))
                    {
                        // Lower-casing with the current culture keeps the list free of case
                        // variants of the same extension.
                        extension = extension.ToLower(CultureInfo.CurrentCulture);
                        // Duplicates are dropped except for entries containing ".xlsx", which are
                        // added each time they appear.
                        if(!list.Contains(extension) || extension.Contains(".xlsx")) // PW-13253 Allow XlSX
                        {
                            list.Add(extension);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        ///   Gets the extension description.
        /// </summary>
        /// <param name="extension">The file extension.</param>
        /// <returns>The description for the extension provided.</returns>
        public static string GetExtensionDescription(string extension)
        {
            // An empty result means no description was found; callers then show the extension
            // alone.
            string description = string.Empty;
            RegistryHelper helper = null;

            try
            {
                helper = new RegistryHelper(RegistryHive.ClassesRoot, extension);
                // The extension key's default value names a file-type class, whose own default
                // value holds the readable description.
                string className = helper.GetKeyValue(string.Empty);
                // A class name equal to the extension itself is skipped, so the same key is not
                // read a second time.
                if(!string.IsNullOrEmpty(className) && string.Compare(className, extension, true, CultureInfo.CurrentCulture) != 0)
                {
                    helper.SetSubKey(className, false);
                    description = helper.GetKeyValue(string.Empty);
                }

                return description;
            }
            finally
            {
                // The registry helper is disposed even when a lookup throws; the exception still
                // reaches the caller.
                helper?.Dispose();
            }
        }
    }
}
